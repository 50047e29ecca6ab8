/*
 * Lays out the detail grid for one candidate moment of a muhurta search. For each enabled check it
 * adds to btginMain a row holding the check's caption, its found value and the mark cells that
 * AddMarkCells builds from the shared Marks, MaxMarks and FlagRej arrays of oArray. The enable
 * slots in the muhurtaProcess arrays decide which checks appear, and a slot of 4 turns a check
 * off; spareFlag and each check's MaxMarks filter most checks further. Groups run in one fixed
 * order, and iRow advances with every added RowDefinition, so each cell lands on the row just
 * made.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class MuhurtaControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// AddMuhurtaCheck appends one grid row per enabled check to btginMain, always in the same
        /// order. Column 0 holds the check's caption and column 1 the value found for the candidate
        /// moment. AddMarkCells fills the mark cells from Marks, MaxMarks and FlagRej. Each check
        /// is keyed by a single index k into those three arrays, and the row colour always comes
        /// from FlagRej[k] through GetStatusColor. iRow is a by-value copy, so the rows added here
        /// reach the caller only through btginMain.RowDefinitions. On entry, iRow must be the index
        /// of the grid's current last row, because each RowDefinitions.Add below is matched by
        /// exactly one increment before any cell is placed.
        /// </summary>
        private void AddMuhurtaCheck(int iRow, Color fontColor, DallaRa._MuhurtaArray oArray, DallaRa._VivahArray oArrayVivah, int iPrintableType)
        {
            // strOption carries first the caption and then the value text of each row. Every block
            // assigns it before the value cell reads it, and the list-building rows reset it to an
            // empty string first, so a name appended for one row cannot leak into the next row's
            // list.
            string strOption = "";
            // label is rebound to a new TextBlock for every cell. Each instance added to
            // btginMain.Children stays there, so rebinding the variable afterwards leaves cells
            // already placed untouched.
            TextBlock label;
            // run is used only for two-part value cells, where a name and a number need different
            // fonts. Each Run is a new object appended to the Inlines of the TextBlock label
            // points to at that moment.
            Run run;

            // Only the nakshatra row reads this table. It is indexed directly by
            // oArray.Nakshatra[2], which is therefore 0-based, while the NakshatraEnd and
            // NakshatraGandaant rows further down use 1-based values into nakshatraNames.
            string[] astroNakshatraNames = GlobalState.ExpandTemplateSegments(resources.GetString("AstroNakshatraNm"), ref resources);

            // This is the outer gate for the three rows of this group. While mmVivahSpecial[4] is
            // 4, none of them is built, whatever slots 0, 2 and 3 hold. Throughout the method, a
            // slot equal to 4 suppresses its row and any other value lets it through.
            if (muhurtaProcess.mmVivahSpecial[4] != 4)
            {
                // This row has no spareFlag test. It is added even when MaxMarks[62] is 0, and its
                // value cell never falls back to minusText.
                if (muhurtaProcess.mmVivahSpecial[0] != 4)
                {
                    // The colour is taken once and reused for the caption, the value and the mark
                    // cells, so the whole row shows the single verdict held in FlagRej[62].
                    fontColor = GetStatusColor(oArray.FlagRej[62]);

                    // Row1
                    btginMain.RowDefinitions.Add(new RowDefinition());
                    // This group and the nakshatra row reserve two grid rows per check. Both
                    // increments happen before any cell is placed, so every cell lands on the
                    // second row and this method puts nothing on the first.
                    iRow = iRow + 1;

                    // Row2
                    btginMain.RowDefinitions.Add(new RowDefinition());
                    // Each Add must stay paired with its increment. Otherwise Grid.SetRow and the
                    // row definitions drift apart, and every later row lands in the wrong place.
                    iRow = iRow + 1;

                    // The caption for slot 0 of this group is entry 30 of OptionLabels as it
                    // stands on entry, while the colour and marks come from index 62. The caption
                    // index and the marks index are separate numbers that must each be kept right.
                    strOption = OptionLabels[30];

                    // A caption cell is a new TextBlock whose Grid.Row and Grid.Column attached
                    // properties are set before it joins btginMain.Children. Grid reads those
                    // properties when it lays out its children, so setting them before Add is
                    // enough to place the cell.
                    label = new TextBlock();
                    // iRow now points at the lower of the two new rows, so the caption sits there
                    // and the upper row stays empty. Grid puts an element whose row index lies
                    // past the last RowDefinition into the last row, so a missing Add would pile
                    // cells together rather than throw.
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 0);
                    // Caption cells take the regular family and size from fontSettings. Only
                    // counted numbers and number runs switch to NumberFontFamily and CellFontSize.
                    label.FontSize = fontSettings.FontSize;
                    label.FontFamily = fontSettings.FontFamily;
                    // Color is a value type, and each cell gets its own SolidColorBrush built from
                    // the current fontColor. Assigning fontColor again in a later block does not
                    // recolour cells already added.
                    label.Foreground = new SolidColorBrush(fontColor);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    label.Text = strOption;
                    btginMain.Children.Add(label);

                    // The value cell goes in column 1 on the same row as the caption. Its content
                    // comes from the helper call below rather than from strOption.
                    label = new TextBlock();
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 1);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    // AppendPlanetRuns fills the value cell and receives the row colour. No font
                    // is set on this TextBlock here, unlike the other value cells. This is the
                    // only line in the method that reads oArrayVivah.
                    AppendPlanetRuns(oArrayVivah, ref label, fontColor);
                    // AppendPlanetRuns receives label by ref, so it may point label at another
                    // TextBlock. This Add inserts whatever label refers to once the call returns.
                    btginMain.Children.Add(label);

                    // Marks, MaxMarks and FlagRej are read with the same index as the colour
                    // above. Changing one of these indices without the others would mix two checks
                    // in one row.
                    AddMarkCells(fontColor, iRow, oArray.Marks[62], oArray.MaxMarks[62], oArray.FlagRej[62]);
                }

                // Slot 2 of mmVivahSpecial pairs with array index 112 and with entry 2 of
                // MuOptSpecialChk. The mapping between slot, array index and caption index follows
                // no formula, so all three must be kept in step by hand.
                if (muhurtaProcess.mmVivahSpecial[2] != 4)
                {
                    // GetStatusColor turns the FlagRej verdict at index 112 into the Color used
                    // for the caption, the planet list and the mark cells of this check.
                    fontColor = GetStatusColor(oArray.FlagRej[112]);

                    // With spareFlag 0, only checks that can earn marks (MaxMarks above 0) get a
                    // row. With spareFlag 1, every enabled check gets one. Any other spareFlag
                    // value hides the row entirely. The same test guards most of the rows below.
                    if ((spareFlag == 0 && oArray.MaxMarks[112] > 0) || spareFlag == 1)
                    {
                        // Row1
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        // Two grid rows are reserved for each marriage check. Example: with iRow 4
                        // on entry, the increments take it to 6, the cells of this check land on
                        // row 6, and row 5 stays empty.
                        iRow = iRow + 1;

                        // Row2
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The resource string is expanded again for this caption. Entry 2 belongs
                        // to this check and entry 3 to the next one.
                        strOption = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptSpecialChk"), ref resources)[2];

                        // Apart from its caption coming from MuOptSpecialChk, this caption cell is
                        // styled like every other caption cell.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Builds the list in a fixed order from planetNames indices 1, 3, 7, 8 and
                        // 9. Only a flag equal to exactly 1 adds a name. With no flag set, the
                        // string stays empty and the value cell shows nothing.
                        strOption = "";
                        if (oArray.PanchShalaka_SunVedh == 1)
                            strOption = strOption + planetNames[1] + Separator;
                        // Mars is planetNames[3] here, the same position the MarsVedh and MarsYuti
                        // lists use further down. Sun, Saturn, Rahu and Ketu likewise use 1, 7, 8
                        // and 9 in every list, so all three lists depend on one planetNames order.
                        if (oArray.PanchShalaka_MarsVedh == 1)
                            strOption = strOption + planetNames[3] + Separator;
                        if (oArray.PanchShalaka_SatVedh == 1)
                            strOption = strOption + planetNames[7] + Separator;
                        if (oArray.PanchShalaka_RahuVedh == 1)
                            strOption = strOption + planetNames[8] + Separator;
                        if (oArray.PanchShalaka_KetuVedh == 1)
                            strOption = strOption + planetNames[9] + Separator;

                        // Removes the trailing separator left by the last append. Only one
                        // character is removed, so this assumes Separator is a single character.
                        // Example: with PanchShalaka_SunVedh and PanchShalaka_SatVedh set and
                        // Separator ",", the text becomes planetNames[1] + "," + planetNames[7].
                        if (strOption.EndsWith(Separator))
                            strOption = strOption.Substring(0, strOption.Length - 1);

                        // This test runs after the list is built, so the placeholder always wins.
                        // Under spareFlag 0 a zero MaxMarks never reaches this point, so minusText
                        // can only appear when spareFlag is 1.
                        if (oArray.MaxMarks[112] == 0)
                            strOption = minusText;

                        // The value cell holds one of three texts: the joined planet list, an
                        // empty string when no flag is exactly 1, or minusText when spareFlag is 1
                        // and MaxMarks[112] is 0.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // AddMarkCells receives the same iRow and fontColor as the two cells
                        // above, with Marks, MaxMarks and FlagRej all taken from index 112.
                        AddMarkCells(fontColor, iRow, oArray.Marks[112], oArray.MaxMarks[112], oArray.FlagRej[112]);
                    }
                }

                // Slot 3 pairs with array index 113 and entry 3 of MuOptSpecialChk. Like slot 2,
                // it is filtered by spareFlag, unlike slot 0.
                if (muhurtaProcess.mmVivahSpecial[3] != 4)
                {
                    // When slot 2 was enabled but filtered out by spareFlag, iRow did not move.
                    // This check then starts from the row left by slot 0, because only a built row
                    // advances iRow.
                    fontColor = GetStatusColor(oArray.FlagRej[113]);

                    // Worked case: spareFlag 1 with MaxMarks[113] 0 still adds both rows, and the
                    // value cell below then shows minusText. spareFlag 0 with the same MaxMarks
                    // adds nothing.
                    if ((spareFlag == 0 && oArray.MaxMarks[113] > 0) || spareFlag == 1)
                    {
                        // Row1
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Row2
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The earlier expansion of MuOptSpecialChk was indexed at once and not
                        // kept. The table is therefore expanded a second time here, with resources
                        // passed by ref again, to read entry 3.
                        strOption = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptSpecialChk"), ref resources)[3];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Checks without a computed value show a fixed NatureLabels entry. It is
                        // replaced by minusText when the check carries no marks.
                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[113] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks for this check come from index 113, the index right after the
                        // PanchShalaka check's 112.
                        AddMarkCells(fontColor, iRow, oArray.Marks[113], oArray.MaxMarks[113], oArray.FlagRej[113]);
                    }
                }
            }

            // This is the outer gate of the vastu group. Unlike the marriage group, each of these
            // rows takes a single grid row with no empty row before it.
            if (muhurtaProcess.mmVastuSpecial[4] != 4)
            {
                // Slots 0 to 3 are tested one after another, so any combination of the four vastu
                // checks can be shown, and their rows always keep this order.
                if (muhurtaProcess.mmVastuSpecial[0] != 4)
                {
                    // The colour for index 22 is fetched before the spareFlag test. It is used
                    // only if the row below is built.
                    fontColor = GetStatusColor(oArray.FlagRej[22]);

                    // Example: spareFlag 0 with MaxMarks[22] 2 adds one row. spareFlag 0 with
                    // MaxMarks[22] 0 adds nothing and leaves iRow unchanged.
                    if ((spareFlag == 0 && oArray.MaxMarks[22] > 0) || spareFlag == 1)
                    {
                        // Vastu rows reserve a single grid row. Example: with iRow 7 on entry, one
                        // Add and one increment put both cells on row 8.
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Slots 0 to 2 use captions 31 to 33 and array indices 22 to 24. Slot 3
                        // takes its caption from MuOptVastuChk instead.
                        strOption = OptionLabels[31];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[22] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Index 22 feeds the colour, the spareFlag test, the minusText test and
                        // these mark cells. Changing the check's index means changing all four
                        // together.
                        AddMarkCells(fontColor, iRow, oArray.Marks[22], oArray.MaxMarks[22], oArray.FlagRej[22]);
                    }
                }

                // Slot 1 pairs with index 23. When slot 1 is 4, the block is skipped without
                // touching iRow, so the next built row takes the next free grid row.
                if (muhurtaProcess.mmVastuSpecial[1] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[23]);

                    // Example: spareFlag 1 and MaxMarks[23] 0 build the row, and its value cell
                    // then reads minusText instead of NatureLabels[0].
                    if ((spareFlag == 0 && oArray.MaxMarks[23] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Caption 32 is one above slot 0's caption 31, matching the array index
                        // rising from 22 to 23.
                        strOption = OptionLabels[32];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[23] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Mark cells for slot 1 come from index 23, the same index as its colour
                        // and both MaxMarks tests above.
                        AddMarkCells(fontColor, iRow, oArray.Marks[23], oArray.MaxMarks[23], oArray.FlagRej[23]);
                    }
                }

                // Slot 2 pairs with index 24 and caption 33, the last of the consecutive vastu
                // indices.
                if (muhurtaProcess.mmVastuSpecial[2] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[24]);

                    // Example: spareFlag 0 with MaxMarks[24] 5 builds the row, and its value cell
                    // shows NatureLabels[0] because MaxMarks is not 0.
                    if ((spareFlag == 0 && oArray.MaxMarks[24] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[33];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[24] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Index 24 is passed in all three mark arguments, keeping the marks in
                        // step with the colour taken at the top of this block.
                        AddMarkCells(fontColor, iRow, oArray.Marks[24], oArray.MaxMarks[24], oArray.FlagRej[24]);
                    }
                }

                // Slot 3 maps to array index 114, outside the 22 to 24 block used by its siblings.
                if (muhurtaProcess.mmVastuSpecial[3] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[114]);

                    // Example: spareFlag 0 with MaxMarks[114] 0 skips the row even though slot 3
                    // of mmVastuSpecial enables it.
                    if ((spareFlag == 0 && oArray.MaxMarks[114] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The caption is entry 3 of a freshly expanded MuOptVastuChk, not an
                        // OptionLabels entry.
                        strOption = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptVastuChk"), ref resources)[3];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[114] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 114. A change to this check's index has to touch
                        // the colour, both MaxMarks tests and this call together.
                        AddMarkCells(fontColor, iRow, oArray.Marks[114], oArray.MaxMarks[114], oArray.FlagRej[114]);
                    }
                }
            }

            // The nakshatra row has no spareFlag test. It always shows the name and never
            // minusText, and it takes two grid rows like the marriage group.
            if (muhurtaProcess.mmNakshatra[27] != 4)
            {
                // Index 0 of the shared arrays belongs to the nakshatra check and supplies its
                // colour here and its marks at the end of the block.
                fontColor = GetStatusColor(oArray.FlagRej[0]);

                // Row1
                btginMain.RowDefinitions.Add(new RowDefinition());
                // As in the marriage group, two rows are reserved. Example: with iRow 10 on entry,
                // both cells go on row 12 and row 11 stays empty.
                iRow = iRow + 1;

                // Row2
                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                // Caption index 0 matches marks index 0 here, as captions 1 and 2 also match
                // indices 1 and 2 in the tithi and yoga rows below.
                strOption = OptionLabels[0];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Used directly as a 0-based index, oArray.Nakshatra[2] must lie within
                // astroNakshatraNames, or this line throws IndexOutOfRangeException.
                strOption = astroNakshatraNames[oArray.Nakshatra[2]];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 1);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Marks come from index 0 whether or not MaxMarks[0] is above 0, since nothing in
                // this block tests it.
                AddMarkCells(fontColor, iRow, oArray.Marks[0], oArray.MaxMarks[0], oArray.FlagRej[0]);
            }

            // The tithi row has no spareFlag test, so it appears even when MaxMarks[1] is 0, and
            // it never shows minusText.
            if (muhurtaProcess.mmTithi[30] != 4)
            {
                // Index 1 holds the tithi check's verdict and supplies both the colour here and
                // the mark cells at the end of the block.
                fontColor = GetStatusColor(oArray.FlagRej[1]);

                // One grid row per tithi check. Nothing here looks at spareFlag, so the row
                // depends only on slot 30 of mmTithi.
                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                // Caption 1 is read from OptionLabels as it stood on entry, like every caption
                // before the Chaugharia group.
                strOption = OptionLabels[1];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Tithi runs from 1 to 30, and its remainder by 15 gives the number within the
                // half. Example: Tithi 18 gives 3 and Tithi 7 gives 7. Both 15 and 30 give 0,
                // which is why those two values get named entries below instead of a number. The
                // byte cast relies on the remainder being non-negative.
                byte byTithi = (byte)CalculationHelpers.FloorRemainderFloat(oArray.Tithi, 15f);

                // Tithi above 15 uses the second entry of pakshaNames3, and Tithi up to 15 uses
                // the first. So Tithi 18 reads as pakshaNames3[1] followed by " 3".
                if (oArray.Tithi > 15)
                {
                    // Tithi 30 would otherwise print a bare " 0". It shows entry 15 of
                    // panchKaranTithiNames3 in the regular font instead.
                    if (oArray.Tithi == 30)
                    {
                        // Tithi 30 shows entry 15 of panchKaranTithiNames3 instead of a paksha
                        // name and a number.
                        strOption = panchKaranTithiNames3[15];

                        // The cell holds one plain string, so font, size and colour go on the
                        // TextBlock itself. The two-run cells instead style each Run.
                        label = new TextBlock();
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);
                    }
                    else
                    {
                        // Tithi 16 to 29 reach this branch. Example: Tithi 29 shows
                        // pakshaNames3[1] followed by the run " 14".
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                        // The name and the number go in separate runs so each carries its own
                        // font: the name in fontSettings.FontFamily, the number in
                        // NumberFontFamily at CellFontSize. The TextBlock itself gets no font
                        // because the runs set their own.
                        run = new Run();
                        // The name run uses the regular font family and size and the row colour,
                        // the same styling as a caption cell.
                        run.FontFamily = fontSettings.FontFamily;
                        run.Text = pakshaNames3[1];
                        run.FontSize = fontSettings.FontSize;
                        run.Foreground = new SolidColorBrush(fontColor);
                        label.Inlines.Add(run);

                        run = new Run();
                        run.FontFamily = fontSettings.NumberFontFamily;
                        // The leading space separates the number from the paksha name. On this
                        // path byTithi is 1 to 14.
                        run.Text = " " + byTithi.ToString();
                        // CellFontSize, not fontSettings.FontSize, sizes the number, so changing
                        // one leaves the other as it is.
                        run.FontSize = CellFontSize;
                        run.Foreground = new SolidColorBrush(fontColor);
                        label.Inlines.Add(run);

                        btginMain.Children.Add(label);
                    }
                }
                else if (oArray.Tithi == 15)
                {
                    // Tithi 15 takes entry 14, one below the entry that Tithi 30 uses. Entries 14
                    // and 15 of panchKaranTithiNames3 must therefore stay in that order.
                    strOption = panchKaranTithiNames3[14];

                    label = new TextBlock();
                    label.FontSize = fontSettings.FontSize;
                    label.FontFamily = fontSettings.FontFamily;
                    label.Foreground = new SolidColorBrush(fontColor);
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 1);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    label.Text = strOption;
                    btginMain.Children.Add(label);
                }
                else
                {
                    // Tithi 1 to 14 keeps its own number, since the remainder by 15 leaves it
                    // unchanged.
                    label = new TextBlock();
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 1);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                    run = new Run();
                    run.FontFamily = fontSettings.FontFamily;
                    // Entry 0 names the half for Tithi 1 to 14. Example: Tithi 9 shows
                    // pakshaNames3[0] followed by the run " 9".
                    run.Text = pakshaNames3[0];
                    run.FontSize = fontSettings.FontSize;
                    run.Foreground = new SolidColorBrush(fontColor);
                    label.Inlines.Add(run);

                    run = new Run();
                    run.FontFamily = fontSettings.NumberFontFamily;
                    // byTithi equals Tithi itself on this path, because the remainder by 15 of a
                    // value from 1 to 14 leaves it unchanged.
                    run.Text = " " + byTithi.ToString();
                    run.FontSize = CellFontSize;
                    run.Foreground = new SolidColorBrush(fontColor);
                    label.Inlines.Add(run);

                    btginMain.Children.Add(label);
                }

                // All three value branches end here, so the mark cells at index 1 appear the same
                // way whichever text the value cell shows.
                AddMarkCells(fontColor, iRow, oArray.Marks[1], oArray.MaxMarks[1], oArray.FlagRej[1]);
            }

            // The yoga row has no spareFlag test.
            if (muhurtaProcess.mmYoga[27] != 4)
            {
                // Index 2 belongs to the yoga check and supplies the colour here and the mark
                // cells at the end, with caption 2 as well.
                fontColor = GetStatusColor(oArray.FlagRej[2]);

                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                // Caption 2 sits in the OptionLabels table held on entry, the same table the
                // nakshatra and tithi captions come from.
                strOption = OptionLabels[2];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // The Yoga value is cast and used directly as an index, so it must lie within
                // yogaNames.
                strOption = yogaNames[(int)oArray.Yoga];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 1);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Marks come from index 2. This row appears whenever slot 27 of mmYoga is not 4,
                // even if MaxMarks[2] is 0.
                AddMarkCells(fontColor, iRow, oArray.Marks[2], oArray.MaxMarks[2], oArray.FlagRej[2]);
            }

            // The Vaar row uses caption 34 but array index 3. The caption table and the marks
            // arrays are numbered independently.
            if (muhurtaProcess.mmVaar[7] != 4)
            {
                // Index 3 holds the vaar check's verdict, colour and marks. The row has no
                // spareFlag test.
                fontColor = GetStatusColor(oArray.FlagRej[3]);

                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                strOption = OptionLabels[34];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // The Vaar value is cast and used directly as an index into LookupNames, which
                // must cover every value it can take.
                strOption = LookupNames[(int)oArray.Vaar];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 1);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Mark cells for the vaar check read index 3, matching the colour taken at the
                // start of the block.
                AddMarkCells(fontColor, iRow, oArray.Marks[3], oArray.MaxMarks[3], oArray.FlagRej[3]);
            }

            // Slot 11 of mmKaran turns the karan row on or off. No other slot of that array is
            // read here.
            if (muhurtaProcess.mmKaran[11] != 4) // karan
            {
                // From here on the marks index runs one ahead of the caption: the karan check uses
                // index 4 with caption 3.
                fontColor = GetStatusColor(oArray.FlagRej[4]);

                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                // Caption 3 pairs with marks index 4, because the vaar row above took index 3
                // while its caption came from entry 34.
                strOption = OptionLabels[3];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // The Karan value is cast and used directly as an index into strKaran.
                strOption = strKaran[(int)oArray.Karan];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 1);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Index 4 goes to AddMarkCells. Nothing in this block tests spareFlag, so the row
                // shows even when MaxMarks[4] is 0.
                AddMarkCells(fontColor, iRow, oArray.Marks[4], oArray.MaxMarks[4], oArray.FlagRej[4]);
            }

            // mmTara[9] gates the pair of rows, and mmTara[10] chooses whose birth nakshatra is
            // compared.
            if (muhurtaProcess.mmTara[9] != 4)
            {
                //person1
                if (muhurtaProcess.mmTara[10] == 1 || muhurtaProcess.mmTara[10] == 3)
                {
                    // A negative BirthNak1 suppresses this row even when the selector asks for it.
                    if (muhurtaProcess.Input.BirthNak1 >= 0)
                    {
                        // Counts from the birth nakshatra to the moment's nakshatra in cycles of
                        // 9, giving 0 to 8. Example: Nakshatra[2] 20 and BirthNak1 4 give 16,
                        // whose remainder is 7. A negative difference must come back non-negative
                        // for the byte cast: 2 − 5 = −3 must give 6.
                        byte byWeight = (byte)CalculationHelpers.FloorRemainderFloat(oArray.Nakshatra[2] - muhurtaProcess.Input.BirthNak1, 9f);

                        // Person 1's tara check uses index 5 and person 2's index 6. The colour is
                        // taken only once BirthNak1 has passed the test above.
                        fontColor = GetStatusColor(oArray.FlagRej[5]);

                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[4];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // The count is shown 1-based, so the range is 1 to 9 and the example above
                        // displays 8.
                        strOption = Convert.ToString(byWeight + 1);

                        // A byWeight of 0, where the moment's nakshatra equals the birth
                        // nakshatra, is shown as 1.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        // Counted values use CellFontSize and NumberFontFamily directly on the
                        // TextBlock, because the cell holds one plain number.
                        label.FontSize = CellFontSize;
                        // NumberFontFamily goes on the whole TextBlock, so every character of the
                        // count uses the number font at CellFontSize.
                        label.FontFamily = fontSettings.NumberFontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks at index 5. This row has no spareFlag test, so it appears under
                        // any spareFlag once the gate, the selector and BirthNak1 allow it.
                        AddMarkCells(fontColor, iRow, oArray.Marks[5], oArray.MaxMarks[5], oArray.FlagRej[5]);
                    }
                }

                //person2
                if (muhurtaProcess.mmTara[10] == 2 || muhurtaProcess.mmTara[10] == 3)
                {
                    // Person 2 uses array index 6 but the same caption, OptionLabels[4], as person
                    // 1. The two rows differ only by their order.
                    if (muhurtaProcess.Input.BirthNak2 >= 0)
                    {
                        // The same count from BirthNak2, with the same range of 0 to 8 before the
                        // +1.
                        byte byWeight = (byte)CalculationHelpers.FloorRemainderFloat(oArray.Nakshatra[2] - muhurtaProcess.Input.BirthNak2, 9f);

                        // Index 6 holds person 2's tara verdict. It is read only when BirthNak2 is
                        // not negative.
                        fontColor = GetStatusColor(oArray.FlagRej[6]);

                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[4];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Example: Nakshatra[2] 3 and BirthNak2 7 give −4, whose floor remainder
                        // by 9 is 5, shown here as 6.
                        strOption = Convert.ToString(byWeight + 1);

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = CellFontSize;
                        label.FontFamily = fontSettings.NumberFontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Person 2's marks come from index 6, next to person 1's index 5. With
                        // selector 3, both rows are built in that order.
                        AddMarkCells(fontColor, iRow, oArray.Marks[6], oArray.MaxMarks[6], oArray.FlagRej[6]);
                    }
                }
            }

            // mmMoonfromMoon[13] selects the person with the same 1, 2 or 3 scheme as mmTara[10].
            // Array indices 7 and 8 belong to persons 1 and 2.
            if (muhurtaProcess.mmMoonfromMoon[12] != 4) //MoonfromMoon
            {
                //person1
                if (muhurtaProcess.mmMoonfromMoon[13] == 1 || muhurtaProcess.mmMoonfromMoon[13] == 3)
                {
                    // This row reads BirthRasi1 but is gated on BirthNak1. BirthRasi1 must
                    // therefore hold a valid sign whenever BirthNak1 is not negative.
                    if (muhurtaProcess.Input.BirthNak1 >= 0)
                    {
                        // Counts signs from the birth rasi to Rasi[2] modulo 12, giving 0 to 11.
                        // Example: Rasi[2] 3 and BirthRasi1 10 give −7, whose floor remainder is
                        // 5, displayed as 6 after the +1 below.
                        byte byWeight = (byte)CalculationHelpers.FloorRemainderFloat(oArray.Rasi[2] - muhurtaProcess.Input.BirthRasi1, 12f);

                        // Index 7 holds person 1's moon-to-moon verdict. Like the tara rows, this
                        // row is not filtered by spareFlag.
                        fontColor = GetStatusColor(oArray.FlagRej[7]);

                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Caption 5 is used by both persons' rows in this group, so two enabled
                        // rows look alike except for their values and marks.
                        strOption = OptionLabels[5];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Adding 1 gives a count from 1 to 12, so the same sign counts as 1.
                        strOption = Convert.ToString(byWeight + 1);

                        // The count cell uses NumberFontFamily at CellFontSize, as the tara counts
                        // do.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = CellFontSize;
                        label.FontFamily = fontSettings.NumberFontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 7. With mmMoonfromMoon[13] at 1 or 3, this is the
                        // only row person 1 gets in this group.
                        AddMarkCells(fontColor, iRow, oArray.Marks[7], oArray.MaxMarks[7], oArray.FlagRej[7]);
                    }
                }

                //person2
                if (muhurtaProcess.mmMoonfromMoon[13] == 2 || muhurtaProcess.mmMoonfromMoon[13] == 3)
                {
                    // This row is gated on BirthNak2 while the line below reads BirthRasi2, so
                    // BirthRasi2 must be valid whenever BirthNak2 is not negative.
                    if (muhurtaProcess.Input.BirthNak2 >= 0)
                    {
                        // Example: Rasi[2] 0 and BirthRasi2 0 give 0, shown as 1. Rasi[2] 1 and
                        // BirthRasi2 11 give −10, whose remainder is 2, shown as 3.
                        byte byWeight = (byte)CalculationHelpers.FloorRemainderFloat(oArray.Rasi[2] - muhurtaProcess.Input.BirthRasi2, 12f);

                        // Index 8 holds person 2's verdict, colour and marks for this group.
                        fontColor = GetStatusColor(oArray.FlagRej[8]);

                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The same caption 5 as person 1's row.
                        strOption = OptionLabels[5];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // The +1 is done in int arithmetic, so the largest byWeight of 11 becomes
                        // 12 with no byte overflow.
                        strOption = Convert.ToString(byWeight + 1);

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = CellFontSize;
                        label.FontFamily = fontSettings.NumberFontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 8. With selector 2 only this row appears, and with
                        // selector 3 it follows person 1's row.
                        AddMarkCells(fontColor, iRow, oArray.Marks[8], oArray.MaxMarks[8], oArray.FlagRej[8]);
                    }
                }
            }

            // These rows compare Rasi[1], the sign the "Sun in sign" row shows, with each person's
            // birth rasi. Array indices 9 and 10 belong to persons 1 and 2.
            if (muhurtaProcess.mmSunfromMoon[12] != 4) //mmSunfromMoon
            {
                //person1
                if (muhurtaProcess.mmSunfromMoon[13] == 1 || muhurtaProcess.mmSunfromMoon[13] == 3)
                {
                    // As in the moon rows, a negative BirthNak1 hides this row even though the
                    // count below reads only Rasi[1] and BirthRasi1.
                    if (muhurtaProcess.Input.BirthNak1 >= 0)
                    {
                        // Example: Rasi[1] 11 and BirthRasi1 2 give 9, displayed as 10.
                        byte byWeight = (byte)CalculationHelpers.FloorRemainderFloat(oArray.Rasi[1] - muhurtaProcess.Input.BirthRasi1, 12f);

                        // Index 9 holds person 1's sun-to-moon verdict.
                        fontColor = GetStatusColor(oArray.FlagRej[9]);

                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Caption 6 is shared by both persons' rows in this group.
                        strOption = OptionLabels[6];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Shown 1-based like the other counts, so the same sign reads 1 and the
                        // sign just before reads 12.
                        strOption = Convert.ToString(byWeight + 1);

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = CellFontSize;
                        label.FontFamily = fontSettings.NumberFontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 9. This row has no spareFlag test.
                        AddMarkCells(fontColor, iRow, oArray.Marks[9], oArray.MaxMarks[9], oArray.FlagRej[9]);
                    }
                }

                //person2
                if (muhurtaProcess.mmSunfromMoon[13] == 2 || muhurtaProcess.mmSunfromMoon[13] == 3)
                {
                    // The gate uses BirthNak2 while the count below reads BirthRasi2.
                    if (muhurtaProcess.Input.BirthNak2 >= 0)
                    {
                        // Same count from BirthRasi2, gated on BirthNak2 as above.
                        byte byWeight = (byte)CalculationHelpers.FloorRemainderFloat(oArray.Rasi[1] - muhurtaProcess.Input.BirthRasi2, 12f);

                        // Index 10 holds person 2's sun-to-moon verdict, colour and marks.
                        fontColor = GetStatusColor(oArray.FlagRej[10]);

                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[6];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Example: Rasi[1] 4 and BirthRasi2 4 give 0, shown as 1.
                        strOption = Convert.ToString(byWeight + 1);

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = CellFontSize;
                        label.FontFamily = fontSettings.NumberFontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 10, the last of the paired person indices 5 to 10.
                        AddMarkCells(fontColor, iRow, oArray.Marks[10], oArray.MaxMarks[10], oArray.FlagRej[10]);
                    }
                }
            }

            // This row has no spareFlag test. Rasi[1] is used directly as an index into
            // strAstroRasiNm.
            if (muhurtaProcess.mmSuninSign[12] != 4) // Sun in sign
            {
                // Index 11 holds the verdict for the sun's sign.
                fontColor = GetStatusColor(oArray.FlagRej[11]);

                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                // Caption 7 follows the sun-from-moon caption 6 in OptionLabels.
                strOption = OptionLabels[7];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                strOption = strAstroRasiNm[(int)oArray.Rasi[1]];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 1);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Marks come from index 11, while the sayana row below keeps its marks at 107.
                AddMarkCells(fontColor, iRow, oArray.Marks[11], oArray.MaxMarks[11], oArray.FlagRej[11]);
            }

            // The caption comes from entry 6 of a freshly expanded MuOptionStr rather than from
            // OptionLabels, and the value from Rasi_Sayan[1]. Marks live at index 107.
            if (muhurtaProcess.mmSuninSign_Sayan[12] != 4) // Sun in sign Sayan
            {
                // The sayana sign check keeps its verdict and marks at index 107, far from index
                // 11 used by the plain sign row.
                fontColor = GetStatusColor(oArray.FlagRej[107]);

                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                strOption = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptionStr"), ref resources)[6];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Rasi_Sayan[1] indexes the same strAstroRasiNm table as Rasi[1], so both values
                // must use the same sign numbering.
                strOption = strAstroRasiNm[(int)oArray.Rasi_Sayan[1]];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 1);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Marks come from index 107. The row has no spareFlag test, like the plain
                // sun-sign row.
                AddMarkCells(fontColor, iRow, oArray.Marks[107], oArray.MaxMarks[107], oArray.FlagRej[107]);
            }

            // The sign comes from Rasi[2], the same element the rasi count rows read, with marks
            // at index 51. This row has no spareFlag test.
            if (muhurtaProcess.mmMoninSign[12] != 4) // Moon in sign
            {
                fontColor = GetStatusColor(oArray.FlagRej[51]);

                btginMain.RowDefinitions.Add(new RowDefinition());
                iRow = iRow + 1;

                // Caption 8 follows the sun-sign caption 7.
                strOption = OptionLabels[8];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 0);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // The same sign table as the sun rows, so Rasi[2] must be a valid index into
                // strAstroRasiNm.
                strOption = strAstroRasiNm[(int)oArray.Rasi[2]];

                label = new TextBlock();
                Grid.SetRow(label, iRow);

                Grid.SetColumn(label, 1);
                label.FontSize = fontSettings.FontSize;
                label.FontFamily = fontSettings.FontFamily;
                label.Foreground = new SolidColorBrush(fontColor);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.Text = strOption;
                btginMain.Children.Add(label);

                // Marks come from index 51. Nothing in this block tests MaxMarks[51].
                AddMarkCells(fontColor, iRow, oArray.Marks[51], oArray.MaxMarks[51], oArray.FlagRej[51]);
            }

            // This is the outer gate of the inauspicious group. Slots 0 to 2 map to array indices
            // 12 to 14 with captions 9 to 11.
            if (muhurtaProcess.mmInAuspicious[26] != 4)
            {
                // Slot 0 is the first of the fixed inauspicious checks. Each slot is tested on its
                // own, so any subset can appear, always in this order.
                if (muhurtaProcess.mmInAuspicious[0] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[12]);

                    // Example: spareFlag 0 with MaxMarks[12] 0 hides the row. spareFlag 1 shows it
                    // with minusText as the value.
                    if ((spareFlag == 0 && oArray.MaxMarks[12] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Caption 9 pairs with index 12, three below it.
                        strOption = OptionLabels[9];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // NatureLabels[0] is the default value text for the inauspicious checks.
                        // It is replaced only when MaxMarks[12] is 0.
                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[12] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Index 12 is passed in all three mark arguments, matching the colour
                        // taken at the top of the block.
                        AddMarkCells(fontColor, iRow, oArray.Marks[12], oArray.MaxMarks[12], oArray.FlagRej[12]);
                    }
                }

                // Slot 1 pairs with index 13 and caption 10.
                if (muhurtaProcess.mmInAuspicious[1] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[13]);

                    // Example: spareFlag 0 with MaxMarks[13] 4 builds one row, with its cells on
                    // the row just added.
                    if ((spareFlag == 0 && oArray.MaxMarks[13] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[10];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[13] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Mark cells for slot 1 read index 13.
                        AddMarkCells(fontColor, iRow, oArray.Marks[13], oArray.MaxMarks[13], oArray.FlagRej[13]);
                    }
                }

                // Slot 2 pairs with index 14 and caption 11, the last slot with its own index in
                // this part of the group.
                if (muhurtaProcess.mmInAuspicious[2] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[14]);

                    // The test reads MaxMarks[14], the same index as the colour just taken.
                    if ((spareFlag == 0 && oArray.MaxMarks[14] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[11];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[14] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 14.
                        AddMarkCells(fontColor, iRow, oArray.Marks[14], oArray.MaxMarks[14], oArray.FlagRej[14]);
                    }
                }

                // Either slot 3 or slot 4 turns on this single row. Both map to index 15, so
                // enabling both still yields one row.
                if (muhurtaProcess.mmInAuspicious[3] != 4 || muhurtaProcess.mmInAuspicious[4] != 4)
                {
                    // Colour, filter and marks all read index 15, whichever of slots 3 and 4
                    // opened the block.
                    fontColor = GetStatusColor(oArray.FlagRej[15]);

                    // Example: slot 3 at 4 and slot 4 at 0 still reach this test. Under spareFlag
                    // 0, MaxMarks[15] must be above 0 for the row to appear.
                    if ((spareFlag == 0 && oArray.MaxMarks[15] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Caption 12 pairs with index 15, three below it, as in the earlier slots
                        // of this group.
                        strOption = OptionLabels[12];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[15] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 15. One row is built at most, however many of
                        // slots 3 and 4 are enabled.
                        AddMarkCells(fontColor, iRow, oArray.Marks[15], oArray.MaxMarks[15], oArray.FlagRej[15]);
                    }
                }

                // mmInAuspicious holds five repeating entries of four slots each, starting at slot
                // 5. Slot 5+4i gates the entry, 6+4i picks the DBMahNm3 name, 7+4i picks the
                // pakshaNames3 entry, and 8+4i is the number shown after it. Entry i = 4 uses
                // slots 21 to 24, which leaves slot 25 as the shared mode flag and slot 26 as the
                // group gate. The marks for entry i live at 96+i, so indices 96 to 100.
                for (int i = 0; i < 5; i++)
                {
                    // For i from 0 to 4 the gate slots are 5, 9, 13, 17 and 21. An entry whose
                    // gate is 4 adds nothing and leaves iRow as it was.
                    if (muhurtaProcess.mmInAuspicious[5 + 4 * i] != 4)
                    {
                        // DBMahNm3 is expanded again on every pass. It must hold at least twelve
                        // names, since rc can end up anywhere from 0 to 11.
                        string[] strSelect = GlobalState.ExpandTemplateSegments(resources.GetString("DBMahNm3"), ref resources);
                        // The name slots for i from 0 to 4 are 6, 10, 14, 18 and 22. The value
                        // read is a 0-based index into strSelect.
                        int rc = muhurtaProcess.mmInAuspicious[6 + 4 * i];

                        // When slot 25 is 0 and this entry's paksha slot is 1, the name shown
                        // steps back by one, wrapping from 0 to 11. Example: rc 5 becomes 4 and rc
                        // 0 becomes 11. Only the local copy moves; slot 6+4i itself keeps its
                        // value.
                        if (muhurtaProcess.mmInAuspicious[25] == 0 && muhurtaProcess.mmInAuspicious[7 + 4 * i] == 1)
                        {
                            rc = rc - 1;
                            if (rc < 0) rc = 11;
                        }

                        // The colour is set before the spareFlag test, so it changes even when no
                        // row follows. Every block sets its own colour first, so no later row
                        // reads a leftover one.
                        fontColor = GetStatusColor(oArray.FlagRej[96 + i]);

                        // Entry i reads MaxMarks[96 + i]. Example: i 2 tests index 98, and under
                        // spareFlag 0 it needs a value above 0.
                        if ((spareFlag == 0 && oArray.MaxMarks[96 + i] > 0) || spareFlag == 1)
                        {
                            btginMain.RowDefinitions.Add(new RowDefinition());
                            iRow = iRow + 1;

                            // Column 0 shows the adjusted name, not a fixed caption. Two enabled
                            // entries with the same name therefore produce identical captions.
                            strOption = strSelect[rc];

                            // The caption cell shows strSelect[rc] rather than an OptionLabels
                            // entry, styled like any other caption.
                            label = new TextBlock();
                            Grid.SetRow(label, iRow);

                            Grid.SetColumn(label, 0);
                            label.FontSize = fontSettings.FontSize;
                            label.FontFamily = fontSettings.FontFamily;
                            label.Foreground = new SolidColorBrush(fontColor);
                            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            label.Text = strOption;
                            btginMain.Children.Add(label);

                            // A zero MaxMarks replaces both runs with a single minusText cell.
                            // Under spareFlag 0 this branch cannot be reached.
                            if (oArray.MaxMarks[96 + i] == 0)
                            {
                                strOption = minusText;//when maxmarks is 0, display none in the second part of the row

                                label = new TextBlock();
                                Grid.SetRow(label, iRow);

                                Grid.SetColumn(label, 1);
                                label.FontSize = fontSettings.FontSize;
                                label.FontFamily = fontSettings.FontFamily;
                                label.Foreground = new SolidColorBrush(fontColor);
                                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                label.Text = strOption;
                                btginMain.Children.Add(label);
                            }
                            else
                            {
                                // The value cell pairs a paksha name with a number. It carries no
                                // font of its own, because each Run sets one.
                                label = new TextBlock();
                                Grid.SetRow(label, iRow);

                                Grid.SetColumn(label, 1);
                                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                                // The name run uses the regular font family and size in the row
                                // colour.
                                run = new Run();
                                run.FontFamily = fontSettings.FontFamily;
                                // The paksha slot is used directly as an index into pakshaNames3,
                                // so it must stay within that table. It is the same value tested
                                // against 1 when rc is adjusted.
                                run.Text = pakshaNames3[muhurtaProcess.mmInAuspicious[7 + 4 * i]];
                                run.FontSize = fontSettings.FontSize;
                                run.Foreground = new SolidColorBrush(fontColor);
                                label.Inlines.Add(run);

                                run = new Run();
                                run.FontFamily = fontSettings.NumberFontFamily;
                                // The number slot is appended as it is, with no +1 and no
                                // remainder.
                                run.Text = " " + muhurtaProcess.mmInAuspicious[8 + 4 * i];
                                run.FontSize = CellFontSize;
                                run.Foreground = new SolidColorBrush(fontColor);
                                label.Inlines.Add(run);

                                // The TextBlock is added once both runs are in place, on the same
                                // row as the caption.
                                btginMain.Children.Add(label);
                            }

                            // Example: i 4 passes index 100 to AddMarkCells, the last index of the
                            // inauspicious list.
                            AddMarkCells(fontColor, iRow, oArray.Marks[96 + i], oArray.MaxMarks[96 + i], oArray.FlagRej[96 + i]);
                        }
                    }
                }
            }

            // This is the outer gate of the combustion group. Slot 0 maps to index 19 and slot 3
            // to index 20.
            if (muhurtaProcess.mmPlanetCombust[6] != 4)
            {
                if (muhurtaProcess.mmPlanetCombust[0] != 4)
                {
                    // Index 19 supplies the colour for the first combustion row, fetched before
                    // the spareFlag test.
                    fontColor = GetStatusColor(oArray.FlagRej[19]);

                    // Example: spareFlag 0 with MaxMarks[19] 0 builds no row, so
                    // CombustFromTable[5] is not read at all.
                    if ((spareFlag == 0 && oArray.MaxMarks[19] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The caption is PlanetLabels[5], and the value below is read from
                        // CombustFromTable at the same position 5.
                        strOption = PlanetLabels[5];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // minusText is assigned before the table lookup. A CombustFromTable[5]
                        // value of 1, 2 or 3 therefore takes precedence over it. Any other value
                        // leaves strOption as it stands after this line.
                        if (oArray.MaxMarks[19] == 0)
                            strOption = minusText;

                        // MuOptCombustTypeNm is expanded only once a row is being built. Just the
                        // entry picked by CombustFromTable[5] is read from it.
                        string[] strChoose = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptCombustTypeNm"), ref resources);
                        // The table order is not the value order. Value 1 picks entry 1, value 2
                        // picks entry 0 and value 3 picks entry 2 of MuOptCombustTypeNm.
                        if (oArray.CombustFromTable[5] == 1)
                            strOption = strChoose[1];
                        else if (oArray.CombustFromTable[5] == 2)
                            strOption = strChoose[0];
                        else if (oArray.CombustFromTable[5] == 3)
                            strOption = strChoose[2];

                        // The value cell shows a combustion type name, minusText, or whatever
                        // strOption held before the lookup when CombustFromTable[5] lies outside 1
                        // to 3.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 19.
                        AddMarkCells(fontColor, iRow, oArray.Marks[19], oArray.MaxMarks[19], oArray.FlagRej[19]);
                    }
                }

                if (muhurtaProcess.mmPlanetCombust[3] != 4)
                {
                    // Index 20 supplies the colour for the second combustion row.
                    fontColor = GetStatusColor(oArray.FlagRej[20]);

                    // Example: spareFlag 1 with MaxMarks[20] 0 builds the row, and a
                    // CombustFromTable[6] of 2 still shows "Pre" plus NatureLabels[6].
                    if ((spareFlag == 0 && oArray.MaxMarks[20] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The caption is PlanetLabels[6], and the value below is read from
                        // CombustFromTable[6].
                        strOption = PlanetLabels[6];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[20] == 0)
                            strOption = minusText;

                        // Values 2 and 3 prefix NatureLabels[6] with the literal text "Pre" and
                        // "Post", which does not come from the resources. Value 1 shows
                        // NatureLabels[6] alone. As in the row above, these values take precedence
                        // over minusText set just before.
                        if (oArray.CombustFromTable[6] == 1)
                            strOption = NatureLabels[6];
                        else if (oArray.CombustFromTable[6] == 2)// pre
                            strOption = "Pre" + NatureLabels[6];
                        else if (oArray.CombustFromTable[6] == 3)//post
                            strOption = "Post" + NatureLabels[6];

                        // The value cell is styled like a caption cell, with the regular font
                        // family and size.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 20.
                        AddMarkCells(fontColor, iRow, oArray.Marks[20], oArray.MaxMarks[20], oArray.FlagRej[20]);
                    }
                }
            }

            // This is the outer gate of the auspicious-yoga group. Slots 0 to 8 map to array
            // indices 25 to 33.
            if (muhurtaProcess.mmYogaAusp[9] != 4)
            {
                // Slot 0 maps to index 25 and caption 35. Each of the nine slots is tested on its
                // own, so any subset appears in slot order.
                if (muhurtaProcess.mmYogaAusp[0] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[25]);

                    // Example: spareFlag 0 with MaxMarks[25] 3 builds the row and shows
                    // NatureLabels[1]. With MaxMarks[25] 0 no row appears.
                    if ((spareFlag == 0 && oArray.MaxMarks[25] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Caption 35 starts a run of captions that continues with 36 to 40 for
                        // slots 1 to 5.
                        strOption = OptionLabels[35];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Rows in this group show NatureLabels[1], while the inauspicious groups
                        // show NatureLabels[0] and the auspicious group NatureLabels[2].
                        if (oArray.MaxMarks[25] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 25.
                        AddMarkCells(fontColor, iRow, oArray.Marks[25], oArray.MaxMarks[25], oArray.FlagRej[25]);
                    }
                }

                // Slot 1 maps to index 26 and caption 36.
                if (muhurtaProcess.mmYogaAusp[1] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[26]);

                    // The same two-way filter as slot 0, now on MaxMarks[26].
                    if ((spareFlag == 0 && oArray.MaxMarks[26] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[36];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Unlike the assign-then-override pattern of the inauspicious rows, this
                        // if/else picks the text in one step, with the same result.
                        if (oArray.MaxMarks[26] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 26.
                        AddMarkCells(fontColor, iRow, oArray.Marks[26], oArray.MaxMarks[26], oArray.FlagRej[26]);
                    }
                }

                // Slot 2 maps to index 27 and caption 37.
                if (muhurtaProcess.mmYogaAusp[2] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[27]);

                    // Example: spareFlag 2 hides this row whatever MaxMarks[27] holds, since
                    // neither branch of the test accepts it.
                    if ((spareFlag == 0 && oArray.MaxMarks[27] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[37];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[27] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 27.
                        AddMarkCells(fontColor, iRow, oArray.Marks[27], oArray.MaxMarks[27], oArray.FlagRej[27]);
                    }
                }

                // Slot 3 maps to index 28 and caption 38.
                if (muhurtaProcess.mmYogaAusp[3] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[28]);

                    // Under spareFlag 0 the row needs MaxMarks[28] above 0. Under spareFlag 1 it
                    // is always built.
                    if ((spareFlag == 0 && oArray.MaxMarks[28] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[38];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[28] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 28.
                        AddMarkCells(fontColor, iRow, oArray.Marks[28], oArray.MaxMarks[28], oArray.FlagRej[28]);
                    }
                }

                // Slot 4 maps to index 29 and caption 39.
                if (muhurtaProcess.mmYogaAusp[4] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[29]);

                    // The filter reads MaxMarks[29], the index whose colour was just taken.
                    if ((spareFlag == 0 && oArray.MaxMarks[29] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[39];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[29] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 29.
                        AddMarkCells(fontColor, iRow, oArray.Marks[29], oArray.MaxMarks[29], oArray.FlagRej[29]);
                    }
                }

                // Slot 5 maps to index 30 and caption 40, the last caption in the consecutive run.
                if (muhurtaProcess.mmYogaAusp[5] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[30]);

                    // Example: spareFlag 1 with MaxMarks[30] 0 builds the row, and its value reads
                    // minusText.
                    if ((spareFlag == 0 && oArray.MaxMarks[30] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[40];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[30] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 30.
                        AddMarkCells(fontColor, iRow, oArray.Marks[30], oArray.MaxMarks[30], oArray.FlagRej[30]);
                    }
                }

                // Slot 6 maps to index 31, continuing the consecutive array indices even though
                // its caption breaks the caption sequence.
                if (muhurtaProcess.mmYogaAusp[6] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[31]);

                    // The filter reads MaxMarks[31].
                    if ((spareFlag == 0 && oArray.MaxMarks[31] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Slot 6 reads caption 49, not 41. Slots 7 and 8 then continue with 41 and
                        // 42, so this mapping must be kept if the caption table is renumbered.
                        strOption = OptionLabels[49];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[31] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 31.
                        AddMarkCells(fontColor, iRow, oArray.Marks[31], oArray.MaxMarks[31], oArray.FlagRej[31]);
                    }
                }

                // Slot 7 maps to index 32 and caption 41.
                if (muhurtaProcess.mmYogaAusp[7] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[32]);

                    // Under spareFlag 0 a zero MaxMarks[32] hides the row.
                    if ((spareFlag == 0 && oArray.MaxMarks[32] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[41];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[32] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 32.
                        AddMarkCells(fontColor, iRow, oArray.Marks[32], oArray.MaxMarks[32], oArray.FlagRej[32]);
                    }
                }

                // Slot 8 maps to index 33 and caption 42, the last check of this group.
                if (muhurtaProcess.mmYogaAusp[8] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[33]);

                    // The filter reads MaxMarks[33].
                    if ((spareFlag == 0 && oArray.MaxMarks[33] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[42];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        if (oArray.MaxMarks[33] == 0)
                            strOption = minusText;
                        else
                            strOption = NatureLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 33, the last index of the auspicious-yoga block.
                        AddMarkCells(fontColor, iRow, oArray.Marks[33], oArray.MaxMarks[33], oArray.FlagRej[33]);
                    }
                }
            }

            // This is the outer gate of the inauspicious-yoga group. Slots 0 to 5 map to array
            // indices 34 to 39 and captions 43 to 48.
            if (muhurtaProcess.mmYogaInausp[6] != 4)
            {
                // Slot 0 maps to index 34 and caption 43. Every row of this group shows
                // NatureLabels[0] unless its MaxMarks is 0.
                if (muhurtaProcess.mmYogaInausp[0] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[34]);

                    // Example: spareFlag 0 with MaxMarks[34] 2 builds the row. spareFlag 0 with
                    // MaxMarks[34] 0 does not.
                    if ((spareFlag == 0 && oArray.MaxMarks[34] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[43];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[34] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 34.
                        AddMarkCells(fontColor, iRow, oArray.Marks[34], oArray.MaxMarks[34], oArray.FlagRej[34]);
                    }
                }

                // Slot 1 maps to index 35 and caption 44.
                if (muhurtaProcess.mmYogaInausp[1] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[35]);

                    // The filter reads MaxMarks[35].
                    if ((spareFlag == 0 && oArray.MaxMarks[35] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[44];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[35] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 35.
                        AddMarkCells(fontColor, iRow, oArray.Marks[35], oArray.MaxMarks[35], oArray.FlagRej[35]);
                    }
                }

                // Slot 2 maps to index 36 and caption 45.
                if (muhurtaProcess.mmYogaInausp[2] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[36]);

                    // Under spareFlag 1 the row is built even when MaxMarks[36] is 0, and the
                    // value then reads minusText.
                    if ((spareFlag == 0 && oArray.MaxMarks[36] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[45];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[36] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 36.
                        AddMarkCells(fontColor, iRow, oArray.Marks[36], oArray.MaxMarks[36], oArray.FlagRej[36]);
                    }
                }

                // Slot 3 maps to index 37 and caption 46.
                if (muhurtaProcess.mmYogaInausp[3] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[37]);

                    // The filter reads MaxMarks[37].
                    if ((spareFlag == 0 && oArray.MaxMarks[37] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[46];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[37] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 37.
                        AddMarkCells(fontColor, iRow, oArray.Marks[37], oArray.MaxMarks[37], oArray.FlagRej[37]);
                    }
                }

                // Slot 4 maps to index 38 and caption 47.
                if (muhurtaProcess.mmYogaInausp[4] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[38]);

                    // The filter reads MaxMarks[38].
                    if ((spareFlag == 0 && oArray.MaxMarks[38] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[47];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[38] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 38.
                        AddMarkCells(fontColor, iRow, oArray.Marks[38], oArray.MaxMarks[38], oArray.FlagRej[38]);
                    }
                }

                // Slot 5 maps to index 39 and caption 48, the last check of this group.
                if (muhurtaProcess.mmYogaInausp[5] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[39]);

                    // The filter reads MaxMarks[39].
                    if ((spareFlag == 0 && oArray.MaxMarks[39] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[48];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[39] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 39, just before the Yatra block that starts at 40.
                        AddMarkCells(fontColor, iRow, oArray.Marks[39], oArray.MaxMarks[39], oArray.FlagRej[39]);
                    }
                }
            }

            // This is the outer gate of the Yatra group. Slots 0 to 4 map to array indices 40 to
            // 44 and captions 14 to 18, and slot 5 maps to index 116.
            if (muhurtaProcess.mmYatra[6] != 4)
            {
                // Slot 0 maps to index 40 and caption 14. The captions of this group sit far below
                // their array indices.
                if (muhurtaProcess.mmYatra[0] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[40]);

                    // Example: spareFlag 0 with MaxMarks[40] 1 builds the row and shows
                    // NatureLabels[0].
                    if ((spareFlag == 0 && oArray.MaxMarks[40] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[14];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[40] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 40.
                        AddMarkCells(fontColor, iRow, oArray.Marks[40], oArray.MaxMarks[40], oArray.FlagRej[40]);
                    }
                }

                // Slot 1 maps to index 41 and caption 15.
                if (muhurtaProcess.mmYatra[1] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[41]);

                    // The filter reads MaxMarks[41].
                    if ((spareFlag == 0 && oArray.MaxMarks[41] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[15];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[41] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 41.
                        AddMarkCells(fontColor, iRow, oArray.Marks[41], oArray.MaxMarks[41], oArray.FlagRej[41]);
                    }
                }

                // Slot 2 maps to index 42 and caption 16.
                if (muhurtaProcess.mmYatra[2] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[42]);

                    // The filter reads MaxMarks[42].
                    if ((spareFlag == 0 && oArray.MaxMarks[42] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[16];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[42] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 42.
                        AddMarkCells(fontColor, iRow, oArray.Marks[42], oArray.MaxMarks[42], oArray.FlagRej[42]);
                    }
                }

                // Slot 3 maps to index 43 and caption 17.
                if (muhurtaProcess.mmYatra[3] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[43]);

                    // The filter reads MaxMarks[43].
                    if ((spareFlag == 0 && oArray.MaxMarks[43] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[17];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[43] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 43.
                        AddMarkCells(fontColor, iRow, oArray.Marks[43], oArray.MaxMarks[43], oArray.FlagRej[43]);
                    }
                }

                // Slot 4 maps to index 44 and caption 18, the last of the consecutive Yatra
                // indices.
                if (muhurtaProcess.mmYatra[4] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[44]);

                    // The filter reads MaxMarks[44].
                    if ((spareFlag == 0 && oArray.MaxMarks[44] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[18];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[44] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 44.
                        AddMarkCells(fontColor, iRow, oArray.Marks[44], oArray.MaxMarks[44], oArray.FlagRej[44]);
                    }
                }

                // Slot 5 maps to index 116, outside the 40 to 44 block of its siblings.
                if (muhurtaProcess.mmYatra[5] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[116]);

                    // Example: spareFlag 1 with MaxMarks[116] 0 builds the row with minusText as
                    // the value.
                    if ((spareFlag == 0 && oArray.MaxMarks[116] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The caption is entry 5 of DBMahNm3, the same table the repeating entries
                        // draw their names from.
                        strOption = GlobalState.ExpandTemplateSegments(resources.GetString("DBMahNm3"), ref resources)[5];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[116] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 116, the last Yatra check.
                        AddMarkCells(fontColor, iRow, oArray.Marks[116], oArray.MaxMarks[116], oArray.FlagRej[116]);
                    }
                }
            }

            // This is the outer gate of the auspicious group. Slots 0 to 5 map to array indices 45
            // to 50 and captions 19 to 24.
            if (muhurtaProcess.mmAuspicious[31] != 4)
            {
                // Slot 0 maps to index 45 and caption 19. Rows of this group show NatureLabels[2]
                // unless their MaxMarks is 0.
                if (muhurtaProcess.mmAuspicious[0] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[45]);

                    // Example: spareFlag 0 with MaxMarks[45] 2 builds the row. With MaxMarks[45] 0
                    // it is skipped and iRow stays put.
                    if ((spareFlag == 0 && oArray.MaxMarks[45] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[19];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[2];
                        if (oArray.MaxMarks[45] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 45.
                        AddMarkCells(fontColor, iRow, oArray.Marks[45], oArray.MaxMarks[45], oArray.FlagRej[45]);
                    }
                }
                // Slot 1 maps to index 46 and caption 20.
                if (muhurtaProcess.mmAuspicious[1] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[46]);

                    // The filter reads MaxMarks[46].
                    if ((spareFlag == 0 && oArray.MaxMarks[46] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[20];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[2];
                        if (oArray.MaxMarks[46] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 46.
                        AddMarkCells(fontColor, iRow, oArray.Marks[46], oArray.MaxMarks[46], oArray.FlagRej[46]);
                    }
                }

                // Slot 2 maps to index 47 and caption 21.
                if (muhurtaProcess.mmAuspicious[2] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[47]);

                    // The filter reads MaxMarks[47].
                    if ((spareFlag == 0 && oArray.MaxMarks[47] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[21];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[2];
                        if (oArray.MaxMarks[47] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 47.
                        AddMarkCells(fontColor, iRow, oArray.Marks[47], oArray.MaxMarks[47], oArray.FlagRej[47]);
                    }
                }

                // Slot 3 maps to index 48 and caption 22.
                if (muhurtaProcess.mmAuspicious[3] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[48]);

                    // The filter reads MaxMarks[48].
                    if ((spareFlag == 0 && oArray.MaxMarks[48] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[22];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[2];
                        if (oArray.MaxMarks[48] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 48.
                        AddMarkCells(fontColor, iRow, oArray.Marks[48], oArray.MaxMarks[48], oArray.FlagRej[48]);
                    }
                }

                // Slot 4 maps to index 49 and caption 23.
                if (muhurtaProcess.mmAuspicious[4] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[49]);

                    // The filter reads MaxMarks[49].
                    if ((spareFlag == 0 && oArray.MaxMarks[49] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[23];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[2];
                        if (oArray.MaxMarks[49] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 49.
                        AddMarkCells(fontColor, iRow, oArray.Marks[49], oArray.MaxMarks[49], oArray.FlagRej[49]);
                    }
                }

                // Slot 5 maps to index 50 and caption 24, the last fixed auspicious check before
                // the repeating entries.
                if (muhurtaProcess.mmAuspicious[5] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[50]);

                    // The filter reads MaxMarks[50].
                    if ((spareFlag == 0 && oArray.MaxMarks[50] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[24];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[2];
                        if (oArray.MaxMarks[50] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 50, right before index 51 used by the moon-sign
                        // row.
                        AddMarkCells(fontColor, iRow, oArray.Marks[50], oArray.MaxMarks[50], oArray.FlagRej[50]);
                    }
                }

                // mmAuspicious holds six repeating entries of four slots each, starting at slot 6.
                // Slot 6+4i is the gate, 7+4i the name, 8+4i the paksha entry and 9+4i the number.
                // The last entry uses slots 26 to 29, which leaves slot 30 as the mode flag and
                // slot 31 as the group gate. Marks live at 101+i, so indices 101 to 106, directly
                // after the 96 to 100 block of the inauspicious list.
                for (int i = 0; i < 6; i++)
                {
                    // For i from 0 to 5 the gate slots are 6, 10, 14, 18, 22 and 26. A gate of 4
                    // skips the entry without touching iRow.
                    if (muhurtaProcess.mmAuspicious[6 + 4 * i] != 4)
                    {
                        // DBMahNm3 is expanded on every enabled pass, the same table the
                        // inauspicious list and the last Yatra caption read.
                        string[] strSelect = GlobalState.ExpandTemplateSegments(resources.GetString("DBMahNm3"), ref resources);
                        // The name slots for i from 0 to 5 are 7, 11, 15, 19, 23 and 27.
                        int rc = muhurtaProcess.mmAuspicious[7 + 4 * i];

                        // This is the same step-back rule as in the inauspicious list, but it is
                        // governed by slot 30 of mmAuspicious. rc 0 wraps to 11, so DBMahNm3 must
                        // hold at least twelve names.
                        if (muhurtaProcess.mmAuspicious[30] == 0 && muhurtaProcess.mmAuspicious[8 + 4 * i] == 1)
                        {
                            rc = rc - 1;
                            if (rc < 0) rc = 11;
                        }

                        // Entry i takes its colour from FlagRej[101 + i]. Example: i 5 reads index
                        // 106.
                        fontColor = GetStatusColor(oArray.FlagRej[101 + i]);

                        if ((spareFlag == 0 && oArray.MaxMarks[101 + i] > 0) || spareFlag == 1)
                        {
                            btginMain.RowDefinitions.Add(new RowDefinition());
                            iRow = iRow + 1;

                            // The caption is the adjusted name. Example: slot 30 at 0, paksha slot
                            // 1 and name slot 0 give strSelect[11].
                            strOption = strSelect[rc];

                            label = new TextBlock();
                            Grid.SetRow(label, iRow);

                            Grid.SetColumn(label, 0);
                            label.FontSize = fontSettings.FontSize;
                            label.FontFamily = fontSettings.FontFamily;
                            label.Foreground = new SolidColorBrush(fontColor);
                            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            label.Text = strOption;
                            btginMain.Children.Add(label);

                            // As in the inauspicious list, a zero MaxMarks replaces both runs with
                            // minusText, and this happens only under spareFlag 1.
                            if (oArray.MaxMarks[101 + i] == 0)
                            {
                                strOption = minusText;//when maxmarks is 0, display none in the second part of the row

                                label = new TextBlock();
                                Grid.SetRow(label, iRow);

                                Grid.SetColumn(label, 1);
                                label.FontSize = fontSettings.FontSize;
                                label.FontFamily = fontSettings.FontFamily;
                                label.Foreground = new SolidColorBrush(fontColor);
                                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                label.Text = strOption;
                                btginMain.Children.Add(label);
                            }
                            else
                            {
                                // The value cell holds two runs styled separately, so the
                                // TextBlock itself gets no font.
                                label = new TextBlock();
                                Grid.SetRow(label, iRow);

                                Grid.SetColumn(label, 1);
                                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                                run = new Run();
                                run.FontFamily = fontSettings.FontFamily;
                                // The paksha slot 8+4i indexes pakshaNames3 directly and is also
                                // the value the rc step-back tests against 1.
                                run.Text = pakshaNames3[muhurtaProcess.mmAuspicious[8 + 4 * i]];
                                run.FontSize = fontSettings.FontSize;
                                run.Foreground = new SolidColorBrush(fontColor);
                                label.Inlines.Add(run);

                                run = new Run();
                                run.FontFamily = fontSettings.NumberFontFamily;
                                // The number slot 9+4i is shown as it is.
                                run.Text = " " + muhurtaProcess.mmAuspicious[9 + 4 * i];
                                run.FontSize = CellFontSize;
                                run.Foreground = new SolidColorBrush(fontColor);
                                label.Inlines.Add(run);

                                btginMain.Children.Add(label);
                            }

                            // Example: i 0 passes index 101 to AddMarkCells and i 5 passes index
                            // 106.
                            AddMarkCells(fontColor, iRow, oArray.Marks[101 + i], oArray.MaxMarks[101 + i], oArray.FlagRej[101 + i]);
                        }
                    }
                }
            }

            // This is the outer gate of the Chaugharia group.
            if (muhurtaProcess.mmChaugharia[10] != 4)
            {
                // OptionLabels is a member of the control, not a local. Every block above this
                // point reads it as it was on entry, at indices up to 49, so it must hold that
                // table when the method starts. From here on it is overwritten with a different
                // table for each group. Whichever table is loaded last stays in the member after
                // the method returns, and that depends on which group gates below are open.
                OptionLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptChaughariaRahu"), ref resources);

                // Any of slots 0 to 6 turns on a single row. Which marks it shows depends on
                // Chaughariya, not on which slot was enabled.
                if (muhurtaProcess.mmChaugharia[0] != 4 || muhurtaProcess.mmChaugharia[1] != 4 || muhurtaProcess.mmChaugharia[2] != 4 ||
                    muhurtaProcess.mmChaugharia[3] != 4 || muhurtaProcess.mmChaugharia[4] != 4 || muhurtaProcess.mmChaugharia[5] != 4 || muhurtaProcess.mmChaugharia[6] != 4)
                {
                    // Chaughariya is 1-based. Values 1 to 7 map to indices 85 to 91, just below
                    // the fixed indices 92 to 94 used by the rows after this one. Example:
                    // Chaughariya 3 reads FlagRej[87], Marks[87] and MaxMarks[87]. A value of 0
                    // would read index 84, which the mmMahPaksh row uses, so the value must stay
                    // in 1 to 7.
                    fontColor = GetStatusColor(oArray.FlagRej[oArray.Chaughariya + 84]);

                    // This row has no minusText fallback, so under spareFlag 1 it still shows the
                    // name when MaxMarks is 0.
                    if ((spareFlag == 0 && oArray.MaxMarks[oArray.Chaughariya + 84] > 0) || spareFlag == 1)
                    {
                        // Example: Chaughariya 5 with spareFlag 0 builds this row only if
                        // MaxMarks[89] is above 0.
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // The caption comes from entry 1 of TevaCommonStr, not from the table just
                        // loaded.
                        strOption = GlobalState.ExpandTemplateSegments(resources.GetString("TevaCommonStr"), ref resources)[1];

                        // The caption cell is styled like every other caption, with the regular
                        // font family and size.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // The same 1-based value shifted to 0-based, so Chaughariya 3 shows
                        // OptionLabels[2]. Entries 0 to 6 of this table serve this row and entries
                        // 7 to 9 serve the three rows below. A Chaughariya of 0 would index -1 and
                        // throw IndexOutOfRangeException.
                        strOption = OptionLabels[oArray.Chaughariya - 1];

                        // The value cell shows the chaugharia name with no minusText branch.
                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // All three arguments use Chaughariya + 84. Chaughariya 7, the top of its
                        // range, passes index 91, the last before the fixed 92.
                        AddMarkCells(fontColor, iRow, oArray.Marks[oArray.Chaughariya + 84], oArray.MaxMarks[oArray.Chaughariya + 84], oArray.FlagRej[oArray.Chaughariya + 84]);
                    }
                }

                // Slots 7 to 9 map to array indices 92 to 94 and use captions 7 to 9 of the table
                // loaded at the top of this group.
                if (muhurtaProcess.mmChaugharia[7] != 4)
                {
                    // Slot 7 maps to index 92 and caption 7 of the chaugharia table.
                    fontColor = GetStatusColor(oArray.FlagRej[92]);

                    // Example: spareFlag 0 with MaxMarks[92] 0 hides the row even though slot 7 is
                    // enabled.
                    if ((spareFlag == 0 && oArray.MaxMarks[92] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[7];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[92] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 92.
                        AddMarkCells(fontColor, iRow, oArray.Marks[92], oArray.MaxMarks[92], oArray.FlagRej[92]);
                    }
                }

                // Slot 8 maps to index 93 and caption 8.
                if (muhurtaProcess.mmChaugharia[8] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[93]);

                    // The filter reads MaxMarks[93].
                    if ((spareFlag == 0 && oArray.MaxMarks[93] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[8];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[93] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 93.
                        AddMarkCells(fontColor, iRow, oArray.Marks[93], oArray.MaxMarks[93], oArray.FlagRej[93]);
                    }
                }

                // Slot 9 maps to index 94 and caption 9, the last row of this group.
                if (muhurtaProcess.mmChaugharia[9] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[94]);

                    // The filter reads MaxMarks[94].
                    if ((spareFlag == 0 && oArray.MaxMarks[94] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[9];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[94] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 94, just below the Hora row's 95.
                        AddMarkCells(fontColor, iRow, oArray.Marks[94], oArray.MaxMarks[94], oArray.FlagRej[94]);
                    }
                }
            }

            // The Hora row is gated by slot 7 and keeps its marks at index 95.
            if (muhurtaProcess.mmHora[7] != 4)
            {
                // This reloads MuOptionStr into the member; entry 22 is this row's caption.
                OptionLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptionStr"), ref resources);
                // Index 95 supplies the Hora row's colour, filter and marks.
                fontColor = GetStatusColor(oArray.FlagRej[95]);

                // Under spareFlag 1 with MaxMarks[95] 0 the row is still built and shows the
                // planet name, since this value cell has no minusText fallback.
                if ((spareFlag == 0 && oArray.MaxMarks[95] > 0) || spareFlag == 1)
                {
                    btginMain.RowDefinitions.Add(new RowDefinition());
                    iRow = iRow + 1;

                    strOption = OptionLabels[22];//Hora

                    label = new TextBlock();
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 0);
                    label.FontSize = fontSettings.FontSize;
                    label.FontFamily = fontSettings.FontFamily;
                    label.Foreground = new SolidColorBrush(fontColor);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    label.Text = strOption;
                    btginMain.Children.Add(label);

                    // The Hora value is cast and used directly as an index into planetNames.
                    strOption = planetNames[(int)oArray.Hora];

                    label = new TextBlock();
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 1);
                    label.FontSize = fontSettings.FontSize;
                    label.FontFamily = fontSettings.FontFamily;
                    label.Foreground = new SolidColorBrush(fontColor);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    label.Text = strOption;
                    btginMain.Children.Add(label);

                    // Marks come from index 95.
                    AddMarkCells(fontColor, iRow, oArray.Marks[95], oArray.MaxMarks[95], oArray.FlagRej[95]);
                }
            }

            // This is the outer gate of the special group. Slots 0 to 14 map to array indices 66
            // to 80, slots 15 to 18 to 108 to 111, and slot 19 to 115. The caption index always
            // equals the slot.
            if (muhurtaProcess.mmSpecialCheck[20] != 4)
            {
                // Every row up to the end of this group reads captions from MuOptAllSpecial.
                OptionLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptAllSpecial"), ref resources);

                // Slot 0 maps to index 66 and caption 0 of MuOptAllSpecial.
                if (muhurtaProcess.mmSpecialCheck[0] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[66]);

                    // Example: spareFlag 0 with MaxMarks[66] 0 skips the row, so Sankranti is not
                    // read.
                    if ((spareFlag == 0 && oArray.MaxMarks[66] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[0];//Sankranti

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Sankranti is 1-based: 1 shows SignNames[0] and 12 shows SignNames[11].
                        // Outside 1 to 12, strOption is left as set above. The minusText test then
                        // runs last and wins.
                        if (oArray.Sankranti > 0 && oArray.Sankranti < 13)
                            strOption = SignNames[oArray.Sankranti - 1];

                        if (oArray.MaxMarks[66] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 66.
                        AddMarkCells(fontColor, iRow, oArray.Marks[66], oArray.MaxMarks[66], oArray.FlagRej[66]);
                    }
                }

                // Slot 1 maps to index 67 and caption 1.
                if (muhurtaProcess.mmSpecialCheck[1] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[67]);

                    // The filter reads MaxMarks[67].
                    if ((spareFlag == 0 && oArray.MaxMarks[67] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[67] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 67.
                        AddMarkCells(fontColor, iRow, oArray.Marks[67], oArray.MaxMarks[67], oArray.FlagRej[67]);
                    }
                }

                // Slot 2 maps to index 68 and caption 2.
                if (muhurtaProcess.mmSpecialCheck[2] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[68]);

                    // The filter reads MaxMarks[68].
                    if ((spareFlag == 0 && oArray.MaxMarks[68] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[2];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[68] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 68.
                        AddMarkCells(fontColor, iRow, oArray.Marks[68], oArray.MaxMarks[68], oArray.FlagRej[68]);
                    }
                }

                // Slot 3 maps to index 69 and caption 3.
                if (muhurtaProcess.mmSpecialCheck[3] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[69]);

                    // The filter reads MaxMarks[69].
                    if ((spareFlag == 0 && oArray.MaxMarks[69] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[3];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[69] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 69.
                        AddMarkCells(fontColor, iRow, oArray.Marks[69], oArray.MaxMarks[69], oArray.FlagRej[69]);
                    }
                }

                // Slot 4 maps to index 70 and caption 4.
                if (muhurtaProcess.mmSpecialCheck[4] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[70]);

                    // The filter reads MaxMarks[70].
                    if ((spareFlag == 0 && oArray.MaxMarks[70] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[4];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[70] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 70.
                        AddMarkCells(fontColor, iRow, oArray.Marks[70], oArray.MaxMarks[70], oArray.FlagRej[70]);
                    }
                }

                // Slot 5 maps to index 71 and caption 5.
                if (muhurtaProcess.mmSpecialCheck[5] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[71]);

                    // The filter reads MaxMarks[71].
                    if ((spareFlag == 0 && oArray.MaxMarks[71] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[5];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[71] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 71.
                        AddMarkCells(fontColor, iRow, oArray.Marks[71], oArray.MaxMarks[71], oArray.FlagRej[71]);
                    }
                }

                // Slot 6 maps to index 72 and caption 6.
                if (muhurtaProcess.mmSpecialCheck[6] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[72]);

                    // Example: spareFlag 1 with MaxMarks[72] 0 builds the row, and whatever
                    // NakshatraEnd holds, the value shows minusText.
                    if ((spareFlag == 0 && oArray.MaxMarks[72] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[6];//Nakshatra End

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // NakshatraEnd is 1-based into nakshatraNames, unlike oArray.Nakshatra[2],
                        // which indexes astroNakshatraNames directly. A value of 0 leaves
                        // strOption as set above.
                        if (oArray.NakshatraEnd > 0)
                            strOption = nakshatraNames[oArray.NakshatraEnd - 1];

                        if (oArray.MaxMarks[72] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 72.
                        AddMarkCells(fontColor, iRow, oArray.Marks[72], oArray.MaxMarks[72], oArray.FlagRej[72]);
                    }
                }

                // Slot 7 maps to index 73 and caption 7.
                if (muhurtaProcess.mmSpecialCheck[7] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[73]);

                    // The filter reads MaxMarks[73].
                    if ((spareFlag == 0 && oArray.MaxMarks[73] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[7];//Tithi End

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // TithiEnd is shown as a raw number in the regular font, with no paksha
                        // split and no named entries for 15 or 30.
                        strOption = oArray.TithiEnd.ToString();

                        if (oArray.MaxMarks[73] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 73.
                        AddMarkCells(fontColor, iRow, oArray.Marks[73], oArray.MaxMarks[73], oArray.FlagRej[73]);
                    }
                }

                // Slot 8 maps to index 74 and caption 8.
                if (muhurtaProcess.mmSpecialCheck[8] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[74]);

                    // The filter reads MaxMarks[74].
                    if ((spareFlag == 0 && oArray.MaxMarks[74] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[8];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[74] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 74.
                        AddMarkCells(fontColor, iRow, oArray.Marks[74], oArray.MaxMarks[74], oArray.FlagRej[74]);
                    }
                }

                // Slot 9 maps to index 75 and caption 9.
                if (muhurtaProcess.mmSpecialCheck[9] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[75]);

                    // Example: spareFlag 0 with MaxMarks[75] 2 and only SatYuti at 1 shows
                    // planetNames[7] alone, since the trailing separator is trimmed.
                    if ((spareFlag == 0 && oArray.MaxMarks[75] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[9];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = "";
                        // Builds the list from planetNames 3, 7 and 8 for MarsYuti, SatYuti and
                        // RahuYuti, and only a value of exactly 1 counts. The same
                        // single-character trim follows, and with no flag set the cell stays
                        // empty.
                        if (oArray.MarsYuti == 1)
                            strOption = strOption + planetNames[3] + Separator;
                        if (oArray.SatYuti == 1)
                            strOption = strOption + planetNames[7] + Separator;
                        if (oArray.RahuYuti == 1)
                            strOption = strOption + planetNames[8] + Separator;

                        if (strOption.EndsWith(Separator))
                            strOption = strOption.Substring(0, strOption.Length - 1);

                        if (oArray.MaxMarks[75] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 75.
                        AddMarkCells(fontColor, iRow, oArray.Marks[75], oArray.MaxMarks[75], oArray.FlagRej[75]);
                    }
                }

                // Slot 10 maps to index 76 and caption 10.
                if (muhurtaProcess.mmSpecialCheck[10] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[76]);
                    // The filter reads MaxMarks[76].
                    if ((spareFlag == 0 && oArray.MaxMarks[76] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[10];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = "";
                        // The same five planetNames indices as the PanchShalaka row, but read from
                        // SunVedh through KetuVedh. The trim below again assumes a one-character
                        // Separator.
                        if (oArray.SunVedh == 1)
                            strOption = strOption + planetNames[1] + Separator;
                        if (oArray.MarsVedh == 1)
                            strOption = strOption + planetNames[3] + Separator;
                        if (oArray.SatVedh == 1)
                            strOption = strOption + planetNames[7] + Separator;
                        if (oArray.RahuVedh == 1)
                            strOption = strOption + planetNames[8] + Separator;
                        if (oArray.KetuVedh == 1)
                            strOption = strOption + planetNames[9] + Separator;

                        if (strOption.EndsWith(Separator))
                            strOption = strOption.Substring(0, strOption.Length - 1);

                        if (oArray.MaxMarks[76] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 76.
                        AddMarkCells(fontColor, iRow, oArray.Marks[76], oArray.MaxMarks[76], oArray.FlagRej[76]);
                    }
                }

                // Slot 11 maps to index 77 and caption 11.
                if (muhurtaProcess.mmSpecialCheck[11] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[77]);

                    // The filter reads MaxMarks[77].
                    if ((spareFlag == 0 && oArray.MaxMarks[77] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[11];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[77] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 77.
                        AddMarkCells(fontColor, iRow, oArray.Marks[77], oArray.MaxMarks[77], oArray.FlagRej[77]);
                    }
                }

                // Slot 12 maps to index 78 and caption 12.
                if (muhurtaProcess.mmSpecialCheck[12] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[78]);

                    // The filter reads MaxMarks[78].
                    if ((spareFlag == 0 && oArray.MaxMarks[78] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[12];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[78] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 78.
                        AddMarkCells(fontColor, iRow, oArray.Marks[78], oArray.MaxMarks[78], oArray.FlagRej[78]);
                    }
                }

                // Slot 13 maps to index 79 and caption 13.
                if (muhurtaProcess.mmSpecialCheck[13] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[79]);

                    // The filter reads MaxMarks[79].
                    if ((spareFlag == 0 && oArray.MaxMarks[79] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[13];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[79] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 79.
                        AddMarkCells(fontColor, iRow, oArray.Marks[79], oArray.MaxMarks[79], oArray.FlagRej[79]);
                    }
                }

                // Slot 14 maps to index 80 and caption 14, the last slot of the consecutive 66 to
                // 80 block.
                if (muhurtaProcess.mmSpecialCheck[14] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[80]);

                    // The filter reads MaxMarks[80].
                    if ((spareFlag == 0 && oArray.MaxMarks[80] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[14];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[80] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 80.
                        AddMarkCells(fontColor, iRow, oArray.Marks[80], oArray.MaxMarks[80], oArray.FlagRej[80]);
                    }
                }

                // Slot 15 maps to index 108, the first of the 108 to 111 block.
                if (muhurtaProcess.mmSpecialCheck[15] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[108]);

                    // Example: spareFlag 0 with MaxMarks[108] 0 skips the row, so
                    // NakshatraGandaant is not read.
                    if ((spareFlag == 0 && oArray.MaxMarks[108] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[15];// Nakshatra Gandaant

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // NakshatraGandaant is 1-based into nakshatraNames like NakshatraEnd. A
                        // value of 0 leaves strOption as set above, and minusText still overrides
                        // it afterwards.
                        if (oArray.NakshatraGandaant > 0)
                            strOption = nakshatraNames[oArray.NakshatraGandaant - 1];

                        if (oArray.MaxMarks[108] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 108.
                        AddMarkCells(fontColor, iRow, oArray.Marks[108], oArray.MaxMarks[108], oArray.FlagRej[108]);
                    }
                }

                // Slot 16 maps to index 109 and caption 16.
                if (muhurtaProcess.mmSpecialCheck[16] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[109]);

                    // The filter reads MaxMarks[109].
                    if ((spareFlag == 0 && oArray.MaxMarks[109] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[16];// Tithi Gandaant

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // TithiGandaant is shown as a raw number, as TithiEnd is.
                        strOption = oArray.TithiGandaant.ToString();

                        if (oArray.MaxMarks[109] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 109.
                        AddMarkCells(fontColor, iRow, oArray.Marks[109], oArray.MaxMarks[109], oArray.FlagRej[109]);
                    }
                }

                // Slot 17 maps to index 110 and caption 17.
                if (muhurtaProcess.mmSpecialCheck[17] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[110]);

                    // The filter reads MaxMarks[110].
                    if ((spareFlag == 0 && oArray.MaxMarks[110] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[17];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[110] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 110.
                        AddMarkCells(fontColor, iRow, oArray.Marks[110], oArray.MaxMarks[110], oArray.FlagRej[110]);
                    }
                }

                // Slot 18 maps to index 111 and caption 18.
                if (muhurtaProcess.mmSpecialCheck[18] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[111]);

                    // The filter reads MaxMarks[111].
                    if ((spareFlag == 0 && oArray.MaxMarks[111] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[18];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[111] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 111.
                        AddMarkCells(fontColor, iRow, oArray.Marks[111], oArray.MaxMarks[111], oArray.FlagRej[111]);
                    }
                }

                // Slot 19 maps to index 115, outside both earlier blocks of this group.
                if (muhurtaProcess.mmSpecialCheck[19] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[115]);

                    // The filter reads MaxMarks[115].
                    if ((spareFlag == 0 && oArray.MaxMarks[115] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[19];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[115] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 115, the last special check.
                        AddMarkCells(fontColor, iRow, oArray.Marks[115], oArray.MaxMarks[115], oArray.FlagRej[115]);
                    }
                }
            }

            // This is the outer gate of the eclipse group. Slot 0 maps to index 82 and slot 3 to
            // index 83.
            if (muhurtaProcess.mmEclipse[4] != 4)
            {
                // This reloads the member with MuOptEclipse, whose entries 0 and 1 are the two
                // captions.
                OptionLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptEclipse"), ref resources);

                // Slot 0 maps to index 82 and caption 0 of MuOptEclipse.
                if (muhurtaProcess.mmEclipse[0] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[82]);

                    // Example: spareFlag 1 with MaxMarks[82] 0 builds the row with minusText as
                    // its value.
                    if ((spareFlag == 0 && oArray.MaxMarks[82] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        strOption = OptionLabels[0];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[82] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 82.
                        AddMarkCells(fontColor, iRow, oArray.Marks[82], oArray.MaxMarks[82], oArray.FlagRej[82]);
                    }
                }

                // Slot 3 maps to index 83. Slots 1 and 2 of mmEclipse are not read here.
                if (muhurtaProcess.mmEclipse[3] != 4)
                {
                    fontColor = GetStatusColor(oArray.FlagRej[83]);

                    // The filter reads MaxMarks[83].
                    if ((spareFlag == 0 && oArray.MaxMarks[83] > 0) || spareFlag == 1)
                    {
                        btginMain.RowDefinitions.Add(new RowDefinition());
                        iRow = iRow + 1;

                        // Slot 3 takes caption entry 1, so slot number and caption index differ
                        // here.
                        strOption = OptionLabels[1];

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 0);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        strOption = NatureLabels[0];
                        if (oArray.MaxMarks[83] == 0)
                            strOption = minusText;

                        label = new TextBlock();
                        Grid.SetRow(label, iRow);

                        Grid.SetColumn(label, 1);
                        label.FontSize = fontSettings.FontSize;
                        label.FontFamily = fontSettings.FontFamily;
                        label.Foreground = new SolidColorBrush(fontColor);
                        label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        label.Text = strOption;
                        btginMain.Children.Add(label);

                        // Marks come from index 83.
                        AddMarkCells(fontColor, iRow, oArray.Marks[83], oArray.MaxMarks[83], oArray.FlagRej[83]);
                    }
                }
            }

            // The mmMahPaksh row is gated by slot 26 and keeps its marks at index 84, the index
            // Chaughariya 0 would also land on.
            if (muhurtaProcess.mmMahPaksh[26] != 4)
            {
                // This reloads MuOptionStr into the member again; entry 26 is the caption. If this
                // block runs, the member holds MuOptionStr when the method returns.
                OptionLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptionStr"), ref resources);
                // MuOptMahPakshKar holds two entries for each Mah value: the first for Tithi 1 to
                // 15 and the second for Tithi 16 to 30. Example: Mah 3 with Tithi 20 gives entry
                // 7, and Mah 3 with Tithi 15 gives entry 6. The table must therefore hold 2 ×
                // (largest Mah + 1) entries. The 15/30 split agrees with the paksha choice in the
                // tithi row.
                int nSel = oArray.Mah * 2;
                // A Tithi of exactly 15 keeps the even entry, so the odd entry starts at Tithi 16.
                if (oArray.Tithi > 15)
                    nSel = nSel + 1;

                // The colour for index 84 is taken whether or not the row is built. nSel is used
                // only if it is.
                fontColor = GetStatusColor(oArray.FlagRej[84]);
                // Example: spareFlag 0 with MaxMarks[84] 0 skips the row, and MuOptMahPakshKar is
                // never expanded.
                if ((spareFlag == 0 && oArray.MaxMarks[84] > 0) || spareFlag == 1)
                {
                    btginMain.RowDefinitions.Add(new RowDefinition());
                    iRow = iRow + 1;

                    strOption = OptionLabels[26];//Mah Paksha

                    label = new TextBlock();
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 0);
                    label.FontSize = fontSettings.FontSize;
                    label.FontFamily = fontSettings.FontFamily;
                    label.Foreground = new SolidColorBrush(fontColor);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    label.Text = strOption;
                    btginMain.Children.Add(label);

                    // The lookup runs before the MaxMarks test, so nSel must be a valid index even
                    // when the cell ends up showing minusText.
                    strOption = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptMahPakshKar"), ref resources)[nSel];
                    if (oArray.MaxMarks[84] == 0)
                        strOption = minusText;

                    label = new TextBlock();
                    Grid.SetRow(label, iRow);

                    Grid.SetColumn(label, 1);
                    label.FontSize = fontSettings.FontSize;
                    label.FontFamily = fontSettings.FontFamily;
                    label.Foreground = new SolidColorBrush(fontColor);
                    label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    label.Text = strOption;
                    btginMain.Children.Add(label);

                    // Marks come from index 84. This is the last row the method can add.
                    AddMarkCells(fontColor, iRow, oArray.Marks[84], oArray.MaxMarks[84], oArray.FlagRej[84]);
                }
            }
        }
    }
}

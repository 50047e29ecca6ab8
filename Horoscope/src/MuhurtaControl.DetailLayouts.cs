/*
 * Builds a four-column detail grid for one selected muhurta entry and assigns it to the shared
 * listGrid field. BuildAlfLayout reads the entry from muhurtaProcess.Alf, and BuildMuhurtaLayout
 * reads it from muhurtaProcess.MuhurtaArray. Both build the same opening rows: a centred heading
 * with weekday, date and time span, a black header row, and a summary row with percentage, raw
 * points and verdict label, all coloured from the entry's reject code. BuildAlfLayout then adds
 * optional rows, gated by the mmVivahSpecial, mmMoonInHouse, mmLagnaNature and mmPlanetInHouse
 * arrays, and several of these rows end with AddMarkCells. Both methods finish by handing the
 * entry to AddMuhurtaCheck.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
   public sealed partial class MuhurtaControl : UserControl
    {
        /// <summary>
        /// Rebuilds the detail grid for the entry at position detailEntryIndex in muhurtaProcess.Alf. The
        /// previous grid is replaced, so every call starts from an empty four-column layout.
        /// Nothing is added beyond the column setup when detailEntryIndex is not below Alf.Count.
        /// </summary>
        private void BuildAlfLayout()
        {
            // AddMarkCells and AddMuhurtaCheck add their cells to whatever grid listGrid holds
            // when they run, so the field has to be assigned here before either is called.
            listGrid = new Grid();
            listGrid.Children.Clear();
            listGrid.Children.Clear();
            listGrid.RowDefinitions.Clear();
            listGrid.ColumnDefinitions.Clear();
            // A default ColumnDefinition is one star wide, so the four columns share the width
            // equally. Column 0 holds the label, 1 the value, 2 the marks and 3 the verdict, which
            // is the order AddMarkCells relies on.
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Every RowDefinition added below is followed by row++, so row always equals the index
            // of the last row definition. Starting at -1 makes the first row index 0.
            int row = -1;
            // Segments 0, 2, 3 and 4 are read below, so the resource string has to split into at
            // least five segments.
            string[] timeLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratTmStr"), ref resources);
            listGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The span shown starts at the previous entry's ToTime and ends at this entry's
            // ToTime. Index 0 would therefore read Alf[-1] and throw, so callers have to keep detailEntryIndex
            // at 1 or above.
            int index = detailEntryIndex;
            // Column 0 of the summary row shows the sign name, so segment 0 heads it here.
            // BuildMuhurtaLayout uses segment 1 instead, because its column 0 shows a position
            // counter.
            string[] headers = new string[]
            {
                timeLabels[0],
                timeLabels[2],
                timeLabels[3],
                timeLabels[4]
            };
            // When the index is out of range, the grid keeps only its four columns and the single
            // empty row added above.
            if (muhurtaProcess.Alf.Count > index)
            {
                TmType tmType = default(TmType);
                TmType tmType2 = default(TmType);
                DtType dtType = default(DtType);
                tmType.Hour = 0;
                tmType.Minute = 0;
                tmType.Second = 0;
                tmType2.Hour = 0;
                tmType2.Minute = 0;
                tmType2.Second = 0;
                dtType.Day = 0;
                dtType.Month = 0;
                dtType.Year = 0;
                // This colour, taken from the entry's overall reject code, paints the heading and
                // the summary row. Later sections replace it with per-check colours from
                // GetStatusColor.
                Color color = GetColorByCode(muhurtaProcess.Alf[index].MuArr.FlagReject);
                double dayNum = muhurtaProcess.Alf[index].DayNum;
                // tmType becomes the start of the span and tmType2 its end. Both come from ToTime
                // values, one from the previous entry and one from this entry.
                tmType.NumToTmType(muhurtaProcess.Alf[index - 1].ToTime);
                tmType2.NumToTmType(muhurtaProcess.Alf[index].ToTime);
                // An end hour of 24 or more means the time is counted past midnight from the
                // entry's day. Stepping dayNum back one day keeps the heading date on the day the
                // span began. For example, an end of 25:10 shows as 25:10 under the earlier date.
                if (tmType2.Hour >= 24)
                {
                    dayNum -= 1.0;
                }
                dtType.NumToDateType(dayNum);
                new DateTime(dtType.Year, dtType.Month, dtType.Day);
                // OptionLabels and NatureLabels are shared fields reloaded on every build. The
                // later rows read OptionLabels[25] to [29] and NatureLabels[1], [2] and [7] to
                // [9], so the resource strings need that many segments.
                OptionLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptionStr1"), ref resources);
                NatureLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratNature"), ref resources);
                // Categories 0 and 11 get the full TextSize22 for numeric cells, and every other
                // category gets it 4 points smaller. CellFontSize is a field, so this value
                // carries over to every later cell until it is reset below.
                if (Category == 0 || Category == 11)
                {
                    CellFontSize = (int)fontSettings.TextSize22;
                }
                else
                {
                    CellFontSize = (int)(fontSettings.TextSize22 - 4.0);
                }
                byte vaar = muhurtaProcess.Alf[index].MuArr.Vaar;
                string text = "";
                // The heading spans all four columns. It combines two runs in one TextBlock, the
                // weekday in font family 22 and the date and time in font family 25, both in the
                // entry's colour.
                TextBlock textBlock = new TextBlock();
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                Run run = new Run();
                run.FontFamily = fontSettings.TextFamily22;
                // The weekday name is indexed by Vaar, so dayNames needs an entry for every value Vaar
                // can take.
                run.Text = dayNames[(int)vaar];
                run.FontSize = fontSettings.TextSize22;
                run.Foreground = new SolidColorBrush(color);
                textBlock.Inlines.Add(run);
                Run run2 = new Run();
                run2.FontFamily = fontSettings.TextFamily25;
                // The six parts join into, for example, "-" + date + " " + start + "-" + end, with
                // no spaces around the first dash. BuildMuhurtaLayout uses " - " at that spot
                // instead.
                string[] parts = new string[6];
                parts[0] = "-";
                parts[1] = dtType.DateToStr();
                parts[2] = " ";
                parts[3] = tmType.TimeToStr();
                parts[4] = "-";
                parts[5] = tmType2.TimeToStr();
                run2.Text = string.Concat(parts);
                run2.FontSize = CellFontSize;
                run2.Foreground = new SolidColorBrush(color);
                textBlock.Inlines.Add(run2);
                listGrid.Children.Add(textBlock);
                listGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                // headers has four entries, one per column. Column 1 uses the numeric font (family
                // 25 at CellFontSize) and the others use the text font. Headers are always black
                // and never take the status colour.
                for (short column = 0; column < headers.Length; column += 1)
                {
                    textBlock = new TextBlock();
                    if (column == 1)
                    {
                        textBlock.FontSize = CellFontSize;
                        textBlock.FontFamily = fontSettings.TextFamily25;
                    }
                    else
                    {
                        textBlock.FontSize = fontSettings.TextSize22;
                        textBlock.FontFamily = fontSettings.TextFamily22;
                    }
                    textBlock.Foreground = new SolidColorBrush(Colors.Black);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, (int)column);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.Text = headers[(int)column];
                    listGrid.Children.Add(textBlock);
                }
                listGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                // SignNames is indexed directly by the entry's Lagna value, so it needs an entry
                // for each Lagna value that can occur.
                textBlock.Text = SignNames[(int)muhurtaProcess.Alf[index].Lagna];
                listGrid.Children.Add(textBlock);
                // Percentage of the maximum for this entry, for example 45 points of 60 gives 75.
                // A zero maximum shows "0" instead of dividing by zero.
                if (muhurtaProcess.AlfTotMaxMarks[index] != 0)
                {
                    int percent = (int)(muhurtaProcess.Alf[index].Points * 100 / muhurtaProcess.AlfTotMaxMarks[index]);
                    text = percent.ToString();
                }
                else
                {
                    text = "0";
                }
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                listGrid.Children.Add(textBlock);
                // Column 2 repeats the raw score as points/maximum, for example "45/60".
                text = muhurtaProcess.Alf[index].Points.ToString() + "/" + muhurtaProcess.AlfTotMaxMarks[index].ToString();
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                listGrid.Children.Add(textBlock);
                text = GetMuhuratLabel(muhurtaProcess.Alf[index].MuArr.FlagReject);
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize22;
                textBlock.FontFamily = fontSettings.TextFamily22;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                listGrid.Children.Add(textBlock);
                // From here on, numeric cells are sized from TextSize23, again 4 points smaller
                // outside categories 0 and 11. AddMarkCells reads this new value, so this reset
                // has to come before its first call.
                if (Category == 0 || Category == 11)
                {
                    CellFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    CellFontSize = (int)(fontSettings.TextSize23 - 4.0);
                }
                // A value of 4 in mmVivahSpecial[4] skips both special blocks. Inside it, element
                // 0 gates three rows that share one colour, and element 1 gates the single row
                // that follows them.
                if (muhurtaProcess.mmVivahSpecial[4] != 4)
                {
                    if (muhurtaProcess.mmVivahSpecial[0] != 4)
                    {
                        listGrid.RowDefinitions.Add(new RowDefinition());
                        row++;
                        // FlagRej[62] sets the colour for all three rows of this block. None of
                        // the three rows writes marks or a verdict label, so only columns 0 and 1
                        // are filled.
                        color = GetStatusColor(muhurtaProcess.Alf[index].FlagRej[62]);
                        text = OptionLabels[25];
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        // JoinDaanPlanets builds the value text from the whole Alf entry, not from
                        // a single field.
                        text = JoinDaanPlanets(muhurtaProcess.Alf[index]);
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        listGrid.RowDefinitions.Add(new RowDefinition());
                        row++;
                        text = OptionLabels[26];
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        // The next two rows show IshtaGrahNo and Vimshopakbala as plain numbers in
                        // the numeric font.
                        text = muhurtaProcess.Alf[index].IshtaGrahNo.ToString();
                        textBlock = new TextBlock();
                        textBlock.FontSize = CellFontSize;
                        textBlock.FontFamily = fontSettings.TextFamily25;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        listGrid.RowDefinitions.Add(new RowDefinition());
                        row++;
                        text = OptionLabels[27];
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        text = muhurtaProcess.Alf[index].Vimshopakbala.ToString();
                        textBlock = new TextBlock();
                        textBlock.FontSize = CellFontSize;
                        textBlock.FontFamily = fontSettings.TextFamily25;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                    }
                    // This block is coloured and marked with element 63 of FlagRej, Marks and
                    // MaxMarks.
                    if (muhurtaProcess.mmVivahSpecial[1] != 4)
                    {
                        color = GetStatusColor(muhurtaProcess.Alf[index].FlagRej[63]);
                        listGrid.RowDefinitions.Add(new RowDefinition());
                        row++;
                        // The label is segment 1 of the MuOptSpecialChk resource, which is split
                        // again on every call.
                        text = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptSpecialChk"), ref resources)[1];
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        text = "";
                        // Collects every positive LagnaShuddhiFlag value followed by Separator,
                        // then trims the final Separator. For example, flags {0, 3, 0, 7} give
                        // "3", Separator, "7".
                        for (int i = 0; i < muhurtaProcess.Alf[index].LagnaShuddhiFlag.Length; i++)
                        {
                            if (muhurtaProcess.Alf[index].LagnaShuddhiFlag[i] > 0)
                            {
                                text = text + muhurtaProcess.Alf[index].LagnaShuddhiFlag[i] + Separator;
                            }
                        }
                        if (text.EndsWith(Separator))
                        {
                            text = text.Substring(0, text.Length - Separator.Length);
                        }
                        // A non-empty list gets the first segment of tPlanetCusp&Sub and a space
                        // in front of it. An empty list falls back to NatureLabels[1].
                        if (text.Length > 0)
                        {
                            text = GlobalState.ExpandTemplateSegments(resources.GetString("tPlanetCusp&Sub"), ref resources)[0] + " " + text;
                        }
                        else
                        {
                            text = NatureLabels[1];
                        }
                        // A FlagRej[63] value of 3 replaces whichever text was built above with
                        // NatureLabels[2].
                        if (muhurtaProcess.Alf[index].FlagRej[63] == 3)
                        {
                            text = NatureLabels[2];
                        }
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        // Marks and verdict go on the same row as the label, in columns 2 and 3.
                        AddMarkCells(color, row, muhurtaProcess.Alf[index].Marks[63], muhurtaProcess.Alf[index].MaxMarks[63], muhurtaProcess.Alf[index].FlagRej[63]);
                    }
                }
                if (muhurtaProcess.mmMoonInHouse[12] != 4)
                {
                    // Counts the houses from Lagna to Rasi[2], wrapping through 12, and adds one
                    // before display. For example, Rasi 3 and Lagna 10 give (3 - 10 + 12) % 12 =
                    // 5, shown as 6. Adding 12 keeps the value non-negative before the modulo.
                    int house = (int)((muhurtaProcess.Alf[index].MuArr.Rasi[2] - muhurtaProcess.Alf[index].Lagna + 12) % 12);
                    color = GetStatusColor(muhurtaProcess.Alf[index].FlagRej[52]);
                    // Two rows are added here, so this section starts with an empty spacer row and
                    // its cells go on the second one.
                    listGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    listGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    text = OptionLabels[28];
                    textBlock = new TextBlock();
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    textBlock.Foreground = new SolidColorBrush(color);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.Text = text;
                    listGrid.Children.Add(textBlock);
                    text = (house + 1).ToString();
                    textBlock = new TextBlock();
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = fontSettings.TextFamily25;
                    textBlock.Foreground = new SolidColorBrush(color);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.Text = text;
                    listGrid.Children.Add(textBlock);
                    AddMarkCells(color, row, muhurtaProcess.Alf[index].Marks[52], muhurtaProcess.Alf[index].MaxMarks[52], muhurtaProcess.Alf[index].FlagRej[52]);
                }
                if (muhurtaProcess.mmLagnaNature[12] != 4)
                {
                    // The row uses element 53 of FlagRej, Marks and MaxMarks.
                    int nature = (int)muhurtaProcess.Alf[index].Lagna;
                    color = GetStatusColor(muhurtaProcess.Alf[index].FlagRej[53]);
                    listGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    text = OptionLabels[29];
                    textBlock = new TextBlock();
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    textBlock.Foreground = new SolidColorBrush(color);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.Text = text;
                    listGrid.Children.Add(textBlock);
                    // Lagna modulo 3 picks one of three labels: 0 gives NatureLabels[7], 1 gives
                    // [8] and 2 gives [9]. For example, Lagna 4 gives 1 and so NatureLabels[8].
                    nature %= 3;
                    if (nature == 0)
                    {
                        text = NatureLabels[7];
                    }
                    else
                    {
                        if (nature == 1)
                        {
                            text = NatureLabels[8];
                        }
                        else
                        {
                            if (nature == 2)
                            {
                                text = NatureLabels[9];
                            }
                        }
                    }
                    textBlock = new TextBlock();
                    textBlock.FontSize = fontSettings.TextSize23;
                    textBlock.FontFamily = fontSettings.TextFamily23;
                    textBlock.Foreground = new SolidColorBrush(color);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.Text = text;
                    listGrid.Children.Add(textBlock);
                    AddMarkCells(color, row, muhurtaProcess.Alf[index].Marks[53], muhurtaProcess.Alf[index].MaxMarks[53], muhurtaProcess.Alf[index].FlagRej[53]);
                }
                if (muhurtaProcess.mmPlanetInHouse[12] != 4)
                {
                    // Planets 1 to 9 use FlagRej, Marks and MaxMarks elements 54 to 62 (53 +
                    // planet), one row per planet. The house is worked out with the same
                    // wrap-around formula as above.
                    for (int planet = 1; planet <= 9; planet++)
                    {
                        int house = (int)((muhurtaProcess.Alf[index].MuArr.Rasi[planet] - muhurtaProcess.Alf[index].Lagna + 12) % 12);
                        color = GetStatusColor(muhurtaProcess.Alf[index].FlagRej[53 + planet]);
                        listGrid.RowDefinitions.Add(new RowDefinition());
                        row++;
                        text = PlanetLabels[planet];
                        textBlock = new TextBlock();
                        textBlock.FontSize = fontSettings.TextSize23;
                        textBlock.FontFamily = fontSettings.TextFamily23;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 0);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        text = (house + 1).ToString();
                        textBlock = new TextBlock();
                        textBlock.FontSize = CellFontSize;
                        textBlock.FontFamily = fontSettings.TextFamily25;
                        textBlock.Foreground = new SolidColorBrush(color);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, 1);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                        textBlock.Text = text;
                        listGrid.Children.Add(textBlock);
                        AddMarkCells(color, row, muhurtaProcess.Alf[index].Marks[53 + planet], muhurtaProcess.Alf[index].MaxMarks[53 + planet], muhurtaProcess.Alf[index].FlagRej[53 + planet]);
                    }
                }
                // The marriage array is passed only when both the special group and its first
                // block are enabled. Otherwise AddMuhurtaCheck receives null for it.
                if (muhurtaProcess.mmVivahSpecial[0] != 4 && muhurtaProcess.mmVivahSpecial[4] != 4)
                {
                    AddMuhurtaCheck(row, color, muhurtaProcess.Alf[index].MuArr, muhurtaProcess.Alf[index].VivArr, index);
                    // Returning here stops the call below from running a second time with a null
                    // marriage array.
                    return;
                }
                AddMuhurtaCheck(row, color, muhurtaProcess.Alf[index].MuArr, null, index);
            }
        }

        /// <summary>
        /// Rebuilds listGrid for the MuhurtaArray entry at MuhurtaIndex, using the same heading,
        /// header and summary layout as BuildAlfLayout. The start time comes from the previous
        /// entry's MuDayNum, so MuhurtaIndex has to be 1 or more. Night-time times can be pushed
        /// past 24 hours, with the date stepped back to match. The summary row shows the 1-based
        /// position among all entries instead of a sign, and AddMuhurtaCheck adds all further rows.
        /// </summary>
        private void BuildMuhurtaLayout()
        {
            listGrid = new Grid();
            listGrid.Children.Clear();
            listGrid.Children.Clear();
            listGrid.RowDefinitions.Clear();
            listGrid.ColumnDefinitions.Clear();
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            listGrid.ColumnDefinitions.Add(new ColumnDefinition());
            int row = -1;
            string[] timeLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratTmStr"), ref resources);
            listGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // A fresh Astronomy object is used only for the sunrise and sunset tests below.
            Astronomy astronomy = new Astronomy();
            int index = MuhurtaIndex;
            string[] headers = new string[]
            {
                timeLabels[1],
                timeLabels[2],
                timeLabels[3],
                timeLabels[4]
            };
            if (muhurtaProcess.MuhurtaArray.Count > index)
            {
                Color color = GetColorByCode(muhurtaProcess.MuhurtaArray[index].FlagReject);
                TmType tmType = default(TmType);
                TmType tmType2 = default(TmType);
                DtType dtType = default(DtType);
                tmType.Hour = 0;
                tmType.Minute = 0;
                tmType.Second = 0;
                tmType2.Hour = 0;
                tmType2.Minute = 0;
                tmType2.Second = 0;
                dtType.Day = 0;
                dtType.Month = 0;
                dtType.Year = 0;
                // endDayNum is this entry's day number and dayNum is the previous entry's day
                // number. tmType2 gets the start time and tmType the end time, the reverse of the
                // Alf layout.
                double endDayNum = muhurtaProcess.MuhurtaArray[index].MuDayNum;
                double dayNum = muhurtaProcess.MuhurtaArray[index - 1].MuDayNum;
                tmType2.NumToTimeType(dayNum);
                tmType.NumToTimeType(endDayNum);
                bool flag = false;
                // && binds tighter than ||, so the test reads as "end lies between the sunset
                // after its day's sunrise and the sunrise looked up 1.5 days later" or "end equals
                // its day's sunrise". In either case a morning hour is moved to the previous
                // night, for example 01:30 becomes 25:30, and the date steps back one day.
                if (endDayNum >= astronomy.SunSet(astronomy.SunRise(endDayNum)) && endDayNum <= astronomy.SunRise(astronomy.SunRise(endDayNum) + 1.5) || endDayNum == astronomy.SunRise(endDayNum))
                {
                    if (tmType.Hour < 12)
                    {
                        flag = true;
                        tmType.Hour += 24;
                        endDayNum -= 1.0;
                    }
                }
                // The start time is shifted only if the end was shifted, the start is at or after
                // its sunset, and its hour is before 12. For example, a 00:45 start becomes 24:45
                // to match a 25:30 end.
                if (flag && dayNum >= astronomy.SunSet(astronomy.SunRise(dayNum)) && tmType2.Hour < 12)
                {
                    tmType2.Hour += 24;
                }
                // The heading date comes from endDayNum after any one-day step back above.
                dtType.NumToDateType(endDayNum);
                new DateTime(dtType.Year, dtType.Month, dtType.Day);
                OptionLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuOptionStr1"), ref resources);
                NatureLabels = GlobalState.ExpandTemplateSegments(resources.GetString("MuhuratNature"), ref resources);
                if (Category == 0 || Category == 11)
                {
                    CellFontSize = (int)fontSettings.TextSize22;
                }
                else
                {
                    CellFontSize = (int)(fontSettings.TextSize22 - 4.0);
                }
                byte vaar = muhurtaProcess.MuhurtaArray[index].Vaar;
                string text = "";
                TextBlock textBlock = new TextBlock();
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                Run run = new Run();
                run.FontFamily = fontSettings.TextFamily22;
                run.Text = dayNames[(int)vaar];
                run.FontSize = fontSettings.TextSize22;
                run.Foreground = new SolidColorBrush(color);
                textBlock.Inlines.Add(run);
                Run run2 = new Run();
                run2.FontFamily = fontSettings.TextFamily25;
                string[] parts = new string[6];
                parts[0] = " - ";
                parts[1] = dtType.DateToStr();
                parts[2] = " ";
                parts[3] = tmType2.TimeToStr();
                parts[4] = "-";
                parts[5] = tmType.TimeToStr();
                run2.Text = string.Concat(parts);
                run2.FontSize = CellFontSize;
                run2.Foreground = new SolidColorBrush(color);
                textBlock.Inlines.Add(run2);
                listGrid.Children.Add(textBlock);
                listGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                for (short column = 0; column < 4; column += 1)
                {
                    textBlock = new TextBlock();
                    if (column == 1)
                    {
                        textBlock.FontSize = CellFontSize;
                        textBlock.FontFamily = fontSettings.TextFamily25;
                    }
                    else
                    {
                        textBlock.FontSize = fontSettings.TextSize22;
                        textBlock.FontFamily = fontSettings.TextFamily22;
                    }
                    textBlock.Foreground = new SolidColorBrush(Colors.Black);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, (int)column);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.Text = headers[(int)column];
                    listGrid.Children.Add(textBlock);
                }
                // The TextSize23-based size is set before the summary row here, so unlike in
                // BuildAlfLayout the summary cells use the smaller scale.
                if (Category == 0 || Category == 11)
                {
                    CellFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    CellFontSize = (int)(fontSettings.TextSize23 - 4.0);
                }
                listGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                // Shows the 1-based position among all entries, for example index 4 of 10 shows
                // "5/10".
                text = index + 1 + "/" + muhurtaProcess.MuhurtaArray.Count.ToString();
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                listGrid.Children.Add(textBlock);
                // Same percentage rule as in the Alf layout: points times 100 divided by
                // TotMaxMarks for this index, or "0" when the maximum is zero.
                if (muhurtaProcess.TotMaxMarks[index] != 0)
                {
                    text = (muhurtaProcess.MuhurtaArray[index].Points * 100 / muhurtaProcess.TotMaxMarks[index]).ToString();
                }
                else
                {
                    text = "0";
                }
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                listGrid.Children.Add(textBlock);
                text = muhurtaProcess.MuhurtaArray[index].Points.ToString() + "/" + muhurtaProcess.TotMaxMarks[index].ToString();
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                listGrid.Children.Add(textBlock);
                text = GetMuhuratLabel(muhurtaProcess.MuhurtaArray[index].FlagReject);
                textBlock = new TextBlock();
                textBlock.FontSize = fontSettings.TextSize23;
                textBlock.FontFamily = fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(color);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                listGrid.Children.Add(textBlock);
                // VivahArray is indexed with the same index as MuhurtaArray, so the two lists have
                // to line up entry for entry when the marriage array is passed.
                if (muhurtaProcess.mmVivahSpecial[0] != 4 && muhurtaProcess.mmVivahSpecial[4] != 4)
                {
                    AddMuhurtaCheck(row, color, muhurtaProcess.MuhurtaArray[index], muhurtaProcess.VivahArray[index], index);
                    return;
                }
                AddMuhurtaCheck(row, color, muhurtaProcess.MuhurtaArray[index], null, index);
            }
        }

        /// <summary>
        /// Writes a check's marks as "marks/maxMarks" in column 2 (for example 3 and 5 give "3/5")
        /// and its verdict label from GetMuhuratLabel in column 3, both in the given colour. It
        /// adds no RowDefinition of its own, so the caller must already have added the row. The
        /// numeric cell takes whatever CellFontSize holds at the time of the call.
        /// </summary>
        private void AddMarkCells(Color color, int row, byte marks, byte maxMarks, byte flag)
        {
            string text = marks + "/" + maxMarks;
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = fontSettings.TextFamily25;
            textBlock.Foreground = new SolidColorBrush(color);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.Text = text;
            listGrid.Children.Add(textBlock);
            text = GetMuhuratLabel(flag);
            textBlock = new TextBlock();
            textBlock.FontSize = fontSettings.TextSize23;
            textBlock.FontFamily = fontSettings.TextFamily23;
            textBlock.Foreground = new SolidColorBrush(color);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 3);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.Text = text;
            listGrid.Children.Add(textBlock);
        }
    }
}

/*
 * Fills ChartGrid with a two-column, thirteen-row table of birth details. The left column holds
 * fixed labels from the lBirthDetails resource. The right column holds values read from
 * GlobalFunction.ActiveSet, AyanamsaDegree and PlanetDegrees. BuildLayout places each value by
 * stepping a row counter, so the order of the blocks decides which value lands on which row, and
 * separators are added only after the last row is filled. Any exception stops the build and is
 * shown in a message box, leaving the blocks added so far in the grid.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using System.Windows.Documents;


namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        #region LeoPlanetDegree Core Functions

        #region LeoPlanetDegree Private Function
        /// <summary>
        /// Rebuilds the whole table on each call; nothing from an earlier layout is kept apart from
        /// the TableLabels field, which is reassigned below.
        /// </summary>
        private void BuildLayout()
        {
            // One TextBlock variable is reused for every cell; each cell gets a new instance
            // before it is added to the grid.
            TextBlock tblock;
            // Row index shared by every cell placement; it is advanced before each cell is placed,
            // so it starts at -1 for both columns.
            int CurRow;
            byte ItmCtr;

            try
            {
                //clear row and columns
                ChartGrid.Children.Clear();
                // Row and column definitions are cleared as well as the children; otherwise a
                // second call would append thirteen more rows and two more columns to the old
                // ones.
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                Viewbox ziv = new Viewbox();
                ziv.Stretch = System.Windows.Media.Stretch.Uniform;

                //draw labels
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // Column 0 holds the labels and column 1 the values; every cell below sets one of
                // these two columns.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                CurRow = -1;
                // Thirteen rows, indices 0 to 12: twelve labels plus one blank row in column 0,
                // and thirteen values in column 1. The highest row either column uses is 12.
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ChartGrid.RowDefinitions.Add(new RowDefinition());

                //draw information labels
                //Get birth details labels
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref  resources);
                // s holds the text of the date and weekday rows; both rows depend on whether the
                // two day numbers compared below match.
                string s = "";
                // DayInfo is used only for its Day, which is compared with the stored birth day.
                DtType DayInfo = new DtType();
                // There are twelve labels (TableLabels[0] to TableLabels[11]), so TableLabels must hold at least 12
                // entries. Labels 0 to 4 land on rows 0 to 4, and labels 5 to 11 land on rows 6 to
                // 12.
                for (byte i = 0; i < 12; i++)
                {
                    // The first pass moves CurRow from -1 to 0.
                    CurRow++;

                    // At i == 5 a single-space block is placed on row 5 with the same label
                    // styling, and CurRow is advanced a second time in the same pass. That extra
                    // step moves every later label down one row.
                    if (i == 5)
                    {
                        tblock = new TextBlock();
                        tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        tblock.FontSize = fontSettings.TextSize21;
                        tblock.FontFamily = fontSettings.TextFamily21;
                        Grid.SetRow(tblock, CurRow);
                        Grid.SetColumn(tblock, 0);
                        tblock.HorizontalAlignment = HorizontalAlignment.Left;
                        tblock.VerticalAlignment = VerticalAlignment.Center;
                        tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                        tblock.Text = " ";
                        ChartGrid.Children.Add(tblock);

                        ++CurRow;
                    }

                    tblock = new TextBlock();
                    tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    tblock.FontSize = fontSettings.TextSize21;
                    tblock.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(tblock, CurRow);
                    Grid.SetColumn(tblock, 0);
                    tblock.HorizontalAlignment = HorizontalAlignment.Left;
                    tblock.VerticalAlignment = VerticalAlignment.Center;
                    tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // Labels use ThemeColor05 with TextFamily21 and TextSize21, while every value
                    // cell uses ThemeColor10.
                    tblock.Text = TableLabels[i];
                    ChartGrid.Children.Add(tblock);
                }

                //draw information data
                if (SignIndex == 0 || SignIndex == 11) TextFontSize = (int)fontSettings.TextSize23;
                else TextFontSize = (int)(fontSettings.TextSize23 - 3);

                // Resetting to -1 and stepping once puts the first value on row 0. The values then
                // run as follows: name 0, sex 1, date 2, weekday 3, birth time 4, the
                // PlanetDegrees[1] value 5 (beside the blank label), country 6, city 7, latitude
                // 8, longitude 9, zone 10, zone correction 11, user correction 12.
                CurRow = -1;
                CurRow++;

                tblock = new TextBlock();
                tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.FontSize = TextFontSize;
                tblock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // The name row uses TextFontSize, which is the full TextSize23 only when SignIndex
                // is 0 or 11 and three points smaller otherwise.
                tblock.Text = GlobalFunction.ActiveSet.Name;
                ChartGrid.Children.Add(tblock);

                CurRow++;
                tblock = new TextBlock();
                tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // The sex row uses TextSize23 and TextFamily23 directly, so it keeps the same size
                // whatever SignIndex is.
                tblock.FontSize = fontSettings.TextSize23;
                tblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // Sex is used directly as an index, so SexLabels needs an entry for every value
                // Sex can hold.
                tblock.Text = SexLabels[GlobalFunction.ActiveSet.Sex];
                ChartGrid.Children.Add(tblock);

                // DayInfo is filled from AyanamsaDegree. If its day differs from the stored birth day, the
                // date and weekday rows each show two days instead of one.
                DayInfo.NumToDateType(AyanamsaDegree);

                // When the two day numbers match, the row shows the stored date string alone.
                if (DayInfo.Day == GlobalFunction.ActiveSet.DOB.Day)
                    s = GlobalFunction.ActiveSet.DOB.DateToStr();
                else
                {
                    // cDate is built only to find the number of the preceding day; its month and
                    // year are not shown.
                    DateTime cDate = new DateTime();
                    // With BCFlag set, the year becomes 1 - DOB.Year; for example, DOB.Year 0
                    // gives year 1. DateTime accepts only years 1 to 9999, so any result outside
                    // that range throws and ends the build in the catch block.
                    if (GlobalFunction.ActiveSet.BCFlag) 
                        cDate = new DateTime(1 - GlobalFunction.ActiveSet.DOB.Year, 
                            GlobalFunction.ActiveSet.DOB.Month, 
                            GlobalFunction.ActiveSet.DOB.Day);
                    else 
                        cDate = new DateTime(GlobalFunction.ActiveSet.DOB.Year, 
                            GlobalFunction.ActiveSet.DOB.Month, 
                            GlobalFunction.ActiveSet.DOB.Day);

                    // Any date in year 1 is replaced by 31 January of year 1, so the shown day is
                    // 31 and AddDays(-1) is never called on the earliest date DateTime can hold.
                    // Otherwise the date moves back one day: for example, 1 March 2001 becomes 28
                    // February, and the row reads "28-" followed by the stored date string.
                    if (cDate.Year == 1) cDate = new DateTime(1, 1, 31);
                    else cDate = cDate.AddDays(-1);

                    // Only the day number comes from cDate; the rest of the text is the stored
                    // date string, so the two days share one month and year on screen.
                    s = cDate.Day.ToString() + "-" + GlobalFunction.ActiveSet.DOB.DateToStr();
                }
                CurRow++;
                tblock = new TextBlock();
                tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.FontSize = TextFontSize;
                tblock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tblock.Text = s;
                ChartGrid.Children.Add(tblock);

                // PlanetDegrees[0] is cast to int and used as an index into ajat, so it must be a
                // whole value within the table's range.
                if (DayInfo.Day == GlobalFunction.ActiveSet.DOB.Day)
                    s = ajat[(int)PlanetDegrees[0]];
                else
                {
                    byte xx;
                    // The preceding weekday wraps from index 0 to 6, so ajat must hold at least
                    // seven entries. For example, PlanetDegrees[0] = 0 gives ajat[6], then
                    // LabelSeparator, then ajat[0]; a value of 3 gives ajat[2] before ajat[3].
                    if (PlanetDegrees[0] == 0)
                        xx = 6;
                    else
                        xx = (byte)(PlanetDegrees[0] - 1);

                    // The preceding day comes first, matching the order of the date row above.
                    s = ajat[xx] + LabelSeparator + ajat[(int)PlanetDegrees[0]];
                }
                // The weekday row, like the sex row, uses TextSize23 and TextFamily23 rather than
                // TextFontSize.
                CurRow++;
                tblock = new TextBlock();
                tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.FontSize = fontSettings.TextSize23;
                tblock.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tblock.Text = s;
                ChartGrid.Children.Add(tblock);

                //time
                CurRow++;
                // Time rows are built from two runs: the value at size TextFontSize, followed by the unit
                // from aizr at TextSize23.
                tblock = new TextBlock();
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                Run rn = new Run();
                rn.FontFamily = fontSettings.TextFamily25;
                // The time string and its aizr[0] unit are separate runs, so only the value
                // shrinks with TextFontSize while the unit stays at TextSize23.
                rn.Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
                rn.FontSize = TextFontSize;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);

                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily23;
                rn.Text = " " + aizr[0];
                rn.FontSize = fontSettings.TextSize23;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);
                ChartGrid.Children.Add(tblock);

                // PlanetDegrees[1] is formatted through the out parameter into s1, which is then
                // reused as scratch text for each of the later rows. The result goes on row 5 with
                // aizr[1] as its unit.
                string s1 = ""; degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[1], out s1);

                CurRow++;
                tblock = new TextBlock();
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily25;
                rn.Text = s1;
                rn.FontSize = TextFontSize;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);

                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily23;
                rn.Text = " " + aizr[1];
                rn.FontSize = fontSettings.TextSize23;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);
                ChartGrid.Children.Add(tblock);

                //country
                CurRow++;
                // Country and city are plain single-run cells with no unit part.
                tblock = new TextBlock();
                tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.FontSize = TextFontSize;
                tblock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tblock.Text = GlobalFunction.ActiveSet.Country;
                ChartGrid.Children.Add(tblock);

                CurRow++;
                tblock = new TextBlock();
                tblock.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.FontSize = TextFontSize;
                tblock.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tblock.Text = GlobalFunction.ActiveSet.City;
                ChartGrid.Children.Add(tblock);

                //latitude
                s1 = GlobalFunction.ActiveSet.Latitude.LatLongToStrShort();
                // The latitude row pairs the short coordinate string with a direction word in a
                // second run.
                CurRow++;
                tblock = new TextBlock();
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily25;
                rn.Text = s1;
                rn.FontSize = TextFontSize;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);

                // The DirectionLabels list is expanded again for this lookup, and the direction
                // character is converted to an index into it. Longitude and zone below use the
                // same lookup, so every direction those fields can carry needs a matching label.
                s1 = " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref  resources)[GlobalState.DirectionCharToByte(GlobalFunction.ActiveSet.Latitude.Direction)];
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily23;
                rn.Text = s1;
                rn.FontSize = fontSettings.TextSize23;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);
                ChartGrid.Children.Add(tblock);

                //Longitude
                s1 = GlobalFunction.ActiveSet.Longitude.LatLongToStrShort();
                CurRow++;
                tblock = new TextBlock();
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily25;
                rn.Text = s1;
                rn.FontSize = TextFontSize;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);

                s1 = " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref  resources)[GlobalState.DirectionCharToByte(GlobalFunction.ActiveSet.Longitude.Direction)];
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily23;
                rn.Text = s1;
                rn.FontSize = fontSettings.TextSize23;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);
                ChartGrid.Children.Add(tblock);

                //timezone
                s1 = GlobalFunction.ActiveSet.Zone.LatLongToStrShort();
                CurRow++;
                tblock = new TextBlock();
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily25;
                rn.Text = s1;
                rn.FontSize = TextFontSize;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);

                s1 = " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref  resources)[GlobalState.DirectionCharToByte(GlobalFunction.ActiveSet.Zone.Direction)];
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily23;
                rn.Text = s1;
                rn.FontSize = fontSettings.TextSize23;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);
                ChartGrid.Children.Add(tblock);

                //timezone correction
                degreeFormatter.FormatSignedHms(GlobalFunction.ActiveSet.TotCor - GlobalFunction.ActiveSet.TCor, out s1);
                // When TCorString is "L", the zone-correction row shows zero whatever the
                // formatted value was. The user-correction row below applies the same rule.
                if (GlobalFunction.ActiveSet.TCorString == "L")
                    s1 = "00:00:00";
                // This row shows TotCor minus TCor and the next row shows TCor, so the two rows
                // add up to TotCor. For example, with TotCor 3 and TCor 1, the rows are formatted
                // from 2 and 1.
                CurRow++;
                tblock = new TextBlock();
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily25;
                rn.Text = s1;
                rn.FontSize = TextFontSize;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);

                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily23;
                // Both correction rows reuse the aizr[0] unit of the birth-time row.
                rn.Text = " " + aizr[0];
                rn.FontSize = fontSettings.TextSize23;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);
                ChartGrid.Children.Add(tblock);

                //user tz correction
                degreeFormatter.FormatSignedHms(GlobalFunction.ActiveSet.TCor, out s1);
                // Same override as for the zone correction, so an "L" record shows zero on both
                // correction rows.
                if (GlobalFunction.ActiveSet.TCorString == "L")
                    s1 = "00:00:00";
                CurRow++;
                tblock = new TextBlock();
                Grid.SetRow(tblock, CurRow);
                Grid.SetColumn(tblock, 1);
                tblock.HorizontalAlignment = HorizontalAlignment.Left;
                tblock.VerticalAlignment = VerticalAlignment.Center;
                tblock.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily25;
                rn.Text = s1;
                rn.FontSize = TextFontSize;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);

                rn = new Run();
                rn.FontFamily = fontSettings.TextFamily23;
                rn.Text = " " + aizr[0];
                rn.FontSize = fontSettings.TextSize23;
                rn.Foreground = (Brush)new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                tblock.Inlines.Add(rn);
                ChartGrid.Children.Add(tblock);

                // ItmCtr is fixed at 1, which is the index of the value column.
                ItmCtr = 1;
                // CurRow is 12 here, so CurRow + 1 passes 13, the number of rows defined above.
                AddVerticalSeparators(ref ChartGrid, 0, CurRow + 1, ItmCtr);
                // The separator calls take the grid by ref and receive the final row index 12
                // along with ItmCtr + 1 = 2. The row count must stay in step with the row
                // definitions if a row is added or removed.
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, ItmCtr + 1, CurRow);
            }
            catch (Exception e)
            {
                // new StackFrame() describes the current frame, so the message ends with this
                // method's name after the exception text. Cells added before the failure stay in
                // the grid.
                MessageBox.Show(e.Message + " " + new StackFrame().GetMethod().Name);
            }
        }

        #endregion LeoPlanetDegree Private Function

        #endregion LeoPlanetDegree Core Functions
    }
}

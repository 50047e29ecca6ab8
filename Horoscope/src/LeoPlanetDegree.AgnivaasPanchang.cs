/*
 * Builds a two-column table in ChartGrid, with labels on the left and, on the right, values taken
 * from PlanetDegrees and several name arrays. ShowPanchang3 clears the grid and sizes it to 11
 * fixed rows, one row per agnivaasaDurations entry and a closing row. It then moves a row counter
 * s forward as it adds each cell, so the order of the blocks decides which row each value lands
 * on. Labels and names come from resource strings split by GlobalState.ExpandTemplateSegments.
 * Separators are drawn across the whole table once the last row is placed, and any exception ends
 * the build with a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds ChartGrid from scratch on each call. It reads PlanetDegrees, DegreeValues,
        /// agnivaasaDurations and birthNumberTwo, which must already be filled. It returns nothing
        /// and reports a failure through a message box instead of throwing.
        /// </summary>
        private void ShowPanchang3()
        {
            int s;
            byte iix;
            string strT;
            TextBlock p;

            try
            {
                // Clearing children, rows and columns first lets the method run again without new
                // cells stacking over an earlier build's cells, or new row definitions being added
                // after the old ones.
                ChartGrid.Children.Clear();
                ChartGrid.RowDefinitions.Clear();
                ChartGrid.ColumnDefinitions.Clear();

                Viewbox vb = new Viewbox();
                vb.Stretch = Stretch.Uniform;

                // Two default columns split the width equally: column 0 holds labels and column 1
                // holds values.
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

                // One row is created for each of the 11 fixed rows, each agnivaasaDurations entry
                // and the closing row, so every later Grid.SetRow value points at an existing row.
                for (int i = 0; i < 12 + agnivaasaDurations.Count; i++)
                {
                    ChartGrid.RowDefinitions.Add(new RowDefinition());
                }

                // TableLabels must hold at least 13 entries: 0..10 label the fixed rows, 11 labels every
                // duration row and 12 labels the closing row.
                TableLabels = GlobalState.ExpandTemplateSegments(resources.GetString("lAvakhadaPanchang"), ref resources);

                // Only rows 0..10 get a label here, but just rows 0..8 get a fixed value below;
                // labels 9 and 10 share rows with the first two duration rows, which add their own
                // label from TableLabels[11] in the same cell.
                for (byte i = 0; i < 11; i++)
                {
                    p = new TextBlock();
                    p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    p.FontSize = fontSettings.TextSize21;
                    p.FontFamily = fontSettings.TextFamily21;
                    // Label cells differ from value cells only in colour (ThemeColor05) and the
                    // TextSize21/TextFamily21 font. Both use the same margins and left alignment,
                    // so the columns line up.
                    Grid.SetRow(p, i);
                    Grid.SetColumn(p, 0);
                    p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    // TableLabels indexes 0 to 10 match rows 0 to 10, so each fixed label sits
                    // beside the value placed on the same row below.
                    p.Text = TableLabels[i];                    
                    ChartGrid.Children.Add(p);
                }

                // Numeric values use the TextFontSize size. It is the full TextSize23 only for SignIndex 0
                // or 11 and three points smaller otherwise, so digits sit a little smaller than
                // names for the other indexes.
                if (SignIndex == 0 || SignIndex == 11)
                {
                    // The cast truncates: a TextSize23 of 20.5 gives 20 for SignIndex 0 or 11, and
                    // 17 for any other index.
                    TextFontSize = (int)fontSettings.TextSize23;
                }
                else
                {
                    TextFontSize = (int)(fontSettings.TextSize23 - 3);
                }

                string ss3;
                // Row 0 joins the first two PlanetDegrees values as plain numbers, so 12 and 5
                // read "12 / 5".
                ss3 = PlanetDegrees[0].ToString() + " / " + PlanetDegrees[1].ToString();

                // s is the current row. Each later block increments it before placing its cell, so
                // the fixed values fill rows 0 through 10, one cell each, and the duration loop
                // starts at row 11.
                s = 0;

                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = TextFontSize;
                p.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss3;
                ChartGrid.Children.Add(p);

                string ss1, ss;

                // Row 1 uses PlanetDegrees[2] and [3] as indexes. The (int) cast drops any
                // fraction, and each value must fall inside ajas and YogaNames2, or the lookup
                // throws and the catch below ends the build.
                ss1 = ajas[(int)PlanetDegrees[2]] + " " + slashSeparator + " " + YogaNames2[(int)PlanetDegrees[3]];

                ss = ss1;
                s++;
                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                // Name cells keep the full TextSize23 and TextFamily23; only numeric text uses
                // TextFontSize and TextFamily25.
                p.FontSize = fontSettings.TextSize23;
                p.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss;
                ChartGrid.Children.Add(p);

                string strl3;
                strl3 = "";
                // Row 2 shows PlanetDegrees[4] as a number and PlanetDegrees[5] as a time text
                // produced by FormatHourMinuteSecondRound.
                ss = PlanetDegrees[4].ToString() + " / ";
                degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[5], out strl3);
                ss += strl3;

                s++;
                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = TextFontSize;
                p.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss;
                ChartGrid.Children.Add(p);

                // Row 3 shows PlanetDegrees[6] as a plain number.
                ss = PlanetDegrees[6].ToString();

                s++;
                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = TextFontSize;
                p.FontFamily = fontSettings.TextFamily25;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss;
                ChartGrid.Children.Add(p);

                // Row 4 shows one name when both indexes agree and both names otherwise: 3 and 3
                // give ajat[3], while 3 and 4 give ajat[3], LabelSeparator, ajat[4].
                if (Convert.ToInt32(PlanetDegrees[7]) == Convert.ToInt32(PlanetDegrees[8]))
                {
                    ss = ajat[(int)PlanetDegrees[7]];
                }
                else
                {
                    ss = ajat[(int)PlanetDegrees[7]] + " " + LabelSeparator + " " + ajat[(int)PlanetDegrees[8]];
                }

                s++;
                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = fontSettings.TextSize23;
                p.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss;
                ChartGrid.Children.Add(p);

                // The time for row 5 is formatted first because the second Run below needs it.
                // strl3 is overwritten the same way for rows 7 and 9.
                degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[10], out strl3);

                s++;
                // Timed rows set no font on the TextBlock itself. Each Run carries its own, so the
                // name, the time and the suffix can use different families and sizes in one cell.
                p = new TextBlock();
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                Run rr = new Run();
                rr.FontFamily = fontSettings.TextFamily23;
                rr.Text = NakshatraNames3[(int)PlanetDegrees[9]];
                rr.FontSize = fontSettings.TextSize23;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily25;
                rr.Text = " / " + strl3;
                rr.FontSize = TextFontSize;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily23;
                // Rows 5, 7 and 9 each end with the same suffix, aizr[0], set in the name font.
                rr.Text = " " + aizr[0];
                rr.FontSize = fontSettings.TextSize23;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                ChartGrid.Children.Add(p);

                // Row 6 shows only a name from NakshatraNames3, with no time.
                ss = NakshatraNames3[(int)PlanetDegrees[11]];
                s++;
                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = fontSettings.TextSize23;
                p.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss;
                ChartGrid.Children.Add(p);

                // Row 7 pairs a YogaNames entry with the time in PlanetDegrees[13], built the same
                // way as row 5.
                degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[13], out strl3);

                s++;
                p = new TextBlock();
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily23;
                rr.Text = YogaNames[(int)PlanetDegrees[12]];
                rr.FontSize = fontSettings.TextSize23;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily25;
                rr.Text = " / " + strl3;
                rr.FontSize = TextFontSize;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily23;
                rr.Text = " " + aizr[0];
                rr.FontSize = fontSettings.TextSize23;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);


                ChartGrid.Children.Add(p);

                // Row 8 shows a YogaNames entry alone.
                ss = YogaNames[(int)PlanetDegrees[14]];
                s++;
                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = fontSettings.TextSize23;
                p.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss;
                ChartGrid.Children.Add(p);

                // Row 9 pairs an aizx entry with the time in PlanetDegrees[16], built the same way
                // as row 5.
                degreeFormatter.FormatHourMinuteSecondRound(PlanetDegrees[16], out strl3);

                s++;
                p = new TextBlock();
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily23;
                rr.Text = aizx[(int)PlanetDegrees[15]];
                rr.FontSize = fontSettings.TextSize23;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily25;
                rr.Text = " / " + strl3;
                rr.FontSize = TextFontSize;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                rr = new Run();
                rr.FontFamily = fontSettings.TextFamily23;
                rr.Text = " " + aizr[0];
                rr.FontSize = fontSettings.TextSize23;
                rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.Inlines.Add(rr);

                ChartGrid.Children.Add(p);

                // Row 10 is the last fixed row; the loop below increments s to 11 before placing
                // its first cell.
                ss = aizx[(int)PlanetDegrees[17]];

                s++;
                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = fontSettings.TextSize23;
                p.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p.Text = ss;
                ChartGrid.Children.Add(p);


                // agnivaasNames is indexed both by DegreeValues entries and by birthNumberTwo, so
                // each of those values must lie within the expanded list.
                string[] agnivaasNames = GlobalState.ExpandTemplateSegments(resources.GetString("lAgnivaasNm"), ref resources);

                int tgt;
                // Each duration gets one row holding the shared TableLabels[11] label and a value
                // cell that pairs a name with the duration. With no durations the loop adds
                // nothing, and the closing row lands at row 11.
                for (tgt = 0; tgt < agnivaasaDurations.Count; tgt++)
                {
                    s++;
                    p = new TextBlock();
                    p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    p.FontSize = fontSettings.TextSize21;
                    p.FontFamily = fontSettings.TextFamily21;
                    Grid.SetRow(p, s);
                    Grid.SetColumn(p, 0);
                    p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    p.Text = TableLabels[11];
                    ChartGrid.Children.Add(p);

                    strT = "--";
                    // Only positive durations are formatted with FormatSignedHms. Zero or negative
                    // ones keep "--", so a duration of 0 shows as the name followed by " / --".
                    if (Convert.ToDouble(agnivaasaDurations[tgt]) > 0)
                    {
                        degreeFormatter.FormatSignedHms(Convert.ToDouble(agnivaasaDurations[tgt]), out strT);
                    }
                    p = new TextBlock();
                    p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(p, s);
                    Grid.SetColumn(p, 1);
                    p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    p.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                    rr = new Run();
                    rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    // DegreeValues is read at the same index as agnivaasaDurations, so it needs at
                    // least as many entries; its value chooses the name shown beside that
                    // duration.
                    rr.Text = agnivaasNames[(int)Convert.ToInt16(DegreeValues[tgt])];
                    rr.FontSize = fontSettings.TextSize23;
                    rr.FontFamily = fontSettings.TextFamily23;
                    p.Inlines.Add(rr);

                    rr = new Run();
                    rr.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    rr.Text = " / " + strT;
                    rr.FontSize = TextFontSize;
                    rr.FontFamily = fontSettings.TextFamily25;
                    p.Inlines.Add(rr);

                    ChartGrid.Children.Add(p);
                }


                // The closing row is at 11 + agnivaasaDurations.Count, the last of the 12 + Count
                // rows. With 3 durations, those fill rows 11 to 13 and this row is 14, the last of
                // 15.
                s++;
                TextBlock p1 = new TextBlock();
                p1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                p1.FontSize = fontSettings.TextSize21;
                p1.FontFamily = fontSettings.TextFamily21;
                Grid.SetRow(p1, s);
                Grid.SetColumn(p1, 0);
                p1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p1.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                p1.Text = TableLabels[12];
                ChartGrid.Children.Add(p1);

                p = new TextBlock();
                p.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                p.FontSize = fontSettings.TextSize23;
                p.FontFamily = fontSettings.TextFamily23;
                Grid.SetRow(p, s);
                Grid.SetColumn(p, 1);
                p.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                p.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                p.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                // birthNumberTwo picks the closing name from the same agnivaasNames list used in
                // the loop.
                p.Text = agnivaasNames[birthNumberTwo];
                ChartGrid.Children.Add(p);

                // Here s + 1 equals the row count (15 in the example above), so the vertical
                // separators span the whole table. iix is 1, and iix + 1 gives 2 for the
                // horizontal call.
                iix = 1;
                AddVerticalSeparators(ref ChartGrid, 0, s + 1, iix);
                AddHorizontalSeparatorsFrom(ref ChartGrid, 0, iix + 1, s);
            }
            catch (Exception e)
            {
                // Cells added before the failure stay in ChartGrid, because the grid was cleared
                // at the start and nothing is removed here. The appended text tags the message
                // with where it came from.
                System.Windows.MessageBox.Show(e.Message + " ShowPanchang()");
            }
        }
    }
}

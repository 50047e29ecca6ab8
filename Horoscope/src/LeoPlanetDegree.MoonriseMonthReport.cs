/*
 * Builds a four-column WPF grid report and a matching tab-separated text export for the days from
 * the start date to the end of its month. BuildContent empties ChartGrid and ExportText on each
 * call. It then adds two bold header rows (date and latitude, then longitude and zone), a row of
 * column labels, and one row per day taken from DayTable and PlanetTimes. Each visible cell is
 * also appended to ExportText, where ":" becomes TimeSeparator. It ends by drawing vertical column
 * lines and calling AddHorizontalSeparatorsFrom with the final row index.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds the whole report from the current field values (BirthDate, SignIndex, DayTable,
        /// PlanetTimes, fontSettings), so it can be called again after any of them changes.
        /// </summary>
        private void BuildContent()
        {
            // A fresh builder is needed so a rebuild does not append a second copy of the report
            // to the previous export text.
            ExportText = new System.Text.StringBuilder();
            // Children, rows and columns are all cleared before anything is added, because the row
            // index rn below assumes the grid starts with zero rows.
            ChartGrid.Children.Clear();

            // Add Rows and Columns
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            // Four equal columns: day number, sign name, and the two PlanetTimes values. The
            // header rows span all four.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // February's length has to be set for BirthDate.Year before MonthDays is read.
            // MonthDays is indexed by the 1-based month, so it needs an entry at index 12.
            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
            int CntDy = CalculationHelpers.MonthDays[BirthDate.Month];
            // One row per remaining day, counting the start day itself. For example, a start date
            // of 28 in a 30-day month gives 30 - 28 + 1 = 3 rows. DayTable and PlanetTimes must hold
            // at least this many entries, or the data loop runs past their ends.
            int CntRows = CntDy - BirthDate.Day + 1;
            TextBlock tb;
            // rn starts at -1 and is increased right after each RowDefinition is added, so it
            // always holds the index of the newest row: 0 and 1 for the headers, 2 for the labels,
            // 3 onward for data.
            int rn = -1;
            // One label cell is created for each entry in HeaderLabels, so this template should
            // split into four parts to match the four columns.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangMoonRise"), ref resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rn++;
            // bgnDt is the plain-text date line used only in the export. It uses DateSeparator
            // where the visible header uses a comma. Month names are 0-based, hence Month - 1.
            string bgnDt = "01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1]
                + DateSeparator + "   " + BirthDate.Year + DateSeparator + "  ";
            
            // Digit text keeps the full TextSize21 only when SignIndex is 0 or 11. Otherwise it is
            // 3 points smaller; for example, a TextSize21 of 20 gives 17. Label runs below keep
            // TextSize21 either way.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize21 - 3);
            }
            #region Header Row
            // The first header row is one centred TextBlock built from runs. Digit runs use
            // TextFamily25 at TextFontSize, and word runs use TextFamily21 at TextSize21.
            tb = new TextBlock();
            tb.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(tb, rn);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 4);

            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Run run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = "01 ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = ",   " + BirthDate.Year.ToString() + ",  ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // Entry 7 of lBirthDetails labels the latitude. Entries 8 and 9 label longitude and
            // zone in the second header row.
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;

            run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // The direction word is chosen by casting DirectionLbl's result to int and using it as
            // an index into DirectionLabels.
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);

            ChartGrid.Children.Add(tb);
            // The export line repeats row 0 as plain text. TimeSeparator stands where the visible
            // row has " : ", and the colons inside the coordinate string are replaced too.
            ExportText.Append(bgnDt + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " + TimeSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + "\r\n");
            // The second header row, at index 1, holds longitude and zone using the same run
            // pattern as the first.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rn++;
            tb = new TextBlock();
            tb.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(tb, rn);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 4);

            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            run.FontSize = TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(run);

            ChartGrid.Children.Add(tb);
            // Export text for the second header, built in the same order as the visible runs.
            ExportText.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rn++;
            string clmnNm = "";
            // The label row sits at index 2. clmnNm gathers the labels joined by tabs, with a
            // trailing tab after the last one.
            for (byte j = 0; j < HeaderLabels.Length; j++)
            {
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize22;
                tb.FontFamily = fontSettings.TextFamily22;
                tb.Foreground  = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, rn);
                Grid.SetColumn(tb, j);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[j];
                ChartGrid.Children.Add(tb);
                clmnNm += HeaderLabels[j] + "\t";
            }
            // No line break is written after the labels, because each data row writes its own
            // "\r\n" first. As a result, the export ends without a trailing newline.
            ExportText.Append(clmnNm);

            // r1 is a 1-pixel bar on the bottom edge of row rn - 1 (the second header), and r2 is
            // on the bottom edge of the label row. Together they frame the label row.
            System.Windows.Controls.GridSplitter r1 = new GridSplitter();
            r1.Height = 1.0;
            r1.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            r1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            r1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(r1, rn - 1);
            Grid.SetColumn(r1, 0);
            Grid.SetColumnSpan(r1, 4);
            ChartGrid.Children.Add(r1);

            System.Windows.Controls.GridSplitter r2 = new GridSplitter();
            r2.Height = 1.0;
            r2.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            r2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            r2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(r2, rn);
            Grid.SetColumn(r2, 0);
            Grid.SetColumnSpan(r2, 4);
            ChartGrid.Children.Add(r2);
            // TextFontSize is reused here for the data-row digit size, with the same sign rule and 3-point
            // reduction as the header, now based on TextSize23.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }
            #endregion

            #region Add Data

            // With j as a byte, up to 255 rows are possible, well above a month's 31 days. Data
            // row j lands on grid row j + 3.
            for (byte j = 0; j < CntRows; j++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rn++;
                ExportText.Append("\r\n");
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rn);
                Grid.SetColumn(tb, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // Column 0 shows the day number from DayTable[j][0], padded to two digits, for example
                // 7 becomes "07".
                tb.Text = string.Format("{0:D2}", DayTable[j][0]);
                ChartGrid.Children.Add(tb);
                ExportText.Append(string.Format("{0:D2}", DayTable[j][0]) + "\t");
                tb = new TextBlock();
                tb.FontSize = fontSettings.TextSize23;
                tb.FontFamily = fontSettings.TextFamily23;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rn);
                Grid.SetColumn(tb, 1);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // DayTable[j][1] indexes SignNames2, so it must stay within that array's bounds.
                tb.Text = SignNames2[DayTable[j][1]];
                ChartGrid.Children.Add(tb);
                ExportText.Append(SignNames2[DayTable[j][1]] + "\t");
                tb = new TextBlock();
                tb.FontSize =TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rn);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                // The grid shows the time text as stored. Only the export copy below swaps ":" for
                // TimeSeparator.
                tb.Text = PlanetTimes[j][0];
                ChartGrid.Children.Add(tb);
                ExportText.Append(PlanetTimes[j][0].Replace(":", TimeSeparator) + "\t");
                tb = new TextBlock();
                tb.FontSize = TextFontSize;
                tb.FontFamily = fontSettings.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, rn);
                Grid.SetColumn(tb, 3);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new System.Windows.Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.Text = PlanetTimes[j][1];
                ChartGrid.Children.Add(tb);
                ExportText.Append(PlanetTimes[j][1].Replace(":", TimeSeparator) + "\t");
               
                // When j is 5, 10, 15 and so on, a bottom border is placed on the previous grid
                // row (rn - 1). This gives a line after every five days. For example, j = 5 (grid
                // row 8) puts the line under grid row 7, which holds the fifth day. hideSeparators
                // turns these lines off.
                if (j > 0 && j % 5 == 0)
                {
                    if (!hideSeparators)
                    {
                        Border bdr = new Border(); bdr.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
                        bdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                        bdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        bdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(bdr, rn - 1);
                        Grid.SetColumn(bdr, 0);
                        Grid.SetColumnSpan(bdr, 4);
                        ChartGrid.Children.Add(bdr);
                    }
                }
            }
            #endregion

            // Three 1-pixel vertical bars are placed on the left edges of columns 1 to 3. They
            // start at the label row (index 2) and run down through the data rows, so the header
            // rows above stay undivided.
            for (int i = 1; i < 4; i++)
            {
                System.Windows.Controls.GridSplitter sp = new GridSplitter();
                sp.Width = 1.0;
                sp.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                sp.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(sp, 2);
                Grid.SetColumn(sp, i);
                Grid.SetRowSpan(sp, rn + 1);
                ChartGrid.Children.Add(sp);
            }
            int counter = 3;
            // Called last, with the final row index rn, so every data row already exists when the
            // separators are added. The literals 3 and counter + 1 (4) are passed as they stand.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 3, counter + 1, rn);
        }

    }
}

/*
 * Builds a 14-column WPF table in ChartGrid for the days from the birth day to the end of its
 * month, and builds a tab-separated text copy of the same table in ExportText. Four kinds of rows
 * are built in order. Row 0 is a title with the month, year, latitude, longitude and zone. Row 1
 * is a header. Row 2 holds unit labels. The remaining rows are one per day, each with a day
 * number, a sign name and twelve degree readings. strTopRow follows the last row added, so every
 * cell and border lands on the right row. DateStrings, SignIndexes, DegreeRows, SignNames2 and
 * aizh must already be filled, because they are only read here.
 */
namespace Horoscope
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using DallaRa;

    public sealed partial class LeoPlanetDegree : UserControl
    {
        private void BuildPanchangGrid3()
        {
            // Both ExportText and the grid's children, rows and columns are reset first, so a
            // repeat call rebuilds the table instead of adding to the old one.
            this.ExportText = new StringBuilder();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            string str;

            // Fourteen equal columns: column 0 is the day, column 1 the sign, and columns 2 to 13
            // hold the twelve degree readings. Every span of 14 and the offset j + 2 below depend
            // on this count.
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // MonthDays is read only after UpdateFebruaryDays has been given the birth year.
            // MonthDays is indexed by the 1-based month number.
            CalculationHelpers.UpdateFebruaryDays(this.BirthDate.Year);
            var number = CalculationHelpers.MonthDays[this.BirthDate.Month];
            // s is the number of day rows, counted from the birth day through the last day of the
            // month. For example, a 31-day month with birth day 20 gives 31 - 20 + 1 = 12 rows,
            // and birth day 31 gives 1 row.
            int s = number - this.BirthDate.Day + 1;

            // For now HeaderLabels holds just the two titles for columns 0 and 1. They are segment
            // 0 of "Date" and segment 1 of "tPanchangSunRise". Later it is replaced by the
            // "PanchHMS" segments.
            this.HeaderLabels = new[]
                            {
                                GlobalState.ExpandTemplateSegments(this.resources.GetString("Date"), ref this.resources)[0],
                                GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[1]
                            };

            var d1 = new TextBlock();
            // strTopRow starts at -1. Each row is added and then counted, so strTopRow always
            // holds the index of the newest row.
            int strTopRow = -1;
          
            
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            strTopRow ++;
            // hms gathers the export text of the unit-label row across the twelve columns.
            string hms = "";
            // All three branches build the same export title. Only TextFontSize changes: it is the font
            // size of the number runs in the title, and it is smaller when SignIndex is neither 0
            // nor 11.
            if (this.SignIndex != 0)
            {
                if (SignIndex != 11)
                {
                    // str is only the export form of the title prefix, "01 ", the month name,
                    // DateSeparator, the year and DateSeparator. DBMonthNm is indexed from zero,
                    // so the month is Month - 1. The on-screen runs below write a literal comma
                    // after the year instead of DateSeparator.
                    str = "01 "
                          + GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[
                              this.BirthDate.Month - 1] + this.DateSeparator + "   " + this.BirthDate.Year + this.DateSeparator + "  ";
                    this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3);
                }
                else
                {
                    str = "01 "
                          + GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[
                              this.BirthDate.Month - 1] + this.DateSeparator + "   " + this.BirthDate.Year + this.DateSeparator + "  ";
                    this.TextFontSize = (int)(this.fontSettings.TextSize21);
                }
            }
            else
            {
                str = "01 "
                      +
                      GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[this.BirthDate.Month - 1] + this.DateSeparator + "   "
                      + this.BirthDate.Year + this.DateSeparator + "  ";
                this.TextFontSize = (int)(this.fontSettings.TextSize21);
            }

            // d2 is the bold title. It sits in row 0 and spans all 14 columns.
            var d2 = new TextBlock();
            d2.FontWeight = FontWeights.Bold;
            Grid.SetRow(d2, strTopRow);
            Grid.SetColumn(d2, 0);
            Grid.SetColumnSpan(d2, 14);
            d2.HorizontalAlignment = HorizontalAlignment.Center;
            d2.VerticalAlignment = VerticalAlignment.Center;

            // The title is split into runs so that numbers use TextFamily25 at size TextFontSize, while
            // words use TextFamily21 at TextSize21.
            var run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = "01 ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            // The title's word runs (month name, labels and direction names) keep TextSize21. Only
            // the number runs take TextFontSize, so for a middle SignIndex the numbers shrink by 3
            // while the words stay the same size.
            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[this.BirthDate.Month - 1];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = ",   " + this.BirthDate.Year + ",  ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // Segments 7, 8 and 9 of "lBirthDetails" come before the latitude, longitude and zone
            // values. Each value run is followed by a run holding its direction label.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            // The direction label is chosen by casting the DirectionLbl result to int and using it
            // as an index into the "DirectionLabels" segments.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            run = new Run();
            run.FontFamily = fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            run.FontSize = fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            d2.Inlines.Add(run);

            

            // The title is added to the grid before ExportText gets its own copy. The export line
            // uses TimeSeparator in place of the " : " used on screen.
            this.ChartGrid.Children.Add(d2);

            // In the export copy, every ':' in the latitude, longitude and zone strings becomes
            // TimeSeparator. On screen the ':' stays. The line ends with CRLF.
            this.ExportText.Append(str + " "
                             + GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7] + " "
                             + this.TimeSeparator + " "
                             + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator) + " "
                             + GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " "

                             + GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8] + " "
                             + this.TimeSeparator + " "
                             + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", this.TimeSeparator) + " "
                             + GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " "

                             + GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9] + " "
                             + this.TimeSeparator + " "
                             + GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", this.TimeSeparator) + " "
                             + GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");
            
            // Row 1 is the header row. This childless border has only a bottom thickness of 1 and
            // is aligned to the top, so it draws a 1-pixel line along the top edge of row 1 across
            // all 14 columns.
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            strTopRow ++;
            var borders = new Border();
            borders.BorderThickness = new Thickness(0, 0, 0, 1);
            borders.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            borders.HorizontalAlignment = HorizontalAlignment.Stretch;
            borders.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(borders, strTopRow);
            Grid.SetColumn(borders, 0);
            Grid.SetColumnSpan(borders, 14);
            this.ChartGrid.Children.Add(borders);

            str = "";
            // The first two header cells, for columns 0 and 1, take the two HeaderLabels entries
            // set earlier.
            for (int i = 0; i < 2; i++)
            {
                d1 = new TextBlock();
                d1.FontSize = this.fontSettings.TextSize22;
                d1.FontFamily = this.fontSettings.TextFamily22;
                d1.FontWeight = FontWeights.Bold;
                d1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(d1, strTopRow);
                Grid.SetColumn(d1, i);
                d1.HorizontalAlignment = HorizontalAlignment.Center;
                d1.Text = this.HeaderLabels[i];
                d1.VerticalAlignment = VerticalAlignment.Center;
                d1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(d1);
            }

            // In the export header the first label is followed by two tabs and the second by one
            // tab. The twelve aizh labels that follow are each followed by a tab.
            str = this.HeaderLabels[0] + "\t\t"
                  + this.HeaderLabels[1] + "\t";
            this.ExportText.Append(str);

            str = "";
            // The twelve column headers come from aizh[0..11] and go into columns 2 to 13, so aizh
            // must hold at least twelve entries.
            for (int i = 0; i < 12; i++)
            {
                d1 = new TextBlock();
                d1.FontSize = this.fontSettings.TextSize22;
                d1.FontFamily = this.fontSettings.TextFamily22;
                d1.FontWeight = FontWeights.Bold;
                d1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(d1, strTopRow);
                Grid.SetColumn(d1, i + 2);
                d1.HorizontalAlignment = HorizontalAlignment.Center;
                d1.Text = this.aizh[i];
                d1.VerticalAlignment = VerticalAlignment.Center;
                d1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(d1);
                str = str + this.aizh[i] + "\t";
            }

            this.ExportText.Append(str + "\r\n");

            // HeaderLabels is reused for the unit labels, and the row below reads entries 0, 1 and
            // 2, so "PanchHMS" must expand to at least three segments.
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchHMS"), ref this.resources);
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            strTopRow ++;
            str = "";

            // Here TextFontSize sizes only the colon runs between the unit labels. The labels
            // themselves use TextSize22 - 2.
            if (SignIndex != 0 && SignIndex != 11)
            { this.TextFontSize = (int)(this.fontSettings.TextSize22 - 5); }
            else
            {
                this.TextFontSize = (int)this.fontSettings.TextSize22 - 2;
            }


            // Every one of the twelve cells shows the same text: label 0, a colon, label 1, a
            // colon, label 2. For example, with TextSize22 = 14 and SignIndex 5, the labels are 12
            // and the colons are (int)(14 - 5) = 9. With SignIndex 0, both are 12.
            for (int j = 0; j < 12; j++)
            {
                d1 = new TextBlock();
                Grid.SetRow(d1, strTopRow);
                Grid.SetColumn(d1, j + 2);
                d1.HorizontalAlignment = HorizontalAlignment.Center;
                var run1 = new Run();
                run1.FontFamily = fontSettings.TextFamily22;
                run1.Text = this.HeaderLabels[0];
                run1.FontSize = this.fontSettings.TextSize22 - 2;
                run1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                d1.Inlines.Add(run1);

                run1 = new Run();
                run1.FontFamily = fontSettings.TextFamily25;
                run1.Text = ":";
                run1.FontSize = this.TextFontSize;
                run1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                d1.Inlines.Add(run1);

                run1 = new Run();
                run1.FontFamily = fontSettings.TextFamily22;
                run1.Text = this.HeaderLabels[1];
                run1.FontSize = this.fontSettings.TextSize22 - 2;
                run1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                d1.Inlines.Add(run1);

                run1 = new Run();
                run1.FontFamily = fontSettings.TextFamily25;
                run1.Text = ":";
                run1.FontSize = this.TextFontSize;
                run1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                d1.Inlines.Add(run1);

                run1 = new Run();
                run1.FontFamily = fontSettings.TextFamily22;
                run1.Text = this.HeaderLabels[2];
                run1.FontSize = this.fontSettings.TextSize22 - 2;
                run1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                d1.Inlines.Add(run1);

                d1.VerticalAlignment = VerticalAlignment.Center;
                d1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(d1);
                // The export form joins the three labels with TimeSeparator instead of ':', and a
                // tab follows each cell.
                hms += this.HeaderLabels[0] +  this.TimeSeparator + this.HeaderLabels[1] + this.TimeSeparator + this.HeaderLabels[2] + "\t" ;
            }
            // Three leading tabs step the export unit row past the first columns before the twelve
            // unit cells.
            this.ExportText.Append("\t\t\t" + hms);

            // This border is aligned to the bottom, so it closes the unit-label row with a line
            // across all 14 columns.
            borders = new Border();
            borders.BorderThickness = new Thickness(0, 0, 0, 1);
            borders.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            borders.HorizontalAlignment = HorizontalAlignment.Stretch;
            borders.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(borders, strTopRow);
            Grid.SetColumn(borders, 0);
            Grid.SetColumnSpan(borders, 14);
            this.ChartGrid.Children.Add(borders);

            // One DtType is reused. StrToDtType refills it from each row's date string before its
            // Day is read.
            DtType type = new DtType();
            // TextFontSize is now the size of the day number and the degree text for the day rows.
            if (this.SignIndex != 0 && this.SignIndex != 11)
            {
                // From here on TextFontSize sizes the day number and the degree text in the day
                // rows. It is 3 smaller for any SignIndex other than 0 and 11. The sign name keeps
                // TextSize23.
                this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3);
            }
            else
            {
                this.TextFontSize = (int)this.fontSettings.TextSize23;
            }


            // Row i reads entry i of DateStrings, SignIndexes and DegreeRows, so each must hold at
            // least s entries.
            for (int i = 0; i < s; i++)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                strTopRow++;
                type.StrToDtType(this.DateStrings[i].ToString());
                // Each day row starts a new export line. This also ends the unit row, which had no
                // line break of its own.
                this.ExportText.Append("\r\n");
                d1 = new TextBlock();
                d1.FontSize = this.TextFontSize;
                d1.FontFamily = this.fontSettings.TextFamily25;
                d1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(d1, strTopRow);
                Grid.SetColumn(d1, 0);
                d1.HorizontalAlignment = HorizontalAlignment.Center;
                // On screen only the parsed day is shown, padded to two digits ("D2"), so 7 shows
                // as "07". The export gets the full date string, with every '/' replaced by
                // slashSeparator.
                d1.Text = type.Day.ToString("D2");
                d1.VerticalAlignment = VerticalAlignment.Center;
                d1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(d1);
                this.ExportText.Append(this.DateStrings[i].ToString().Replace("/", this.slashSeparator) + "\t");
                d1 = new TextBlock();
                d1.FontSize = this.fontSettings.TextSize23;
                d1.FontFamily = this.fontSettings.TextFamily23;
                d1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(d1, strTopRow);
                Grid.SetColumn(d1, 1);
                d1.HorizontalAlignment = HorizontalAlignment.Center;
                // SignIndexes[i] goes through Convert.ToInt32 before it indexes SignNames2. The
                // same name goes to both the grid and the export.
                d1.Text = this.SignNames2[Convert.ToInt32(this.SignIndexes[i])];
                d1.VerticalAlignment = VerticalAlignment.Center;
                d1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(d1);
                this.ExportText.Append(this.SignNames2[Convert.ToInt32(this.SignIndexes[i])] + "\t");
                // CurrentDegrees2 is overwritten on each row with that day's DegreeRows entry cast
                // to double[]. The inner loop reads twelve elements from it.
                this.CurrentDegrees2 = (double[])this.DegreeRows[i];
                for (int j = 0; j < 12; j++)
                {
                    // A reading above 23.93447 or below 0.06553 is shown as two values separated
                    // by a slash. Any other reading is shown as one value. In the export the slash
                    // becomes slashSeparator and each ':' becomes TimeSeparator.
                    if ((this.CurrentDegrees2[j] > 23.93447) || (this.CurrentDegrees2[j] < 0.06553))
                    {
                        d1 = new TextBlock();
                        Grid.SetRow(d1, strTopRow);
                        Grid.SetColumn(d1, j + 2);
                        d1.HorizontalAlignment = HorizontalAlignment.Center;
                        d1.VerticalAlignment = VerticalAlignment.Center;


                        // The paired text goes into tBlock inside a Viewbox with Stretch.Fill, so
                        // the longer two-value text is scaled into the cell's space. The outer d1
                        // holds the Viewbox as an inline element.
                        var tBlock = new TextBlock();
                        tBlock.Margin = new Thickness(1, 0, 1, 0);
                        tBlock.FontSize = TextFontSize;
                        tBlock.FontFamily = fontSettings.TextFamily25;
                        tBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        // This Run is never used. Each branch creates its own runs before adding
                        // them.
                        run = new Run();

                        if (this.CurrentDegrees2[j] > 23.93447)
                        {
                            // For a high reading, the first value is the reading minus 23.93447
                            // and the second is the reading itself. For example, 24.0 gives
                            // 0.06553 formatted, then "/", then 24.0 formatted.
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[j] - 23.93447, out str);
                            run = new Run();
                            run.Text = str + "/";
                            tBlock.Inlines.Add(run);
                            this.ExportText.Append(str.Replace(":", this.TimeSeparator) + this.slashSeparator);
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[j], out str);
                            run = new Run();
                            run.Text = str;
                            tBlock.Inlines.Add(run);
                            this.ExportText.Append(str.Replace(":", this.TimeSeparator) + "\t");

                           
                        }
                        else if (this.CurrentDegrees2[j] < 0.06553)
                        {
                            // For a low reading, the order is reversed: the reading itself comes
                            // first, then the reading plus 23.93447. For example, 0.05 gives 0.05
                            // formatted, then "/", then 23.98447 formatted.
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[j], out str);
                            run = new Run();
                            run.Text = str;
                            tBlock.Inlines.Add(run);
                            this.ExportText.Append(str.Replace(":", this.TimeSeparator));
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[j] + 23.93447, out str);
                            run = new Run();
                            run.Text = "/" + str ;
                            tBlock.Inlines.Add(run);
                            this.ExportText.Append(this.slashSeparator + str.Replace(":", this.TimeSeparator) + "\t");
                        }

                        Viewbox viewBox = new Viewbox();
                        viewBox.Stretch = Stretch.Fill;
                        viewBox.Child = tBlock;

                        d1.Inlines.Add(viewBox);
                        this.ChartGrid.Children.Add(d1);
                    }
                    else
                    {
                        // An ordinary reading is formatted once into a plain cell at TextFontSize.
                        // In the export the value is followed by a tab, the same as the paired
                        // readings.
                        this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[j], out str);
                        d1 = new TextBlock();
                        d1.FontSize = this.TextFontSize;
                        d1.FontFamily = this.fontSettings.TextFamily25;
                        d1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Grid.SetRow(d1, strTopRow);
                        Grid.SetColumn(d1, j + 2);
                        d1.HorizontalAlignment = HorizontalAlignment.Center;
                        d1.Text = str;
                        d1.VerticalAlignment = VerticalAlignment.Center;
                        d1.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                        this.ChartGrid.Children.Add(d1);
                        this.ExportText.Append(str.Replace(":", this.TimeSeparator) + "\t");
                    }
                }
                // When i is 5, 10, 15 and so on, and hideSeparators is false, a line is drawn at
                // the bottom of the previous row. Day rows begin at grid row 3, so i = 5 is row 8,
                // and the line falls under row 7, the fifth day. This sets the days off in groups
                // of five.
                if ((i > 0) && ((i % 5) == 0) && !this.hideSeparators)
                {
                    borders = new Border();
                    borders.BorderThickness = new Thickness(0, 0, 0, 1);
                    borders.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    borders.HorizontalAlignment = HorizontalAlignment.Stretch;
                    borders.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(borders, strTopRow -1);
                    Grid.SetColumn(borders, 0);
                    Grid.SetColumnSpan(borders, 14);
                    this.ChartGrid.Children.Add(borders);
                }
            }
            // Thirteen vertical lines are drawn on the right edges of columns 0 to 12, starting at
            // row 1 and spanning down through the last day row. Column 13 gets no line of its own
            // on the right.
            for (int k = 0; k < 13; k++)
            {
                borders = new Border();
                borders.BorderThickness = new Thickness(1, 0, 0, 0);
                borders.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                borders.HorizontalAlignment = HorizontalAlignment.Right;
                borders.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(borders, 1);
                Grid.SetColumn(borders, k);
                Grid.SetRowSpan(borders, strTopRow + 1);
                this.ChartGrid.Children.Add(borders);
            }
            int zotar = 13;

            // ChartGrid is passed by reference, together with 3, zotar + 1 (which is 14, the
            // column count) and the index of the last row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 3, zotar + 1, strTopRow);
        }
    }

}

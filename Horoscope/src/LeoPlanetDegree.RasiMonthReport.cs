/*
 * Builds a five-column rasi month table in ChartGrid and, in step with it, a plain-text copy in
 * ExportText, using values already held in the control's fields. BuildLayout7 first clears the
 * grid. It then writes two bold, centred rows of birth details: the month and year with latitude,
 * then longitude and zone. Next come a header row taken from the tPanchangRasi labels and one data
 * row for each index below RowCount. Each data row reads DateStrings, SignIndexes, DegreeRows and
 * ajle at the same index, looks names up in SignNames2 and RasiNames, and formats degrees through
 * degreeFormatter. Lines are drawn as one-pixel GridSplitters, and the closing
 * AddHorizontalSeparatorsFrom call adds further separators.
 */
using DallaRa;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{ 
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Paints the values passed on to it
        /// </summary>
        #region BuildLayout7
        private void BuildLayout7()
        {
            // A fresh builder and emptied children, rows and columns let the method run again
            // without stacking a second table or a second text copy onto the previous one.
            this.ExportText = new StringBuilder();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            TextBlock tBlock;
            Run textRun;
            //Row Zero
            #region Row 0
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // Starts at -1 so each RowDefinition add followed by rowCount++ leaves rowCount on the
            // row just created: 0 and 1 for the detail rows, 2 for the header, and 3 onward for
            // data.
            int rowCount = -1;
            TextBlock textBlock;
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCount++;
            string tempString = "";
            // Text-only form of the date line. String.Concat turns the int year into text, and
            // DateSeparator replaces the comma that the on-screen run uses.
            object[] strArr = new object[7];

            strArr[0] = "01 ";
            // DateTime.Month runs 1 to 12 and the month-name array is zero-based, so March (3)
            // reads entry 2.
            strArr[1] = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[this.BirthDate.Month - 1];
            strArr[2] = DateSeparator;
            strArr[3] = "   ";
            strArr[4] = this.BirthDate.Year;
            strArr[5] = DateSeparator;
            strArr[6] = "  ";


            tempString = String.Concat(strArr);

            // For SignIndex 0 or 11 the digit runs use the full TextSize21; any other value takes
            // 3 points less. TextFontSize is reused for every run in fontSettings.TextFamily25 in this row
            // and the next.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                // Example: with TextSize21 at 18 and SignIndex 4 this gives 15. The int cast
                // truncates, so a size of 18.5 gives 15 here and 18 in the other branch.
                TextFontSize = (int)(fontSettings.TextSize21 - 3);
            }


            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;

            Grid.SetRow(textBlock, rowCount);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 5);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;


            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily25;
            // The day text is fixed at "01", so the row shows the first of the birth month rather
            // than the birth day.
            textRun.Text = "01 ";
            textRun.FontSize = TextFontSize;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);

            textBlock.Inlines.Add(textRun);

            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily21;
            // Month names use TextFamily21 at the full TextSize21, while the digit runs around
            // them use TextFamily25 at TextFontSize. Each piece of the line is therefore a
            // separate Run inside one TextBlock.
            textRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[this.BirthDate.Month - 1];
            textRun.FontSize = fontSettings.TextSize21;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);

            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily25;
            textRun.Text = ",   " + this.BirthDate.Year + ",  ";
            textRun.FontSize = TextFontSize;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);

            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily21;
            textRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            textRun.FontSize = fontSettings.TextSize21;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);

            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily25;
            textRun.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            textRun.FontSize = TextFontSize;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);
            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily21;
            // DirectionLbl maps the latitude's Direction to a value that, cast to int, indexes the
            // DirectionLabels array. The longitude and zone runs below use the same lookup.
            textRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            textRun.FontSize = fontSettings.TextSize21;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);


            ChartGrid.Children.Add(textBlock);
            // StringBuilder is a reference type, so appending through tempBld grows ExportText
            // itself. The export swaps each ':' in the coordinate for TimeSeparator and ends the
            // line with CRLF.
            StringBuilder tempBld = ExportText;
            tempBld.Append(tempString + " " +
                    GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " +
                    TimeSeparator + " " +
                    GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " +
                    GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)]
                    + "\r\n");


            // The second detail row spans all five columns like the first and pairs longitude with
            // zone, each as a label, value and direction label.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCount++;

            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;

            Grid.SetRow(textBlock, rowCount);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 5);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;


            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily21;
            textRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            textRun.FontSize = fontSettings.TextSize21;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);

            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily25;
            textRun.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            textRun.FontSize = TextFontSize;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);
            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily21;
            textRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            textRun.FontSize = fontSettings.TextSize21;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);


            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily21;
            textRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            textRun.FontSize = fontSettings.TextSize21;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);

            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily25;
            textRun.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            textRun.FontSize = TextFontSize;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);
            textRun = new Run();
            textRun.FontFamily = fontSettings.TextFamily21;
            textRun.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            textRun.FontSize = fontSettings.TextSize21;
            textRun.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);


            textBlock.Inlines.Add(textRun);


            ChartGrid.Children.Add(textBlock);
            tempBld = ExportText;
            // One text line holds both longitude and zone, matching the single grid row above.
            // Unlike the first line, it begins with the label because it has no date part.
            tempBld.Append(GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " +
                    TimeSeparator + " " +
                    GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " +
                    GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)]
                    + " " +
                    GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " +
                    TimeSeparator + " " +
                    GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " " +
                    GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)]
                    + "\r\n");
            #endregion

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            rowCount++;

            // HeaderLabels is a field, so the labels from this layout stay on the control after
            // the method returns.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangRasi"), ref resources);

            tempString = "";
            // Each label goes into the grid column equal to its index, so the first five labels
            // fill columns 0 through 4.
            for (byte i = 0; i < HeaderLabels.Length; i++)
            {
                tBlock = new TextBlock();
                tBlock.FontSize = fontSettings.TextSize22;
                tBlock.FontFamily = fontSettings.TextFamily22;
                tBlock.FontWeight = FontWeights.Bold;
                tBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

                Grid.SetRow(tBlock, rowCount);
                Grid.SetColumn(tBlock, i);
                tBlock.HorizontalAlignment = HorizontalAlignment.Center;
                tBlock.Text = HeaderLabels[i];
                ChartGrid.Children.Add(tBlock);

                // Header labels are tab-joined without a line break. The CRLF written at the start
                // of the first data row closes the header line.
                tempString = tempString + HeaderLabels[i] + "\t";
            }
            ExportText.Append(tempString);
            GridSplitter gLine;
            //Header Row - Horizontal Line
            gLine = new GridSplitter();
            // A one-pixel GridSplitter is used here as a drawn line. Aligned to the bottom of the
            // header row and spanning all five columns, it underlines the header.
            gLine.Height = 1;

            gLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gLine.HorizontalAlignment = HorizontalAlignment.Stretch;
            gLine.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(gLine, rowCount);
            Grid.SetColumn(gLine, 0);
            Grid.SetColumnSpan(gLine, 5);
            ChartGrid.Children.Add(gLine);

            // Data cells switch TextFontSize to TextSize23 under the same SignIndex rule as the
            // detail rows. With TextSize23 at 16, SignIndex 5 gives 13 and SignIndex 11 gives 16.
            if (SignIndex == 0 || SignIndex == 11)
            {
                TextFontSize = (int)fontSettings.TextSize23;
            }
            else
            {
                TextFontSize = (int)(fontSettings.TextSize23 - 3);
            }

            //Planet Positions

            tempString = "";
            // Grid rows run three ahead of p, so p = 0 lands on grid row 3. Every row adds five
            // cells and five tab-ended text fields, even where a lookup leaves a cell empty.
            for (int p = 0; p < RowCount; p++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                rowCount++;
                // Writing CRLF before each row, not after, ends the header line and leaves the
                // last data row with no trailing line break.
                ExportText.Append("\r\n");

                //Column 0 - Planet Name
                if (DateStrings.Contains(p))
                {
                    // When the Contains check fails, the cell is still added with empty text,
                    // which keeps the column alignment and the tab count in the export unchanged.
                    tempString = DateStrings[p].ToString();
                }
                else
                {
                    tempString = "";
                }

                tBlock = new TextBlock();
                tBlock.FontSize = TextFontSize;
                tBlock.FontFamily = fontSettings.TextFamily25;
                tBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(tBlock, rowCount);
                Grid.SetColumn(tBlock, 0);
                tBlock.Margin = new Thickness(5, 0, 5, 0);
                tBlock.HorizontalAlignment = HorizontalAlignment.Center;

                tBlock.Text = tempString;
                ChartGrid.Children.Add(tBlock);

                ExportText.Append(tempString + "\t");

                //Column 1 - Planet rashi name
                if (SignIndexes.Contains(p))
                {
                    // SignIndexes[p] is converted to int and used as an index into SignNames2. The
                    // result is drawn in TextFamily23, not the digit font.
                    tempString = SignNames2[System.Convert.ToInt32(SignIndexes[p])];
                }
                else
                {
                    tempString = "";
                }

                tBlock = new TextBlock();
                tBlock.FontSize = fontSettings.TextSize23;
                tBlock.FontFamily = fontSettings.TextFamily23;
                tBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(tBlock, rowCount);
                Grid.SetColumn(tBlock, 1);
                tBlock.Margin = new Thickness(5, 0, 5, 0);
                tBlock.HorizontalAlignment = HorizontalAlignment.Center;

                tBlock.Text = tempString;
                ChartGrid.Children.Add(tBlock);

                ExportText.Append(tempString + "\t");

                //Column 2 - Planet Rashi No.
                tBlock = new TextBlock();
                tBlock.FontSize = TextFontSize;
                tBlock.FontFamily = fontSettings.TextFamily25;
                tBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(tBlock, rowCount);
                Grid.SetColumn(tBlock, 2);
                tBlock.Margin = new Thickness(5, 0, 5, 0);
                tBlock.HorizontalAlignment = HorizontalAlignment.Center;

                // Shows the zero-based DegreeRows value as a one-based, two-digit number: a stored
                // 0 prints "01" and a stored 10 prints "11".
                tBlock.Text = String.Format("{0:D2}", System.Convert.ToInt32(DegreeRows[p]) + 1);
                ChartGrid.Children.Add(tBlock);

                ExportText.Append(String.Format("{0:D2}", System.Convert.ToInt32(DegreeRows[p]) + 1) + "\t");

                //Column 3 - Rashi Lord Ship
                if (ajle.Contains(p))
                {
                    // The name cell is filled only when both ajle and DegreeRows pass the Contains
                    // check for p. Failing either one leaves it empty.
                    if (DegreeRows.Contains(p))
                    {
                        tempString = RasiNames[System.Convert.ToInt32(DegreeRows[p])];
                    }
                    else
                    {
                        tempString = "";
                    }
                }
                else
                {
                    tempString = "";
                }

                tBlock = new TextBlock();
                tBlock.FontSize = fontSettings.TextSize23;
                tBlock.FontFamily = fontSettings.TextFamily23;
                tBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(tBlock, rowCount);
                Grid.SetColumn(tBlock, 3);
                tBlock.Margin = new Thickness(5, 0, 5, 0);
                tBlock.HorizontalAlignment = HorizontalAlignment.Center;

                tBlock.Text = tempString;
                ChartGrid.Children.Add(tBlock);

                ExportText.Append(tempString + "\t");

                //Column 4 - Planet Degree
                tempString = "";
                if (ajle.Contains(p))
                {
                    // A value of exactly zero in ajle prints "---" instead of a formatted angle.
                    // Math.Abs lets negative values be formatted as well.
                    if (Math.Abs(System.Convert.ToDouble(ajle[p])) > 0)
                    {
                        // The formatter returns its text through the out parameter into
                        // tempString, which the grid and the export line below both use.
                        degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(ajle[p]), out tempString);
                    }
                    else
                    {
                        tempString = "---";
                    }
                }
                else
                {
                    tempString = "";
                }

                tBlock = new TextBlock();
                tBlock.FontSize = TextFontSize;
                tBlock.FontFamily = fontSettings.TextFamily25;
                tBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);

                Grid.SetRow(tBlock, rowCount);
                Grid.SetColumn(tBlock, 4);
                tBlock.Margin = new Thickness(5, 0, 5, 0);
                tBlock.HorizontalAlignment = HorizontalAlignment.Center;

                tBlock.Text = tempString;
                ChartGrid.Children.Add(tBlock);

                // Only the exported copy swaps ':' for TimeSeparator. The grid cell keeps the
                // formatter's text as it was returned.
                ExportText.Append(tempString.Replace(":", TimeSeparator) + "\t");


                //Horizontal Line - Rows
                if (!hideSeparators)
                {
                    // Adds a line at the top of the rows for p = 5, 10, 15 and so on, so groups of
                    // five data rows are divided. For example, p = 5 sits on grid row 8, between
                    // the rows for p = 4 and p = 5.
                    if (p > 0 && (p % 5 == 0))
                    {
                        gLine = new GridSplitter();
                        gLine.Height = 1;

                        gLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                        gLine.HorizontalAlignment = HorizontalAlignment.Stretch;
                        gLine.VerticalAlignment = VerticalAlignment.Top;

                        Grid.SetRow(gLine, rowCount);
                        Grid.SetColumn(gLine, 0);
                        Grid.SetColumnSpan(gLine, 5);
                        ChartGrid.Children.Add(gLine);
                    }
                }
            }

            //Vertical Line - Column
            for (int i = 1; i < 5; i++)
            {
                // Lines sit on the left edge of columns 1 to 4, giving four dividers between the
                // five columns and none on the outer edge of column 0.
                gLine = new GridSplitter();
                gLine.Width = 1;

                gLine.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                gLine.HorizontalAlignment = HorizontalAlignment.Left;
                gLine.VerticalAlignment = VerticalAlignment.Stretch;

                // Row 3 is the first data row, so the column dividers leave the detail rows and
                // the header row without vertical lines.
                Grid.SetRow(gLine, 3);
                Grid.SetColumn(gLine, i);
                // rowCount now holds the last data row's index. With RowCount 12 that is 14, so
                // each divider is given a span of 15 rows starting at row 3.
                Grid.SetRowSpan(gLine, rowCount + 1);
                ChartGrid.Children.Add(gLine);
            }


            int k = 4;

            // The arguments repeat figures used above: 3 is the first data row, k + 1 = 5 equals
            // the column count, and rowCount is the last row's index.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 3, k + 1, rowCount);
        }
        #endregion
    }
}

/*
 * Fills ChartGrid with a ten-column month table and copies each cell's text into ExportText as
 * tab-separated text. Row 0 is one bold line across all columns. It holds the month, year,
 * ayanamsa with the formatted Longitude, the time of birth, and the active set's latitude,
 * longitude and zone. Row 1 holds the column headings. Each later row covers one day, from the
 * birth day to the end of the month. Column 0 shows a day number and a sign name, and columns 1 to
 * 9 each show one planet's degree text plus two planetNames lookups. Row data comes from the
 * parallel DateStrings, SignIndexes, LongitudeRows, DegreeRows, NakshatraRows and PadaRows
 * collections, which must already hold one entry per displayed day.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DallaRa;
using Horoscope;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds the whole table on each call: the grid's children, rows and columns are cleared
        /// and ExportText is replaced, so a second call does not duplicate cells or exported text.
        /// </summary>
        private void BuildChart4()
        {
            // btmp is reused twice: first to collect the exported column headings, then to hold
            // each cell's degree-minute-second text.
            string btmp = ""; 
            ExportText = new System.Text.StringBuilder();
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            
            // The ten columns share the width equally. Column 0 holds date and sign, and columns 1
            // to 9 hold one planet each, using the same index i for the column, planetNames and
            // the per-row arrays.
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); 
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition()); 
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // UpdateFebruaryDays is called with the birth year before MonthDays is read, and
            // MonthDays is indexed by the 1-based month. crrows counts the days from the birth day
            // through the month's last day inclusive; a birth on the 20th of a 31-day month gives
            // 31 - 20 + 1 = 12 rows, and a birth on the last day still gives one.
            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year); int monthdays = CalculationHelpers.MonthDays[BirthDate.Month]; int crrows = monthdays - BirthDate.Day + 1;
            
            string[] labels;
            // HeaderLabels[0] heads column 0, and HeaderLabels[1] follows each planet name in the
            // headings of columns 1 to 9. The numeric indexes pick segments out of each expanded
            // resource template.
            labels = new[] { GlobalState.ExpandTemplateSegments(resources.GetString("Date"), ref resources)[0] + slashSeparator + GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1],
            GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"), ref resources)[5]};
            this.HeaderLabels = labels;

            // Starting at -1 and incrementing right after each RowDefinitions.Add keeps irow equal
            // to the index of the newest row.
            int irow = -1;
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            irow++; // row 0

            string dateline = "";
            // dateline feeds only the export text; the on-screen line is built separately from
            // Runs below, so a change to one must be mirrored in the other. Month names are a
            // 0-based list, hence Month - 1.
            dateline = "01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] + DateSeparator + "   " + BirthDate.Year + DateSeparator + "  "; 

            // secondscreenrows is the font size for the TextFamily25 runs. When SignIndex is 0 or
            // 11 it equals TextSize21, otherwise it is 3 less (18 becomes 15), and the int cast
            // drops any fraction. The same rule is reapplied with TextSize22 and TextSize23 for
            // the later sections.
            if ((SignIndex == 0) || (SignIndex == 11))
                secondscreenrows = (int)fontSettings.TextSize21; 
            else 
                secondscreenrows = (int)(fontSettings.TextSize21 - 3);

            // Ayanamsa indexes below 10 name an entry directly. Higher ones reuse
            // AyanamsaNames[10] followed by the offset, so index 12 gives AyanamsaNames[10] then
            // "2".
            if (GlobalFunction.OptAyanamsaIndex < 10)  dateline +=  AyanamsaNames[GlobalFunction.OptAyanamsaIndex] + " " + AyanamsaSuffixes[1] + " " + TimeSeparator + " " ;
            else dateline += AyanamsaNames[10] + (GlobalFunction.OptAyanamsaIndex - 10) + " " + AyanamsaSuffixes[1] + " " + TimeSeparator + " " ;
            
            string tx;
            // Longitude is formatted as signed h:m:s, and its colons are then swapped for
            // TimeSeparator in the export line.
            degreeFormatter.FormatSignedHms(Longitude, out tx);

            dateline += tx.Replace(":", TimeSeparator);
                            
            // The header line alternates TextFamily21 runs at TextSize21 for localized words with
            // TextFamily25 runs at secondscreenrows for numbers and punctuation. All runs share
            // ThemeColor05.
            TextBlock lbl1 = new TextBlock();
            lbl1.FontWeight = FontWeights.Bold;
            Grid.SetRow(lbl1, irow);
            Grid.SetColumn(lbl1, 0);
            Grid.SetColumnSpan(lbl1, 10);
            lbl1.HorizontalAlignment = HorizontalAlignment.Center;
                     
            Run r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily25;
            r1.Text = "01 "; r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            
            lbl1.Inlines.Add(r1);

            r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1]; r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily25;
            r1.Text = ( ",   " + BirthDate.Year + ",  ");
            r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            string str1 = "";
            // Same ayanamsa naming rule as dateline, but on screen the value is introduced by " :
            // " rather than by TimeSeparator.
            if (GlobalFunction.OptAyanamsaIndex < 10) str1 = AyanamsaNames[GlobalFunction.OptAyanamsaIndex] + " " + AyanamsaSuffixes[1];
            else str1 =  AyanamsaNames[10] + (GlobalFunction.OptAyanamsaIndex - 10) + " " + AyanamsaSuffixes[1]  ;
            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = str1; r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            degreeFormatter.FormatSignedHms(Longitude, out str1);
            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily25;
            r1.Text = " : " + str1 + " ";
            r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("Time"), ref resources)[0]; r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            degreeFormatter.FormatSignedHms(Longitude, out str1);
            r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily25;
            // The time of birth keeps its colons on screen; the export line replaces them with
            // TimeSeparator.
            r1.Text = "- " + GlobalFunction.ActiveSet.TOB.TimeToStrFull() + " ";
            r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] ;
            r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily25;
            r1.Text = " : " +  GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily21;
            // The direction returned by DirectionLbl is cast to byte and selects a segment of
            // DirectionLabels; longitude and zone below follow the same pattern.
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(byte)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " "; 
            r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily25;
            r1.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort()  + " ";
            r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(byte)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " "; 
            r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);
            
            r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run();
            r1.FontFamily = fontSettings.TextFamily25;
            r1.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);

            r1 = new Run(); 
            r1.FontFamily = fontSettings.TextFamily21;
            r1.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(byte)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            r1.FontSize = fontSettings.TextSize21; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            lbl1.Inlines.Add(r1);                       

            ChartGrid.Children.Add(lbl1);

            // The export header repeats the displayed fields with ':' replaced by TimeSeparator.
            // It ends with CRLF, so the column headings start on a new export line.
            ExportText.Append(dateline + " " +  GlobalState.ExpandTemplateSegments(resources.GetString("Time"), ref resources)[0] + LabelSeparator + " " + GlobalFunction.ActiveSet.TOB.TimeToStrFull().Replace(":", TimeSeparator ) + " " +
            GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " + TimeSeparator + " " +  GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace (":", TimeSeparator )  + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(byte)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)]  + " "  + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " +  GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() .Replace (":", TimeSeparator )  + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(byte)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] +  " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " "  + TimeSeparator + " "  + GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace (":", TimeSeparator ) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(byte)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");            

            // Row 1 carries the column headings. Its top-aligned 1-pixel splitter draws a rule
            // between the header line and the headings.
            ChartGrid.RowDefinitions.Add(new RowDefinition()); irow++;
            GridSplitter splitter = new GridSplitter();
            splitter.Height = 1.0; splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(splitter, irow); Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);

            lbl1 = new TextBlock();
            lbl1.FontSize = fontSettings.TextSize22;
            lbl1.FontFamily = fontSettings.TextFamily22;
            lbl1.FontWeight = FontWeights.Bold;
            lbl1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);

            // Heading for column 0; it is centered, while the planet headings below are
            // right-aligned.
            Grid.SetRow(lbl1, irow); Grid.SetColumn(lbl1, 0); lbl1.HorizontalAlignment = HorizontalAlignment.Center;

            lbl1.Text = HeaderLabels[0];            
            ChartGrid.Children.Add(lbl1);
            // The headings export line gets no line break of its own. Each data row starts with
            // "\r\n" instead, so the last exported row has no trailing newline.
            ExportText.Append(HeaderLabels[0] + "\t");

            if ((SignIndex == 0) || (SignIndex == 11)) secondscreenrows = (int)fontSettings.TextSize22; 
            else secondscreenrows = (int)(fontSettings.TextSize22 - 3);

            // Columns 1 to 9 are headed by planetNames[1..9], a slash sized by secondscreenrows,
            // and HeaderLabels[1].
            for (byte i = 1; i <= 9; i++)
            {
                lbl1 = new TextBlock();
                lbl1.FontWeight = FontWeights.Bold;
                Grid.SetRow(lbl1, irow); Grid.SetColumn(lbl1, i);
                lbl1.HorizontalAlignment = HorizontalAlignment.Right;

                r1 = new Run();
                r1.FontFamily = fontSettings.TextFamily22; 
                r1.Text = planetNames[i]; r1.FontSize = fontSettings.TextSize22; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                lbl1.Inlines.Add(r1);
                r1 = new Run(); 
                r1.FontFamily = fontSettings.TextFamily25;
                r1.Text = "/"; r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                lbl1.Inlines.Add(r1);
                r1 = new Run(); 
                r1.FontFamily = fontSettings.TextFamily22;
                r1.Text = HeaderLabels[1]; r1.FontSize = fontSettings.TextSize22; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                lbl1.Inlines.Add(r1);

                ChartGrid.Children.Add(lbl1);
            }

            // This loop runs i from 0 to 8 and reads planetNames[i+1], so it covers the same nine
            // planets as the on-screen headings. Each entry ends with a space and a tab.
            btmp = "";
            for (byte i = 0; i < 9; i++)
            {
                string bv  = btmp;
                btmp = bv + planetNames[i+1] + slashSeparator + HeaderLabels[1] + " \t";
            }
            ExportText.Append(btmp);
            
            // A second splitter in the same row, aligned to the bottom, draws the rule under the
            // headings.
            splitter = new GridSplitter();
            splitter.Height = 1.0; splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(splitter, irow); Grid.SetColumn(splitter, 0);
            Grid.SetColumnSpan(splitter, 10);
            ChartGrid.Children.Add(splitter);

            if ((SignIndex == 0) || (SignIndex == 11)) secondscreenrows = (int)fontSettings.TextSize23; 
            else  secondscreenrows = (int)(fontSettings.TextSize23 - 3);

            // Each pass adds one day row, whose index is q + 2. q indexes every parallel
            // collection, so each needs at least crrows entries.
            for (int q = 0; q < crrows; q++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition()); irow++; 
                // This line break closes the previous export line before the new row's cells are
                // appended.
                ExportText.Append("\r\n");
                lbl1 = new TextBlock();
                Grid.SetRow(lbl1, irow); Grid.SetColumn(lbl1, 0);
                lbl1.Margin = new Thickness(5, 0, 5, 0);
                lbl1.HorizontalAlignment = HorizontalAlignment.Center;
                r1 = new Run();
                r1.FontFamily = fontSettings.TextFamily25;
                // DateStrings entries are parsed with Convert.ToInt32 and padded to two digits, so
                // "7" shows as "07". A non-numeric entry throws a FormatException.
                r1.Text = string.Format("{0:D2}", Convert.ToInt32(DateStrings[q]))  + "/";
                r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                lbl1.Inlines.Add(r1);

                r1 = new Run();
                r1.FontFamily = fontSettings.TextFamily23;
                r1.Text = SignNames2[Convert.ToInt32(SignIndexes[q])];
                r1.FontSize = fontSettings.TextSize23; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                lbl1.Inlines.Add(r1);
                ChartGrid.Children.Add(lbl1);
                ExportText.Append(string.Format("{0:D2}", Convert.ToInt32(DateStrings[q])) + slashSeparator + SignNames2[Convert.ToInt32(SignIndexes[q])] + "\t");

                // These fields are overwritten for every row. The arrays are read at indexes 1 to
                // 9, so each must have at least ten elements; index 0 is not read here.
                CurrentDegrees = (double[])LongitudeRows[q]; DegreeParts = (byte[])DegreeRows[q]; Nakshatras = (byte[])NakshatraRows[q];  Padas = (byte[])PadaRows[q];
                
                for (byte i = 1; i < 10; i++)
                { 
                    // btmp now holds the degree-minute-second text of CurrentDegrees[i] for this
                    // cell.
                    degreeFormatter.FormatDegreeMinuteSecond(CurrentDegrees[i], out btmp);                    
                    lbl1 = new TextBlock();
                    Grid.SetRow(lbl1, irow); Grid.SetColumn(lbl1, i);
                    lbl1.VerticalAlignment = VerticalAlignment.Center;
                    lbl1.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                    lbl1.HorizontalAlignment = HorizontalAlignment.Center;

                    r1 = new Run();
                    r1.FontFamily = fontSettings.TextFamily25;
                    // The cell starts with DegreeParts[i] padded to two digits and a colon, so a
                    // part of 5 gives "05:", followed by the formatted degree text and a space.
                    r1.Text = string.Format("{0:D2}",Convert.ToInt32(DegreeParts[i])) + ":" + btmp + " " ; 
                    r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    lbl1.Inlines.Add(r1);

                    r1 = new Run();
                    r1.FontFamily = fontSettings.TextFamily23; 
                    // Nakshatras[i] and Padas[i] are used directly as planetNames indexes, so each
                    // value must be a valid index into that list.
                    r1.Text = planetNames[Nakshatras[i]];
                    r1.FontSize = fontSettings.TextSize23; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    lbl1.Inlines.Add(r1);

                    r1 = new Run();
                    r1.FontFamily = fontSettings.TextFamily25;
                    r1.Text = "/";
                    r1.FontSize = secondscreenrows; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    lbl1.Inlines.Add(r1);

                    r1 = new Run();
                    r1.FontFamily = fontSettings.TextFamily23;
                    r1.Text = planetNames[Padas[i]];
                    r1.FontSize = fontSettings.TextSize23; r1.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    lbl1.Inlines.Add(r1);

                    ChartGrid.Children.Add(lbl1);
                    // The export cell holds the same values with ':' replaced by TimeSeparator.
                    // Unlike the display, no space separates the degree text from the first name.
                    ExportText.Append(string.Format("{0:D2}",Convert.ToInt32(DegreeParts[i])) + TimeSeparator + btmp.Replace (":", TimeSeparator) + planetNames[Nakshatras[i]] + slashSeparator + planetNames[Padas[i]] + "\t");
                }                
            }
                 
            // Draws 1-pixel vertical rules on the left edge of columns 1 to 9. They start at row 1
            // and span downward through the last data row, since irow is now the last row index.
            for (byte xp = 1; xp < 10; xp++)
            { 
                splitter = new GridSplitter();
                splitter.Width = 1.0; splitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                splitter.HorizontalAlignment = HorizontalAlignment.Left;
                splitter.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 1); Grid.SetColumn(splitter, xp);
                Grid.SetRowSpan(splitter, irow + 1);
                ChartGrid.Children.Add(splitter);
            }

            int xr = 9;            

            // Passes 2 (the first data row), xr + 1 = 10 (the column count) and irow (the last row
            // index).
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, xr + 1, irow);
        }
    }
}

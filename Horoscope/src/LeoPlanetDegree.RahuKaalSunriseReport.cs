/*
 * Builds a day-by-day table for the rest of the birth month in ChartGrid, with times, a degree
 * value and six further degree values per day. It also writes the same content into ExportText as
 * tab-separated plain text. BuildDetailsGrid clears the grid, makes ten columns, then adds rows in
 * a fixed order: a title line with date and location, a grouped header row, a column header row, a
 * row of hour/minute/second unit labels, and one data row per remaining day, birth day included.
 * Each day's values are read from parallel collections by the same day offset: DateStrings,
 * SignIndexes, firstTimeTable, secondTimeTable, sunriseReportTable and rahuKaalTable1 through
 * rahuKaalTable6. The grid fonts, colours and margins come from shared fields, and the separator
 * helpers at the end depend on the final row index.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using System.Resources;//For UIComponents Localization String

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        void BuildDetailsGrid()
        {
            // Holds the plain-text form of the title date; it is used only in the ExportText title
            // line, never on screen.
            String iBuf = "";
            // ExportText is recreated on every rebuild, so an earlier report's text never carries
            // over into the new one.
            ExportText = new StringBuilder();

            // Children, rows and columns are all cleared, so calling this method again rebuilds
            // the whole table from scratch rather than appending to it.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();

            /*Start of Setting Sun Rise Left Grid*/
            Viewbox viewBox1 = new Viewbox();
            viewBox1.Stretch = System.Windows.Media.Stretch.Uniform;

            // Ten equal star-sized columns hold, in order: day/sign, two time columns, one degree
            // column, and three pairs of columns that sit under the grouped headers placed in
            // columns 4–5, 6–7 and 8–9.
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

            // February's length must be set for the birth year before MonthDays is read.
            // Otherwise, after a leap year, a February birth month could show one day too many or
            // too few.
            CalculationHelpers.UpdateFebruaryDays(BirthDate.Year);
            // MonthDays is indexed by the calendar month number 1–12 here, not by a zero-based
            // month.
            int dyInMn = CalculationHelpers.MonthDays[BirthDate.Month];
            // Counts the days left in the month with the birth day included. For example, a birth
            // on 20 February 2023 gives 28 - 20 + 1 = 9 data rows, and a birth on the 31st of a
            // 31-day month gives exactly 1.
            int leftDays = dyInMn - BirthDate.Day + 1;

            TextBlock tBoxLh;
            // Idx is the current row index. It starts at -1 and is incremented right after each
            // RowDefinition is added, so it always points at the newest row.
            int Idx = -1;
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            Idx++;
            String iLbStr = "", tbStr = "";

            // The resource's month-name list is zero-based, so BirthDate.Month is reduced by one.
            // The title always starts at day 01 of that month, whatever the birth day.
            iBuf = "01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] + DateSeparator + "  " + BirthDate.Year + DateSeparator + "  ";

            // reportFontSize sizes only the runs drawn in TextFamily25 (digits and punctuation).
            // The two sign indexes 0 and 11 get the full title size, and every other sign gets 3
            // points less.
            if (SignIndex == 0 || SignIndex == 11)
            {
                reportFontSize = (int)fontSettings.TextSize21;
            }
            else
            {
                reportFontSize = (int)(fontSettings.TextSize21 - 3);
            }

            // The title is one TextBlock made of alternating Runs. Numbers and punctuation use
            // FPanchRtpPrnLblSpFamily at reportFontSize, and localized words use FPanchRptFamily at the
            // large size.
            tBoxLh = new TextBlock();
            // The TextBlock's own size and family apply only to text outside its Runs. Each Run
            // below sets its own family and size.
            tBoxLh.FontSize = fontSettings.TextSize21;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.FontFamily = fontSettings.TextFamily21;

            // The title sits alone in row 0 and is centred across all columns.
            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 0);
            Grid.SetColumnSpan(tBoxLh, 27);

            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;

            // Each segment alternates between TextFamily25 at reportFontSize for numeric text and
            // TextFamily21 at TextSize21 for localized words. To add a field, append a matching
            // pair of Runs in the same order.
            Run iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily25;
            iSp.Text = "01 ";
            iSp.FontSize = reportFontSize;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);

            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily21;
            // This month lookup is repeated here rather than reused from iBuf, because iBuf also
            // carries the day and separators.
            iSp.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            iSp.FontSize = fontSettings.TextSize21;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);
            
            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily25;
            // The display uses a comma with spaces after the year, while the export line in iBuf
            // uses DateSeparator instead.
            iSp.Text = ",   " + BirthDate.Year + ",  ";
            iSp.FontSize = reportFontSize;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);   

            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily21;
            // Segments 7, 8 and 9 of lBirthDetails label the latitude, longitude and zone values
            // that follow them.
            iSp.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            iSp.FontSize = fontSettings.TextSize21;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);

            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily25;
            // Location values come from DallaRa.GlobalFunction.ActiveSet, so the title shows
            // whatever place set is active when the grid is built.
            iSp.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            iSp.FontSize = reportFontSize;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);
            
            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily21;
            // DirectionLbl turns the coordinate's Direction into an index into the localized
            // DirectionLabels list.
            iSp.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            iSp.FontSize = fontSettings.TextSize21;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);

            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily21;
            iSp.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            iSp.FontSize = fontSettings.TextSize21;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);

            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily25;
            iSp.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            iSp.FontSize = reportFontSize;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);
            
            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily21;
            iSp.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            iSp.FontSize = fontSettings.TextSize21;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);

            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily21;
            iSp.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            iSp.FontSize = fontSettings.TextSize21;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);

            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily25;
            iSp.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            iSp.FontSize = reportFontSize;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);
            
            iSp = new Run();
            iSp.FontFamily = fontSettings.TextFamily21;
            // The zone direction has no trailing space because it is the last Run of the title.
            iSp.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];
            iSp.FontSize = fontSettings.TextSize21;
            iSp.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor05);
            tBoxLh.Inlines.Add(iSp);
            
            // The title is added only after all its Runs are built, and it is the first child of
            // the grid.
            ChartGrid.Children.Add(tBoxLh);

            // Export version of the title. Each label is followed by TimeSeparator instead of " :
            // ", and every ':' inside the coordinate strings is replaced by TimeSeparator, so the
            // text follows the chosen separator. It ends with CRLF so the header rows start on a
            // new line.
            ExportText.Append(iBuf + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " " + TimeSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " " + TimeSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " " + TimeSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");

            ChartGrid.RowDefinitions.Add(new RowDefinition());

            Idx++;
            // Nine header texts, in order: indexes 0–3 name columns 0–3; indexes 4 and 5 are the
            // paired sub-headings repeated under each group; indexes 6–8 are the three group
            // headings over columns 4–9. Index 0 joins two resource segments with slashSeparator.
            HeaderLabels = new String[]
                        {
                            GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"),ref resources)[0] + slashSeparator + GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"),ref resources)[1],
                            GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"),ref resources)[2],
                            GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"),ref resources)[3],
                            GlobalState.ExpandTemplateSegments(resources.GetString("PanchRpt3OptNm"),ref resources)[8],
                            GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"),ref resources)[0],
                            GlobalState.ExpandTemplateSegments(resources.GetString("PrnPanchRahuRpt"),ref resources)[1],
                            GlobalState.ExpandTemplateSegments(resources.GetString("lRahuKaal"),ref resources)[9],
                            GlobalState.ExpandTemplateSegments(resources.GetString("lRahuKaal"),ref resources)[10],
                            GlobalState.ExpandTemplateSegments(resources.GetString("lRahuKaal"),ref resources)[11]
                        };

            // A one-pixel GridSplitter at the top of row 1 across all ten columns draws a rule
            // between the title and the headers.
            GridSplitter gSpltr = new GridSplitter();
            gSpltr.Height = 1;
            gSpltr.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gSpltr.HorizontalAlignment = HorizontalAlignment.Stretch;
            gSpltr.VerticalAlignment = VerticalAlignment.Top;

            Grid.SetRow(gSpltr, Idx);
            Grid.SetColumn(gSpltr, 0);
            Grid.SetColumnSpan(gSpltr, 10);

            ChartGrid.Children.Add(gSpltr);

            /*Start Setting Sunrise Left Grid Head*/
            tBoxLh = new TextBlock();
            // Group heading for columns 4–5, spanning two columns so it is centred over its pair
            // of sub-headings.
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 4);
            Grid.SetColumnSpan(tBoxLh, 2);

            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[6];
            ChartGrid.Children.Add(tBoxLh);
            // The four leading tabs skip export columns 0–3, so the group heading text lines up
            // over the fifth tab-separated field.
            ExportText.Append("\t\t\t\t" + HeaderLabels[6] + "\t");

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 6);
            Grid.SetColumnSpan(tBoxLh, 2);

            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[7];
            ChartGrid.Children.Add(tBoxLh);
            // Each group heading is followed by a tab, except the last, which ends the export line
            // with CRLF.
            ExportText.Append(HeaderLabels[7] + "\t");

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 8);
            Grid.SetColumnSpan(tBoxLh, 2);

            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[8];
            ChartGrid.Children.Add(tBoxLh);
            ExportText.Append(HeaderLabels[8] + "\r\n");
            /*End Setting Sunrise Left Grid Head */
            #region ROW 2
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            // Row 2 holds the individual column headings under the group headings.
            ++Idx;

            // Columns 0–3 take HeaderLabels[0] to [3] in order. Column index and label index are
            // the same, so adding a column here means keeping the two aligned.
            for (int strIdx = 0; strIdx < 4; ++strIdx)
            {
                tBoxLh = new TextBlock();
                tBoxLh.FontSize = fontSettings.TextSize22;
                tBoxLh.FontFamily = fontSettings.TextFamily22;
                tBoxLh.FontWeight = FontWeights.Bold;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, strIdx);

                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                // Each heading is exported followed by a tab, matching the grid column order.
                tBoxLh.Text = HeaderLabels[strIdx];
                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(HeaderLabels[strIdx] + "\t");
            }

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 4);

            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            // Columns 4, 6 and 8 take HeaderLabels[4], and columns 5, 7 and 9 take
            // HeaderLabels[5]. Each group heading above therefore covers one [4]/[5] pair.
            tBoxLh.Text = HeaderLabels[4];
            ChartGrid.Children.Add(tBoxLh);
            ExportText.Append(HeaderLabels[4] + "\t");

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 5);
            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[5];
            ChartGrid.Children.Add(tBoxLh);
            ExportText.Append(HeaderLabels[5] + "\t");

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 6);
            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[4];
            ChartGrid.Children.Add(tBoxLh);
            ExportText.Append(HeaderLabels[4] + "\t");

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 7);
            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[5];
            ChartGrid.Children.Add(tBoxLh);
            ExportText.Append(HeaderLabels[5] + "\t");

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 8);
            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[4];
            ChartGrid.Children.Add(tBoxLh);
            ExportText.Append(HeaderLabels[4] + "\t");

            tBoxLh = new TextBlock();
            tBoxLh.FontSize = fontSettings.TextSize22;
            tBoxLh.FontFamily = fontSettings.TextFamily22;
            tBoxLh.FontWeight = FontWeights.Bold;
            tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

            Grid.SetRow(tBoxLh, Idx);
            Grid.SetColumn(tBoxLh, 9);
            tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
            tBoxLh.VerticalAlignment = VerticalAlignment.Center;
            tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

            tBoxLh.Text = HeaderLabels[5];
            ChartGrid.Children.Add(tBoxLh);
            // The last heading has no trailing tab; the next export line adds its own line break.
            ExportText.Append(HeaderLabels[5]);
            // HeaderLabels is reused to hold the hour, minute and second unit labels. This must
            // come after every use of the column headings above, because those texts are
            // overwritten here.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("PanchHMS"), ref resources);
            #endregion

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            ++Idx;
            Run iRun;
            iLbStr = "";

            // The colons between unit labels get 2 points less than TextSize22 for sign indexes 0
            // and 11, and 5 points less for other signs.
            if (SignIndex == 0 || SignIndex == 11)
            {
                reportFontSize = (int)(fontSettings.TextSize22 - 2);
            }
            else
            {
                reportFontSize = (int)(fontSettings.TextSize22 - 5);
            }

            // Nine unit labels fill columns 1–9. Column 0 stays empty in this row because it holds
            // day and sign, not a time or degree.
            for (int jIdx = 0; jIdx < 9; ++jIdx)
            {
                tBoxLh = new TextBlock();
                tBoxLh.FontSize = fontSettings.TextSize22 - 2;
                tBoxLh.FontFamily = fontSettings.TextFamily22;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);

                Grid.SetRow(tBoxLh, Idx);
                // jIdx + 1 shifts the loop's 0–8 range onto grid columns 1–9.
                Grid.SetColumn(tBoxLh, jIdx + 1);

                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);

                // Each cell is built as label, colon, label, colon, label. The unit words use
                // TextFamily22 and the colons use TextFamily25 at reportFontSize.
                iRun = new Run();
                iRun.FontFamily = fontSettings.TextFamily22;
                iRun.Text = HeaderLabels[0];
                iRun.FontSize = fontSettings.TextSize22 - 2;
                iRun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                tBoxLh.Inlines.Add(iRun);

                iRun = new Run();
                iRun.FontFamily = fontSettings.TextFamily25;
                iRun.Text = ":";
                iRun.FontSize = reportFontSize;
                iRun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                tBoxLh.Inlines.Add(iRun);

                iRun = new Run();
                iRun.FontFamily = fontSettings.TextFamily22;
                iRun.Text = HeaderLabels[1];
                iRun.FontSize = fontSettings.TextSize22 - 2;
                iRun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                tBoxLh.Inlines.Add(iRun);

                iRun = new Run();
                iRun.FontFamily = fontSettings.TextFamily25;
                iRun.Text = ":";
                iRun.FontSize = reportFontSize;
                iRun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                tBoxLh.Inlines.Add(iRun);

                iRun = new Run();
                iRun.FontFamily = fontSettings.TextFamily22;
                iRun.Text = HeaderLabels[2];
                iRun.FontSize = fontSettings.TextSize22 - 2;
                iRun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor03);
                tBoxLh.Inlines.Add(iRun);

                ChartGrid.Children.Add(tBoxLh);
                // The export form of each unit cell joins the three labels with TimeSeparator and
                // ends with a tab. The nine cells build up in iLbStr.
                tbStr = iLbStr + HeaderLabels[0] + TimeSeparator + HeaderLabels[1] + TimeSeparator + HeaderLabels[2] + "\t";
                iLbStr = tbStr;
            }

            // The leading tab leaves export column 0 empty, so the nine unit cells line up under
            // columns 1–9.
            ExportText.Append("\r\n\t" + iLbStr);

            gSpltr = new GridSplitter();
            gSpltr.Height = 1;
            gSpltr.Background = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor31);
            gSpltr.HorizontalAlignment = HorizontalAlignment.Stretch;
            // This splitter sits at the bottom of the unit-label row, drawing the rule between the
            // headers and the first data row.
            gSpltr.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(gSpltr, Idx);
            Grid.SetColumn(gSpltr, 0);
            Grid.SetColumnSpan(gSpltr, 10);

            ChartGrid.Children.Add(gSpltr);
            /*End of headings with hms in Sun Rise Left Grid*/
            #region ROW 3
            if (SignIndex == 0 || SignIndex == 11)
                reportFontSize = (int)fontSettings.TextSize23;
            else
                reportFontSize = (int)(fontSettings.TextSize23 - 3);

            // iLbStr is reset here, but the data rows write straight to ExportText and do not use
            // it.
            iLbStr = "";

            // One row per remaining day. iMax is the offset into every per-day collection, so each
            // of them must hold at least leftDays entries, or indexing fails. Data rows start at
            // grid row 4.
            for (int iMax = 0; iMax < leftDays; iMax++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                ++Idx;
                
                // Each data row's export text starts with CRLF. This ends the previous line, which
                // is either the unit-label line or the prior day's row ending in a tab.
                ExportText.Append("\r\n");

                tBoxLh = new TextBlock();
                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 0);
                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;

                iRun = new Run();
                iRun.FontFamily = fontSettings.TextFamily25;
                // DateStrings entries are parsed as integers and zero-padded to two digits; for
                // example "7" becomes "07/".
                iRun.Text = string.Format("{0:D2}", Convert.ToInt32(DateStrings[iMax])) + "/";
                iRun.FontSize = reportFontSize;
                iRun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                tBoxLh.Inlines.Add(iRun);

                iRun = new Run();
                iRun.FontFamily = fontSettings.TextFamily23;
                // SignIndexes gives, per day, the index into SignNames2 used after the day number.
                iRun.Text = SignNames2[Convert.ToInt32(SignIndexes[iMax])];
                iRun.FontSize = fontSettings.TextSize23;
                iRun.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);
                tBoxLh.Inlines.Add(iRun);

                ChartGrid.Children.Add(tBoxLh);
                // The export uses slashSeparator between day and sign, while the on-screen cell
                // uses a literal "/".
                ExportText.Append(string.Format("{0:D2}", Convert.ToInt32(DateStrings[iMax])) + slashSeparator + SignNames2[Convert.ToInt32(SignIndexes[iMax])] + "\t");


                // A new DallaRa.TmType is created on each pass and used only to format the two
                // time values of this row.
                DallaRa.TmType tm = new DallaRa.TmType();

                // OptCalculationMode chooses between TimeStrFull and TimeStr for both time
                // columns. The same flag is checked again for the second column, so both columns
                // always use one style.
                if (!DallaRa.GlobalFunction.OptCalculationMode)
                    tbStr = tm.TimeStr(System.Convert.ToDouble(firstTimeTable[iMax]));
                else
                    tbStr = tm.TimeStrFull(System.Convert.ToDouble(firstTimeTable[iMax]));

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 1);

                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                // The display keeps ':' while the export replaces it with TimeSeparator; every
                // later cell in the row does the same.
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");

                if (!DallaRa.GlobalFunction.OptCalculationMode)
                    tbStr = tm.TimeStr(System.Convert.ToDouble(secondTimeTable[iMax]));
                else
                    tbStr = tm.TimeStrFull(System.Convert.ToDouble(secondTimeTable[iMax]));

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 2);

                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
                // Column 3 and columns 4–9 are formatted by
                // degreeFormatter.FormatDegreeMinuteSecond, which returns its text through tbStr.
                // Each new value therefore overwrites the string the previous cell used.
                degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(sunriseReportTable[iMax]), out tbStr);

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 3);

                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
                // rahuKaalTable1 to rahuKaalTable6 fill columns 4 to 9 in order, one table per
                // column.
                degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(rahuKaalTable1[iMax]), out tbStr);

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 4);

                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(rahuKaalTable2[iMax]), out tbStr);

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 5);

                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(rahuKaalTable3[iMax]), out tbStr);

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 6);

                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(rahuKaalTable4[iMax]), out tbStr);

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 7);
                
                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(rahuKaalTable5[iMax]), out tbStr);

                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 8);
                
                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
                degreeFormatter.FormatDegreeMinuteSecond(System.Convert.ToDouble(rahuKaalTable6[iMax]), out tbStr);
                tBoxLh = new TextBlock();
                tBoxLh.FontSize = reportFontSize;
                tBoxLh.FontFamily = fontSettings.TextFamily25;
                tBoxLh.Foreground = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor10);

                Grid.SetRow(tBoxLh, Idx);
                Grid.SetColumn(tBoxLh, 9);

                tBoxLh.VerticalAlignment = VerticalAlignment.Center;
                tBoxLh.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tBoxLh.HorizontalAlignment = HorizontalAlignment.Center;
                tBoxLh.Text = tbStr;

                ChartGrid.Children.Add(tBoxLh);
                // Every data cell, including the last in a row, ends with a tab in the export.
                ExportText.Append(tbStr.Replace(":", TimeSeparator) + "\t");
            }
            #endregion
            #region LINES GRIDS

            // When hideSeparators is false, four one-pixel left borders are drawn from row 1 down
            // through the last row. The first is at column 1, between day/sign and the values.
            if (!hideSeparators)
            {
                /*First vertical separator*/
                Border iGSptr = new Border();
                iGSptr.BorderThickness = new Thickness(1, 0, 0, 0);
                iGSptr.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
                iGSptr.HorizontalAlignment = HorizontalAlignment.Left;
                iGSptr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(iGSptr, 1);
                Grid.SetColumn(iGSptr, 1);
                // Idx + 1 rows from row 1 reaches one row past the last data row; Grid limits the
                // span to the rows that exist.
                Grid.SetRowSpan(iGSptr, Idx + 1);
                ChartGrid.Children.Add(iGSptr);

                // These three borders mark the left edges of the column pairs at columns 4, 6 and
                // 8; for example, iGS = 2 gives 2 * 2 + 4 = 8.
                for (int iGS = 0; iGS < 3; ++iGS)
                {
                    iGSptr = new Border();
                    iGSptr.BorderThickness = new Thickness(1, 0, 0, 0);
                    iGSptr.BorderBrush = new SolidColorBrush(GlobalState.ThemeColors.ThemeColor33);
                    iGSptr.HorizontalAlignment = HorizontalAlignment.Left;
                    iGSptr.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(iGSptr, 1);
                    Grid.SetColumn(iGSptr, (iGS * 2) + 4);
                    Grid.SetRowSpan(iGSptr, Idx + 1);
                    ChartGrid.Children.Add(iGSptr);
                }
            }

            // trwIdx is passed to both vertical and horizontal separator helpers, and trwIdx + 1
            // is the horizontal helper's second argument.
            int trwIdx = 9;
            // The helper gets the span list, Idx + 1 (the total row count) and trwIdx, so it must
            // run after all rows are added.
            AddVerticalSeparatorsByRow(ref ChartGrid, new int[] { 1, 1, 1, 1, 2, 1, 2, 1, 2 }, Idx + 1, trwIdx);
            AddRoundedSeparators(ref ChartGrid, new int[] { 1 }, 4, 6, 1);
            // Horizontal separators start at row 4, the first data row, and run up to Idx, the
            // last data row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 4, trwIdx + 1, Idx);
            #endregion
        }
    }
}

/*
 * Builds one printed page that tabulates a month of per-day values. The month is taken from the
 * active chart's birth date, shifted by MonthOffset2. Panchang.CallRahuKaalReport supplies eleven
 * Hashtables keyed by day row, and their entries become TextBlocks in an 11-column WPF Grid. The
 * page is assembled inside out: title and header rows first, then one row per day, then thin
 * rules, then the grid is wrapped in a Border, a Viewbox and a page Grid and appended to Page. The
 * method reads shared scaling fields and writes back the computed font sizes and the Latitudes
 * header array. A running row index, rc, ties each added RowDefinition to the cells placed in it
 * and to the rule helpers called at the end.
 */
using System;
using System.Windows.Controls;
using System.Printing;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;
using System.Resources;
using System.Windows.Xps.Packaging;
using System.Collections;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Margins and page size come from the caller; the whole page is added to Page in one pass,
        /// so each call appends one more page-sized Grid.
        /// </summary>
        private void BuildAstroGraph(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double pageWidth, double pageHeight)
        {
            double left = leftMargin;
            double right = rightMargin;
            double bottom = bottomMargin;

            // InitializePage and LayoutCells run with the page size before any of ScaleX, ScaleY,
            // ScaleHorizontal or ScaleVertical is read below, so all sizes on this page follow the
            // values in place after those two calls.
            InitializePage();
            LayoutCells(pageWidth, pageHeight);
            BaseOffset = 1;

            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(topMargin);
            // _scale is the smaller of ScaleX and ScaleY, so text shrinks with the tighter axis
            // and does not overflow it. For example, ScaleX 1.2 and ScaleY 0.8 give _scale 0.8.
            double _scale = ScaleX; if (ScaleX > ScaleY) { _scale = ScaleY; }
            // Each size adds Padding to its base and multiplies by _scale, then truncates to int.
            // For example, a base of 10 with Padding 2 and _scale 0.8 gives 12 × 0.8 = 9.6, which
            // becomes 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * _scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * _scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * _scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * _scale);

            Panchang panchang = new Panchang();
            DtType date = new DtType();
            DateTime monthStart = new DateTime();
            // The month always starts on day 1 of the birth month. When BCFlag is set, the year
            // passed to DateTime is computed as 1 minus the stored DOB year instead of the year
            // itself.
            if (GlobalFunction.ActiveSet.BCFlag)
            {
                monthStart = new DateTime(1 - GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            }
            else
            {
                monthStart = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            }
            // AddMonths moves whole months and rolls the year as needed; starting from day 1 keeps
            // Day at 1. For example, a November start with MonthOffset2 = 2 lands on 1 January of
            // the next year, and -1 lands on 1 October.
            monthStart = monthStart.AddMonths(MonthOffset2);
            date.Day = monthStart.Day;
            date.Month = monthStart.Month;
            date.Year = monthStart.Year;
            Hashtable days = null;
            Hashtable weekdays = null;
            Hashtable startTimes = null;
            Hashtable endTimes = null;
            Hashtable values4 = null;
            Hashtable values5 = null;
            Hashtable values6 = null;
            Hashtable values7 = null;
            Hashtable values8 = null;
            Hashtable values9 = null;
            Hashtable values10 = null;
            // All eleven tables are filled by this one call for the month in date. Each table is
            // later read by boxed int row index 0 to I-1, so the call must key entries that way to
            // line up with the rows built below.
            panchang.CallRahuKaalReport(date, out days, out weekdays, out startTimes, out endTimes, out values4, out values5, out values6, out values7, out values8, out values9, out values10);
            // UpdateFebruaryDays is given the report year before MonthDays is indexed, so the
            // February entry is set for that year by the time it is read on the next line.
            CalculationHelpers.UpdateFebruaryDays(date.Year);
            // MonthDays is indexed by the 1-based month number taken straight from date.Month.
            int daysInMonth = CalculationHelpers.MonthDays[date.Month];
            int I = daysInMonth - date.Day + 1;

            CalculationHelpers helper = new CalculationHelpers();
            // Grid holding the table
            Grid chartgrid = new Grid();
            // The table Grid gets the scaled page size, while its 11 columns below each get a
            // fixed 90 × ScaleX width. With ScaleX 1 that is 990 units of columns regardless of
            // the page width.
            chartgrid.Width = pageWidth * WidthScale;
            chartgrid.Height = pageHeight * HeightScale;
            // Columns 0 to 10 are used as follows: 0 to 4 hold the day, weekday, two times and one
            // duration; columns 5 to 10 hold three pairs of signed values grouped under a header
            // spanning two columns each.
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            chartgrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(90 * ScaleX) });
            TextBlock bootext = new TextBlock();

            // Grid for the page
            Grid mypage = new Grid();
            // The page Grid has a single cell, which holds only the Viewbox.
            mypage.RowDefinitions.Add(new RowDefinition());
            mypage.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox boov = new Viewbox();
            // Left and top go through ScaleHorizontal and ScaleVertical. Right and bottom are applied as passed in.
            mypage.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            mypage.Width = pageWidth * WidthScale;
            mypage.Height = pageHeight * HeightScale;
            mypage.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(boov, 0);
            Grid.SetColumn(boov, 0);
            boov.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale the bordered table to fill the page cell on
            // both axes independently, so the fixed column widths and font sizes are stretched
            // rather than clipped.
            boov.Stretch = Stretch.Fill;
            // Latitudes is the control's field, overwritten on every call. Index 0 is segment 0 of
            // PrnAstroGraph, 1 to 3 are segments 1 to 3 of tPanchangSunRise, and 4 is segment 8 of
            // PanchRpt3OptNm. Indexes 5 and 6 are segments 0 and 1 of PrnPanchRahuRpt, and 7 to 9
            // are segments 9 to 11 of lRahuKaal. The header code below picks entries by these
            // positions.
            Latitudes = new string[]{(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources))[0],
                    (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources))[1],
                    (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources))[2],
                    (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources))[3],
                    (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources))[8],
                        (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources))[0],
                        (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources))[1],
                        (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources))[9],
                        (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources))[10],
                        (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources))[11]};
            // rc always holds the index of the most recently added row. Every later row is added
            // together with an rc++ so cells placed with Grid.SetRow(…, rc) land in the row that
            // was just created. After this line rc is 1.
            chartgrid.RowDefinitions.Add(new RowDefinition()); int rc = 0;
            chartgrid.RowDefinitions.Add(new RowDefinition()); rc++;

            bootext = new TextBlock();
            bootext.FontWeight = FontWeights.Bold;
            // The title sits in row rc - 1 = 0 and spans rows 0 and 1, giving it the height of two
            // rows.
            Grid.SetRow(bootext, rc - 1);
            Grid.SetRowSpan(bootext, 2);
            Grid.SetColumn(bootext, 0);
            // A span of 16 is wider than the 11 columns defined; WPF Grid limits the span to the
            // last column, so the title centres across the full table width.
            Grid.SetColumnSpan(bootext, 16);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            Run boorun = new Run();
            boorun.FontFamily = Fonts.TextFamily11;

            // The title is segment 6 of TevaAvakhadaOptNm, trimmed, then the month name from
            // DBMonthNm. DBMonthNm is indexed from zero, hence date.Month - 1; January reads
            // element 0.
            boorun.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources))[6].Trim() + "- " + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources))[date.Month - 1] + ",   ";
            boorun.FontSize = TitleFontSize;
            boorun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            bootext.Inlines.Add(boorun);

            boorun = new Run();
            boorun.FontFamily = Fonts.TextFamily25;
            boorun.Text = date.Year.ToString();
            // For ChartType 0 or 11 the year uses the full title size. Any other chart type uses
            // HeaderFontBase - 3 scaled and truncated, without Padding.
            if (ChartType != 0 && ChartType != 11)
            {
                boorun.FontSize = (int)((HeaderFontBase - 3) * _scale);
            }
            else
            {
                boorun.FontSize = TitleFontSize;
            }
            boorun.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            bootext.Inlines.Add(boorun);

            chartgrid.Children.Add(bootext);

            chartgrid.RowDefinitions.Add(new RowDefinition()); rc++;
            bootext = new TextBlock();
            // The location line follows the same ChartType rule, but the smaller branch uses
            // TitleBaseSize - 5 and keeps the fractional size, unlike the int-truncated
            // TitleFontSize2.
            if (ChartType != 0 && ChartType != 11)
            {
                bootext.FontSize = (TitleBaseSize - 5) * _scale;
            }
            else
            {
                bootext.FontSize = TitleFontSize2;
            }
            bootext.FontFamily = Fonts.TextFamily25;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 0);
            Grid.SetColumnSpan(bootext, 16);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            // Row 2 shows latitude, longitude and zone each formatted by LatLongToStr2, followed
            // by the city name.
            bootext.Text = GlobalFunction.ActiveSet.Latitude.LatLongToStr2() + ", " + GlobalFunction.ActiveSet.Longitude.LatLongToStr2() + ", " + GlobalFunction.ActiveSet.Zone.LatLongToStr2() + "  " + GlobalFunction.ActiveSet.City;
            chartgrid.Children.Add(bootext);

            // Row 3 carries three group headers, Latitudes[7], [8] and [9], each spanning a column
            // pair: 5 to 6, 7 to 8 and 9 to 10.
            chartgrid.RowDefinitions.Add(new RowDefinition()); rc++;

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 5);
            Grid.SetColumnSpan(bootext, 2);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[7];
            chartgrid.Children.Add(bootext);

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 7);
            Grid.SetColumnSpan(bootext, 2);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[8];
            chartgrid.Children.Add(bootext);

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 9);
            Grid.SetColumnSpan(bootext, 2);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[9];
            chartgrid.Children.Add(bootext);

            // Row 4 is the column-header row. Columns 0 to 4 take Latitudes[0] to [4] directly
            // from the loop index.
            chartgrid.RowDefinitions.Add(new RowDefinition()); rc++;
            for (byte lcv = 0; lcv < 5; lcv++)
            {
                bootext = new TextBlock();
                bootext.FontSize = SmallFontSize2;
                bootext.FontFamily = Fonts.TextFamily11;
                bootext.FontWeight = FontWeights.Bold;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, lcv + 0);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = Latitudes[lcv];
                chartgrid.Children.Add(bootext);

            }

            // Under each two-column group in row 4, the left column (5, 7, 9) gets Latitudes[5]
            // and the right column (6, 8, 10) gets Latitudes[6], so the same pair of sub-headers
            // repeats three times.
            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 5);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[5];
            chartgrid.Children.Add(bootext);

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 6);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[6];
            chartgrid.Children.Add(bootext);

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 7);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[5];
            chartgrid.Children.Add(bootext);

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 8);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[6];
            chartgrid.Children.Add(bootext);

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 9);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[5];
            chartgrid.Children.Add(bootext);

            bootext = new TextBlock();
            bootext.FontSize = SmallFontSize2;
            bootext.FontFamily = Fonts.TextFamily11;
            bootext.FontWeight = FontWeights.Bold;
            bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(bootext, rc);
            Grid.SetColumn(bootext, 10);
            bootext.HorizontalAlignment = HorizontalAlignment.Center;
            bootext.VerticalAlignment = VerticalAlignment.Center;
            bootext.Text = Latitudes[6];
            chartgrid.Children.Add(bootext);

            // boostr is reused as the out target for every formatted value in the loop. Each
            // format call overwrites it before the TextBlock that reads it is created.
            string boostr = "";
            // One grid row per day: lcv runs 0 to I-1 and rc runs 5 to I + 4. When the loop ends,
            // rc is the index of the last data row.
            for (int lcv = 0; lcv < I; lcv++)
            {
                chartgrid.RowDefinitions.Add(new RowDefinition()); rc++;
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 0);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                // A Hashtable indexer returns null for a missing key. Concatenating with "" turns
                // that into an empty cell instead of throwing.
                bootext.Text = days[lcv] + "";   // Day
                chartgrid.Children.Add(bootext);

                bootext = new TextBlock();
                bootext.FontSize = SmallFontSize2;
                bootext.FontFamily = Fonts.TextFamily11;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 1);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                // The weekday table holds an index into WeekdayNames. Convert.ToInt32 turns a
                // missing (null) entry into 0, which reads WeekdayNames[0]. The name uses the
                // header font and size, not the numeric cell font.
                bootext.Text = WeekdayNames[Convert.ToInt32(weekdays[lcv])];    // DayName
                chartgrid.Children.Add(bootext);

                TmType timeFormatter = new TmType();
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 2);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = (timeFormatter.TimeStrFull(Convert.ToDouble(startTimes[lcv])));
                chartgrid.Children.Add(bootext);

                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 3);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = (timeFormatter.TimeStrFull(Convert.ToDouble(endTimes[lcv])));
                chartgrid.Children.Add(bootext);

                // Column 4 is formatted by FormatHourMinuteSecondRound, which differs from the
                // signed formatter used for columns 5 to 10.
                helper.FormatHourMinuteSecondRound(Convert.ToDouble(values4[lcv]), out boostr);
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 4);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = boostr;
                chartgrid.Children.Add(bootext);

                // Columns 5 to 10 take values5 to values10 in order, each formatted by
                // FormatSignedHms, so table n lands in column n.
                helper.FormatSignedHms(Convert.ToDouble(values5[lcv]), out boostr);
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 5);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = boostr;
                chartgrid.Children.Add(bootext);

                helper.FormatSignedHms(Convert.ToDouble(values6[lcv]), out boostr);
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 6);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = boostr;
                chartgrid.Children.Add(bootext);

                helper.FormatSignedHms(Convert.ToDouble(values7[lcv]), out boostr);
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 7);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = boostr;
                chartgrid.Children.Add(bootext);

                helper.FormatSignedHms(Convert.ToDouble(values8[lcv]), out boostr);
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 8);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = boostr;
                chartgrid.Children.Add(bootext);

                helper.FormatSignedHms(Convert.ToDouble(values9[lcv]), out boostr);
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 9);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = boostr;
                chartgrid.Children.Add(bootext);

                helper.FormatSignedHms(Convert.ToDouble(values10[lcv]), out boostr);
                bootext = new TextBlock();
                bootext.FontSize = CellFontSize;
                bootext.FontFamily = Fonts.TextFamily25;
                bootext.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(bootext, rc);
                Grid.SetColumn(bootext, 10);
                bootext.HorizontalAlignment = HorizontalAlignment.Center;
                bootext.VerticalAlignment = VerticalAlignment.Center;
                bootext.Text = boostr;
                chartgrid.Children.Add(bootext);
            }

            #region Bottom Line
            // Each entry in lineRows draws a horizontal rule across all 11 columns at that row.
            // Row 4 is the column-header row, so the rule separates the headers from the day rows;
            // adding indexes adds more rules.
            int[] lineRows = new int[] { 4 };
            foreach (int loopval in lineRows)
            {
                Border borderrow1 = new Border();
                // The border has no child and is bottom-aligned, so it collapses to its 0.5 + 0.5
                // thickness and draws one thin line along the bottom edge of the row.
                borderrow1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                borderrow1.CornerRadius = new CornerRadius(BorderRadius);
                borderrow1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                borderrow1.HorizontalAlignment = HorizontalAlignment.Stretch;
                borderrow1.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(borderrow1, loopval);
                Grid.SetColumn(borderrow1, 0);
                Grid.SetColumnSpan(borderrow1, 11);
                chartgrid.Children.Add(borderrow1);
            }
            #endregion

            Border boomyborder = new Border();
            // The outer frame is drawn only when BordersEnabled is set. Otherwise the border is a plain
            // container with no visible edge.
            if (BordersEnabled)
            { boomyborder.BorderThickness = new Thickness(1, 1, 1, 1); boomyborder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); boomyborder.CornerRadius = new CornerRadius(BorderRadius); }

            // gcs is the last column index; gcs + 1 = 11 matches the number of ColumnDefinitions
            // added above.
            int gcs = 10;
            // rc + 1 is the total row count, since rc is the index of the last data row. For a
            // 31-day month that is 31 + 5 = 36.
            AddVerticalRules(ref chartgrid, 4, rc + 1, gcs);

            // Rows 1 to 3 are the title and header rows above the rule drawn at row 4.
            AddRowRules(ref chartgrid, new int[] { 1, 2, 3 }, gcs + 1, 3);
            // The range runs from row 5, the first day row, up to rc, the last one.
            AddRangeRowRules(ref chartgrid, 5, gcs + 1, rc);
            AddVerticalRulesAt(ref chartgrid, 3, new int[] { 4, 6, 8 }, 1);

            // Nesting order is table Grid, then Border, then Viewbox, then page Grid. The Border
            // sits inside the Viewbox, so its frame is scaled along with the table.
            boomyborder.Child = chartgrid;
            boov.Child = boomyborder;

            mypage.Children.Add(boov);

            // Page receives the finished page Grid; nothing on it is changed after this point.
            Page.Children.Add(mypage);

        }

    }
}

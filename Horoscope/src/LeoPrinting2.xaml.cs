/*
 * Builds printable content for this control: a header band for a comparison page, added to Page,
 * and three monthly text reports (moon rise and set, panchang, and Rahu Kaal) written as
 * tab-separated lines into a caller's StringBuilder. Each report starts at the first day of the
 * birth month in GlobalFunction.ActiveSet, moved by MonthOffset2 months. It asks a new Panchang
 * for per-day Hashtables keyed by day index, then writes a month or location header, a
 * column-header line and one row per day. The reports all reuse the Latitudes field to hold their
 * localized column headers, so each call overwrites the previous report's headers. The header band
 * reads ChartType, BaseSize, PageNumber and the scale values set up around ComputeScale.
 */
using System.Collections;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using PdfSharp.Pdf;
using System.Drawing;
using System.Resources;
using pt = PdfSharp.Drawing;
using dr = System.Drawing;
using wp = System.Windows.Documents;
using wm = System.Windows.Media;
using drp = System.Drawing.Printing;
using pdf = PdfSharp.Pdf;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        #region PUBLIC_METHODS
        /// <summary>
        /// Draws a one-row header band: a thin rule across the bottom, a localized title in the
        /// middle and the page number on the outer edge. The band is sized from wdt and ht and
        /// offset by the given margins, then added to Page. It also sets the shared Padding,
        /// FooterFontSize and AdjustedFontSize fields, which stay changed after it returns.
        /// </summary>
        private void BuildCompareBlock(double lft, double rgt, double top, double btm, double wdt, double ht)
        {
            double l = lft;
            double r = rgt;
            double b = btm;
            BaseOffset = 0;

            // ComputeScale is called first, with the page width and height, before any use of
            // ScaleX, ScaleY, ScaleHorizontal or ScaleVertical below.
            ComputeScale(wdt, ht);
            double ei = ScaleHorizontal(l);
            double si = ScaleVertical(top);

            // After the swap mv holds the smaller of ScaleX and ScaleY, so text grows only as far
            // as the tighter axis allows. For example, ScaleX 1.5 and ScaleY 1.2 give mv = 1.2.
            double mh = ScaleY;
            double mv = ScaleX;
            if (mv > mh) mv = mh;
            // Padding is applied before the scale factor, so the -2 shrinks the font in
            // proportion. For example, with BaseSize = 12 and mv = 1.5 the sizes become 15 instead of
            // 18.
            Padding = -2;
            // Chart types other than 0 and 11 get a bold title and an AdjustedFontSize three
            // points smaller before scaling. With BaseSize 12 and mv 1.2, FooterFontSize = (12 -
            // 2) * 1.2 = 12, and AdjustedFontSize = (12 - 3 - 2) * 1.2 = 8.4, which the int cast
            // truncates to 8. For types 0 and 11 both sizes are 12.
            if (ChartType != 0 && ChartType != 11)
            {
                FooterFontSize = (int)((BaseSize + Padding) * mv);
                AdjustedFontSize = (int)((BaseSize - 3 + Padding) * mv);
            }
            else
            {
                FooterFontSize = (int)((BaseSize + Padding) * mv);
                AdjustedFontSize = (int)((BaseSize + Padding) * mv);
            }
            // Inner header grid, sized like the outer grid, that holds the rule, the title and the
            // page number. It becomes the Viewbox's child.
            Grid gh = new Grid();
            gh.Width = wdt * WidthScale;
            gh.Height = ht * HeightScale;
            ColumnDefinition cd = new ColumnDefinition();
            // The three columns are 75, 250 and 75 units wide, all scaled by ScaleX. The title sits
            // in the wide middle column, and the page number in one of the narrow outer columns.
            cd.Width = new GridLength(75 * ScaleX);
            gh.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(250 * ScaleX);
            gh.ColumnDefinitions.Add(cd);

            cd = new ColumnDefinition();
            cd.Width = new GridLength(75 * ScaleX);
            gh.ColumnDefinitions.Add(cd);
            TextBlock tx;
            int j = -1;

            // Only one row is added, so every element below goes in row 0.
            gh.RowDefinitions.Add(new RowDefinition());
            j++;
            StackPanel pn = new StackPanel();
            pn.Orientation = Orientation.Vertical;
            pn.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            // Outer single-cell grid that places the header on the page through its margin and
            // carries the Viewbox.
            Grid grd = new Grid();
            grd.RowDefinitions.Add(new RowDefinition());
            grd.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox single = new Viewbox();


            // The left and top margins pass through ScaleHorizontal and ScaleVertical, but the right and
            // bottom margins are used as given.
            grd.Margin = new Thickness(ei, si, r, b);
            grd.Width = wdt * WidthScale;
            grd.Height = ht * HeightScale;
            grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(single, 0);
            Grid.SetColumn(single, 0);
            single.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            single.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Stretch.Fill scales the header grid to fill the Viewbox without keeping its aspect
            // ratio, so the header follows the page width given by wdt * WidthScale.
            single.Stretch = Stretch.Fill;

            Border br = new Border();

            // Only the bottom edge has thickness, so the border shows as a 0.5-unit rule under the
            // header. The column span of 3 stretches it across all three columns.
            br.BorderThickness = new Thickness(0, 0, 0, 0.5);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            br.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(br, 0);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, 3);
            gh.Children.Add(br);

            // Title text, centred in the middle column and drawn in ThemeColor03.
            tx = new TextBlock();
            tx.FontSize = FooterFontSize;
            tx.FontFamily = Fonts.TextFamily01;
            if (ChartType != 0 && ChartType != 11) tx.FontWeight = FontWeights.Bold;
            Grid.SetRow(tx, 0);
            Grid.SetColumn(tx, 1);
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The title is segment 4 of the PrnPanchCompareRpt resource, taken after
            // ExpandTemplateSegments splits it.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[4];
            gh.Children.Add(tx);

            // Page-number text, drawn in ThemeColor25 at the same size and weight as the title.
            tx = new TextBlock();
            tx.FontSize = FooterFontSize;
            tx.FontFamily = Fonts.TextFamily01;
            if (ChartType != 0 && ChartType != 11) tx.FontWeight = FontWeights.Bold;

            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            // Even page numbers sit left-aligned in the left column and odd ones right-aligned in
            // the right column. Page 4 goes to column 0 on the left, and page 5 to column 2 on the
            // right.
            if (PageNumber % 2 == 0)
            {
                Grid.SetRow(tx, 0);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            else
            {
                Grid.SetRow(tx, 0);
                Grid.SetColumn(tx, 2);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            }
            tx.Text = PageNumber.ToString();
            gh.Children.Add(tx);

            // The nesting is header grid inside the Viewbox, the Viewbox inside grd, and grd
            // inside Page. Only the last step makes the band visible.
            single.Child = gh;
            grd.Children.Add(single);
            Page.Children.Add(grd);
        }

        /// <summary>
        /// Appends a moon report for one month: a location line, then a header line and one row per
        /// day with date, sunrise, sunset, moonrise and moonset. Text is only appended, so whatever
        /// the builder already holds comes first.
        /// </summary>
        private void AppendMoonReport(ref StringBuilder sb)
        {
            Hashtable _sunRise;
            Hashtable _sunSet;
            Hashtable _moonRise;
            Hashtable _moonSet;
            Hashtable _months;
            Panchang a = new Panchang();
            DtType D = default(DtType);
            // Day 1 of the birth month is the anchor. AddMonths(MonthOffset2) then moves it, and
            // it carries across years, so a March birth month with offset 11 gives February of the
            // next year.
            DateTime bt = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            bt = bt.AddMonths(MonthOffset2);
            D.Day = bt.Day;
            D.Month = bt.Month;
            D.Year = bt.Year;

            // The out tables come back in the order months, sunrise, moonrise, sunset, moonset.
            // The rows below still write the sun pair before the moon pair, to match the headers.
            a.CallMoonReport(D, out _months, out _sunRise, out _moonRise, out _sunSet, out _moonSet);

            // February's length is refreshed for D.Year before MonthDays is read. Because D.Day is
            // always 1, iDays works out to the full month length: 31 - 1 + 1 = 31 for a 31-day
            // month.
            CalculationHelpers.UpdateFebruaryDays(D.Year);
            int iDays = CalculationHelpers.MonthDays[D.Month] - D.Day + 1;
            // Latitudes is reused as column-header storage. Here it holds five headers: the date
            // column, then segments 2 and 3 of the sunrise resource and segments 2 and 3 of the
            // moonrise resource.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[3] };
            // Each location part is the short coordinate text plus a localized direction label.
            // DirectionLbl picks the index into the DirectionLabels segments. Segments 7, 8 and 9
            // of lBirthDetails label latitude, longitude and zone.
            string p = GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
            string l = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " : " + p;

            p = GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
            string t = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " : " + p;

            p = GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            string s = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " : " + p;

            // The three location parts share one line, separated by two spaces, and a blank line
            // follows.
            sb.Append(l + "  " + t + "  " + s + "\r\n\r\n");

            // The first header gets two tabs and the rest one each, so the header line ends with a
            // tab and no newline. Each row then begins with its own CRLF.
            sb.Append(Latitudes[0] + "\t\t");
            for (byte i = 1; i < Latitudes.Length; i++)
            {
                sb.Append(Latitudes[i] + "\t");
            }
            // Rows read keys 0 to iDays - 1 straight from the tables with no Contains check. So
            // CallMoonReport must have filled every day index for the whole month.
            for (int i = 0; i < iDays; i++)
            {
                string ss = _months[i].ToString();
                sb.Append("\r\n" + ss + "\t");
                TmType tm = default(TmType);
                // Sunrise and sunset are numbers formatted by TimeStrFull. Moonrise and moonset
                // are written with ToString exactly as stored.
                ss = tm.TimeStrFull(Convert.ToDouble(_sunRise[i]));
                sb.Append(ss + "\t");
                ss = tm.TimeStrFull(Convert.ToDouble(_sunSet[i]));
                sb.Append(ss + "\t");
                ss = _moonRise[i].ToString();
                sb.Append(ss + "\t");
                ss = _moonSet[i].ToString();
                sb.Append(ss + "\t");
            }
        }
        /// <summary>
        /// Appends a panchang report: a month title, a location line, 16 column headers, and then
        /// iCount rows of 16 tab-ended cells. The cells hold date, weekday, sunrise, sunset, day
        /// length, paksha, and then name and time pairs for tithi, nakshatra, yoga, karana and
        /// rashi.
        /// </summary>
        private void AppendPanchangReport(ref StringBuilder sb)
        {
            Hashtable _months;
            Hashtable _weekDay;
            Hashtable _sunRise;
            Hashtable _sunSet;
            Hashtable _dayTime;
            Hashtable _paksha;
            Hashtable _tithi;
            Hashtable _tithiDiff;
            Hashtable _nakshatra;
            Hashtable _nakshatraDiff;
            Hashtable _yoga;
            Hashtable _yogaDiff;
            Hashtable _karana;
            Hashtable _karanaDiff;
            Hashtable _rashi;
            Hashtable _rashiDiff;
            Panchang a = new Panchang();
            DtType D = default(DtType);
            // The month is chosen the same way as in AppendMoonReport: day 1 of the birth month,
            // moved by MonthOffset2 months.
            DateTime bt = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            bt = bt.AddMonths(MonthOffset2);
            D.Day = bt.Day;
            D.Month = bt.Month;
            D.Year = bt.Year;
            int iCount = 0;
            // The row count comes from the value CallPanchangReport returns, not from the month
            // length. Every cell below checks Contains, so any day index missing from a table
            // leaves an empty cell and the columns stay aligned.
            iCount = a.CallPanchangReport(D, out _months, out _weekDay, out _sunRise, out _sunSet, out _dayTime,
                out _paksha, out _tithi, out _tithiDiff, out _nakshatra, out _nakshatraDiff, out _yoga, out _yogaDiff,
                out _karana, out _karanaDiff, out _rashi, out _rashiDiff);

            CalculationHelpers.UpdateFebruaryDays(D.Year);
            int iDays = CalculationHelpers.MonthDays[D.Month];
            CalculationHelpers img = new CalculationHelpers();
            // Sixteen headers, one for each cell a row writes. The repeated segment 0 of Ending
            // heads each time column after the tithi, nakshatra, yoga and karana name columns.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[3],
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[8], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[3],
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0],
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangNakshatra"), ref LanguageResources)[3],  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0],
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[5],  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0] ,
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[6],  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0] ,
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7],  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[9],
            };
            // Title line. The trimmed segment 7 of DBPackageTypeNm is followed by the month name
            // and the year. DBMonthNm is zero-based, so D.Month 3 reads segment 2.
            string monthName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[7].Trim() + "- " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[D.Month - 1] + ",   " + D.Year;
            sb.Append(monthName + "\r\n");

            string p = GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
            string l = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " : " + p;

            p = GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
            string t = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " : " + p;

            p = GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            string s = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " : " + p;

            sb.Append(l + "  " + t + "  " + s + "\r\n\r\n");

            // Unlike the moon report, every header here gets exactly one tab.
            for (byte i = 0; i < Latitudes.Length; i++)
            {
                sb.Append(Latitudes[i] + "\t");
            }
            p = "";
            for (int i = 0; i < iCount; i++)
            {
                // Each cell follows the same pattern: look up day i, format the value if present,
                // otherwise use an empty string, then append it with a tab.
                if (_months.Contains(i))
                    p = _months[i].ToString();
                else
                    p = "";
                sb.Append("\r\n" + p + "\t");
                // Weekday, paksha, nakshatra, yoga, karana and rashi values are integer indexes
                // into the matching name arrays. Each stored value must fall within its array's
                // bounds.
                if (_weekDay.Contains(i))
                    p = WeekdayNames[Convert.ToInt32(_weekDay[i])];
                else
                    p = "";
                sb.Append(p + "\t");
                TmType tm = default(TmType);
                if (_sunRise.Contains(i))
                    p = tm.TimeStrFull(Convert.ToDouble(_sunRise[i]));
                else
                    p = "";
                sb.Append(p + "\t");
                if (_sunSet.Contains(i))
                    p = tm.TimeStrFull(Convert.ToDouble(_sunSet[i]));
                else
                    p = "";
                sb.Append(p + "\t");
                // FormatHourMinuteSecondRound writes its text through the out parameter p and
                // replaces whatever p held before.
                if (_dayTime.Contains(i))
                    img.FormatHourMinuteSecondRound(Convert.ToDouble(_dayTime[i]), out p);
                else
                    p = "";
                sb.Append(p + "\t");
                // Paksha depends on whether a tithiDiff entry exists, not on its value. So a day
                // whose tithi difference is zero still shows its paksha.
                if (_tithiDiff.Contains(i))
                {
                    if (_paksha.Contains(i))
                        p = PakshaNames[Convert.ToInt32(_paksha[i])];
                    else
                        p = "";
                }
                else
                    p = "";
                sb.Append(p + "\t");
                // The tithi name and its time appear only when the tithi difference is nonzero in
                // either direction. A stored zero leaves both cells empty. The tithi value is
                // printed with ToString, not looked up in a name array.
                if (_tithiDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_tithiDiff[i])) > 0)
                    {
                        if (_tithi.Contains(i))
                            p = _tithi[i].ToString();
                        else
                            p = "";
                    }
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
                p = "";
                if (_tithiDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_tithiDiff[i])) > 0)
                        img.FormatHourMinuteSecondRound(Convert.ToDouble(_tithiDiff[i]), out p);
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
                // Nakshatra, yoga and rashi follow the tithi rule: the name and the time are
                // written only when the matching difference is nonzero.
                if (_nakshatraDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_nakshatraDiff[i])) > 0)
                    {
                        if (_nakshatra.Contains(i))
                            p = NakshatraNames3[Convert.ToInt32(_nakshatra[i])];
                        else
                            p = "";
                    }
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
                p = "";
                if (_nakshatraDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_nakshatraDiff[i])) > 0)
                        img.FormatHourMinuteSecondRound(Convert.ToDouble(_nakshatraDiff[i]), out p);
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
                if (_yogaDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_yogaDiff[i])) > 0)
                    {
                        if (_yoga.Contains(i))
                            p = YogaNames[Convert.ToInt32(_yoga[i])];
                        else
                            p = "";
                    }
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
                p = "";
                if (_yogaDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_yogaDiff[i])) > 0)
                        img.FormatHourMinuteSecondRound(Convert.ToDouble(_yogaDiff[i]), out p);
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
                // Karana differs from the others. The name and the time are written whenever a
                // karanaDiff entry exists, so a zero difference still prints a formatted time.
                if (_karanaDiff.Contains(i))
                {
                    if (_karana.Contains(i))
                        p = KaranNames[Convert.ToInt32(_karana[i])];
                    else
                        p = "";
                }
                else
                    p = "";
                sb.Append(p + "\t");
                if (_karanaDiff.Contains(i))
                    img.FormatHourMinuteSecondRound(Convert.ToDouble(_karanaDiff[i]), out p);
                else
                    p = "";
                sb.Append(p + "\t");
                if (_rashiDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_rashiDiff[i])) > 0)
                    {
                        if (_rashi.Contains(i))
                            p = RasiNames[Convert.ToInt32(_rashi[i])];
                        else
                            p = "";
                    }
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
                p = "";
                if (_rashiDiff.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(_rashiDiff[i])) > 0)
                        img.FormatHourMinuteSecondRound(Convert.ToDouble(_rashiDiff[i]), out p);
                    else
                    {
                        p = "";
                    }
                }
                else
                    p = "";
                sb.Append(p + "\t");
            }
        }
        /// <summary>
        /// Appends a Rahu Kaal report: a month title, a location line, eleven headers, and one row
        /// per day. A row holds date, weekday, sunrise, sunset and day length, then three begin and
        /// end pairs, each value followed by two tabs.
        /// </summary>
        private void AppendRahuKaalReport(ref StringBuilder sb)
        {
            Hashtable _months;
            Hashtable _weekDay;
            Hashtable _sunRise;
            Hashtable _sunSet;
            Hashtable _dayTime;
            Hashtable _begin;
            Hashtable _end;
            Hashtable _begina;
            Hashtable _enda;
            Hashtable _beginaf;
            Hashtable _endaf;
            Panchang a = new Panchang();
            DtType D = default(DtType);
            DateTime bt = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            bt = bt.AddMonths(MonthOffset2);
            D.Day = bt.Day;
            D.Month = bt.Month;
            D.Year = bt.Year;

            // Eleven out tables come back. After the five shared ones, _begin/_end, _begina/_enda
            // and _beginaf/_endaf form three begin and end pairs.
            a.CallRahuKaalReport(D, out _months, out _weekDay, out _sunRise, out _sunSet, out _dayTime,
                out _begin, out _end, out _begina, out _enda, out _beginaf, out _endaf);

            CalculationHelpers.UpdateFebruaryDays(D.Year);
            // As in the moon report, D.Day is 1, so iDays is the month length. Rows read keys 0 to
            // iDays - 1 with no Contains check, so each table must hold every day of the month.
            int iDays = CalculationHelpers.MonthDays[D.Month] - D.Day + 1;
            CalculationHelpers img = new CalculationHelpers();
            // Ten header parts. Indexes 0 to 4 are used as they are. Indexes 5 and 6 come from
            // PrnPanchRahuRpt and indexes 7 to 9 from lRahuKaal, and they are only used combined
            // below.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[3],
            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[8]
                , GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[1]
                , GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[9]
                , GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[10], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[11] };

            // The title uses the trimmed segment 6 of TevaAvakhadaOptNm as its prefix, and
            // otherwise follows the panchang title's format.
            string monthName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[6].Trim() + "- " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[D.Month - 1] + ",   " + D.Year;
            sb.Append(monthName + "\r\n");

            string p = GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
            string l = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + " : " + p;

            p = GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)];
            string t = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + " : " + p;

            p = GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            string s = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + " : " + p;

            sb.Append(l + "  " + t + "  " + s + "\r\n\r\n");

            // The first five headers are written as they are, one tab each.
            for (byte i = 0; i < 5; i++)
            {
                sb.Append(Latitudes[i] + "\t");
            }
            // Each of the three lRahuKaal labels (indexes 7, 8 and 9) is joined with a space to
            // part 5 and then to part 6, giving six headers. The pairs are 7+5, 7+6, 8+5, 8+6, 9+5
            // and 9+6, matching the begin and end columns written per row.
            p = Latitudes[7] + " " + Latitudes[5];
            sb.Append(p + "\t");
            p = Latitudes[7] + " " + Latitudes[6];
            sb.Append(p + "\t");
            p = Latitudes[8] + " " + Latitudes[5];
            sb.Append(p + "\t");
            p = Latitudes[8] + " " + Latitudes[6];
            sb.Append(p + "\t");
            p = Latitudes[9] + " " + Latitudes[5];
            sb.Append(p + "\t");
            p = Latitudes[9] + " " + Latitudes[6];
            sb.Append(p + "\t");
            p = "";
            for (int i = 0; i < iDays; i++)
            {
                p = _months[i].ToString();
                sb.Append("\r\n" + p + "\t");
                p = WeekdayNames[Convert.ToInt32(_weekDay[i])];
                sb.Append(p + "\t");
                TmType tm = default(TmType);
                p = tm.TimeStrFull(Convert.ToDouble(_sunRise[i]));
                sb.Append(p + "\t");
                p = tm.TimeStrFull(Convert.ToDouble(_sunSet[i]));
                sb.Append(p + "\t");
                img.FormatHourMinuteSecondRound(Convert.ToDouble(_dayTime[i]), out p);
                sb.Append(p + "\t");
                // The six time-range values go through FormatSignedHms rather than the rounding
                // formatter used for day length. They follow the header order: _begin, _end,
                // _begina, _enda, _beginaf, _endaf.
                img.FormatSignedHms(Convert.ToDouble(_begin[i]), out p);
                sb.Append(p + "\t\t");
                img.FormatSignedHms(Convert.ToDouble(_end[i]), out p);
                sb.Append(p + "\t\t");
                img.FormatSignedHms(Convert.ToDouble(_begina[i]), out p);
                sb.Append(p + "\t\t");
                img.FormatSignedHms(Convert.ToDouble(_enda[i]), out p);
                sb.Append(p + "\t\t");
                img.FormatSignedHms(Convert.ToDouble(_beginaf[i]), out p);
                sb.Append(p + "\t\t");
                img.FormatSignedHms(Convert.ToDouble(_endaf[i]), out p);
                sb.Append(p + "\t\t");
            }
        }
        #endregion
    }
}

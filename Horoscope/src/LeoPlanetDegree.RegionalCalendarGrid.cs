/*
 * Fills the ChartGrid panel with a month table that compares regional calendars, and builds a
 * tab-separated plain-text copy of the same table in ExportText. BuildReportGrid first clears the
 * grid and sets up 14 columns. It then lays out a title row with the birth month, year and place
 * coordinates, two header rows, and one row per record in the eclipseCalendar table. Each cell is
 * written twice: once as a TextBlock placed by Grid row and column, and once appended to
 * ExportText, so both outputs keep the same cell order. Thin GridSplitters and Borders are added
 * last to rule the cells, ending with a call to AddHorizontalSeparatorsFrom.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Linq;
using System.Data;
using System.Windows.Markup;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPlanetDegree.xaml
    /// </summary>
    public sealed partial class LeoPlanetDegree : UserControl
    {
        /// <summary>
        /// Rebuilds the whole report on each call. It reads BirthDate, SignIndex, the active place
        /// set, the eclipseCalendar rows and the name lists MonthNames and SignNames2. It writes
        /// ChartGrid, ExportText and HeaderLabels. Column 0 holds the date and column 1 the name
        /// looked up from the Day value. Columns 2 through 13 form six pairs, each a month name
        /// followed by a tithi value.
        /// </summary>
        private void BuildReportGrid()
        {
            // h1 is a scratch string, reused for each cell's text and for building each export
            // header line.
            string h1 = "";
            // A fresh StringBuilder drops any text from a previous build, so ExportText only ever
            // holds the current table.
            ExportText = new System.Text.StringBuilder(); ;
            // Children, rows and columns are all cleared so that repeated calls do not stack new
            // cells on old ones or keep stale row definitions.
            ChartGrid.Children.Clear();
            ChartGrid.RowDefinitions.Clear();
            ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox() { Stretch = System.Windows.Media.Stretch.Uniform };
            // Fourteen equal columns: 0 for the date, 1 for the Day name, and 2 through 13 as six
            // month/tithi pairs. WPF limits any larger column span set below to the columns that
            // exist.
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
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());

            TextBlock tb;
            // row starts at -1 and is incremented right after each RowDefinitions.Add, so it
            // always holds the index of the newest row: 0 for the title, 1 and 2 for the headers,
            // and 3 onward for data.
            int row = -1;

            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // sTxt is used only for the export line; the on-screen title below splits the same
            // text into separate runs. Month names are indexed from 0, so a birth date in March
            // (Month 3) picks item 2.
            string sTxt = "01 " + GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1] + ",   " + BirthDate.Year + ",  ";

            // Digits in the title use dateFontSize. It equals TextSize21 for SignIndex 0 or 11 and
            // is three units smaller for every other sign, while word runs keep the full
            // TextSize21. Example: a TextSize21 of 20 gives 20 for sign 0 and 17 for sign 5.
            if (SignIndex == 0 || SignIndex == 11)
                dateFontSize = (int)fontSettings.TextSize21;
            else
                dateFontSize = (int)(fontSettings.TextSize21 - 3);

            // The title spans the full width of row 0 and is built from Runs, so numeric parts and
            // label parts can use different font families and sizes on one line.
            tb = new TextBlock() { FontWeight = FontWeights.Bold };
            Grid.SetRow(tb, row);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 16);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            // The runs alternate: numbers and coordinate text use TextFamily25 at dateFontSize,
            // and words from the resources use TextFamily21 at TextSize21. All of them share
            // ThemeColor05.
            Run ret = new Run();
            ret.FontFamily = fontSettings.TextFamily25;
            ret.Text = "01 ";
            ret.FontSize = dateFontSize;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily21;
            ret.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DBMonthNm"), ref resources)[BirthDate.Month - 1];
            ret.FontSize = fontSettings.TextSize21;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily25;
            ret.Text = ",   " + BirthDate.Year + ",  ";
            ret.FontSize = dateFontSize;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily21;
            // Items 7, 8 and 9 of the expanded lBirthDetails list are the labels placed before the
            // latitude, longitude and zone values.
            ret.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7];
            ret.FontSize = fontSettings.TextSize21;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily25;
            ret.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            ret.FontSize = dateFontSize;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily21;
            // The direction label is chosen by passing the coordinate's Direction through
            // DirectionLbl and using the result, cast to int, as an index into the DirectionLabels
            // list.
            ret.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            ret.FontSize = fontSettings.TextSize21;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily21;
            ret.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8];
            ret.FontSize = fontSettings.TextSize21;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily25;
            ret.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            ret.FontSize = dateFontSize;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily21;
            ret.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            ret.FontSize = fontSettings.TextSize21;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily21;
            ret.Text = GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9];
            ret.FontSize = fontSettings.TextSize21;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily25;
            ret.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            ret.FontSize = dateFontSize;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ret = new Run();
            ret.FontFamily = fontSettings.TextFamily21;
            // Unlike the latitude and longitude direction runs, the zone direction gets no
            // trailing space because it ends the line.
            ret.Text = GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];
            ret.FontSize = fontSettings.TextSize21;
            ret.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            tb.Inlines.Add(ret);

            ChartGrid.Children.Add(tb);
            // The export title repeats the on-screen pieces in the same order, separated by single
            // spaces, and ends with \r\n so the header starts on its own line.
            ExportText.Append(sTxt + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[7] + " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort()
                + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)]
                + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[8] + " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort()
                + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)]
                + " " + GlobalState.ExpandTemplateSegments(resources.GetString("lBirthDetails"), ref resources)[9] + " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort()
                + " " + GlobalState.ExpandTemplateSegments(resources.GetString("DirectionLabels"), ref resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)] + "\r\n");

            // Both header rows are added together so the first two heading cells can span them;
            // after these two increments, row is 2.
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;

            h1 = "";

            // Columns 0 and 1 get headings placed at row - 1 (row 1) with a row span of 2, so they
            // fill both header rows beside the calendar headings.
            tb = new TextBlock() { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, FontWeight = FontWeights.Bold };
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, row - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0];
            ChartGrid.Children.Add(tb);
            // Each heading is followed by a tab in the export text, the last one included, so the
            // first header line ends with a tab.
            h1 = h1 + GlobalState.ExpandTemplateSegments(resources.GetString("PrnAstroGraph"), ref resources)[0] + "\t";

            tb = new TextBlock() { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, FontWeight = FontWeights.Bold };
            tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(tb, row - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 1);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1];
            ChartGrid.Children.Add(tb);
            h1 = h1 + GlobalState.ExpandTemplateSegments(resources.GetString("tPanchangSunRise"), ref resources)[1] + "\t";

            // HeaderLabels takes at most the first six calendar-type names. If the resource has
            // fewer, the loop below writes fewer headings and leaves those column pairs without
            // one.
            HeaderLabels = GlobalState.ExpandTemplateSegments(resources.GetString("AstroCalendarTypeNm"), ref resources).Take(6).ToArray();

            for (int y = 0; y < HeaderLabels.Length; y++)
            {
                tb = new TextBlock() { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, FontWeight = FontWeights.Bold };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, row - 1);
                // Calendar heading y covers columns y*2+2 and y*2+3. For example, y = 0 spans
                // columns 2–3 and y = 5 spans columns 12–13.
                Grid.SetColumn(tb, y * 2 + 2);
                Grid.SetColumnSpan(tb, 2);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[y];
                ChartGrid.Children.Add(tb);
                h1 = h1 + HeaderLabels[y] + "\t";

            }
            // Ends the first header line with no line break. The second header line and each data
            // row start with their own \r\n instead.
            ExportText.Append(h1);
            // Starting h1 with \r\n ends the first export header line, so the sub-heading line
            // begins on a fresh line.
            h1 = "\r\n";
            // HeaderLabels is reused to hold only the two sub-heading texts: the month label
            // first, then the tithi label.
            HeaderLabels = new string[] { GlobalState.ExpandTemplateSegments(resources.GetString("Mah"), ref resources)[0], GlobalState.ExpandTemplateSegments(resources.GetString("Tithi"), ref resources)[0] };
            // This loop runs a fixed six times, however many calendar headings were found. On row
            // 2 it puts the month label in the even column and the tithi label in the odd column
            // of each pair.
            for (int y = 0; y < 6; y++)
            {
                tb = new TextBlock() { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, FontWeight = FontWeights.Bold };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, y * 2 + 2);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[0];
                ChartGrid.Children.Add(tb);
                h1 = h1 + HeaderLabels[0] + "\t";

                tb = new TextBlock() { FontSize = fontSettings.TextSize22, FontFamily = fontSettings.TextFamily22, FontWeight = FontWeights.Bold };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, y * 2 + 3);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.Text = HeaderLabels[1];
                ChartGrid.Children.Add(tb);
                h1 = h1 + HeaderLabels[1] + "\t";
            }
            // The sub-heading export line is appended without a closing line break; the first data
            // row's \r\n ends it.
            ExportText.Append(h1);
            GridSplitter gs;
            // A 1-pixel-high GridSplitter aligned to the bottom of a row serves as a horizontal
            // rule. This one runs under the title across all 14 columns.
            gs = new GridSplitter() { Height = 1, Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31), HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch, VerticalAlignment = System.Windows.VerticalAlignment.Bottom };
            Grid.SetRow(gs, 0);
            Grid.SetColumn(gs, 0);
            Grid.SetColumnSpan(gs, 14);
            ChartGrid.Children.Add(gs);

            // This rule lies under the calendar headings in row 1, only across columns 2–13,
            // because columns 0 and 1 span both header rows.
            gs = new GridSplitter() { Height = 1, Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31), HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch, VerticalAlignment = System.Windows.VerticalAlignment.Bottom };
            Grid.SetRow(gs, 1);
            Grid.SetColumn(gs, 2);
            Grid.SetColumnSpan(gs, 12);
            ChartGrid.Children.Add(gs);

            // row is 2 here, so this rule sits under the sub-heading row and closes the header
            // across all columns.
            gs = new GridSplitter() { Height = 1, Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31), HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch, VerticalAlignment = System.Windows.VerticalAlignment.Bottom };
            Grid.SetRow(gs, row);
            Grid.SetColumn(gs, 0);
            Grid.SetColumnSpan(gs, 14);
            ChartGrid.Children.Add(gs);

            // The same sign-based rule as in the title, now starting from TextSize23. The date
            // column uses dateFontSize, while the other data cells keep TextSize23.
            if (SignIndex == 0 || SignIndex == 11)
                dateFontSize = (int)fontSettings.TextSize23;
            else
                dateFontSize = (int)(fontSettings.TextSize23 - 3);

            h1 = "";
            // The Tamil and Kerala month lists are expanded once here, not on every pass of the
            // row loop.
            string[] tamilMonthNames = GlobalState.ExpandTemplateSegments(resources.GetString("DBTamilMahNm"), ref resources);
            string[] kmh = GlobalState.ExpandTemplateSegments(resources.GetString("DBKeralaMahNm"), ref resources);

            // Each record in eclipseCalendar becomes one grid row. An empty table leaves only the
            // title and header rows.
            for (int y = 0; y < eclipseCalendar.Rows.Count; y++)
            {
                ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;

                // Each data row starts its export line with \r\n, which also ends the previous
                // data line or the sub-heading line.
                ExportText.Append("\r\n");

                // Each column value is tested by its string form. An empty string leaves the cell
                // blank; otherwise the date is shown as stored.
                if (eclipseCalendar.Rows[y]["Date"].ToString() != "")
                    h1 = eclipseCalendar.Rows[y]["Date"].ToString();
                else
                    h1 = "";

                // The date cell uses the numeric font TextFamily25 and the sign-adjusted
                // dateFontSize, matching how digits appear in the title.
                tb = new TextBlock() { FontSize = dateFontSize, FontFamily = fontSettings.TextFamily25 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 0);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                // The Day value is used directly as an index into SignNames2, with no offset,
                // unlike the month columns below.
                if (eclipseCalendar.Rows[y]["Day"].ToString() != "")
                    h1 = SignNames2[Convert.ToInt32(eclipseCalendar.Rows[y]["Day"])];
                else
                    h1 = "";

                // The other data cells use TextFamily23 at TextSize23 in ThemeColor10.
                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 1);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                // Month columns hold numbers that start at 1, so 1 maps to MonthNames[0] and 12
                // maps to MonthNames[11].
                if (eclipseCalendar.Rows[y]["NatMah"].ToString() != "")
                    h1 = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[y]["NatMah"]) - 1];
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 2);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                // Tithi values are shown as their stored text, with no lookup.
                if (eclipseCalendar.Rows[y]["NatTithi"].ToString() != "")
                    h1 = eclipseCalendar.Rows[y]["NatTithi"].ToString();
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 3);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                if (eclipseCalendar.Rows[y]["PunMah"].ToString() != "")
                    h1 = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[y]["PunMah"]) - 1];
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 4);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                if (eclipseCalendar.Rows[y]["PunTithi"].ToString() != "")
                    h1 = eclipseCalendar.Rows[y]["PunTithi"].ToString();
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 5);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");
                // Like the first two calendars, this one takes its month name from MonthNames,
                // offset by one.
                if (eclipseCalendar.Rows[y]["BenMah"].ToString() != "")
                    h1 = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[y]["BenMah"]) - 1];
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 6);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                if (eclipseCalendar.Rows[y]["BenTithi"].ToString() != "")
                    h1 = eclipseCalendar.Rows[y]["BenTithi"].ToString();
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 7);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                // The Tamil and Kerala columns take their names from their own lists, tamilMonthNames and kmh.
                // Every other calendar uses MonthNames.
                if (eclipseCalendar.Rows[y]["TamMah"].ToString() != "")
                    h1 = tamilMonthNames[Convert.ToInt32(eclipseCalendar.Rows[y]["TamMah"]) - 1];
                else
                    h1 = "";

                // A Tamil month number n shows tamilMonthNames[n - 1].
                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 8);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                if (eclipseCalendar.Rows[y]["TamTithi"].ToString() != "")
                    h1 = eclipseCalendar.Rows[y]["TamTithi"].ToString();
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 9);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                // A Kerala month number n shows kmh[n - 1].
                if (eclipseCalendar.Rows[y]["KerMah"].ToString() != "")
                    h1 = kmh[Convert.ToInt32(eclipseCalendar.Rows[y]["KerMah"]) - 1];
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 10);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                if (eclipseCalendar.Rows[y]["KerTithi"].ToString() != "")
                    h1 = eclipseCalendar.Rows[y]["KerTithi"].ToString();
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 11);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                // NepMah uses the shared MonthNames list, like the first three calendars.
                if (eclipseCalendar.Rows[y]["NepMah"].ToString() != "")
                    h1 = MonthNames[Convert.ToInt32(eclipseCalendar.Rows[y]["NepMah"]) - 1];
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 12);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                ExportText.Append(h1 + "\t");

                if (eclipseCalendar.Rows[y]["NepTithi"].ToString() != "")
                    h1 = eclipseCalendar.Rows[y]["NepTithi"].ToString();
                else
                    h1 = "";

                tb = new TextBlock() { FontSize = fontSettings.TextSize23, FontFamily = fontSettings.TextFamily23 };
                tb.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 13);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(marginLeft, 0, marginRight, 0);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.Text = h1;
                ChartGrid.Children.Add(tb);
                // The last cell also gets a tab, so each exported data line ends with a tab before
                // the next \r\n.
                ExportText.Append(h1 + "\t");

                // Draws a rule below every fifth data row, unless hideSeparators is set. When y
                // reaches 5, 10 and so on, the border goes on row - 1, the previous row. At y = 5
                // the current row is 8, so the border sits under row 7, which holds record index
                // 4. The rule after the final group therefore appears only when another record
                // follows it.
                if (y > 0 && y % 5 == 0 && hideSeparators == false)
                {
                    Border bord = new Border();
                    bord.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
                    bord.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33); ;
                    bord.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    bord.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    // The border is placed on the previous row rather than the current one, so it
                    // closes the group of five instead of cutting into the next.
                    Grid.SetRow(bord, row - 1);
                    Grid.SetColumn(bord, 0);
                    Grid.SetColumnSpan(bord, 16);
                    ChartGrid.Children.Add(bord);
                }
            }
            // ria gives the starting row of the vertical rule at each column's left edge, indexed
            // by column; item 0 is not read because the loop starts at 1. Columns 1, 2 and every
            // even column start at row 1. Odd columns 3 through 13 start at row 2, so the rule
            // between a month and its tithi does not cut through their shared calendar heading.
            int[] ria = { 1, 1, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2 };
            for (int y = 1; y < 14; y++)
            {
                // A 1-pixel-wide GridSplitter aligned Left draws the line between column y - 1 and
                // column y. No rule is placed on the left edge of column 0.
                gs = new GridSplitter() { Width = 1, Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33), HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = System.Windows.VerticalAlignment.Stretch };
                Grid.SetRow(gs, ria[y]);
                Grid.SetColumn(gs, y);
                // A row span of row + 1 reaches the last data row from any start row; WPF limits
                // it to the rows that exist.
                Grid.SetRowSpan(gs, row + 1);
                ChartGrid.Children.Add(gs);
            }

            int fg = 13;

            // The remaining horizontal rules come from AddHorizontalSeparatorsFrom. It receives
            // the grid by reference, the value 2, fg + 1 (14) and the index of the last row.
            AddHorizontalSeparatorsFrom(ref ChartGrid, 2, fg + 1, row);
        }
    }
}

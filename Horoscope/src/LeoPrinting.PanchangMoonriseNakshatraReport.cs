/*
 * Builds one printed page that tabulates panchang data for a whole month, with one grid row per
 * day. The month is the active chart's birth month shifted by MonthOffset2, and
 * Panchang.CallPanchang2Report fills a set of hashtables keyed by day index and returns the day
 * count. A 27-column grid gets two title rows, a location row, a calendar-group row and a heading
 * row, followed by one row per day whose cells are filled from those tables through the name
 * arrays and formatters held on the class. Rules and an optional border are added last, and the
 * result is wrapped in a stretching Viewbox inside an outer grid that is appended to Page. The
 * heading strings pass through the Latitudes field, so they must be stored there before the title
 * and heading rows read it.
 */
namespace Horoscope
{
    using System;
    using System.Collections;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using DallaRa;
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Left and top pass through ConvertLeftMargin and ConvertTopMargin, while right and bottom
        /// go into the outer grid's Margin unchanged. Width and height are multiplied by WidthScale
        /// and HeightScale for both the table and the outer grid. Nothing is returned: the finished
        /// page is appended to Page as a side effect.
        /// </summary>
        private void BuildPanchangPage3(double left, double right, double top, double bottom, double width, double height)
        {
            // Only leftValue is converted later; rightMargin and bottomMargin are plain copies, so
            // a change to the conversion methods affects the left and top sides of the margin
            // only.
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // These calls run before any scale, margin or font size is read below. Whatever state
            // they set is therefore already in place when ScaleX, ScaleY and the two margin
            // conversions are used.
            InitializePage();
            LayoutCells(width, height);
            BaseOffset = 1;
            double leftMargin = ConvertLeftMargin(leftValue);
            double topMargin = ConvertTopMargin(top);

            // Fonts use ScaleX capped at ScaleY, while the column widths below use
            // ScaleX uncapped. Above the cap the columns keep widening but the text stops
            // growing.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Each size is (base + Padding) × scale, truncated toward zero by the int cast. For
            // example, a base of 8 with Padding 2 and scale 1.25 gives (int)12.5 = 12.
            // SmallFontSize2 is used for words and headings, CellFontSize for digits and times in
            // the data rows, and the two title sizes for the title and location lines when the
            // chart type is 0 or 11.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((SubHeaderFontBase + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            // The DtType receives the first day of the report month below, and this Panchang
            // instance is used only for the single report call.
            Panchang panchang = new Panchang();
            DtType date = new DtType();

            DateTime monthStart = new DateTime();
            // The report month is the birth month of the active chart. With BCFlag set, the year
            // handed to DateTime is 1 minus the stored DOB year; otherwise the stored year is used
            // directly. In both branches the day is 1.
            if (GlobalFunction.ActiveSet.BCFlag == true)
            {
                monthStart = new DateTime(1 - GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            }
            else
            {
                monthStart = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);

            }
            // Shifts by MonthOffset2 whole months, carrying into the year. For example, a March
            // start with an offset of 10 becomes January of the next year, and a negative offset
            // moves backward. Because the start is day 1, AddMonths never has to clamp the day, so
            // date.Day is always 1.
            monthStart = monthStart.AddMonths(MonthOffset2);
            date.Day = monthStart.Day;
            date.Month = monthStart.Month;
            date.Year = monthStart.Year;

            // Each table is keyed by the zero-based day index used in the row loop below.
            // Hashtable compares boxed keys with Equals, so an entry stored under any type other
            // than Int32 would not match Contains(i), and its cell would print blank.
            System.Collections.Hashtable dates;
            System.Collections.Hashtable weekdays;
            System.Collections.Hashtable sunrises;
            System.Collections.Hashtable sunsets;
            System.Collections.Hashtable dayDurations;
            System.Collections.Hashtable pakshas;
            System.Collections.Hashtable tithis;
            System.Collections.Hashtable tithiEnds;
            System.Collections.Hashtable nakshatras;
            System.Collections.Hashtable nakshatraEnds;
            System.Collections.Hashtable yogas;
            System.Collections.Hashtable yogaEnds;
            System.Collections.Hashtable karans;
            System.Collections.Hashtable karanEnds;
            System.Collections.Hashtable moonSigns;
            System.Collections.Hashtable moonSignEnds;
            System.Collections.Hashtable secondSamvats;
            System.Collections.Hashtable secondSakas;
            System.Collections.Hashtable secondMonths;
            System.Collections.Hashtable firstSamvats;
            System.Collections.Hashtable firstSakas;
            System.Collections.Hashtable firstMonths;
            System.Collections.Hashtable rahuFirst;
            System.Collections.Hashtable rahuThird;
            System.Collections.Hashtable rahuSecond;
            System.Collections.Hashtable moonrises;
            System.Collections.Hashtable moonsets;

            int dayCount = 0;
            // The returned count decides how many data rows are built; with 0, only the five
            // heading rows appear. The out parameters are bound by position, so their order here
            // decides which table each column later reads.
            dayCount = panchang.CallPanchang2Report(date, out dates, out weekdays, out sunrises, out sunsets, out dayDurations, out pakshas, out tithis, out tithiEnds, out nakshatras, out nakshatraEnds, out yogas,
                out yogaEnds, out karans, out karanEnds, out moonSigns, out moonSignEnds, out secondSamvats, out secondSakas, out secondMonths, out firstSamvats, out firstSakas, out firstMonths, out rahuFirst, out rahuThird, out rahuSecond,
                out moonrises, out moonsets);

            // Runs with the year of the report month, after the data tables have already been
            // filled.
            CalculationHelpers.UpdateFebruaryDays(date.Year);

            // This single formatter instance serves every duration and end-time cell in all rows.
            CalculationHelpers formatter = new CalculationHelpers();

            // The table's own size comes from width and height scaled by WidthScale and
            // HeightScale, while its columns are fixed multiples of ScaleX. The Viewbox further
            // down stretches the framed table to the outer grid, which is given the same size.
            Grid table = new Grid();
            table.Width = width*WidthScale;
            table.Height = height*HeightScale;

            // Columns are laid out as follows: 0 date, 1 weekday, 2 sunrise, 3 sunset, 4 day
            // length, 5 to 7 paksha, tithi and its end, 8 and 9 nakshatra and end, 10 and 11 yoga
            // and end, 12 and 13 karan and end, 14 and 15 moon sign and end, 16 moonrise, 17
            // moonset, 18 to 20 first calendar, 21 to 23 second calendar, and 24 to 26 the three
            // period columns. The 27 fixed widths add up to 1117 × ScaleX.
            ColumnDefinition col0 = new ColumnDefinition();
            // A GridLength built from a single number is an absolute pixel length, not a star
            // share. The columns therefore keep these sizes instead of dividing up table.Width,
            // and any difference between the two totals is not absorbed by the columns.
            col0.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col1 = new ColumnDefinition();
            col1.Width = new GridLength(25 * ScaleX);
            ColumnDefinition col2 = new ColumnDefinition();
            col2.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col3 = new ColumnDefinition();
            col3.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col4 = new ColumnDefinition();
            col4.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col5 = new ColumnDefinition();
            col5.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col6 = new ColumnDefinition();
            col6.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col7 = new ColumnDefinition();
            col7.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col8 = new ColumnDefinition();
            col8.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col9 = new ColumnDefinition();
            col9.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col10 = new ColumnDefinition();
            col10.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col11 = new ColumnDefinition();
            col11.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col12 = new ColumnDefinition();
            col12.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col13 = new ColumnDefinition();
            col13.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col14 = new ColumnDefinition();
            col14.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col15 = new ColumnDefinition();
            col15.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col16 = new ColumnDefinition();
            col16.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col17 = new ColumnDefinition();
            col17.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col18 = new ColumnDefinition();
            col18.Width = new GridLength(43 * ScaleX);
            ColumnDefinition col19 = new ColumnDefinition();
            col19.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col20 = new ColumnDefinition();
            col20.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col21 = new ColumnDefinition();
            col21.Width = new GridLength(43 * ScaleX);
            ColumnDefinition col22 = new ColumnDefinition();
            col22.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col23 = new ColumnDefinition();
            col23.Width = new GridLength(30 * ScaleX);
            ColumnDefinition col24 = new ColumnDefinition();
            col24.Width = new GridLength(43 * ScaleX);
            ColumnDefinition col25 = new ColumnDefinition();
            col25.Width = new GridLength(50 * ScaleX);
            ColumnDefinition col26 = new ColumnDefinition();
            col26.Width = new GridLength(43 * ScaleX);
            // Columns must be added in this order, because the Grid.SetColumn indexes used below
            // count from the first one added: col0 through col26 become indexes 0 to 26.
            table.ColumnDefinitions.Add(col0);
            table.ColumnDefinitions.Add(col1);
            table.ColumnDefinitions.Add(col2);
            table.ColumnDefinitions.Add(col3);
            table.ColumnDefinitions.Add(col4);
            table.ColumnDefinitions.Add(col5);
            table.ColumnDefinitions.Add(col6);
            table.ColumnDefinitions.Add(col7);
            table.ColumnDefinitions.Add(col8);
            table.ColumnDefinitions.Add(col9);
            table.ColumnDefinitions.Add(col10);
            table.ColumnDefinitions.Add(col11);
            table.ColumnDefinitions.Add(col12);
            table.ColumnDefinitions.Add(col13);
            table.ColumnDefinitions.Add(col14);
            table.ColumnDefinitions.Add(col15);
            table.ColumnDefinitions.Add(col16);
            table.ColumnDefinitions.Add(col17);
            table.ColumnDefinitions.Add(col18);
            table.ColumnDefinitions.Add(col19);
            table.ColumnDefinitions.Add(col20);
            table.ColumnDefinitions.Add(col21);
            table.ColumnDefinitions.Add(col22);
            table.ColumnDefinitions.Add(col23);
            table.ColumnDefinitions.Add(col24);
            table.ColumnDefinitions.Add(col25);
            table.ColumnDefinitions.Add(col26);

            System.Windows.Controls.TextBlock textBlock;


            // rowIndex starts at -1 and is raised each time a row is added, so it always holds the
            // index of the last row. After the heading block it is 4, and day i lands on row 5 +
            // i.
            int rowIndex = -1;
            // The outer grid has a single cell, which holds the Viewbox. Its Width and Height
            // match the table's, and its Margin positions the page content using converted left
            // and top values and raw right and bottom values.
            Grid outerGrid = new Grid();
            RowDefinition outerRow = new RowDefinition();
            outerGrid.RowDefinitions.Add(outerRow);

            ColumnDefinition outerColumn = new ColumnDefinition();

            outerGrid.ColumnDefinitions.Add(outerColumn);
            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = width*WidthScale;
            outerGrid.Height = height*HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the framed table separately along each axis to fill the cell.
            // Text can therefore be squeezed or widened when the table's proportions differ from
            // the cell's, and with ShowBorder set the 1-unit border is scaled along with the
            // table.
            viewbox.Stretch = Stretch.Fill;
            // Entries 0 to 26 are the column headings in column order, and entries 27 and 28 are
            // the titles of the two calendar groups. Each entry re-expands its resource string and
            // keeps one segment. The segment index picks which part of the template appears, so
            // changing a resource's segment order changes the heading.
            string[] headers = new string[29];
            headers[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0];
            headers[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1];
            headers[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[2];
            headers[3] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[3];
            headers[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[8];
            headers[5] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[3];
            headers[6] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1];
            // Entries 7, 9, 11 and 13 all take segment 0 of the same resource, so the four end
            // columns share one heading text. Entries 18 to 20 and 21 to 23 likewise repeat the
            // same three headings for the two calendar groups.
            headers[7] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0];
            headers[8] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangNakshatra"), ref LanguageResources)[3];
            headers[9] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0];
            headers[10] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[5];
            headers[11] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0];
            headers[12] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[6];
            headers[13] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Ending"), ref LanguageResources)[0];
            headers[14] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[7];
            headers[15] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[9];
            headers[16] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[2];
            headers[17] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangMoonRise"), ref LanguageResources)[3];
            headers[18] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            headers[19] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0];
            headers[20] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0];
            headers[21] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            headers[22] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0];
            headers[23] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0];
            headers[24] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[2];
            headers[25] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[3];
            headers[26] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[4];
            headers[27] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[7];
            headers[28] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[6];
            // The heading array is kept in the Latitudes field. The calendar titles read entries
            // 27 and 28, and the heading loop reads entries 0 to Length − 3, so the array length
            // fixes how many heading cells are drawn.
            Latitudes = headers;

            // Rows 0 and 1 are created together so that the title can span both of them.
            RowDefinition row = new RowDefinition();
            table.RowDefinitions.Add(row);
            rowIndex = rowIndex + 1;
            row = new RowDefinition();
            table.RowDefinitions.Add(row);
            rowIndex = rowIndex + 1;

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            // rowIndex is 1 here, so the title covers rows 0 and 1 and columns 0 to 25. It is
            // centered within that span rather than across all 27 columns.
            Grid.SetRow(textBlock, rowIndex - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 26);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Run run;
            run = new Run();
            run.FontFamily = Fonts.TextFont;
            // The month name is taken at date.Month − 1 because the expanded month list is
            // zero-based: January (Month 1) uses entry 0 and December uses entry 11. The first
            // segment is trimmed before Separator is appended, so spaces in that resource do not
            // widen the gap.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBPackageTypeNm"), ref LanguageResources)[7].Trim() + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[date.Month - 1] +
                separatorText + "   ";
            run.FontSize = TitleFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            // The year is a separate Run so it can use the digit font while the month text uses
            // the text font. It still inherits the bold weight set on the TextBlock.
            run.FontFamily = Fonts.DigitFont;
            run.Text = date.Year.ToString();
            // For chart types other than 0 and 11, the year uses (HeaderFontBase − 3) × scale with
            // no Padding added. For example, with HeaderFontBase 20, Padding 2 and scale 1.5, that
            // gives (int)25.5 = 25, compared with a TitleFontSize of 33.
            if (ChartType != 0 && ChartType != 11)
            {
                run.FontSize = (int)((HeaderFontBase-3) * scale);
            }
            else
            {
                run.FontSize = TitleFontSize;
            }

            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            textBlock.Inlines.Add(run);

            table.Children.Add(textBlock);

            row = new RowDefinition();
            table.RowDefinitions.Add(row);
            rowIndex = rowIndex + 1;

            textBlock = new System.Windows.Controls.TextBlock();
            // For chart types other than 0 and 11, the location size is (SubHeaderFontBase − 5) ×
            // scale. It keeps its fraction because it is not cast to int; the other branch uses
            // the truncated TitleFontSize2.
            if (ChartType != 0 && ChartType != 11)
            {
                textBlock.FontSize = (SubHeaderFontBase - 5) * scale;
            }
            else
            {
                textBlock.FontSize = TitleFontSize2;
            }
            textBlock.FontFamily = Fonts.DigitFont;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 0);
            // Like the title, the location line spans columns 0 to 25 and is centered within that
            // span.
            Grid.SetColumnSpan(textBlock, 26);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.TextBlock locationBlock = textBlock;
            string[] locationParts = new string[5];
            // The line reads latitude, a comma, longitude, two spaces and the city name, with both
            // coordinates formatted by LatLongToStr2.
            locationParts[0] = DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStr2();
            locationParts[1] = ", ";
            locationParts[2] = DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStr2();
            locationParts[3] = "  ";
            locationParts[4] = DallaRa.GlobalFunction.ActiveSet.City;
            locationBlock.Text = string.Concat(locationParts);

            table.Children.Add(textBlock);

            row = new RowDefinition();
            table.RowDefinitions.Add(row);
            rowIndex = rowIndex + 1;

            // Row 3 carries only the two calendar-group titles, over columns 18 to 20 and 21 to
            // 23. These match the samvat, saka and month columns that each group fills in the data
            // rows.
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFont;
            textBlock.FontWeight = FontWeights.Bold; ;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 18);
            Grid.SetColumnSpan(textBlock, 3);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.TextBlock firstCalendarBlock = textBlock;
            // The title text is heading entry 27, framed by four copies of Separator on each side.
            // Changing Separator therefore changes the width of both group titles.
            string[] firstCalendarTitle = new string[9];
            firstCalendarTitle[0] = Separator;
            firstCalendarTitle[1] = Separator;
            firstCalendarTitle[2] = Separator;
            firstCalendarTitle[3] = Separator;
            firstCalendarTitle[4] = Latitudes[27];
            firstCalendarTitle[5] = Separator;
            firstCalendarTitle[6] = Separator;
            firstCalendarTitle[7] = Separator;
            firstCalendarTitle[8] = Separator;
            firstCalendarBlock.Text = string.Concat(firstCalendarTitle);

            table.Children.Add(textBlock);

            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFont;
            textBlock.FontWeight = FontWeights.Bold; ;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 21);
            Grid.SetColumnSpan(textBlock, 3);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            System.Windows.Controls.TextBlock secondCalendarBlock = textBlock;
            // Same layout as the first group title, using heading entry 28 over columns 21 to 23.
            string[] secondCalendarTitle = new string[9];
            secondCalendarTitle[0] = Separator;
            secondCalendarTitle[1] = Separator;
            secondCalendarTitle[2] = Separator;
            secondCalendarTitle[3] = Separator;
            secondCalendarTitle[4] = Latitudes[28];
            secondCalendarTitle[5] = Separator;
            secondCalendarTitle[6] = Separator;
            secondCalendarTitle[7] = Separator;
            secondCalendarTitle[8] = Separator;
            secondCalendarBlock.Text = string.Concat(secondCalendarTitle);


            table.Children.Add(textBlock);

            // Row 4 holds the column headings, and it is also the row that receives the horizontal
            // rule near the end of the method.
            row = new RowDefinition();
            table.RowDefinitions.Add(row);
            rowIndex = rowIndex + 1;

            // Latitudes.Length − 2 is 27, so the loop writes headings 0 to 26 into columns 0 to 26
            // and leaves the two calendar titles out. A byte counter covers this count and
            // converts implicitly to int for Grid.SetColumn.
            for (byte column = 0; column < Latitudes.Length - 2; column++)
            {
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.FontWeight = FontWeights.Bold; ;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, column);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = Latitudes[column];

                table.Children.Add(textBlock);
            }


            // Every cell below follows one pattern: look up day i in its table, fall back to an
            // empty string when the key is missing, and add a centered TextBlock to row rowIndex.
            // Words use the text font at SmallFontSize2, numbers and times use the digit font at
            // CellFontSize, and all data cells use TextBrushColor while headings use
            // PrimaryBrushColor.
            string cellText = "";
            
            // Builds one row per day index, from 0 to dayCount − 1. A day missing from every table
            // still gets a row of empty cells, so the row count depends only on dayCount.
            for (int i = 0; i < dayCount; i++)
            {
                row = new RowDefinition();
                table.RowDefinitions.Add(row);
                rowIndex = rowIndex + 1;
                if (dates.Contains(i))
                {
                    // The date is printed with the stored value's own ToString, so its format is
                    // whatever the report put in the table.
                    cellText = dates[i].ToString();
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                if (weekdays.Contains(i))
                {
                    // The stored weekday value is used as an index into WeekdayNames, so it must
                    // lie within that array's bounds. The same holds for every name lookup below:
                    // PakshaNamesShort, NakshatraNames2, YogaNames, KaranNames, SignNames,
                    // SignNames3 and the three RahuColumnNames arrays.
                    cellText = WeekdayNames[Convert.ToInt32(weekdays[i])];
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // A new TmType is created for each day and used only to format the sunrise and
                // sunset strings.
                TmType time = new TmType();

                if (sunrises.Contains(i))
                {
                    cellText = time.TimeStrFull(Convert.ToDouble(sunrises[i]));
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                if (sunsets.Contains(i))
                {
                    cellText = time.TimeStrFull(Convert.ToDouble(sunsets[i]));
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;
                table.Children.Add(textBlock);
                if (dayDurations.Contains(i))
                {
                    // Day length goes through FormatHourMinuteSecondRound, the same formatter used
                    // for every end-time column, which delivers its text through the out argument.
                    formatter.FormatHourMinuteSecondRound(Convert.ToDouble(dayDurations[i]), out cellText);
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // The paksha cell requires tithiEnds to contain day i, but not that the end be
                // non-zero. A day whose tithi end is 0 therefore still shows its paksha while the
                // tithi and end cells stay empty. For example, with tithiEnds[3] = 0 and
                // pakshas[3] = 1, row 8 shows PakshaNamesShort[1] followed by two blank cells.
                if (tithiEnds.Contains(i))
                {
                    if (pakshas.Contains(i))
                    {
                        cellText = PakshaNamesShort[Convert.ToInt32(pakshas[i])];
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }
                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 5);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                if (tithiEnds.Contains(i))
                {
                    // Math.Abs lets negative end values through, so only an end of exactly zero
                    // blanks the tithi and its end time.
                    if (Math.Abs(Convert.ToDouble(tithiEnds[i])) > 0)
                    {
                        if (tithis.Contains(i))
                        {
                            // The tithi is printed with ToString rather than being looked up in a
                            // name array.
                            cellText = tithis[i].ToString();
                        }
                        else
                        {
                            cellText = "";
                        }
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 6);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                cellText = "";
                if (tithiEnds.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(tithiEnds[i])) > 0)
                    {
                        // End times are formatted only when non-zero. Tithi, nakshatra, yoga and
                        // moon sign all apply this zero test, while karan prints its end whenever
                        // the key exists.
                        formatter.FormatHourMinuteSecondRound(Convert.ToDouble(tithiEnds[i]), out cellText);
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 7);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;


                table.Children.Add(textBlock);


                // Nakshatra follows the tithi rule for both the name and the end: both are blank
                // when the end is zero or missing. Here the name itself also requires a non-zero
                // end, unlike the paksha cell.
                if (nakshatraEnds.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(nakshatraEnds[i])) > 0)
                    {
                        if (nakshatras.Contains(i))
                        {
                            cellText = NakshatraNames2[Convert.ToInt32(nakshatras[i])];
                        }
                        else
                        {
                            cellText = "";
                        }
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 8);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);


                cellText = "";
                if (nakshatraEnds.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(nakshatraEnds[i])) > 0)
                    {
                        // Same zero test as the nakshatra name, so the name and its end time are
                        // always shown or hidden together.
                        formatter.FormatHourMinuteSecondRound(Convert.ToDouble(nakshatraEnds[i]), out cellText);
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 9);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // Yoga name and end use the same zero test as nakshatra and appear or disappear as
                // a pair.
                if (yogaEnds.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(yogaEnds[i])) > 0)
                    {
                        if (yogas.Contains(i))
                        {
                            cellText = YogaNames[Convert.ToInt32(yogas[i])];
                        }
                        else
                        {
                            cellText = "";
                        }
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 10);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);
                cellText = "";
                if (yogaEnds.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(yogaEnds[i])) > 0)
                    {
                        formatter.FormatHourMinuteSecondRound(Convert.ToDouble(yogaEnds[i]), out cellText);
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 11);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // Karan shows its name and end whenever karanEnds contains day i, with no zero
                // test. An end of 0 is therefore still passed to the formatter and printed.
                if (karanEnds.Contains(i))
                {
                    if (karans.Contains(i))
                    {
                        cellText = KaranNames[Convert.ToInt32(karans[i])];
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 12);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                if (karanEnds.Contains(i))
                {
                    formatter.FormatHourMinuteSecondRound(Convert.ToDouble(karanEnds[i]), out cellText);
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 13);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // Moon sign name and end use the zero test, with the stored sign value indexing
                // SignNames.
                if (moonSignEnds.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(moonSignEnds[i])) > 0)
                    {
                        if (moonSigns.Contains(i))
                        {
                            cellText = SignNames[Convert.ToInt32(moonSigns[i])];
                        }
                        else
                        {
                            cellText = "";
                        }
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 14);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);
                cellText = "";
                if (moonSignEnds.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(moonSignEnds[i])) > 0)
                    {
                        formatter.FormatHourMinuteSecondRound(Convert.ToDouble(moonSignEnds[i]), out cellText);
                    }
                    else
                    {
                        cellText = "";
                    }
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 15);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // Moonrise and moonset are printed with ToString, not TimeStrFull, so unlike the
                // sunrise and sunset columns their format is fixed by whatever value type the
                // report stored.
                if (moonrises.Contains(i))
                {
                    cellText = moonrises[i].ToString();
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 16);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                if (moonsets.Contains(i))
                {
                    cellText = moonsets[i].ToString();
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 17);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // Columns 18 to 20 hold the first calendar's samvat and saka as stored values and
                // its month name from SignNames3. Columns 21 to 23 repeat this for the second
                // calendar.
                if (firstSamvats.Contains(i))
                {
                    cellText = firstSamvats[i].ToString();
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 18);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);


                cellText = "";
                if (firstSakas.Contains(i))
                {
                    cellText = firstSakas[i].ToString();
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 19);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);


                cellText = "";
                if (firstMonths.Contains(i))
                {
                    cellText = SignNames3[Convert.ToInt32(firstMonths[i])];
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 20);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);


                // Second calendar group: same three columns and the same SignNames3 lookup as the
                // first, read from the second set of tables.
                if (secondSamvats.Contains(i))
                {
                    cellText = secondSamvats[i].ToString();
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 21);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                cellText = "";
                if (secondSakas.Contains(i))
                {
                    cellText = secondSakas[i].ToString();
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.DigitFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 22);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                if (secondMonths.Contains(i))
                {
                    cellText = SignNames3[Convert.ToInt32(secondMonths[i])];
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 23);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                // The three period columns, 24 to 26, index RahuColumnNames1, 2 and 3 with the
                // values from rahuFirst, rahuSecond and rahuThird respectively.
                if (rahuFirst.Contains(i))
                {
                    cellText = RahuColumnNames1[Convert.ToInt32(rahuFirst[i])];
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 24);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                if (rahuSecond.Contains(i))
                {
                    cellText = RahuColumnNames2[Convert.ToInt32(rahuSecond[i])];
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 25);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);

                cellText = "";
                if (rahuThird.Contains(i))
                {
                    cellText = RahuColumnNames3[Convert.ToInt32(rahuThird[i])];
                }
                else
                {
                    cellText = "";
                }

                textBlock = new System.Windows.Controls.TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextBrushColor);
                Grid.SetRow(textBlock, rowIndex);
                Grid.SetColumn(textBlock, 26);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = cellText;

                table.Children.Add(textBlock);
            }

            // Only row 4, the heading row, gets this rule. Adding row indexes to the array draws
            // the same rule under those rows as well.
            int[] ruleRows = { 4 };
            foreach (int ruleRow in ruleRows)
            {
                Border rule = new Border();
                // A Border with no child and Bottom alignment is only as tall as its top and
                // bottom thickness, 1 unit here. It therefore draws a line along the bottom edge
                // of the row, spanning all 27 columns.
                rule.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, ruleRow);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 27);
                table.Children.Add(rule);
            }

            // The frame always wraps the table. With ShowBorder false it keeps the default zero
            // thickness and no brush, so nothing is drawn, but the element nesting stays the same.
            Border frame = new Border();
            if (ShowBorder == true)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderBrushColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // SPC + 1 is 27, the column count. rowIndex + 1 is the total row count (5 + dayCount)
            // and rowIndex is the last row, so the range starting at 5 covers exactly the data
            // rows. The last call passes 17, 20 and 23, the columns just before and at the end of
            // each calendar group.
            int SPC = 26;
            // table is passed by ref, so a callee may replace the variable. frame.Child is set
            // only after all four calls, so it receives whatever table holds at that point.
            AddVerticalRules(ref table, 4, rowIndex + 1, SPC);
            AddRowRules(ref table, new int[] { 1, 2, 3 }, SPC + 1, 3);
            AddRangeRowRules(ref table, 5, SPC + 1, rowIndex);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting runs table, frame, Viewbox, outer grid, Page. A WPF element can have
            // only one parent, and every element here is created fresh in this call, so each
            // assignment attaches a new object.
            frame.Child = table;
            viewbox.Child = frame;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
        }
    }
}

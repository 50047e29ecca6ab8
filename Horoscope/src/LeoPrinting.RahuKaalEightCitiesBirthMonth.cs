/*
 * Lays out a one-month table on the print page. It has a title, a row of eight city names and a
 * column-header row, then one row per day with the date, the weekday and a start and end time for
 * each city. The month is the active record's birth month shifted by MonthOffset2. The times come
 * from DallaRa.Panchang.CallRahuKaalReport, run once per city after that city's settings replace
 * DallaRa.GlobalFunction.ActiveSet. Font sizes and column widths use ScaleX and ScaleY, read only
 * after InitializePage and LayoutCells have run. The finished grid is wrapped in a border,
 * stretched by a Viewbox into a frame sized from the page, and added to Page.
 */
using System;
using System.Drawing;
using System.Management;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Resources;
using System.Windows.Xps.Packaging;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using Horoscope;
using System.Printing;
using System.Windows.Xps;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// The birth month and birth time are read from ActiveSet before the city loop replaces it.
        /// When the method returns, ActiveSet holds the eighth city's set with PlanetDegreeCalcFlag
        /// cleared, not the record that was active on entry, so a caller that needs that record
        /// afterwards must keep its own reference.
        /// </summary>
        private void BuildMonthGrid(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            InitializePage();
            LayoutCells(pageWidth, pageHeight);
            BaseOffset = 1;
            double offsetLeft = ScaleHorizontal(marginLeft);
            double offsetTop = ScaleVertical(top);
            // fontScale is the smaller of ScaleX and ScaleY, e.g. 1.2 and 0.9 give 0.9. Sizes are
            // truncated to int: (10 + 2) * 0.9 = 10.8 becomes 10.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // All four sizes share Padding and fontScale but start from different base fields. For
            // example, BaseSize 8, Padding 2 and fontScale 1.5 give SmallFontSize2 = (8 + 2) * 1.5
            // = 15.
            SmallFontSize2 = (int)(((double)BaseSize + (double)Padding) * fontScale);
            TitleFontSize = (int)(((double)HeaderFontBase + (double)Padding) * fontScale);
            TitleFontSize2 = (int)(((double)TitleBaseSize + (double)Padding) * fontScale);
            CellFontSize = (int)(((double)ValueBaseSize + (double)Padding) * fontScale);
            // Every ChartType except 0 and 11 takes 2 off the base of CellFontSize. With
            // ValueBaseSize 10, Padding 2 and fontScale 1, types 0 and 11 get 12 and all others
            // get 10.
            if (ChartType != 0)
            {
                if (ChartType != 11)
                {
                    CellFontSize = (int)(((double)ValueBaseSize - 2 + (double)Padding) * fontScale);
                }
            }
            // The table has 18 columns: column 0 is 30 * ScaleX wide for the day number, and
            // columns 1 to 17 are 60 * ScaleX each. Column 1 holds the weekday, and city c uses
            // columns 2c + 2 (start) and 2c + 3 (end), so city 3 sits in columns 8 and 9.
            Grid table = new Grid();
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(30 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock text;
            // row always holds the index of the last row definition added, so starting at -1 makes
            // the first Add give row 0. Tracing the adds below: the two title rows leave row at 1,
            // city names go in row 2, column labels in row 3, and day rows start at 4.
            int row = -1;
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the bordered table to fill the frame cell, and
            // width and height can scale by different factors, so text may be stretched unevenly.
            Viewbox box = new Viewbox();
            // Left and top pass through ScaleHorizontal and ScaleVertical, while right and bottom are used as passed
            // in.
            frame.Margin = new Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
            frame.Width = pageWidth * WidthScale;
            frame.Height = pageHeight * HeightScale;
            frame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            box.Stretch = System.Windows.Media.Stretch.Fill;
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType monthStart;
            DateTime firstDay;
            Run run;
            string[] cityNames;
            byte cityIndex;
            string cellText;
            int headerColumn;
            Hashtable dateTable = null, weekDayTable = null, extraTable1 = null, extraTable2 = null, extraTable3 = null, startTimes = null, endTimes = null, extraTable4 = null, extraTable5 = null, extraTable6 = null, extraTable7 = null;
            DallaRa.SetClass citySet;
            DallaRa.TmType birthTime;
            DallaRa.DtType startDate;
            int daysInMonth, dayCount;
            CalculationHelpers formatter;
            int city, day;
            int[] headerRows;
            Border line;
            int rowIndex;
            int[] lineColumns;
            int oddIndex, evenIndex;
            Border frameBorder;
            string[] headers = new string[2];
            // Each header is the first segment of an expanded resource string. Of the two, this
            // method reads Latitudes[1], as the weekday column label in row 3.
            headers[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
            headers[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0];
            Latitudes = headers;
            monthStart = new DallaRa.DtType();
            firstDay = new DateTime();
            if (DallaRa.GlobalFunction.ActiveSet.BCFlag)
            {
                firstDay = new DateTime(1 - DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            }
            else
            {
                firstDay = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            }
            // firstDay is always built on day 1, and AddMonths keeps day 1, so monthStart.Day is 1
            // for every input. For example, a November birth month with MonthOffset2 = 3 gives
            // February of the next year.
            firstDay = firstDay.AddMonths(MonthOffset2);
            monthStart.Day = firstDay.Day;
            monthStart.Month = firstDay.Month;
            monthStart.Year = firstDay.Year;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            // The title spans rows 0 and 1 across all 18 columns. It is made of two Runs: the
            // month label in TextFamily11, then the year in TextFamily25.
            text = new TextBlock();
            text.FontWeight = FontWeights.Bold;
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 18);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            run = new Run();
            run.FontFamily = Fonts.TextFamily11;
            // The label joins segment 6 of the expanded TevaAvakhadaOptNm text, trimmed, with a
            // month name from DBMonthNm at index Month - 1, so month 2 reads index 1.
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[6].Trim() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[monthStart.Month - 1];
            run.FontSize = (double)TitleFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            text.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = " " + monthStart.Year.ToString();
            // The same ChartType test that shrinks CellFontSize makes the year run 3 points
            // smaller than the month run.
            if (ChartType != 0 && ChartType != 11)
            {
                run.FontSize = (double)(TitleFontSize - 3);
            }
            else
            {
                run.FontSize = (double)TitleFontSize;
            }
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            text.Inlines.Add(run);
            table.Children.Add(text);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cityNames = null;
            // ChartType 0 picks the first array and every other type picks the second, both drawn
            // in TextFamily11. Name i is centred over columns 2i + 2 and 2i + 3, so both arrays
            // must keep the same order as the city values 0 to 7 in the calculation loop below.
            if (ChartType == 0)
            {
                cityNames = new string[] { "Delhi", "Mumbai", "Calcutta", "Ahmadabad", "Allahabad", "Jaipur", "Ludhiyana", "Bangalore" };
            }
            else
            {
                cityNames = new string[] { "fnYyh", "eqcaÃ", "d¨ydkrk", "vgenkckn", "bykgkckn", "t;iqj", "yqfÄ;kuk", "caxyq#" };
            }
            for (cityIndex = 0; cityIndex < cityNames.Length; cityIndex++)
            {
                text = new TextBlock();
                text.FontSize = (double)SmallFontSize2;
                text.FontFamily = Fonts.TextFamily11;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, cityIndex * 2 + 2);
                Grid.SetColumnSpan(text, 2);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = cityNames[cityIndex];
                table.Children.Add(text);
            }
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cellText = "";
            // The date column label follows the same ChartType split as the city names.
            if (ChartType == 0)
            {
                cellText = "Date";
            }
            else
            {
                cellText = "rkÛ";
            }
            text = new TextBlock();
            text.FontSize = (double)SmallFontSize2;
            text.FontFamily = Fonts.TextFamily11;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = cellText;
            table.Children.Add(text);
            text = new TextBlock();
            text.FontSize = (double)SmallFontSize2;
            text.FontFamily = Fonts.TextFamily11;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 1);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = Latitudes[1];
            table.Children.Add(text);
            // Both increments in the iterator advance headerColumn by 2, so it takes the values 0,
            // 2, ..., 14. That is eight passes, one per city, each putting segment 3 of
            // PrnPanchEclipseRpt over the start column and segment 1 of PrnPanchRahuRpt over the
            // end column.
            for (headerColumn = 0; headerColumn < 16; headerColumn++, headerColumn++)
            {
                text = new TextBlock();
                text.FontSize = (double)SmallFontSize2;
                text.FontFamily = Fonts.TextFamily11;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, headerColumn + 2);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3];
                table.Children.Add(text);
                text = new TextBlock();
                text.FontSize = (double)SmallFontSize2;
                text.FontFamily = Fonts.TextFamily11;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, headerColumn + 3);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRahuRpt"), ref LanguageResources)[1];
                table.Children.Add(text);
            }
            // Before the loop replaces ActiveSet, birthTime and startDate copy the active birth
            // time and the computed month start through string round trips. Every city's set is
            // built from these copies, so all eight share one date and time.
            citySet = new DallaRa.SetClass();
            birthTime = new DallaRa.TmType();
            startDate = new DallaRa.DtType();
            birthTime.StrToTmType(DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStrFull());
            startDate.StrToDtType(monthStart.DateToStr());
            // UpdateFebruaryDays runs with the target year before MonthDays is read. MonthDays is
            // indexed by the month number itself, so April reads MonthDays[4]. Since
            // monthStart.Day is 1, dayCount equals daysInMonth.
            CalculationHelpers.UpdateFebruaryDays(monthStart.Year);
            daysInMonth = CalculationHelpers.MonthDays[monthStart.Month];
            dayCount = daysInMonth - monthStart.Day + 1;
            formatter = new CalculationHelpers();
            // Each pass builds a fresh SetClass for one city from fixed latitude and longitude
            // strings. All eight cities get the same Zone string, Country and TCor of 0. The
            // branch order 0 to 7 matches the order of cityNames.
            for (city = 0; city < 8; city++)
            {
                if (city == 0)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("28:39N");
                    citySet.Longitude.StrToLatLongType("77:13E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Delhi";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                else if (city == 1)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("18:58N");
                    citySet.Longitude.StrToLatLongType("72:50E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Mumbai";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                else if (city == 2)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("22:30N");
                    citySet.Longitude.StrToLatLongType("88:20E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Calcutta";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                else if (city == 3)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("23:03N");
                    citySet.Longitude.StrToLatLongType("72:40E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Ahmadabad";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                else if (city == 4)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("25:27N");
                    citySet.Longitude.StrToLatLongType("81:50E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Allahabad";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                else if (city == 5)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("26:53N");
                    citySet.Longitude.StrToLatLongType("75:50E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Jaipur";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                else if (city == 6)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("30:56N");
                    citySet.Longitude.StrToLatLongType("75:52E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Ludhiyana";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                else if (city == 7)
                {
                    citySet = new DallaRa.SetClass();
                    citySet.DOB.StrToDtType(startDate.DateToStr());
                    citySet.TOB.StrToTmType(birthTime.TimeToStrFull());
                    citySet.Latitude.StrToLatLongType("13:00N");
                    citySet.Longitude.StrToLatLongType("77:35E");
                    citySet.Zone.StrToLatLongType("82:30E");
                    citySet.City = "Bangalore";
                    citySet.Country = "India";
                    citySet.TCor = 0;
                }
                // In each pass the new set is installed, its flag is cleared and SetAstroData
                // runs, all before CallRahuKaalReport. The eleven out tables are overwritten for
                // every city, and only dateTable, weekDayTable, startTimes and endTimes are read
                // below.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = citySet;
                DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                Astronomy.SetAstroData();
                panchang.CallRahuKaalReport(monthStart, out dateTable, out weekDayTable, out extraTable1, out extraTable2, out extraTable3, out startTimes, out endTimes, out extraTable4, out extraTable5, out extraTable6, out extraTable7);
                cellText = "";
                // row is reset to 3 for each city, so day d lands on row 4 + d for every city.
                // Only city 0 adds RowDefinitions and the date and weekday cells; the other cities
                // just advance row. Every city loops over the same dayCount, so their cells land
                // on rows city 0 created.
                row = 3;
                for (day = 0; day < dayCount; day++)
                {
                    if (city == 0)
                    {
                        table.RowDefinitions.Add(new RowDefinition());
                        row++;
                        text = new TextBlock();
                        text.FontSize = (double)CellFontSize;
                        text.FontFamily = Fonts.TextFamily25;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, 0);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The tables are keyed by the boxed int day index. The date value is
                        // padded to two digits, so 7 prints as "07", and the weekDayTable value is
                        // used as an index into DayNames.
                        text.Text = String.Format("{0:D2}", Convert.ToInt32(dateTable[day]));
                        table.Children.Add(text);
                        text = new TextBlock();
                        text.FontSize = (double)SmallFontSize2;
                        text.FontFamily = Fonts.TextFamily11;
                        text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, 1);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The weekday is the only left-aligned cell, inset by 4 units. Every other
                        // cell is centred.
                        text.Margin = new Thickness(4, 0, 0, 0);
                        text.Text = DayNames[Convert.ToInt32(weekDayTable[day])];
                        table.Children.Add(text);
                    }
                    else
                    {
                        row++;
                    }
                    // FormatSignedHms turns the double stored for this day into cellText. The same
                    // variable is reused for the end time below, so each TextBlock must take its
                    // text before the next call overwrites it.
                    formatter.FormatSignedHms(Convert.ToDouble(startTimes[day]), out cellText);
                    text = new TextBlock();
                    text.FontSize = (double)CellFontSize;
                    text.FontFamily = Fonts.TextFamily25;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, city * 2 + 2);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Text = cellText;
                    table.Children.Add(text);
                    formatter.FormatSignedHms(Convert.ToDouble(endTimes[day]), out cellText);
                    text = new TextBlock();
                    text.FontSize = (double)CellFontSize;
                    text.FontFamily = Fonts.TextFamily25;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, city * 2 + 3);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    text.Text = cellText;
                    table.Children.Add(text);
                }
            }
            // Each horizontal rule is a Border aligned to the bottom of its row, with 0.5 top and
            // bottom thickness, spanning all 18 columns. Together with the two rules below, they
            // underline row 1 (title), row 2 (city names) and row 3 (column labels).
            headerRows = new int[] { 1 };
            for (rowIndex = 0; rowIndex < headerRows.Length; rowIndex++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(line, headerRows[rowIndex]);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 18);
                table.Children.Add(line);
            }
            line = new Border();
            line.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 18);
            table.Children.Add(line);
            line = new Border();
            line.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(line, 3);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 18);
            table.Children.Add(line);
            // Rules on the right edges of odd columns 1 to 15 separate the weekday from the first
            // city and each city's pair from the next. They start at row 2, so they also divide
            // the city-name row.
            lineColumns = new int[] { 1, 3, 5, 7, 9, 11, 13, 15 };
            for (oddIndex = 0; oddIndex < lineColumns.Length; oddIndex++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, lineColumns[oddIndex]);
                Grid.SetRowSpan(line, row);
                table.Children.Add(line);
            }
            // Rules on the right edges of even columns 0 to 16 separate the date from the weekday
            // and each city's start column from its end column. They start at row 3 because each
            // city name spans both of its columns in row 2. Column 17 gets no rule of its own;
            // frameBorder draws the outer right edge.
            lineColumns = new int[] { 0, 2, 4, 6, 8, 10, 12, 14, 16 };
            for (evenIndex = 0; evenIndex < lineColumns.Length; evenIndex++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor33);
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(line, 3);
                Grid.SetColumn(line, lineColumns[evenIndex]);
                Grid.SetRowSpan(line, row);
                table.Children.Add(line);
            }
            // The outer border uses the same ThemeColor31 and BorderRadius as the horizontal
            // rules. The nesting is frame, then box, then frameBorder, then table, and only frame
            // is added to Page.
            frameBorder = new Border();
            frameBorder.BorderThickness = new Thickness(1, 1, 1, 1);
            frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            frameBorder.CornerRadius = new CornerRadius(BorderRadius);
            frameBorder.Child = table;
            box.Child = frameBorder;
            frame.Children.Add(box);
            Page.Children.Add(frame);
        }
    }
}

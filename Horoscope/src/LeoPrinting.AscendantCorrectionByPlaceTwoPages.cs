/*
 * Builds a two-page table of ascendant-ending time corrections for 120 cities, each measured
 * against one fixed base place. The base place's twelve sign times are computed once. Then each
 * city row from the CityLatLongForPanchang table is made active in turn and its own times are
 * computed. The signed minute difference for each sign goes into a WPF Grid: cities 1 to 60 go in
 * one grid and 61 to 120 in a second grid with the same layout. The first grid is placed on the
 * current page and output through PrintChartPage; the second is placed on a fresh page started
 * afterwards. DallaRa.GlobalFunction.ActiveSet is shared state, so it must hold the right set
 * before each Astronomy.SetAstroData and report call.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Fonts;
using System.Windows.Controls.Primitives;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region AscPanch Config
        /// <summary>
        /// Lays out both grids with the given margins and size, then pages them. The first page is
        /// output before the second is started, and the LimitPages check between them can stop the
        /// method before the second page exists.
        /// </summary>
        private void BuildPanchangGrid7(double left, double right, double top, double bottom, double width, double height)
        {
            var leftMargin = left;
            var rightMargin = right;
            var bottomMargin = bottom;
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            // Only left and top are converted with ToPageX and ToPageY. Right and bottom go into
            // the container margin exactly as passed in.
            var pageLeft = ToPageX(leftMargin);
            var pageTop = ToPageY(top);
            // ScaleX is capped at ScaleY for font sizes only. Column widths still use the
            // uncapped ScaleX.
            var scale = ScaleX;
            // Font sizes use the smaller of the two scales so text does not grow wider than the
            // page allows. For example, with ScaleX 1.2 and ScaleY 1.0, fonts scale by 1.0 while
            // columns still scale by 1.2.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Every ChartType other than 0 and 11 gets the smaller offsets from BaseSize and
            // TitleFontBase. Types 0 and 11 use HeaderFontBase and ValueBaseSize instead. Each
            // result is truncated to an int after scaling.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + Padding) * scale);
                TitleFontSize2 = (int)((SubTitleBase - 2 + Padding) * scale);
                CellFontSize = (int)((BaseSize - 5 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            // Turns each sign time into a whole number of minutes so that base and city times can
            // be subtracted as integers.
            var formatter = new DegreeFormatter();
            var firstGrid = new Grid();
            // Both grids get the same outer size as the container so the Viewbox scales them the
            // same way.
            firstGrid.Width = (width * WidthScale);
            firstGrid.Height = (height * HeightScale);
            // The city column is 108 units and the fourteen others are 38 each. That gives 108 +
            // 14 × 38 = 640 units, all scaled by ScaleX.
            var column = new ColumnDefinition();
            column.Width = new GridLength(108 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            firstGrid.ColumnDefinitions.Add(column);
            // The second grid repeats the first grid's fifteen column widths exactly, so columns
            // line up across the two pages.
            var secondGrid = new Grid();
            secondGrid.Width = (width * WidthScale);
            secondGrid.Height = (height * HeightScale);
            column = new ColumnDefinition();
            column.Width = new GridLength(108 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ScaleX);
            secondGrid.ColumnDefinitions.Add(column);
            TextBlock label;
            // The row counters start at -1 so the first increment gives row 0. After each
            // RowDefinitions.Add, a counter holds the index of the row just added.
            int firstRow = -1;
            int secondRow = -1;
            var container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox with Stretch.Fill scales the framed grid to fill the container in both
            // directions, so the aspect ratio is not kept.
            var viewbox = new Viewbox();
            container.Margin = new Thickness(pageLeft, pageTop, rightMargin, bottomMargin);
            container.Width = (width * WidthScale);
            container.Height = (height * HeightScale);
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            var printer = this;
            string title;
            Border rule;
            int columnCount;
            double[] baseTimes, cityTimes;
            DallaRa.Panchang panchang;
            DallaRa.DtType date;
            DallaRa.SetClass citySet, baseSet;
            int header;
            DataTable cities;
            DataRow[] rows;
            int baseMinutes, cityMinutes, difference, firstCity, firstSign, secondCity, secondSign, firstBand, firstLine, secondBand, secondLine;
            Border frame;

            // Fifteen header texts, one per grid column. Items 6, 7 and 8 of the split
            // lBirthDetails resource head the city, latitude and longitude columns, and the twelve
            // SignNames head columns 3 to 14.
            printer.Latitudes = new string[] { ChartData.SplitResourceText(LanguageResource.GetString("lBirthDetails"), ref LanguageResource)[6], ChartData.SplitResourceText(LanguageResource.GetString("lBirthDetails"), ref LanguageResource)[7], ChartData.SplitResourceText(LanguageResource.GetString("lBirthDetails"), ref LanguageResource)[8], SignNames[0], SignNames[1], SignNames[2], SignNames[3], SignNames[4], SignNames[5], SignNames[6], SignNames[7], SignNames[8], SignNames[9], SignNames[10], SignNames[11] };
            title = "";
            // This value is overwritten with 13 before it is ever read.
            columnCount = 15;
            // ChartType 0 gets the English title. Every other type gets the second string, which
            // is drawn in Fonts.TitleFont.
            if (ChartType == 0)
            {
                title = "Ascendent Ending Correction- Based on Place";
            }
            else
            {
                title = "LFkkukuqlkj yXu la'k®/ku lkj.kh";
            }
            // Rows 0 and 1 are both added before the title, so the title can span both.
            firstGrid.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            firstGrid.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            label = new TextBlock();
            label.FontSize = TitleFontSize;
            label.FontFamily = Fonts.TitleFont;
            label.FontWeight = FontWeights.Bold;
            label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // firstRow is 1 here, so the title starts at row 0 and covers rows 0 and 1.
            Grid.SetRow(label, firstRow - 1);
            Grid.SetRowSpan(label, 2);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 15);
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Text = title;
            firstGrid.Children.Add(label);

            secondGrid.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            secondGrid.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            label = new TextBlock();
            label.FontSize = TitleFontSize;
            label.FontFamily = Fonts.TitleFont;
            label.FontWeight = FontWeights.Bold;
            label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(label, secondRow - 1);
            Grid.SetRowSpan(label, 2);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 15);
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Text = title;
            secondGrid.Children.Add(label);
            // These arrays are replaced through the out parameters of CallAscEnding1ReportForCity,
            // so these first allocations are only starting values.
            baseTimes = new double[12];
            cityTimes = new double[12];
            panchang = new DallaRa.Panchang();
            date = new DallaRa.DtType();
            citySet = new DallaRa.SetClass();
            baseSet = new DallaRa.SetClass();
            // The Astronomy instance is created only on first use and is then reused for the base
            // place and for all 120 cities.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            baseSet = new DallaRa.SetClass();
            // The base place uses a fixed date at 12:00:00 with fixed coordinates; its Zone is
            // parsed from the same text as its Longitude. Every city uses the same date, so the
            // differences depend only on place.
            baseSet.DOB.StrToDtType("01/07/2001");
            baseSet.TOB.StrToTmType("12:00:00");
            baseSet.Latitude.StrToLatLongType("23:00N");
            baseSet.Longitude.StrToLatLongType("82:30E");
            baseSet.Zone.StrToLatLongType("82:30E");
            baseSet.City = "Ujjain";
            baseSet.Country = "India";
            baseSet.TCor = 0;
            // ActiveSet is assigned before SetAstroData and the report call, so the base set must
            // be active when baseTimes is computed.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = baseSet;
            Astronomy.SetAstroData();
            date.StrToDtType(baseSet.DOB.DateToStr());
            // baseTimes is computed once here and reused as the subtrahend for all 120 city rows
            // on both pages.
            panchang.CallAscEnding1ReportForCity(date, out baseTimes);
            firstGrid.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            // The header row gets a fixed height of 18 scaled units. Every other row keeps the
            // default star height and shares what remains of the grid's height.
            firstGrid.RowDefinitions[firstRow].Height = new GridLength(18 * ScaleY);
            secondGrid.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            secondGrid.RowDefinitions[secondRow].Height = new GridLength(18 * ScaleY);
            // Runs over all fifteen Latitudes entries. Header column header in both grids gets
            // Latitudes[header], so both pages show the same headings.
            for (header = 0; header < Latitudes.Length; header++)
            {
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, firstRow);
                Grid.SetColumn(label, header);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[header];
                firstGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, secondRow);
                Grid.SetColumn(label, header);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[header];
                secondGrid.Children.Add(label);
            }
            // Loads the whole city table once, ordered by SNo. Each city is then looked up by its
            // SNo value, not by its position in the table.
            cities = DallaRa.DBModule.GetDataTable("Select * from CityLatLongForPanchang order by SNo", "LeoMaster", true);
            baseMinutes = 0;
            cityMinutes = 0;
            difference = 0;
            // The first page covers SNo 1 to 60, since firstCity runs 0 to 59 and the filter adds
            // 1.
            for (firstCity = 0; firstCity < 60; firstCity++)
            {
                // The filter needs exactly one matching row. If no row has that SNo, rows[0]
                // throws IndexOutOfRangeException, so SNo values 1 to 120 must all be present.
                rows = cities.Select("SNo=" + (firstCity + 1));
                citySet = new DallaRa.SetClass();
                citySet.DOB.StrToDtType("01/07/2001");
                // Cities use 00:00:00 as their time, while the base set uses 12:00:00. Zone is the
                // same text as the base Longitude for every city.
                citySet.TOB.StrToTmType("00:00:00");
                citySet.Latitude.StrToLatLongType(rows[0]["Latitude"].ToString());
                citySet.Longitude.StrToLatLongType(rows[0]["Longitude"].ToString());
                citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = rows[0]["City"].ToString();
                citySet.Country = "India";
                citySet.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                // ActiveSet is switched to this city before its times are computed. After the
                // method returns, ActiveSet is left holding the last city processed.
                DallaRa.GlobalFunction.ActiveSet = citySet;
                Astronomy.SetAstroData();
                date.StrToDtType(citySet.DOB.DateToStr());
                // cityTimes is replaced on every pass. Its twelve entries line up by index with
                // baseTimes.
                panchang.CallAscEnding1ReportForCity(date, out cityTimes);
                // City rows on the first grid take indices 3 to 62, after the two title rows and
                // the header row.
                firstGrid.RowDefinitions.Add(new RowDefinition());
                firstRow++;
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.BodyFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, firstRow);
                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(3, 0, 0, 0);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                // The city, latitude and longitude text is read back from the global ActiveSet
                // rather than from citySet. It therefore shows whatever set is active after the
                // report call.
                label.Text = DallaRa.GlobalFunction.ActiveSet.City;
                firstGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.BodyFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, firstRow);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStr1();
                firstGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.BodyFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, firstRow);
                Grid.SetColumn(label, 2);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStr1();
                firstGrid.Children.Add(label);
                // Sign index firstSign maps to grid column firstSign + 3, so signs fill columns 3
                // to 14.
                for (firstSign = 0; firstSign < 12; firstSign++)
                {
                    formatter.ToTotalMinutes(baseTimes[firstSign], out baseMinutes);
                    formatter.ToTotalMinutes(cityTimes[firstSign], out cityMinutes);
                    // The raw difference is brought into the range -720 to 720 by adding or taking
                    // away one day of 1440 minutes. For example, base 1430 and city 10 give -1420,
                    // and adding 1440 gives 20.
                    difference = cityMinutes - baseMinutes;
                    // Values of exactly -720 or 720 are kept as they are. Only a difference beyond
                    // half a day is wrapped.
                    if (difference < -720)
                    {
                        difference = difference + 1440;
                    }
                    else if (difference > 720)
                    {
                        difference = difference - 1440;
                    }
                    label = new TextBlock();
                    label.FontSize = CellFontSize;
                    label.FontFamily = Fonts.BodyFont;
                    label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(label, firstRow);
                    Grid.SetColumn(label, firstSign + 3);
                    label.Margin = new Thickness(0, 0, 3, 0);
                    label.HorizontalAlignment = HorizontalAlignment.Right;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    // Shown as a plain signed integer of minutes. Negative values keep their minus
                    // sign, and the cell is right-aligned with a 3-unit right margin.
                    label.Text = System.Convert.ToString(difference);
                    firstGrid.Children.Add(label);
                }
            }
            // The second page covers SNo 61 to 120. secondRow is also at 2 after its header, so
            // these cities take rows 3 to 62 of secondGrid.
            for (secondCity = 60; secondCity < 120; secondCity++)
            {
                rows = cities.Select("SNo=" + (secondCity + 1));
                citySet = new DallaRa.SetClass();
                citySet.DOB.StrToDtType("01/07/2001");
                citySet.TOB.StrToTmType("00:00:00");
                citySet.Latitude.StrToLatLongType(rows[0]["Latitude"].ToString());
                citySet.Longitude.StrToLatLongType(rows[0]["Longitude"].ToString());
                citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = rows[0]["City"].ToString();
                citySet.Country = "India";
                citySet.TCor = 0;
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = citySet;
                Astronomy.SetAstroData();
                date.StrToDtType(citySet.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(date, out cityTimes);
                secondGrid.RowDefinitions.Add(new RowDefinition());
                secondRow++;
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.BodyFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, secondRow);
                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(3, 0, 0, 0);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = DallaRa.GlobalFunction.ActiveSet.City;
                secondGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.BodyFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, secondRow);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStr1();
                secondGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.BodyFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, secondRow);
                Grid.SetColumn(label, 2);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStr1();
                secondGrid.Children.Add(label);
                for (secondSign = 0; secondSign < 12; secondSign++)
                {
                    formatter.ToTotalMinutes(baseTimes[secondSign], out baseMinutes);
                    formatter.ToTotalMinutes(cityTimes[secondSign], out cityMinutes);
                    // Uses the same one-day wrap as the first page, so a given difference prints
                    // the same on either page.
                    difference = cityMinutes - baseMinutes;
                    if (difference < -720)
                    {
                        difference = difference + 1440;
                    }
                    else if (difference > 720)
                    {
                        difference = difference - 1440;
                    }
                    label = new TextBlock();
                    label.FontSize = CellFontSize;
                    label.FontFamily = Fonts.BodyFont;
                    label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(label, secondRow);
                    Grid.SetColumn(label, secondSign + 3);
                    label.Margin = new Thickness(0, 0, 3, 0);
                    label.HorizontalAlignment = HorizontalAlignment.Right;
                    label.VerticalAlignment = VerticalAlignment.Center;
                    label.Text = System.Convert.ToString(difference);
                    secondGrid.Children.Add(label);
                }
            }
            // These rules are childless Borders aligned to the top of a row. Their one-unit bottom
            // edge draws a line at the top of row 2, and the next at the top of row 3, so the
            // header row is ruled above and below.
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(rule, 2);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 15);
            firstGrid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(rule, 3);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 15);
            firstGrid.Children.Add(rule);
            // Draws a thin line under every fifth city row. With firstRow 62 the loop runs while
            // firstBand is below 12, so it draws at rows 7, 12, and so on up to 57. No band line
            // is drawn under row 62.
            for (firstBand = 1; firstBand < firstRow / 5; firstBand++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 0.5);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, firstBand * 5 + 2);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 15);
                firstGrid.Children.Add(rule);
            }
            // Each of the fifteen columns gets a half-unit line on its right edge, running from
            // the header row to the bottom.
            for (firstLine = 0; firstLine < 15; firstLine++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, firstLine);
                // The span of firstRow (62) rows starting at row 2 reaches past the last row index
                // 62. WPF clamps a span that runs past the last row.
                Grid.SetRowSpan(rule, firstRow);
                firstGrid.Children.Add(rule);
            }
            // When there is no outer frame, the grid draws its own right, left and bottom edges.
            // When OuterFrame is true, the Border set up later draws the edges instead.
            if (OuterFrame == false)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 14);
                // The span of firstRow + 1 rows from row 2 also runs past the last row and is
                // clamped to it.
                Grid.SetRowSpan(rule, firstRow + 1);

                firstGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, firstRow + 1);
                firstGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 1);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                // Row firstRow is the last city row, so this bottom-aligned rule closes the table
                // under the 60th city.
                Grid.SetRow(rule, firstRow);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 15);
                firstGrid.Children.Add(rule);
            }
            // secondGrid gets the same header rules, five-row bands, column lines and optional
            // edges as firstGrid, using secondRow in place of firstRow.
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(rule, 2);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 15);
            secondGrid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(rule, 3);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 15);
            secondGrid.Children.Add(rule);
            // secondRow also ends at 62, so the band lines fall on the same rows as on the first
            // page.
            for (secondBand = 1; secondBand < secondRow / 5; secondBand++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 0.5);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, secondBand * 5 + 2);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 15);
                secondGrid.Children.Add(rule);
            }
            for (secondLine = 0; secondLine < 15; secondLine++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, secondLine);
                Grid.SetRowSpan(rule, secondRow);
                secondGrid.Children.Add(rule);
            }
            if (OuterFrame == false)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 14);
                Grid.SetRowSpan(rule, secondRow + 1);

                secondGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, secondRow + 1);
                secondGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 1);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, secondRow);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 15);
                secondGrid.Children.Add(rule);
            }
            // The Border is always created so that the grid has a parent inside the Viewbox. It
            // gets a visible edge and rounded corners only when OuterFrame is true.
            frame = new Border();
            if (OuterFrame == true)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // columnCount is 13 here, so the value passed below is 14.
            columnCount = 13;
            // Passes the grid by ref with start row 2, the value 14 and the last row index, after
            // all cells and rules above have been added.
            AddRangeRowRules(ref firstGrid, 2, columnCount + 1, firstRow);
            int firstRuleRow = 1;
            // Passes start row 1, the column indices 0, 2 and 4, and the last row index for the
            // first grid.
            AddVerticalRulesAt(ref firstGrid, firstRuleRow, new int[] { 0, 2, 4 }, firstRow);
            // The nesting order is grid, then frame, then Viewbox, then container, then Page. The
            // container is added to Page before PrintChartPage is called.
            frame.Child = firstGrid;//grid
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
            // Outputs the page as built so far. The text arguments are passed through unchanged to
            // PrintChartPage.
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // With LimitPages set, reaching MaxPages ends the method here, so the second grid is
            // built but never placed on a page. Otherwise only PageNumber2 advances.
            if (LimitPages)
            {
                if (MaxPages == PageNumber2)
                    return;
                else
                    PageNumber2 += 1;
            }
            else
            {
                // Without a page limit, the page number goes up, the current page is recorded, and
                // a label made from PageLabelPrefix and PageNumber2 is stored under the new
                // PageNumber.
                PageNumber += 1;
                AddCurrentPage();
                PageNumber2 += 1;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }
            // A fresh page is started and the scale is computed again from the same width and
            // height. pageLeft and pageTop from the first page are reused for the margin.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            container.Margin = new Thickness(pageLeft, pageTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            frame = new Border();
            if (OuterFrame == true)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            columnCount = 13;
            // The second grid gets the same row-rule and vertical-rule calls as the first grid,
            // with the same start rows and column list.
            AddRangeRowRules(ref secondGrid, 2, columnCount + 1, firstRow);
            int secondRuleRow = 1;
            AddVerticalRulesAt(ref secondGrid, secondRuleRow, new int[] { 0, 2, 4 }, firstRow);
            // Attaches secondGrid through a new frame and Viewbox so it has no parent from the
            // first page.
            frame.Child = secondGrid;
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            // The method ends once the second container is on Page. The current page then holds
            // cities 61 to 120.
            Page.Children.Add(container);
        }
        #endregion
    }
}

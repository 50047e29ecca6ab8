/*
 * Builds a two-page table of "Ascendent Ending Correction" values. For each of 120 cities read
 * from a database table, it gets twelve times, one per zodiac sign, and prints how many minutes
 * each differs from the same twelve times for a fixed Delhi reference. The reference and every
 * city are computed the same way. A SetClass is built and published through the shared
 * GlobalFunction.ActiveSet, Astronomy.SetAstroData runs, and Panchang.CallAscEnding1ReportForCity
 * fills a 12-entry array. Cities 1–60 go into a grid on the current page. The page counters then
 * advance, and cities 61–120 go into an identically laid-out grid on a new page.
 */
using System;
using System.Text;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Resources;
using PdfSharp.Pdf;
using PdfSharp.Drawing;

using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        
        /// <summary>
        /// Draws both correction pages. Only left and top pass through ToLeftMargin and
        /// ToTopMargin; right and bottom are used as given. pageWidth and pageHeight size every
        /// grid through WidthScale and HeightScale. The method assumes StartYear is set and that
        /// the city table holds rows with SNo 1 through 120. It leaves GlobalFunction.ActiveSet
        /// pointing at the 120th city and PageNumber2 advanced by one.
        /// </summary>
        private void DrawChartPage(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage, the BaseOffset reset and ComputeScale run before ColumnScale and RowScale
            // are read below. The margins, font sizes and column widths all depend on those
            // scales.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            // following are adjustment for Page Size and Margin
            // but Cell Size and Font too.
            double leftMargin = ToLeftMargin(leftValue);
            double topMargin = ToTopMargin(top);
            // Fonts use the smaller of the two scales so text fits both across and down. For
            // example, with ColumnScale 1.2 and RowScale 0.9, scale becomes 0.9.
            double scale = ColumnScale;

            if (ColumnScale > RowScale)
            {
                scale = RowScale;
            }

            // Cell Size and Font
            if (ChartType != 0 && ChartType != 11)
            {
                // Chart types other than 0 and 11 take smaller offsets from BaseSize. The (int)
                // cast truncates: if BaseSize + Padding were 12 and scale 0.9, CellFontSize would
                // be (int)(7 × 0.9) = (int)6.3 = 6.
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * scale);
                TitleFontSize = (int)((TitleBase + Padding) * scale);
                TitleFontSize2 = (int)((SubTitleBase - 2 + Padding) * scale);
                CellFontSize = (int)((BaseSize - 5 + Padding) * scale);
            }
            else
            {
                // ChartType 0 and ChartType 11 share this second set of base sizes, even though
                // only ChartType 0 gets the English title below.
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }

            // Page Declaration
            DegreeFormatter formatter = new DegreeFormatter();
            // The first page's table has 15 columns: city, two coordinate columns, then one column
            // per sign. Its width is 108 + 14 × 38 = 640 units times ColumnScale, while the grid
            // itself is sized to the scaled page.
            Grid firstTable = new Grid();
            firstTable.Width = pageWidth * WidthScale;
            firstTable.Height = pageHeight * HeightScale;
            ColumnDefinition column;
            column = new ColumnDefinition();
            // The first column is almost three times wider than the others because it holds the
            // city name.
            column.Width = new GridLength(108 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            firstTable.ColumnDefinitions.Add(column);

            // The second table repeats the first one's column layout exactly, so the two printed
            // pages line up column for column.
            Grid secondTable = new Grid();
            secondTable.Width = pageWidth * WidthScale;
            secondTable.Height = pageHeight * HeightScale;
            column = new ColumnDefinition();
            column.Width = new GridLength(108 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38 * ColumnScale);
            secondTable.ColumnDefinitions.Add(column);

            TextBlock cell;
            // Each counter holds the index of the last row added to its table. It starts at -1 and
            // is incremented after every RowDefinitions.Add, so it always equals
            // RowDefinitions.Count - 1.
            int firstRow = -1;
            int secondRow = -1;

            // First Block

            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewBox = new Viewbox();

            // Only left and top went through the margin conversion; right and bottom are applied
            // unchanged.
            pageGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale the framed table to fill the page cell, even if
            // that distorts the aspect ratio.
            viewBox.Stretch = System.Windows.Media.Stretch.Fill;

            string title = "";
            Border frame;
            int span = 15;
            // ChartType 0 gets the English title; any other ChartType gets the second title
            // string. That string is drawn with Fonts.TitleFont.
            if (ChartType == 0)
            {
                title = "Ascendent Ending Correction- Based on Place";
            }
            else
            {
                title = "LFkkukuqlkj yXu la'k®/ku lkj.kh";
            }

            DtType date = new DtType();
            SetClass referencePlace;

            // Receives twelve reference times, one per sign, through the out parameter of the
            // report call. Every city row is later compared against these.
            double[] referenceTimes = new double[12];
            int index;

            // Rows 0 and 1 are reserved for the title, which spans both rows and all 15 columns.
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow++;

            cell = new TextBlock();
            cell.FontSize = TitleFontSize;
            cell.FontFamily = Fonts.TitleFont;
            cell.FontWeight = FontWeights.Bold;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // firstRow is 1 at this point, so the title starts at row 0.
            Grid.SetRow(cell, firstRow - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 15);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = title;
            firstTable.Children.Add(cell);
            
            // The second table gets the same two title rows, so its header and data rows keep the
            // same indices as the first table's.
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow++;

            cell = new TextBlock();
            cell.FontSize = TitleFontSize;
            cell.FontFamily = Fonts.TitleFont;
            cell.FontWeight = FontWeights.Bold;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(cell, secondRow - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 15);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = title;
            secondTable.Children.Add(cell);

            // Overwritten by each city's report call through its out parameter.
            double[] cityTimes = new double[12];

            Panchang panchang = new Panchang();
            DtType calcDate = new DtType();

            // Astronomy is created only on first use and kept on the control, so later calls reuse
            // the same instance.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }

            // Every place, the reference and all 120 cities, uses 1 July of StartYear at 12:00:00.
            // Only the location varies between rows.
            date.Day = 1;
            date.Month = 7;
            date.Year = StartYear;
            // The fixed reference place. It uses zone 82:30E and TCor 0, the same zone and
            // correction later given to every city, so a row's differences come from latitude and
            // longitude alone.
            referencePlace = new SetClass();
            referencePlace.DOB.StrToDtType(date.DateToStr());
            referencePlace.TOB.StrToTmType("12:00:00");
            referencePlace.Latitude.StrToLatLongType("28:39N");
            referencePlace.Longitude.StrToLatLongType("77:13E");
            referencePlace.Zone.StrToLatLongType("82:30E");
            referencePlace.City = "Delhi";
            referencePlace.Country = "India";
            referencePlace.TCor = 0;
            // The place is handed over only through the shared ActiveSet. Neither SetAstroData nor
            // the report call receives it as an argument, so this assignment must come before both
            // calls.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = referencePlace;

            Astronomy.SetAstroData();

            calcDate.StrToDtType(referencePlace.DOB.DateToStr());
            // calcDate is refreshed from the place's own DOB before the call. referenceTimes then
            // holds the Delhi values used for every subtraction below.
            panchang.CallAscEnding1ReportForCity(calcDate, out referenceTimes);
            // Row 2 is the column-header row. It alone gets a fixed height of 18 × RowScale; the
            // title and city rows keep the default star height and share the remaining table
            // height equally.
            firstTable.RowDefinitions.Add(new RowDefinition());
            firstRow++;
            firstTable.RowDefinitions[firstRow].Height = new GridLength(18 * RowScale);
            secondTable.RowDefinitions.Add(new RowDefinition());
            secondRow++;
            secondTable.RowDefinitions[secondRow].Height = new GridLength(18 * RowScale);

            // Header
            Latitudes = new string[] {ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[6], ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[7],
            ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[8], SignNames[0], SignNames[1], SignNames[2], SignNames[3], SignNames[4], SignNames[5], SignNames[6], SignNames[7], SignNames[8], SignNames[9], 
            SignNames[10], SignNames[11]};

            // Writes 15 header labels into row 2 of both tables. Entries 6, 7 and 8 of the split
            // lBirthDetails resource head the city and coordinate columns, and SignNames 0–11 head
            // columns 3–14.
            for (index = 0; index < Latitudes.Length; index++)
            {
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.HeaderFont;
                cell.FontWeight = FontWeights.Bold;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(cell, firstRow);
                Grid.SetColumn(cell, index);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = Latitudes[index];
                firstTable.Children.Add(cell);

                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.HeaderFont;
                cell.FontWeight = FontWeights.Bold;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(cell, secondRow);
                Grid.SetColumn(cell, index);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = Latitudes[index];
                secondTable.Children.Add(cell);
            }

            // City rows are looked up one by one by SNo below. If a SNo is missing, Select returns
            // an empty array and rows[0] throws IndexOutOfRangeException.
            System.Data.DataTable cities = DBModule.GetDataTable("Select * from CityLatLongForPanchang order by SNo", "LeoMaster", true);
            DataRow[] rows;
            int difference;
            // Minute counts from DegreeFormatter.ToTotalMinutes for the reference time and the
            // city time of the current sign.
            int baseMinutes = 0;
            int cityMinutes = 0;
            int sign = 0;
            // Cities with SNo 1 to 60 fill the first table, in rows 3 to 62.
            for (index = 0; index < 60; index++)
            {
                // First Table
                rows = cities.Select("SNo=" + (index + 1));
                // Latitude, longitude and city name come from the database row. Date, time, zone
                // and TCor match the reference so that only location differs, and the country is
                // always set to "India".
                SetClass place = new SetClass();
                place.DOB.StrToDtType(date.DateToStr());
                place.TOB.StrToTmType("12:00:00");
                place.Latitude.StrToLatLongType(rows[0]["Latitude"].ToString());
                place.Longitude.StrToLatLongType(rows[0]["Longitude"].ToString());
                place.Zone.StrToLatLongType("82:30E");
                place.City = rows[0]["City"].ToString();
                place.Country = "India";
                place.TCor = 0;
                GlobalFunction.ActiveSet = null;
                // Same order as for the reference: publish the place, run SetAstroData, then call
                // the report. Skipping or reordering any step would pair cityTimes with the wrong
                // place.
                GlobalFunction.ActiveSet = place;
                Astronomy.SetAstroData();
                calcDate.StrToDtType(place.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(calcDate, out cityTimes);
                // Adds one row per city. After the 60th city, firstRow is 62.
                firstTable.RowDefinitions.Add(new RowDefinition());
                firstRow++;

                // First Column
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFont;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, firstRow);
                Grid.SetColumn(cell, 0);
                // The 3-unit left margin keeps the left-aligned city name off the column's left
                // edge.
                cell.Margin = new Thickness(3,0,0,0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = place.City;
                firstTable.Children.Add(cell);

                // Second Column
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFont;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, firstRow);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                // Shows the coordinate as LatLongToStr1 formats the parsed value, not the raw
                // database text.
                cell.Text = place.Latitude.LatLongToStr1();
                firstTable.Children.Add(cell);

                // Third Column
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFont;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, firstRow);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = place.Longitude.LatLongToStr1();
                firstTable.Children.Add(cell);

                // Fourth Column

                for (sign = 0; sign < 12; sign++)
                {
                    // For each sign, the city's minute count minus Delhi's minute count becomes
                    // the cell value.
                    formatter.ToTotalMinutes(referenceTimes[sign], out baseMinutes);
                    formatter.ToTotalMinutes(cityTimes[sign], out cityMinutes);
                    difference = cityMinutes - baseMinutes;
                    // Wraps the difference into the range -720 to +720 by adding or subtracting
                    // one 1440-minute day. For example, reference 1430 and city 10 give -1420,
                    // which becomes +20; reference 10 and city 1430 give 1420, which becomes -20.
                    if (difference < -720)
                    {
                        difference = difference + 1440; 
                    }
                    else if (difference > 720)
                    {
                        difference = difference - 1440;
                    }
                    
                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFont;
                    cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(cell, firstRow);
                    // Sign columns start at 3, after city, latitude and longitude, so sign 11
                    // lands in column 14.
                    Grid.SetColumn(cell, sign + 3);
                    // Sign values are right-aligned with a 3-unit right margin so the digits line
                    // up in each column.
                    cell.Margin = new Thickness(0, 0, 3, 0);
                    cell.HorizontalAlignment = HorizontalAlignment.Right;
                    cell.VerticalAlignment = VerticalAlignment.Center; 
                    // Printed as a signed whole number of minutes with no unit or padding.
                    cell.Text = Convert.ToString(difference);
                    firstTable.Children.Add(cell);
                }
            }

            // Cities with SNo 61 to 120 fill the second table with the same steps and the same
            // reference times. They also end up in rows 3 to 62, so secondRow finishes at 62.
            for (index = 60; index < 120; index++)
			{
                // Second Table
                rows = cities.Select("SNo=" + (index + 1));
                SetClass place = new SetClass();
                place.DOB.StrToDtType(date.DateToStr());
                place.TOB.StrToTmType("12:00:00");
                place.Latitude.StrToLatLongType(rows[0]["Latitude"].ToString());
                place.Longitude.StrToLatLongType(rows[0]["Longitude"].ToString());
                place.Zone.StrToLatLongType("82:30E");
                place.City = rows[0]["City"].ToString();
                place.Country = "India";
                place.TCor = 0;
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = place;
                Astronomy.SetAstroData();
                calcDate.StrToDtType(place.DOB.DateToStr());
                // Overwrites cityTimes, which the first loop also used, so only the current city's
                // values are ever compared.
                panchang.CallAscEnding1ReportForCity(calcDate, out cityTimes);
                secondTable.RowDefinitions.Add(new RowDefinition());
                secondRow++;

                // First Column
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFont;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, secondRow);
                Grid.SetColumn(cell, 0);
                cell.Margin = new Thickness(3, 0, 0, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = place.City;
                secondTable.Children.Add(cell);

                // Second Column
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFont;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, secondRow);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = place.Latitude.LatLongToStr1();
                secondTable.Children.Add(cell);

                // Third Column
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFont;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, secondRow);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = place.Longitude.LatLongToStr1();
                secondTable.Children.Add(cell);

                // Fourth Column

                for (sign = 0; sign < 12; sign++)
                {
                    // Same wrap into -720 to +720 as in the first table.
                    formatter.ToTotalMinutes(referenceTimes[sign], out baseMinutes);
                    formatter.ToTotalMinutes(cityTimes[sign], out cityMinutes);
                    difference = cityMinutes - baseMinutes;
                    if (difference < -720)
                    {
                        difference = difference + 1440;
                    }
                    else if (difference > 720)
                    {
                        difference = difference - 1440;
                    }    

                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFont;
                    cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(cell, secondRow);
                    Grid.SetColumn(cell, sign + 3);
                    cell.Margin = new Thickness(0, 0, 3, 0);
                    cell.HorizontalAlignment = HorizontalAlignment.Right;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Text = Convert.ToString(difference);
                    secondTable.Children.Add(cell);
                }
			}

            Border line;
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            // Rules at the tops of row 2 and row 3 bracket the header row above and below.
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 15);
            firstTable.Children.Add(line);

            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 3);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 15);
            firstTable.Children.Add(line);

            // Thin rules after every fifth city. With firstRow = 62, 62 / 5 = 12, so groups 1 to
            // 11 draw at the bottom of rows 7, 12, …, 57. No group rule is drawn after the last
            // city in row 62.
            for (int group = 1; group < firstRow / 5; group++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 0.5);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, group * 5 + 2);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 15);
                firstTable.Children.Add(line);
            }

            // A half-width rule on the right edge of each of the 15 columns, running from the
            // header row downward.
            for (int col = 0; col < 15; col++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0.5, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, col);
                Grid.SetRowSpan(line, firstRow);
                firstTable.Children.Add(line);
            }

            // Without the boxed frame, these three rules draw the outer right, left and bottom
            // edges themselves.
            if (!BoxedLayout)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 14);
                // Spans firstRow + 1 rows from row 2, reaching at least to the last city row.
                Grid.SetRowSpan(line, firstRow + 1);
                firstTable.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, firstRow + 1);
                firstTable.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                // firstRow is the last city row, so this rule forms the bottom edge of the table.
                Grid.SetRow(line, firstRow);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 15);
                firstTable.Children.Add(line);
            }

            // The second table receives the same header, group, column and outer rules, based on
            // secondRow.
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 15);
            secondTable.Children.Add(line);

            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(line, 3);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 15);
            secondTable.Children.Add(line);

            for (int group = 1; group < secondRow / 5; group++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 0.5);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, group * 5 + 2);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 15);
                secondTable.Children.Add(line);
            }

            for (int col = 0; col < 15; col++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0.5, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, col);
                Grid.SetRowSpan(line, secondRow);
                secondTable.Children.Add(line);
            }

            if (!BoxedLayout)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 14);
                Grid.SetRowSpan(line, secondRow + 1);
                secondTable.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(1, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 2);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, secondRow + 1);
                secondTable.Children.Add(line);

                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, secondRow);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 15);
                secondTable.Children.Add(line);
            }

            // Only the boxed layout gives the frame a visible border and rounded corners.
            // Otherwise the frame adds nothing visible and the outer rules above take its place.
            frame = new Border();
            if (BoxedLayout)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // span is reset to 13, so AddRangeRowRules receives 14. AddVerticalRulesAt receives
            // start value 1 and column positions 0, 2 and 4.
            span = 13;
            AddRangeRowRules(ref firstTable, 2, span + 1, firstRow);
            AddVerticalRulesAt(ref firstTable, 1, new int[] { 0, 2, 4 }, firstRow);
            // Nesting order is table, frame, Viewbox, page grid, Page. The Viewbox scales
            // everything inside it together.
            frame.Child = firstTable;

            viewBox.Child = frame;
            pageGrid.Children.Add(viewBox);
            Page.Children.Add(pageGrid);

            // Second Block
            if (PageLimitMode)
            {
                // In PageLimitMode, reaching MaxPages returns before the second table is placed
                // anywhere. In that case cities 61–120 are computed but not shown.
                if (MaxPages == PageNumber2)
                {
                    // Page is full so quit
                    return;
                }
                else
                {
                    // else increment, refill page
                    PageNumber2++;
                }
            }
            else
            {
                // Otherwise the current page is committed and both counters advance. The new page
                // is labelled with PageLabelPrefix and the bracketed sub-page number; for example,
                // prefix "P" with PageNumber2 going from 1 to 2 gives "P-[2]".
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // A fresh page is started and rescaled. The leftMargin and topMargin computed for the
            // first page are reused unchanged.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);

            pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            
            // A new page grid and Viewbox are needed because the first pair is now a child of the
            // first page.
            viewBox = new Viewbox();

            pageGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = HorizontalAlignment.Left;
            viewBox.Stretch = System.Windows.Media.Stretch.Fill;

            frame = new Border();
            if (BoxedLayout)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            span = 13;
            // firstRow and secondRow are both 62 here, since each table received 60 city rows
            // after the same three header rows.
            AddRangeRowRules(ref secondTable, 2, span + 1, firstRow);
            AddVerticalRulesAt(ref secondTable, 1, new int[] { 0, 2, 4 }, firstRow);
            frame.Child = secondTable;

            viewBox.Child = frame;
            pageGrid.Children.Add(viewBox);
            // The second page is left on Page; AddCurrentPage is not called for it in this method.
            Page.Children.Add(pageGrid);
        }

    }
}

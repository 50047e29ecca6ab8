/*
 * Builds one printed page that lists, for each year from 1900 to 2100, a correction in minutes
 * taken from ascendant times, laid out as four side-by-side year and value columns.
 * BuildAscendantReport first sizes fonts from the page scales. For each year it then builds pairs
 * of SetClass inputs, makes each one the active set, runs Astronomy.SetAstroData and
 * Panchang.CallAscEnding1ReportForCity, and stores the wrapped minute difference in a DataTable. A
 * year that CalculationHelpers.IsLeapYear accepts gets an extra February row before its March row,
 * and that year is starred later. The rows are then split across four sub-grids, framed, placed in
 * a Viewbox and appended to Page.Children.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using DallaRa;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Only left and top are turned into page coordinates, through ToPageX and ToPageY, for the
        /// host margin; right and bottom go into that margin as given. The table and the host are
        /// both sized as width times WidthScale and height times HeightScale, and every ColumnScale
        /// and RowScale read below comes from the ComputeScale call made at the start.
        /// </summary>
        private void BuildAscendantReport(double left, double right, double top, double bottom, double width, double height)
        {
            double leftEdge = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage runs before any element is built, and BaseOffset is cleared before
            // ComputeScale, so every scale value read later in this method comes from this call's
            // width and height.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            double leftMargin = ToPageX(leftEdge);
            double topMargin = ToPageY(top);
            // Fonts scale by the smaller of ColumnScale and RowScale so the text fits in both
            // directions; for example, ColumnScale 1.2 and RowScale 0.9 give a fontScale of 0.9.
            double fontScale = ColumnScale;
            if (ColumnScale > RowScale)
            {
                fontScale = RowScale;
            }

            // Chart types other than 0 and 11 use the alternate size bases. Each size is truncated
            // to int after scaling, so a base of 11 with Padding 0 and fontScale 0.9 gives 9.9,
            // which becomes 9.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int) ((BaseSize - 1 + Padding) * fontScale);
                TitleFontSize = (int) ((AltHeaderFontBase + Padding) * fontScale);
                TitleFontSize2 = (int) ((SecondaryBaseSize - 2 + Padding) * fontScale);
                CellFontSize = (int) ((BaseSize - 4 - 1 + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int) ((BaseSize + Padding) * fontScale);
                TitleFontSize = (int) ((HeaderFontBase + Padding) * fontScale);
                TitleFontSize2 = (int) ((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int) ((ValueBaseSize + Padding) * fontScale);
            }

            // The instance is used only for ToTotalMinutes; IsLeapYear is called statically on the
            // class.
            CalculationHelpers helpers = new CalculationHelpers();
            // The outer table has four equal columns of 160*ColumnScale. Rows 0 and 1 hold the
            // title, row 2 holds the starred note and row 3 holds the four data sub-grids.
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(160*ColumnScale);
            table.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(160*ColumnScale);
            table.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(160*ColumnScale);
            table.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(160*ColumnScale);
            table.ColumnDefinitions.Add(columnDef);
            TextBlock label;
            // rowIndex starts at -1 and is incremented each time a table row is added, so it
            // always points at the newest row. It finishes at 3, and the closing borders use it as
            // a row span and a row number.
            int rowIndex = -1;
            Grid host = new Grid();
            host.RowDefinitions.Add(new RowDefinition());
            host.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Host margin mixes the page-converted left and top values with the raw right and
            // bottom arguments.
            host.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            host.Width = width * WidthScale;
            host.Height = height * HeightScale;
            host.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales the framed table to the host's full size
            // without keeping the aspect ratio.
            viewbox.Stretch = Stretch.Fill;
            string text = "";
            Border line;
            int lastColumn = 15;

            // Only ChartType 0 gets the English heading. Every other type, including 11, gets the
            // other-language string, which is drawn with the same Fonts.TitleFont.
            if (ChartType == 0)
            {
                text = "Ascendant Correction - Based on Year";
            }
            else
            {
                text = "o\"kkZuqlkj yXu la'k¨/ku d¨\"Bd";
            }

            // The two 14*RowScale rows added here exist only to hold the title, which spans both
            // of them.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            table.RowDefinitions[rowIndex].Height = new GridLength(14 * RowScale);
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            table.RowDefinitions[rowIndex].Height = new GridLength(14 * RowScale);
            label = new TextBlock();
            label.FontSize = TitleFontSize;
            label.FontFamily = Fonts.TitleFont;
            label.FontWeight = FontWeights.Bold;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            // The title goes in rowIndex - 1 and spans two rows, which places it in rows 0 and 1.
            Grid.SetRow(label, rowIndex - 1);
            Grid.SetRowSpan(label, 2);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 15);
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;
            label.Text = text;
            table.Children.Add(label);

            // The note text follows the same language choice as the title: English only for
            // ChartType 0.
            if (ChartType == 0)
            {
                text = "Only for January and Feburary Month";
            }
            else
            {
                text = "dsoy tuojh v©j Qjojh ekg ds fy,";
            }

            // Row 2 holds the note, and its span of 4 covers all four table columns.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            table.RowDefinitions[rowIndex].Height = new GridLength(14 * RowScale);
            label = new TextBlock();
            label.FontWeight = FontWeights.Bold;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 4);
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Center;

            // The note starts with a small star in the symbol font, raised to the text top and two
            // points below the cell size. The same star is added later beside each year that has a
            // February row, which ties those rows to this note.
            Run run = new Run();
            run.Text = "* ";
            run.FontFamily = Fonts.SymbolFont;
            run.BaselineAlignment = BaselineAlignment.TextTop;
            run.FontSize = CellFontSize - 2;
            label.Inlines.Add(run);
            run = new Run();
            run.Text = text;
            run.FontFamily = Fonts.TitleFont;
            run.FontSize = SmallFontSize2;
            label.Inlines.Add(run);

            table.Children.Add(label);
            // This is the heading of the value column in every sub-grid; it becomes Latitudes[1]
            // below.
            if (ChartType == 0)
            {
                text = "Correction Minute";
            }
            else
            {
                text = "laLdkj feuV";
            }



            double[] baseTimes, compareTimes;
            DataTable results;
            int baseMinutes;
            int compareMinutes, difference;
            string marchDate, februaryDate, marchPrefix, februaryPrefix;
            int average, serial;
            DataRow row;
            int year, cellCount, perColumn, firstCount, secondCount, thirdCount, fourthCount;
            Grid firstGrid;
            int firstDef;
            Grid secondGrid;
            int secondDef;
            Grid thirdGrid;
            int thirdDef;
            Grid fourthGrid;
            int fourthDef, headerPass, dataIndex, firstRow, secondRow, thirdRow, fourthRow, col;
            Border frame;
            // Latitudes is reused here for the two headings drawn in each sub-grid. Index 0 is
            // segment 3 of the expanded PrnPanchEkadashiRpt resource string, and index 1 is the
            // correction heading chosen just above.
            Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3], text};
            // Each CallAscEnding1ReportForCity call replaces these arrays through its out
            // parameter, and only element 0 of each result is ever read.
            baseTimes = new double[12];
            compareTimes = new double[12];
            Panchang panchang = new Panchang();
            DtType date = default(DtType);
            SetClass compareSet = new SetClass();
            SetClass baseSet = new SetClass();
            // Astronomy is created only if it is missing and is kept on the instance for later
            // reports.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }

            results = new DataTable();
            // Each row holds one computed value: SrNo is a running serial, Year is the calendar
            // year and Avg is the wrapped difference in minutes.
            results.Columns.AddRange(new DataColumn[] { new DataColumn("SrNo", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("Avg", typeof(int)) });
            baseMinutes = 0;
            compareMinutes = 0;
            difference = 0;
            // The 2001 dates are the fixed reference. The prefixes get the loop year appended, so
            // year 1950 gives 01/03/1950 and 28/02/1950.
            marchDate = "01/03/2001";
            februaryDate = "28/02/2001";
            marchPrefix = "01/03/";
            februaryPrefix = "28/02/";
            average = 0;
            serial = 0;
            // The loop covers 201 years, 1900 through 2100 inclusive, and adds at least the March
            // row for each one.
            for (year = 1900; year <= 2100; year++)
            {
                // serial goes up at the top of every year and again after a February row, so SrNo
                // stays consecutive; a starred year uses n for February and n+1 for March.
                serial = serial + 1;
                // Year 1900 never gets a February row because of the year > 1900 guard; IsLeapYear
                // decides for every other year. The February row is added before the same year's
                // March row, and the star check in the layout depends on that order.
                if (year > 1900 && CalculationHelpers.IsLeapYear(year))
                {
                    // The reference chart is noon on 28/02/2001 at 23:00N 82:30E with TCor 0, and
                    // its zone string is the same as its longitude.
                    baseSet = new SetClass();
                    baseSet.DOB.StrToDtType(februaryDate);
                    baseSet.TOB.StrToTmType("12:00:00");
                    baseSet.Latitude.StrToLatLongType("23:00N");
                    baseSet.Longitude.StrToLatLongType("82:30E");
                    baseSet.Zone.StrToLatLongType("82:30E");
                    baseSet.City = "Ujjain";
                    baseSet.Country = "India";
                    baseSet.TCor = 0;
                    // ActiveSet is cleared and then reassigned, and both SetAstroData and the
                    // report call come after that, so they run with this set active. Moving either
                    // call above the assignment would let them run with the previous set.
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = baseSet;
                    Astronomy.SetAstroData();
                    // DOB is passed through DateToStr and back so that the shared date value
                    // carries this set's date into the report call.
                    date.StrToDtType(baseSet.DOB.DateToStr());
                    panchang.CallAscEnding1ReportForCity(date, out baseTimes);

                    text = februaryPrefix + year;
                    // The comparison set matches the reference in time, coordinates, zone and
                    // TCor; only the year in its date differs.
                    compareSet = new SetClass();
                    compareSet.DOB.StrToDtType(text);
                    compareSet.TOB.StrToTmType("12:00:00");
                    compareSet.Latitude.StrToLatLongType("23:00N");
                    compareSet.Longitude.StrToLatLongType("82:30E");
                    compareSet.Zone.StrToLatLongType("82:30E");
                    compareSet.City = "Delhi";
                    compareSet.Country = "India";
                    compareSet.TCor = 0;

                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = compareSet;
                    Astronomy.SetAstroData();
                    date.StrToDtType(compareSet.DOB.DateToStr());
                    panchang.CallAscEnding1ReportForCity(date, out compareTimes);
                    // average is reset for every row and receives a single difference, so Avg
                    // holds that difference and not a mean.
                    average = 0;
                    helpers.ToTotalMinutes(baseTimes[0], out baseMinutes);
                    helpers.ToTotalMinutes(compareTimes[0], out compareMinutes);
                    difference = compareMinutes - baseMinutes;
                    // The values are treated as minutes in a day, and the difference is folded
                    // into the range -720 to 720. For example, a reference of 1430 (23:50) and a
                    // comparison of 10 (00:10) give -1420, which becomes 20.
                    if (difference < (-12 * 60))
                    {
                        difference = difference + 24 * 60;
                    }
                    else if (difference > 12 * 60)
                    {
                        difference = difference - 24 * 60;
                    }

                    average = average + difference;
                    row = results.NewRow();
                    row["SrNo"] = serial;
                    row["Year"] = year;
                    row["Avg"] = average;
                    results.Rows.Add(row);
                    serial = serial + 1;
                }

                // The March comparison runs for every year, including starred years, with the same
                // fixed reference location, time and TCor.
                baseSet = new SetClass();
                baseSet.DOB.StrToDtType(marchDate);
                baseSet.TOB.StrToTmType("12:00:00");
                baseSet.Latitude.StrToLatLongType("23:00N");
                baseSet.Longitude.StrToLatLongType("82:30E");
                baseSet.Zone.StrToLatLongType("82:30E");
                baseSet.City = "Ujjain";
                baseSet.Country = "India";
                baseSet.TCor = 0;
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = baseSet;
                Astronomy.SetAstroData();
                date.StrToDtType(baseSet.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(date, out baseTimes);

                text = marchPrefix + year;
                compareSet = new SetClass();
                compareSet.DOB.StrToDtType(text);
                compareSet.TOB.StrToTmType("12:00:00");
                compareSet.Latitude.StrToLatLongType("23:00N");
                compareSet.Longitude.StrToLatLongType("82:30E");
                compareSet.Zone.StrToLatLongType("82:30E");
                compareSet.City = "Delhi";
                compareSet.Country = "India";
                compareSet.TCor = 0;

                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = compareSet;
                Astronomy.SetAstroData();
                date.StrToDtType(compareSet.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(date, out compareTimes);
                average = 0;
                // The same steps as the February block: minutes from element 0 of each result,
                // then a difference folded into plus or minus 720.
                helpers.ToTotalMinutes(baseTimes[0], out baseMinutes);
                helpers.ToTotalMinutes(compareTimes[0], out compareMinutes);
                difference = compareMinutes - baseMinutes;
                if (difference < (-12 * 60))
                {
                    difference = difference + 24 * 60;
                }
                else if (difference > 12 * 60)
                {
                    difference = difference - 24 * 60;
                }

                average = average + difference;
                row = results.NewRow();
                row["SrNo"] = serial;
                row["Year"] = year;
                row["Avg"] = average;
                results.Rows.Add(row);
            }

            // Four extra cells are added for the header row of each sub-grid. For example, 250
            // result rows give cellCount 254 and perColumn 63.
            cellCount = results.Rows.Count + 4;
            perColumn = Convert.ToInt32(Math.Floor(cellCount / 4.0d));
            firstCount = 0;
            secondCount = 0;
            thirdCount = 0;
            fourthCount = 0;
            // When cellCount divides evenly by 4, every sub-grid gets perColumn rows, and each
            // count includes its header row.
            if (cellCount == perColumn * 4)
            {
                fourthCount = perColumn;
                thirdCount = fourthCount;
                secondCount = thirdCount;
                firstCount = secondCount;
            }
            else
            {
                fourthCount = perColumn;
                thirdCount = fourthCount;
                secondCount = thirdCount;
                firstCount = secondCount;
                // The remainder r is between 0 and 3 and goes to the first r grids. With cellCount
                // 254, r is 2, so the first and second grids get 64 rows and the third and fourth
                // get 63. The fourth test can never pass, because r is never more than 3.
                if (cellCount - perColumn * 4 > 0)
                {
                    firstCount = firstCount + 1;
                }

                if (cellCount - (perColumn * 4 + 1) > 0)
                {
                    secondCount = secondCount + 1;
                }

                if (cellCount - (perColumn * 4 + 2) > 0)
                {
                    thirdCount = thirdCount + 1;
                }

                if (cellCount - (perColumn * 4 + 3) > 0)
                {
                    fourthCount = fourthCount + 1;
                }
            }

            // Row 3 of the outer table holds all four sub-grids and takes the table's remaining
            // height.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            // Each sub-grid has a year column and a value column of 80*ColumnScale. It gets one
            // row per count, and row 0 is its header, so it shows count - 1 data rows.
            firstGrid = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            firstGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            firstGrid.ColumnDefinitions.Add(columnDef);
            for (firstDef = 0; firstDef < firstCount; firstDef++)
            {
                firstGrid.RowDefinitions.Add(new RowDefinition());
            }

            secondGrid = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            secondGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            secondGrid.ColumnDefinitions.Add(columnDef);
            for (secondDef = 0; secondDef < secondCount; secondDef++)
            {
                secondGrid.RowDefinitions.Add(new RowDefinition());
            }

            thirdGrid = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            thirdGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            thirdGrid.ColumnDefinitions.Add(columnDef);
            for (thirdDef = 0; thirdDef < thirdCount; thirdDef++)
            {
                thirdGrid.RowDefinitions.Add(new RowDefinition());
            }

            fourthGrid = new Grid();
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            fourthGrid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition();
            columnDef.Width = new GridLength(80*ColumnScale);
            fourthGrid.ColumnDefinitions.Add(columnDef);
            for (fourthDef = 0; fourthDef < fourthCount; fourthDef++)
            {
                fourthGrid.RowDefinitions.Add(new RowDefinition());
            }

            // The sub-grids sit side by side in row 3, one in each of the four table columns.
            Grid.SetRow(firstGrid, rowIndex);
            Grid.SetColumn(firstGrid, 0);
            Grid.SetRow(secondGrid, rowIndex);
            Grid.SetColumn(secondGrid, 1);
            Grid.SetRow(thirdGrid, rowIndex);
            Grid.SetColumn(thirdGrid, 2);
            Grid.SetRow(fourthGrid, rowIndex);
            Grid.SetColumn(fourthGrid, 3);
            // The body fills row 0 of all four sub-grids, and because it runs twice, identical
            // headings and underlines are placed twice in the same cells. RowDefinitions[0] exists
            // only when each count is at least 1.
            for (headerPass = 0; headerPass < 2; headerPass++)
            {
                // Header rows are fixed at 18*RowScale; data rows keep their default star height
                // and share the rest of the sub-grid equally.
                firstGrid.RowDefinitions[0].Height = new GridLength(18*RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[0];
                firstGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[1];
                firstGrid.Children.Add(label);
                // This border draws only a bottom edge, 1 unit thick, under both header cells of
                // the sub-grid.
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, 0);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 2);
                firstGrid.Children.Add(line);
                secondGrid.RowDefinitions[0].Height = new GridLength(18*RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[0];
                secondGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[1];
                secondGrid.Children.Add(label);
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, 0);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 2);
                secondGrid.Children.Add(line);
                thirdGrid.RowDefinitions[0].Height = new GridLength(18*RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[0];
                thirdGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[1];
                thirdGrid.Children.Add(label);
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, 0);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 2);
                thirdGrid.Children.Add(line);
                fourthGrid.RowDefinitions[0].Height = new GridLength(18*RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[0];
                fourthGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = Latitudes[1];
                fourthGrid.Children.Add(label);
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, 0);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 2);
                fourthGrid.Children.Add(line);
            }

            // dataIndex is shared by all four grids, so results flow down the first grid and
            // continue at the top of the next.
            dataIndex = 0;
            // Rows 1 to count - 1 take data. Summed over the four grids, that uses cellCount - 4
            // rows, which is exactly results.Rows.Count.
            for (firstRow = 1; firstRow < firstCount; firstRow++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, firstRow);
                Grid.SetColumn(label, 0);
                // The fixed left margin of 22 leaves space for the star that some year cells add
                // after the number.
                label.Margin = new Thickness(22, 0, 0, 0);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.ValueFont;

                run.Text = results.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                // A year followed by a row of the same year is the February row of a starred year,
                // so it gets the raised star that refers back to the note. The March row after it
                // shows the plain year.
                if (Convert.ToInt32(results.Rows[dataIndex]["Year"]) == Convert.ToInt32(results.Rows[dataIndex + 1]["Year"]))
                {
                    run = new Run();
                    run.BaselineAlignment = BaselineAlignment.TextTop;
                    run.FontSize = CellFontSize - 2;
                    run.FontFamily = Fonts.SymbolFont;
                    run.Text = "*";
                    label.Inlines.Add(run);
                }

                firstGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.ValueFont;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, firstRow);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                // Avg is shown as stored: a whole number of minutes from -720 to 720.
                label.Text = results.Rows[dataIndex]["Avg"].ToString();
                firstGrid.Children.Add(label);
                dataIndex = dataIndex + 1;
            }

            // This half-unit line sits on the right edge of column 0 and runs down every row,
            // separating years from values.
            line = new Border();
            line.BorderThickness = new Thickness(0.5d, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Right;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetRowSpan(line, firstCount + 1);
            firstGrid.Children.Add(line);
            // Adding each sub-grid only after its rows are filled keeps the order of children the
            // same as the order of the data.
            table.Children.Add(firstGrid);
            // The second grid continues from where dataIndex stopped in the first grid.
            for (secondRow = 1; secondRow < secondCount; secondRow++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, secondRow);
                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(22, 0, 0, 0);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.ValueFont;

                run.Text = results.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                if (Convert.ToInt32(results.Rows[dataIndex]["Year"]) == Convert.ToInt32(results.Rows[dataIndex + 1]["Year"]))
                {
                    run = new Run();
                    run.BaselineAlignment = BaselineAlignment.TextTop;
                    run.FontSize = CellFontSize - 2;
                    run.FontFamily = Fonts.SymbolFont;
                    run.Text = "*";
                    label.Inlines.Add(run);
                }

                secondGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.ValueFont;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, secondRow);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = results.Rows[dataIndex]["Avg"].ToString();
                secondGrid.Children.Add(label);
                dataIndex = dataIndex + 1;
            }

            line = new Border();
            line.BorderThickness = new Thickness(0.5d, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Right;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetRowSpan(line, secondCount + 1);
            secondGrid.Children.Add(line);
            table.Children.Add(secondGrid);
            // The third grid continues the same shared dataIndex.
            for (thirdRow = 1; thirdRow < thirdCount; thirdRow++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, thirdRow);
                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(22, 0, 0, 0);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.ValueFont;

                run.Text = results.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                if (Convert.ToInt32(results.Rows[dataIndex]["Year"]) == Convert.ToInt32(results.Rows[dataIndex + 1]["Year"]))
                {
                    run = new Run();
                    run.BaselineAlignment = BaselineAlignment.TextTop;
                    run.FontSize = CellFontSize - 2;
                    run.FontFamily = Fonts.SymbolFont;
                    run.Text = "*";
                    label.Inlines.Add(run);
                }

                thirdGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.ValueFont;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, thirdRow);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = results.Rows[dataIndex]["Avg"].ToString();
                thirdGrid.Children.Add(label);
                dataIndex = dataIndex + 1;
            }

            line = new Border();
            line.BorderThickness = new Thickness(0.5d, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Right;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetRowSpan(line, thirdCount + 1);
            thirdGrid.Children.Add(line);
            table.Children.Add(thirdGrid);
            // The fourth grid holds the last result rows, and its final row is the final row in
            // the table.
            for (fourthRow = 1; fourthRow < fourthCount; fourthRow++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, fourthRow);
                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(22, 0, 0, 0);
                label.HorizontalAlignment = HorizontalAlignment.Left;
                label.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.ValueFont;

                run.Text = results.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                // The final row has no successor, so the same-year check is skipped there to keep
                // dataIndex + 1 inside the row range.
                if (fourthRow < fourthCount - 1)
                {
                    if (Convert.ToInt32(results.Rows[dataIndex]["Year"]) == Convert.ToInt32(results.Rows[dataIndex + 1]["Year"]))
                    {
                        run = new Run();
                        run.BaselineAlignment = BaselineAlignment.TextTop;
                        run.FontSize = CellFontSize - 2;
                        run.FontFamily = Fonts.SymbolFont;
                        run.Text = "*";
                        label.Inlines.Add(run);
                    }
                }

                fourthGrid.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.ValueFont;
                label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                Grid.SetRow(label, fourthRow);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = HorizontalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Text = results.Rows[dataIndex]["Avg"].ToString();
                fourthGrid.Children.Add(label);
                dataIndex = dataIndex + 1;
            }

            line = new Border();
            line.BorderThickness = new Thickness(0.5d, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Right;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, 0);
            Grid.SetColumn(line, 0);
            Grid.SetRowSpan(line, fourthCount + 1);
            fourthGrid.Children.Add(line);
            table.Children.Add(fourthGrid);
            // This line sits under the note in row 2 and marks the top of the data area.
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(BorderRadius);
            line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 15);
            table.Children.Add(line);
            // Each of the four table columns gets a half-unit right-edge line starting at row 3
            // and spanning rowIndex rows.
            for (col = 0; col < 4; col++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0.5d, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 3);
                Grid.SetColumn(line, col);
                Grid.SetRowSpan(line, rowIndex);
                table.Children.Add(line);
            }

            // Without the outer frame, the left edge, the right edge and the bottom of the data
            // area are drawn as separate borders.
            if (UseOuterBorder == false)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1d, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 3);
                Grid.SetColumn(line, 3);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);
                line = new Border();
                line.BorderThickness = new Thickness(1d, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 3);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, rowIndex + 1);
                table.Children.Add(line);
                line = new Border();
                line.BorderThickness = new Thickness(0, 0, 0, 1);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, rowIndex);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 4);
                table.Children.Add(line);
            }

            // The frame gets a 1-unit rounded border only when UseOuterBorder is set; otherwise it
            // has no border and only holds the table.
            frame = new Border();
            if (UseOuterBorder)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);

                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // The column bound passed below is lastColumn + 1, which is 14.
            lastColumn = 13;
            // AddRangeRowRules takes the table by ref, starting at row 2 and running to the final
            // rowIndex.
            AddRangeRowRules(ref table, 2, lastColumn + 1, rowIndex);
            {
                // Vertical rules are requested at row 1 in columns 0, 2 and 4, down to rowIndex.
                int ruleRow = 1;
                int[] ruleColumns = new int[] { 0, 2, 4 };
                AddVerticalRulesAt(ref table, ruleRow, ruleColumns, rowIndex);
            }

            // The nesting is table, then frame, then Viewbox, then host, so the Viewbox scales the
            // frame and the table together.
            frame.Child = table;
            viewbox.Child = frame;
            host.Children.Add(viewbox);
            // The host is appended to Page.Children, so it joins whatever StartPage left on the
            // page and does not replace it.
            Page.Children.Add(host);
        }
    }
}

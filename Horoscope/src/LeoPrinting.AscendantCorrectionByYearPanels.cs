/*
 * Builds a printed page listing, for each year from 1900 to 2100, a minute value that compares a
 * computed time for that year with the same date in 2001. The values are laid out in four
 * side-by-side two-column panels under a title and a footnote. For every comparison the code puts
 * a date, noon time and fixed coordinates into the global active set, calls SetAstroData, takes
 * element 0 from CallAscEnding1ReportForCity, and stores the wrapped minute difference in a
 * DataTable. Leap years get an extra 28 February row ahead of their 1 March row, and that row is
 * starred in the listing. The finished grid is framed, placed in a Viewbox inside a
 * margin-positioned host grid, and appended to Page.
 */
namespace Horoscope
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Renders the year-based correction table onto a new page. left and top pass through
        /// ScaleHorizontal and ScaleVertical for the host margin, while right and bottom are used
        /// as given. width and height feed SetupScale and, multiplied by WidthScale and
        /// HeightScale, size both the table and its host. Every row is recalculated on each call:
        /// two astronomy computations per year plus two more per leap-year February row. As side
        /// effects, the method overwrites the shared Latitudes field and the global active set.
        /// </summary>
        private void BuildAscendantReport2(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // StartPage and the BaseOffset reset come before any layout, and SetupScale runs ahead
            // of every scaled value read below.
            StartPage();
            BaseOffset = 0;


            SetupScale(width, height);

            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);

            // The smaller of ColumnScale and RowScale drives all font sizes, so text follows the
            // tighter axis; e.g. ColumnScale 1.2 and RowScale 0.9 give scale 0.9.
            double scale = ColumnScale;
            if (ColumnScale > RowScale)
            {
                scale = RowScale;
            }

            // Only the cell font differs between the branches: chart types 0 and 11 use BaseSize +
            // 1, all others BaseSize - 2. Convert.ToInt32 rounds half to even, so with BaseSize
            // 10, Padding 0 and scale 1.5 the cell font is 12 here but 16 (from 16.5) in the other
            // branch.
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = Convert.ToInt32((((BaseSize + 1) + Padding)) * scale);
                TitleFontSize = Convert.ToInt32((((TitleBaseSize + 0) + Padding)) * scale);
                TitleFontSize2 = Convert.ToInt32((((SubtitleBaseSize + 0) + Padding)) * scale);
                CellFontSize = Convert.ToInt32((((BaseSize - 2) + Padding)) * scale);
            }
            else
            {
                SmallFontSize2 = Convert.ToInt32((((BaseSize + 1) + Padding)) * scale);
                TitleFontSize = Convert.ToInt32((((TitleBaseSize + 0) + Padding)) * scale);
                TitleFontSize2 = Convert.ToInt32((((SubtitleBaseSize + 0) + Padding)) * scale);
                CellFontSize = Convert.ToInt32((((BaseSize + 1) + Padding)) * scale);
            }
            CalculationHelpers helpers = new CalculationHelpers();

            // The outer table has four equal columns of 160 * ColumnScale. Its rows end up as two
            // title rows, one footnote row and one row holding the four data panels, so rowIndex
            // finishes at 3.
            Grid table = new Grid();
            // The table takes the requested width and height times WidthScale and HeightScale; the
            // host below is given the same size.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            var firstColumn = new ColumnDefinition();
            firstColumn.Width = new GridLength(160.0 * ColumnScale);
            var secondColumn = new ColumnDefinition();
            secondColumn.Width = new GridLength(160.0 * ColumnScale);
            var thirdColumn = new ColumnDefinition();
            thirdColumn.Width = new GridLength(160.0 * ColumnScale);
            var fourthColumn = new ColumnDefinition();
            fourthColumn.Width = new GridLength(160.0 * ColumnScale);

            table.ColumnDefinitions.Add(firstColumn);
            table.ColumnDefinitions.Add(secondColumn);
            table.ColumnDefinitions.Add(thirdColumn);
            table.ColumnDefinitions.Add(fourthColumn);
            TextBlock label = null;
            // rowIndex starts at -1 so that each RowDefinitions.Add followed by rowIndex++ leaves
            // it pointing at the row just added.
            int rowIndex = (-1);



            // host is a single-cell grid positioned by the margins. The Viewbox in its cell uses
            // Stretch.Fill, so the framed table is stretched to the host size without keeping its
            // aspect ratio.
            Grid host = new Grid();
            host.RowDefinitions.Add(new RowDefinition());
            host.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();


            // Only the left and top margins are scaled; right and bottom go in unscaled.
            host.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            host.Width = width * WidthScale;
            host.Height = height * HeightScale;

            host.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;


            string text = "";

            int ruleRow = 15;

            Border border = null;

            // ChartType 0 selects the English strings; any other value selects the alternate-font
            // strings, here and for the footnote and the minutes header.
            if ((ChartType == 0))
            {
                text = "Ascendant Correction - Based on Year";
            }
            else
            {
                text = "o\"kkZuqlkj yXu la'k¨/ku d¨\"Bd";
            }


            // Two rows of 14 * RowScale are added, and the title below is placed in the first of
            // them, spanning both.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[rowIndex].Height = new GridLength(14.0 * RowScale);
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[rowIndex].Height = new GridLength(14.0 * RowScale);


            label = new TextBlock();



            label.FontSize = TitleFontSize; label.FontFamily = Fonts.TitleFont; label.FontWeight = FontWeights.Bold;
            label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // rowIndex is 1 at this point, so rowIndex - 1 puts the title in row 0 with a span of
            // 2.
            Grid.SetRow(label, rowIndex - 1); Grid.SetRowSpan(label, 2);
            Grid.SetColumn(label, 0); Grid.SetColumnSpan(label, 15);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            label.Text = text;

            table.Children.Add(label);


            if ((ChartType == 0))
            {
                text = "Only for January and Feburary Month";
            }
            else
            {
                text = "dsoy tuojh v©j Qjojh ekg ds fy,";
            }
            // Row 2 holds the footnote. Its leading "* " matches the star appended later to years
            // that have a February row.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            table.RowDefinitions[rowIndex].Height = new GridLength(14.0 * RowScale);
            label = new TextBlock();
            label.FontWeight = FontWeights.Bold;
            label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(label, rowIndex);
            Grid.SetColumn(label, 0);
            Grid.SetColumnSpan(label, 4);
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            label.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            // The footnote is built from two runs. The marker uses the symbol font, two points
            // below the cell size and raised to the text top, while the message uses the title
            // font at SmallFontSize2.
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

            if ((ChartType == 0))
            {
                text = "Corr.Min.";
            }
            else
            {
                text = "laLdkj feuV";
            }
                       
            
            
            
            // The year header is element 3 of the split PrnPanchEkadashiRpt resource text, and the
            // second header is the minutes caption chosen above. The array is stored in the shared
            // Latitudes field, which the panel header labels read further down. Other code reading
            // Latitudes sees these two strings after this method runs.
            String[] PrnPanchEkadashiColumnHeaders = { ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3], text };
            Latitudes = PrnPanchEkadashiColumnHeaders;

            // The 12-element arrays are only initial values. Each report call replaces them
            // through its out parameter, and only element 0 of the result is used.
            double[] startTimes = new double[12]; double[] endTimes = new double[12];

            DallaRa.Panchang panchang = new DallaRa.Panchang(); DallaRa.DtType date = new DallaRa.DtType(); DallaRa.SetClass endSet, startSet;

            // Astronomy is created on first need and then reused for every computation in the
            // loop.
            if ((Astronomy is null))
            {
                Astronomy = new DallaRa.Astronomy();
            }

            // Each row stores a serial number, the year, and the wrapped minute difference under
            // Avg. Rows are appended in year order, with a leap year's February row directly
            // before its March row.
            DataTable corrections = new DataTable();
            corrections.Columns.AddRange(new DataColumn[] { new DataColumn("SrNo", typeof(int)), new DataColumn("Year", typeof(int)), new DataColumn("Avg", typeof(int))});
            // The reference dates are fixed in 2001, and the prefixes are completed with the loop
            // year; e.g. "01/03/" + 1972 gives "01/03/1972". Each pair of computations therefore
            // differs only in the year.
            int startMinutes = 0; int endMinutes = 0; int difference = 0; string marchBaseDate = "01/03/2001"; string februaryBaseDate = "28/02/2001"; string marchPrefix = "01/03/"; string februaryPrefix = "28/02/"; int total = 0;


            // serial counts table rows rather than years: it rises once per year and again after a
            // February row, so a leap year uses two serial numbers.
            int serial = 0;
            // The range is inclusive at both ends, 201 years in all. Every year adds a March row,
            // so the table has at least 201 rows.
            for (int year = 1900; year <= 2100; year++)
            {
                serial++;
                // The year > 1900 test keeps 1900 out of the February case, whatever IsLeapYear
                // returns for it.
                if ((year > 1900) && (CalculationHelpers.IsLeapYear(year)))
                {
                    // Reference set for the February comparison: 28/02/2001 at 12:00, fixed
                    // latitude, longitude and zone, and zero time correction.
                    startSet = new DallaRa.SetClass();
                    startSet.DOB.StrToDtType(februaryBaseDate);
                    startSet.TOB.StrToTmType("12:00:00");
                    startSet.Latitude.StrToLatLongType("23:00N");
                    startSet.Longitude.StrToLatLongType("82:30E");
                    startSet.Zone.StrToLatLongType("82:30E");
                    startSet.City = "Ujjain"; startSet.Country = "India";
                    startSet.TCor = 0.0;

                    // The global ActiveSet is cleared and replaced with this set before
                    // SetAstroData and the report call run. After the loop it is left holding the
                    // last target set, dated 01/03/2100.
                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = startSet;

                    Astronomy.SetAstroData();

                    // date is one shared DtType. It is refilled from the set's own date string, so
                    // the report call receives the same date stored in the active set.
                    date.StrToDtType(startSet.DOB.DateToStr());
                    panchang.CallAscEnding1ReportForCity(date, out startTimes);

                    text = februaryPrefix + year;
                    // The target set repeats the reference settings except for the date
                    // 28/02/year.
                    endSet = new DallaRa.SetClass();
                    endSet.DOB.StrToDtType(text);
                    endSet.TOB.StrToTmType("12:00:00");
                    endSet.Latitude.StrToLatLongType("23:00N");
                    endSet.Longitude.StrToLatLongType("82:30E");
                    endSet.Zone.StrToLatLongType("82:30E");
                    endSet.City = "Delhi";
                    endSet.Country = "India";
                    endSet.TCor = 0.0;

                    DallaRa.GlobalFunction.ActiveSet = null;
                    DallaRa.GlobalFunction.ActiveSet = endSet;


                    Astronomy.SetAstroData();

                    date.StrToDtType(endSet.DOB.DateToStr());
                    panchang.CallAscEnding1ReportForCity(date, out endTimes);

                    // total is reset for each row and then receives a single difference, so Avg
                    // holds exactly that one wrapped value.
                    total = 0;

                    // Element 0 of both results is converted to whole minutes before subtracting,
                    // so the difference is in minutes until the wrap below brings it into range.
                    helpers.ToTotalMinutes(startTimes[0], out startMinutes);
                    helpers.ToTotalMinutes(endTimes[0], out endMinutes);



                    // The difference is wrapped into the range -720 to 720 minutes, so a time that
                    // crosses midnight reads as a small shift. For example, start 1435 and end 5
                    // give -1430, which becomes 10; start 10 and end 1430 give 1420, which becomes
                    // -20.
                    difference = endMinutes - startMinutes;

                    if ((difference < -720))
                    {
                        difference = difference + 1440;
                    }
                    else if ((difference > 720))
                    {
                        difference = difference - 1440;
                    }

                    total = total + difference;
                    // The February row is added before the March row of the same year, which the
                    // star test in the panels depends on.
                    DataRow februaryRow = corrections.NewRow();
                    februaryRow["SrNo"] = serial;
                    februaryRow["Year"] = year;
                    februaryRow["Avg"] = total;
                    corrections.Rows.Add(februaryRow);

                    // This extra increment gives the March row of the same year the next serial
                    // number.
                    serial++;
                }

                // The March comparison runs for every year, leap or not, with 01/03/2001 at noon
                // as the reference.
                startSet = new DallaRa.SetClass();
                startSet.DOB.StrToDtType(marchBaseDate);
                startSet.TOB.StrToTmType("12:00:00");
                startSet.Latitude.StrToLatLongType("23:00N");
                startSet.Longitude.StrToLatLongType("82:30E");
                startSet.Zone.StrToLatLongType("82:30E");
                startSet.City = "Ujjain"; startSet.Country = "India";
                startSet.TCor = 0.0;

                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = startSet;


                Astronomy.SetAstroData();

                date.StrToDtType(startSet.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(date, out startTimes);
                // text now holds the target date, e.g. "01/03/1900" on the first pass.
                text = marchPrefix + year;
                endSet = new DallaRa.SetClass();
                endSet.DOB.StrToDtType(text);
                endSet.TOB.StrToTmType("12:00:00");
                endSet.Latitude.StrToLatLongType("23:00N");
                endSet.Longitude.StrToLatLongType("82:30E");
                endSet.Zone.StrToLatLongType("82:30E");
                endSet.City = "Delhi";
                endSet.Country = "India";
                endSet.TCor = 0.0;

                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = endSet;


                Astronomy.SetAstroData();

                date.StrToDtType(endSet.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(date, out endTimes);

                total = 0;

                // Same conversion and wrap as in the February branch, applied to element 0 of each
                // result.
                helpers.ToTotalMinutes(startTimes[0], out startMinutes);
                helpers.ToTotalMinutes(endTimes[0], out endMinutes);


                difference = endMinutes - startMinutes;

                if ((difference < -720))
                {
                    difference = difference + 1440;
                }
                else if ((difference > 720))
                {
                    difference = difference - 1440;
                }

                // Avg receives the wrapped value unchanged, because total was reset to 0 just
                // above.
                total = total + difference;

                // The March row is always the last row for its year. A row whose next row has the
                // same year is therefore a February row.
                DataRow marchRow = corrections.NewRow();
                marchRow["SrNo"] = serial;
                marchRow["Year"] = year;
                marchRow["Avg"] = total;
                corrections.Rows.Add(marchRow);
            }
            // Column length of the panels
            int itemCount = corrections.Rows.Count + 4;
            // itemCount adds 4 because each panel spends its row 0 on headers and fills data rows
            // 1 to panelRows - 1. The four panel sizes sum to itemCount, so the data rows sum
            // exactly to corrections.Rows.Count. perPanel is itemCount divided by 4, rounded down.
            int perPanel = Convert.ToInt32(Math.Floor((double)(itemCount / (double)(4))));
            int firstPanelRows = 0;
            int secondPanelRows = 0;
            int thirdPanelRows = 0;
            int fourthPanelRows = 0;

            // An exact multiple of 4 gives every panel perPanel rows; e.g. 252 items give 63 rows
            // each.
            if ((itemCount == (perPanel * 4)))
            {
                int equalRows = perPanel; fourthPanelRows = equalRows; thirdPanelRows = equalRows; secondPanelRows = equalRows; firstPanelRows = equalRows;
            }
            else
            {
                // A remainder of 1 to 3 goes to the leading panels, one row each. For example,
                // itemCount 254 gives perPanel 63 and remainder 2, so the panels get 64, 64, 63
                // and 63 rows.
                int baseRows = perPanel; fourthPanelRows = baseRows; thirdPanelRows = baseRows; secondPanelRows = baseRows; firstPanelRows = baseRows;
                if ((itemCount - (perPanel * 4)) > 0)
                {
                    firstPanelRows = firstPanelRows + 1;
                }
                if ((itemCount - ((perPanel * 4) + 1)) > 0)
                {
                    secondPanelRows = secondPanelRows + 1;
                }
                if ((itemCount - ((perPanel * 4) + 2)) > 0)
                {
                    thirdPanelRows = thirdPanelRows + 1;
                }
                if ((itemCount - ((perPanel * 4) + 3)) > 0)
                {
                    fourthPanelRows = fourthPanelRows + 1;
                }
            }
            // This fourth table row holds all four panels side by side; rowIndex becomes 3.
            table.RowDefinitions.Add(new RowDefinition());
            rowIndex++;

            // Each panel is a two-column grid of 80 * ColumnScale per column, filling the 160 *
            // ColumnScale table column it sits in. It has one RowDefinition per header or data
            // row.
            Grid firstPanel = new Grid();
            var firstPanelYear = new ColumnDefinition();
            firstPanelYear.Width = new GridLength(80.0 * ColumnScale);
            var firstPanelValue = new ColumnDefinition();
            firstPanelValue.Width = new GridLength(80.0 * ColumnScale);
            firstPanel.ColumnDefinitions.Add(firstPanelYear);
            firstPanel.ColumnDefinitions.Add(firstPanelValue);
            for (int i = 0; i < firstPanelRows; i++)
            {
                firstPanel.RowDefinitions.Add(new RowDefinition());
            }
            Grid secondPanel = new Grid();
            var secondPanelYear = new ColumnDefinition();
            secondPanelYear.Width = new GridLength(80.0 * ColumnScale);
            var secondPanelValue = new ColumnDefinition();
            secondPanelValue.Width = new GridLength(80.0 * ColumnScale);
            secondPanel.ColumnDefinitions.Add(secondPanelYear);
            secondPanel.ColumnDefinitions.Add(secondPanelValue);
            for (int i = 0; i < secondPanelRows; i++)
            {
                secondPanel.RowDefinitions.Add(new RowDefinition());
            }
            Grid thirdPanel = new Grid();
            var thirdPanelYear = new ColumnDefinition();
            thirdPanelYear.Width = new GridLength(80.0 * ColumnScale);
            var thirdPanelValue = new ColumnDefinition();
            thirdPanelValue.Width = new GridLength(80.0 * ColumnScale);
            thirdPanel.ColumnDefinitions.Add(thirdPanelYear);
            thirdPanel.ColumnDefinitions.Add(thirdPanelValue);
            for (int i = 0; i < thirdPanelRows; i++)
            {
                thirdPanel.RowDefinitions.Add(new RowDefinition());
            }
            Grid fourthPanel = new Grid();
            var fourthPanelYear = new ColumnDefinition();
            fourthPanelYear.Width = new GridLength(80.0 * ColumnScale);
            var fourthPanelValue = new ColumnDefinition();
            fourthPanelValue.Width = new GridLength(80.0 * ColumnScale);
            fourthPanel.ColumnDefinitions.Add(fourthPanelYear);
            fourthPanel.ColumnDefinitions.Add(fourthPanelValue);
            for (int i = 0; i < fourthPanelRows; i++)
            {
                fourthPanel.RowDefinitions.Add(new RowDefinition());
            }
            // The panels go into row rowIndex, columns 0 to 3 in order, so the listing reads down
            // one panel and then continues in the next.
            Grid.SetRow(firstPanel, rowIndex);
            Grid.SetColumn(firstPanel, 0);
            Grid.SetRow(secondPanel, rowIndex);
            Grid.SetColumn(secondPanel, 1);
            Grid.SetRow(thirdPanel, rowIndex);
            Grid.SetColumn(thirdPanel, 2);
            Grid.SetRow(fourthPanel, rowIndex);
            Grid.SetColumn(fourthPanel, 3);
            // Each pass sets row 0 of every panel to 18 * RowScale and puts the two Latitudes
            // captions there. It also adds a bottom rule across both columns. Data rows keep the
            // default star height and share the remaining space. The body runs for two passes.
            for (int pass = 0; pass < 2; pass++)
            {
                firstPanel.RowDefinitions[0].Height = new GridLength(18.0 * RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0); Grid.SetColumn(label, 0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[0];
                firstPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0); Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[1];
                firstPanel.Children.Add(label);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 2);
                firstPanel.Children.Add(border);
                secondPanel.RowDefinitions[0].Height = new GridLength(18.0 * RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0); Grid.SetColumn(label, 0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[0];
                secondPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0); Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[1];
                secondPanel.Children.Add(label);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 2);
                secondPanel.Children.Add(border);
                thirdPanel.RowDefinitions[0].Height = new GridLength(18.0 * RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, 0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[0];
                thirdPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0); Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[1];
                thirdPanel.Children.Add(label);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 2);
                thirdPanel.Children.Add(border);
                fourthPanel.RowDefinitions[0].Height = new GridLength(18.0 * RowScale);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0); Grid.SetColumn(label, 0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[0];
                fourthPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = SmallFontSize2;
                label.FontFamily = Fonts.HeaderFont;
                label.FontWeight = FontWeights.Bold;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(label, 0); Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = Latitudes[1];
                fourthPanel.Children.Add(label);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 2);
                fourthPanel.Children.Add(border);
            }
            // dataIndex is shared by the four panel loops and never reset, so each panel starts at
            // the row after the last one shown in the previous panel. For example, a 64-row first
            // panel shows table rows 0 to 62, and the second begins at 63.
            int dataIndex = 0;
            for (int i = 1; i < firstPanelRows; i++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i);
                Grid.SetColumn(label, 0);
                // Years are left-aligned after a fixed 22-unit indent, while the minute values in
                // column 1 are centred.
                label.Margin = new Thickness(22.0, 0.0, 0.0, 0.0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.TextFont;
                run.Text = corrections.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                // A star is appended to the year when the next table row has the same year, which
                // marks a February row. Reading dataIndex + 1 requires that a later table row
                // exists.
                if ((Convert.ToInt32(corrections.Rows[dataIndex]["Year"]) == Convert.ToInt32(corrections.Rows[dataIndex + 1]["Year"])))
                {
                    run = new Run();
                    run.BaselineAlignment = BaselineAlignment.TextTop;
                    run.FontSize = CellFontSize - 2;
                    run.FontFamily = Fonts.SymbolFont;
                    run.Text = "*";
                    label.Inlines.Add(run);
                }
                firstPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.TextFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The cell shows the integer stored in Avg, including its minus sign when the
                // shift is negative.
                label.Text = corrections.Rows[dataIndex]["Avg"].ToString();
                firstPanel.Children.Add(label);
                dataIndex++;
            }
            // A half-unit rule on the right edge of column 0 separates years from minute values.
            // Its span of panel rows + 1 covers the header row as well.
            border = new Border();
            border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetRowSpan(border, firstPanelRows + 1);
            firstPanel.Children.Add(border);
            table.Children.Add(firstPanel);
            // The second panel continues from where the first loop left dataIndex, with the same
            // cell layout and star test.
            for (int i = 1; i < secondPanelRows; i++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i); Grid.SetColumn(label, 0); label.Margin = new Thickness(22.0 , 0.0, 0.0, 0.0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.TextFont;
                run.Text = corrections.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                if ((Convert.ToInt32(corrections.Rows[dataIndex]["Year"]) == Convert.ToInt32(corrections.Rows[dataIndex + 1]["Year"])))
                {
                    run = new Run();
                    run.BaselineAlignment = BaselineAlignment.TextTop;
                    run.FontSize = CellFontSize - 2;
                    run.FontFamily = Fonts.SymbolFont;
                    run.Text = "*";
                    label.Inlines.Add(run);
                }
                secondPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.TextFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = corrections.Rows[dataIndex]["Avg"].ToString();
                secondPanel.Children.Add(label);
                dataIndex++;
            }
            border = new Border();
            border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetRowSpan(border, secondPanelRows + 1);
            secondPanel.Children.Add(border);
            table.Children.Add(secondPanel);
            // The third panel follows the same pattern, continuing from dataIndex.
            for (int i = 1; i < thirdPanelRows; i++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i); Grid.SetColumn(label, 0); label.Margin = new Thickness(22.0 , 0.0, 0.0, 0.0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.TextFont;
                run.Text = corrections.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                if ((Convert.ToInt32(corrections.Rows[dataIndex]["Year"]) == Convert.ToInt32(corrections.Rows[dataIndex + 1]["Year"])))
                {
                    run = new Run();
                    run.BaselineAlignment = BaselineAlignment.TextTop;
                    run.FontSize = CellFontSize - 2;
                    run.FontFamily = Fonts.SymbolFont;
                    run.Text = "*";
                    label.Inlines.Add(run);
                }
                thirdPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.TextFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = corrections.Rows[dataIndex]["Avg"].ToString();
                thirdPanel.Children.Add(label);
                dataIndex++;
            }
            border = new Border();
            border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetRowSpan(border, thirdPanelRows + 1);
            thirdPanel.Children.Add(border);
            table.Children.Add(thirdPanel);
            // The last panel reaches the final table row, so its star test below first checks i <
            // fourthPanelRows - 1 so it does not read past the end of corrections.Rows.
            for (int i = 1; i < fourthPanelRows; i++)
            {
                label = new TextBlock();
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i);
                Grid.SetColumn(label, 0);
                label.Margin = new Thickness(22.0, 0.0, 0.0, 0.0);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run();
                run.FontSize = CellFontSize;
                run.FontFamily = Fonts.TextFont;
                run.Text = corrections.Rows[dataIndex]["Year"].ToString();
                label.Inlines.Add(run);
                // On the last data row i equals fourthPanelRows - 1, so the comparison is skipped
                // and the final year never gets a star.
                if (((i < fourthPanelRows - 1) && (Convert.ToInt32(corrections.Rows[dataIndex]["Year"]) == Convert.ToInt32(corrections.Rows[dataIndex + 1]["Year"]))))
                {
                    run = new Run();
                    run.BaselineAlignment = BaselineAlignment.TextTop;
                    run.FontSize = CellFontSize - 2;
                    run.FontFamily = Fonts.SymbolFont;
                    run.Text = "*";
                    label.Inlines.Add(run);
                }
                fourthPanel.Children.Add(label);
                label = new TextBlock();
                label.FontSize = CellFontSize;
                label.FontFamily = Fonts.TextFont;
                label.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(label, i);
                Grid.SetColumn(label, 1);
                label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                label.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                label.Text = corrections.Rows[dataIndex]["Avg"].ToString();
                fourthPanel.Children.Add(label);
                dataIndex++;
            }
            border = new Border();
            border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(border, 0); Grid.SetColumn(border, 0); Grid.SetRowSpan(border, fourthPanelRows + 1);
            fourthPanel.Children.Add(border);
            table.Children.Add(fourthPanel);

            // A bottom rule on row 2 separates the footnote from the panel row.
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(BorderCornerRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, 2); Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 15);
            table.Children.Add(border);

            // Each of the four table columns gets a half-unit rule on its right edge from row 3
            // downward, separating neighbouring panels.
            for (int column = 0; column < 4; column++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 3); Grid.SetColumn(border, column); Grid.SetRowSpan(border, rowIndex);
                table.Children.Add(border);
            }


            // Without a rounded frame, 1-unit rules on the outer left and right edges and along
            // the bottom of the panel row enclose the table. With one, the frame border below
            // draws all four sides instead.
            if (RoundedFrame == false)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 3); Grid.SetColumn(border, 3); Grid.SetRowSpan(border, rowIndex + 1);
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 3); Grid.SetColumn(border, 0); Grid.SetRowSpan(border, rowIndex + 1);
                table.Children.Add(border);

                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, rowIndex); Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 4);
                table.Children.Add(border);

            }
            // frame always wraps the table, but it gets a visible border, brush and corner radius
            // only when RoundedFrame is true.
            Border frame = new Border();


            if ((RoundedFrame))
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderCornerRadius);
            }

            // ruleRow is set to 13 just before use, so AddRangeRowRules receives a start of 2,
            // then 14, then the last row index 3.
            ruleRow = 13;



            AddRangeRowRules(ref table, 2, ruleRow + 1, rowIndex);
            // AddVerticalRulesAt receives row 1, the column positions 0, 2 and 4, and the last row
            // index. Both helpers get the table by reference before it is placed in the frame.
            AddVerticalRulesAt(ref table, 1, new int[] { 0, 2, 4 }, rowIndex);
            // The nesting is table inside frame, frame inside viewbox, viewbox inside host. host
            // is added to Page.Children last, after the whole table is built.
            frame.Child = table;
            viewbox.Child = frame;
            host.Children.Add(viewbox);
            Page.Children.Add(host);
        }
    }
}

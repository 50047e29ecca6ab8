/*
 * Builds a year's ephemeris table as a WPF Grid and adds it to Page. The method fills a SetClass
 * with 1 January of StartYear and a fixed time and place, and makes it GlobalFunction.ActiveSet so
 * the Astronomy and Panchang calls and the time-row code can read it; it sets ActiveSet to null
 * again at the end. Panchang returns per-entry tables that feed a 13-column Grid: a title row, a
 * time row, two heading rows, then 38 data rows, each built from two consecutive report entries.
 * The Grid sits inside a frame Border and a Viewbox in a container placed by the margins.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// left and top are converted with ScaleHorizontal and ScaleVertical before use, while
        /// right and bottom go into the container margin as given; width and height set the table
        /// and container size through WidthScale and HeightScale, and are passed to ComputeScale.
        /// </summary>
        private void BuildEphemerisGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // ComputeScale runs first, because everything after it reads ScaleX, ScaleY or the
            // Scale helpers; moving it later would size fonts, columns and margins from whatever
            // values were left by an earlier call.
            ComputeScale(width, height);
            BaseOffset = 0;
            double leftOffset = ScaleHorizontal(leftMargin);
            double topOffset = ScaleVertical(top);
            // Fonts scale by the smaller of ScaleX and ScaleY. Column widths below still use
            // ScaleX unclamped.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is (base + Padding) times the clamped scale, cut to an int: a sum of 9 at
            // scale 0.8 gives 7.2, which becomes 7. TitleFontSize is the one size built without
            // Padding.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            TitleFontSize = (int)(HeaderFontBase * scale);
            Panchang panchang = new Panchang();
            DtType startDate;
            startDate = default(DtType);
            // Only the year comes from StartYear; day and month are always 1, so the report always
            // starts on 1 January.
            DateTime firstDay = new DateTime((int)StartYear, 1, 1);
            startDate.Day = firstDay.Day;
            startDate.Month = firstDay.Month;
            startDate.Year = firstDay.Year;
            SetClass settings = new SetClass();
            settings.DOB = startDate;
            // Time, latitude, longitude and zone are fixed strings, so this table does not depend
            // on any chart held in ActiveSet before this call. With TCor set to 0, nothing is
            // added to universalTime below.
            settings.TOB.StrToTmType("05:30:00");
            settings.Latitude.StrToLatLongType("23:11N");
            settings.Longitude.StrToLatLongType("82:30E");
            settings.Zone.StrToLatLongType("82:30E");
            settings.TCor = 0;
            settings.PlanetDegreeCalcFlag = false;
            GlobalFunction.ActiveSet = null;
            // ActiveSet must hold these settings before SetAstroData, the Panchang calls and the
            // dZone and TOB reads in the time row, because all of them run between here and the
            // reset at the end.
            GlobalFunction.ActiveSet = settings;
            // The Astronomy instance is created only on first use and kept on this control, but
            // SetAstroData runs on every call so it is refreshed after ActiveSet changes.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            Astronomy.SetAstroData();
            Hashtable firstColumnValues = default, secondTable = default, degreeTable = default, signTable = default;
            string[] extraTexts = default, thirdColumnValues = default, secondSignIndexes = default;
            DateTime[] rowDates = default;
            string[] fifthColumnValues = default, fourthSignIndexes = default;
            double[] degrees = new double[13];
            int[] signs = new int[13];
            double zoneHours = 0;
            int samvatYear = 0;
            // samvatYear is used only in the title, where it is shown with the last two digits of
            // the following year.
            panchang.CallForSamvat(startDate, out samvatYear);
            // The Hashtables are looked up by the integer entry index, and the string and DateTime
            // arrays are indexed the same way. Each degreeTable and signTable entry is a double[]
            // or int[] that the data loop reads by body number (1, 3, 4, 5, 6, 7).
            panchang.CallEphemeriesReportPunjabi_Bengali(startDate, out firstColumnValues, out secondTable, out degreeTable, out signTable, out zoneHours, out extraTexts, out thirdColumnValues, out secondSignIndexes, out rowDates, out fifthColumnValues, out fourthSignIndexes);
            CalculationHelpers.UpdateFebruaryDays(startDate.Year);
            // The loop below steps by 2, so a limit of 76 gives 38 data rows and reads entries 0
            // through 75; every returned table and array must reach index 75.
            int rowLimit = 76;
            CalculationHelpers formatter = new CalculationHelpers();
            Grid table = new Grid();
            // The table and the container get the same size, so the Viewbox starts by mapping the
            // table one to one before stretching it.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // Three label/value pairs of 41 + 23 = 64 units, then seven planet columns of 64. That
            // totals 640 × ScaleX, and each pair is as wide as one planet column.
            column.Width = new GridLength(41d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(23d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(41d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(23d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(41d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(23d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(64d * ScaleX);
            table.ColumnDefinitions.Add(column);
            string formatted = "";
            TextBlock text;
            // row starts at -1 and goes up by one each time a RowDefinition is added, so it always
            // holds the index of the newest row.
            int row = -1;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Only left and top are scaled; right and bottom are applied unchanged.
            container.Margin = new Thickness(leftOffset, topOffset, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the table to fill the container on both axes on its own, so the
            // content can be stretched unevenly if the table's natural size differs in proportion
            // from the container.
            viewbox.Stretch = Stretch.Fill;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            int reducedSize = TitleFontSize;
            // For any ChartType other than 0 or 11, the zdx runs use a font three points smaller
            // than the title: a TitleFontSize of 16 gives 13 for the brackets.
            if (ChartType != 0 && ChartType != 11)
            {
                reducedSize = TitleFontSize - 3;
            }
            // Only the title row gets a fixed height. Every other RowDefinition keeps the default
            // star height, so the remaining rows share what is left of the table height equally.
            table.RowDefinitions[row].Height = new GridLength(20d * ScaleY);
            text = new TextBlock();
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            // A span of 13 covers every column, so the title is centred over the whole table.
            Grid.SetColumnSpan(text, 13);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Run run = new Run();
            run.FontSize = (double)TitleFontSize;
            run.FontFamily = Fonts.zcb;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Run titleRun = run;
            double universalTime;
            string meridiemLabel;
            Border border;
            int[] planetOrder;
            byte planetIndex, columnIndex;
            int lastColumn;
            string lastMonth, monthName, lastSign, signName, lastSign2, signName2;
            int index;
            int[] ruleColumns;
            int ruleIndex;
            Border frame;
            // The title joins part 0 of one resource string, the Separator and part 3 of another,
            // then the report year, with single spaces between them.
            object[] titleParts = new object[7];
            titleParts[0] = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[0];
            titleParts[1] = " ";
            titleParts[2] = Separator;
            titleParts[3] = " ";
            titleParts[4] = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            titleParts[5] = " ";
            titleParts[6] = startDate.Year;
            titleRun.Text = string.Concat(titleParts);
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = reducedSize;
            run.FontFamily = Fonts.zdx;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run.Text = " (";
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = (double)TitleFontSize;
            run.FontFamily = Fonts.zcb;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Run samvatRun = run;
            object[] samvatParts = new object[5];
            samvatParts[0] = ChartData.SplitResourceText(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            samvatParts[1] = " ";
            samvatParts[2] = samvatYear;
            samvatParts[3] = Separator;
            object[] samvatTarget = samvatParts;
            // The last samvat part is the next year with its first two characters dropped. For
            // samvatYear 2080, nextYear is 2081, Substring(2) gives "81", and the run reads the
            // Samvat label, a space, 2080, the Separator and 81. With a four-digit year this keeps
            // the last two digits.
            int lastPart = 4;
            int nextYear = samvatYear + 1;
            samvatTarget[lastPart] = nextYear.ToString().Substring(2);
            samvatRun.Text = string.Concat(samvatParts);
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = reducedSize;
            run.FontFamily = Fonts.zdx;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run.Text = ")";
            text.Inlines.Add(run);
            table.Children.Add(text);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            zoneHours = GlobalFunction.ActiveSet.dZone / 15d;
            formatter.FormatDegreeMinuteSecond(zoneHours, out formatted);
            // The hour is TOB as a decimal, minus the zone in hours (dZone / 15), plus TCor. With
            // TOB 05:30:00 the time part is 5.5; if dZone were 82.5, it would subtract 5.5 and
            // universalTime would be 0. The formatted text from this call is what the time row
            // shows.
            universalTime = GlobalFunction.ActiveSet.TOB.Hour + GlobalFunction.ActiveSet.TOB.Minute / 60d + GlobalFunction.ActiveSet.TOB.Second / 3600d - GlobalFunction.ActiveSet.dZone / 15d + GlobalFunction.ActiveSet.TCor;
            formatter.FormatMinuteSecondOffset(universalTime, out formatted);
            // Part 1 of the resource is used before 12:00 and part 2 from 12:00 on; with the fixed
            // 05:30 time, hour 5 picks part 1.
            meridiemLabel = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[1];
            if (GlobalFunction.ActiveSet.TOB.Hour >= 12)
            {
                meridiemLabel = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[2];
            }
            reducedSize = HeaderFontSize;
            if (ChartType != 0 && ChartType != 11)
            {
                reducedSize = HeaderFontSize - 3;
            }
            text = new TextBlock();
            text.FontWeight = FontWeights.Bold;
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 13);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            run = new Run();
            run.FontSize = reducedSize;
            run.FontFamily = Fonts.zdx;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The time row reads, in order: the formatted universal time, TimeUnitLabels[0], "
            // U.T., " with the TOB string, the meridiem label and " IST". The label runs keep the
            // full HeaderFontSize, and only the zdx runs use the reduced size.
            run.Text = string.Concat(formatted, " ");
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = HeaderFontSize;
            run.FontFamily = Fonts.zbs;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run.Text = TimeUnitLabels[0];
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = reducedSize;
            run.FontFamily = Fonts.zdx;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run.Text = string.Concat(" U.T., ", GlobalFunction.ActiveSet.TOB.TimeToStr());
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = HeaderFontSize;
            run.FontFamily = Fonts.zbs;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run.Text = string.Concat(" ", meridiemLabel);
            text.Inlines.Add(run);
            run = new Run();
            run.FontSize = reducedSize;
            run.FontFamily = Fonts.zdx;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run.Text = " IST";
            text.Inlines.Add(run);
            table.Children.Add(text);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            // BordersEnabled chooses between two styles. When false, rules are drawn across and down the
            // table. When true, the outer frame gets a full border instead.
            if (!BordersEnabled)
            {
                // A Border with no child and VerticalAlignment Bottom shrinks to its own
                // thickness, so this draws a thin double line along the bottom of row - 1, the
                // time row. All the horizontal rules in this method use this technique.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0.5, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row - 1);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                table.Children.Add(border);
            }
            LeoPrinting self = this;
            string[] headings = new string[3];
            headings[0] = ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
            headings[1] = ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[1];
            headings[2] = ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[2];
            // The three column headings are stored in the Latitudes field, which the next blocks
            // read back, so the field keeps these strings after the method returns.
            self.Latitudes = headings;
            text = new TextBlock();
            text.FontSize = HeaderFontSize;
            text.FontFamily = Fonts.zby;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 2);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            text.Text = Latitudes[0];
            table.Children.Add(text);
            text = new TextBlock();
            text.FontSize = HeaderFontSize;
            text.FontFamily = Fonts.zby;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 2);
            Grid.SetColumnSpan(text, 2);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            text.Text = Latitudes[1];
            table.Children.Add(text);
            text = new TextBlock();
            text.FontSize = HeaderFontSize;
            text.FontFamily = Fonts.zby;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 4);
            Grid.SetColumnSpan(text, 2);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            text.Text = Latitudes[2];
            table.Children.Add(text);
            // planetOrder gives the PlanetNames2 index for header columns 6 to 11. The data loop
            // reads degrees and signs at indexes 1, 3, 5, 6, 7 and 4 for the same columns, so each
            // heading sits over its own values.
            planetOrder = new int[] { 1, 3, 5, 6, 7, 4 };
            for (planetIndex = 1; planetIndex <= planetOrder.Length; planetIndex++)
            {
                text = new TextBlock();
                text.FontSize = HeaderFontSize;
                text.FontFamily = Fonts.zby;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, row);
                // planetIndex runs from 1 to 6, which places the headings in columns 6 to 11.
                Grid.SetColumn(text, planetIndex + 5);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                text.Text = PlanetNames2[planetOrder[planetIndex - 1]];
                table.Children.Add(text);
            }
            text = new TextBlock();
            text.FontSize = HeaderFontSize;
            text.FontFamily = Fonts.zby;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 12);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            // Column 12 gets its own heading, because its values come from the second entry of
            // each pair, unlike columns 6 to 11.
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[4];
            table.Children.Add(text);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock();
            text.FontSize = HeaderFontSize;
            text.FontFamily = Fonts.zby;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 2);
            Grid.SetColumnSpan(text, 2);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            // Columns 2 and 4 get the same subheading text, part 1 of the lGhatak resource.
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1];
            table.Children.Add(text);
            text = new TextBlock();
            text.FontSize = HeaderFontSize;
            text.FontFamily = Fonts.zby;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row);
            Grid.SetColumn(text, 4);
            Grid.SetColumnSpan(text, 2);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            text.Text = ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1];
            table.Children.Add(text);
            // columnIndex 1 to 7 fills columns 6 to 12. The first run sets no font of its own, so
            // it takes the zby font and size from the TextBlock, while the second run uses zdx for
            // the degree and minute marks.
            for (columnIndex = 1; columnIndex < 8; columnIndex++)
            {
                text = new TextBlock();
                Grid.SetRow(text, row);
                Grid.SetColumn(text, columnIndex + 5);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                run = new Run();
                text.FontSize = HeaderFontSize;
                text.FontFamily = Fonts.zby;
                text.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[5];
                text.Inlines.Add(run);
                run = new Run();
                run.FontSize = HeaderFontSize;
                run.FontFamily = Fonts.zdx;
                run.FontWeight = FontWeights.Bold;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run.Text = "  ˚    '";
                text.Inlines.Add(run);
                table.Children.Add(text);
            }
            // This rule under the subheading row is drawn in both border styles, so it separates
            // the headings from the data even when the outer frame is the only other border.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0.0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, row);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            table.Children.Add(border);
            // lastColumn is 12, so the lastColumn + 1 passed to the rule helpers is 13, the column
            // count.
            lastColumn = 12;
            // Starting the last-seen month and sign names as empty strings makes the first data
            // row always show a month and both sign names.
            lastMonth = "";
            monthName = "";
            lastSign = "";
            signName = "";
            lastSign2 = "";
            signName2 = "";
            for (index = 0; index < rowLimit; index += 2)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                // Months are 1-based, so AlternateMonthNames is read with index 0 to 11.
                monthName = AlternateMonthNames[rowDates[index].Month - 1].ToString();
                // The sign index arrays hold 1-based numbers as strings: "1" reads SignNames3[0].
                // Convert.ToInt32 throws if an entry is not a number.
                signName = SignNames3[Convert.ToInt32(secondSignIndexes[index]) - 1].ToString();
                // The month name is printed only on the first row of each month. lastMonth is not
                // updated here but after the cells, at the second check below, so that check still
                // sees the change and draws the month separator.
                if (lastMonth != monthName)
                {
                    text = new TextBlock();
                    text.FontSize = SmallFontSize2;
                    text.FontFamily = Fonts.zbp;
                    text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 0);
                    text.HorizontalAlignment = HorizontalAlignment.Right;
                    text.VerticalAlignment = VerticalAlignment.Center;
                    text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                    text.Text = string.Concat(monthName, " ");
                    table.Children.Add(text);
                }
                if (lastSign != signName)
                {
                    // Unlike lastMonth, lastSign is updated at once, because nothing later in the
                    // row compares it again; the name shows only on the row where the sign
                    // changes.
                    lastSign = signName;
                    text = new TextBlock();
                    text.FontSize = SmallFontSize2;
                    text.FontFamily = Fonts.zbp;
                    text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 2);
                    text.HorizontalAlignment = HorizontalAlignment.Right;
                    text.VerticalAlignment = VerticalAlignment.Center;
                    text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                    text.Text = string.Concat(signName, " ");
                    table.Children.Add(text);
                }
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 1);
                text.HorizontalAlignment = HorizontalAlignment.Right;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(0, 0, 3, 0);
                // firstColumnValues is a Hashtable, so this reads the value stored under the
                // integer key index; the third and fifth columns below read the even entry of the
                // pair the same way.
                text.Text = firstColumnValues[index].ToString();
                table.Children.Add(text);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 3);
                text.HorizontalAlignment = HorizontalAlignment.Right;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(0, 0, 3, 0);
                text.Text = thirdColumnValues[index].ToString();
                table.Children.Add(text);
                signName2 = SignNames3[Convert.ToInt32(fourthSignIndexes[index]) - 1].ToString();
                if (lastSign2 != signName2)
                {
                    lastSign2 = signName2;
                    text = new TextBlock();
                    text.FontSize = SmallFontSize2;
                    text.FontFamily = Fonts.zbp;
                    text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, 4);
                    text.HorizontalAlignment = HorizontalAlignment.Right;
                    text.VerticalAlignment = VerticalAlignment.Center;
                    text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                    text.Text = string.Concat(signName2, " ");
                    table.Children.Add(text);
                }
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 5);
                text.HorizontalAlignment = HorizontalAlignment.Right;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(0, 0, 3, 0);
                text.Text = fifthColumnValues[index].ToString();
                table.Children.Add(text);
                // The even entry of each pair supplies columns 6 to 11.
                degrees = (double[])degreeTable[index];
                signs = (int[])signTable[index];
                formatter.FormatDegreeMinuteSecond(degrees[1], out formatted);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 6);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                // Each planet cell is the sign number padded to two digits, a colon, then the
                // formatted degrees: sign 3 gives "03:" followed by the FormatDegreeMinuteSecond
                // text.
                text.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(signs[1])), ":", formatted);
                table.Children.Add(text);
                formatter.FormatDegreeMinuteSecond(degrees[3], out formatted);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 7);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                text.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(signs[3])), ":", formatted);
                table.Children.Add(text);
                formatter.FormatDegreeMinuteSecond(degrees[5], out formatted);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 8);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                text.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(signs[5])), ":", formatted);
                table.Children.Add(text);
                formatter.FormatDegreeMinuteSecond(degrees[6], out formatted);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 9);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                text.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(signs[6])), ":", formatted);
                table.Children.Add(text);
                formatter.FormatDegreeMinuteSecond(degrees[7], out formatted);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 10);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                text.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(signs[7])), ":", formatted);
                table.Children.Add(text);
                formatter.FormatDegreeMinuteSecond(degrees[4], out formatted);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 11);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                text.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(signs[4])), ":", formatted);
                table.Children.Add(text);
                // The odd entry, index + 1, supplies column 12 from body 4 again, so columns 11
                // and 12 show body 4 for two consecutive entries. The row for index 10 shows entry
                // 10 in column 11 and entry 11 in column 12.
                degrees = (double[])degreeTable[index + 1];
                signs = (int[])signTable[index + 1];
                formatter.FormatDegreeMinuteSecond(degrees[4], out formatted);
                text = new TextBlock();
                text.FontSize = CellFontSize;
                text.FontFamily = Fonts.zdx;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 12);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                text.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(signs[4])), ":", formatted);
                table.Children.Add(text);
                // On a month change, a thin rule spans all 13 columns along the bottom of the
                // previous row; on the first data row that is the subheading row. When the month
                // stays the same, AddRangeRowRules is called with the previous row, the column
                // count and the current row.
                if (lastMonth != monthName)
                {
                    // Updating lastMonth here, after both checks, keeps the label and the
                    // separator in step for every row of the month.
                    lastMonth = monthName;
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0.25, 0.0, 0.0);
                    border.CornerRadius = new CornerRadius(BorderRadius);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border, row - 1);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, 13);
                    table.Children.Add(border);
                }
                else
                {
                    AddRangeRowRules(ref table, row - 1, lastColumn + 1, row);
                }
            }
            if (!BordersEnabled)
            {
                // Right-edge rules after columns 1, 3 and 5 separate the three label/value pairs;
                // the rule after column 10 sets columns 11 and 12 apart from the other planets;
                // and the rule after column 12 closes the right side. All of them start at the
                // heading row (2) and run to the bottom.
                ruleColumns = new int[] { 1, 3, 5, 10, 12 };
                for (ruleIndex = 0; ruleIndex < ruleColumns.Length; ruleIndex++)
                {
                    border = new Border();
                    border.BorderThickness = new Thickness(1, 0, 0.0, 0.0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Right;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, 2);
                    Grid.SetColumn(border, ruleColumns[ruleIndex]);
                    Grid.SetRowSpan(border, row);
                    table.Children.Add(border);
                }
                // The left edge of column 0 gets its own rule, because the loop above draws only
                // right-hand edges.
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row);
                table.Children.Add(border);
                // The double rule at the bottom of the last data row closes the table in this
                // style.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0.5, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                table.Children.Add(border);
            }
            // The frame always wraps the table. It only draws a border in the BordersEnabled style.
            frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // AddRowRules gets columns 1 and 2, the column count 13 and row 2, the column-heading
            // row.
            int[] rowRuleColumns = new int[2];
            rowRuleColumns[0] = 1;
            rowRuleColumns[1] = 2;
            // These helpers run in both styles, unlike the rules inside the BordersEnabled checks above.
            AddRowRules(ref table, rowRuleColumns, lastColumn + 1, 2);
            // AddVerticalRulesAt starts at row 3, the subheading row, and gets the columns 1, 3 to
            // 9 and the final row index.
            AddVerticalRulesAt(ref table, 3, new int[] { 1, 3, 4, 5, 6, 7, 8, 9 }, row);
            // The table goes inside the frame, the frame inside the Viewbox, and the Viewbox
            // inside the container, which is then added to Page; so the frame's border is scaled
            // along with the table.
            frame.Child = table;
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
            // ActiveSet is cleared once the table is built, so any code that reads
            // GlobalFunction.ActiveSet after this method returns finds null, not the fixed
            // settings or the set that was there before the call.
            GlobalFunction.ActiveSet = null;
        }

    }

}

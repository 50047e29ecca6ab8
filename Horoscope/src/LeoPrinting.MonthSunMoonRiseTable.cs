/*
 * Builds one printed page holding a table of daily rise and set times for the month of the active
 * chart's date, shifted by MonthOffset2. The table runs from the first of that month to its last
 * day. StartPage and UpdateScales run first because the margin conversions and font sizes read the
 * scales they set. Three header rows come first: the city, then latitude and longitude with
 * direction labels, then column headings. One row per day follows, filled from the hashtables that
 * CallMoonReport returns. The table is then ruled, wrapped in a Border and a Viewbox, placed in an
 * outer Grid and appended to Page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {

        /// <summary>
        /// Ref-returning aliases, so reading or assigning HorizontalScale or VerticalScale reads or
        /// writes ScaleX and ScaleY directly.
        /// </summary>
        ref double HorizontalScale => ref ScaleX; ref double VerticalScale => ref ScaleY;


        /// <summary>
        /// Returned by ref so it can be passed as `ref StringResources` to SplitResourceText, which
        /// receives the LanguageResources field itself.
        /// </summary>
        ref System.Resources.ResourceManager StringResources => ref LanguageResources;

        ref int TitleBaseSize => ref TitleFontBase;


        /// <summary>
        /// Static alias, so the border switch is shared by every LeoPrinting instance.
        /// </summary>
        static ref bool DrawBorder => ref BordersEnabled;
        /// <summary>
        /// Corner radius applied to the table's Border, but only when DrawBorder is on.
        /// </summary>
        static double BorderRadius;

        /// <summary>
        /// The left and top margins are converted through ToScaledX and ToScaledY, while right and
        /// bottom go into the outer margin as given.
        /// </summary>
        void BuildPrintPage2(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            StartPage();
            double leftMargin = left, rightMargin = right, bottomMargin = bottom;
            BaseOffset = 0;
            UpdateScales(pageWidth, pageHeight);
            // One scale is used for fonts, taken as the smaller of the two axes. For example, with
            // HorizontalScale 1.2 and VerticalScale 0.9, scale is 0.9.
            double marginLeft = ToScaledX(leftMargin), marginTop = ToScaledY(top), scale = HorizontalScale;
            if (HorizontalScale > VerticalScale)
            {
                scale = VerticalScale;
            }

            // Casting to int truncates the size. For example, BaseSize 10 and Padding 2 at scale
            // 0.9 give 12 * 0.9 = 10.8, which becomes 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            DallaRa.Panchang panchang = new();
            DallaRa.DtType reportDate = new();
            System.DateTime monthStart;
            // With BCFlag set, the year passed to DateTime is 1 minus the stored DOB year. The day
            // is always fixed at 1.
            if (DallaRa.GlobalFunction.ActiveSet.BCFlag)
            {
                monthStart = new(1 - DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            }
            else
            {
                monthStart = new(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            }

            // AddMonths carries into the year. For example, November with an offset of 3 gives
            // February of the next year, and the day stays 1.
            monthStart = monthStart.AddMonths(MonthOffset2);
            reportDate.Day = monthStart.Day;
            reportDate.Month = monthStart.Month;
            reportDate.Year = monthStart.Year;
            System.Collections.Hashtable riseTimes = null, setTimes = null, clr = null, fnt = null, dayLabels = null;
            // Results come back as Hashtables that the loop below reads by day index, starting at
            // 0 for the first day of the month.
            panchang.CallMoonReport(reportDate, out dayLabels, out riseTimes, out clr, out setTimes, out fnt);

            // Must run before MonthDays is read, so that February's length matches
            // reportDate.Year. MonthDays is indexed by the month number, 1 to 12.
            CalculationHelpers.UpdateFebruaryDays(reportDate.Year);
            int daysInMonth = CalculationHelpers.MonthDays[reportDate.Month];
            // reportDate.Day is always 1 here, so rowCount equals the month length. For example,
            // February in a leap year gives 29 - 1 + 1 = 29 rows.
            int rowCount = daysInMonth - reportDate.Day + 1;

            Grid table = new();
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;
            // Five equal columns of 128 scaled units, one for each heading in Latitudes.
            ColumnDefinition columnDefinition = new();
            columnDefinition.Width = new(128 * HorizontalScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new();
            columnDefinition.Width = new(128 * HorizontalScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new();
            columnDefinition.Width = new(128 * HorizontalScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new();
            columnDefinition.Width = new(128 * HorizontalScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new();
            columnDefinition.Width = new(128 * HorizontalScale);
            table.ColumnDefinitions.Add(columnDefinition);

            TextBlock cell;
            // Starts at -1 so that the first row++ gives index 0. Afterwards, row always holds the
            // index of the last row added.
            int row = -1;

            Grid outer = new();
            outer.RowDefinitions.Add(new());
            outer.ColumnDefinitions.Add(new());
            Viewbox viewbox = new();
            outer.Margin = new(marginLeft, marginTop, rightMargin, bottomMargin);
            outer.Width = pageWidth * WidthScale;
            outer.Height = pageHeight * HeightScale;
            outer.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches the bordered table to the Viewbox's size on both axes without keeping
            // its aspect ratio.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Despite its name, this array holds the five column headings in column order. The
            // first is item 0 of PrnAstroGraph, then items 2 and 3 of tPanchangSunRise, then items
            // 2 and 3 of tPanchangMoonRise. Its length drives the heading loop.
            Latitudes = new string[] { ChartData.SplitResourceText(StringResources.GetString("PrnAstroGraph"), ref StringResources)[0], ChartData.SplitResourceText(StringResources.GetString("tPanchangSunRise"), ref StringResources)[2], ChartData.SplitResourceText(StringResources.GetString("tPanchangSunRise"), ref StringResources)[3], ChartData.SplitResourceText(StringResources.GetString("tPanchangMoonRise"), ref StringResources)[2], ChartData.SplitResourceText(StringResources.GetString("tPanchangMoonRise"), ref StringResources)[3] };

            #region astrograph-head

            // Row 0 shows the city name across all five columns.
            table.RowDefinitions.Add(new());
            row++;
            cell = new();
            cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.TextFamily25;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 5);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = DallaRa.GlobalFunction.ActiveSet.City;
            table.Children.Add(cell);
            // Row 1 shows latitude in a cell that starts at column 0 and spans three columns.
            table.RowDefinitions.Add(new());
            row++;
            cell = new();
            cell.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 3);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;

            System.Windows.Documents.Run run = new();
            run.FontFamily = Fonts.TextFamily11;
            run.Text = ChartData.SplitResourceText(StringResources.GetString("lBirthDetails"), ref StringResources)[7];
            run.FontSize = TitleFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            run = new();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            // Chart types other than 0 and 11 get a smaller coordinate font with no Padding added.
            // For example, TitleBaseSize 16 at scale 0.9 gives 13 * 0.9 = 11.7, which becomes 11.
            if (ChartType is not 0 and not 11)
            {
                run.FontSize = (int)((TitleBaseSize - 3) * scale);
            }
            else
            {
                run.FontSize = TitleFontSize2;
            }

            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            run = new();
            run.FontFamily = Fonts.TextFamily11;
            // The direction enum from DirectionLbl, cast to int, selects which piece of the split
            // DirectionLabels text is used.
            run.Text = ChartData.SplitResourceText(StringResources.GetString("DirectionLabels"), ref StringResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)];
            run.FontSize = TitleFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            // Longitude cell, starting at column 2 and spanning three columns.
            cell = new();
            cell.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            Grid.SetColumnSpan(cell, 3);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            run = new();
            run.FontFamily = Fonts.TextFamily11;
            run.Text = ChartData.SplitResourceText(StringResources.GetString("lBirthDetails"), ref StringResources)[8];
            run.FontSize = TitleFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            run = new();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            if (ChartType is not 0 and not 11)
            {
                run.FontSize = (int)((TitleBaseSize - 3) * scale);
            }
            else
            {
                run.FontSize = TitleFontSize2;
            }

            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            run = new();
            run.FontFamily = Fonts.TextFamily11;
            run.Text = ChartData.SplitResourceText(StringResources.GetString("DirectionLabels"), ref StringResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            run.FontSize = TitleFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);

            // Row 2 holds the column headings, one per Latitudes entry.
            table.RowDefinitions.Add(new());
            row++;

            for (byte headerIndex = 0; headerIndex < Latitudes.Length; headerIndex++)
            {
                cell = new();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, headerIndex);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = Latitudes[headerIndex];
                table.Children.Add(cell);
            }

            #endregion

            // Day rows start at grid row 3, so day d lands on row d + 3. Every hashtable must hold
            // keys 0 through rowCount - 1.
            for (int day = 0; day < rowCount; day++)
            {
                table.RowDefinitions.Add(new());
                row++;

                cell = new();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = dayLabels[day].ToString();
                table.Children.Add(cell);

                // A fresh formatter for each row. Both time columns convert their hashtable value
                // to double before calling TimeStrFull.
                DallaRa.TmType timeFormatter = new();
                cell = new();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = timeFormatter.TimeStrFull(System.Convert.ToDouble(riseTimes[day]));
                table.Children.Add(cell);
                cell = new();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = timeFormatter.TimeStrFull(System.Convert.ToDouble(setTimes[day]));
                table.Children.Add(cell);
                cell = new();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                // Columns 3 and 4 show the clr and fnt entries as their plain ToString text.
                cell.Text = clr[day].ToString();
                table.Children.Add(cell);
                cell = new();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = fnt[day].ToString();
                table.Children.Add(cell);
            }

            // The Border is always created and always wraps the table. Thickness, brush and radius
            // are set only when DrawBorder is true.
            Border border = new();
            if (DrawBorder)
            {
                border.BorderThickness = new(1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.CornerRadius = new(BorderRadius);
            }

            // Rules are added only after every row exists, so row + 1 is the final row count. For
            // example, a 31-day month ends at row 33 and passes 34.
            int ruleStart = 4;

            AddVerticalRules(ref table, 2, row + 1, ruleStart);
            // Header rows 0, 1 and 2 are listed one by one.
            AddRowRules(ref table, new int[] { 0, 1, 2 }, ruleStart + 1, 3);
            // Covers the day rows, from row 3 through the last row.
            AddRangeRowRules(ref table, 3, ruleStart + 1, row);

            // The nesting order is table inside Border, Border inside Viewbox, and Viewbox inside
            // the outer Grid, which goes on Page.
            border.Child = table;

            viewbox.Child = border;

            outer.Children.Add(viewbox);

            // Appends to Page rather than replacing it, so any earlier content added after
            // StartPage is kept.
            Page.Children.Add(outer);
        }
    }
}

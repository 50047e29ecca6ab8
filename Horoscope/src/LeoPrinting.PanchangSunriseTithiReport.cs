/*
 * Builds one month of a sunrise-based panchang report as a sixteen-column WPF Grid and adds it to
 * Page. BuildCalendarGrid3 picks the month from the active set's birth date shifted by
 * MonthOffset2. It asks Panchang.CallPanchang1Report for a row count and sixteen Hashtables keyed
 * by row index, and turns each entry into a TextBlock, leaving the cell blank when the key is
 * absent. Five header rows (a two-row title, location, group captions, column labels) come before
 * the data, so data row i sits at grid row 5 + i. The finished grid is wrapped in a Border, then a
 * stretching Viewbox, then a container Grid that carries the margins, and the rule helpers draw
 * lines between rows and columns.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Resources;
using System.Drawing;
using System.Security.Policy;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds the report and appends it to Page.Children; nothing is returned. The method also
        /// overwrites the shared fields SmallFontSize2, TitleFontSize, TitleFontSize2,
        /// CellFontSize, BaseOffset and Latitudes. leftMargin and topMargin pass through
        /// GetLeftOffset and GetTopOffset, while rightMargin and bottomMargin are used unchanged in
        /// the container margin. pageWidth and pageHeight size both the table and the container
        /// through WidthScale and HeightScale.
        /// </summary>
        private void BuildCalendarGrid3(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double pageWidth, double pageHeight)
        {
            double left = leftMargin;
            double right = rightMargin;
            double bottom = bottomMargin;
            // InitializePage and LayoutCells run before any of the scale, offset or size fields
            // below are read.
            InitializePage();
            LayoutCells(pageWidth, pageHeight);
            // BaseOffset is assigned before GetLeftOffset and GetTopOffset are called, so both
            // offsets are computed with it set to 1.
            BaseOffset = 1;
            double leftOffset = GetLeftOffset(left);
            double topOffset = GetTopOffset(topMargin);

            // Fonts use the padding unit capped at ScaleY, while the column widths below
            // use the uncapped ScaleX. On large pages the columns keep growing but the text
            // stops. For example, ScaleX 1.5 with a cap of 1.2 scales fonts by 1.2 and
            // columns by 1.5.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // The cast truncates rather than rounds. For example, BaseSize 10, Padding 2 and scale
            // 1.3 give 15.6, which becomes 15. The four sizes are stored in fields, and the cell
            // loop below reads them for every data cell.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((SubtitleFontBase + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            // One Panchang instance serves the single report call below.
            Panchang panchang = new Panchang();
            DtType reportDate = new DtType();
            DateTime monthStart = new DateTime();
            // The report always starts on day 1 of the birth month. Only the year source depends
            // on BCFlag: when it is set, the year passed is 1 minus the DOB year.
            if (GlobalFunction.ActiveSet.BCFlag)
            {
                monthStart = new DateTime((1 - GlobalFunction.ActiveSet.DOB.Year), GlobalFunction.ActiveSet.DOB.Month, 1);
            }
            else
            {
                monthStart = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, 1);
            }

            // AddMonths can cross a year boundary. For example, a DOB in November 2000 with
            // MonthOffset2 = 3 gives 1 February 2001, and that year is then shown in the title and
            // passed to UpdateFebruaryDays.
            monthStart = monthStart.AddMonths(MonthOffset2);
            // reportDate copies the shifted date field by field, so its Day is always 1.
            reportDate.Day = monthStart.Day;
            reportDate.Month = monthStart.Month;
            reportDate.Year = monthStart.Year;

            // All sixteen tables start as null and are filled through the out parameters of the
            // call below. Each one is read later with the data row index i as its key.
            Hashtable dayValues = default(Hashtable), weekdayValues = default(Hashtable), riseTimes = default(Hashtable), setTimes = default(Hashtable), pakshaValues = default(Hashtable), tithiValues = default(Hashtable), endTimes = default(Hashtable), samvatValues2 = default(Hashtable), sakaValues2 = default(Hashtable), monthValues2 = default(Hashtable), samvatValues = default(Hashtable), sakaValues = default(Hashtable), monthValues = default(Hashtable), column13Values = default(Hashtable), column15Values = default(Hashtable), column14Values = default(Hashtable);
            int rowCount = 0;
            // rowCount is the number of data rows to draw. When it is 0, the loop below adds
            // nothing and the page shows only the five header rows and their rules.
            rowCount = panchang.CallPanchang1Report(reportDate, out dayValues, out weekdayValues, out riseTimes, out setTimes, out pakshaValues, out tithiValues, out endTimes, out samvatValues2, out sakaValues2, out monthValues2, out samvatValues, out sakaValues, out monthValues, out column13Values, out column15Values, out column14Values);

            // This static call receives the report year before the CalculationHelpers instance is
            // created. That instance is later used only to format the end-time column.
            CalculationHelpers.UpdateFebruaryDays(reportDate.Year);
            CalculationHelpers calculations = new CalculationHelpers();

            // The table's own Width and Height come from the page size, while its sixteen fixed
            // columns add up to 990 units times ScaleX. The Viewbox further down scales the whole
            // grid to fit the container either way.
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            // Widths scale with the uncapped ScaleX, unlike the fonts. With ScaleX = 1.5, this
            // first column is 60 wide and the total is 1485.
            column.Width = new GridLength(40 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(71 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(58 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(58 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(58 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(65 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(58 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(73 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(58 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(73 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(58 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(71 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(58 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(71 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            table.ColumnDefinitions.Add(column);
            // row always holds the index of the most recently added RowDefinition. It is
            // incremented right after each add, so starting at -1 makes the first row index 0.
            int row = -1;

            #region Set background

            // A single-cell Grid that hosts the Viewbox. It carries the page margins and the
            // scaled page size.
            System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Only the left and top values go through the offset helpers. Right and bottom are the
            // raw margins copied at the top of the method.
            container.Margin = new System.Windows.Thickness(leftOffset, topOffset, right, bottom);
            container.Width = pageWidth * WidthScale;
            container.Height = pageHeight * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales width and height independently, so the grid is stretched to fill
            // the container even when that distorts its proportions.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            #endregion

            #region Define Text Block and Grid

            System.Windows.Controls.TextBlock cell;

            // Eighteen labels in total. Indices 0 to 15 become the column headings in the label
            // row. Indices 16 and 17 are the two group captions over columns 7–9 and 10–12, which
            // is why the Samvat, Saka and Mah headings appear twice. Each entry takes one element
            // of the array that SplitResourceText returns for its resource key.
            Latitudes = new string[]
            {
                ChartData.SplitResourceText(ResourceStrings.GetString("PrnAstroGraph"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("tPanchangSunRise"), ref ResourceStrings)[1],
                ChartData.SplitResourceText(ResourceStrings.GetString("tPanchangSunRise"), ref ResourceStrings)[2],
                ChartData.SplitResourceText(ResourceStrings.GetString("tPanchangSunRise"), ref ResourceStrings)[3],
                ChartData.SplitResourceText(ResourceStrings.GetString("PanchRpt3OptNm"), ref ResourceStrings)[3],
                ChartData.SplitResourceText(ResourceStrings.GetString("lGhatak"), ref ResourceStrings)[1],
                ChartData.SplitResourceText(ResourceStrings.GetString("Ending"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("Samvat"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("Saka"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("Mah"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("Samvat"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("Saka"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("Mah"), ref ResourceStrings)[0],
                ChartData.SplitResourceText(ResourceStrings.GetString("PrnPanchRahuRpt"), ref ResourceStrings)[2],
                ChartData.SplitResourceText(ResourceStrings.GetString("PrnPanchRahuRpt"), ref ResourceStrings)[3],
                ChartData.SplitResourceText(ResourceStrings.GetString("PrnPanchRahuRpt"), ref ResourceStrings)[4],
                ChartData.SplitResourceText(ResourceStrings.GetString("AstroCalendarTypeNm"), ref ResourceStrings)[7],
                ChartData.SplitResourceText(ResourceStrings.GetString("AstroCalendarTypeNm"), ref ResourceStrings)[6]
            };

            // Report header

            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // Rows 0 and 1 are both added before the title cell is placed, so that the title can
            // span them.
            row++;
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row++;

            cell = new System.Windows.Controls.TextBlock();
            cell.FontWeight = System.Windows.FontWeights.Bold;
            // row is 1 here, so row - 1 places the title in row 0, spanning two rows and all
            // sixteen columns.
            System.Windows.Controls.Grid.SetRow(cell, row - 1);
            System.Windows.Controls.Grid.SetRowSpan(cell, 2);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 16);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Run run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.LabelFont;
            // The month name is picked with Month - 1, so month 5 selects index 4 of the DBMonthNm
            // list. The trailing spaces separate this run from the year run added next, which may
            // use a different font and size.
            run.Text = ChartData.SplitResourceText(ResourceStrings.GetString("DBPackageTypeNm"), ref ResourceStrings)[7].Trim() + Separator + " " + ChartData.SplitResourceText(ResourceStrings.GetString("DBMonthNm"), ref ResourceStrings)[reportDate.Month - 1] + separatorText + "   ";
            run.FontSize = TitleFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.ValueFont;
            run.Text = reportDate.Year.ToString();
            // For ChartType 0 or 11 the year matches the title size. Any other chart type uses the
            // smaller (HeaderFontBase - 3) * scale. For example, with HeaderFontBase 20, Padding 2
            // and scale 1, that is 17 instead of 22.
            if (ChartType != 0 && ChartType != 11)
            {
                run.FontSize = (int)((HeaderFontBase - 3) * scale);
            }
            else
            {
                run.FontSize = TitleFontSize;
            }
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            cell.Inlines.Add(run);
            table.Children.Add(cell);

            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            // Row 2 holds the location line, spanning all columns.
            row++;
            cell = new System.Windows.Controls.TextBlock();
            if (ChartType != 0 && ChartType != 11)
            {
                // Unlike the cached sizes, this value is not cast to int, so a fractional font
                // size can result.
                cell.FontSize = (SubtitleFontBase - 5) * scale;
            }
            else
            {
                cell.FontSize = TitleFontSize2;
            }
            cell.FontFamily = Fonts.ValueFont;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 16);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Latitude and longitude are formatted by LatLongToStr2 and followed by the city name.
            cell.Text = GlobalFunction.ActiveSet.Latitude.LatLongToStr2() + ", " + GlobalFunction.ActiveSet.Longitude.LatLongToStr2() + "  " + GlobalFunction.ActiveSet.City;
            table.Children.Add(cell);

            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            // Row 3 holds only the two group captions. Columns outside 7–12 stay empty in this
            // row.
            row++;
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = SmallFontSize2;
            cell.FontFamily = Fonts.LabelFont;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 7);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 3);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Six Separator strings on each side pad the caption across its three-column span.
            cell.Text = Separator + Separator + Separator + Separator + Separator + Separator + Latitudes[16] + Separator + Separator + Separator + Separator + Separator + Separator;
            table.Children.Add(cell);

            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = SmallFontSize2;
            cell.FontFamily = Fonts.LabelFont;
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 10);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 3);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Text = Separator + Separator + Separator + Separator + Separator + Separator + Latitudes[17] + Separator + Separator + Separator + Separator + Separator + Separator;
            table.Children.Add(cell);

            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

            // Row 4 is the column-label row. The rule loop further down draws its top and bottom
            // lines through ruleRows = { 4 }.
            row++;
            // Latitudes.Length - 2 is 16, so the byte index runs over columns 0–15 and leaves out
            // the two caption labels at 16 and 17.
            for (byte columnIndex = 0; columnIndex < Latitudes.Length - 2; columnIndex++)
            {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.FontWeight = System.Windows.FontWeights.Bold;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, columnIndex);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = Latitudes[columnIndex];
                table.Children.Add(cell);
            }

            // text is reused for every cell. Each branch below assigns it, so no value carries
            // over from one cell to the next.
            string text = "";
            // Data row i goes to grid row 5 + i. For example, with rowCount 30 the last data row
            // is row 34.
            for (int i = 0; i < rowCount; i++)
            {
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

                row++;
                // The lookup uses i boxed as an int key. A missing key leaves the cell empty
                // instead of throwing.
                if (dayValues.Contains(i))
                {
                    text = dayValues[i].ToString();
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                // Numeric cells use CellFontSize with ValueFont, while name cells such as the
                // weekday use SmallFontSize2 with LabelFont.
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                if (weekdayValues.Contains(i))
                {
                    // The stored value is converted to an int and used as an index into
                    // WeekdayNames.
                    text = WeekdayNames[Convert.ToInt32(weekdayValues[i])];
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                // One TmType per row formats both the rise and set times through TimeStrFull.
                TmType time = new TmType();
                if (riseTimes.Contains(i))
                {
                    text = time.TimeStrFull(Convert.ToDouble(riseTimes[i]));
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                if (setTimes.Contains(i))
                {
                    text = time.TimeStrFull(Convert.ToDouble(setTimes[i]));
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                // Paksha is shown only when endTimes also has key i. It does not depend on the end
                // time being nonzero, so a row with an end time of 0 still shows its paksha.
                if (endTimes.Contains(i))
                {
                    if (pakshaValues.Contains(i))
                    {
                        text = PakshaNames[Convert.ToInt32(pakshaValues[i])];
                    }
                    else
                    {
                        text = "";
                    }
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                // The tithi shows only when endTimes has key i and its absolute value is above 0.
                // A zero or missing end time therefore blanks both this column and the end-time
                // column, while the paksha column can still be filled.
                if (endTimes.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(endTimes[i])) > 0)
                    {
                        if (tithiValues.Contains(i))
                        {
                            text = tithiValues[i].ToString();
                        }
                        else
                        {
                            text = "";
                        }
                    }
                    else
                    {
                        text = "";
                    }
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                // FormatHourMinuteSecondRound writes its result through the out argument, and only
                // for a nonzero end time. Every other case clears text.
                text = "";
                if (endTimes.Contains(i))
                {
                    if (Math.Abs(Convert.ToDouble(endTimes[i])) > 0)
                    {
                        calculations.FormatHourMinuteSecondRound(Convert.ToDouble(endTimes[i]), out text);
                    }
                    else
                    {
                        text = "";
                    }
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 6);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                // samvatValues, sakaValues and monthValues fill columns 7–9 under caption 16. The
                // tables with the 2 suffix fill columns 10–12 under caption 17, even though the
                // call above lists the suffixed tables first.
                if (samvatValues.Contains(i))
                {
                    text = samvatValues[i].ToString();
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 7);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                text = "";
                if (sakaValues.Contains(i))
                {
                    text = sakaValues[i].ToString();
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 8);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                text = "";
                if (monthValues.Contains(i))
                {
                    // The month value is converted to an int index into SignNames3. The second
                    // group does the same lookup for column 12.
                    text = SignNames3[Convert.ToInt32(monthValues[i])];
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 9);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                if (samvatValues2.Contains(i))
                {
                    text = samvatValues2[i].ToString();
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 10);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                text = "";
                if (sakaValues2.Contains(i))
                {
                    text = sakaValues2[i].ToString();
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.ValueFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 11);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                if (monthValues2.Contains(i))
                {
                    text = SignNames3[Convert.ToInt32(monthValues2[i])];
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 12);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                // Columns 13, 14 and 15 read column13Values, column14Values and column15Values in
                // that order. The out arguments in the call return column15Values before
                // column14Values, but placement follows the variable, not the argument position.
                if (column13Values.Contains(i))
                {
                    text = Column13Names[Convert.ToInt32(column13Values[i])];
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 13);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                if (column14Values.Contains(i))
                {
                    text = Column14Names[Convert.ToInt32(column14Values[i])];
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 14);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);

                text = "";
                if (column15Values.Contains(i))
                {
                    text = Column15Names[Convert.ToInt32(column15Values[i])];
                }
                else
                {
                    text = "";
                }
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.LabelFont;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 15);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = text;
                table.Children.Add(cell);
            }

            #endregion

            #region Draw the box

            // Without ShowBorder this Border keeps its default settings and still wraps the table.
            System.Windows.Controls.Border outerBorder = new System.Windows.Controls.Border();
            if (ShowBorder)
            {
                outerBorder.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                outerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                outerBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            // Only row 4, the column-label row, gets this full-width rule.
            int[] ruleRows = { 4 };
            foreach (var ruleRow in ruleRows)
            {
                System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
                rule.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
                rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                // Bottom alignment together with the 0.5 top and bottom thickness lines the rule
                // up on the label row across all sixteen columns.
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rule, ruleRow);
                System.Windows.Controls.Grid.SetColumn(rule, 0);
                System.Windows.Controls.Grid.SetColumnSpan(rule, 16);
                table.Children.Add(rule);
            }

            // lastColumn is the index of the last column. lastColumn + 1 passes the column count,
            // 16.
            int lastColumn = 15;
            // row + 1 is the total row count, because row holds the last index. With 30 data rows,
            // row is 34 and 35 is passed.
            AddVerticalRules(ref table, 4, row + 1, lastColumn);
            // Rows 1, 2 and 3 are the title, location and caption rows.
            AddRowRules(ref table, new int[] { 1, 2, 3 }, lastColumn + 1, 3);
            // The range runs from the first data row, 5, to the last row index.
            AddRangeRowRules(ref table, 5, lastColumn + 1, row);
            // In row 3, columns 6, 9 and 12 sit just before and at the ends of the caption spans
            // 7–9 and 10–12.
            AddVerticalRulesAt(ref table, 3, new int[] { 6, 9, 12 }, 1);

            // The nesting order is table inside outerBorder, inside viewbox, inside container. The
            // container is the only element added to Page.
            outerBorder.Child = table;
            viewbox.Child = outerBorder;

            container.Children.Add(viewbox);

            // The report is appended to whatever Page already contains.
            Page.Children.Add(container);
            #endregion
        }
    }
}

/*
 * Builds a month table in ChartGrid and, in step, a tab-separated text copy in ExportText, with
 * one data row per day from BirthDate's day to the end of its month. Two centred title rows come
 * first: month, year and latitude, then longitude and zone, all taken from ActiveSet. A bold
 * header row follows, then one row per day. Each day row reads index i of Dates, firstTimeTable,
 * secondTimeTable, firstLabelTable and moonDetailTable. Those tables and resources must be filled
 * before the call. Horizontal and vertical separator lines are added around the cells at the end.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Markup;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using DallaRa;
namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl, IComponentConnector
	{
		/// <summary>
		/// Rebuilds the whole table on each call. The on-screen grid and the export text are
		/// produced cell by cell in the same order, so a change to one should be made in the other
		/// as well.
		/// </summary>
		private void BuildLayout3()
		{
            // Both outputs are reset first, so calling this again replaces the earlier table
            // instead of appending to it.
            this.ExportText = new StringBuilder();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            string strBirthDtlTok;
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            // The five equal columns line up with the five header labels and with cells 0 to 4 of
            // every day row.
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // UpdateFebruaryDays runs before MonthDays is read, so the February entry is set for
            // the birth year before the lookup.
            CalculationHelpers.UpdateFebruaryDays(this.BirthDate.Year);
            // MonthDays is indexed directly by the 1-based month number, unlike the month-name
            // list, which uses Month - 1.
            int daysInMonth = CalculationHelpers.MonthDays[this.BirthDate.Month];
            // Counts the days from the birth day through the month's end, inclusive. A birth on
            // the 20th of a 31-day month gives 31 - 20 + 1 = 12 rows, and a birth on the 1st gives
            // the full month.
            int dayCount = daysInMonth - this.BirthDate.Day + 1;
            TextBlock textBlock;
            // row starts at -1 and is incremented right after each RowDefinition is added, so it
            // always holds the index of the newest row.
            int row = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // Inside this block, integer overflow in arithmetic and casts throws OverflowException
            // instead of wrapping.
            checked
            {
                // Holds the export form of the title's date part, which uses DateSeparator where
                // the screen shows commas. The variable is reused later as a scratch string for
                // headers and times.
                strBirthDtlTok = "01 " + GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[this.BirthDate.Month - 1] + this.DateSeparator + "   " + this.BirthDate.Year + this.DateSeparator + "  ";
                // Sign indexes 0 and 11 get the full TextSize21 for the numeric runs, and every
                // other sign gets it 3 points smaller. The word runs below always keep TextSize21.
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int)this.fontSettings.TextSize21;
                }
                else
                {
                    this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
                }
                textBlock = new TextBlock();
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 5);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                // The title is made of alternating runs. Digits and punctuation use TextFamily25
                // at TextFontSize, and localized words use TextFamily21 at TextSize21.
                Run run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                run.Text = "01 ";
                run.FontSize = this.TextFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily21;
                // Entries are looked up zero-based, so month 1 reads entry 0 of the DBMonthNm
                // list.
                run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[this.BirthDate.Month - 1];
                run.FontSize = this.fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                // The year is boxed into the object array, and Concat calls its ToString, giving
                // for example ",   1990,  ".
                run.Text = string.Concat(new object[]
                {
                    ",   ",
                    this.BirthDate.Year,
                    ",  "
                });
                run.FontSize = this.TextFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily21;
                // Entry 7 of the lBirthDetails list is the label placed before the latitude value.
                run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7];
                run.FontSize = this.fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
                run.FontSize = this.TextFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily21;
                // The latitude's Direction is mapped by DirectionLbl and cast to int, and that int
                // indexes the DirectionLabels list.
                run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
                run.FontSize = this.fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                this.ChartGrid.Children.Add(textBlock);
                // The export line repeats the title in the same order. Unlike the screen, it
                // writes TimeSeparator in place of " : " and replaces every ":" inside the
                // coordinate with TimeSeparator.
                this.ExportText.Append(strBirthDtlTok + " " + GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7] + " " + this.TimeSeparator + " " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator) + " " + GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + "\r\n");
                // The second title row puts longitude (entry 8) and zone (entry 9) on one line,
                // each followed by its direction label.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 5);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily21;
                run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8];
                run.FontSize = this.fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
                run.FontSize = this.TextFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily21;
                run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
                run.FontSize = this.fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily21;
                run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9];
                run.FontSize = this.fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                run.Text = " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
                run.FontSize = this.TextFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily21;
                // The last direction label gets no trailing space because nothing follows it on
                // this row.
                run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)];
                run.FontSize = this.fontSettings.TextSize21;
                run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                textBlock.Inlines.Add(run);
                this.ChartGrid.Children.Add(textBlock);
                // Mirrors the second title row for export, with the same TimeSeparator
                // substitutions as the first line.
                this.ExportText.Append(string.Concat(new string[]
                {
                    GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8],
                    " ",
                    this.TimeSeparator,
                    " ",
                    DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
                    " ",
                    GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)],
                    " ",
                    GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9],
                    " ",
                    this.TimeSeparator,
                    " ",
                    DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", this.TimeSeparator),
                    " ",
                    GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)],
                    "\r\n"
                }));
                // Row 2 becomes the column header row.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                // Holds one label per grid column. Its length drives the header loop, so it must
                // stay equal to the five columns defined above.
                this.HeaderLabels = new string[]
                {
                GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnAstroGraph"), ref this.resources)[0],
                GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[2],
                GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[3],
                GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangMoonRise"), ref this.resources)[2],
                GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangMoonRise"), ref this.resources)[3]
                };
                // Cleared so it can collect the tab-joined header line for export.
                strBirthDtlTok = "";
                // A byte counter is enough here because the header has only five labels.
                byte headerColumn = 0;
                while ((int)headerColumn < this.HeaderLabels.Length)
                {
                    textBlock = new TextBlock();
                    textBlock.FontSize = this.fontSettings.TextSize22;
                    textBlock.FontFamily = this.fontSettings.TextFamily22;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, (int)headerColumn);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.Text = this.HeaderLabels[(int)headerColumn];
                    this.ChartGrid.Children.Add(textBlock);
                    // Each label is followed by a tab, so five labels produce five tabs.
                    strBirthDtlTok = strBirthDtlTok + this.HeaderLabels[(int)headerColumn] + "\t";
                    headerColumn++;
                }
                // One more tab is added, and no newline is written here. The day loop writes
                // "\r\n" before each row, so the export never ends with a trailing newline.
                this.ExportText.Append(strBirthDtlTok + "\t");
                // Two 1-pixel horizontal rules are added. The first sits at the bottom of row 1,
                // under the title block, and the second at the bottom of row 2, under the header
                // row.
                GridSplitter gridSplitter = new GridSplitter();
                gridSplitter.Height = 1.0;
                gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(gridSplitter, row - 1);
                Grid.SetColumn(gridSplitter, 0);
                Grid.SetColumnSpan(gridSplitter, 5);
                this.ChartGrid.Children.Add(gridSplitter);
                gridSplitter = new GridSplitter();
                gridSplitter.Height = 1.0;
                gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
                gridSplitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                gridSplitter.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(gridSplitter, row);
                Grid.SetColumn(gridSplitter, 0);
                Grid.SetColumnSpan(gridSplitter, 5);
                this.ChartGrid.Children.Add(gridSplitter);
                // One DtType value is reused for every day, and StrToDtType overwrites it from
                // each date string.
                DallaRa.DtType dtType = default(DallaRa.DtType);

                // Day rows use TextSize23 with the same sign-based rule as the title: full size
                // for sign indexes 0 and 11, 3 points smaller otherwise.
                if (this.SignIndex == 0 || this.SignIndex == 11)
                {
                    this.TextFontSize = (int)this.fontSettings.TextSize23;
                }
                else
                {
                    this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
                }


                // Every table read with i must hold at least dayCount entries, or the indexing
                // throws. Day rows start at grid row 3.
                for (int i = 0; i < dayCount; i += 1)
                {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    // The newline is written before each row rather than after it, which ends the
                    // header line and leaves the last day row without a line break.
                    this.ExportText.Append("\r\n");
                    // The date string is parsed only to get its day number for column 0. The
                    // export instead writes the whole date string, with "/" replaced by
                    // slashSeparator.
                    dtType.StrToDtType(this.Dates[i].ToString());
                    textBlock = new TextBlock();
                    textBlock.FontSize = this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    // D2 pads single-digit days, so day 5 shows as "05".
                    textBlock.Text = string.Format("{0:D2}", dtType.Day);
                    this.ChartGrid.Children.Add(textBlock);
                    this.ExportText.Append(this.Dates[i].ToString().Replace("/", this.slashSeparator) + "\t");
                    DallaRa.TmType tmType = default(DallaRa.TmType);
                    // OptCalculationMode picks TimeStrFull over TimeStr to format the stored
                    // double as a time string. The same choice is repeated for the second time
                    // column.
                    if (!DallaRa.GlobalFunction.OptCalculationMode)
                    {
                        strBirthDtlTok = tmType.TimeStr(Convert.ToDouble(this.firstTimeTable[i]));
                    }
                    else
                    {
                        strBirthDtlTok = tmType.TimeStrFull(Convert.ToDouble(this.firstTimeTable[i]));
                    }
                    textBlock = new TextBlock();
                    textBlock.FontSize = this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = strBirthDtlTok;
                    this.ChartGrid.Children.Add(textBlock);
                    // Only the export copy swaps ":" for TimeSeparator. The grid cell keeps the
                    // colon form.
                    this.ExportText.Append(strBirthDtlTok.Replace(":", this.TimeSeparator) + "\t");
                    if (!DallaRa.GlobalFunction.OptCalculationMode)
                    {
                        strBirthDtlTok = tmType.TimeStr(Convert.ToDouble(this.secondTimeTable[i]));
                    }
                    else
                    {
                        strBirthDtlTok = tmType.TimeStrFull(Convert.ToDouble(this.secondTimeTable[i]));
                    }
                    textBlock = new TextBlock();
                    textBlock.FontSize = this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 2);
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = strBirthDtlTok;
                    this.ChartGrid.Children.Add(textBlock);
                    this.ExportText.Append(strBirthDtlTok.Replace(":", this.TimeSeparator) + "\t");
                    textBlock = new TextBlock();
                    textBlock.FontSize = this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 3);
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    // Columns 3 and 4 show the stored entries through ToString with no time
                    // formatting. Only their export copies get the ":" replacement.
                    textBlock.Text = this.firstLabelTable[i].ToString();
                    this.ChartGrid.Children.Add(textBlock);
                    this.ExportText.Append(this.firstLabelTable[i].ToString().Replace(":", this.TimeSeparator) + "\t");
                    textBlock = new TextBlock();
                    textBlock.FontSize = this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 4);
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = this.moonDetailTable[i].ToString();
                    this.ChartGrid.Children.Add(textBlock);
                    this.ExportText.Append(this.moonDetailTable[i].ToString().Replace(":", this.TimeSeparator) + "\t");
                    // After each group of five days a rule is drawn at the bottom of the previous
                    // row. For example, i = 5 is grid row 8, so the border goes under row 7, the
                    // fifth day. Setting hideSeparators suppresses these rules.
                    if (i > 0 && i % 5 == 0 && !this.hideSeparators)
                    {
                        // FrameBorder is overwritten on every group, so the field ends up holding
                        // only the last border added. The earlier borders stay in
                        // ChartGrid.Children.
                        this.FrameBorder = new Border();
                        this.FrameBorder.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                        this.FrameBorder.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                        this.FrameBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        this.FrameBorder.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(this.FrameBorder, row - 1);
                        Grid.SetColumn(this.FrameBorder, 0);
                        Grid.SetColumnSpan(this.FrameBorder, 5);
                        this.ChartGrid.Children.Add(this.FrameBorder);
                    }
                }
                // Adds a 1-pixel vertical rule on the left edge of columns 1 to 4, which separates
                // all five columns. Each rule starts at the header row (row 2), and its row span
                // of row + 1 reaches down to the last day row.
                int separatorColumn = 1;
                while (separatorColumn < 5)
                {
                    gridSplitter = new GridSplitter();
                    gridSplitter.Width = 1.0;
                    gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    gridSplitter.HorizontalAlignment = HorizontalAlignment.Left;
                    gridSplitter.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(gridSplitter, 2);
                    Grid.SetColumn(gridSplitter, separatorColumn);
                    Grid.SetRowSpan(gridSplitter, row + 1);
                    this.ChartGrid.Children.Add(gridSplitter);
                    separatorColumn = checked(separatorColumn + 1);
                }
                // Passes the grid with the first day row (3), the column count (lastColumn + 1 =
                // 5) and the index of the last row that was added.
                int lastColumn = 4;
                this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 3, lastColumn + 1, row);
            }
		}
	}
}

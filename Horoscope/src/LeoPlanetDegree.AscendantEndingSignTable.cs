/*
 * Lays out a table in a WPF Grid and builds a matching tab-separated plain-text copy of it in
 * ExportText, one row for each day from the birth day to the end of that month. The Grid has
 * thirteen columns: a date column followed by twelve value columns. The rows are, in order, a
 * title row with the month, year, latitude, longitude and zone, a row of column headings, and a
 * row of time-part labels. Each day row after them reads its date from DateStrings, its row label
 * from SignIndexes and its twelve values from DegreeRows, all looked up with the same integer key.
 * Values in a narrow band at either end of the 0–24 range are shown twice, once as stored and once
 * shifted by 23.93447. The method finishes by adding border lines and then calls the separator
 * helpers with the final row count.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
        #pragma warning disable 649
        /// <summary>
        /// Shared formatter; every value cell is converted to text through its
        /// FormatDegreeMinuteSecond, which returns the string through an out parameter.
        /// </summary>
        private CalculationHelpers degreeFormatter = new CalculationHelpers();
        /// <summary>
        /// Headings for the twelve value columns, read at indexes 0 to 11, so the array needs at
        /// least twelve entries.
        /// </summary>
        private string[] SignNames;
        /// <summary>
        /// Holds the twelve values of the day row being drawn; BuildChart2 replaces it with the
        /// DegreeRows entry at the start of each row.
        /// </summary>
        private double[] CurrentDegrees2;
        /// <summary>
        /// Point size for numeric runs; BuildChart2 recomputes it before the title row, the label
        /// row and the day rows, so it depends on SignIndex.
        /// </summary>
        private int currentFontSize;
        /// <summary>
        /// Holds the date and second resource labels first, then is overwritten with the three
        /// time-part labels, so its contents depend on how far BuildChart2 has got.
        /// </summary>
        private string[] HeaderLabels;
        /// <summary>
        /// Row labels for the day rows, indexed by the integer stored in SignIndexes for each row.
        /// </summary>
        private string[] SignNames2;
        /// <summary>
        /// Written after the date heading and between the day and month, and used in the export
        /// wherever the grid shows a slash.
        /// </summary>
        private string slashSeparator;
        /// <summary>
        /// Follows the month and the year in the exported title line, where the grid shows commas
        /// instead.
        /// </summary>
        private string DateSeparator;
        /// <summary>
        /// Replaces every ':' in exported numeric text and separates the time-part labels in the
        /// export.
        /// </summary>
        private string TimeSeparator;
        /// <summary>
        /// Only the values 0 and 11 keep the full font sizes; any other value shrinks the numeric
        /// text.
        /// </summary>
        private byte SignIndex;
        private System.Resources.ResourceManager resources;
        /// <summary>
        /// Its Year, Month and Day set the month shown in the title and the number of day rows.
        /// </summary>
        private DallaRa.DtType BirthDate;
        /// <summary>
        /// Keyed by row number 0 to dayCount-1; each value's ToString() must parse with
        /// StrToDtType, or the row cannot be dated.
        /// </summary>
        private System.Collections.Hashtable DateStrings;
        /// <summary>
        /// Keyed like DateStrings; each value goes through Convert.ToInt32 and is then used as an
        /// index into SignNames2.
        /// </summary>
        private System.Collections.Hashtable SignIndexes;
        /// <summary>
        /// Keyed like DateStrings; each value is cast to double[] and must hold at least twelve
        /// values.
        /// </summary>
        private System.Collections.Hashtable DegreeRows;
        /// <summary>
        /// When true, the four extra vertical group borders are skipped, but the separator helper
        /// calls at the end still run.
        /// </summary>
        private bool hideSeparators;
        /// <summary>
        /// Left and right margins applied to most header and value cells so the columns keep the
        /// same padding.
        /// </summary>
        private double marginLeft;
        private double marginRight;
        #pragma warning restore 649

        /// <summary>
        /// Rebuilds ChartGrid and ExportText from scratch. It needs the fields above and the three
        /// Hashtables to be filled first, and it can be called again, because it clears the grid's
        /// children, rows and columns at the start.
        /// </summary>
        private void BuildChart2()
        {
            // A fresh StringBuilder, so the export never keeps text from an earlier build.
            this.ExportText = new System.Text.StringBuilder();
            string text;
            // Clears children and both definition collections, so repeated builds do not pile up
            // rows or columns.
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // Thirteen equal star columns: column 0 for the date and label, columns 1 to 12 for
            // the values, which is why the full-width elements span 13.
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // Runs before MonthDays is read, so the lookup on the next line sees whatever state
            // this call sets for the birth year.
            CalculationHelpers.UpdateFebruaryDays(this.BirthDate.Year);
            // MonthDays is indexed directly by the month number with no minus one.
            int num = CalculationHelpers.MonthDays[(int)this.BirthDate.Month];
            // Number of day rows, counting the birth day itself; for example a 31-day month and
            // Day 20 give 31 - 20 + 1 = 12 rows, keyed 0 to 11.
            int num2 = num - this.BirthDate.Day + 1;
            // ExpandTemplateSegments splits a resource string into an array; element 0 of "Date"
            // becomes the date heading and element 1 of "tPanchangSunRise" becomes the label on
            // the third row.
            this.HeaderLabels = new string[]
            {
                GlobalState.ExpandTemplateSegments(this.resources.GetString("Date"), ref this.resources)[0],
                GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[1]
            };
            // Row counter that starts at -1 and is raised right after each RowDefinition is added,
            // so it always holds the index of the newest row.
            int num3 = -1;
            this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            num3++;
            // Used only in the export, where the month and year are followed by DateSeparator; the
            // grid title builds its own runs with commas.
            string text2 = string.Concat(new object[]
            {
                "01 ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[(int)(this.BirthDate.Month - 1)],
                this.DateSeparator,
                "   ",
                this.BirthDate.Year,
                this.DateSeparator,
                "  "
            });
            // The title's numeric runs use TextSize21 when SignIndex is 0 or 11 and three points
            // less otherwise; for example a size of 16 gives 13.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.currentFontSize = (int)this.fontSettings.TextSize21;
            }
            else
            {
                this.currentFontSize = (int)((double)this.fontSettings.TextSize21 - 3.0);
            }
            TextBlock textBlock = new TextBlock();
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(textBlock, num3);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 13);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The title alternates two styles: numbers use TextFamily25 at the adjustable size,
            // and resource words use TextFamily21 at the fixed TextSize21.
            Run run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            run.Text = "01 ";
            run.FontSize = (double)this.currentFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[(int)(this.BirthDate.Month - 1)];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            run.Text = string.Concat(new object[]
            {
                ",   ",
                this.BirthDate.Year,
                ",  "
            });
            run.FontSize = (double)this.currentFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            // Elements 7, 8 and 9 of the "lBirthDetails" segments label latitude, longitude and
            // zone, in that order.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            // LatLongToStrShort text is shown as is here, while the export swaps its ':' for
            // TimeSeparator.
            run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            run.FontSize = (double)this.currentFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            // DirectionLbl turns the coordinate's Direction into an index into the
            // "DirectionLabels" segments.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            run.FontSize = (double)this.currentFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            run.FontSize = (double)this.currentFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            // The title is a single TextBlock spanning all 13 columns, so it stays centred over
            // the whole table.
            this.ChartGrid.Children.Add(textBlock);
            // Export title line, ending in "\r\n": each label is followed by TimeSeparator in
            // place of the grid's " : ", and coordinate colons are replaced the same way.
            this.ExportText.Append(string.Concat(new string[]
            {
                text2,
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7],
                " ",
                this.TimeSeparator,
                " ",
                GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)],
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8],
                " ",
                this.TimeSeparator,
                " ",
                GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)],
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9],
                " ",
                this.TimeSeparator,
                " ",
                GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", this.TimeSeparator),
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)],
                "\r\n"
            }));
            this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            num3++;
            // A bottom-edge border set to VerticalAlignment.Top sits at the top of the heading
            // row, giving a one-pixel line under the title.
            Border border = new Border();
            border.BorderThickness = new System.Windows.Thickness(0.0, 0.0, 0.0, 1.0);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, num3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            this.ChartGrid.Children.Add(border);
            text = "";
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, num3);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Date heading in column 0; slashSeparator is appended because the day rows below show
            // date/label pairs.
            textBlock.Text = this.HeaderLabels[0] + this.slashSeparator;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            this.ChartGrid.Children.Add(textBlock);
            // Two tabs after the date heading in the export, followed by one tab after each column
            // heading.
            text = text + this.HeaderLabels[0] + this.slashSeparator + "\t\t";
            this.ExportText.Append(text);
            text = "";
            // One bold heading per value column; column i + 1 shows SignNames[i], so heading order
            // is the array order.
            for (int i = 0; i < 12; i++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.FontWeight = System.Windows.FontWeights.Bold;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, num3);
                Grid.SetColumn(textBlock, i + 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = this.SignNames[i];
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(textBlock);
                text = text + this.SignNames[i] + "\t";
            }
            this.ExportText.Append(text);
            this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            num3++;
            textBlock = new TextBlock();
            textBlock.FontSize = this.fontSettings.TextSize22;
            textBlock.FontFamily = this.fontSettings.TextFamily22;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
            Grid.SetRow(textBlock, num3);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Column 0 of the third row takes element 1 of the "tPanchangSunRise" segments, kept
            // in HeaderLabels[1] until the next reassignment.
            textBlock.Text = this.HeaderLabels[1];
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            this.ChartGrid.Children.Add(textBlock);
            text = this.HeaderLabels[1] + "\t";
            // Ends the heading line of the export and starts the label line.
            this.ExportText.Append("\r\n" + text);
            // From here on HeaderLabels holds the "PanchHMS" segments, and indexes 0 to 2 are read
            // as the three time-part labels.
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchHMS"), ref this.resources);
            // The leading tab is an extra empty field after the label's own tab.
            text = "\t";
            // The colons in this row use TextSize22 minus 2 when SignIndex is 0 or 11 and minus 5
            // otherwise, while the labels stay at TextSize22 minus 2.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.currentFontSize = (int)this.fontSettings.TextSize22 - 2;
            }
            else
            {
                this.currentFontSize = (int)((double)this.fontSettings.TextSize22 - 5.0);
            }
            // Each value column gets the same label:label:label heading built from the three
            // time-part labels.
            for (int j = 0; j < 12; j++)
            {
                textBlock = new TextBlock();
                Grid.SetRow(textBlock, num3);
                Grid.SetColumn(textBlock, j + 1);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily22;
                run.Text = this.HeaderLabels[0];
                run.FontSize = this.fontSettings.TextSize22 - 2.0;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                run.Text = ":";
                run.FontSize = (double)this.currentFontSize;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily22;
                run.Text = this.HeaderLabels[1];
                run.FontSize = this.fontSettings.TextSize22 - 2.0;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                run.Text = ":";
                run.FontSize = (double)this.currentFontSize;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily22;
                run.Text = this.HeaderLabels[2];
                run.FontSize = this.fontSettings.TextSize22 - 2.0;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                textBlock.Inlines.Add(run);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(textBlock);
                string str = text;
                // In the export the three labels are joined by TimeSeparator and each column ends
                // with a tab.
                text = string.Concat(new string[]
                {
                    str,
                    this.HeaderLabels[0],
                    this.TimeSeparator,
                    this.HeaderLabels[1],
                    this.TimeSeparator,
                    this.HeaderLabels[2],
                    "\t"
                });
            }
            this.ExportText.Append(text);
            // A bottom-edge border aligned to the bottom of the third row draws the line between
            // the headings and the day rows.
            border = new Border();
            border.BorderThickness = new System.Windows.Thickness(0.0, 0.0, 0.0, 1.0);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, num3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            this.ChartGrid.Children.Add(border);
            // A single struct local that StrToDtType fills again for each row before its Day and
            // Month are read.
            DallaRa.DtType dtType = default(DallaRa.DtType);
            // Day-row numbers use TextSize23 when SignIndex is 0 or 11 and three points less
            // otherwise, while row labels always use TextSize23.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.currentFontSize = (int)this.fontSettings.TextSize23;
            }
            else
            {
                this.currentFontSize = (int)((double)this.fontSettings.TextSize23 - 3.0);
            }
            // One grid row and one export line for each day from the birth day to month end, using
            // keys 0 to dayCount-1 in all three Hashtables.
            for (int k = 0; k < num2; k++)
            {
                this.ChartGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                num3++;
                dtType.StrToDtType(this.DateStrings[k].ToString());
                // Each day row starts on a new export line, which also ends the label line above
                // it.
                this.ExportText.Append("\r\n");
                textBlock = new TextBlock();
                Grid.SetRow(textBlock, num3);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily25;
                // Day and month are zero-padded to two digits, for example day 5 of month 3 gives
                // "05/03/", and the row label follows.
                run.Text = string.Format("{0:D2}/{1:D2}", dtType.Day, dtType.Month) + "/";
                run.FontSize = (double)this.currentFontSize;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.fontSettings.TextFamily23;
                run.Text = this.SignNames2[System.Convert.ToInt32(this.SignIndexes[k])];
                run.FontSize = this.fontSettings.TextSize23;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                textBlock.Inlines.Add(run);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                this.ChartGrid.Children.Add(textBlock);
                // Export mirror of the row label, with slashSeparator in place of both slashes and
                // a tab after it.
                this.ExportText.Append(string.Format("{0:D2}" + this.slashSeparator + "{1:D2}", dtType.Day, dtType.Month) + this.slashSeparator + this.SignNames2[System.Convert.ToInt32(this.SignIndexes[k])] + "\t");
                // The cast needs a double[] stored under key k.
                this.CurrentDegrees2 = (double[])this.DegreeRows[k];
                for (int l = 0; l < 12; l++)
                {
                    // 23.93447 + 0.06553 = 24, so this picks values within 0.06553 of either end
                    // of the 0–24 range; those cells show two values instead of one.
                    if (this.CurrentDegrees2[l] > 23.93447 || this.CurrentDegrees2[l] < 0.06553)
                    {
                        textBlock = new TextBlock();
                        Grid.SetRow(textBlock, num3);
                        Grid.SetColumn(textBlock, l + 1);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        TextBlock textBlock2 = new TextBlock();
                        textBlock2.Margin = new System.Windows.Thickness(1.0, 0.0, 1.0, 0.0);
                        textBlock2.FontSize = (double)this.currentFontSize;
                        textBlock2.FontFamily = this.fontSettings.TextFamily25;
                        textBlock2.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Run run2 = new Run();
                        if (this.CurrentDegrees2[l] > 23.93447)
                        {
                            // High end: the shifted value is shown first; for example 23.95 shows
                            // the text for 0.01553, a slash, and then the text for 23.95.
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[l] - 23.93447, out text);
                            run2 = new Run();
                            run2.Text = text + "/";
                            textBlock2.Inlines.Add(run2);
                            // In the export the shifted value is followed by slashSeparator and a
                            // tab, and the stored value is written after that tab.
                            this.ExportText.Append(text.Replace(":", this.TimeSeparator) + this.slashSeparator + "\t");
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[l], out text);
                            run2 = new Run();
                            run2.Text = text;
                            textBlock2.Inlines.Add(run2);
                            this.ExportText.Append(text.Replace(":", this.TimeSeparator));
                        }
                        else if (this.CurrentDegrees2[l] < 0.06553)
                        {
                            // Low end: the stored value is shown first; for example 0.03 shows the
                            // text for 0.03, then a slash and the text for 23.96447.
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[l], out text);
                            run2 = new Run();
                            run2.Text = text;
                            textBlock2.Inlines.Add(run2);
                            this.ExportText.Append(text.Replace(":", this.TimeSeparator));
                            this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[l] + 23.93447, out text);
                            run2 = new Run();
                            run2.Text = "/" + text;
                            textBlock2.Inlines.Add(run2);
                            // Both low-end values are written as one export field joined by
                            // slashSeparator and ended by a tab.
                            this.ExportText.Append(this.slashSeparator + text.Replace(":", this.TimeSeparator) + "\t");
                        }
                        // The pair sits in a Fill-stretched Viewbox inside the cell's TextBlock,
                        // so the longer double text is scaled to the space the cell gets.
                        Viewbox viewbox2 = new Viewbox();
                        viewbox2.Stretch = System.Windows.Media.Stretch.Fill;
                        viewbox2.Child = textBlock2;
                        textBlock.Inlines.Add(viewbox2);
                        this.ChartGrid.Children.Add(textBlock);
                    }
                    else
                    {
                        // Ordinary values fill one plain TextBlock cell, and the export gets the
                        // same text with TimeSeparator in place of ':' followed by a tab.
                        this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees2[l], out text);
                        textBlock = new TextBlock();
                        textBlock.FontSize = (double)this.currentFontSize;
                        textBlock.FontFamily = this.fontSettings.TextFamily25;
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        Grid.SetRow(textBlock, num3);
                        Grid.SetColumn(textBlock, l + 1);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.Text = text;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                        this.ChartGrid.Children.Add(textBlock);
                        this.ExportText.Append(text.Replace(":", this.TimeSeparator) + "\t");
                    }
                }
            }
            // Four left-edge borders start at row 1 and run to the last day row, at columns 1, 4,
            // 7 and 10, which splits the twelve value columns into groups of three.
            if (!this.hideSeparators)
            {
                for (int m = 0; m < 4; m++)
                {
                    border = new Border();
                    border.BorderThickness = new System.Windows.Thickness(1.0, 0.0, 0.0, 0.0);
                    border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(border, 1);
                    Grid.SetColumn(border, m * 3 + 1);
                    // num3 + 1 rows from row 1 reaches one row past the last day row; Grid clamps
                    // a span that goes past the last row.
                    Grid.SetRowSpan(border, num3 + 1);
                    this.ChartGrid.Children.Add(border);
                }
            }
            // Value-column count passed to both separator helpers.
            int num4 = 12;
            // Receives start row 1, the row count num3 + 1 and the twelve value columns, after all
            // cells are in place.
            this.AddVerticalSeparators(ref this.ChartGrid, 1, num3 + 1, num4);
            // Receives row 3, which is the first day row, a column count of 13 and the last row
            // index num3.
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 3, num4 + 1, num3);
        }
    }
}

/*
 * Builds two tables inside the LeoPlanetDegree control's ChartGrid and, alongside each, a
 * tab-separated plain-text copy in ExportText. RenderBirthDetails2 makes a two-column table: a
 * latitude title row, a header row, then one row per entry of DateNumbers and PlanetDegrees.
 * RenderPlanetTable2 makes a fourteen-column table: a title row with latitude, longitude and zone,
 * a header row with date, sign and twelve planet names, then one row for each day from the birth
 * day to the end of the birth month. Both rebuild the grid from scratch and overwrite the shared
 * fields TextFontSize, HeaderLabels and ExportText, so only the last table rendered stays in them.
 * The row arrays must already be filled before either method runs.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows;
using System.Text;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Windows.Controls.Primitives;
using DallaRa;

namespace Horoscope
{
	public sealed partial class LeoPlanetDegree : UserControl
	{
		/// <summary>
		/// Renders the two-column table and its export text, reading DateNumbers and PlanetDegrees
		/// by the same row index j for j from 0 to rowCount - 1, so both must hold at least that
		/// many entries.
		/// </summary>
		private void RenderBirthDetails2()
		{
            // A new builder on each call, so the export text holds only this table and nothing
            // from an earlier render.
            ExportText = new StringBuilder();
            // Children, rows and columns are all cleared so that cells, splitters and row
            // definitions from the previous table cannot mix into this layout.
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // Column 0 holds the formatted DateNumbers value and column 1 the formatted
            // PlanetDegrees value of each row.
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Integer division sets the number of data rows: a MinNextSet of 10 gives 144 rows and
            // 7 gives 205 (the remainder is dropped); a MinNextSet of zero throws
            // DivideByZeroException.
            int rowCount = 1440 / this.panchang.MinNextSet;
            TextBlock textBlock;
            // Starts at -1 and is incremented right after each RowDefinition is added, so it
            // always holds the index of the newest row and ends as the index of the last data row.
            int row = -1;
            // Only the first two segments of this list are used, as the two column headers of row
            // 1.
            this.HeaderLabels = GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchAscSidTable"), ref this.resources);
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // Sign index 0 or 11 gets the full title size, any other sign gets 3 less, truncated
            // to int: a TextSize21 of 18.5 gives 18 for signs 0 and 11 and 15 for the rest.
            if (this.SignIndex == 0)
            {
				this.TextFontSize = (int)this.fontSettings.TextSize21;
            } else
            {
				if (this.SignIndex == 11)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize21;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3d);
				}
            }
            // The title cell spans both columns of row 0 and is centred across the table.
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Run run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            // Segment 7 of the birth-details list is the label in front of the latitude; the label
            // runs use the full TextSize21, while the number run uses the reduced TextFontSize.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[7];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            // On screen the latitude is preceded by a literal " : " and keeps the colons that
            // LatLongToStrShort produces.
            run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            // The latitude direction is mapped by DirectionLbl to an index into the
            // DirectionLabels segments, which supplies the localized direction word.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            this.ChartGrid.Children.Add(textBlock);
            // The export line carries the same title text but puts TimeSeparator in place of the
            // ":" before the value and inside it, and ends with CRLF so the header follows on its
            // own line.
            this.ExportText.Append(string.Concat(new string[]
            {
				GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[7],
				" ",
				this.TimeSeparator,
				" ",
				GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
				" ",
				GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)],
				"\r\n"
            }));
            // Row 1 is the header row.
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            int i = 0;
            string value = "";
            // Writes HeaderLabels[0] and HeaderLabels[1] into columns 0 and 1, one cell per pass.
            while (i < 2)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, i);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.HeaderLabels[i];
                this.ChartGrid.Children.Add(textBlock);
                // Each header is followed by a tab, and no newline is added here; the data loop
                // supplies the line break before each row.
                value = value + this.HeaderLabels[i] + "\t";
                i++;
            }
            this.ExportText.Append(value);
            // A 1-pixel horizontal line at the bottom of row 1, spanning both columns, divides the
            // headers from the data.
            GridSplitter gridSplitter = new GridSplitter();
            gridSplitter.Height = 1.0;
            gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(gridSplitter, row);
            Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 2);
            this.ChartGrid.Children.Add(gridSplitter);
            // The data rows repeat the sign-based size choice using TextSize23, and this
            // overwrites the title-row value held in TextFontSize.
            if (this.SignIndex == 0)
            {
				this.TextFontSize = (int)this.fontSettings.TextSize23;
            } else
            {
				if (this.SignIndex == 11)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3d);
				}
            }
            int j = 0;
            // One grid row per data entry; rows are numbered from 2 because rows 0 and 1 hold the
            // title and headers.
            while (j < rowCount)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                // The CRLF is written before the row, not after it, so the header line ends
                // cleanly and the export has no trailing line break after the last row.
                this.ExportText.Append("\r\n");
                // Column 0 text comes from DateNumbers[j] through FormatMinuteSecondRounded and is
                // left-aligned.
                value = this.degreeFormatter.FormatMinuteSecondRounded(this.DateNumbers[j]);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = value;
                this.ChartGrid.Children.Add(textBlock);
                // Export cells use TimeSeparator in place of ":", and each is followed by a tab,
                // so every export row ends with a tab.
                this.ExportText.Append(value.Replace(":", this.TimeSeparator) + "\t");
                // Column 1 text comes from PlanetDegrees[j] through FormatZodiacPosition, drawn in
                // ThemeColor10 to stand apart from column 0.
                value = this.degreeFormatter.FormatZodiacPosition(this.PlanetDegrees[j]);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new System.Windows.Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = value;
                this.ChartGrid.Children.Add(textBlock);
                this.ExportText.Append(value.Replace(":", this.TimeSeparator) + "\t");
                j++;
            }
            // A 1-pixel vertical line along the left edge of column 1 separates the two columns
            // from the header row down.
            gridSplitter = new GridSplitter();
            gridSplitter.Width = 1.0;
            gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
            gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(gridSplitter, 1);
            Grid.SetColumn(gridSplitter, 1);
            // A span of row + 1 counted from row 1 reaches at least to the last data row.
            Grid.SetRowSpan(gridSplitter, row + 1);
            this.ChartGrid.Children.Add(gridSplitter);
            int lastColumn = 1;
            // Passes row 2 as the first data row, 2 as the column count (lastColumn + 1) and the
            // final row index.
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 2, lastColumn + 1, row);
        }

        /// <summary>
        /// Renders the month table: title, headers, then one row per day from BirthDate.Day through
        /// the last day of the birth month, with a date, a sign name and twelve planet positions on
        /// each row.
        /// </summary>
        private void RenderPlanetTable2()
        {
            ExportText = new StringBuilder();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // Fourteen columns: 0 for the date, 1 for the sign, and 2 through 13 for planets 1
            // through 12 (column = planet + 1).
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Runs before MonthDays is read so that the February entry matches BirthDate.Year.
            CalculationHelpers.UpdateFebruaryDays(this.BirthDate.Year);
            // MonthDays is indexed directly by the month number, 1 through 12, with no offset.
            int daysInMonth = CalculationHelpers.MonthDays[this.BirthDate.Month];
            // Counts the birth day itself: a birth on the 20th of a 31-day month gives 31 - 20 + 1
            // = 12 rows, and a birth on the last day gives 1.
            int remainingDays = daysInMonth - this.BirthDate.Day + 1;
            // The headers for columns 0 and 1; the planet columns take their headers from
            // planetNames further down.
            this.HeaderLabels = new string[]
            {
				GlobalState.ExpandTemplateSegments(this.resources.GetString("Date"), ref resources)[0],
				GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref resources)[1]
            };
            TextBlock textBlock;
            int row = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The same sign-based size choice as in RenderBirthDetails2: sign 0 or 11 gets full
            // TextSize21, any other sign 3 less.
            if (this.SignIndex == 0)
            {
				this.TextFontSize = (int)this.fontSettings.TextSize21;
            } else
            {
				if (this.SignIndex == 11)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize21;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3d);
				}
            }
            string value = "";
            // This string is used only for the export line; the screen title below is built run by
            // run and uses a literal "," where this uses DateSeparator.
            value = "01 " + GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref resources)[this.BirthDate.Month - 1] + this.DateSeparator + "   " + this.BirthDate.Year + this.DateSeparator + "  ";
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 14);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Run run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            // The day in the title is always written as "01", whatever BirthDate.Day is.
            run.Text = "01 ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            // Months are 1-based and the DBMonthNm segment list is 0-based, hence Month - 1;
            // January reads segment 0.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref resources)[this.BirthDate.Month - 1];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            // Adds a literal comma, the year, and a second comma in front of the location details.
            run.Text = "" + "" + "," + "   " + this.BirthDate.Year + "," + "  ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            // Segments 7, 8 and 9 of the birth-details list label latitude, longitude and zone;
            // each is followed by its value run and a direction word.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[7];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            // Each direction word except the last (zone) gets a trailing space so it does not run
            // into the next label.
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)] + " ";
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[8];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)] + " ";
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[9];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily25;
            run.Text = " : " + GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ";
            run.FontSize = this.TextFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.fontSettings.TextFamily21;
            run.Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)];
            run.FontSize = this.fontSettings.TextSize21;
            run.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            this.ChartGrid.Children.Add(textBlock);
            // The export title joins the date string with the three location parts, using
            // TimeSeparator in the same way as the single-value title of RenderBirthDetails2, and
            // ends with CRLF.
            this.ExportText.Append(string.Concat(new string[]
            {
					value,
					" ",
					GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[7],
					" ",
					this.TimeSeparator,
					" ",
					GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
					" ",
					GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Latitude.Direction)],
					" ",
					GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[8],
					" ",
					this.TimeSeparator,
					" ",
					GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
					" ",
					GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Longitude.Direction)],
					" ",
					GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref resources)[9],
					" ",
					this.TimeSeparator,
					" ",
					GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", this.TimeSeparator),
					" ",
					GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref resources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.ActiveSet.Zone.Direction)],
					"\r\n"
            }));
            // Row 1 is the header row; this splitter draws its top edge across all 14 columns,
            // under the title.
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            GridSplitter gridSplitter = new GridSplitter();
            gridSplitter.Height = 1.0;
            gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(gridSplitter, row);
            Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 14);
            this.ChartGrid.Children.Add(gridSplitter);
            value = "";
            byte column = 0;
            // Date and sign headers in columns 0 and 1, written in bold with a trailing tab in the
            // export text.
            while ((int)column < 2)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
				textBlock.FontFamily = this.fontSettings.TextFamily22;
				textBlock.FontWeight = FontWeights.Bold;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)column);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = this.HeaderLabels[(int)column];
                this.ChartGrid.Children.Add(textBlock);
                value = value + this.HeaderLabels[(int)column] + "\t";
                column += 1;
            }
            this.ExportText.Append(value);
            value = "";
            byte planet = 1;
            // Planets 1 through 12 fill columns 2 through 13; index 0 of planetNames is not read
            // here.
            while ((int)planet < 13)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.fontSettings.TextSize22;
                textBlock.FontFamily = this.fontSettings.TextFamily22;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)(planet + 1));
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = this.planetNames[(int)planet];
                this.ChartGrid.Children.Add(textBlock);
                // The export header takes its names from aize, not planetNames, so the exported
                // planet headers can differ from the ones shown.
                value = value + this.aize[(int)planet] + "\t";
                planet += 1;
            }
            this.ExportText.Append(value);
            // Together with the top splitter, this bottom line frames the header row.
            gridSplitter = new GridSplitter();
            gridSplitter.Height = 1.0;
            gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31);
            gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(gridSplitter, row);
            Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 14);
            this.ChartGrid.Children.Add(gridSplitter);
            // The data rows use TextSize23 with the same sign rule, overwriting the title-row
            // value of TextFontSize.
            if (this.SignIndex == 0)
            {
				this.TextFontSize = (int)this.fontSettings.TextSize23;
            } else
            {
				if (this.SignIndex == 11)
				{
					this.TextFontSize = (int)this.fontSettings.TextSize23;
				}
				else
				{
					this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3d);
				}
            }
            int day = 0;
            // Day d is drawn on grid row d + 2, and DateStrings, SignIndexes, LongitudeRows and
            // DegreeRows must each hold at least remainingDays entries.
            while (day < remainingDays)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                // As in the other table, the line break comes before each row, so the header line
                // ends without one and the last data row has none after it.
                this.ExportText.Append("\r\n");
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.TextFontSize;
                textBlock.FontFamily = this.fontSettings.TextFamily25;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.Margin = new System.Windows.Thickness(5.0, 0.0, 5.0, 0.0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = this.DateStrings[day].ToString();
                this.ChartGrid.Children.Add(textBlock);
                this.ExportText.Append(this.DateStrings[day].ToString() + "\t");
                textBlock = new TextBlock();
                // The sign cell uses TextSize23 and TextFamily23 directly, so it ignores the
                // sign-based reduction in TextFontSize.
                textBlock.FontSize = this.fontSettings.TextSize23;
                textBlock.FontFamily = this.fontSettings.TextFamily23;
                textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                textBlock.Margin = new System.Windows.Thickness(5.0, 0.0, 5.0, 0.0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                // SignIndexes[day] is converted to int and used as the index into SignNames2.
                textBlock.Text = this.SignNames2[System.Convert.ToInt32(this.SignIndexes[day])];
                this.ChartGrid.Children.Add(textBlock);
                this.ExportText.Append(this.SignNames2[System.Convert.ToInt32(this.SignIndexes[day])] + "\t");
                // Each LongitudeRows entry must be a double[] and each DegreeRows entry an int[],
                // or the cast throws InvalidCastException; both are kept in fields for the inner
                // loop.
                this.CurrentDegrees = (double[])this.LongitudeRows[day];
                this.CurrentDegreeRow = (int[])this.DegreeRows[day];
                // Index i is the planet number and must match the header loop, so both row arrays
                // need at least 13 elements; index 0 is not read.
                for (int i = 1; i < 13; i++)
                {
                    this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees[i], out value);
                    textBlock = new TextBlock();
                    textBlock.FontSize = (double)this.TextFontSize;
                    textBlock.FontFamily = this.fontSettings.TextFamily25;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, i + 1);
                    textBlock.Margin = new System.Windows.Thickness(5.0, 0.0, 5.0, 0.0);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    // The cell is the DegreeRows value padded to two digits, a colon, then the
                    // formatted longitude: a DegreeRows value of 7 gives "07:" followed by the
                    // FormatDegreeMinuteSecond text.
                    textBlock.Text = string.Format("{0:D2}", Convert.ToInt32(this.CurrentDegreeRow[i])) + ":" + value;
                    this.ChartGrid.Children.Add(textBlock);
                    // The export cell puts TimeSeparator in place of both the added colon and any
                    // colons inside the formatted value.
                    this.ExportText.Append(string.Format("{0:D2}", Convert.ToInt32(this.CurrentDegreeRow[i])) + this.TimeSeparator + value.Replace(":", this.TimeSeparator) + "\t");
                }
                // Marks a group of five days: when day is 5 a bottom border goes under row 6 (day
                // 4), at 10 under day 9, and so on; setting hideSeparators turns these borders
                // off.
                if (day > 0 && day % 5 == 0 && !this.hideSeparators)
                {
                    Border rowBorder = new Border();
                    rowBorder.BorderThickness = new System.Windows.Thickness(0.0, 0.0, 0.0, 1.0);
                    rowBorder.BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                    rowBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    rowBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    // row - 1 is the previous day's row, so the line falls between the fifth day
                    // of a group and the first day of the next.
                    Grid.SetRow(rowBorder, row - 1);
                    Grid.SetColumn(rowBorder, 0);
                    Grid.SetColumnSpan(rowBorder, 14);
                    this.ChartGrid.Children.Add(rowBorder);
                }
                day++;
            }
            // Vertical lines at the left edge of columns 1 through 13, one between each pair of
            // neighbouring columns, from the header row down.
            byte separatorColumn = 1;
            while ((int)separatorColumn < 14)
            {
                gridSplitter = new GridSplitter();
                gridSplitter.Width = 1.0;
                gridSplitter.Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33);
                gridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                gridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(gridSplitter, 1);
                Grid.SetColumn(gridSplitter, (int)separatorColumn);
                Grid.SetRowSpan(gridSplitter, row + 1);
                this.ChartGrid.Children.Add(gridSplitter);
                separatorColumn += 1;
            }
            int lastColumn = 13;
            // Passes row 2 as the first data row, 14 as the column count (lastColumn + 1) and the
            // final row index.
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 2, lastColumn + 1, row);
        }
    }
}

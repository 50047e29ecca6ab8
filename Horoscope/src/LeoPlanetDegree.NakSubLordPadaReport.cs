/*
 * Builds a tabular report of nine planets over a run of days, both as WPF elements inside
 * ChartGrid and as tab-separated text in ExportText. BuildChart3 rebuilds everything from scratch
 * on each call. It lays out a 19-column grid with one header row, one column-label row and one row
 * per day, from the birth day to the end of its month. The per-day values are read from
 * collections the caller must already have filled: DateStrings, SignIndexes, LongitudeRows,
 * DegreeRows, NakshatraRows and SubLordRows. The header and export strings come from resource
 * templates through GlobalState.ExpandTemplateSegments, and the fonts, sizes and colours come from
 * fontSettings and GlobalState.FontScheme.
 */
using System;
using System.Resources;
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
        /// <summary>
        /// Column 0 holds the date. Each planet k (0 to 8) then uses two columns: column 2k+1 shows
        /// its degree value, and column 2k+2 shows the two names looked up from Nakshatras and
        /// Padas. That is why 19 columns are created and why every full-width element spans 19.
        /// </summary>
        private void BuildChart3()
        {
            // ExportText is replaced rather than appended to, and the grid's children, rows and
            // columns are all cleared, so calling this method again does not stack a second table
            // on the first.
            this.ExportText = new StringBuilder();
            this.ChartGrid.Children.Clear();
            this.ChartGrid.RowDefinitions.Clear();
            this.ChartGrid.ColumnDefinitions.Clear();
            Viewbox viewbox = new Viewbox
            {
                Stretch = Stretch.Uniform
            };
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
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // UpdateFebruaryDays is given the birth year before MonthDays is read, so the day
            // count below depends on this call coming first.
            CalculationHelpers.UpdateFebruaryDays(this.BirthDate.Year);
            // MonthDays is indexed by the month number itself, while month names below use Month -
            // 1.
            int daysInMonth = CalculationHelpers.MonthDays[(int)this.BirthDate.Month];
            // Counts the rows from the birth day through the last day of its month, inclusive. For
            // example, a 31-day month and a birth day of 20 give 31 - 20 + 1 = 12 rows.
            // DateStrings, SignIndexes and every *Rows collection must hold at least this many
            // entries.
            int dayCount = daysInMonth - (int)this.BirthDate.Day + 1;
            // HeaderLabels[0] joins segment 0 of the "Date" template and segment 1 of the
            // "tPanchangSunRise" template with slashSeparator. It labels column 0. HeaderLabels[1]
            // is segment 5 of "PrnPanchRahuRpt" and labels each planet's second column.
            this.HeaderLabels = new string[]
            {
                GlobalState.ExpandTemplateSegments(this.resources.GetString("Date"), ref this.resources)[0] + this.slashSeparator + GlobalState.ExpandTemplateSegments(this.resources.GetString("tPanchangSunRise"), ref this.resources)[1],
                GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnPanchRahuRpt"), ref this.resources)[5]
            };
            // The row counter starts at -1, and each RowDefinition added is followed by row++.
            // That keeps row equal to the index of the newest row: 0 for the title, 1 for the
            // column labels, and 2 onward for the days.
            int row = -1;
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // text accumulates the plain-text version of the title line for ExportText. The
            // TextBlock built further down shows the same content, split into separately styled
            // runs.
            string text = string.Concat(new object[]
            {
                "01 ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[(int)(this.BirthDate.Month - 1)],
                this.DateSeparator,
                "   ",
                this.BirthDate.Year,
                this.DateSeparator,
                "  "
            });
            // TextFontSize is a shared field. Here it sizes the numeric runs of the title.
            // SignIndex 0 or 11 keeps the full TextSize21, and any other sign uses 3 points less.
            // The int cast truncates, so 16.5 becomes 13.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.TextFontSize = (int)this.fontSettings.TextSize21;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize21 - 3.0);
            }
            // Indexes below 10 select an AyanamsaNames entry directly. Larger indexes use
            // AyanamsaNames[10] followed by the offset, so an index of 12 gives AyanamsaNames[10]
            // followed by "2".
            if (DallaRa.GlobalFunction.OptAyanamsaIndex < 10)
            {
                text += this.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndex];
                text += " ";
                text += this.AyanamsaSuffixes[1];
                text += " ";
                text += this.TimeSeparator;
                text += " ";
            }
            else
            {
                text = string.Concat(new object[]
                {
                    text,
                    this.AyanamsaNames[10],
                    DallaRa.GlobalFunction.OptAyanamsaIndex - 10,
                    " ",
                    this.AyanamsaSuffixes[1],
                    " ",
                    this.TimeSeparator,
                    " "
                });
            }
            string value;
            // The formatted longitude goes into the export with every ":" replaced by
            // TimeSeparator. The on-screen run at 156 formats it again and keeps the colons.
            this.degreeFormatter.FormatSignedHms(this.Longitude, out value);
            text += value.Replace(":", this.TimeSeparator);
            TextBlock textBlock = new TextBlock();
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            // The title spans all 19 columns so it centres over the whole table.
            Grid.SetColumnSpan(textBlock, 19);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            // The header alternates two fonts. TextFamily25, sized by TextFontSize, is used for numbers
            // and punctuation, and TextFamily21 at TextSize21 for localized words. Keep that
            // pairing when adding runs.
            Run run = new Run
            {
                FontFamily = this.fontSettings.TextFamily25,
                Text = "01 ",
                FontSize = (double)this.TextFontSize,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DBMonthNm"), ref this.resources)[(int)(this.BirthDate.Month - 1)],
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily25,
                Text = ",   " + this.BirthDate.Year + ",  ",
                FontSize = (double)this.TextFontSize,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            // Rebuilds the ayanamsa label on its own, using the same branch as 74, so it can sit
            // in its own TextFamily21 run. The combined string in text cannot be reused for this
            // because it already contains the number runs.
            string label;
            if (DallaRa.GlobalFunction.OptAyanamsaIndex < 10)
            {
                label = this.AyanamsaNames[(int)DallaRa.GlobalFunction.OptAyanamsaIndex] + " " + this.AyanamsaSuffixes[1];
            }
            else
            {
                label = string.Concat(new object[]
                {
                    this.AyanamsaNames[10],
                    DallaRa.GlobalFunction.OptAyanamsaIndex - 10,
                    " ",
                    this.AyanamsaSuffixes[1]
                });
            }
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = label,
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            // label is reused here to receive the formatted longitude, replacing the ayanamsa
            // label already placed in the run above.
            this.degreeFormatter.FormatSignedHms(this.Longitude, out label);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily25,
                Text = " : " + label + " ",
                FontSize = (double)this.TextFontSize,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7],
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily25,
                Text = " : " + DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort() + " ",
                FontSize = (double)this.TextFontSize,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            // DirectionLbl turns the coordinate's Direction into an index into the DirectionLabels
            // template segments. The same lookup is repeated for longitude at 205 and for zone at
            // 229.
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " ",
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8],
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily25,
                Text = " : " + DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort() + " ",
                FontSize = (double)this.TextFontSize,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)] + " ",
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9],
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily25,
                Text = " : " + DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort() + " ",
                FontSize = (double)this.TextFontSize,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            // The zone direction run is the last one on the title line, so it omits the trailing
            // space that the other direction runs carry.
            run = new Run
            {
                FontFamily = this.fontSettings.TextFamily21,
                Text = GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)],
                FontSize = this.fontSettings.TextSize21,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05)
            };
            textBlock.Inlines.Add(run);
            this.ChartGrid.Children.Add(textBlock);
            // The export title line matches the screen title, except that the separators after
            // each label are TimeSeparator rather than the " : " shown on screen, and coordinate
            // colons are also swapped for TimeSeparator. It ends with CRLF so the column-label
            // line starts fresh.
            this.ExportText.Append(string.Concat(new string[]
            {
                text,
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[7],
                " ",
                this.TimeSeparator,
                " ",
                DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)],
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[8],
                " ",
                this.TimeSeparator,
                " ",
                DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStrShort().Replace(":", this.TimeSeparator),
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)],
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("lBirthDetails"), ref this.resources)[9],
                " ",
                this.TimeSeparator,
                " ",
                DallaRa.GlobalFunction.ActiveSet.Zone.LatLongToStrShort().Replace(":", this.TimeSeparator),
                " ",
                GlobalState.ExpandTemplateSegments(this.resources.GetString("DirectionLabels"), ref this.resources)[DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Zone.Direction)],
                "\r\n"
            }));
            this.ChartGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            // A 1-pixel splitter aligned to the top of row 1 draws the rule between the title and
            // the column labels. Its twin at 338 is aligned to the bottom of the same row.
            GridSplitter gridSplitter = new GridSplitter
            {
                Height = 1.0,
                Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Top
            };
            Grid.SetRow(gridSplitter, row);
            Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 19);
            this.ChartGrid.Children.Add(gridSplitter);
            textBlock = new TextBlock
            {
                FontSize = this.fontSettings.TextSize22,
                FontFamily = this.fontSettings.TextFamily22,
                FontWeight = System.Windows.FontWeights.Bold,
                Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
            };
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
            textBlock.Text = this.HeaderLabels[0];
            this.ChartGrid.Children.Add(textBlock);
            // The export label line starts with the date label and a tab. The planet name and
            // label pairs from 335 follow on the same line, with no newline in between, because
            // each data row at 361 writes its own leading CRLF.
            this.ExportText.Append(this.HeaderLabels[0] + "\t");
            // Puts HeaderLabels[1] into the even columns 2, 4, … 18, right-aligned. Together with
            // the planet names in the odd columns from the next loop, each planet gets a
            // two-column heading.
            for (byte column = 1; column <= 9; column += 1)
            {
                textBlock = new TextBlock
                {
                    FontSize = this.fontSettings.TextSize22,
                    FontFamily = this.fontSettings.TextFamily22,
                    FontWeight = System.Windows.FontWeights.Bold,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                };
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)(2 * column));
                textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.Text = this.HeaderLabels[1];
                this.ChartGrid.Children.Add(textBlock);
            }
            for (byte planet = 0; planet < 9; planet += 1)
            {
                textBlock = new TextBlock
                {
                    FontSize = this.fontSettings.TextSize22,
                    FontFamily = this.fontSettings.TextFamily22,
                    FontWeight = System.Windows.FontWeights.Bold,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03)
                };
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)(2 * planet + 1));
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                // planetNames is read from index 1, so entry 0 is never used as a column heading.
                textBlock.Text = this.planetNames[(int)(planet + 1)];
                this.ChartGrid.Children.Add(textBlock);
            }
            // In the export header each planet name is followed by a tab and then the mansion
            // label, which is also followed by a tab. This gives one name or label per data
            // column.
            string header = "";
            for (byte index = 0; index < 9; index += 1)
            {
                header = header + this.planetNames[(int)(index + 1)] + "\t" + this.HeaderLabels[1] + "\t";
            }
            this.ExportText.Append(header);
            gridSplitter = new GridSplitter
            {
                Height = 1.0,
                Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor31),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Bottom
            };
            Grid.SetRow(gridSplitter, row);
            Grid.SetColumn(gridSplitter, 0);
            Grid.SetColumnSpan(gridSplitter, 19);
            this.ChartGrid.Children.Add(gridSplitter);
            // TextFontSize is reassigned for the data rows, from TextSize23, using the same sign
            // rule as 66. Runs below that use TextFamily25 take this value, and TextFamily23 runs
            // use TextSize23 unchanged.
            if (this.SignIndex == 0 || this.SignIndex == 11)
            {
                this.TextFontSize = (int)this.fontSettings.TextSize23;
            }
            else
            {
                this.TextFontSize = (int)(this.fontSettings.TextSize23 - 3.0);
            }
            // Each iteration adds one grid row for one day. Because every row begins with CRLF
            // instead of ending with it, the export has no trailing newline, and each line ends
            // with a tab.
            for (int i = 0; i < dayCount; i++)
            {
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                row++;
                this.ExportText.Append("\r\n");
                textBlock = new TextBlock();
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                // The date cell pads the day to two digits, so "7" becomes "07". On screen it is
                // followed by "/" and the sign name. The export at 385 uses slashSeparator in
                // place of "/".
                run = new Run
                {
                    FontFamily = this.fontSettings.TextFamily25,
                    Text = string.Format("{0:D2}", Convert.ToInt32(this.DateStrings[i])) + "/",
                    FontSize = (double)this.TextFontSize,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                };
                textBlock.Inlines.Add(run);
                run = new Run
                {
                    FontFamily = this.fontSettings.TextFamily23,
                    Text = this.SignNames2[Convert.ToInt32(this.SignIndexes[i])],
                    FontSize = this.fontSettings.TextSize23,
                    Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                };
                textBlock.Inlines.Add(run);
                this.ChartGrid.Children.Add(textBlock);
                this.ExportText.Append(string.Format("{0:D2}", Convert.ToInt32(this.DateStrings[i])) + this.slashSeparator + this.SignNames2[Convert.ToInt32(this.SignIndexes[i])] + "\t");
                // These four shared fields are pointed at day i's arrays. The casts throw if an
                // entry is not a double[] or byte[]. Each array needs at least 10 elements,
                // because index 0 is skipped and indexes 1 to 9 are read.
                this.CurrentDegrees = (double[])this.LongitudeRows[i];
                this.DegreeParts = (byte[])this.DegreeRows[i];
                this.Nakshatras = (byte[])this.NakshatraRows[i];
                this.Padas = (byte[])this.SubLordRows[i];
                int column2 = 0;
                // j runs from 1 to 9 for the nine planets, while column2 runs from 0 to 8 to place
                // them. The two counters stay one apart.
                for (int j = 1; j < 10; j++)
                {
                    // text is overwritten here with the formatted degree. This is only harmless
                    // because the title string it held has already been written to ExportText at
                    // 238.
                    this.degreeFormatter.FormatDegreeMinuteSecond(this.CurrentDegrees[j], out text);
                    textBlock = new TextBlock
                    {
                        FontSize = (double)this.TextFontSize,
                        FontFamily = this.fontSettings.TextFamily25,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                    };
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 2 * column2 + 1);
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    // The degree cell prefixes DegreeParts[j], padded to two digits and followed
                    // by ":", to the formatted degree, so a value of 3 gives "03:". The export
                    // line applies the same layout but uses TimeSeparator in place of every colon.
                    textBlock.Text = string.Format("{0:D2}", Convert.ToInt32(this.DegreeParts[j])) + ":" + text;
                    this.ChartGrid.Children.Add(textBlock);
                    this.ExportText.Append(string.Format("{0:D2}", Convert.ToInt32(this.DegreeParts[j])) + this.TimeSeparator + text.Replace(":", this.TimeSeparator) + "\t");
                    textBlock = new TextBlock();
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 2 * column2 + 2);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(this.marginLeft, 0.0, this.marginRight, 0.0);
                    // The Nakshatras and Padas bytes are used as indexes into planetNames, so each
                    // value must fall within that array's bounds.
                    run = new Run
                    {
                        FontFamily = this.fontSettings.TextFamily23,
                        Text = this.planetNames[(int)this.Nakshatras[j]],
                        FontSize = this.fontSettings.TextSize23,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                    };
                    textBlock.Inlines.Add(run);
                    run = new Run
                    {
                        FontFamily = this.fontSettings.TextFamily25,
                        Text = "/",
                        FontSize = (double)this.TextFontSize,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                    };
                    textBlock.Inlines.Add(run);
                    run = new Run
                    {
                        FontFamily = this.fontSettings.TextFamily23,
                        Text = this.planetNames[(int)this.Padas[j]],
                        FontSize = this.fontSettings.TextSize23,
                        Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10)
                    };
                    textBlock.Inlines.Add(run);
                    this.ChartGrid.Children.Add(textBlock);
                    // Each planet adds two tab-terminated fields to the export, the degree and the
                    // name pair. With the date field, that gives 19 fields per line, matching the
                    // grid's columns.
                    this.ExportText.Append(this.planetNames[(int)this.Nakshatras[j]] + this.slashSeparator + this.planetNames[(int)this.Padas[j]] + "\t");
                    column2++;
                }
                // Every fifth day draws a rule under the previous row, unless hideSeparators is
                // set. For example, i = 5 is row 7, so the border lands at the bottom of row 6,
                // under the fifth day. With i = 10, it falls under the tenth day.
                if (i > 0 && i % 5 == 0 && !this.hideSeparators)
                {
                    Border border = new Border
                    {
                        BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0),
                        BorderBrush = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33),
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Bottom
                    };
                    Grid.SetRow(border, row - 1);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, 19);
                    this.ChartGrid.Children.Add(border);
                }
            }
            // Draws 1-pixel vertical lines on the left edge of columns 1 to 18. They start at the
            // column-label row and span down through the data rows, so the title row stays
            // undivided.
            for (byte line = 1; line < 19; line += 1)
            {
                gridSplitter = new GridSplitter
                {
                    Width = 1.0,
                    Background = new SolidColorBrush(GlobalState.FontScheme.ThemeColor33),
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    VerticalAlignment = System.Windows.VerticalAlignment.Stretch
                };
                Grid.SetRow(gridSplitter, 1);
                Grid.SetColumn(gridSplitter, (int)line);
                Grid.SetRowSpan(gridSplitter, row + 1);
                this.ChartGrid.Children.Add(gridSplitter);
            }
            int fnt = 18;
            // row now holds the index of the last data row, and it is passed along with 2 and fnt
            // + 1, which is 19, to draw the remaining horizontal separators.
            this.AddHorizontalSeparatorsFrom(ref this.ChartGrid, 2, fnt + 1, row);
            return;
        }
    }
}

/*
 * Builds one printed page that holds an ascendant table for a single latitude. The table is a WPF
 * Grid, wrapped in an outer Border, a Viewbox and a margin frame, and the frame is added to Page.
 * Font sizes are scaled by the smaller of the column and row scales and then picked by ChartType,
 * which also switches the title and header texts between two label sets. The values come from a
 * fixed birth set with only the latitude changed, published through GlobalFunction.ActiveSet
 * before Astronomy and Panchang are asked for ascendant times and degrees. The global ayanamsa
 * option is switched to 7 for the computation and written back once the page has been added.
 */
namespace Horoscope
{
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Work happens in a fixed order: scales and font sizes, then the title rows, the latitude
        /// header, 32 data rows per value column, closing rules, and last the frame on Page.
        /// </summary>
        private void BuildPrintLayout22(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage is called before anything is placed on Page, and BaseOffset is reset to 0
            // for this layout.
            this.StartPage();
            this.BaseOffset = 0;

            // ComputePageScale is called ahead of every read of ColumnScale, RowScale, WidthScale
            // and HeightScale in this method.
            this.ComputePageScale(width, height);
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(top);
            // The font scale is the smaller of the two axis scales, so text grows only as far as
            // the tighter direction allows; for example, ColumnScale 1.2 and RowScale 0.9 give
            // 0.9.
            double fontScale = ColumnScale;
            if (ColumnScale > RowScale)
            {
                fontScale = RowScale;
            }
            // ChartType 0 and 11 share one set of sizes; any other value gets larger small text, a
            // second title based on HeaderBaseSize, and smaller cell text. Example with BaseSize
            // 10, Padding 0 and fontScale 0.9: CellFontSize is (10+3)*0.9 = 11.7, cut to 11 by the
            // int cast, for types 0 and 11, and (10+1)*0.9 = 9.9, cut to 9, otherwise.
            if (ChartType != 0 && ChartType != 11)
            {
                this.SmallFontSize2 = (int)((this.BaseSize + 5 + Padding) * fontScale);
                this.TitleFontSize = (int)((this.TitleBaseSize + 2 + Padding) * fontScale);
                this.TitleFontSize2 = (int)((this.HeaderBaseSize + 1 + Padding) * fontScale);
                this.CellFontSize = (int)((this.BaseSize + 1 + Padding) * fontScale);
            }
            else
            {
                this.SmallFontSize2 = (int)((this.BaseSize + 3 + Padding) * fontScale);
                this.TitleFontSize = (int)((this.TitleBaseSize + 2 + Padding) * fontScale);
                this.TitleFontSize2 = (int)((this.BaseSize + 1 + Padding) * fontScale);
                this.CellFontSize = (int)((this.BaseSize + 3 + Padding) * fontScale);
            }

            DegreeFormatter formatter = new DegreeFormatter();
            // The table is sized to the page area times WidthScale and HeightScale; the Viewbox
            // below stretches it to the frame in any case.
            Grid table = new Grid();
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            ColumnDefinition columnDefinition = new ColumnDefinition();

            // Seven columns: a narrow 40-unit column 0 for the minute labels and six 100-unit
            // value columns, all multiplied by ColumnScale. The span of 7 used by every header and
            // rule below matches this count.
            columnDefinition.Width = new System.Windows.GridLength(40 * ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new System.Windows.GridLength(100 * ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new System.Windows.GridLength(100 * ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new System.Windows.GridLength(100 * ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new System.Windows.GridLength(100 * ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new System.Windows.GridLength(100 * ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new System.Windows.GridLength(100 * ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            // row holds the index of the last row added; it starts at -1 so that the first
            // increment gives row 0.
            TextBlock text; int row = -1;
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the table non-uniformly into the single cell of
            // frame, so the table fills both the width and the height of the frame.
            Viewbox viewbox = new Viewbox();
            frame.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            frame.Width = width * this.WidthScale;
            frame.Height = height * this.HeightScale;
            frame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            string[] latitudeLabels; string[] cityNotes; string[] cityNames; int column; string label; Border border; int ruleStart; int firstDataRow; DallaRa.Panchang panchang; DallaRa.DtType date; DallaRa.SetClass birthSet; DallaRa.TmType time; double[] ascendantTimes = null; double[] ascendantDegrees = null; Run run; int setIndex;

            // Latitudes is a class member, overwritten here with the one latitude this page
            // prints, while latitudeLabels holds the shorter text shown in the header. Every
            // per-latitude array is indexed by setIndex, so all four must keep the same length.
            Latitudes = new string[1];
            Latitudes[0] = "20:00N";
            latitudeLabels = new string[1];
            latitudeLabels[0] = "20:00";

            cityNotes = new string[1];
            cityNotes[0] = "";

            cityNames = new string[1];
            cityNames[0] = "";

            column = 0;
            label = "";
            ruleStart = 7;

            // Only ChartType 0 takes the English title and city texts; every other value,
            // including 11, takes the second label set, even though the font sizes treat 11 like
            // 0.
            if (ChartType == 0)
            {
                label = "Ascendent Table- Based on Sidereal Time";
                cityNotes = new string[1];
                cityNotes[0] = "(Cuttack 20:29, Bhubaneshwar 20:15, Aurangabad 19:52)";
                cityNames = new string[1];
                cityNames[0] = "Nasik";
            }
            else
            {
                label = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                cityNotes = new string[1];
                cityNotes[0] = "¼dVd 20%29] Hkqous'oj 20%15] vkSjaxkckn 19%52½";
                cityNames = new string[1];
                cityNames[0] = "ukfld";
            }
            // Rows 0 and 1 hold the title, which spans both rows and all seven columns; after this
            // step row is 1.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock();
            text.FontSize = TitleFontSize;
            text.FontFamily = Fonts.TextFamily08;
            text.FontWeight = System.Windows.FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 7);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = label;
            table.Children.Add(text);
            firstDataRow = 0;

            panchang = new DallaRa.Panchang();
            date = default(DallaRa.DtType);
            birthSet = new DallaRa.SetClass();
            // Astronomy is created only on first use and is then kept on the control for later
            // calls.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            time = new DallaRa.TmType();
            // The ayanamsa option is static, process-wide state, so the current value is kept here
            // and written back as the last step of the method, after the page is built.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // The loop runs once, for the single latitude, and setIndex picks the entry from each
            // per-latitude array.
            for (setIndex = 0; setIndex < 1; setIndex++)
            {
                // Rows 2 and 3 form the latitude header, each with a fixed height of 16 units
                // times RowScale; the header text spans both rows.
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16 * RowScale);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16 * RowScale);
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, row - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 7);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                run = new Run();
                // Element 7 of the split "lBirthDetails" resource text leads the header. The
                // header is built from separate Runs so each part can take its own font family and
                // size.
                run.Text = ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = System.Windows.FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                // For chart types other than 0 and 11, the latitude figures are set 4 points
                // smaller than the rest of the header.
                run.Text = " " + latitudeLabels[setIndex] + " ";
                run.FontFamily = Fonts.TextFamily25;

                if (ChartType == 0 || ChartType == 11)
                {
                    run.FontSize = TitleFontSize2;
                }
                else
                {
                    run.FontSize = (TitleFontSize2 - 4);
                }
                run.FontWeight = System.Windows.FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                // This first birthSet only parses the latitude string, so that its Direction can
                // pick the full direction name from the split "DirectionLabelsFullNm" text; the
                // set is replaced before the computation.
                birthSet.Latitude.StrToLatLongType(Latitudes[setIndex]);
                run.Text = ChartData.SplitResourceText(LanguageStrings.GetString("DirectionLabelsFullNm"), ref LanguageStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(birthSet.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = System.Windows.FontWeights.Bold;
                text.Inlines.Add(run);
                // The city name and the note are appended only when their strings are non-empty;
                // separatorText comes before the city name.
                if (cityNames[setIndex] != "")
                {
                    run = new Run();
                    run.Text = separatorText + " " + cityNames[setIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = System.Windows.FontWeights.Bold;
                    text.Inlines.Add(run);
                }
                // The note is sized one point below SmallFontSize2 for types 0 and 11, and one
                // point above it for the others.
                if (cityNotes[setIndex] != "")
                {
                    run = new Run();
                    run.Text = " " + cityNotes[setIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                    {
                        run.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        run.FontSize = SmallFontSize2 + 1;
                    }
                    text.Inlines.Add(run);
                }
                table.Children.Add(text);
                // A 0.25-thick rule, drawn with the Border's top edge and aligned to the bottom of
                // row 3, runs across all seven columns and separates the header from the data.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 7);
                table.Children.Add(border);
                // unitLabels holds the three captions for the unit row used by the non-zero chart
                // types.
                string[] unitLabels = { "jk", "d", "fo" }; int rowCount;
                // All 32 data rows are added at once. Each column has four blocks, and each block
                // has one time row, one unit row and six value rows (4 × 8 = 32), so with the four
                // rows above it the grid has 36 rows, indices 0 to 35.
                for (rowCount = 0; rowCount < 32; rowCount++)
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }
                // firstDataRow becomes 4, the first time row; the column-0 caption, element 1 of
                // "PanchHMS", is placed there.
                row++; firstDataRow = row;
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontFamily = Fonts.TextFamily06;
                text.FontWeight = System.Windows.FontWeights.Bold;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = ChartData.SplitResourceText(LanguageStrings.GetString("PanchHMS"), ref LanguageStrings)[1];
                table.Children.Add(text);
                // The computation uses a fresh set with a fixed date and time, zero time
                // correction, and both longitude and zone at 82:30E. Only the latitude is then
                // taken from Latitudes, so the latitude is the one location value that changes the
                // table.
                birthSet = new DallaRa.SetClass();
                birthSet.DOB.StrToDtType("01/01/2001");
                birthSet.TOB.StrToTmType("00:00:00");
                birthSet.Latitude.StrToLatLongType("00:00N");
                birthSet.Longitude.StrToLatLongType("82:30E");
                birthSet.Zone.StrToLatLongType("82:30E");
                birthSet.City = "Delhi";
                birthSet.Country = "India";
                birthSet.TCor = 0;
                birthSet.Latitude.StrToLatLongType(Latitudes[setIndex]);
                // ActiveSet is cleared and then set to birthSet, so SetAstroData and the report
                // both run after the fixed set is in place.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = birthSet;
                Astronomy.SetAstroData();
                date.StrToDtType(birthSet.DOB.DateToStr());
                // The report fills two arrays. ascendantDegrees is read once per value cell, 6
                // columns × 4 blocks × 6 rows = 144 entries. ascendantTimes is read at the start
                // of each block at the same running index: 0, 6, 12 and so on up to 138.
                panchang.CallAscTableReportForPrint(date, out ascendantTimes, out ascendantDegrees);
                // valueIndex runs across all columns without a reset: column c, block b, step s
                // reads ascendantDegrees[(c - 1) * 24 + b * 6 + s]. For example, column 2, block
                // 1, step 3 reads index 24 + 6 + 3 = 33.
                int valueIndex = 0;
                for (column = 1; column < 7; column++)
                {
                    // Every column restarts at firstDataRow, so the six value columns line up row
                    // for row.
                    row = firstDataRow;
                    for (int block = 0; block < 4; block++)
                    {

                        text = new TextBlock();
                        text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, column);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The time is formatted to text and parsed back into a TmType, so only its
                        // Hour is printed, followed by TimeUnitLabels[0] in the smaller font.
                        label = formatter.FormatMinuteSecondRounded(ascendantTimes[valueIndex]);
                        time.StrToTmType(label);
                        run = new Run(time.Hour.ToString() + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = System.Windows.FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run);
                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = System.Windows.FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        text.Inlines.Add(run);
                        table.Children.Add(text);
                        // Two 0.25 rules, one at the top and one at the bottom of the time row,
                        // frame it across all seven columns.
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderCornerRadius);
                        border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderCornerRadius);
                        border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        // The row moves on to the unit row of the block.
                        row++;
                        // ChartType 0 shows a unit row whose degree and minute marks are half-size
                        // superscripts. Other types show the three unitLabels captions joined by
                        // colons, each one point below the usual size.
                        if (ChartType == 0)
                        {
                            text = new TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;

                            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(text, row);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Grid.SetColumn(text, column);
                            run = new Run("s  :  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("o");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = (double)CellFontSize * 0.5;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("  :  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("'");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = (double)CellFontSize * 0.5;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            table.Children.Add(text);
                        }
                        else
                        {
                            text = new TextBlock();
                            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(text, row);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Grid.SetColumn(text, column);
                            run = new Run();
                            run.Text = unitLabels[0];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[1];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[2];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            table.Children.Add(text);
                        }
                        // Six value rows follow the unit row. row is then advanced once more after
                        // them, so each block uses eight rows and the next block starts on its own
                        // time row.
                        for (int step = 0; step < 6; step++)
                        {
                            row++;
                            // Minute labels in column 0 are written only while column 1 is filled,
                            // so they appear once per block; step × 10 in two digits gives 00, 10,
                            // 20, 30, 40 and 50.
                            if (column == 1)
                            {
                                text = new TextBlock();
                                text.FontSize = CellFontSize;
                                text.FontFamily = Fonts.TextFamily25;
                                text.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                Grid.SetRow(text, row);
                                Grid.SetColumn(text, 0);
                                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                text.Text = string.Format("{0:D2}", step * 10);
                                table.Children.Add(text);
                            }

                            // Each value cell shows ascendantDegrees at the running index in the
                            // form given by FormatZodiacPosition, in TextColor. Headers use
                            // HeaderColor and minute labels use DegreeColor.
                            label = formatter.FormatZodiacPosition(ascendantDegrees[valueIndex]);
                            valueIndex = valueIndex + 1;
                            text = new TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, column);

                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            text.Text = label;
                            table.Children.Add(text);
                        }
                        // This step moves row past the last value row to the next block's time
                        // row; after block 3 it is 36.
                        row++;
                    }
                    // While column 1 is being filled, a right-edge rule is also drawn on column 0.
                    // Every value column then gets its own right-edge rule spanning all 32 data
                    // rows (row - firstDataRow = 36 - 4).
                    if (column == 1)
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(border, firstDataRow);
                        Grid.SetColumn(border, 0);
                        Grid.SetRowSpan(border, row - firstDataRow);

                        table.Children.Add(border);
                    }
                    border = new Border();
                    border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstDataRow);
                    Grid.SetColumn(border, column);
                    Grid.SetRowSpan(border, row - firstDataRow);
                    table.Children.Add(border);
                }
            }
            // A 0.5 rule at the top of row 2 separates the title from the latitude header.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0);
            border.CornerRadius = new CornerRadius(BorderCornerRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // The closing rule has 0.5 top and bottom edges and is aligned to the bottom, at row +
            // 1 with row at 36.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            border.CornerRadius = new CornerRadius(BorderCornerRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, row + 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // Without an outer frame, rules on the left and right edges are drawn from row 2 down
            // instead.
            if (!UseOuterBorder)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
            }
            // outerBorder always wraps the table, but it gets a visible 1-unit edge and rounded
            // corners only when UseOuterBorder is set.
            Border outerBorder = new Border();
            if (UseOuterBorder)
            {
                outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                outerBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                outerBorder.CornerRadius = new CornerRadius(BorderCornerRadius);
            }
            // ruleStart is 9 when the extra rules are added. The helpers receive the table by ref,
            // together with row numbers derived from ruleStart and from the final row count.
            ruleStart = 9;
            this.AddVerticalRules(ref table, 4, row + 1, ruleStart);
            this.AddRowRules(ref table, new int[] { 1, 2, 3 }, ruleStart + 1, 3);
            this.AddRangeRowRules(ref table, 5, ruleStart + 1, row);
            this.AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);
            // Nesting runs table inside outerBorder, inside viewbox, inside frame, and frame is
            // the one element placed on Page.
            outerBorder.Child = table;
            viewbox.Child = outerBorder;
            frame.Children.Add(viewbox);
            this.Page.Children.Add(frame);
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}

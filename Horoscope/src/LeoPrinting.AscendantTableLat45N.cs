/*
 * Lays out a printed ascendant table for one latitude as a WPF Grid and adds it to Page.
 * BuildChart3 scales fonts from the page size and writes a title and a latitude heading. It loads
 * fixed settings into DallaRa.GlobalFunction.ActiveSet and gets ascendant times and degrees from
 * Panchang. Those two arrays fill six data columns of four eight-row blocks each. It changes the
 * global OptAyanamsaIndex for the run and restores it at the end, but leaves the Latitudes field
 * and ActiveSet holding this table's values.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// left and top go through ScaleHorizontal and ScaleVertical before becoming the
        /// container's left and top margin, while right and bottom are used as given. width and
        /// height are multiplied by WidthScale and HeightScale to size both the table and the
        /// container. StartPage and PrepareScale are called before any scale value is read below.
        /// </summary>
        void BuildChart3(double left, double right, double top, double bottom, double width, double height)
        {
            Double marginLeft = left;
            Double marginRight = right;
            Double marginBottom = bottom;
            StartPage();
            BaseOffset = 0;
            PrepareScale(width, height);
            Double pageLeft = ScaleHorizontal(marginLeft);
            Double pageTop =  ScaleVertical(top);
            // Fonts use the smaller of ColumnScale and RowScale, e.g. ColumnScale 1.2 and RowScale
            // 0.9 give scale 0.9.
            double scale = ColumnScale;
            if (ColumnScale > RowScale)
                scale = RowScale;
            // Types 0 and 11 share the else sizes; every other type gets larger small labels,
            // smaller cells and a subtitle based on SubtitleSize. The int cast truncates: with
            // BaseSize 10, Padding 0 and scale 1.5, CellFontSize is (10+1)*1.5 = 16.5 → 16 here,
            // and (10+3)*1.5 = 19.5 → 19 in the else branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleSize + 2 + Padding) * scale);
                TitleFontSize2 = (int)((SubtitleSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleSize + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            CalculationHelpers formatter = new CalculationHelpers();
            Grid table = new Grid();
            table.Width = width*WidthScale;
            table.Height = height*HeightScale;
            // Column 0 is 40 units wide and holds the minute labels; the next six columns are 100
            // units each and hold the data, all as fixed widths multiplied by ColumnScale
            // (640*ColumnScale in total).
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40*ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100*ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100*ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100*ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100*ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100*ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100*ColumnScale);
            table.ColumnDefinitions.Add(columnDefinition);
            TextBlock text;
            Border border;
            // Starts at -1 so that the first increment gives row 0; from here on, row holds the
            // index of the last row written.
            int row = -1;
            Grid container = new Grid();
            RowDefinition containerRow = new RowDefinition();
            container.RowDefinitions.Add(containerRow);
            ColumnDefinition containerColumn = new ColumnDefinition();
            container.ColumnDefinitions.Add(containerColumn);
            Viewbox viewbox = new Viewbox();
            // Only the left and top margins are scaled; the right and bottom margins are used
            // exactly as passed in.
            container.Margin = new Thickness(pageLeft, pageTop, marginRight, marginBottom);
            container.Width = width*WidthScale;
            container.Height = height*HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the framed table to the container's width and height independently,
            // so the table's aspect ratio is not kept.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // Latitudes is a field and is replaced here by a single entry; latitudeLabels pairs
            // with it by index and supplies the number shown in the heading. Both arrays need at
            // least as many entries as the latitude loop runs passes.
            Latitudes = new string[] {"45:00N"};
            string[] latitudeLabels = {"45:00"};
            int dataColumn = 0;
            string value = "";
            
            // Only ChartType 0 gets the English title; every other type, including 11, gets the
            // second string.
            if (ChartType == 0)
            {
                value = "Ascendent Table- Based on Sidereal Time";
            }
            else
            {
                value = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
            }

            // The title takes rows 0 and 1, spanning all seven columns and centred across both
            // rows.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock();
            text.FontSize = TitleFontSize;
            text.FontFamily = Fonts.TextFamily08;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 7);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = value;
            table.Children.Add(text);
            int firstDataRow = 0;
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.SetClass settings = new DallaRa.SetClass();
            // Astronomy is created only when the field is null and is then kept, so later calls
            // reuse the same instance.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }

            DallaRa.TmType time = new DallaRa.TmType();
            // Saves the global ayanamsa option and sets it to 7 so that everything run before the
            // restore at the end, including the report call, sees 7.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // Runs one pass for the single latitude; each pass appends two heading rows and 32
            // data rows and builds a new settings object.
            for (int latitudeIndex = 0; latitudeIndex < 1; latitudeIndex++)
            {
                // Heading rows 2 and 3 get a fixed height of 16*RowScale; every other row keeps
                // the default star height and shares the remaining space.
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16*RowScale);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16*RowScale);
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 7);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run run = new Run();
                // Takes segment 7 of the expanded lBirthDetails resource as the heading's leading
                // word; the resource must expand to at least eight segments.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                run.Text = " "+latitudeLabels[latitudeIndex]+" "; 
                run.FontFamily = Fonts.TextFamily25;
                // For types other than 0 and 11, the latitude number is set 4 points smaller than
                // the words around it.
                if (ChartType == 0 || ChartType == 11)
                {
                    run.FontSize = TitleFontSize2;
                }
                else
                {
                    run.FontSize = TitleFontSize2 - 4;
                }

                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                // The direction word comes from the latitude this table is computed for.
                settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                // DirectionLbl turns the parsed Direction into an index into the expanded
                // DirectionLabelsFullNm segments. The settings object parsed just above is
                // replaced further down, so that parse feeds only this label.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int) DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                table.Children.Add(text);
                // Rule along the bottom of row 3, separating the latitude heading from the data
                // rows.
                border = new Border();
                border.BorderThickness = new Thickness(0,0.25,0,0);
                border.CornerRadius = new CornerRadius(FrameCornerRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border,row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 7);
                table.Children.Add(border);
                
                string []unitLabels;
                unitLabels = new string[] {"jk", "d", "fo"}; 
                // 32 rows = 4 blocks × 8 rows (hour row, label row, six minute rows), matching the
                // loops below; on the single pass these are rows 4 to 35. Changing the block or
                // minute counts means changing this count too.
                for (int i = 0; i < 32; i++)
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }

                // firstDataRow is 4 on the single pass: rows 0–1 hold the title and rows 2–3 the
                // heading.
                row++;
                firstDataRow = row;
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontFamily = Fonts.TextFamily06;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Column 0's cell in the first data row shows segment 1 of the expanded PanchHMS
                // resource.
                text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                table.Children.Add(text);
                // A fresh settings object gets a fixed date, time, longitude, zone and place. Its
                // latitude is first set to 00:00N and then replaced by this table's latitude, so
                // the latitude is the only value taken from the table.
                settings = new DallaRa.SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0.0;
                settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                // ActiveSet is cleared and then assigned the new settings, and SetAstroData is
                // called only after that. ActiveSet still refers to these settings after the
                // method returns.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // Builds a separate DtType for the report call by round-tripping DOB through its
                // string form.
                date.StrToDtType(settings.DOB.DateToStr());
                Double[] ascendantTimes = null, ascendantDegrees = null;
                // ascendantDegrees is read at indices 0 to 143, and ascendantTimes at every sixth
                // index from 0 to 138. The arrays therefore need at least 144 and 139 entries.
                panchang.CallAscTableReportForPrint(date, out ascendantTimes, out ascendantDegrees);
                // valueIndex is never reset between columns: column c, block b, minute m reads
                // index (c-1)*24 + b*6 + m. For example, column 2, block 1, minute 3 reads 24 + 6
                // + 3 = 33.
                int valueIndex = 0;
                for (int columnIndex = 1; columnIndex < 7; columnIndex++)
                {
                    // row is reset for each data column so that all six columns fill the same 32
                    // rows.
                    row = firstDataRow;
                    dataColumn = columnIndex;
                    for (int blockIndex = 0; blockIndex < 4; blockIndex++)
                    {
                        text = new TextBlock();
                        text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, dataColumn);
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The block's hour row reads ascendantTimes at valueIndex before the
                        // minute loop moves it, i.e. at the block's first value. The value is
                        // formatted, parsed back into a TmType, and only its Hour is printed,
                        // followed by TimeUnitLabels[0].
                        value = formatter.FormatMinuteSecondRounded(ascendantTimes[valueIndex]);
                        time.StrToTmType(value);
                        run = new Run(time.Hour.ToString() + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run);
                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        text.Inlines.Add(run);
                        table.Children.Add(text);
                        // Rules above and below the hour row span all seven columns; because they
                        // are added inside the column loop, six copies land on the same place.
                        border = new Border();
                        border.BorderThickness = new Thickness(0,0.25,0,0);
                        border.CornerRadius = new CornerRadius(FrameCornerRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        border = new Border();
                        border.BorderThickness = new Thickness(0,0.25,0,0);
                        border.CornerRadius = new CornerRadius(FrameCornerRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(border,row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        row++;
                        // The label row under the hour: ChartType 0 gets a row of symbol runs, two
                        // of them superscript at half size. Every other type, including 11, gets
                        // the three unitLabels separated by colons, one point smaller than usual.
                        if (ChartType == 0)
                        {
                            text = new TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, columnIndex);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            run = new Run("s"+"  "+":"+"  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("o");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("  "+":"+"  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("'");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            table.Children.Add(text);
                        }
                        else
                        {
                            text = new TextBlock();
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, columnIndex);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            run = new Run();
                            run.Text = unitLabels[0];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[1];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize- 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[2];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);

                            table.Children.Add(text);
                        }

                        // Six minute rows follow the label row. Column 0 gets labels from
                        // minuteIndex*10 padded to two digits, e.g. minuteIndex 3 gives "30". The
                        // labels are written only while filling column 1, so they appear once.
                        for (int minuteIndex = 0; minuteIndex < 6; minuteIndex++)
                        {
                            row++;
                            if (dataColumn == 1)
                            {
                                text = new TextBlock();
                                text.FontSize = CellFontSize;
                                text.FontFamily = Fonts.TextFamily25;
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(text, row);
                                Grid.SetColumn(text, 0);
                                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                text.Text = string.Format("{0:D2}",minuteIndex*10);
                                table.Children.Add(text);
                            }

                            // Each minute row takes one degree value and moves valueIndex forward,
                            // so one block takes six values.
                            value =formatter.FormatZodiacPosition(ascendantDegrees[valueIndex]);
                            valueIndex++;
                            text = new TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, dataColumn);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            text.Text = value;
                            table.Children.Add(text);
                        }

                        // Steps past the last minute row, so each block's hour row is 8 rows below
                        // the previous one: rows 4, 12, 20 and 28.
                        row++;
                    }

                    // The rule on the right of column 0 is added once, during column 1. It spans
                    // row - firstDataRow rows, i.e. 36 - 4 = 32.
                    if (dataColumn == 1)
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(0.25,0,0,0);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(border, firstDataRow);
                        Grid.SetColumn(border, 0);
                        Grid.SetRowSpan(border, row-firstDataRow);
                        table.Children.Add(border);
                    }

                    // Each data column gets a rule on its right edge covering the same 32 data
                    // rows.
                    border = new Border();
                    border.BorderThickness = new Thickness(0.25,0,0,0);
                    border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstDataRow);
                    Grid.SetColumn(border, dataColumn);
                    Grid.SetRowSpan(border, row-firstDataRow);
                    table.Children.Add(border);
                }
            }

            // After the loops, row is 36. This rule sits on top of row 2, above the heading, and
            // the next one closes the table at row + 1.
            border = new Border();
            border.BorderThickness = new Thickness(0,0.5,0,0);
            border.CornerRadius = new CornerRadius(FrameCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0,0.5,0,0.5);
            border.CornerRadius = new CornerRadius(FrameCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, row + 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // Without the outer frame, these two side rules give the table its left and right
            // edges.
            if (!DrawOuterFrame)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5,0,0.5,0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.5,0,0.5,0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
            }

            // The frame Border always wraps the table, but it gets a thickness, brush and corner
            // radius only when DrawOuterFrame is set; otherwise it keeps WPF's zero default
            // thickness.
            Border frame = new System.Windows.Controls.Border();
            if (DrawOuterFrame)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(FrameCornerRadius);
            }

            // The rule helpers run after all cells exist and get the table by ref; ruleStart is
            // the shared starting value for two of them.
            int ruleStart = 9;
            AddVerticalRules(ref table, 4, row + 1, ruleStart);
            AddRowRules(ref table, new int[] {1, 2, 3}, ruleStart + 1, 3);
            AddRangeRowRules(ref table, 5, ruleStart + 1, row);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);

            // Nesting order: table inside frame, frame inside viewbox, viewbox inside the
            // positioned container, container on Page.
            frame.Child = table;
            viewbox.Child = frame;
            container.Children.Add(viewbox);

            Page.Children.Add(container);
            // Puts the global ayanamsa option back, so code that runs afterwards sees the value
            // saved before the table was built.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}

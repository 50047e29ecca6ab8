/*
 * Builds one printable page holding two ascendant tables, one for each of two fixed latitudes, and
 * adds it to Page. Each pass of the table loop installs a settings object for its latitude, runs
 * the panchang ascendant report and lays out the values in a 7-column WPF Grid. Each table has a
 * heading, a unit header row and four 7-row blocks per data column. The astronomy library's global
 * ayanamsa index is overridden for the whole build and put back at the end. The finished Grid is
 * wrapped in an optional frame and a filling Viewbox before it joins the page.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the page in one pass. Left and top go through PageX and PageY, while right and
        /// bottom are used unchanged as margins. ChartType 0 gives the English title and symbol
        /// headers, and any other value gives the alternative text and unit-label headers.
        /// </summary>
        private void BuildHoroscopePage(double left, double right, double top, double bottom, double width, double height)
        {
            double leftEdge = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = PageX(leftEdge);
            double marginTop = PageY(top);
            // Font sizes use the smaller of ScaleX and ScaleY. For example, with ScaleX 1.2 and
            // ScaleY 1.0 they use 1.0.
            double scale = ScaleX;
            // Only the font sizes are capped at ScaleY. The column widths further down use
            // the uncapped ScaleX, so on large scales the text stops growing while the columns
            // keep widening.
            if (ScaleX > ScaleY) { scale = ScaleY; }
            // ChartType 11 shares the font sizes of type 0. It still takes the alternative title
            // and header text below, because that choice tests only ChartType == 0.
            if ((ChartType != 0)&&(ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                TitleFontSize = (int)((AltTitleFontBase + Padding) * scale);
                TitleFontSize2 = (int)((SubtitleFontBase - 2 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
                
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            }
            
			CalculationHelpers formatter = new CalculationHelpers();
            Grid table = new Grid();
            // The grid is given its size here, but the seven column widths add up to 640 * ScaleX,
            // so with ScaleX 1.5 they total 960. The Viewbox later stretches whatever results to
            // fill pageGrid.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // Column 0 is the narrow label column for step offsets and the hour-row label. Columns
            // 1 to 6 carry the data.
            table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40 * ScaleX)});
            table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            table.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            TextBlock cell;

            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());

            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox uses Stretch.Fill, which scales the table to pageGrid's width and height
            // independently, so the table's aspect ratio is not kept.
            Viewbox viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // row starts at -1 so that the two increments below leave it at 1, letting the title
            // span rows 0 and 1.
            int row = -1;

            // Latitudes is a field that holds the parseable values used for both the calculation
            // and the direction word. latitudeLabels holds the same figures without the direction
            // letter, for display only.
            Latitudes = new string[] { "10:00N", "13:05N" };
            string[] latitudeLabels = new string[] { "10:00", "13:05" };
            string[] cityNotes = new string[] { "", "" };
            string[] cityNames = new string[] { "", "" };
            int column = 0;

            string title = "";

            if (ChartType == 0)
            {
                title = "Ascendent Table- Based on Sidereal Time";
                cityNotes = new string[] { "(Rameshwaram 9:18, Kochine 9:58, Madurai 9:58, Koyambatoor 11:00)", "(Bangalore 13:00, Maisoor 12:18, Mangalore 12:52, Tirupati 13:40)" };
                cityNames = new string[] { "", "Chennai" };
            }
            else
            {
                title = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                cityNotes = new string[] { "¼jkes'oje 9%18] dksphu 9%58] enqjbZ 9%58] dks;EcVwj 11%00½", "¼cSaxyw# 13%00] eSlwj 12%18] eSaxykSj 12%52] fr#ifr 13%40½" };
                cityNames = new string[] { "", "psUubZ" };
            }

            // The two title rows are added before the loop. The loop later finds where to start by
            // counting rows, not by reading row.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = FontWeights.Bold;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, row - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 7);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = title;
            table.Children.Add(cell);
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.SetClass settings = new DallaRa.SetClass();
            
            // The Astronomy instance is created only once and kept in the field for later builds.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            DallaRa.TmType time = new DallaRa.TmType();
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            for (int tableIndex = 0; tableIndex < 2; tableIndex++)
            {
                // Each pass restarts from the current row count. On the second pass this gives 32,
                // so its heading takes rows 33 and 34, right after the first table's 28 data rows
                // (5 to 32).
                row = table.RowDefinitions.Count - 1;
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cell = new TextBlock();
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(cell, row - 1);
                Grid.SetRowSpan(cell, 2);
                Grid.SetColumn(cell, 0);
                Grid.SetColumnSpan(cell, 7);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                Run run = new Run();
                // Segment 7 of the expanded lBirthDetails resource opens the heading. It is
                // followed by the latitude figure in a different font, the direction word and any
                // city text.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                cell.Inlines.Add(run);
                run = new Run();
                run.Text = " " + latitudeLabels[tableIndex] + " ";
                run.FontFamily = Fonts.TextFamily25;
                run.FontSize = TitleFontSize2 - 4;
                run.FontWeight = FontWeights.Bold;
                cell.Inlines.Add(run);
                run = new Run();
                // The direction word comes from the latitude this table is computed for.
                settings.Latitude.StrToLatLongType(Latitudes[tableIndex]);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                cell.Inlines.Add(run);
                // The city run is prefixed with CitySeparator and is added only when a name is
                // given.
                if (cityNames[tableIndex] != "")
                {
                    run = new Run();
                    run.Text = CitySeparator + " " + cityNames[tableIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    cell.Inlines.Add(run);
                }
                if (cityNotes[tableIndex] != "")
                {
                    run = new Run();
                    run.Text = " " + cityNotes[tableIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    // The note is set one point larger than SmallFontSize2 and is not bolded,
                    // unlike the other heading runs.
                    run.FontSize = SmallFontSize2 + 1;
                    cell.Inlines.Add(run);

                }
                table.Children.Add(cell);
                // This thin rule sits on the bottom edge of the heading's second row and
                // underlines the heading across all seven columns.
                Border rule = new Border();
                rule.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                rule.CornerRadius = new CornerRadius(FrameCornerRadius);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, row);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 7);
                table.Children.Add(rule);
                // A single row holds the unit header that sits above each of the six data columns.
                // Column 0 gets no header.
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                string[] unitLabels = new string[] { "jk", "d",  "fo" };
                for (int headerColumn = 1; headerColumn < 7; headerColumn++)
                {
                     // For ChartType 0 the header is drawn from literal characters. Two of them
                     // are set as half-size superscripts.
                     if (ChartType == 0)
                     {
                         cell = new TextBlock();
                         cell.FontSize = CellFontSize;
                         cell.FontFamily = Fonts.TextFamily25;
                         cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                         Grid.SetRow(cell, row);
                         Grid.SetColumn(cell, headerColumn);
                         cell.HorizontalAlignment = HorizontalAlignment.Center;
                         cell.VerticalAlignment = VerticalAlignment.Center;
                         run = new Run("s  :  ");
                         run.BaselineAlignment = BaselineAlignment.Center;
                         run.FontSize = CellFontSize;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily25;
                         cell.Inlines.Add(run);
                         run = new Run("o");
                         run.BaselineAlignment = BaselineAlignment.Superscript;
                         run.FontSize = CellFontSize * 0.5;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily25;
                         cell.Inlines.Add(run);
                         run = new Run("  :  ");
                         run.BaselineAlignment = BaselineAlignment.Center;
                         run.FontSize = CellFontSize;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily25;
                         cell.Inlines.Add(run);
                         run = new Run("'");
                         run.BaselineAlignment = BaselineAlignment.Superscript;
                         run.FontSize = CellFontSize * 0.5;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily25;
                         cell.Inlines.Add(run);
                         table.Children.Add(cell);
                     }
                     else
                     {

                         // For other chart types the header interleaves the three unitLabels
                         // entries, in TextFamily06 at SmallFontSize2, with " : " separators in
                         // TextFamily25 at CellFontSize.
                         cell = new TextBlock();
                         cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                         Grid.SetRow(cell, row);
                         Grid.SetColumn(cell, headerColumn);
                         cell.HorizontalAlignment = HorizontalAlignment.Center;
                         cell.VerticalAlignment = VerticalAlignment.Center;
                         run = new Run();
                         run.Text = unitLabels[0];
                         run.FontSize =  SmallFontSize2;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily06;
                         cell.Inlines.Add(run);
                         run = new Run(" : ");
                         run.FontSize = CellFontSize ;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily25;
                         cell.Inlines.Add(run);
                         run = new Run();
                         run.Text = unitLabels[1];
                         run.FontSize = SmallFontSize2;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily06;
                         cell.Inlines.Add(run);
                         run = new Run(" : ");
                         run.FontSize = CellFontSize;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily25;
                         cell.Inlines.Add(run);
                         run = new Run();
                         run.Text = unitLabels[2];
                         run.FontSize = SmallFontSize2;
                         run.FontWeight = FontWeights.Bold;
                         run.FontFamily = Fonts.TextFamily06;
                         cell.Inlines.Add(run);
                         table.Children.Add(cell);
                    
                     }
                }
                // 28 rows are reserved because each data column has 4 blocks of 7 rows: one hour
                // row plus six step rows.
                for (int extraRow = 0; extraRow < 28; extraRow++)
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }
                // This moves past the unit header row. For the first table firstDataRow is 5, and
                // for the second it is 36.
                row++;
                int firstDataRow = row;
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily06;
                cell.FontWeight = FontWeights.Bold;
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of the PanchHMS resource labels the first hour row in column 0. Later
                // hour rows in that column stay empty.
                cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                table.Children.Add(cell);
                double[] hourValues = null;
                double[] degreeValues = null;

                settings = new DallaRa.SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;
                // This overwrites the 00:00N set four lines above, so the table's own latitude is
                // the one in effect when the report runs.
                settings.Latitude.StrToLatLongType(Latitudes[tableIndex]);
                DallaRa.GlobalFunction.ActiveSet = null;
                // The settings are installed as the library's active set before SetAstroData runs.
                // Moving SetAstroData earlier would have it work from whatever set was active
                // before.
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // The report date is a copy of the settings' birth date, made by formatting it to
                // a string and parsing it back.
                date.StrToDtType(settings.DOB.DateToStr());

                // Both arrays come back from the report. degreeValues is read sequentially through
                // valueIndex, and hourValues is read only at the index where each block starts.
                panchang.CallAscTableReportForPrint(date, out hourValues, out degreeValues);
                // valueIndex runs through all values for one table without being reset between
                // columns. That gives 6 columns × 4 blocks × 6 steps = 144 degree values, indices
                // 0 to 143.
                int valueIndex = 0;
                for (int dataColumn = 1; dataColumn < 7; dataColumn++)
                {
                    // Every data column restarts at firstDataRow, so the blocks of all six columns
                    // line up row for row.
                    row = firstDataRow;
                    column = dataColumn;
                    for (int block = 0; block < 4; block++)
                    {
                        cell = new TextBlock();
                        cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, column);
                        cell.HorizontalAlignment = HorizontalAlignment.Center;
                        cell.VerticalAlignment = VerticalAlignment.Center;
                        // hourValues is read at the current valueIndex, which is a multiple of 6
                        // at block start. For example, column 2, block 1 reads index 24 + 6 = 30.
                        // Only the hour part of the parsed time is printed.
                        string hourText = formatter.FormatMinuteSecondRounded(hourValues[valueIndex]);
                        time.StrToTmType(hourText);

                        run = new Run(time.Hour.ToString() + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        cell.Inlines.Add(run);
                        run = new Run();
                        // The hour number is followed by entry 0 of TimeUnitLabels, set in a
                        // smaller font.
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        cell.Inlines.Add(run);
                        table.Children.Add(cell);
                        // Rules on both the top and bottom edges of the hour row set each block's
                        // hour line apart from its six value rows. The rules span all seven
                        // columns, so they are drawn again for every data column.
                        rule = new Border();
                        rule.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                        rule.CornerRadius = new CornerRadius(FrameCornerRadius);
                        rule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                        rule.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(rule, row);
                        Grid.SetColumn(rule, 0);
                        Grid.SetColumnSpan(rule, 7);
                        table.Children.Add(rule);

                        rule = new Border();
                        rule.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                        rule.CornerRadius = new CornerRadius(FrameCornerRadius);
                        rule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                        rule.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(rule, row);
                        Grid.SetColumn(rule, 0);
                        Grid.SetColumnSpan(rule, 7);
                        table.Children.Add(rule);

                        for (int step = 0; step < 6; step++)
                        {
                            row++;
                            // The step labels 00, 10, 20, 30, 40 and 50 are written into column 0
                            // only while the first data column is filled. This keeps them from
                            // being added six times per row.
                            if (column == 1)
                            {
                                cell = new TextBlock();
                                cell.FontSize = CellFontSize;
                                cell.FontFamily = Fonts.TextFamily25;
                                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(cell, row);
                                Grid.SetColumn(cell, 0);
                                cell.HorizontalAlignment = HorizontalAlignment.Center;
                                cell.VerticalAlignment = VerticalAlignment.Center;
                                cell.Text = string.Format("{0:D2}", step * 10 );
                                table.Children.Add(cell);
                            }

                            // Each value row takes the next degree value and advances valueIndex.
                            // The four blocks in a column therefore consume 24 consecutive values.
                            string valueText = formatter.FormatZodiacPosition(degreeValues[valueIndex]); valueIndex++;
                            cell = new TextBlock();
                            cell.FontSize = CellFontSize;
                            cell.FontFamily = Fonts.TextFamily25;
                            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(cell, row);
                            Grid.SetColumn(cell, column);
                            cell.HorizontalAlignment = HorizontalAlignment.Center;
                            cell.VerticalAlignment = VerticalAlignment.Center;
                            cell.Text = valueText;
                            table.Children.Add(cell);
                        }
                        // Skipping one more row moves to the next block's hour row, so each block
                        // takes exactly 7 rows. After four blocks, row sits 28 past firstDataRow.
                        row++;
                    }
                    // The vertical rule on the right of the label column is added once, while
                    // column 1 is filled, and spans the 28 data rows.
                    if (column == 1)
                    {
                        rule = new Border();
                        rule.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        rule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        rule.HorizontalAlignment = HorizontalAlignment.Right;
                        rule.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(rule, firstDataRow);
                        Grid.SetColumn(rule, 0);
                        Grid.SetRowSpan(rule, (row - firstDataRow));
                        table.Children.Add(rule);
                    }
                    // Each data column gets a rule on its right edge over the same 28-row span,
                    // which separates the columns.
                    Border columnRule = new Border();
                    columnRule.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    columnRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    columnRule.HorizontalAlignment = HorizontalAlignment.Right;
                    columnRule.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(columnRule, firstDataRow);
                    Grid.SetColumn(columnRule, column);
                    Grid.SetRowSpan(columnRule, (row - firstDataRow));
                    table.Children.Add(columnRule);
                }

                // After the first table, row is 33. That is one past its last data row and is the
                // row the second table's heading occupies once the next pass adds it, so this
                // heavier rule marks the top of the second table.
                if (tableIndex == 0)
                {
                    rule = new Border();
                    rule.BorderThickness = new Thickness(0d, 0.5, 0d, 0d);
                    rule.CornerRadius = new CornerRadius(FrameCornerRadius);
                    rule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                    rule.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(rule, row);
                    Grid.SetColumn(rule, 0);
                    Grid.SetColumnSpan(rule, 7);
                    table.Children.Add(rule);
                }
            }
            // Row 2 is where the first table's heading starts, so this rule runs across the top of
            // both tables.
            Border topRule = new Border();
            topRule.BorderThickness = new Thickness(0d, 0.5, 0d, 0d);
            topRule.CornerRadius = new CornerRadius(FrameCornerRadius);
            topRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            topRule.HorizontalAlignment = HorizontalAlignment.Stretch;
            topRule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(topRule, 2);
            Grid.SetColumn(topRule, 0);
            Grid.SetColumnSpan(topRule, 7);
            table.Children.Add(topRule);

            // row is one past the second table's last data row at this point. This rule has both a
            // top and a bottom edge and is bottom-aligned.
            Border bottomRule = new Border();
            bottomRule.BorderThickness = new Thickness(0d, 0.5, 0d, 0.5);
            bottomRule.CornerRadius = new CornerRadius(FrameCornerRadius);
            bottomRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bottomRule.HorizontalAlignment = HorizontalAlignment.Stretch;
            bottomRule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bottomRule, row);
            Grid.SetColumn(bottomRule, 0);
            Grid.SetColumnSpan(bottomRule, 7);
            table.Children.Add(bottomRule);

            // The side rules are drawn only when DrawFrame is false. When DrawFrame is true, the
            // frame Border below supplies the outer edges instead.
            if (!DrawFrame)
            {
                Border sideRule = new Border();
                sideRule.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                sideRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                sideRule.HorizontalAlignment = HorizontalAlignment.Left;
                sideRule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(sideRule, 2);
                Grid.SetColumn(sideRule, 0);
                // The span starts at row 2 and covers row + 1 rows, which reaches past the last
                // data row.
                Grid.SetRowSpan(sideRule, (row + 1));
                table.Children.Add(sideRule);
                sideRule = new Border();
                sideRule.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                sideRule.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                sideRule.HorizontalAlignment = HorizontalAlignment.Right;
                sideRule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(sideRule, 2);
                Grid.SetColumn(sideRule, 14);
                Grid.SetRowSpan(sideRule, (row + 1));
                table.Children.Add(sideRule);
            }
            // The frame Border is always created and always wraps the table. It gets a visible
            // 1-unit edge and rounded corners only when DrawFrame is true.
            Border frame = new Border();
            if (DrawFrame)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(FrameCornerRadius);
            }

            // These helpers receive the table by reference together with row, count and index
            // arguments. headerRows is fixed at 9 and row + 1 follows from the final row value
            // above.
            int headerRows = 9;
            AddVerticalRules(ref table, 4, row + 1, headerRows);
            AddRowRules(ref table, new int[] { 1, 2, 3 }, headerRows + 1, 3);
            AddRangeRowRules(ref table, 5, headerRows + 1, row);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);
            // The nesting is table inside frame, frame inside viewbox, viewbox inside pageGrid and
            // pageGrid on Page. Only the Viewbox decides the final scaled size.
            frame.Child = table;
            viewbox.Child = frame;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            // The saved ayanamsa index is restored after the page has been built, so the global
            // setting ends as it was before this method ran.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}

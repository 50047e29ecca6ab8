/*
 * Builds one printed page holding a table of ascendant values for the latitude 26:53N, laid out in
 * WPF and added to the shared Page. BuildPrintGrid2 first fixes scale factors and font sizes. It
 * then asks DallaRa.Panchang for a time array and an ascendant array for a fixed date at that
 * latitude, and writes them into a 7-column grid. The grid has four 8-row blocks in each of six
 * hour columns, so 24 hour blocks of six 10-minute rows. The global ayanamsa option is switched
 * for the calculation and restored only after the table has been added to Page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the whole table in one pass. left and top go through the scale helpers, while
        /// right and bottom become page margins unscaled. width and height, multiplied by
        /// WidthScale and HeightScale, size both the table and the page grid that holds it.
        /// </summary>
        private void BuildPrintGrid2(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            
            double rightValue = right;
            
            double bottomValue = bottom;
            // StartPage and ComputeScale must run before any sizing below, because ScaleX,
            // RowScale, WidthScale and HeightScale are read after this point.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            
            double leftMargin = ScaleLeftMargin(leftValue);
            
            double topMargin = ScaleTopMargin(top);
            
            // The font scale is the smaller of ScaleX and RowScale. The sizes below are
            // truncated to int; for example, (9 + 5 + 0) × 0.95 = 13.3 becomes 13.
            double scale = ScaleX;
            
            // The smaller factor is used so that text fits both the column width and the row
            // height. For example, ScaleX 1.1 and RowScale 0.95 give a scale of 0.95.
            if ((ScaleX > RowScale))
            {
                scale = RowScale;
            }
            
            // Chart types 0 and 11 share one set of font sizes and every other type uses the other
            // set. The two sets differ in the offsets added to BaseSize and in which base feeds
            // TitleFontSize2.
            if (((ChartType != 0) 
                        && (ChartType != 11)))
            {
                SmallFontSize2 = ((int)(((BaseSize + 5 + Padding) 
                                * scale)));
                TitleFontSize = ((int)(((TitleFontBase + 2 + Padding) 
                                * scale)));
                TitleFontSize2 = ((int)(((HeaderSizeBase + Padding) 
                                * scale)));
                CellFontSize = ((int)(((BaseSize + 1 + Padding) 
                                * scale)));
            }
            else
            {
                SmallFontSize2 = ((int)(((BaseSize + 3 + Padding) 
                                * scale)));
                TitleFontSize = ((int)(((TitleFontBase + 2 + Padding) 
                                * scale)));
                TitleFontSize2 = ((int)(((BaseSize + 1 + Padding) 
                                * scale)));
                CellFontSize = ((int)(((BaseSize + 3 + Padding) 
                                * scale)));
            }
            
            // One formatter turns each raw time and each ascendant value into text inside the cell
            // loops.
            DegreeFormatter formatter = new DegreeFormatter();
            
            // The table's own size matches pageGrid, so the Viewbox below starts with no
            // distortion beyond what Stretch.Fill applies. The column widths sum to 640 × ScaleX.
            Grid table = new Grid();
            table.Width = (width * WidthScale);
            table.Height = (height * HeightScale);
            ColumnDefinition column = new ColumnDefinition();
            // Column 0 is the narrow minute column at 40 units, and columns 1–6 are the hour
            // columns at 100 units each, all scaled by ScaleX.
            column.Width = new GridLength((40 * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((100 * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((100 * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((100 * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((100 * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((100 * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength((100 * ScaleX));
            table.ColumnDefinitions.Add(column);
            TextBlock text;
            
            // row holds the index of the last row added or filled, so it starts at -1. The first
            // two RowDefinition additions then bring it to 1.
            int row = -1;
            
            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox with Stretch.Fill scales the framed table to fill the page grid in both
            // directions, and it may change the aspect ratio.
            Viewbox viewbox = new Viewbox();
            // Only the left and top margins are scaled. The right and bottom margins are applied
            // as passed in.
            pageGrid.Margin = new Thickness(leftMargin, topMargin, rightValue, bottomValue);
            pageGrid.Width = (width * WidthScale);
            pageGrid.Height = (height * HeightScale);
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            LeoPrinting printing = this;
            
            string[] latitudeLabels;
            
            string[] nearbyNotes;
            
            string[] cityNames;
            
            int columnIndex;
            
            string label;
            Border border;
            
            int firstDataRow;
            
            int ruleRow;
            Run run;
            DallaRa.Panchang panchang;
            DallaRa.DtType date;
            DallaRa.SetClass setClass;
            DallaRa.TmType time;
            double[] times = default;
            
            double[] ascendants = default;
            byte savedAyanamsa;
            
            int latitudeIndex;
            
            string[] signLabels;
            
            int extraRow;
            
            int valueIndex;
            
            int hourColumn;
            
            int block;
            
            int minuteRow;
            Border frame;
            
            // Latitudes is stored on the instance as well as used locally, because the header and
            // the astronomy setup below read it back by latitudeIndex.
            string[] latitudeArray = new string[1];
            latitudeArray[0] = "26:53N";
            printing.Latitudes = latitudeArray;
            
            // latitudeLabels, nearbyNotes, cityNames and Latitudes are parallel one-element arrays
            // indexed by latitudeIndex. Any added latitude needs an entry in each of them, and the
            // loop bound must grow to match.
            string[] labelArray = new string[1];
            labelArray[0] = "26:53";
            latitudeLabels = labelArray;
            
            string[] noteArray = new string[1];
            noteArray[0] = "t;iqj";
            nearbyNotes = noteArray;
            
            string[] cityArray = new string[1];
            cityArray[0] = "";
            cityNames = cityArray;
            columnIndex = 0;
            
            label = "";
            ruleRow = 7;
            // Only chart type 0 gets the English title, city and note texts. Every other type, 11
            // included, gets the alternate texts.
            if ((ChartType == 0))
            {
                label = "Ascendent Table- Based on Sidereal Time";
                
                string[] englishNotes = new string[1];
                englishNotes[0] = "(Agra 27:11, Darjeeling 27:03, Lucknow 26:51, Gorakhpur 26:45)";
                nearbyNotes = englishNotes;
                
                string[] englishCities = new string[1];
                englishCities[0] = "Jaipur";
                cityNames = englishCities;
            }
            else
            {
                label = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                
                string[] hindiNotes = new string[1];
                hindiNotes[0] = "¼vkxjk 27%11] nkftZfyax 27%03] y[kuÅ 26%51] xksj[kiqj 26%45½";
                nearbyNotes = hindiNotes;
                
                string[] hindiCities = new string[1];
                hindiCities[0] = "t;iqj";
                cityNames = hindiCities;
            }
            
            // Rows 0 and 1 are added together because the title spans both of them.
            table.RowDefinitions.Add(new RowDefinition());
            row = (row + 1);
            table.RowDefinitions.Add(new RowDefinition());
            row = (row + 1);
            text = new TextBlock();
            text.FontSize = TitleFontSize;
            text.FontFamily = Fonts.TextFamily08;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, (row - 1));
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 7);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = label;
            table.Children.Add(text);
            
            firstDataRow = 0;
            panchang = new DallaRa.Panchang();
            date = default(DallaRa.DtType);
            setClass = new DallaRa.SetClass();
            // Astronomy is created lazily and kept on the instance, so later builds reuse the same
            // object.
            if ((Astronomy == null))
            {
                Astronomy = new DallaRa.Astronomy();
            }
            
            time = default(DallaRa.TmType);
            // The previous ayanamsa index is saved here and written back as the last step of the
            // method.
            savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // The loop runs once, for the single latitude in the arrays above.
            for (latitudeIndex = 0; (latitudeIndex < 1); latitudeIndex = (latitudeIndex + 1))
            {
                table.RowDefinitions.Add(new RowDefinition());
                row = (row + 1);
                // The two header rows get a fixed height of 16 × RowScale. Rows added without a
                // height are sized by the grid itself.
                table.RowDefinitions[row].Height = new GridLength((16 * RowScale));
                table.RowDefinitions.Add(new RowDefinition());
                row = (row + 1);
                table.RowDefinitions[row].Height = new GridLength((16 * RowScale));
                text = new TextBlock();
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, (row - 1));
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 7);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                run = new Run();
                // The header is built from runs. It starts with element 7 of the split
                // lBirthDetails resource and adds the latitude label, the direction word, the
                // city, then the nearby-place note, with each run sized on its own.
                run.Text = ChartData.SplitResourceText(StringResources.GetString("lBirthDetails"), ref StringResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                run.Text = string.Concat(" ", latitudeLabels[latitudeIndex], " ");
                run.FontFamily = Fonts.TextFamily25;
                // Types 0 and 11 print the latitude digits at TitleFontSize2, and other types
                // print them 4 points smaller.
                if (((ChartType == 0) 
                            || (ChartType == 11)))
                {
                    run.FontSize = TitleFontSize2;
                }
                else
                {
                    run.FontSize = (TitleFontSize2 - 4);
                }
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                // The latitude string is parsed into setClass only so that its direction can pick
                // the direction label on the next line.
                setClass.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                // DirectionLbl converts the parsed direction into an index into the split
                // DirectionLbl resource list. Its result is cast to int for array indexing.
                run.Text = ChartData.SplitResourceText(StringResources.GetString("DirectionLabelsFullNm"), ref StringResources)[((int)(DallaRa.GlobalFunction.DirectionLbl(setClass.Latitude.Direction)))];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                // Empty city or note entries are skipped, which leaves no separator run for them.
                if ((cityNames[latitudeIndex] != ""))
                {
                    run = new Run();
                    run.Text = string.Concat(separatorText, " ", cityNames[latitudeIndex]);
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    text.Inlines.Add(run);
                }
                if ((nearbyNotes[latitudeIndex] != ""))
                {
                    run = new Run();
                    run.Text = string.Concat(" ", nearbyNotes[latitudeIndex]);
                    run.FontFamily = Fonts.TextFamily11;
                    // The note run is one point smaller than SmallFontSize2 for types 0 and 11,
                    // and one point larger for the others.
                    if (((ChartType == 0) 
                                || (ChartType == 11)))
                    {
                        run.FontSize = (SmallFontSize2 - 1);
                    }
                    else
                    {
                        run.FontSize = (SmallFontSize2 + 1);
                    }
                    text.Inlines.Add(run);
                }
                table.Children.Add(text);
                // A thin bottom rule spans all 7 columns under the header rows and separates the
                // header from the data.
                border = new Border();
                border.BorderThickness = new Thickness(0, .25, 0, 0);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 7);
                table.Children.Add(border);
                // These three strings fill the sub-header cells of each hour block for chart types
                // other than 0.
                string[] signArray = new string[3];
                signArray[0] = "jk";
                signArray[1] = "d";
                signArray[2] = "fo";
                signLabels = signArray;
                // The 32 rows added here are exactly the data rows: 4 blocks × 8 rows, covering
                // indices 4 to 35 after the title (0–1) and header (2–3) rows.
                for (extraRow = 0; (extraRow < 32); extraRow = (extraRow + 1))
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }
                row = (row + 1);
                // firstDataRow is 4. Each hour column restarts at this row, and the vertical rules
                // span from it.
                firstDataRow = row;
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontFamily = Fonts.TextFamily06;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                // Element 1 of the split PanchHMS resource goes in column 0 of the first data row,
                // which is the same row as the first hour label.
                text.Text = ChartData.SplitResourceText(StringResources.GetString("PanchHMS"), ref StringResources)[1];
                table.Children.Add(text);
                // A fresh SetClass is filled with a fixed date, midnight, an 82:30E longitude and
                // zone, and zero time correction. Only its latitude is then replaced with the
                // table's latitude.
                setClass = new DallaRa.SetClass();
                setClass.DOB.StrToDtType("01/01/2001");
                setClass.TOB.StrToTmType("00:00:00");
                setClass.Latitude.StrToLatLongType("00:00N");
                setClass.Longitude.StrToLatLongType("82:30E");
                setClass.Zone.StrToLatLongType("82:30E");
                setClass.City = "Delhi";
                setClass.Country = "India";
                setClass.TCor = 0;
                setClass.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                // The new set becomes the global active set before SetAstroData runs, so the
                // calculation sees this set's values.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = setClass;
                Astronomy.SetAstroData();
                // The date is copied through its text form into the DtType passed to the table
                // report.
                date.StrToDtType(setClass.DOB.DateToStr());
                // The report returns both arrays. In the loops below, ascendants are read at
                // indices 0–143 (6 columns × 4 blocks × 6 rows). Times are read at every sixth
                // index, 0, 6, … 138, once per hour block.
                panchang.CallAscTableReportForPrint(date, out times, out ascendants);
                // valueIndex is shared by all 24 blocks and only advances inside the minute loop.
                // Hour blocks therefore run column by column, top to bottom: column 1 holds blocks
                // 0–3, column 2 holds blocks 4–7, and so on.
                valueIndex = 0;
                for (hourColumn = 1; (hourColumn < 7); hourColumn = (hourColumn + 1))
                {
                    // Each hour column starts back at the first data row, so the six columns sit
                    // side by side.
                    row = firstDataRow;
                    columnIndex = hourColumn;
                    // One block uses 8 rows: the hour label row, a sub-header row, six 10-minute
                    // rows, and a row skipped by row + 1 at the end. For example, block 0 fills
                    // rows 4–11 and block 3 fills rows 28–35.
                    for (block = 0; (block < 4); block = (block + 1))
                    {
                        text = new TextBlock();
                        text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, columnIndex);
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;
                        // Only the hour is shown. The time value is formatted, parsed back into a
                        // TmType, and its Hour is printed with the first TimeUnitLabels entry.
                        label = formatter.FormatMinuteSecondRounded(times[valueIndex]);
                        time.StrToTmType(label);
                        run = new Run(string.Concat(time.Hour.ToString(), " "));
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
                        // Two 7-column rules are drawn on the hour row, one at its top and one at
                        // its bottom, to set the hour label apart from the rows next to it.
                        border = new Border();
                        border.BorderThickness = new Thickness(0, .25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderCornerRadius);
                        border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        border = new Border();
                        border.BorderThickness = new Thickness(0, .25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderCornerRadius);
                        border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        // The next row is the sub-header under the hour label.
                        row = (row + 1);
                        // Type 0 builds the sub-header from text runs. Two of them are half-size
                        // superscript runs between the colon separators. Other types use the three
                        // signLabels runs instead.
                        if ((ChartType == 0))
                        {
                            text = new TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, hourColumn);
                            text.HorizontalAlignment = HorizontalAlignment.Center;
                            text.VerticalAlignment = VerticalAlignment.Center;
                            run = new Run("s  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("o");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = (CellFontSize * .5);
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run("'");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = (CellFontSize * .5);
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            table.Children.Add(text);
                        }
                        else
                        {
                            text = new TextBlock();
                            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, hourColumn);
                            text.HorizontalAlignment = HorizontalAlignment.Center;
                            text.VerticalAlignment = VerticalAlignment.Center;
                            run = new Run();
                            run.Text = signLabels[0];
                            run.FontSize = (SmallFontSize2 - 1);
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = (CellFontSize - 1);
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run();
                            run.Text = signLabels[1];
                            run.FontSize = (SmallFontSize2 - 1);
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = (CellFontSize - 1);
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                            run = new Run();
                            run.Text = signLabels[2];
                            run.FontSize = (SmallFontSize2 - 1);
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            text.Inlines.Add(run);
                            table.Children.Add(text);
                        }
                        // The six rows are the 10-minute steps of the hour. Each row takes the
                        // next ascendant value, so valueIndex rises by 6 per block.
                        for (minuteRow = 0; (minuteRow < 6); minuteRow = (minuteRow + 1))
                        {
                            row = (row + 1);
                            // The minute labels in column 0 are written only while the first hour
                            // column is filled, so each label appears once per row rather than six
                            // times.
                            if ((columnIndex == 1))
                            {
                                text = new TextBlock();
                                text.FontSize = CellFontSize;
                                text.FontFamily = Fonts.TextFamily25;
                                text.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                Grid.SetRow(text, row);
                                Grid.SetColumn(text, 0);
                                text.HorizontalAlignment = HorizontalAlignment.Center;
                                text.VerticalAlignment = VerticalAlignment.Center;
                                // D2 pads to two digits. minuteRow 0 gives "00" and minuteRow 5
                                // gives "50".
                                text.Text = string.Format("{0:D2}", (minuteRow * 10));
                                table.Children.Add(text);
                            }
                            label = formatter.FormatZodiacPosition(ascendants[valueIndex]);
                            valueIndex = (valueIndex + 1);
                            text = new TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, columnIndex);
                            text.HorizontalAlignment = HorizontalAlignment.Center;
                            text.VerticalAlignment = VerticalAlignment.Center;
                            text.Text = label;
                            table.Children.Add(text);
                        }
                        // This skip makes the block 8 rows long. After four blocks, row is 36,
                        // which equals firstDataRow + 32.
                        row = (row + 1);
                    }
                    // The right edge of the minute column is drawn once, during the first hour
                    // column. It spans row - firstDataRow = 32 rows from row 4.
                    if ((columnIndex == 1))
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(.25, 0, 0, 0);
                        border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = HorizontalAlignment.Right;
                        border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(border, firstDataRow);
                        Grid.SetColumn(border, 0);
                        Grid.SetRowSpan(border, (row - firstDataRow));
                        table.Children.Add(border);
                    }
                    // Each hour column gets a right-edge rule spanning the same 32 data rows.
                    border = new Border();
                    border.BorderThickness = new Thickness(.25, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Right;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstDataRow);
                    Grid.SetColumn(border, columnIndex);
                    Grid.SetRowSpan(border, (row - firstDataRow));
                    table.Children.Add(border);
                }
            }
            
            // A heavier 0.5 top rule on row 2 marks the start of the header and data area.
            border = new Border();
            border.BorderThickness = new Thickness(0, .5, 0, 0);
            border.CornerRadius = new CornerRadius(BorderCornerRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // This closing rule uses row + 1, computed from row = 36 after the data loop.
            border = new Border();
            border.BorderThickness = new Thickness(0, .5, 0, .5);
            border.CornerRadius = new CornerRadius(BorderCornerRadius);
            border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, (row + 1));
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // The side rules are drawn only when no outer frame is shown, so a framed page does
            // not get doubled edges.
            if ((!ShowFrame))
            {
                border = new Border();
                border.BorderThickness = new Thickness(.5, 0, .5, 0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, (row + 1));
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(.5, 0, .5, 0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, (row + 1));
                table.Children.Add(border);
            }
            // The frame is always created because it holds the table. Its visible outline is set
            // only when ShowFrame is true.
            frame = new Border();
            if (ShowFrame)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderCornerRadius);
            }
            // The rule helpers get 9 as the rule row and row + 1 (37) as the end bound. The next
            // two helpers start at ruleRow + 1.
            ruleRow = 9;
            AddVerticalRules(ref table, 4, (row + 1), ruleRow);
            AddRowRules(ref table, new int[] {
                        1,
                        2,
                        3}, (ruleRow + 1), 3);
            AddRangeRowRules(ref table, 5, (ruleRow + 1), row);
            // Rows 17, 20 and 23 are passed with the value 3 to AddVerticalRulesAt.
            AddVerticalRulesAt(ref table, 3, new int[] {
                        17,
                        20,
                        23}, 1);
            // The nesting is table inside frame inside viewbox inside pageGrid. Only pageGrid goes
            // onto Page.
            frame.Child = table;
            viewbox.Child = frame;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}

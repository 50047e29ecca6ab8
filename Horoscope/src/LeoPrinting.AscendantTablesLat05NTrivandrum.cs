/*
 * Builds one printable page of ascendant tables for two latitudes and adds it to Page. LayoutPage
 * sizes fonts from the page scale and builds a seven-column Grid with a title. For each latitude
 * it then writes a heading, a row of column headings and a 28-row block of values. Those values
 * come from Panchang.CallAscTableReportForPrint after GlobalFunction.ActiveSet and Astronomy have
 * been set up for that latitude. The global ayanamsa option is switched to 7 while the page is
 * built and put back at the end. The finished grid is wrapped in an optional framed Border and a
 * filling Viewbox inside a Grid placed by margins.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    ///     Interaction logic for LeoPrinting_xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The parameters are used by position, not by name. left becomes the page X origin and top
        /// the page Y origin. right and bottom go unconverted into the outer grid's right and
        /// bottom margins, and width and height set the scale and the grid size.
        /// </summary>
        private void LayoutPage(double left, double right, double top, double bottom, double width, double height)
        {
            var pathX = left;
            var pathY = right;
            var imageWidth = bottom;

            // ComputeScale runs before ScaleX and ScaleY are read below, so every width and font
            // size uses the scale for this call's width and height.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);

            var ex = ToPageX(pathX);
            var ey = ToPageY(top);

            var scale = ScaleX;
            // Font sizes use the scale capped at ScaleY, but the column widths below use
            // ScaleX as it is.
            if (ScaleX > ScaleY)
                scale = ScaleY;

            // Chart types other than 0 and 11 take the title size from TitleFontBase and use a
            // slightly larger small font. The casts truncate: with BaseSize + 1 + Padding = 11 and
            // scale 1.3, SmallFontSize2 is (int)14.3 = 14.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int) ((BaseSize + 1 + Padding)*scale);
                TitleFontSize = (int) ((TitleFontBase + Padding)*scale);
                TitleFontSize2 = (int) ((TitleFontBase2 - 2 + Padding)*scale);
                CellFontSize = (int) ((ValueBaseSize + Padding)*scale);
            }
            else
            {
                // Chart types 0 and 11 take the title size from HeaderFontBase instead, and their
                // second title size is one step above the base size.
                SmallFontSize2 = (int) ((BaseSize + Padding)*scale);
                TitleFontSize = (int) ((HeaderFontBase + Padding)*scale);
                TitleFontSize2 = (int) ((BaseSize + 1 + Padding)*scale);
                CellFontSize = (int) ((ValueBaseSize + Padding)*scale);
            }

            // formatter turns the raw time and degree values into the strings shown in the value
            // cells.
            var formatter = new CalculationHelpers();

            var gridTable = new Grid();

            // The inner grid is sized from width and height, but its columns are sized from
            // ScaleX, so the two sizes need not match. The Viewbox set to Fill later stretches the
            // whole grid to the box.
            gridTable.Width = width*WidthScale;
            gridTable.Height = height*HeightScale;

            //Grid Dimension
            var col0 = new ColumnDefinition();
            // Column 0 (40 units) holds the minute labels and the panchang label. Columns 1 to 6
            // (100 units each) hold one value column each, which makes 640 × ScaleX in all.
            col0.Width = new GridLength(40*ScaleX);
            gridTable.ColumnDefinitions.Add(col0);
            col0 = new ColumnDefinition();
            col0.Width = new GridLength(100*ScaleX);
            gridTable.ColumnDefinitions.Add(col0);
            col0 = new ColumnDefinition();
            col0.Width = new GridLength(100*ScaleX);
            gridTable.ColumnDefinitions.Add(col0);
            col0 = new ColumnDefinition();
            col0.Width = new GridLength(100*ScaleX);
            gridTable.ColumnDefinitions.Add(col0);
            col0 = new ColumnDefinition();
            col0.Width = new GridLength(100*ScaleX);
            gridTable.ColumnDefinitions.Add(col0);
            col0 = new ColumnDefinition();
            col0.Width = new GridLength(100*ScaleX);
            gridTable.ColumnDefinitions.Add(col0);
            col0 = new ColumnDefinition();
            col0.Width = new GridLength(100*ScaleX);
            gridTable.ColumnDefinitions.Add(col0);

            TextBlock x;

            // rowIndex starts at -1 so that, once the two title rows are added, it points at row
            // 1, the second of them.
            var rowIndex = -1;

            //AnglesignBox**************************************************

            var sbox = new Grid();
            sbox.RowDefinitions.Add(new RowDefinition());
            sbox.ColumnDefinitions.Add(new ColumnDefinition());
            var scaleBox = new Viewbox();

            // The left and top margins are converted to page coordinates. The right and bottom
            // margins are passed through as given.
            sbox.Margin = new Thickness(ex, ey, pathY, imageWidth);
            sbox.Width = width*WidthScale;
            sbox.Height = height*HeightScale;
            sbox.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(scaleBox, 0);
            Grid.SetColumn(scaleBox, 0);
            scaleBox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill scales the bordered grid to the box's size in both directions without keeping
            // its aspect ratio.
            scaleBox.Stretch = Stretch.Fill;

            var i = 0;
            var chItems = new Run();
            var j = 0;
            var col = 0;
            // dispLat is reused: first it holds the title text, and later each formatted time and
            // degree string.
            var dispLat = "";

            // Latitudes is a member, so these two values stay in it after the call. j below walks
            // Latitudes, latLabels, notes and Img together.
            Latitudes = new[] {"05:00N", "08:31N"};
            string[] latLabels = {"05:00", "08:31"};
            string[] notes;
            string[] Img;

            // fPan produces the table values. tDate, uiCity and the set objects are reused across
            // both passes of the latitude loop.
            var fPan = new Panchang();
            var tDate = new DtType();
            var usStLocal = new SetClass();
            // Astronomy is created only when it is still null; otherwise the existing instance is
            // reused.
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            var uiCity = new TmType();

            // The current ayanamsa index is saved and forced to 7 for every calculation below. It
            // is restored only on the method's last line.
            var iAyan = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            // DISP OF CITY NAME********************************Start*********
            if (ChartType == 0)
            {
                // Only ChartType 0 gets the English title and notes. Every other chart type,
                // including 11, gets the second branch's strings, drawn in the fonts assigned to
                // each run.
                dispLat = "Ascendent Table- Based on Sidereal Time";
                // Entry 0 of notes and Img is empty, so the first latitude's heading shows no
                // place and no note. Only the second heading gets them.
                notes = new[] {"", "(Kanyakumari 8:10)"};
                Img = new[] {"", "Trivendram"};
            }
            else
            {
                dispLat = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                notes = new[] {"", "¼dU;kdqekjh 8%10½"};
                Img = new[] {"", "f=osUnze"};
            }

            // The title spans rows 0 and 1 and all seven columns, and is centred in that area.
            gridTable.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            gridTable.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            x = new TextBlock();
            x.FontSize = TitleFontSize;
            x.FontFamily = Fonts.TextFamily08;
            x.FontWeight = FontWeights.Bold;
            x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(x, rowIndex - 1);
            Grid.SetRowSpan(x, 2);
            Grid.SetColumn(x, 0);
            Grid.SetColumnSpan(x, 7);
            x.HorizontalAlignment = HorizontalAlignment.Center;
            x.VerticalAlignment = VerticalAlignment.Center;
            x.Text = dispLat;

            gridTable.Children.Add(x);

            // Two passes produce two tables stacked one under the other, each with its own
            // heading, column headings and value block.
            for (j = 0; j < 2; j++)
            {
                // // NAME OF CITY AND ITS LATITUDE

                //******************Latitude*********************** 

                rowIndex = gridTable.RowDefinitions.Count - 1;
                // Each pass starts below the last existing row, because rowIndex was reset to
                // Count - 1 just above. Adding two rows then gives the heading its own two rows;
                // for j = 0, after the title rows, these are rows 2 and 3.
                gridTable.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                gridTable.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                x = new TextBlock();
                x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(x, rowIndex - 1);
                Grid.SetRowSpan(x, 2);
                Grid.SetColumn(x, 0);
                Grid.SetColumnSpan(x, 7);
                x.HorizontalAlignment = HorizontalAlignment.Center;
                x.VerticalAlignment = VerticalAlignment.Center;

                chItems = new Run();
                // Segment 7 of the expanded lBirthDetails resource forms the first run of the
                // heading.
                chItems.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                chItems.FontFamily = Fonts.TextFamily11;
                chItems.FontSize = TitleFontSize2;
                chItems.FontWeight = FontWeights.Bold;
                x.Inlines.Add(chItems);

                chItems = new Run();
                // The latitude label is drawn in a different font, 4 units smaller than the rest
                // of the heading.
                chItems.Text = " " + latLabels[j] + " ";
                chItems.FontFamily = Fonts.TextFamily25;
                chItems.FontSize = TitleFontSize2 - 4;
                chItems.FontWeight = FontWeights.Bold;
                x.Inlines.Add(chItems);

                chItems = new Run();
                // The direction word comes from the latitude this table is computed for.
                usStLocal.Latitude.StrToLatLongType(Latitudes[j]);
                // DirectionLbl turns the parsed latitude's direction into an index into the
                // expanded DirectionLabelsFullNm segments.
                chItems.Text =
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[
                        (int)
                        GlobalFunction.DirectionLbl(usStLocal.Latitude.Direction)];
                chItems.FontFamily = Fonts.TextFamily11;
                chItems.FontSize = TitleFontSize2;
                chItems.FontWeight = FontWeights.Bold;
                x.Inlines.Add(chItems);

                // The empty-string checks leave out the place and note runs when an entry has
                // none; this is the case for j = 0.
                if (Img[j] != "")
                {
                    chItems = new Run();
                    chItems.Text = LocationPrefix + " " + Img[j];
                    chItems.FontFamily = Fonts.TextFamily11;
                    chItems.FontSize = TitleFontSize2;
                    chItems.FontWeight = FontWeights.Bold;
                    x.Inlines.Add(chItems);
                }
                if (notes[j] != "")
                {
                    chItems = new Run();
                    chItems.Text = " " + notes[j];
                    chItems.FontFamily = Fonts.TextFamily11;
                    // The note is drawn one step above the small font and is not bold, unlike the
                    // other heading runs.
                    chItems.FontSize = SmallFontSize2 + 1;
                    x.Inlines.Add(chItems);
                }

                gridTable.Children.Add(x);

                // A border with only a top edge, aligned to the bottom of the heading's second
                // row, draws a thin line under the heading across all seven columns.
                var br = new Border();
                br.BorderThickness = new Thickness(0, 0.25, 0, 0); // Left,Top,Right,Bottom
                br.CornerRadius = new CornerRadius(CornerRadiusValue);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                br.HorizontalAlignment = HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Bottom;

                Grid.SetRow(br, rowIndex);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, 7);
                gridTable.Children.Add(br);

                // One more row is added for the column headings, and rowIndex now points at it.
                gridTable.RowDefinitions.Add(new RowDefinition());
                rowIndex++;

                string[] str;
                // str holds the three labels for the non-English column heading; they are drawn in
                // TextFamily06.
                str = new[] {"jk", "d", "fo"};

                // Columns 1 to 6 each get the same heading, so this loop writes six identical
                // cells in the heading row.
                for (i = 1; i < 7; i++)
                {
                    if (ChartType == 0)
                    {
                        x = new TextBlock();
                        x.FontSize = CellFontSize;
                        x.FontFamily = Fonts.TextFamily25;
                        x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        Grid.SetRow(x, rowIndex);
                        Grid.SetColumn(x, i);

                        x.HorizontalAlignment = HorizontalAlignment.Center;
                        x.VerticalAlignment = VerticalAlignment.Center;
                        // In chart type 0 the heading is built from literal runs, with the o and '
                        // marks raised as superscripts.
                        chItems = new Run("s  :  ");
                        chItems.BaselineAlignment = BaselineAlignment.Center;
                        chItems.FontSize = CellFontSize;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily25;
                        x.Inlines.Add(chItems);

                        chItems = new Run("o");
                        chItems.BaselineAlignment = BaselineAlignment.Superscript;
                        // The raised marks use half the cell font size.
                        chItems.FontSize = CellFontSize*0.5;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily25;
                        x.Inlines.Add(chItems);

                        chItems = new Run("  :  ");
                        chItems.BaselineAlignment = BaselineAlignment.Center;
                        chItems.FontSize = CellFontSize;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily25;
                        x.Inlines.Add(chItems);

                        chItems = new Run("'");
                        chItems.BaselineAlignment = BaselineAlignment.Superscript;
                        chItems.FontSize = CellFontSize*0.5;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily25;
                        x.Inlines.Add(chItems);

                        gridTable.Children.Add(x);
                    }
                    else
                    {
                        #region

                        // Other chart types build the heading from the str labels at the small
                        // size, separated by colons in the cell font.
                        x = new TextBlock();
                        x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(x, rowIndex);
                        Grid.SetColumn(x, i);
                        x.HorizontalAlignment = HorizontalAlignment.Center;
                        x.VerticalAlignment = VerticalAlignment.Center;
                        chItems = new Run();
                        chItems.Text = str[0];
                        chItems.FontSize = SmallFontSize2;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily06;
                        x.Inlines.Add(chItems);
                        chItems = new Run(" : ");
                        chItems.FontSize = CellFontSize;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily25;
                        x.Inlines.Add(chItems);

                        chItems = new Run();
                        chItems.Text = str[1];
                        chItems.FontSize = SmallFontSize2;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily06;
                        x.Inlines.Add(chItems);
                        chItems = new Run(" : ");
                        chItems.FontSize = CellFontSize;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily25;
                        x.Inlines.Add(chItems);
                        chItems = new Run();
                        chItems.Text = str[2];
                        chItems.FontSize = SmallFontSize2;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily06;
                        x.Inlines.Add(chItems);

                        gridTable.Children.Add(x);
                        #endregion
                    }
                }
                //********SETTING ROW DEFINITIONS

                for (i = 0; i < 4*7; i++)
                {
                    // 28 rows are added per latitude: 4 blocks of 7 rows, each a header row
                    // followed by 6 value rows. This matches the fill loop below exactly.
                    gridTable.RowDefinitions.Add(new RowDefinition());
                }

                // inRow is the first of the 28 rows, and the fill for every column starts again
                // from it.
                rowIndex++;
                var inRow = rowIndex;

                // LABEL OF PANCHANG

                x = new TextBlock();
                x.FontSize = SmallFontSize2;
                x.FontFamily = Fonts.TextFamily06;
                x.FontWeight = FontWeights.Bold;
                x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(x, rowIndex);
                Grid.SetColumn(x, 0);
                x.HorizontalAlignment = HorizontalAlignment.Center;
                x.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of PanchHMS labels the first block header row in column 0.
                x.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];

                gridTable.Children.Add(x);
                //*******************************

                usStLocal = new SetClass();
                usStLocal.DOB.StrToDtType("01/01/2001");
                usStLocal.TOB.StrToTmType("00:00:00");
                usStLocal.Latitude.StrToLatLongType("00:00N");
                usStLocal.Longitude.StrToLatLongType("82:30E");
                usStLocal.Zone.StrToLatLongType("82:30E");
                usStLocal.City = "Delhi";
                usStLocal.Country = "India";
                usStLocal.TCor = 0.0;

                // This replaces the 00:00N latitude set a few lines above with the latitude for
                // this table.
                usStLocal.Latitude.StrToLatLongType(Latitudes[j]);
                // ActiveSet is replaced before SetAstroData runs, and the table call below runs
                // after both.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = (usStLocal);
                Astronomy.SetAstroData();

                // tDate receives the set's date through a string round trip: DateToStr, then
                // StrToDtType.
                tDate.StrToDtType(usStLocal.DOB.DateToStr());

                double[] ascendantTimes = null, ascendantDegrees = null;

                // Both arrays are read through one running index. 6 columns × 4 blocks × 6 rows =
                // 144 degree entries are read, so both arrays must hold at least 144 values. Times
                // are read only at block headers, at indices 0, 6, 12 up to 138.
                fPan.CallAscTableReportForPrint(tDate, out ascendantTimes, out ascendantDegrees);
                // valueIndex is never reset per column, so column i covers indices (i-1)×24 to
                // (i-1)×24+23. For example, column 2, block 1 shows the time at index 30 and the
                // degrees at 30 to 35.
                var valueIndex = 0;
                for (i = 1; i < 7; i++)
                {
                    rowIndex = inRow;

                    col = i;
                    // Each block k has a header row showing the hour of the time at the current
                    // index, followed by six rows of degrees.
                    for (var k = 0; k < 4; k++)
                    {
                        x = new TextBlock();
                        x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        Grid.SetRow(x, rowIndex);
                        Grid.SetColumn(x, col);

                        x.HorizontalAlignment = HorizontalAlignment.Center;
                        x.VerticalAlignment = VerticalAlignment.Center;

                        // The time is formatted, then parsed back into a TmType, and only its Hour
                        // is shown, followed by TimeUnitLabels[0].
                        dispLat = formatter.FormatMinuteSecondRounded(ascendantTimes[valueIndex]);

                        uiCity.StrToTmType(dispLat);

                        chItems = new Run(uiCity.Hour + " ");
                        chItems.FontSize = CellFontSize;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily25;
                        x.Inlines.Add(chItems);

                        chItems = new Run();
                        chItems.Text = TimeUnitLabels[0];
                        chItems.FontSize = SmallFontSize2;
                        chItems.FontWeight = FontWeights.Bold;
                        chItems.FontFamily = Fonts.TextFamily05;
                        x.Inlines.Add(chItems);

                        gridTable.Children.Add(x);

                        // Two thin rules, one at the top and one at the bottom of the header row,
                        // frame it across all seven columns.
                        br = new Border();
                        br.BorderThickness = new Thickness(0, 0.25, 0, 0); // Left,Top,Right,Bottom
                        br.CornerRadius = new CornerRadius(CornerRadiusValue);
                        br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                        br.HorizontalAlignment = HorizontalAlignment.Stretch;
                        br.VerticalAlignment = VerticalAlignment.Top;

                        Grid.SetRow(br, rowIndex);
                        Grid.SetColumn(br, 0);
                        Grid.SetColumnSpan(br, 7);
                        gridTable.Children.Add(br);

                        br = new Border();
                        br.BorderThickness = new Thickness(0, 0.25, 0, 0); // Left,Top,Right,Bottom
                        br.CornerRadius = new CornerRadius(CornerRadiusValue);
                        br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                        br.HorizontalAlignment = HorizontalAlignment.Stretch;
                        br.VerticalAlignment = VerticalAlignment.Bottom;

                        Grid.SetRow(br, rowIndex);
                        Grid.SetColumn(br, 0);
                        Grid.SetColumnSpan(br, 7);
                        gridTable.Children.Add(br);

                        for (var v = 0; v < 6; v++)
                        {
                            rowIndex++;
                            // The minute labels go into column 0 only while column 1 is being
                            // filled, so each value row is labelled once.
                            if (col == 1)
                            {
                                x = new TextBlock();
                                x.FontSize = CellFontSize;
                                x.FontFamily = Fonts.TextFamily25;
                                x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(x, rowIndex);
                                Grid.SetColumn(x, 0);

                                x.HorizontalAlignment = HorizontalAlignment.Center;
                                x.VerticalAlignment = VerticalAlignment.Center;
                                // D2 pads to two digits, so the labels run 00, 10, 20, 30, 40, 50
                                // down each block.
                                x.Text = string.Format("{0:D2}", v*10);

                                gridTable.Children.Add(x);
                            }

                            // valueIndex advances only here, once per value row. The next block
                            // header therefore reads the time at the index right after this
                            // block's six degrees.
                            dispLat = formatter.FormatZodiacPosition(ascendantDegrees[valueIndex]);
                            valueIndex++;
                            x = new TextBlock();
                            x.FontSize = CellFontSize;
                            x.FontFamily = Fonts.TextFamily25;
                            x.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(x, rowIndex);
                            Grid.SetColumn(x, col);

                            x.HorizontalAlignment = HorizontalAlignment.Center;
                            x.VerticalAlignment = VerticalAlignment.Center;

                            x.Text = dispLat;
                            gridTable.Children.Add(x);
                        }

                        // This moves past the finished block to the next header row. After four
                        // blocks, rowIndex is inRow + 28.
                        rowIndex++;
                    }
                    // Border Writing
                    if (col == 1)
                    {
                        // For column 1 only, a rule on the right edge of column 0 separates the
                        // minute labels from the values. It spans rowIndex - inRow = 28 rows.
                        br = new Border();
                        br.BorderThickness = new Thickness(0.25, 0, 0, 0); // Left,Top,Right,Bottom
                        br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                        br.HorizontalAlignment = HorizontalAlignment.Right;
                        br.VerticalAlignment = VerticalAlignment.Stretch;

                        Grid.SetRow(br, inRow);
                        Grid.SetColumn(br, 0);
                        Grid.SetRowSpan(br, rowIndex - inRow);

                        gridTable.Children.Add(br);
                    }
                    // Each value column gets a rule on its right edge spanning its 28 rows.
                    br = new Border();
                    br.BorderThickness = new Thickness(0.25, 0, 0, 0); // Left,Top,Right,Bottom
                    br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                    br.HorizontalAlignment = HorizontalAlignment.Right;
                    br.VerticalAlignment = VerticalAlignment.Stretch;

                    Grid.SetRow(br, inRow);
                    Grid.SetColumn(br, col);
                    Grid.SetRowSpan(br, rowIndex - inRow);

                    gridTable.Children.Add(br);
                }
                // Only after the first table is a heavier 0.5 rule drawn, at the top of row
                // rowIndex (inRow + 28).
                if (j == 0)
                {
                    br = new Border();
                    br.BorderThickness = new Thickness(0, 0.5, 0, 0); // Left,Top,Right,Bottom
                    br.CornerRadius = new CornerRadius(CornerRadiusValue);
                    br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                    br.HorizontalAlignment = HorizontalAlignment.Stretch;
                    br.VerticalAlignment = VerticalAlignment.Top;

                    Grid.SetRow(br, rowIndex);
                    Grid.SetColumn(br, 0);
                    Grid.SetColumnSpan(br, 7);
                    gridTable.Children.Add(br);
                }
            }
            //ExtraBorders

            var w = new Border();
            w.BorderThickness = new Thickness(0, 0.5, 0, 0); // Left,Top,Right,Bottom
            w.CornerRadius = new CornerRadius(CornerRadiusValue);
            w.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

            w.HorizontalAlignment = HorizontalAlignment.Stretch;
            w.VerticalAlignment = VerticalAlignment.Top;

            // Row 2 is the first heading row of the first latitude, so this rule runs along its
            // top, just under the title.
            Grid.SetRow(w, 2);
            Grid.SetColumn(w, 0);
            Grid.SetColumnSpan(w, 7);
            gridTable.Children.Add(w);

            //Label Border
            w = new Border();
            w.BorderThickness = new Thickness(0, 0.5, 0, 0.5); // Left,Top,Right,Bottom
            w.CornerRadius = new CornerRadius(CornerRadiusValue);
            w.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

            w.HorizontalAlignment = HorizontalAlignment.Stretch;
            w.VerticalAlignment = VerticalAlignment.Bottom;

            // At this point rowIndex is the value left by the second table's fill, so this framed
            // rule is placed at the end of the page.
            Grid.SetRow(w, rowIndex);
            Grid.SetColumn(w, 0);
            Grid.SetColumnSpan(w, 7);
            gridTable.Children.Add(w);

            // The two side rules are drawn only when ShowOuterBorder is off. The full frame on
            // bor1 is drawn only when it is on.
            if (!ShowOuterBorder)
            {
                w = new Border();
                w.BorderThickness = new Thickness(0.5, 0, 0.5, 0); // Left,Top,Right,Bottom
                w.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                w.HorizontalAlignment = HorizontalAlignment.Left;
                w.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(w, 2);
                Grid.SetColumn(w, 0);
                Grid.SetRowSpan(w, rowIndex + 1);
                gridTable.Children.Add(w);

                w = new Border();
                w.BorderThickness = new Thickness(0.5, 0, 0.5, 0); // Left,Top,Right,Bottom
                w.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);

                w.HorizontalAlignment = HorizontalAlignment.Right;
                w.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(w, 2);
                Grid.SetColumn(w, 14);
                Grid.SetRowSpan(w, rowIndex + 1);
                gridTable.Children.Add(w);
            }

            // bor1 always wraps the grid, but it shows a visible frame only when ShowOuterBorder
            // is set.
            var bor1 = new Border();

            if (ShowOuterBorder)
            {
                bor1.BorderThickness = new Thickness(1, 1, 1, 1); // Left,Top,Right,Bottom
                bor1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bor1.CornerRadius = new CornerRadius(CornerRadiusValue);
            }

            // //DIsp Diagram
            var ruleOffset = 9;
            // The rule helpers get the grid by ref and run after every cell and border is in
            // place, using ruleOffset 9 and rowIndex + 1 as arguments.
            AddVerticalRules(ref gridTable, 4, rowIndex + 1, ruleOffset);
            AddRowRules(ref gridTable, new[] {1, 2, 3}, ruleOffset + 1, 3);
            AddRangeRowRules(ref gridTable, 5, ruleOffset + 1, rowIndex);
            AddVerticalRulesAt(ref gridTable, 3, new[] {17, 20, 23}, 1);
            // Nesting order: gridTable goes inside bor1, bor1 inside the Viewbox, and the Viewbox
            // inside sbox, which is added to Page.
            bor1.Child = gridTable;
            scaleBox.Child = bor1;
            sbox.Children.Add(scaleBox);
            Page.Children.Add(sbox);
            // The ayanamsa index saved at the start is restored here, after all calculations that
            // ran with 7.
            GlobalFunction.OptAyanamsaIndex = iAyan;
        }
    }
}

/*
 * Builds one printed page holding an ascendant table for the single latitude 10:00N as a WPF grid.
 * The grid has a title band, a heading band, and six data columns, each holding four stacked
 * blocks of an hour row, a unit row and six ten-minute rows. ChartType picks both the literal
 * title and note text and the set of font sizes, which are derived from the page size. The values
 * come from DallaRa: a fixed settings set carrying the table latitude becomes the global
 * ActiveSet, SetAstroData runs, and CallAscTableReportForPrint returns a time array and a degree
 * array that the cell loops walk with one shared counter. The global ayanamsa option is switched
 * to 7 for this work and put back at the end, and the grid is wrapped in an optional frame and a
 * filling Viewbox before being added to Page.
 */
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
        /// Draws the whole page in one pass. The left and top margins go through ScaleLeftMargin
        /// and ScaleTopMargin, while the right and bottom margins are used unscaled in the outer
        /// grid's Margin. Width and height size the outer grid and the table grid through
        /// WidthScale and HeightScale.
        /// </summary>
        private void BuildPrintLayout4(double left, double right, double top, double bottom, double width, double height)
        {
            // Common definitions
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            StartPage();
            BaseOffset = 0;
            // ComputeScale is called after StartPage and before any ScaleX, ScaleY, WidthScale or
            // HeightScale is read below, so this order has to stay.
            ComputeScale(width, height);

            double leftOffset;
            double topOffset;

            leftOffset = ScaleLeftMargin(leftMargin);
            topOffset = ScaleTopMargin(top);

            double scale;
            scale = ScaleX;

            // ScaleX scales the fonts but is capped at ScaleY. Column widths at line 64
            // still use the uncapped ScaleX.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Font Sizes
            if (ChartType != 0 && ChartType != 11)
            {
                // The cast to int truncates. For example, if BaseSize + Padding were 10 and scale
                // 1.5, CellFontSize would be (int)(11 × 1.5) = 16, not 16.5. ChartType 0 and 11
                // share the else branch's sizes.
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((HeaderSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            // Used only for FormatMinuteSecondRounded on the hour rows and FormatZodiacPosition on
            // the degree cells.
            CalculationHelpers formatter = new CalculationHelpers();

            // UI Controls
            Grid grd = new Grid();
            grd.Width = width * WidthScale;
            grd.Height = height * HeightScale;

            ColumnDefinition coldef = new ColumnDefinition();
            // Column 0 holds the minute labels and columns 1 to 6 hold data, giving 640 × ScaleX
            // in all. With ScaleX 1.2 that is 48 plus six columns of 120, or 768.
            coldef.Width = new GridLength(40 * ScaleX);
            grd.ColumnDefinitions.Add(coldef);
            coldef = new ColumnDefinition();
            coldef.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(coldef);
            coldef = new ColumnDefinition();
            coldef.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(coldef);
            coldef = new ColumnDefinition();
            coldef.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(coldef);
            coldef = new ColumnDefinition();
            coldef.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(coldef);
            coldef = new ColumnDefinition();
            coldef.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(coldef);
            coldef = new ColumnDefinition();
            coldef.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(coldef);

            TextBlock tb;
            // rn is the index of the row being filled and starts at -1, so the first increment
            // lands on row 0. Every placement below is computed from it, so adding or removing a
            // rows increment shifts everything after it.
            int rn = -1;

            Grid outt = new Grid();
            outt.RowDefinitions.Add(new RowDefinition());
            outt.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();

            // Only the left and top offsets are scaled; the right and bottom margins are taken as
            // passed in.
            outt.Margin = new Thickness(leftOffset, topOffset, rightMargin, bottomMargin);
            outt.Width = width * WidthScale;
            outt.Height = height * HeightScale;
            outt.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its child to the available width and height
            // independently, so the table can be stretched out of its aspect ratio to fill the
            // page area.
            vb.Stretch = Stretch.Fill;

            // Title 1
            string[] hSTitle = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources);
            Border br;
            int j;
            int r;
            int k;
            int minute;
            int rowIndex;
            Run run;
            DallaRa.Panchang panchang;
            DallaRa.DtType startDate;
            DallaRa.SetClass settings;
            DallaRa.TmType timeValue;
            // Filled through the out parameters of CallAscTableReportForPrint; nothing reads them
            // before that call.
            double[] ascTimes = null;
            double[] ascDegrees = null;
            byte savedAyanamsa;
            int latIndex;
            int firstRow;

            // Latitudes is a member field and is overwritten here with one entry. hours, notes and
            // suffixes are parallel to it and indexed by latIndex, so all four arrays must keep
            // the same length as the loop bound.
            Latitudes = new string[] { "10:00N" };
            string[] hours = { "10:00" };
            string[] notes = { "" };
            string[] suffixes = { "" };
            r = 0;
            string text = "";
            // One label column plus six data columns; the data loop runs j from 1 to 6 against
            // this value.
            int columnCount = 7;

            // Only ChartType 0 gets the first set of literals. Every other type, 11 included, gets
            // the second set, although 11 shares ChartType 0's font sizes.
            if (ChartType == 0)
            {
                text = "Ascendent Table- Based on Sidereal Time";
                notes = new string[] { "(Rameshwaram 9:18, Cochin 9:58, Madurai 9:58, Coimbattore 11:00)" };
                suffixes = new string[] { "" };
            }
            else
            {
                text = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                notes = new string[] { "¼jkes'oje 9%18] dksphu 9%58] enqjbZ 9%58] dks;EcVwj 11%00½" };
                suffixes = new string[] { "" };
            }

            // Rows 0 and 1 form the title band; after the two increments rn is 1, so the title
            // sits at rn - 1 = 0 and spans both rows.
            grd.RowDefinitions.Add(new RowDefinition());
            rn++;
            grd.RowDefinitions.Add(new RowDefinition());
            rn++;

            tb = new TextBlock();
            tb.FontSize = TitleFontSize;
            tb.FontFamily = Fonts.TextFamily08;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tb, rn - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 7);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Text = text;
            grd.Children.Add(tb);

            firstRow = 0;

            panchang = new DallaRa.Panchang();
            startDate = new DallaRa.DtType();
            settings = new DallaRa.SetClass();
            if ((Astronomy == null))
            {
                Astronomy = new DallaRa.Astronomy();
            }
            timeValue = new DallaRa.TmType();
            savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            // The global ayanamsa option is set to index 7 while the table is calculated, after
            // its current value is saved for restoring at the end of the method.
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // Runs exactly once, for latIndex 0. Its body assumes it starts with rn at 1 and
            // leaves rn at 36.
            for (latIndex = 0; latIndex < 1; latIndex++)
            {
                grd.RowDefinitions.Add(new RowDefinition());
                // This pass adds rows 2 and 3 as the heading band; the heading text spans both.
                rn++;
                // The heading rows get a fixed height of 16 × ScaleY. The data rows share the
                // remaining height.
                grd.RowDefinitions[rn].Height = new GridLength(16 * ScaleY);
                grd.RowDefinitions.Add(new RowDefinition());
                rn++;
                grd.RowDefinitions[rn].Height = new GridLength(16 * ScaleY);

                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, rn - 1);
                Grid.SetRowSpan(tb, 2);
                Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, 7);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                Run run4 = new Run();
                // Element 7 of the expanded lBirthDetails template is the lead word of the
                // heading; the index must stay matched to that resource.
                run4.Text = hSTitle[7];
                run4.FontFamily = Fonts.TextFamily11;
                run4.FontSize = TitleFontSize2;
                run4.FontWeight = FontWeights.Bold;
                tb.Inlines.Add(run4);

                run4 = new Run();
                // The hour entry for this latitude is set off by spaces. It uses a smaller size,
                // TitleFontSize2 - 4, for chart types other than 0 and 11.
                run4.Text = " " + hours[latIndex] + " ";
                run4.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                {
                    run4.FontSize = TitleFontSize2;
                }
                else
                {
                    run4.FontSize = TitleFontSize2 - 4;
                }
                run4.FontWeight = FontWeights.Bold;
                tb.Inlines.Add(run4);

                run4 = new Run();
                // The direction label is picked by the table latitude's direction, looked up in a
                // localized list.
                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);
                // DirectionLbl's result, cast to int, indexes the expanded DirectionLabelsFullNm
                // list, so that list must have an entry for every value it can return.
                run4.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                run4.FontFamily = Fonts.TextFamily11;
                run4.FontSize = TitleFontSize2;
                run4.FontWeight = FontWeights.Bold;
                tb.Inlines.Add(run4);

                // suffixes holds only an empty string, so this branch is skipped for this table
                // and separatorText is not used.
                if (suffixes[latIndex] != "")
                {
                    run4 = new Run();
                    run4.Text = separatorText + " " + suffixes[latIndex];
                    run4.FontFamily = Fonts.TextFamily11;
                    run4.FontSize = TitleFontSize2;
                    run4.FontWeight = FontWeights.Bold;
                    tb.Inlines.Add(run4);
                }

                // notes is non-empty for both chart-type cases, so the note run is always added.
                // It is one size smaller than SmallFontSize2 for types 0 and 11 and one size
                // larger otherwise.
                if (notes[latIndex] != "")
                {
                    run4 = new Run();
                    run4.Text = " " + notes[latIndex];
                    run4.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                    {
                        run4.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        run4.FontSize = SmallFontSize2 + 1;
                    }
                    tb.Inlines.Add(run4);
                }

                grd.Children.Add(tb);

                br = new Border();
                // A thin rule under row 3 closes the heading band across all seven columns.
                br.BorderThickness = new Thickness(0, 0.25, 0, 0);
                br.CornerRadius = new CornerRadius(BorderRadius);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Bottom;

                Grid.SetRow(br, rn);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, 7);

                grd.Children.Add(br);

                string[] unitLabels = { "jk", "d", "fo" };
                // 32 rows are four blocks of eight rows each: an hour row, a unit row and six
                // minute rows. They give rows 4 to 35, and these rows have no fixed height.
                for (rowIndex = 0; rowIndex < 32; rowIndex++)
                {
                    grd.RowDefinitions.Add(new RowDefinition());
                }

                rn = rn + 1;

                // firstRow is 4, the top of the first block. Every column restarts from it, and
                // the vertical rules span down from it.
                firstRow = rn;
                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.TextFamily06;
                tb.FontWeight = FontWeights.Bold;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, rn);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                // Element 1 of the expanded PanchHMS list labels column 0 on the first hour row
                // only; the later hour rows in column 0 stay empty.
                tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grd.Children.Add(tb);
                // Table First

                settings = new DallaRa.SetClass();
                // A fixed date, time, place and zone stand behind every printed value. Only the
                // latitude is changed to the table's latitude, which happens after these defaults.
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;

                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);

                DallaRa.GlobalFunction.ActiveSet = null;
                // settings is fully filled, including the table latitude, before it becomes the
                // global ActiveSet and before SetAstroData and the report call run.
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // startDate is built by formatting DOB to a string and parsing it back, so it is a
                // separate DtType holding the same date.
                startDate.StrToDtType(settings.DOB.DateToStr());

                // Returns the times and degrees this page prints. The loops below read 144 degree
                // values, 6 per block × 4 blocks × 6 columns, and 24 time values, so both arrays
                // must be at least that long.
                panchang.CallAscTableReportForPrint(startDate, out ascTimes, out ascDegrees);

                int valueIndex;
                // One counter walks both arrays across all columns and blocks. Because it keeps
                // running from one column to the next, the values fill column 1 top to bottom,
                // then column 2, and so on.
                valueIndex = 0;

                for (j = 1; j < columnCount; j++)
                {
                    // Headers
                    rn = firstRow;

                    r = j;

                    // Each pass fills one eight-row block. rn enters on the block's hour row and
                    // leaves on the next block's hour row: 4, 12, 20, 28, then 36.
                    for (k = 0; k < 4; k++)
                    {
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tb, rn);
                        Grid.SetColumn(tb, r);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        // The hour is read at the counter's value before the block's six degrees
                        // advance it, so ascTimes is consulted at 0, 6, 12 and so on. For example,
                        // j = 2 and k = 1 gives ((2 - 1) × 4 + 1) × 6 = 30.
                        text = formatter.FormatMinuteSecondRounded(ascTimes[valueIndex]);
                        timeValue.StrToTmType(text);

                        // Only the Hour part of the parsed time is shown, followed by the first
                        // TimeUnitLabels entry in a smaller font.
                        run = new Run(timeValue.Hour + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run);
                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        tb.Inlines.Add(run);

                        grd.Children.Add(tb);

                        // A thin rule above and another below the hour row, each spanning all
                        // seven columns, marks each block's start.
                        br = new Border();
                        br.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        br.CornerRadius = new CornerRadius(BorderRadius);
                        br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        br.HorizontalAlignment = HorizontalAlignment.Stretch;
                        br.VerticalAlignment = VerticalAlignment.Top;

                        Grid.SetRow(br, rn);
                        Grid.SetColumn(br, 0);
                        Grid.SetColumnSpan(br, 7);

                        grd.Children.Add(br);

                        br = new Border();
                        br.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        br.CornerRadius = new CornerRadius(BorderRadius);
                        br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        br.HorizontalAlignment = HorizontalAlignment.Stretch;
                        br.VerticalAlignment = VerticalAlignment.Bottom;

                        Grid.SetRow(br, rn);
                        Grid.SetColumn(br, 0);
                        Grid.SetColumnSpan(br, 7);

                        grd.Children.Add(br);

                        rn = rn + 1;

                        // The unit row under each hour is built from literal glyph runs. ChartType
                        // 0 uses superscript marks at half the cell size, and the other types use
                        // the unitLabels strings one size smaller.
                        if (ChartType == 0)
                        {
                            tb = new TextBlock();
                            tb.FontSize = CellFontSize;
                            tb.FontFamily = Fonts.TextFamily25;
                            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tb, rn);
                            Grid.SetColumn(tb, j);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.VerticalAlignment = VerticalAlignment.Center;
                            run = new Run();
                            run.Text = "s  :  ";
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(run);
                            run = new Run("o");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(run);
                            run = new Run();
                            run.Text = "  :  ";
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(run);
                            run = new Run();
                            run.Text = "'";
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(run);

                            grd.Children.Add(tb);
                        }
                        else
                        {
                            tb = new TextBlock();
                            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tb, rn);
                            Grid.SetColumn(tb, j);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.VerticalAlignment = VerticalAlignment.Center;

                            run = new Run();
                            run.Text = unitLabels[0];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            tb.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[1];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            tb.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            tb.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[2];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            tb.Inlines.Add(run);

                            grd.Children.Add(tb);
                        }

                        // Six minute rows per block. rn is advanced before each cell is placed, so
                        // the first minute row is the row just under the unit row.
                        for (minute = 0; minute < 6; minute++)
                        {
                            rn = rn + 1;

                            // The minute labels in column 0 are written only on the first column's
                            // pass, since later columns reuse the same rows.
                            if (j == 1)
                            {
                                tb = new TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(tb, rn);
                                Grid.SetColumn(tb, 0);
                                tb.HorizontalAlignment = HorizontalAlignment.Center;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                // D2 pads to two digits, giving 00, 10, 20, 30, 40 and 50 for
                                // minute 0 to 5.
                                tb.Text = string.Format("{0:D2}", minute * 10);

                                grd.Children.Add(tb);
                            }

                            // The counter is advanced right after each degree is read, so each
                            // cell consumes exactly one array entry.
                            text = formatter.FormatZodiacPosition(ascDegrees[valueIndex]);
                            valueIndex++;

                            tb = new TextBlock();
                            tb.FontSize = CellFontSize;
                            tb.FontFamily = Fonts.TextFamily25;
                            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(tb, rn);
                            Grid.SetColumn(tb, j);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Text = text;

                            grd.Children.Add(tb);
                        }
                        // This steps past the last minute row onto the next block's hour row.
                        // After four blocks rn is 36.
                        rn = rn + 1;
                    }

                    // The rule to the right of column 0 is added once, on the first column's pass.
                    // It spans rn - firstRow = 36 - 4 = 32 rows.
                    if (j == 1)
                    {
                        br = new Border();
                        br.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        br.HorizontalAlignment = HorizontalAlignment.Right;
                        br.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(br, firstRow);
                        Grid.SetColumn(br, 0);
                        Grid.SetRowSpan(br, rn - firstRow);
                        grd.Children.Add(br);
                    }

                    // Every data column gets a thin right-hand rule over the same 32 rows, from
                    // firstRow to the end of the fourth block.
                    br = new Border();
                    br.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    br.HorizontalAlignment = HorizontalAlignment.Right;
                    br.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(br, firstRow);
                    Grid.SetColumn(br, j);
                    Grid.SetRowSpan(br, rn - firstRow);
                    grd.Children.Add(br);
                }
            }


            // A heavier top rule at row 2 separates the title band from the heading band.
            br = new Border();
            br.BorderThickness = new Thickness(0, 0.5, 0, 0);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            br.HorizontalAlignment = HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Top;

            Grid.SetRow(br, 2);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, 7);

            grd.Children.Add(br);

            // A top-and-bottom rule is placed below the table, using rn as left by the loop (36),
            // plus one.
            br = new Border();
            br.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            br.HorizontalAlignment = HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(br, rn + 1);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, 7);

            grd.Children.Add(br);

            // Side rules are drawn only when the page is unframed; a framed page gets its outline
            // from the wrapper border below.
            if (FramedLayout == false)
            {
                br = new Border();
                br.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = HorizontalAlignment.Left;
                br.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(br, 2);
                Grid.SetColumn(br, 0);
                Grid.SetRowSpan(br, rn + 1);

                grd.Children.Add(br);

                br = new Border();
                br.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.HorizontalAlignment = HorizontalAlignment.Right;
                br.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(br, 2);
                Grid.SetColumn(br, columnCount + 7);
                Grid.SetRowSpan(br, rn + 1);

                grd.Children.Add(br);
            }

            // The wrapper border is always created but has a thickness only in framed mode, so in
            // unframed mode it just holds the grid.
            br = new Border();

            if (FramedLayout == true)
            {
                br.BorderThickness = new Thickness(1, 1, 1, 1);
                br.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br.CornerRadius = new CornerRadius(BorderRadius);
            }


            // columnCount is reset to 9 for the rule helper calls that follow; the grid itself
            // keeps the seven columns defined above.
            columnCount = 9;

            AddVerticalRules(ref grd, 4, rn + 1, columnCount);
            AddRowRules(ref grd, new int[] { 1, 2, 3 }, columnCount + 1, 3);
            AddRangeRowRules(ref grd, 5, columnCount + 1, rn);
            AddVerticalRulesAt(ref grd, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting runs grid, then the wrapper border, then the Viewbox, then the outer
            // grid, then Page, so the rules drawn on grd scale with the table.
            br.Child = grd;

            vb.Child = br;
            outt.Children.Add(vb);
            Page.Children.Add(outt);

            // Puts the global ayanamsa option back to the value saved on entry, after the rows and
            // cells that depend on the calculation have been built.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}

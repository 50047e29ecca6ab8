/*
 * Builds one printable page holding an ascendant table for latitude 30:00N as a WPF grid of seven
 * columns: a narrow label column and six data columns. The method sizes fonts and columns from the
 * scale members, then adds a two-row title and a two-row latitude heading. It then loads fixed
 * settings into the global ActiveSet and asks Panchang for the asc and divs arrays. These values
 * fill four blocks of eight rows in each data column. The global ayanamsa option is forced to 7
 * for the calculation and put back at the end, and the finished grid is wrapped in a frame and a
 * Viewbox and appended to Page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// left, right, top and bottom end up as the page grid's margin, and width and height size
        /// both grids; the layout also reads ScaleX, RowScale, WidthScale and HeightScale after
        /// ComputeScale has run.
        /// </summary>
        void BuildPrintLayout25(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // StartPage and the BaseOffset reset come first. ComputeScale runs before ScaleX,
            // ScaleY, ScaleX and RowScale are read below.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical; right
            // and bottom reach pageGrid.Margin exactly as passed in.
            double offsetLeft = ScaleHorizontal(marginLeft);
            double offsetTop = ScaleVertical(top);
            double scale = ScaleX;
            // The font scale is the smaller of ScaleX and RowScale. For example, ScaleX
            // 1.2 and RowScale 0.9 give 0.9. Then BaseSize 10 with Padding 0 gives CellFontSize
            // (int)(13 × 0.9) = 11.
            if (ScaleX > RowScale)
                scale = RowScale;

            // Chart types other than 0 and 11 use smaller cell text and larger small text, and
            // HeaderSize instead of BaseSize for TitleFontSize2. For example, BaseSize 10, Padding
            // 0 and scale 0.9 give CellFontSize (int)(11 × 0.9) = 9 and SmallFontSize2 (int)(15 ×
            // 0.9) = 13, because the cast truncates 13.5.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((double)(BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((double)(TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((double)(HeaderSize + 1 + Padding) * scale);
                CellFontSize = (int)((double)(BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((double)(BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((double)(TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((double)(BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((double)(BaseSize + 3 + Padding) * scale);
            }

            // formatter turns the raw asc and divs numbers into the text shown in the hour cells
            // and step cells.
            CalculationHelpers formatter = new CalculationHelpers();
            Grid tableGrid = new Grid();
            // The inner grid takes the same scaled size as pageGrid. The Viewbox with Stretch.Fill
            // then stretches the 640 × ScaleX of column widths (40 + 6 × 100) to fill it,
            // without keeping the aspect ratio.
            tableGrid.Width = width * WidthScale;
            tableGrid.Height = height * HeightScale;
            // Column 0 at 40 × ScaleX holds row labels, and columns 1 to 6 at 100 × ScaleX each
            // hold one run of table data. Every column span of 7 below depends on this count of
            // seven.
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40.0 * ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            // rowIndex starts at -1 and is pre-incremented after each row is added, so it names
            // the last row created; after the two title rows it is 1.
            int rowIndex = -1;
            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // viewbox becomes the only child of pageGrid's single row and column, and it carries
            // the framed table.
            Viewbox viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(offsetLeft, offsetTop, marginRight, marginBottom);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow((UIElement)viewbox, 0);
            Grid.SetColumn((UIElement)viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            // Latitudes holds the latitude as a parsable string with its direction. latitudeLabels
            // holds the number printed in the heading, while notes and extras hold optional text
            // after it. All four arrays are read by latIndex, so they must keep at least as many
            // entries as the latitude loop runs.
            Latitudes = new string[1] { "30:00N" };
            string[] latitudeLabels = new string[1] { "30:00" };
            string[] notes = new string[1] { "" };
            string[] extras = new string[1] { "" };
            int column = 0;
            string text = "";
            int ruleRow = 7;
            // ChartType 0 gets the English title and city note; every other value, 11 included,
            // gets the strings below, printed in the TextFamily08 and TextFamily11 fonts.
            if (ChartType == 0)
            {
                text = "Ascendent Table- Based on Sidereal Time";
                notes = new string[1] { "(Saharanpur 29:58, Hissar 29:10, Dehradun 30:19, Ambala 30:23)" };
                extras = new string[1] { "" };
            }
            else
            {
                text = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                notes = new string[1] { "¼lgkjuiqj 29%58] fglkj 29%10] nsgjknwu 30%19] vEckyk 30%23½" };
                extras = new string[1] { "" };
            }
            // Rows 0 and 1 form the title band, which has no fixed height; the title block starts
            // at rowIndex - 1 = 0 and spans both.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            ++rowIndex;
            tableGrid.RowDefinitions.Add(new RowDefinition());
            ++rowIndex;
            TextBlock titleBlock = new TextBlock();
            titleBlock.FontSize = (double)TitleFontSize;
            titleBlock.FontFamily = Fonts.TextFamily08;
            titleBlock.FontWeight = FontWeights.Bold;
            titleBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow((UIElement)titleBlock, rowIndex - 1);
            Grid.SetRowSpan((UIElement)titleBlock, 2);
            Grid.SetColumn((UIElement)titleBlock, 0);
            Grid.SetColumnSpan((UIElement)titleBlock, 7);
            titleBlock.HorizontalAlignment = HorizontalAlignment.Center;
            titleBlock.VerticalAlignment = VerticalAlignment.Center;
            titleBlock.Text = text;
            tableGrid.Children.Add((UIElement)titleBlock);
            int bakRow = 0;
            // panchang supplies the table values and dtType carries the date passed to it. This
            // first settings object only parses Latitudes for the heading's direction name and is
            // replaced before the calculation.
            Panchang panchang = new Panchang();
            DtType dtType = new DtType();
            SetClass settings = new SetClass();
            // Astronomy is created on first use and kept in the member for later calls.
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            TmType TOB = new TmType();
            // The current ayanamsa option is saved and set to 7 so the table is computed with that
            // choice; the saved value is written back on the method's last line.
            byte optAyanamsaIndex = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            Border border;
            // Runs once, for latIndex 0. The pass adds a heading of two rows (rows 2 and 3) and
            // then the 32 data rows.
            for (int latIndex = 0; latIndex < 1; ++latIndex)
            {
                tableGrid.RowDefinitions.Add(new RowDefinition());
                ++rowIndex;
                // Only the heading rows get a fixed height of 16 × RowScale; the other rows keep
                // the default star height and share the remaining space equally.
                tableGrid.RowDefinitions[rowIndex].Height = new GridLength(16.0 * RowScale);
                tableGrid.RowDefinitions.Add(new RowDefinition());
                ++rowIndex;
                tableGrid.RowDefinitions[rowIndex].Height = new GridLength(16.0 * RowScale);
                TextBlock cellBlock = new TextBlock();
                cellBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow((UIElement)cellBlock, rowIndex - 1);
                Grid.SetRowSpan((UIElement)cellBlock, 2);
                Grid.SetColumn((UIElement)cellBlock, 0);
                Grid.SetColumnSpan((UIElement)cellBlock, 7);
                cellBlock.HorizontalAlignment = HorizontalAlignment.Center;
                cellBlock.VerticalAlignment = VerticalAlignment.Center;
                Run firstRun = new Run();
                // The heading is built from inline runs: segment 7 of the expanded lBirthDetails
                // resource, the latitude label, the direction name, then optional extra and note
                // text.
                firstRun.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("lBirthDetails"), ref resourceManager)[7];
                firstRun.FontFamily = Fonts.TextFamily11;
                firstRun.FontSize = (double)TitleFontSize2;
                firstRun.FontWeight = FontWeights.Bold;
                cellBlock.Inlines.Add((Inline)firstRun);
                Run secondRun = new Run();
                secondRun.Text = " " + latitudeLabels[latIndex] + " ";
                secondRun.FontFamily = Fonts.TextFamily25;
                // ChartType 0 and 11 print the latitude number at TitleFontSize2, while other
                // types print it 4 points smaller.
                if (ChartType == 0 || ChartType == 11)
                    secondRun.FontSize = (double)TitleFontSize2;
                else
                    secondRun.FontSize = (double)(TitleFontSize2 - 4);
                secondRun.FontWeight = FontWeights.Bold;
                cellBlock.Inlines.Add((Inline)secondRun);
                Run thirdRun = new Run();
                // The direction is parsed from Latitudes[latIndex], mapped by DirectionLbl to an
                // index, and used to pick one of the expanded DirectionLabelsFullNm segments.
                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);
                thirdRun.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("DirectionLabelsFullNm"), ref resourceManager)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                thirdRun.FontFamily = Fonts.TextFamily11;
                thirdRun.FontSize = (double)TitleFontSize2;
                thirdRun.FontWeight = FontWeights.Bold;
                cellBlock.Inlines.Add((Inline)thirdRun);
                // An empty extras or notes entry adds no run. Here extras is always empty and
                // notes holds text for both chart types, so only the note run appears.
                if (extras[latIndex] != "")
                {
                    Run extraRun = new Run();
                    extraRun.Text = separatorText + " " + extras[latIndex];
                    extraRun.FontFamily = Fonts.TextFamily11;
                    extraRun.FontSize = (double)TitleFontSize2;
                    extraRun.FontWeight = FontWeights.Bold;
                    cellBlock.Inlines.Add((Inline)extraRun);
                }
                if (notes[latIndex] != "")
                {
                    Run noteRun = new Run();
                    noteRun.Text = " " + notes[latIndex];
                    noteRun.FontFamily = Fonts.TextFamily11;
                    // The note is one point smaller than SmallFontSize2 for ChartType 0 and 11,
                    // and one point larger for the rest.
                    if (ChartType == 0 || ChartType == 11)
                        noteRun.FontSize = (double)(SmallFontSize2 - 1);
                    else
                        noteRun.FontSize = (double)(SmallFontSize2 + 1);
                    cellBlock.Inlines.Add((Inline)noteRun);
                }
                tableGrid.Children.Add((UIElement)cellBlock);
                // This bottom-aligned hairline under row 3 separates the heading from the data
                // rows.
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow((UIElement)border, rowIndex);
                Grid.SetColumn((UIElement)border, 0);
                Grid.SetColumnSpan((UIElement)border, 7);
                tableGrid.Children.Add((UIElement)border);
                // These three unit strings fill the unit row for chart types other than 0, in the
                // TextFamily06 font.
                string[] hindiUnits = { "jk", "d", "fo" };
                // 32 rows = 4 blocks × 8 rows (hour row, unit row, six step rows), so the block
                // loops below fill exactly rows 4 to 35.
                for (int extraRow = 0; extraRow < 32; ++extraRow)
                    tableGrid.RowDefinitions.Add(new RowDefinition());
                // rowIndex becomes 4, the first data row. bakRow keeps it so each data column
                // restarts there and the vertical rules can span from it.
                ++rowIndex;
                bakRow = rowIndex;
                TextBlock labelBlock = new TextBlock();
                labelBlock.FontSize = (double)SmallFontSize2;
                labelBlock.FontFamily = Fonts.TextFamily06;
                labelBlock.FontWeight = FontWeights.Bold;
                labelBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow((UIElement)labelBlock, rowIndex);
                Grid.SetColumn((UIElement)labelBlock, 0);
                labelBlock.HorizontalAlignment = HorizontalAlignment.Center;
                labelBlock.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of PanchHMS labels column 0 of row 4, which is the hour row of the
                // first block.
                labelBlock.Text = GlobalState.ExpandTemplateSegments(resourceManager.GetString("PanchHMS"), ref resourceManager)[1];
                tableGrid.Children.Add((UIElement)labelBlock);
                // A fresh SetClass gets a fixed date 01/01/2001, midnight, longitude and zone
                // 82:30E and no time correction. Only its latitude is then taken from Latitudes,
                // so the table varies with the latitude and these constants alone.
                settings = new SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0.0;
                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);
                // ActiveSet is cleared and then given these settings, and SetAstroData is called
                // only after that. Keep this order so the calculation runs against the new set.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // The date reaches dtType as a string round trip from settings.DOB, and dtType is
                // what CallAscTableReportForPrint receives.
                dtType.StrToDtType(settings.DOB.DateToStr());
                double[] asc = null, divs = null;
                // divs must hold at least 144 values (6 columns × 4 blocks × 6 steps). asc must
                // hold at least 139, because its highest index read is 5 × 24 + 3 × 6 = 138.
                panchang.CallAscTableReportForPrint(dtType, out asc, out divs);
                // valueIndex is one running counter across all columns and advances only in the
                // step loop. Column 1 reads divs 0 to 23, column 2 reads 24 to 47, and so on.
                int valueIndex = 0;
                // Each data column restarts at bakRow and fills its own 32 rows from top to
                // bottom, in four blocks of eight rows.
                for (int col = 1; col < 7; ++col)
                {
                    rowIndex = bakRow;
                    column = col;
                    for (int block = 0; block < 4; ++block)
                    {
                        cellBlock = new TextBlock();
                        cellBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow((UIElement)cellBlock, rowIndex);
                        Grid.SetColumn((UIElement)cellBlock, column);
                        cellBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        cellBlock.VerticalAlignment = VerticalAlignment.Center;
                        // The hour is read from asc at valueIndex before the steps advance it, so
                        // only every sixth asc entry is used; for column 2, block 1 that is asc[24
                        // + 6] = asc[30]. The value is formatted, parsed into TOB, and only
                        // TOB.Hour is printed, followed by TimeUnitLabels[0].
                        text = formatter.FormatMinuteSecondRounded(asc[valueIndex]);
                        TOB.StrToTmType(text);
                        firstRun = new Run(TOB.Hour.ToString() + " ");
                        firstRun.FontSize = (double)CellFontSize;
                        firstRun.FontWeight = FontWeights.Bold;
                        firstRun.FontFamily = Fonts.TextFamily25;
                        cellBlock.Inlines.Add((Inline)firstRun);
                        secondRun = new Run();
                        secondRun.Text = TimeUnitLabels[0];
                        secondRun.FontSize = (double)SmallFontSize2;
                        secondRun.FontWeight = FontWeights.Bold;
                        secondRun.FontFamily = Fonts.TextFamily05;
                        cellBlock.Inlines.Add((Inline)secondRun);
                        tableGrid.Children.Add((UIElement)cellBlock);
                        // Full-width hairlines at the top and bottom of the hour row mark each
                        // block; they span all 7 columns and are added again on every column's
                        // pass.
                        border = new Border();
                        border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow((UIElement)border, rowIndex);
                        Grid.SetColumn((UIElement)border, 0);
                        Grid.SetColumnSpan((UIElement)border, 7);
                        tableGrid.Children.Add((UIElement)border);
                        border = new Border();
                        border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow((UIElement)border, rowIndex);
                        Grid.SetColumn((UIElement)border, 0);
                        Grid.SetColumnSpan((UIElement)border, 7);
                        tableGrid.Children.Add((UIElement)border);
                        ++rowIndex;
                        // Row r + 1 of a block carries the unit labels. ChartType 0 shows plain
                        // text with marks at half CellFontSize raised as superscript, and other
                        // types show the three hindiUnits strings separated by colons.
                        if (ChartType == 0)
                        {
                            labelBlock = new TextBlock();
                            labelBlock.FontSize = (double)CellFontSize;
                            labelBlock.FontFamily = Fonts.TextFamily25;
                            labelBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow((UIElement)labelBlock, rowIndex);
                            Grid.SetColumn((UIElement)labelBlock, col);
                            labelBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            labelBlock.VerticalAlignment = VerticalAlignment.Center;
                            firstRun = new Run("s  :  ");
                            firstRun.BaselineAlignment = BaselineAlignment.Center;
                            firstRun.FontSize = (double)CellFontSize;
                            firstRun.FontWeight = FontWeights.Bold;
                            firstRun.FontFamily = Fonts.TextFamily25;
                            labelBlock.Inlines.Add((Inline)firstRun);
                            secondRun = new Run("o");
                            secondRun.BaselineAlignment = BaselineAlignment.Superscript;
                            secondRun.FontSize = (double)CellFontSize * 0.5;
                            secondRun.FontWeight = FontWeights.Bold;
                            secondRun.FontFamily = Fonts.TextFamily25;
                            labelBlock.Inlines.Add((Inline)secondRun);
                            firstRun = new Run("  :  ");
                            firstRun.BaselineAlignment = BaselineAlignment.Center;
                            firstRun.FontSize = (double)CellFontSize;
                            firstRun.FontWeight = FontWeights.Bold;
                            firstRun.FontFamily = Fonts.TextFamily25;
                            labelBlock.Inlines.Add((Inline)firstRun);
                            secondRun = new Run("'");
                            secondRun.BaselineAlignment = BaselineAlignment.Superscript;
                            secondRun.FontSize = (double)CellFontSize * 0.5;
                            secondRun.FontWeight = FontWeights.Bold;
                            secondRun.FontFamily = Fonts.TextFamily25;
                            labelBlock.Inlines.Add((Inline)secondRun);
                            tableGrid.Children.Add((UIElement)labelBlock);
                        }
                        else
                        {
                            cellBlock = new TextBlock();
                            cellBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow((UIElement)cellBlock, rowIndex);
                            Grid.SetColumn((UIElement)cellBlock, col);
                            cellBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            cellBlock.VerticalAlignment = VerticalAlignment.Center;
                            firstRun = new Run();
                            firstRun.Text = hindiUnits[0];
                            firstRun.FontSize = (double)SmallFontSize2 - 1;
                            firstRun.FontWeight = FontWeights.Bold;
                            firstRun.FontFamily = Fonts.TextFamily06;
                            cellBlock.Inlines.Add((Inline)firstRun);
                            secondRun = new Run(" : ");
                            secondRun.FontSize = (double)CellFontSize - 1;
                            secondRun.FontWeight = FontWeights.Bold;
                            secondRun.FontFamily = Fonts.TextFamily25;
                            cellBlock.Inlines.Add((Inline)secondRun);
                            thirdRun = new Run();
                            thirdRun.Text = hindiUnits[1];
                            thirdRun.FontSize = (double)SmallFontSize2 - 1;
                            thirdRun.FontWeight = FontWeights.Bold;
                            thirdRun.FontFamily = Fonts.TextFamily06;
                            cellBlock.Inlines.Add((Inline)thirdRun);
                            Run fourthRun = new Run(" : ");
                            fourthRun.FontSize = (double)CellFontSize - 1;
                            fourthRun.FontWeight = FontWeights.Bold;
                            fourthRun.FontFamily = Fonts.TextFamily25;
                            cellBlock.Inlines.Add((Inline)fourthRun);
                            Run fifthRun = new Run();
                            fifthRun.Text = hindiUnits[2];
                            fifthRun.FontSize = (double)SmallFontSize2 - 1;
                            fifthRun.FontWeight = FontWeights.Bold;
                            fifthRun.FontFamily = Fonts.TextFamily06;
                            cellBlock.Inlines.Add((Inline)fifthRun);
                            tableGrid.Children.Add((UIElement)cellBlock);
                        }
                        // Six step rows follow, r + 2 to r + 7. After them rowIndex is bumped once
                        // more, so the next block starts at r + 8 and the fourth block ends at 36.
                        for (int step = 0; step < 6; ++step)
                        {
                            ++rowIndex;
                            // The minute labels in column 0 are written only on column 1's pass,
                            // so each block gets one set: steps 0 to 5 give 00, 10, 20, 30, 40,
                            // 50.
                            if (column == 1)
                            {
                                cellBlock = new TextBlock();
                                cellBlock.FontSize = (double)CellFontSize;
                                cellBlock.FontFamily = Fonts.TextFamily25;
                                cellBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow((UIElement)cellBlock, rowIndex);
                                Grid.SetColumn((UIElement)cellBlock, 0);
                                cellBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                cellBlock.VerticalAlignment = VerticalAlignment.Center;
                                cellBlock.Text = string.Format("{0:D2}", (object)(step * 10));
                                tableGrid.Children.Add((UIElement)cellBlock);
                            }
                            // Each step uses one divs value, formatted by FormatZodiacPosition,
                            // and then moves valueIndex on.
                            text = formatter.FormatZodiacPosition(divs[valueIndex]);
                            ++valueIndex;
                            cellBlock = new TextBlock();
                            cellBlock.FontSize = (double)CellFontSize;
                            cellBlock.FontFamily = Fonts.TextFamily25;
                            cellBlock.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow((UIElement)cellBlock, rowIndex);
                            Grid.SetColumn((UIElement)cellBlock, column);
                            cellBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            cellBlock.VerticalAlignment = VerticalAlignment.Center;
                            cellBlock.Text = text;
                            tableGrid.Children.Add((UIElement)cellBlock);
                        }
                        ++rowIndex;
                    }
                    // Once a column's blocks are done, rowIndex is 36, so these right-aligned
                    // rules span 36 - 4 = 32 rows from bakRow. Column 0 gets its right rule once,
                    // during column 1's pass, and each data column gets one at its own right edge.
                    if (column == 1)
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                        border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Right;
                        border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow((UIElement)border, bakRow);
                        Grid.SetColumn((UIElement)border, 0);
                        Grid.SetRowSpan((UIElement)border, rowIndex - bakRow);
                        tableGrid.Children.Add((UIElement)border);
                    }
                    border = new Border();
                    border.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                    border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border.HorizontalAlignment = HorizontalAlignment.Right;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow((UIElement)border, bakRow);
                    Grid.SetColumn((UIElement)border, column);
                    Grid.SetRowSpan((UIElement)border, rowIndex - bakRow);
                    tableGrid.Children.Add((UIElement)border);
                }
            }
            // Heavier 0.5 rules frame the table vertically: one at the top of row 2, above the
            // heading, and one placed at rowIndex + 1 with both top and bottom edges.
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow((UIElement)border, 2);
            Grid.SetColumn((UIElement)border, 0);
            Grid.SetColumnSpan((UIElement)border, 7);
            tableGrid.Children.Add((UIElement)border);
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow((UIElement)border, rowIndex + 1);
            Grid.SetColumn((UIElement)border, 0);
            Grid.SetColumnSpan((UIElement)border, 7);
            tableGrid.Children.Add((UIElement)border);
            // Without the outer frame, left and right side rules from row 2 downward take its
            // place. Column 14 is past the seventh column, so Grid puts the rule on the last
            // column, where Right alignment draws it at the table's right edge.
            if (!DrawFrame)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow((UIElement)border, 2);
                Grid.SetColumn((UIElement)border, 0);
                Grid.SetRowSpan((UIElement)border, rowIndex + 1);
                tableGrid.Children.Add((UIElement)border);
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow((UIElement)border, 2);
                Grid.SetColumn((UIElement)border, 14);
                Grid.SetRowSpan((UIElement)border, rowIndex + 1);
                tableGrid.Children.Add((UIElement)border);
            }

            // frame always wraps tableGrid, but it draws a visible border of thickness 1 with
            // rounded corners only when DrawFrame is set.
            Border frame = new Border();
            if (DrawFrame)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // The four rule helpers take tableGrid by ref. Their arguments come from ruleRow 9 and
            // the final rowIndex 36, so changing the rows above also changes what these calls
            // receive.
            ruleRow = 9;
            AddVerticalRules(ref tableGrid, 4, rowIndex + 1, ruleRow);
            AddRowRules(ref tableGrid, new int[3]
            {
                1,
                2,
                3
            }, ruleRow + 1, 3);
            AddRangeRowRules(ref tableGrid, 5, ruleRow + 1, rowIndex);
            AddVerticalRulesAt(ref tableGrid, 3, new int[3]
            {
                17,
                20,
                23
            }, 1);
            // The finished table nests inside frame, frame inside viewbox, and viewbox inside
            // pageGrid, which is then appended to Page.
            frame.Child = (UIElement)tableGrid;
            viewbox.Child = (UIElement)frame;
            pageGrid.Children.Add((UIElement)viewbox);
            Page.Children.Add((UIElement)pageGrid);
            // This restores the ayanamsa option saved before the calculation, after the page has
            // been added.
            DallaRa.GlobalFunction.OptAyanamsaIndex = optAyanamsaIndex;
        }
    }
}

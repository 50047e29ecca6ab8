/*
 * Renders a printable table of ascendant positions at stepped sidereal times for one fixed
 * latitude and adds it to the page. The method first sets font sizes from the page scale. It then
 * builds a seven-column Grid with a title and a latitude caption, fills a settings object with a
 * fixed date, time and place at that latitude, installs it as DallaRa.GlobalFunction.ActiveSet,
 * and gets two arrays from Panchang.CallAscTableReportForPrint. One running index reads both
 * arrays across six columns of four blocks each. GlobalFunction.OptAyanamsaIndex is switched for
 * the calculation and restored as the last step, while ActiveSet is left holding the new settings.
 * The grid is nested in a Border, a Viewbox and a frame Grid before it joins Page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Annotations.Storage;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Printing;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Windows.Ink;
using Microsoft.Win32;
using System.Windows.Threading;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds one framed table of rising signs by sidereal time for one reference latitude and
        /// adds it to Page. The six data columns each hold four blocks. Each block is a
        /// sidereal-time heading row followed by six value rows. Font sizes, column widths and row
        /// heights all follow ScaleX and RowScale, and the finished table is stretched into
        /// the frame by a Viewbox.
        /// </summary>
        private void BuildTableGrid(double left, double right, double top, double bottom, double width, double height)
        {
            StartPage();
            BaseOffset = 0;
            ApplyPageSize(width, height);
            // Only left and top go through ScaleLeft and ScaleTop; right and bottom reach the
            // frame margin below exactly as passed in.
            double scaledLeft = ScaleLeft(left);
            double scaledTop = ScaleTop(top);
            // Fonts use the smaller of ScaleX and RowScale, so text grows no faster than the
            // rows that hold it.
            double scale = ScaleX;
            // For example, ScaleX 1.2 and RowScale 0.9 give a scale of 0.9.
            if (ScaleX > RowScale)
            {
                scale = RowScale;
            }
            // The two branches differ only in the base offsets. With BaseSize 8, Padding 0 and
            // scale 1.5, this branch gives SmallFontSize2 (int)(13 * 1.5) = 19, while the else
            // branch gives (int)(11 * 1.5) = 16. The int cast truncates, so 19.5 becomes 19.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((HeadingSize + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }
            CalculationHelpers formatter = new CalculationHelpers();
            Grid table = new Grid();
            // The table gets the frame's size, but the Viewbox later stretches it to fit, so these
            // sizes and the column widths need not agree exactly.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // There are seven columns: a 40-unit label column and six 100-unit data columns, so
            // 640 * ScaleX in total. Column spans of 7 below rely on this count.
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40.0 * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(100.0 * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            TextBlock textBlock;
            Border border;
            // row starts at -1 so the first increment yields row 0. After each step it holds the
            // index of the last row placed.
            int row = -1;
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewBox = new Viewbox();
            // frame owns the placement on the page. The Viewbox inside it scales the whole table
            // to the frame, so nothing inside needs page coordinates.
            frame.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            frame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales width and height separately, so the table can be distorted to
            // match the frame's aspect ratio.
            viewBox.Stretch = Stretch.Fill;
            // Latitudes, latitudeLabels, referenceCities and cityNames are all indexed by the
            // entry loop, so each must hold at least as many elements as that loop's bound, which
            // is one here. latitudeLabels is the displayed text, and Latitudes is the value parsed
            // for direction and calculation.
            Latitudes = new string[] { "30:56N" };
            string[] latitudeLabels = new string[] { "30:56" };
            string[] referenceCities;
            string[] cityNames;
            int column = 0;
            string title;
            // Only ChartType 0 takes the English strings. Every other value, 11 included, takes
            // the alternative title, reference-city and city strings in the else branch.
            if (ChartType == 0)
            {
                title = "Ascendent Table- Based on Sidereal Time";
                referenceCities = new string[] { "(Amritsar 31:38, Chandigarh 30:44, Shimla 31:06, Kullu 31:58)" };
                cityNames = new string[] { "Ludhiana" };
            }
            else
            {
                title = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                referenceCities = new string[] { "¼ve`rlj 31%38] p.Mhx<+ 30%44] f'keyk 31%06] dqYyw 31%58½" };
                cityNames = new string[] { "yqfÄ;kuk" };
            }
            // The title spans these first two rows (0 and 1) across all seven columns. The fixed 7
            // in the column spans matches the column count above.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = TitleFontSize;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, row - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 7);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Text = title;
            table.Children.Add(textBlock);
            int firstRow = 0;
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.SetClass settings = new DallaRa.SetClass();
            // Astronomy is created only on first use and then reused by later calls.
            if (Astronomy == null)
            { Astronomy = new DallaRa.Astronomy(); }
            DallaRa.TmType time = new DallaRa.TmType();
            double[] siderealTimes = null;
            double[] ascendants = null;
            // OptAyanamsaIndex is a global static. The calculation calls below run while it holds
            // 7, and the saved value goes back in as the method's last statement.
            byte savedAyanamsaIndex = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // The caption takes rows 2 and 3, each 16 * RowScale high. The final top rule is fixed
            // at row 2, so it lines up with the top of this caption.
            for (int entry = 0; entry < 1; entry++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16.0 * RowScale);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16.0 * RowScale);
                textBlock = new TextBlock();
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 7);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run run = new Run();
                // Segment 7 of the expanded lBirthDetails resource is the caption's leading word.
                // StringResources is passed by ref to the expander.
                run.Text = GlobalState.ExpandTemplateSegments(StringResources.GetString("lBirthDetails"), ref StringResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);
                run = new Run();
                // The latitude label uses TextFamily25. It shrinks by 4 points when ChartType is
                // neither 0 nor 11, while the words around it keep TitleFontSize2.
                run.Text = " " + latitudeLabels[entry] + " ";
                run.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                {
                    run.FontSize = TitleFontSize2;
                }
                else
                {
                    run.FontSize = TitleFontSize2 - 4;
                }
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);
                run = new Run();
                // The direction word comes from the latitude this table is computed for.
                settings.Latitude.StrToLatLongType(Latitudes[entry]);
                run.Text = GlobalState.ExpandTemplateSegments(StringResources.GetString("DirectionLabelsFullNm"), ref StringResources)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);
                // The separator and city name are added only when the name is non-empty, so an
                // empty entry leaves no stray separator.
                if (cityNames[entry] != "")
                {
                    run = new Run();
                    run.Text = separatorText + " " + cityNames[entry];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                }
                if (referenceCities[entry] != "")
                {
                    run = new Run();
                    run.Text = " " + referenceCities[entry];
                    run.FontFamily = Fonts.TextFamily11;
                    // Reference cities are drawn one point below SmallFontSize2 for ChartType 0 or
                    // 11, and one point above it otherwise.
                    if (ChartType == 0 || ChartType == 11)
                    {
                        run.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        run.FontSize = SmallFontSize2 + 1;
                    }
                    textBlock.Inlines.Add(run);
                }
                table.Children.Add(textBlock);
                border = new Border();
                // A hairline under row 3 divides the caption from the data area below.
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 7);
                table.Children.Add(border);
                // These three strings are used only in the non-English unit row, each drawn in
                // TextFamily06.
                string[] signLabels = new string[3] { "jk", "d", "fo" };
                // 32 rows are four blocks of eight rows each: a heading row, a unit row and six
                // value rows. The row arithmetic in the loops below must stay in step with this
                // count.
                for (int i = 0; i < 32; i++)
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }
                // firstRow is 4, the first heading row. Every column restarts from it and spans 32
                // rows down from it.
                row++;
                firstRow = row;
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily06;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // This label sits in column 0 beside the first heading row, using segment 1 of the
                // PanchHMS resource.
                textBlock.Text = GlobalState.ExpandTemplateSegments(StringResources.GetString("PanchHMS"), ref StringResources)[1];
                table.Children.Add(textBlock);
                // A fresh settings object is filled with a fixed date, midnight and fixed place
                // values. Its latitude is then overwritten with the table's own latitude, so the
                // 00:00N set first is never used.
                settings = new DallaRa.SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;
                settings.Latitude.StrToLatLongType(Latitudes[entry]);
                // ActiveSet is assigned before SetAstroData and the report call, so both run with
                // this settings object installed. It is not reset afterwards.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // The report date is copied from settings.DOB through its string form, so both
                // carry the same day.
                date.StrToDtType(settings.DOB.DateToStr());
                panchang.CallAscTableReportForPrint(date, out siderealTimes, out ascendants);
                // One running index walks both arrays across all 24 blocks. Block b (0 to 23,
                // column-major) takes its heading from siderealTimes[6 * b] and its six values
                // from ascendants[6 * b] to ascendants[6 * b + 5]. The arrays must therefore hold
                // at least 139 and 144 entries.
                int index = 0;
                // i runs 1 to 6 and is the grid column. Column 0 is kept for the row labels.
                for (int i = 1; i < 7; i++)
                {
                    row = firstRow;
                    column = i;
                    for (int j = 0; j < 4; j++)
                    {
                        textBlock = new TextBlock();
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, column);
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The time is formatted and parsed back into a TmType, but only its Hour
                        // is printed, followed by the first TimeUnitLabels entry. Minutes and
                        // seconds never appear in the heading.
                        string text = formatter.FormatMinuteSecondRounded(siderealTimes[index]);
                        time.StrToTmType(text);
                        run = new Run(time.Hour.ToString() + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textBlock.Inlines.Add(run);
                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        textBlock.Inlines.Add(run);
                        table.Children.Add(textBlock);
                        // Two borders aligned Top and Bottom on the same row frame each heading
                        // row. Both span all seven columns.
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        // The row after each heading carries a unit row over the six values.
                        // ChartType 0 uses "s", a half-size superscript "o" and a superscript
                        // apostrophe; other types use the three signLabels strings.
                        row++;
                        if (ChartType == 0)
                        {
                            textBlock = new TextBlock();
                            textBlock.FontSize = CellFontSize;
                            textBlock.FontFamily = Fonts.TextFamily25;
                            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(textBlock, row);
                            Grid.SetColumn(textBlock, i);
                            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            run = new Run("s" + "  :  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run("o");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run("  :  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run("'");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            table.Children.Add(textBlock);
                        }
                        else
                        {
                            textBlock = new TextBlock();
                            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(textBlock, row);
                            Grid.SetColumn(textBlock, i);
                            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            run = new Run();
                            run.Text = signLabels[0];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            textBlock.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run();
                            run.Text = signLabels[1];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            textBlock.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run();
                            run.Text = signLabels[2];
                            run.FontSize = SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            textBlock.Inlines.Add(run);
                            table.Children.Add(textBlock);
                        }
                        // The six value rows follow, and row advances before each one is placed.
                        // For a block whose heading is at row r, values land on rows r + 2 to r +
                        // 7.
                        for (int k = 0; k < 6; k++)
                        {
                            row++;
                            // Row labels are written only on the pass for column 1, so each label
                            // cell in column 0 is filled once and not six times.
                            if (column == 1)
                            {
                                textBlock = new TextBlock();
                                textBlock.FontSize = CellFontSize;
                                textBlock.FontFamily = Fonts.TextFamily25;
                                textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(textBlock, row);
                                Grid.SetColumn(textBlock, 0);
                                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                // D2 pads k * 10 to two digits: k 0 gives "00", and k 5 gives
                                // "50".
                                textBlock.Text = String.Format("{0:D2}", (k * 10));
                                table.Children.Add(textBlock);
                            }
                            // The ascendant string comes from FormatZodiacPosition. index advances
                            // once per value cell, which keeps the headings' sidereal-time reads
                            // aligned at multiples of six.
                            text = formatter.FormatZodiacPosition(ascendants[index]);
                            index++;
                            textBlock = new TextBlock();
                            textBlock.FontSize = CellFontSize;
                            textBlock.FontFamily = Fonts.TextFamily25;
                            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(textBlock, row);
                            Grid.SetColumn(textBlock, column);
                            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            textBlock.Text = text;
                            table.Children.Add(textBlock);
                        }
                        // The step after the last value row lands on r + 8, the next block's
                        // heading. After four blocks row is 36, so row - firstRow is 32.
                        row++;
                    }
                    // The right-edge line of the label column is drawn once, during the first data
                    // column's pass.
                    if (column == 1)
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(border, firstRow);
                        Grid.SetColumn(border, 0);
                        Grid.SetRowSpan(border, row - firstRow);
                        table.Children.Add(border);
                    }
                    // Each data column gets a right-edge line over its 32 data rows. Together with
                    // the label line, this draws every vertical divider inside the data area.
                    border = new Border();
                    border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstRow);
                    Grid.SetColumn(border, column);
                    Grid.SetRowSpan(border, row - firstRow);
                    table.Children.Add(border);
                }
            }
            // The heavier top rule sits on row 2, the top of the caption, and not on row 0 above
            // the title.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(border, row + 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // Without a boxed border, side lines are drawn as grid children. With it, the outer
            // Border below supplies a one-unit frame with rounded corners, and no side lines are
            // added.
            if (BoxedBorder == false)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
            }
            Border outerBorder = new Border();
            if (BoxedBorder == true)
            {
                outerBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                outerBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                outerBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The rule helpers receive the table by ref. The row-rule calls get ruleSize + 1 (10),
            // and the first call gets ruleSize (9).
            int ruleSize = 9;
            AddVerticalRules(ref table, 4, row + 1, ruleSize);
            AddRowRules(ref table, new int[] { 1, 2, 3 }, ruleSize + 1, 3);
            AddRangeRowRules(ref table, 5, ruleSize + 1, row);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);
            // Nesting order: table inside the optional outer border, inside the Viewbox, inside
            // the frame. Any later change to the table's layout is scaled by the Viewbox.
            outerBorder.Child = table;
            viewBox.Child = outerBorder;

            frame.Children.Add(viewBox);
            Page.Children.Add(frame);
            // This restores the ayanamsa index saved before the calculation, so later code sees
            // its earlier value.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsaIndex;
        }
    }
}

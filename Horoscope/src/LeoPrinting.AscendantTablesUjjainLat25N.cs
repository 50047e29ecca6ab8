/*
 * Builds one printable page holding two ascendant tables, one for each entry of Latitudes, as a
 * WPF Grid wrapped in a Border, a Viewbox and a margin Grid that is added to Page. For each
 * latitude the code fills a fixed SetClass, makes it GlobalFunction.ActiveSet, calls SetAstroData
 * and asks Panchang.CallAscTableReportForPrint for parallel times and positions arrays. It then
 * writes those values into a block of four hour rows, each followed by six ten-minute rows, across
 * six data columns. GlobalFunction.OptAyanamsaIndex is forced to 7 for the whole build and put
 * back at the end. The last block's settings stay in ActiveSet after the method returns.
 */
using DallaRa;
using System.Windows.Controls;
using System.Resources;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        #region Ascendant table
        /// <summary>
        /// Lays out the full page in one pass. The left and top margins are scaled by the page
        /// scale, while the right and bottom margins are used as given. Every row index comes from
        /// the running counter row and from the row count of table. Moving any block of row
        /// additions therefore shifts every later Grid.SetRow target, including the fixed row 2
        /// used for the rule under the title.
        /// </summary>
        private void RenderPage(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth, double pageHeight)
        {
            double left =
           marginLeft,

            right =
                marginRight,

            bottom =
                        marginBottom;
            // StartPage and ComputeScale run before anything reads ScaleX, ScaleY or Page. All
            // font sizes, column widths and scaled margins below depend on that order.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            // The font scale takes the smaller of the two factors, so text shrinks to fit the
            // tighter dimension. Column widths still use ScaleX.
            double scaledLeft = ScaleHorizontal(left), scaledTop = ScaleVertical(marginTop), scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            if (ChartType != 0 && ChartType != 11)
            {
                // The casts truncate toward zero, so a scaled size of 11.8 becomes 11. ChartType
                // 11 takes the second set of sizes, as ChartType 0 does, but still uses the
                // non-English texts chosen further down.
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize - 2 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            }
            // The table's size is scaled from the page size by WidthScale and HeightScale. The container
            // below uses the same factors so the two stay the same size.
            var helper =
                        new CalculationHelpers(); var table = new Grid()
            {
                Width =
                        pageWidth * WidthScale,

                Height =
                        pageHeight * HeightScale
            };
            // Seven columns: a narrow minute-label column followed by six equal data columns, all
            // scaled by ScaleX.
            var columnDefinition = new ColumnDefinition() { Width = new System.Windows.GridLength(40d * ScaleX) };
            // Unscaled, the columns add up to 40 + 6 × 100 = 640. Their total of 640 × ScaleX is
            // set apart from the table's Width of pageWidth × WidthScale, and the Viewbox
            // reconciles the two when it stretches the frame.
            table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition() { Width = new System.Windows.GridLength(100d * ScaleX) }; table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition() { Width = new System.Windows.GridLength(100d * ScaleX) }; table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition() { Width = new System.Windows.GridLength(100d * ScaleX) }; table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition() { Width = new System.Windows.GridLength(100d * ScaleX) }; table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition() { Width = new System.Windows.GridLength(100d * ScaleX) }; table.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition() { Width = new System.Windows.GridLength(100d * ScaleX) }; table.ColumnDefinitions.Add(columnDefinition);
            TextBlock text;
            // row always holds the index of the newest row. It starts at -1 so that the first
            // RowDefinition added makes it 0.
            int row = -1;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Only the left and top margins pass through ScaleHorizontal and ScaleVertical. The
            // right and bottom margins are taken unchanged.
            container.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
            container.Width = pageWidth * WidthScale;
            container.Height = pageHeight * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales width and height independently, so the table fills the container
            // even when the two aspect ratios differ.
            viewbox.Stretch = Stretch.Fill;
            // Latitudes, latitudeLabels, cityNotes and cityNames are parallel arrays indexed by
            // block, so each needs at least two entries. Latitudes drives both the direction word
            // in the heading and the latitude used in the calculation.
            Latitudes = new string[] { "23:11N", "25:00N" };
            string[] latitudeLabels = new string[] { "23:11", "25:00" }, cityNotes = new string[] { "mTtSu", "" }, cityNames = new string[] { "", "" }; int column = 0; string label = "";
            int ruleStart = 7;
            // Only ChartType 0 gets the English title, notes and city name. Every other value, 11
            // included, gets the other set of strings.
            if (ChartType == 0)
            {
                label = "Ascendent Table- Based on Sidereal Time";
                cityNotes = new string[] { "(Aasansole 23:42, Vidisha 23:32, Bhopal 23:16)", "(Udaypur 24:35, Gaya 24:48, Nalanda 25:07)" };
                cityNames = new string[] { "Ujjain", "" };
            }
            else
            {
                label = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                cityNotes = new string[] { "¼vklulksy 23%42] fofn'kk 23%32] Hkksiky 23%16½", "¼mn;iqj 24%35] x;k 24%48] ukyUnk 25%07½" };
                cityNames = new string[] { "mTtSu", "" };
            }
            // The title uses two rows. After these additions row is 1, and the title spans rows 0
            // and 1 across all seven columns.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            text = new TextBlock
            {
                FontSize = TitleFontSize,
                FontFamily = Fonts.TextFamily08,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
            };
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 7);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = label;
            table.Children.Add(text); int blockStart = 0;
            System.Windows.Controls.Border border;
            double[] times = null, positions = null;
            var panchang = new Panchang();
            DtType date =
                                    default(DtType);
            var settings = new SetClass();
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            TmType time =
                        default(TmType);
            // The current ayanamsa index is saved so it can be restored after both blocks are
            // computed with index 7.
            byte savedAyanamsa =
                        GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            // Each pass adds 31 rows: two for the heading, one for the unit labels and 28 for
            // data. Block 0 uses headings at rows 2 and 3, units at row 4 and data at rows 5 to
            // 32. Block 1 uses rows 33 and 34, then 35, then 36 to 63, for 64 rows in all.
            for (int block = 0; block < 2; block++)
            {
                // row is rebuilt from the row count instead of being carried over, because after a
                // data block it points one past the last row.
                row = table.RowDefinitions.Count - 1;
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock()
                {
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                };
                Grid.SetRow(text, row - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 7);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                Run run = new Run();
                // The heading opens with segment 7 of the expanded lBirthDetails resource. It is
                // followed by the latitude label, the direction word, an optional city and
                // optional notes.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                run.Text = " " + latitudeLabels[block] + " ";
                run.FontFamily = Fonts.TextFamily25;
                run.FontSize = TitleFontSize2 - 4;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                run = new Run();
                // The direction word comes from the latitude this table is computed for.
                settings.Latitude.StrToLatLongType(Latitudes[block]);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);
                // Empty entries skip their runs entirely. For the second block cityNames is empty,
                // so no separatorText is written.
                if (cityNames[block] != "")
                {
                    run = new Run();
                    run.Text = separatorText + " " + cityNames[block]; run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    text.Inlines.Add(run);
                }
                if (cityNotes[block] != "")
                {
                    run = new Run();
                    run.Text = " " + cityNotes[block];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = SmallFontSize2 + 1;
                    text.Inlines.Add(run);
                }
                // The bottom-aligned rule sits on the second heading row and underlines the
                // heading across all seven columns.
                table.Children.Add(text); border = new System.Windows.Controls.Border()
                {
                    BorderThickness = new System.Windows.Thickness(0d, 0.25, 0d, 0d),


                    CornerRadius = new System.Windows.CornerRadius(BorderRadius),


                    BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),


                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,

                    VerticalAlignment = System.Windows.VerticalAlignment.Bottom
                };
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 7);
                table.Children.Add(border);
                table.RowDefinitions.Add(new RowDefinition());
                // This row holds one unit header per data column. unitLabels is read only in the
                // branch for ChartType values other than 0.
                row++; string[] unitLabels = new string[] { "jk", "d", "fo" };
                for (int labelColumn = 1; labelColumn < 7; labelColumn++)
                {
                    // For ChartType 0 each header is three text parts separated by colons, with
                    // half-size superscript marks after the first two parts. Other chart types use
                    // the three unitLabels entries in a smaller font with " : " between them.
                    if (ChartType == 0)
                    {
                        text = new TextBlock()
                        {
                            FontSize = CellFontSize,


                            FontFamily = Fonts.TextFamily25,


                            Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),


                            HorizontalAlignment = HorizontalAlignment.Center,


                            VerticalAlignment = VerticalAlignment.Center
                        };
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, labelColumn);
                        run = new Run("s : ");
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
                        run = new Run(" : ");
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
                        text = new TextBlock()
                        {
                            Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),

                            HorizontalAlignment = HorizontalAlignment.Center,

                            VerticalAlignment = VerticalAlignment.Center
                        };
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, labelColumn);
                        run = new Run();
                        run.Text = unitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily06;
                        text.Inlines.Add(run);
                        run = new Run(" : ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run);
                        run = new Run();
                        run.Text = unitLabels[1];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily06;
                        text.Inlines.Add(run);
                        run = new Run(" : ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run);
                        run = new Run();
                        run.Text = unitLabels[2];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily06; text.Inlines.Add(run);
                        table.Children.Add(text);
                    }
                }
                // 28 = 4 hour rows × (1 hour row + 6 ten-minute rows).
                for (int i = 0; i < 28; i++)
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }
                // This moves row onto the first of the 28 new rows. blockStart remembers it
                // because every data column restarts there.
                row++;
                blockStart = row;
                text = new TextBlock
                {
                    FontSize = SmallFontSize2,
                    FontFamily = Fonts.TextFamily06,
                    FontWeight = FontWeights.Bold,
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
                };
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of PanchHMS labels column 0 on the first hour row, which heads the
                // minute labels below it.
                text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                table.Children.Add(text);
                // A fresh set is built for each block. Date, time, longitude, zone and place are
                // fixed, so only the latitude differs between the two tables. The placeholder
                // latitude is overwritten two statements later by Latitudes[block].
                settings = new SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;
                settings.Latitude.StrToLatLongType(Latitudes[block]);
                // The active set is replaced with this block's settings before SetAstroData and
                // the report call run, so both work from the latitude of this block.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // date gets the set's birth date through a string round trip, so it matches DOB as
                // formatted by DateToStr.
                date.StrToDtType(settings.DOB.DateToStr());
                // positions is read once per ten-minute row, which needs 6 × 4 × 6 = 144 entries.
                // times is read once per hour row, at indices 0, 6, 12 and so on up to 138.
                panchang.CallAscTableReportForPrint(date, out times, out positions);
                // valueIndex runs through all columns without resetting. The entry for column c,
                // hour row h and minute row m is (c - 1) × 24 + h × 6 + m. For example, column 2,
                // hour row 1 and minute row 3 gives 24 + 6 + 3 = 33.
                int valueIndex = 0;
                for (int tableColumn = 1; tableColumn < 7; tableColumn++)
                {
                    // Every column starts again at blockStart, so the six columns sit side by
                    // side. Column c shows the hour rows numbered (c - 1) × 4 to (c - 1) × 4 + 3,
                    // which is 24 hour rows in all.
                    row = blockStart;

                    column =
                                tableColumn;
                    for (int hourRow = 0; hourRow < 4; hourRow++)
                    {
                        text = new TextBlock
                        {
                            Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                            HorizontalAlignment = HorizontalAlignment.Center,

                            VerticalAlignment = VerticalAlignment.Center
                        };
                        Grid.SetRow(text,

                                                row);
                        Grid.SetColumn(text,
                                                column);
                        // The hour reading uses valueIndex before the minute loop advances it, so
                        // it belongs to that hour's first position. Only the Hour part of the
                        // parsed time is printed, followed by TimeUnitLabels[0].
                        label = helper.FormatMinuteSecondRounded(times[valueIndex]);
                        time.StrToTmType(label);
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

                        // Top and bottom rules frame the hour row across all seven columns. They
                        // are added on every column pass, so the same rows receive them six times.
                        border = new System.Windows.Controls.Border()
                        {
                            BorderThickness = new System.Windows.Thickness(0d, 0.25, 0d, 0d),



                            CornerRadius = new System.Windows.CornerRadius(BorderRadius),



                            BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),



                            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,

                            VerticalAlignment = System.Windows.VerticalAlignment.Top
                        };
                        Grid.SetRow(border,
                                                        row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);

                        border = new System.Windows.Controls.Border()
                        {
                            BorderThickness = new System.Windows.Thickness(0d, 0.25, 0d, 0d),



                            CornerRadius = new System.Windows.CornerRadius(BorderRadius),



                            BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),



                            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,

                            VerticalAlignment = System.Windows.VerticalAlignment.Bottom
                        };
                        Grid.SetRow(border,
                                                        row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        table.Children.Add(border);
                        // Six rows follow each hour row, one for each ten minutes.
                        for (int minuteRow = 0; minuteRow < 6; minuteRow++)
                        {
                            row++;
                            // Minute labels are written only while column 1 is filled, so column 0
                            // gets them once per block. With D2 formatting, minuteRow × 10 gives
                            // 00, 10, 20, 30, 40 and 50.
                            if (column == 1)
                            {
                                text = new TextBlock()
                                {
                                    FontSize = CellFontSize,


                                    FontFamily = Fonts.TextFamily25,


                                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05),


                                    HorizontalAlignment = HorizontalAlignment.Center,


                                    VerticalAlignment = VerticalAlignment.Center
                                };
                                Grid.SetRow(text,
                                                                                row);
                                Grid.SetColumn(text, 0);
                                text.Text =
                                                                            string.Format("{0:D2}", minuteRow * 10);
                                table.Children.Add(text);
                            }
                            // valueIndex advances after each position is read, so the next minute
                            // row, the next hour or the next column continues the same sequence.
                            label =
                                                                        helper.FormatZodiacPosition(positions[valueIndex]); valueIndex++; text = new TextBlock()
                            {
                                FontSize = CellFontSize,


                                FontFamily = Fonts.TextFamily25,


                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10),


                                HorizontalAlignment = HorizontalAlignment.Center,


                                VerticalAlignment = VerticalAlignment.Center
                            };
                            Grid.SetRow(text,
                                                                        row);
                            Grid.SetColumn(text,
                                                        column);
                            text.Text =
                                                        label;
                            table.Children.Add(text);
                        }
                        // This skips past the six minute rows to the next hour row. After four
                        // hours row equals blockStart + 28, which is one past the block's last
                        // row.
                        row++;
                    }
                    // The pass for column 1 also draws the right-hand rule of the minute-label
                    // column. row - blockStart is 28 here, so the rule spans the whole data block.
                    if (column == 1)
                    {
                        border = new System.Windows.Controls.Border()
                        {
                            BorderThickness = new System.Windows.Thickness(0.25d, 0d, 0d, 0d), BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),

                            HorizontalAlignment = System.Windows.HorizontalAlignment.Right,

                            VerticalAlignment = System.Windows.VerticalAlignment.Stretch
                        };
                        Grid.SetRow(border,
                                                        blockStart);
                        Grid.SetColumn(border, 0);
                        Grid.SetRowSpan(border, row - blockStart);
                        table.Children.Add(border);
                    }

                    // Each data column gets its own right-edge rule spanning the 28 data rows.
                    border = new System.Windows.Controls.Border()
                    {
                        BorderThickness = new System.Windows.Thickness(0.25d, 0d, 0d, 0d), BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),


                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right,

                        VerticalAlignment = System.Windows.VerticalAlignment.Stretch
                    };
                    Grid.SetRow(border, blockStart);
                    Grid.SetColumn(border, column);
                    Grid.SetRowSpan(border, row - blockStart);
                    table.Children.Add(border);
                }
                // After block 0, row equals the index of block 1's first heading row, which is
                // added in the next pass. This thicker rule therefore separates the two tables.
                if (block == 0)
                {
                    border = new System.Windows.Controls.Border()
                    {
                        BorderThickness = new System.Windows.Thickness(0d, 0.5, 0d, 0d),



                        CornerRadius = new System.Windows.CornerRadius(BorderRadius),



                        BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),



                        HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,

                        VerticalAlignment = System.Windows.VerticalAlignment.Top
                    };
                    Grid.SetRow(border,
                                            row);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border,
                                                7);
                    table.Children.Add(border);
                }
            }
            border = new System.Windows.Controls.Border()
            {
                BorderThickness = new System.Windows.Thickness(0d, 0.5, 0d, 0d),



                CornerRadius = new System.Windows.CornerRadius(BorderRadius),



                BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),



                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,

                VerticalAlignment = System.Windows.VerticalAlignment.Top
            };
            // Row 2 is the first heading row of block 0, so this rule sits directly under the
            // title.
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0); Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);

            border = new System.Windows.Controls.Border()
            {
                BorderThickness = new System.Windows.Thickness(0d, 0.5d, 0d, 0.5d),



                CornerRadius = new System.Windows.CornerRadius(BorderRadius),



                BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),



                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,

                VerticalAlignment = System.Windows.VerticalAlignment.Bottom
            };
            // row is 64 here, one past the last row. WPF Grid places an out-of-range index in the
            // last row, so this bottom-aligned rule closes the table.
            Grid.SetRow(border,
                                        row);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            table.Children.Add(border);
            // When BordersEnabled is false, side rules are drawn individually. When it is true, the single
            // outer frame below draws the border instead.
            if (!BordersEnabled)
            {
                border = new System.Windows.Controls.Border()
                {
                    BorderThickness = new System.Windows.Thickness(0.5d, 0d, 0.5d, 0d), BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),



                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,

                    VerticalAlignment = System.Windows.VerticalAlignment.Stretch
                };
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                // The span of row + 1 runs past the row count. Grid limits it to the rows that
                // exist, so the left rule runs from the first heading down to the bottom.
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
                border = new System.Windows.Controls.Border()
                {
                    BorderThickness = new System.Windows.Thickness(0.5d, 0d, 0.5d, 0d), BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),


                    HorizontalAlignment = System.Windows.HorizontalAlignment.Right,

                    VerticalAlignment = System.Windows.VerticalAlignment.Stretch
                };
                Grid.SetRow(border, 2);
                // Column 14 lies beyond the seven columns, so Grid places the border in the last
                // column. Right alignment then puts it on the table's right edge.
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, row + 1);
                table.Children.Add(border);
            }
            // Without BordersEnabled the frame keeps its default zero thickness and acts only as a holder
            // for the table.
            var frame = new System.Windows.Controls.Border(); if (BordersEnabled)
            {
                frame.BorderThickness = new System.Windows.Thickness(1d, 1d, 1d, 1d);


                frame.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            } ruleStart = 9;
            // ruleStart is now 9, and row + 1 is 65. The table is passed by ref to these rule
            // helpers after all cells and borders are in place.
            AddVerticalRules(
                            ref table, 4, row + 1, ruleStart);
            AddRowRules(
                            ref table, new int[] { 1, 2, 3 }, ruleStart + 1, 3);
            AddRangeRowRules(ref table, 5, ruleStart + 1, row);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);
            // Nesting runs table, then frame, then viewbox, then container, then Page. The margins
            // and size on the container decide where the scaled table lands.
            frame.Child = (table); viewbox.Child = frame;
            container.Children.Add(viewbox); Page.Children.Add(container);
            // The ayanamsa index saved before the blocks is restored once both tables have been
            // computed.
            GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
        #endregion
    }
}

/*
 * Builds one printable page that holds an ascendant table for a single latitude and adds it to
 * Page. RenderChart sizes its fonts and a seven-column grid from the scale factors that
 * ComputeScale sets, then writes a title and a latitude heading. It points the shared DallaRa
 * settings at a fixed reference date at that latitude and asks Panchang for two arrays of values.
 * The loops lay those arrays out as six columns, each holding four eight-row blocks: a time
 * header, a units row and six rows of positions. Rules are drawn over the grid, which is wrapped
 * in a Border and a Viewbox that fills the margined page area, and the global ayanamsa option is
 * switched to index 7 for the calculation and restored as the last step.
 */
using DallaRa;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

using System.Resources;
using System.Data;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws the whole table in one pass and adds it to Page. ComputeScale must run before any
        /// use of ScaleX, ScaleY, ScaleHorizontal or ScaleVertical, because the font sizes, column
        /// widths and heading row heights below all read them.
        /// </summary>
        private void RenderChart(double left, double right, double top, double bottom, double width, double height)
        {

            // The left margin and top are passed through ScaleHorizontal and ScaleVertical after ComputeScale sets the page
            // size; the right and bottom margins are used unscaled.
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;

            // StartPage runs before the scale is computed and before anything is added to Page, so
            // the outer grid built here lands on the page it prepares.
            StartPage();

            BaseOffset = 0;
            // BaseOffset is reset to 0 just before this call, so the scaling starts from a zero
            // offset each time a page is rendered.
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(marginLeft);
            double scaledTop = ScaleVertical(top);

            // scale is the smaller of ScaleX and ScaleY, so fonts never grow beyond the ScaleY
            // factor even when the padding unit is larger.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;

            // Chart types 0 and 11 share one set of sizes, and every other type uses the other
            // set. With BaseSize 10, Padding 0 and scale 1, the other types get SmallFontSize2 =
            // 15 and CellFontSize = 11, while types 0 and 11 get 13 for both. TitleFontSize comes
            // out the same in both branches.
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                // In this branch the second title size is derived from BaseSize, not from
                // TitleBaseSize as in the branch above.
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            CalculationHelpers helper = new CalculationHelpers();
            Grid grid = new Grid();
            // The inner grid is given the full scaled page size, while its column widths are set
            // separately in ScaleX units. The Viewbox below reconciles the two when it stretches
            // the content.
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            // There are seven columns: a 40-unit minute-label column and six 100-unit columns, one
            // per sign column. The widths total 640 × ScaleX, and the Viewbox later stretches
            // them to the page.
            ColumnDefinition columnDefinition1 = new ColumnDefinition();
            columnDefinition1.Width = new GridLength(40.0 * ScaleX);
            grid.ColumnDefinitions.Add(columnDefinition1);
            ColumnDefinition columnDefinition2 = new ColumnDefinition();
            columnDefinition2.Width = new GridLength(100.0 * ScaleX);
            grid.ColumnDefinitions.Add(columnDefinition2);
            ColumnDefinition columnDefinition3 = new ColumnDefinition();
            columnDefinition3.Width = new GridLength(100.0 * ScaleX);
            grid.ColumnDefinitions.Add(columnDefinition3);
            ColumnDefinition columnDefinition4 = new ColumnDefinition();
            columnDefinition4.Width = new GridLength(100.0 * ScaleX);
            grid.ColumnDefinitions.Add(columnDefinition4);
            ColumnDefinition columnDefinition5 = new ColumnDefinition();
            columnDefinition5.Width = new GridLength(100.0 * ScaleX);
            grid.ColumnDefinitions.Add(columnDefinition5);
            ColumnDefinition columnDefinition6 = new ColumnDefinition();
            columnDefinition6.Width = new GridLength(100.0 * ScaleX);
            grid.ColumnDefinitions.Add(columnDefinition6);
            ColumnDefinition columnDefinition7 = new ColumnDefinition();
            columnDefinition7.Width = new GridLength(100.0 * ScaleX);
            grid.ColumnDefinitions.Add(columnDefinition7);
            TextBlock textBlock;
            // row starts at -1 so that the first increment yields row 0. After that it always
            // holds the index of the last row added or filled.
            int row = -1;


            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();
            // The outer grid carries the page margins, and the Viewbox inside it fills what is
            // left of its cell.
            outerGrid.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales width and height independently, so the table fills the margined
            // area even when its aspect ratio differs.
            viewbox.Stretch = Stretch.Fill;

            string title;

            // This value is stored in the Latitudes field and later parsed with StrToLatLongType,
            // both for the direction word in the heading and for the settings passed to the
            // calculation. latitudeLabels holds the text shown in the heading, without the
            // direction letter.
            string[] times = { "18:58N" };
            Latitudes = times;

            string[] latitudeLabels = { "18:58" };

            string[] notes;
            string[] cities;
            // Only chart type 0 gets these plain-text title, note and city strings; every other
            // type, including 11, gets the strings in the other set. notes and cities are indexed
            // by latIndex, so each must have at least as many entries as the latitude loop runs.
            if (ChartType == 0)
            {
                title = "Ascendent Table- Based on Sidereal Time";
                notes = new string[] { "(Pune 18:34, Ahemadnagar 19:05)" };
                cities = new string[] { "Mumbai" };
            }
            else
            {
                title = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                notes = new string[] { "¼iq.ks 18%34] vgenuxj 19%05½" };
                cities = new string[] { "eqEcbZ" };
            }

            // Two rows are added for the title, and the text block spans both (rows 0 and 1).
            // Their heights are left at the default star sizing, so they share the leftover height
            // with the 32 table rows.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = (int)TitleFontSize;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, row - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 7);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Text = title;
            grid.Children.Add(textBlock);

            int firstRow = 0;
            Panchang ans = new Panchang();
            DtType inpDoB = new DtType();
            SetClass settings = new SetClass();
            // A single Astronomy instance is created on first use and reused on later renders,
            // because this check only fills the field when it is null.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            TmType time = new TmType();
            // The ayanamsa option is global. Its current value is saved here and put back as the
            // last statement of the method, so the option reads 7 only during the calculation.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            Run run;
            Border rule;
            double[] result = null;
            double[] positions = null;
            string formatted;

            // The loop runs once, for the single entry in Latitudes. With one latitude, firstRow
            // ends up as 4: rows 0–1 are the title and rows 2–3 are this heading.
            for (int latIndex = 0; latIndex < 1; latIndex++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                // The latitude heading takes two fixed-height rows scaled by ScaleY. Its bottom rule
                // is drawn on the second of those rows.
                grid.RowDefinitions[row].Height = new GridLength(16.0 * ScaleY);
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                grid.RowDefinitions[row].Height = new GridLength(16.0 * ScaleY);

                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 7);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;

                run = new Run();
                // ExpandTemplateSegments splits the resource text into segments, and segment 7
                // gives the leading word of the heading.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = (int)TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);

                run = new Run();
                run.Text = " " + latitudeLabels[latIndex] + " ";
                run.FontFamily = Fonts.TextFamily25;

                if ((ChartType == 0) || (ChartType == 11))
                    run.FontSize = (int)TitleFontSize2;
                else
                    run.FontSize = (int)TitleFontSize2 - 4;

                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);

                run = new Run();
                // The latitude string is parsed here only so that its direction can choose the
                // direction label. The settings object is replaced again further down before the
                // calculation.
                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(settings.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = (int)TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);

                // An empty city or note string adds no run, so no stray separator or space appears
                // in the heading.
                if (cities[latIndex] != "")
                {
                    run = new Run();
                    run.Text = separatorText + " " + cities[latIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = (int)TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                }
                if (notes[latIndex] != "")
                {
                    run = new Run();
                    run.Text = " " + notes[latIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    // The note font is 1 point smaller than SmallFontSize2 for types 0 and 11 and
                    // 1 point larger for the others, which makes up for the smaller base they were
                    // given above.
                    if ((ChartType == 0) || (ChartType == 11))
                        run.FontSize = (int)SmallFontSize2 - 1;
                    else
                        run.FontSize = (int)SmallFontSize2 + 1;
                    textBlock.Inlines.Add(run);
                }

                grid.Children.Add(textBlock);

                rule = new Border();
                rule.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                // This rule sits at the bottom of the second heading row, row 3, which is just
                // above the first table row.
                Grid.SetRow(rule, row);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 7);
                grid.Children.Add(rule);

                string[] unitLabels = { "jk", "d", "fo" };
                // Thirty-two rows are added in one go, which is four blocks of eight rows. Each
                // block has a header row, a units row and six data rows, so the cell loops below
                // fill rows 4 through 35.
                for (int kkk = 0; kkk < 32; kkk++)
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                }

                row++;
                // firstRow marks the top of the table body. Each column loop resets row to it, and
                // the vertical rules start there.
                firstRow = row;

                textBlock = new TextBlock();
                textBlock.FontSize = (int)SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily06;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;

                // Segment 1 of the resource template heads the minute-label column. It is placed
                // in column 0 of the first block's header row only.
                textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];

                grid.Children.Add(textBlock);

                // A fresh settings object is built with a fixed reference date of 01/01/2001, a
                // time of 00:00:00, a fixed longitude and zone, and no time correction. Only the
                // latitude is taken from Latitudes, so the computed table depends on latitude
                // alone.
                settings = new SetClass();
                settings.DOB.StrToDtType("01/01/2001");

                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;

                settings.Latitude.StrToLatLongType(Latitudes[latIndex]);

                // The global active settings are replaced with this object before SetAstroData is
                // called and before the report call below.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();

                // inpDoB is filled by round-tripping the settings date through its string form, so
                // the report receives the same reference date.
                inpDoB.StrToDtType(settings.DOB.DateToStr());

                // The call fills result, which supplies the block headers, and positions, which
                // supplies the cells. The loops below read positions at indices 0 to 143 (6
                // columns × 4 blocks × 6 steps) and read result at every sixth of those indices.
                ans.CallAscTableReportForPrint(inpDoB, out result, out positions);

                // valueIndex is shared by all columns and blocks and only advances once per data
                // cell. That lets the header of each block read result at the index of that
                // block's first cell.
                int valueIndex = 0;
                for (int column = 1; column < 7; column++)
                {
                    // Every column starts again at firstRow, so the six columns fill the same 32
                    // rows side by side.
                    row = firstRow;

                    for (int block = 0; block < 4; block++)
                    {
                        textBlock = new TextBlock();

                        textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(textBlock, row);
                        Grid.SetColumn(textBlock, column);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;

                        // result[valueIndex] is formatted and parsed into a time, and only its
                        // Hour is shown. For column 2, block 1, valueIndex is (1 × 4 + 1) × 6 = 30
                        // at this point.
                        formatted = helper.FormatMinuteSecondRounded(result[valueIndex]);
                        time.StrToTmType(formatted);

                        run = new Run(time.Hour.ToString() + " ");

                        run.FontSize = (int)CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        textBlock.Inlines.Add(run);

                        run = new Run();
                        // The hour is followed by the first label from TimeUnitLabels, which is
                        // set in a smaller font than the number.
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = (int)SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        textBlock.Inlines.Add(run);


                        grid.Children.Add(textBlock);

                        // Each header row gets a top and a bottom rule across all seven columns.
                        // These are added inside the column loop, so the same rules are added
                        // again for every column.
                        rule = new Border();
                        rule.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        rule.CornerRadius = new CornerRadius(BorderRadius);
                        rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                        rule.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(rule, row);
                        Grid.SetColumn(rule, 0);
                        Grid.SetColumnSpan(rule, 7);
                        grid.Children.Add(rule);

                        rule = new Border();
                        rule.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        rule.CornerRadius = new CornerRadius(BorderRadius);
                        rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                        rule.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(rule, row);
                        Grid.SetColumn(rule, 0);
                        Grid.SetColumnSpan(rule, 7);
                        grid.Children.Add(rule);

                        row++;

                        // The units row uses the marks layout only when ChartType is 0. Any other
                        // type, including 11, gets the unitLabels layout in the else branch.
                        if (ChartType == 0)
                        {
                            textBlock = new TextBlock();
                            textBlock.FontSize = (int)CellFontSize;
                            textBlock.FontFamily = Fonts.TextFamily25;
                            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(textBlock, row);
                            Grid.SetColumn(textBlock, column);
                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            textBlock.VerticalAlignment = VerticalAlignment.Center;

                            run = new Run("s  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run("o");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            // The cast applies before the multiplication, so the raised marks are
                            // half of the truncated cell size. For example, 13 gives 6.5.
                            run.FontSize = (int)CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);

                            run = new Run("  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run("'");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = (int)CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);

                            grid.Children.Add(textBlock);
                        }
                        else
                        {
                            textBlock = new TextBlock();
                            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(textBlock, row);
                            Grid.SetColumn(textBlock, column);
                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            textBlock.VerticalAlignment = VerticalAlignment.Center;

                            run = new Run();
                            run.Text = unitLabels[0];
                            run.FontSize = (int)SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            textBlock.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = (int)CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[1];
                            run.FontSize = (int)SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            textBlock.Inlines.Add(run);
                            run = new Run(" : ");
                            run.FontSize = (int)CellFontSize - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            textBlock.Inlines.Add(run);
                            run = new Run();
                            run.Text = unitLabels[2];
                            run.FontSize = (int)SmallFontSize2 - 1;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            textBlock.Inlines.Add(run);

                            grid.Children.Add(textBlock);
                        }

                        // The six data rows of a block follow the units row. Each row consumes one
                        // entry of positions, so valueIndex advances by 6 per block and by 24 per
                        // column.
                        for (int step = 0; step < 6; step++)
                        {
                            row++;
                            // The minute labels in column 0 are written only while filling column
                            // 1, so each data row gets exactly one label.
                            if (column == 1)
                            {

                                textBlock = new TextBlock();
                                textBlock.FontSize = (int)CellFontSize;
                                textBlock.FontFamily = Fonts.TextFamily25;
                                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(textBlock, row);
                                Grid.SetColumn(textBlock, 0);
                                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                textBlock.VerticalAlignment = VerticalAlignment.Center;
                                // step × 10 formatted as two digits gives 00, 10, 20, 30, 40 and
                                // 50 for the six rows of each block.
                                textBlock.Text = string.Format("{0:D2}", step * 10);
                                grid.Children.Add(textBlock);
                            }
                            formatted = helper.FormatZodiacPosition(positions[valueIndex]);
                            valueIndex++;

                            textBlock = new TextBlock();
                            textBlock.FontSize = (int)CellFontSize;
                            textBlock.FontFamily = Fonts.TextFamily25;
                            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(textBlock, row);
                            Grid.SetColumn(textBlock, column);
                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            textBlock.VerticalAlignment = VerticalAlignment.Center;
                            textBlock.Text = formatted;
                            grid.Children.Add(textBlock);
                        }

                        // Skipping one more row moves row to the header of the next block. After
                        // the fourth block, row is 36, one past the last table row.
                        row++;
                    }
                    // The right edge of column 0 is drawn only once, on the first pass, and it
                    // spans the same rows as the column rules.
                    if (column == 1)
                    {
                        rule = new Border();
                        rule.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                        rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        rule.HorizontalAlignment = HorizontalAlignment.Right;
                        rule.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(rule, firstRow);
                        Grid.SetColumn(rule, 0);
                        // The span is row − firstRow, which is 36 − 4 = 32 rows, covering all four
                        // blocks of the column just filled.
                        Grid.SetRowSpan(rule, row - firstRow);
                        grid.Children.Add(rule);
                    }
                    rule = new Border();
                    rule.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                    rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    rule.HorizontalAlignment = HorizontalAlignment.Right;
                    rule.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(rule, firstRow);
                    Grid.SetColumn(rule, column);
                    Grid.SetRowSpan(rule, row - firstRow);
                    grid.Children.Add(rule);

                }
            }

            // This thicker rule runs along the top of row 2, above the latitude heading, and
            // separates it from the title.
            rule = new Border();
            rule.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(rule, 2);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 7);
            grid.Children.Add(rule);

            rule = new Border();
            rule.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            // The closing rule is placed at row + 1, which is 37 after the loops. WPF Grid places
            // an index past the last row definition in the last row, and the rule is aligned to
            // the bottom edge.
            Grid.SetRow(rule, row + 1);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 7);
            grid.Children.Add(rule);

            // When BordersEnabled is set, the outer Border draws the frame. Otherwise, side rules are drawn
            // on the grid instead, so the frame is never drawn twice.
            if (!LeoPrinting.BordersEnabled)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, row + 1);
                grid.Children.Add(rule);

                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 14);
                Grid.SetRowSpan(rule, row + 1);
                grid.Children.Add(rule);
            }

            Border border = new Border();
            // The one-unit frame and its corner radius are only set when BordersEnabled is true.
            // Otherwise the Border is a plain wrapper with no visible edge.
            if (LeoPrinting.BordersEnabled)
            {
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // These helpers receive the grid by reference after every cell already exists. They
            // are passed row indices derived from ruleRow (9, so 10 for the row-based calls) and
            // from the final row value of 36.
            int ruleRow = 9;
            AddVerticalRules(ref grid, 4, row + 1, ruleRow);
            AddRowRules(ref grid, new int[] { 1, 2, 3 }, ruleRow + 1, 3);
            AddRangeRowRules(ref grid, 5, ruleRow + 1, row);
            AddVerticalRulesAt(ref grid, 3, new int[] { 17, 20, 23 }, 1);

            // The content is nested as grid inside border inside viewbox inside outerGrid, and
            // only the outermost element is added to Page.
            border.Child = grid;

            viewbox.Child = border;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
            // The global ayanamsa option is restored only after the page is complete, so any other
            // calculation started before this point would still see index 7.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}

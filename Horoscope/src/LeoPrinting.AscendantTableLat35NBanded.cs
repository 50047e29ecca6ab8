/*
 * Lays out one printed page holding an ascendant table for latitude 35:00N as a WPF grid and adds
 * it to Page. BuildAscTableReport scales fonts and columns to the logical page, then writes a
 * title and a latitude subheader. It fills a chart set that has a fixed date, midnight time,
 * longitude and zone with the table latitude, makes it the active set, and asks
 * Panchang.CallAscTableReportForPrint for two arrays of values. Those arrays fill three bands of
 * eight columns. Each column holds an hour heading, a label row and six rows of formatted
 * positions against 00 to 50 minute labels in column 0. GlobalFunction.OptAyanamsaIndex is
 * switched to 7 for the calculation and set back at the end.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using System.Windows.Documents;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the report into Page as a single element. The margins come in logical units, and
        /// the logical page size sets both the scale factors and the size of the outer grid. Each
        /// call produces one latitude (35:00N) laid out in three bands.
        /// </summary>
        private void BuildAscTableReport(double left, double right, double top, double bottom,
                           double logicalPageWidth, double logicalPageHeight)
        {
            //  Add margins
                double margLeft = left;
                double margRight = right;
                double margBottom = bottom;

                // StartPage runs first. ComputeScale then runs with the logical page size, before
                // any use of ScaleX, ScaleY or the margin scaling below.
                StartPage();
                BaseOffset = 0;
                ComputeScale(logicalPageWidth, logicalPageHeight);
                // Only left and top go through ScaleMarginX and ScaleMarginY; right and bottom
                // reach the outer margin exactly as passed in.
                double scaledLeft = ScaleMarginX(margLeft);
                double scaledTop = ScaleMarginY(top);
                // Fonts use the smaller of the two scale factors, so text never grows past what
                // the tighter page dimension allows. Column widths still use ScaleX.
                double fontScale = ScaleX;
                if (ScaleX > ScaleY)
                {
                    fontScale = ScaleY;
                }
                // ChartType 0 and 11 share one set of font sizes. Every other chart type gets a
                // larger small font, a smaller cell font and a title size based on TitleBaseSize rather
                // than BaseSize.
                if (ChartType != 0 && ChartType != 11)
                {
                    // As an example, take BaseSize 10, Padding 0 and fontScale 0.9. SmallFontSize2
                    // becomes (int)(15 × 0.9) = 13, with the cast dropping the .5, and
                    // CellFontSize becomes (int)(11 × 0.9) = 9.
                    SmallFontSize2 = (int)((BaseSize + 5 + Padding) * fontScale);
                    TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                    TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * fontScale);
                    CellFontSize = (int)((BaseSize + 1 + Padding) * fontScale);
                }
                else
                {
                    // For ChartType 0 or 11 the same example gives 11 for both SmallFontSize2 and
                    // CellFontSize, because (10 + 3) × 0.9 = 11.7 is cut to 11. The second title
                    // size here follows BaseSize.
                    SmallFontSize2 = (int)((BaseSize + 3 + Padding) * fontScale);
                    TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                    TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                    CellFontSize = (int)((BaseSize + 3 + Padding) * fontScale);
                }
                // calc formats the two result arrays: hour text for each column heading and
                // position text for each cell.
                CalculationHelpers calc = new CalculationHelpers();
                string let = "";
                //
                // Main Grid
                //
                Grid MainGrid = new Grid();
                // MainGrid takes the full logical page scaled by WidthScale and HeightScale. Its
                // nine columns are one label column of 40 units and eight data columns of 75, all
                // multiplied by ScaleX.
                MainGrid.Width = logicalPageWidth * WidthScale;
                MainGrid.Height = logicalPageHeight * HeightScale;
                //  Add columns
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                MainGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(75 * ScaleX) });
                //
                // Outer grid that holds the report
                //
                int rowIndex=-1;
                // The outer grid is sized like MainGrid and offset by the margins. Its single cell
                // holds the Viewbox.
                Grid border = new Grid();
                TextBlock textBlock;
                border.RowDefinitions.Add(new RowDefinition());
                border.ColumnDefinitions.Add(new ColumnDefinition());
                Viewbox box = new Viewbox();
                border.Margin = new Thickness(scaledLeft, scaledTop, margRight, margBottom);
                border.Width = logicalPageWidth * WidthScale;
                border.Height = logicalPageHeight * HeightScale;
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(box, 0);
                Grid.SetColumn(box, 0);
                box.HorizontalAlignment = HorizontalAlignment.Left;
                // Stretch.Fill lets the Viewbox scale its content separately in width and height
                // to the space it is given, so the table need not keep its aspect ratio.
                box.Stretch = Stretch.Fill;

                //
                // Inner grid with subheader
                //
                Latitudes = new string[1] { "35:00N" };
                // Latitudes supplies both the direction word and the chart latitude, while lat_lbl
                // is the number printed in the subheader. Both are one-entry arrays indexed by
                // cnt.
                string[] lat_lbl = new string[1] { "35:00" };
                int stat;
                string[] alls, lblss, drns;
                lblss = new string[1] { "" };
                drns = new string[1] { "" };
                stat = 0;
                let = "";
                // ChartType 0 gets the first title and place-list strings. Every other chart type,
                // 11 included, takes the second pair.
                if (ChartType == 0)
                {
                    let = "Ascendent Table- Based on Sidereal Time";
                    drns = new string[1] { "(Sri Nagar 34:06, Baramula 34:12, Leh 34:09)" };
                    lblss = new string[1] {""};
                }
                else
                {
                    let = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                    drns = new string[1] { "¼Jhuxj 34%06] ckjkewyk 34%12] ysg 34%09½" };
                    lblss = new string[1] {""};
                }
                // koff is the column count, the label column plus eight data columns. It is used
                // as the span of every full-width element.
                int koff = 9;
                // Rows 0 and 1 hold the title, and rowIndex ends at 1 after these two additions.
                MainGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;
                MainGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex++;


                //
                // grid subheader
                //
                textBlock = new TextBlock();
                textBlock.FontSize = TitleFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // rowIndex - 1 is row 0, so with a span of two the title covers rows 0 and 1
                // across all nine columns.
                Grid.SetRow(textBlock, rowIndex - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, koff);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = let;
                MainGrid.Children.Add(textBlock);

                int line2 = 0;
                Panchang oneDay = new Panchang();
                DtType dt = new DtType();
                SetClass vm = new SetClass();

                // Astronomy is created only when it is absent, then reused by SetAstroData below.
                if (Astronomy == null)
                {
                    Astronomy = new DallaRa.Astronomy();
                }
                TmType tm = new TmType();
                byte save;
                // The current ayanamsa option is saved and forced to 7 for this table. It is
                // written back as the method's last step, after every value has been computed and
                // placed.
                save = GlobalFunction.OptAyanamsaIndex;
                GlobalFunction.OptAyanamsaIndex = 7;
                int cnt;

                // The loop runs once, for the single latitude, and every per-latitude array here
                // has exactly one entry.
                for (cnt = 0; cnt < 1; cnt++)
                {
                    // Rows 2 and 3 carry the subheader and get a fixed height of 16 × ScaleY. The
                    // other rows keep the default star height and share whatever height is left.
                    MainGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex++;
                    MainGrid.RowDefinitions[rowIndex].Height = new GridLength(16 * ScaleY);
                    MainGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex++;
                    MainGrid.RowDefinitions[rowIndex].Height = new GridLength(16 * ScaleY);
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(textBlock, rowIndex - 1);
                    Grid.SetRowSpan(textBlock, 2);
                    Grid.SetColumn(textBlock, 0);
                    Grid.SetColumnSpan(textBlock, koff);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;

                    Run run = new Run();
                    // Segment 7 of the birth-details template supplies the leading label. The
                    // latitude number, the direction word and the place list follow as separate
                    // runs so each can take its own font and size.
                    run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.Text = " " + lat_lbl[cnt] + " ";
                    run.FontFamily = Fonts.TextFamily25;
                    // Outside ChartType 0 and 11, the latitude number is drawn 4 units smaller
                    // than the rest of the subheader.
                    if (ChartType == 0 || ChartType == 11)
                        run.FontSize = TitleFontSize2;
                    else
                        run.FontSize = TitleFontSize2 - 4;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    // The direction word comes from the latitude this table is computed for.
                    vm.Latitude.StrToLatLongType(Latitudes[cnt]);
                    // DirectionLbl turns the parsed direction into an index into the
                    // direction-names template segments.
                    run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(vm.Latitude.Direction)];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                    // lblss holds only an empty string in both branches above, so this run is
                    // skipped. A non-empty entry would be appended after separatorText.
                    if (lblss[cnt] != "")
                    {
                        run = new Run();
                        run.Text = separatorText + " " + lblss[cnt];
                        run.FontFamily = Fonts.TextFamily11;
                        run.FontSize = TitleFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        textBlock.Inlines.Add(run);
                    }
                    if (drns[cnt] != "")
                    {
                        run = new Run();
                        run.Text = " " + drns[cnt];
                        run.FontFamily = Fonts.TextFamily11;
                        // The place list is one size below SmallFontSize2 for ChartType 0 and 11,
                        // and one size above it for every other type.
                        if (ChartType == 0 || ChartType == 11)
                            run.FontSize = SmallFontSize2 - 1;
                        else
                            run.FontSize = SmallFontSize2 + 1;
                        textBlock.Inlines.Add(run);
                    }
                    MainGrid.Children.Add(textBlock);
                    //
                    // border setting
                    //

                    Border border1 = new Border();
                    // A 0.25 top edge, aligned to the bottom of row 3, draws a thin rule under the
                    // subheader.
                    border1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                    border1.CornerRadius = new CornerRadius(cornerRadius);
                    border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border1.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border1.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border1, rowIndex);
                    Grid.SetColumn(border1, 0);
                    Grid.SetColumnSpan(border1, koff);
                    MainGrid.Children.Add(border1);

                    // alls holds the three label pieces that fill each column's label row when
                    // ChartType is not 0.
                    alls = new string[3] { "jk", "d", "fo" };
                    // The 24 rows form three bands of eight: a heading row, a label row and six
                    // value rows. Rows 0 to 3 are already used, so the bands take rows 4 to 11, 12
                    // to 19 and 20 to 27.
                    for (int extraRow = 0; extraRow < 24; extraRow++)
                    {
                        MainGrid.RowDefinitions.Add(new RowDefinition());
                    }
                    rowIndex++;
                    // line2 marks the first row of the current band. Column rules span from it,
                    // and rowIndex returns to it before each new column.
                    line2 = rowIndex;
                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily06;
                    textBlock.FontWeight = FontWeights.Bold;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(textBlock, rowIndex);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    // Row 4, column 0 gets segment 1 of the PanchHMS template as the heading above
                    // the minute labels. This happens once, in the first band only.
                    textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                    MainGrid.Children.Add(textBlock);
                    // A fresh chart set with a fixed date, midnight time and fixed longitude and
                    // zone feeds the calculation. Only the latitude follows the table, overwriting
                    // the 00:00N set just above.
                    vm = new SetClass();
                    vm.DOB.StrToDtType("01/01/2001");
                    vm.TOB.StrToTmType("00:00:00");
                    vm.Latitude.StrToLatLongType("00:00N");
                    vm.Longitude.StrToLatLongType("82:30E");
                    vm.Zone.StrToLatLongType("82:30E");
                    vm.City = "Delhi";
                    vm.Country = "India";
                    vm.TCor = 0;
                    vm.Latitude.StrToLatLongType(Latitudes[cnt]);

                    // ActiveSet is pointed at this set before Astronomy.SetAstroData is called.
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = vm;
                    Astronomy.SetAstroData();

                    // dt is filled by round-tripping vm.DOB through its string form, which gives
                    // the same 01/01/2001 date.
                    dt.StrToDtType(vm.DOB.DateToStr());

                    double[] val = null;
                    double[] values = null;
                    // val supplies the column-heading times and values supplies the cell
                    // positions, both read through cn1t. val is read only at the start of each
                    // column, at 0, 6, 12 and so on up to 138. values is read once per cell, from
                    // 0 to 143, so the arrays must hold at least 139 and 144 entries.
                    oneDay.CallAscTableReportForPrint(dt, out val, out values);

                    // row counts the bands from 0 to 2 and r counts the data columns from 1 to 8.
                    // cn1t advances by six per column and is never reset between bands, so band 1
                    // starts at 48 and band 2 at 96.
                    for (int row = 0, cn1t = 0; row < 3; row++)
                    {
                        for (int r = 1; r < koff; r++)
                        {
                            // stat copies r so the value loop can test for the first data column
                            // (stat == 1). That column is also the one that writes column 0.
                            stat = r;
                            textBlock = new TextBlock();
                            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(textBlock, rowIndex);
                            Grid.SetColumn(textBlock, stat);
                            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                            textBlock.VerticalAlignment = VerticalAlignment.Center;
                            // FormatMinuteSecondRounded turns the heading value into a time string
                            // that TmType parses. Only the hour is shown, followed by the first
                            // time-unit label.
                            let = calc.FormatMinuteSecondRounded(val[cn1t]);
                            tm.StrToTmType(let);
                            run = new Run(tm.Hour.ToString() + " ");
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
                            MainGrid.Children.Add(textBlock);
                            //
                            // border setting
                            //

                            border1 = new Border();
                            border1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                            border1.CornerRadius = new CornerRadius(cornerRadius);
                            border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            border1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            border1.VerticalAlignment = VerticalAlignment.Top;
                            Grid.SetRow(border1, rowIndex);
                            Grid.SetColumn(border1, 0);
                            Grid.SetColumnSpan(border1, koff);
                            MainGrid.Children.Add(border1);

                            border1 = new Border();
                            border1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                            border1.CornerRadius = new CornerRadius(cornerRadius);
                            border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            border1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            border1.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(border1, rowIndex);
                            Grid.SetColumn(border1, 0);
                            Grid.SetColumnSpan(border1, koff);
                            MainGrid.Children.Add(border1);
                            // rowIndex moves down to the band's label row.
                            rowIndex++;

                            // ChartType 0 writes the sign, degree and minute markers, with the
                            // degree and minute marks as half-size superscripts. Every other type,
                            // 11 included, writes the three alls pieces in TextFamily06, separated
                            // by colons.
                            if (ChartType == 0)
                            {
                                textBlock = new TextBlock();
                                textBlock.FontSize = CellFontSize;
                                textBlock.FontFamily = Fonts.TextFamily25;
                                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                                Grid.SetRow(textBlock, rowIndex);
                                Grid.SetColumn(textBlock, r);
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
                                run.FontSize = CellFontSize * 0.5;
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
                                run.FontSize = CellFontSize * 0.5;
                                run.FontWeight = FontWeights.Bold;
                                run.FontFamily = Fonts.TextFamily25;
                                textBlock.Inlines.Add(run);
                                MainGrid.Children.Add(textBlock);
                            }
                            else
                            {
                                textBlock = new TextBlock();
                                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                                Grid.SetRow(textBlock, rowIndex);
                                Grid.SetColumn(textBlock, r);
                                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                textBlock.VerticalAlignment = VerticalAlignment.Center;
                                run = new Run();
                                run.Text = alls[0];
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
                                run.Text = alls[1];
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
                                run.Text = alls[2];
                                run.FontSize = SmallFontSize2 - 1;
                                run.FontWeight = FontWeights.Bold;
                                run.FontFamily = Fonts.TextFamily06;
                                textBlock.Inlines.Add(run);
                                MainGrid.Children.Add(textBlock);
                            }
                            // Six value rows follow the label row. rowIndex is advanced before
                            // each one, so in the first band they land on rows 6 to 11.
                            for (int row2 = 0; row2 < 6; row2++)
                            {
                                rowIndex++;
                                // Column 0 is labelled only while the first data column is filled.
                                // This gives 00, 10, 20, 30, 40 and 50 (row2 × 10 as two digits)
                                // once per band.
                                if (stat == 1)
                                {
                                    textBlock = new TextBlock();
                                    textBlock.FontSize = CellFontSize;
                                    textBlock.FontFamily = Fonts.TextFamily25;
                                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                    Grid.SetRow(textBlock, rowIndex);
                                    Grid.SetColumn(textBlock, 0);
                                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                                    textBlock.Text = string.Format("{0:D2}", row2 * 10);
                                    MainGrid.Children.Add(textBlock);
                                }
                                // Each cell formats the next entry of values with
                                // FormatZodiacPosition, then cn1t moves on. The order is column by
                                // column, top to bottom, band by band.
                                let = calc.FormatZodiacPosition(values[cn1t]);
                                cn1t++;
                                textBlock = new TextBlock();
                                textBlock.FontSize = CellFontSize;
                                textBlock.FontFamily = Fonts.TextFamily25;
                                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                Grid.SetRow(textBlock, rowIndex);
                                Grid.SetColumn(textBlock, stat);
                                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                                textBlock.VerticalAlignment = VerticalAlignment.Center;
                                textBlock.Text = let;
                                MainGrid.Children.Add(textBlock);
                            }
                            // Vertical line setting
                            if (stat == 1)
                            {
                                // rowIndex is now the band's last row, so rowIndex - line2 + 1 is
                                // 8 and each rule covers the whole band. Column 0 gets its
                                // right-edge rule only once, with the first column, while each
                                // column r gets its own.
                                border1 = new Border();
                                border1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                                border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                                border1.HorizontalAlignment = HorizontalAlignment.Right;
                                border1.VerticalAlignment = VerticalAlignment.Stretch;
                                Grid.SetRow(border1, line2);
                                Grid.SetColumn(border1, 0);
                                Grid.SetRowSpan(border1, rowIndex - line2 + 1);
                                MainGrid.Children.Add(border1);
                            }
                            border1 = new Border();
                            border1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            border1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            border1.HorizontalAlignment = HorizontalAlignment.Right;
                            border1.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(border1, line2);
                            Grid.SetColumn(border1, r);
                            Grid.SetRowSpan(border1, rowIndex - line2 + 1);
                            MainGrid.Children.Add(border1);


                            // For columns 1 to 7, rowIndex goes back to the band's first row for
                            // the next column. After column 8 it stays on the band's last row, and
                            // the increment below moves on to the next band: 12, then 20, ending
                            // at 28.
                            if (r < 8)
                                rowIndex = line2;

                        }
                        rowIndex++;
                        line2 = rowIndex;
                    }
                }

                // A 0.5 top rule on row 2 closes the top of the subheader.
                Border border2 = new Border();
                border2.BorderThickness = new Thickness(0, 0.5, 0, 0);
                border2.CornerRadius = new CornerRadius(cornerRadius);
                border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border2.HorizontalAlignment = HorizontalAlignment.Stretch;
                border2.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(border2, 2);
                Grid.SetColumn(border2, 0);
                Grid.SetColumnSpan(border2, koff);
                MainGrid.Children.Add(border2);

                border2 = new Border();
                border2.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                border2.CornerRadius = new CornerRadius(cornerRadius);
                border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border2.HorizontalAlignment = HorizontalAlignment.Stretch;
                border2.VerticalAlignment = VerticalAlignment.Bottom;
                // rowIndex + 1 is 29, past the last row (27). Grid clamps row indexes to the last
                // defined row, so this rule sits at the bottom of the final band.
                Grid.SetRow(border2, rowIndex + 1);
                Grid.SetColumn(border2, 0);
                Grid.SetColumnSpan(border2, koff);
                MainGrid.Children.Add(border2);

                // Without BordersEnabled, left and right edge rules run from row 2 downward. Grid
                // clamps the out-of-range column 14 and the row span to the last column and row.
                if (!BordersEnabled)
                {
                    border2 = new Border();
                    border2.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                    border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border2.HorizontalAlignment = HorizontalAlignment.Left;
                    border2.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border2, 2);
                    Grid.SetColumn(border2, 0);
                    Grid.SetRowSpan(border2, rowIndex + 1);
                    MainGrid.Children.Add(border2);

                    border2 = new Border();
                    border2.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                    border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border2.HorizontalAlignment = HorizontalAlignment.Right;
                    border2.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border2, 2);
                    Grid.SetColumn(border2, 14);
                    Grid.SetRowSpan(border2, rowIndex + 1);
                    MainGrid.Children.Add(border2);
                }
                // box1 always sits between the Viewbox and MainGrid. Without BordersEnabled it
                // keeps its default zero thickness and draws no outline.
                Border box1 = new Border();
                // With BordersEnabled set, a single rounded box around MainGrid replaces the separate
                // edge rules.
                if (BordersEnabled)
                {
                    box1.BorderThickness = new Thickness(1, 1, 1, 1);
                    box1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    box1.CornerRadius = new CornerRadius(cornerRadius);
                }
                // The helper calls below receive MainGrid by ref, together with koff (9) or koff +
                // 1 and rowIndex, which is 28 at this point.
                koff = 9;
                AddVerticalRules(ref MainGrid, 4, rowIndex + 1, koff);
                AddRowRules(ref MainGrid, new int[3] { 1, 2, 3 }, koff + 1, 3);

                AddRangeRowRules(ref MainGrid, 5, koff + 1, rowIndex);
                AddVerticalRulesAt(ref MainGrid, 3, new int[] { 17, 20, 23 }, 1);

                // The final nesting is MainGrid inside box1, inside the Viewbox, inside the outer
                // grid. The outer grid is the one element added to Page.
                box1.Child = MainGrid;
                box.Child = box1;
                border.Children.Add(box);
                Page.Children.Add(border);
                // The saved ayanamsa option is put back only after all values have been formatted
                // and placed.
                GlobalFunction.OptAyanamsaIndex = save;
        }
    }
}

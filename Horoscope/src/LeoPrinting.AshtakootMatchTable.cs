/*
 * Builds the Ashtakoot match table as a WPF Grid and adds it to Page, sized and positioned from
 * the given bounds. The method scales the bounds and font sizes, then asks a Matrimony instance
 * for the match results. It lays out a title row, a header row, eight result rows and a footer row
 * over seven columns. It draws the rules through shared helper methods, then nests the grid in a
 * Border, a Viewbox and an outer Grid. Text comes from LanguageResources through
 * GlobalState.ExpandTemplateSegments, and the name arrays are indexed by the values the
 * calculation returns.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DallaRa;
using System.Resources;
using System.Data;
using PdfSharp.Drawing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Printing;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Reads and writes shared fields of this control (ScaleX, ScaleY, the font-size fields,
        /// Latitudes, HeaderTexts) and appends one element to Page, unless the MixMode check fails.
        /// Width and height set the size of both the table grid and its outer grid, after they are
        /// multiplied by WidthScale and HeightScale.
        /// </summary>
        private void BuildMatchGrid(double left, double right, double top, double bottom, double width, double height)
        {
            // Local copies of left, right and bottom. Only left is passed through ScaleHorizontal
            // below; right and bottom go into the outer margin as given.
            double @do = left;
            double dp = right;
            double @if = bottom;
            // BaseOffset is reset and ComputeScale(width, height) runs before anything reads
            // ScaleX or ScaleY. The font sizes and column widths below all use those two values.
            BaseOffset = 0;
            ComputeScale(width, height);
            double @in = ScaleHorizontal(@do);
            double @is = ScaleVertical(top);

            // The scale factor is the smaller of ScaleX and ScaleY, so fonts never grow past either
            // limit.
            double on = ScaleX;
            // With ScaleX 1.2 and ScaleY 0.9, on becomes 0.9. When the two are equal, on keeps
            // ScaleX.
            if (ScaleX > ScaleY)
            {
                on = ScaleY;
            }
            // Each size is (base + Padding) * on, truncated by the int cast. For example, a base
            // of 10, Padding of 2 and on of 0.8 give 9.6, which becomes 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * on);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * on);
            LabelFontSize = (int)((LabelBaseSize + Padding) * on);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * on);
            CellFontSize = (int)((ValueBaseSize + Padding) * on);
            FooterFontSize = (int)((BaseSize + Padding) * on);
            AdjustedFontSize = (int)((BaseSize + Padding) * on);
            // AdjustedFontSize keeps the full size only when ChartType is 0 or 11. Any other
            // ChartType uses three base points less. For example, BaseSize 10, Padding 2 and on 1
            // give 12 for ChartType 0 or 11 and 9 otherwise.
            if (ChartType != 0)
            {
                if (ChartType != 11)
                {
                    AdjustedFontSize = (int)((BaseSize - 3 + Padding) * on);
                }
            }
            {
                System.Windows.Controls.Grid grid;
                ColumnDefinition columnInfo;
                TextBlock textBlock;

                int row;
                Grid tableCanvas;
                Viewbox viewBox;
                // These start as null and are filled by the out parameters of
                // CallAshtakootChartCalc. The result loop reads indices 0 to 7 of pv, cv, strr and
                // img.
                short[] pv = null;
                short[] cv = null;
                string[] strr = null;
                string[] img = null;
                string obd = null;
                DallaRa.Matrimony matrimony;
                bool errorParam = false;
                string[] tv;
                string[] ta;
                string cm = "";
                string pm = "";
                int inloop = 0;
                string mark;
                Border borderBox;


                // The header string has five parts: the tMatching text, a separator, segment 1 of
                // PrnMatchStr, another separator and segment 2 of PrnMatchStr. PrnMatchStr is
                // expanded once for each segment it supplies.
                string[] titleText = new string[5];
                titleText[0] = LanguageResources.GetString("tMatching");
                titleText[1] = GlobalState.SegmentSeparator;
                titleText[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[1];
                titleText[3] = GlobalState.SegmentSeparator;
                titleText[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[2];

                // Latitudes holds the expanded header segments. Indices 0 to 4 go to header
                // columns 0 to 4, index 6 to column 5, index 7 to column 6, and index 5 labels the
                // footer row. The expansion must give at least eight segments.
                Latitudes = GlobalState.ExpandTemplateSegments(string.Concat(titleText), ref LanguageResources);

                // HeaderTexts supplies the eight row labels, indices 0 to 7, which are written
                // into column 0 of rows 3 to 10.
                HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lAshtakootMatching"), ref LanguageResources);

                // table design.
                grid = new System.Windows.Controls.Grid();
                grid.Width = width * WidthScale;
                grid.Height = height * HeightScale;

                // Seven columns of 75, 75, 80, 50, 50, 50 and 80 units, 460 in all, each
                // multiplied by ScaleX. With ScaleX 0.5 the table is 230 units wide. Every
                // Grid.SetColumn below uses an index from 0 to 6.
                columnInfo = new ColumnDefinition();
                columnInfo.Width = new GridLength(75 * ScaleX);
                grid.ColumnDefinitions.Add(columnInfo);

                columnInfo = new ColumnDefinition();
                columnInfo.Width = new GridLength(75 * ScaleX);
                grid.ColumnDefinitions.Add(columnInfo);

                columnInfo = new ColumnDefinition();
                columnInfo.Width = new GridLength(80 * ScaleX);
                grid.ColumnDefinitions.Add(columnInfo);

                columnInfo = new ColumnDefinition();
                columnInfo.Width = new GridLength(50 * ScaleX);
                grid.ColumnDefinitions.Add(columnInfo);

                columnInfo = new ColumnDefinition();
                columnInfo.Width = new GridLength(50 * ScaleX);
                grid.ColumnDefinitions.Add(columnInfo);

                columnInfo = new ColumnDefinition();
                columnInfo.Width = new GridLength(50 * ScaleX);
                grid.ColumnDefinitions.Add(columnInfo);

                columnInfo = new ColumnDefinition();
                columnInfo.Width = new GridLength(80 * ScaleX);
                grid.ColumnDefinitions.Add(columnInfo);

                // Row starts at -1 so the first increment gives 0. Row then follows the index of
                // the last RowDefinition added.
                row = -1;
                RowDefinition rowInfo;
                rowInfo = new System.Windows.Controls.RowDefinition();
                grid.RowDefinitions.Add(rowInfo);
                row++;
                tableCanvas = new Grid();
                tableCanvas.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                tableCanvas.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                viewBox = new Viewbox();
                // The outer grid is placed by its margin, using the scaled left and top, with
                // right and bottom as given.
                tableCanvas.Margin = new System.Windows.Thickness(@in, @is, dp, @if);
                tableCanvas.Width = width * WidthScale;
                tableCanvas.Height = height * HeightScale;
                tableCanvas.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(viewBox, 0);
                Grid.SetColumn(viewBox, 0);
                viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                viewBox.Stretch = System.Windows.Media.Stretch.Fill;
                matrimony = new Matrimony();
                // In MixMode the table is built only if LeoStarEvaluationData returns true. A
                // false result or an exception leaves errorParam set.
                if (GlobalState.CalculationMode == "MixMode")
                {
                    errorParam = true;
                    try
                    {
                        if (matrimony.LeoStarEvaluationData())
                        {
                            errorParam = false;
                        }
                    }
                    catch (Exception)
                    {
                        errorParam = true;
                    }
                    if (errorParam)
                    {
                        // This early return happens before anything is added to Page, so a failed
                        // MixMode check draws no table at all.
                        return;
                    }
                }
                // All five results come from this one call. Pv and cv hold name indices, one per
                // factor, for the two sides. Strr, img and obd feed the mark, points and total
                // cells.
                matrimony.CallAshtakootChartCalc(out pv, out cv, out strr, out img, out obd);
                // Only tv[0] is used, as the mark for a factor whose strr entry is not empty. Ta
                // is read at indices 0 to 7, one note for each result row.
                tv = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroYesNoNm"), ref LanguageResources);

                ta = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchArea"), ref LanguageResources);
                cm = "";
                pm = "";
                // new table row 1.
                grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = TitleFontSize2;
                textBlock.FontFamily = Fonts.TextFamily06;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
                // The title sits in row 0 and spans two rows and all seven columns. Rows 0 and 1
                // therefore hold only the title, and the header goes in row 2.
                Grid.SetRow(textBlock, 0);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 7);
                Grid.SetRowSpan(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMatchStr"), ref LanguageResources)[3];
                grid.Children.Add(textBlock);
                // new table row 2.
                grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                viewBox = new Viewbox();
                // Columns 0 to 4 take Latitudes[0] to Latitudes[4]. Latitudes[5] is skipped here
                // and used for the footer label.
                for (inloop = 0; inloop < 5; inloop++)
                {
                    textBlock = new TextBlock();
                    textBlock.FontSize = HeaderFontSize;
                    textBlock.FontFamily = Fonts.TextFamily08;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, inloop);
                    // The first three columns are text, so they are left-aligned with the BorderPadLeft
                    // inset. The point columns are centred.
                    if (inloop < 3)
                    {
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    }
                    else
                    {
                        textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    }
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Text = Latitudes[inloop];
                    grid.Children.Add(textBlock);
                }
                textBlock = new TextBlock();
                textBlock.FontSize = HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 5);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Column 5's header uses Latitudes[6], not Latitudes[5].
                textBlock.Text = Latitudes[6];
                grid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 6);
                // The last column is right-aligned with the BorderPadRight inset, and the area cells use the
                // same setting so they line up.
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.Text = Latitudes[7];
                grid.Children.Add(textBlock);
                // new table row 3 to table count.
                for (inloop = 0; inloop <= 7; inloop++)
                {
                    grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    row++;
                    textBlock = new TextBlock();
                    textBlock.FontSize = LabelFontSize;
                    textBlock.FontFamily = Fonts.TextFamily03;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textBlock.Text = HeaderTexts[inloop];
                    grid.Children.Add(textBlock);
                }
                mark = "";
                // Row goes back to 2 so that the data loop, which increments row before it writes,
                // fills rows 3 to 10 beside the labels already placed there. Without this reset
                // the data would go to rows past the last RowDefinition.
                row = 2;
                int yy;
                for (inloop = 0; inloop <= 7; inloop++)
                {
                    yy = inloop;
                    // Each factor index picks its own name table. The same table turns pv into cm,
                    // shown in column 1, and cv into pm, shown in column 2.
                    switch (yy)
                    {
                        case 0:
                            cm = PlanetNames3[pv[inloop]];
                            pm = PlanetNames3[cv[inloop]];

                            break;
                        case 1:
                            cm = SignNames2[pv[inloop]];
                            pm = SignNames2[cv[inloop]];
                            break;
                        case 2:
                            // StarNames and PlanetNames are read one slot above the stored value,
                            // so a pv[2] of 0 shows StarNames[1]. The other tables use the value
                            // directly.
                            cm = StarNames[pv[inloop] + 1];
                            pm = StarNames[cv[inloop] + 1];
                            break;
                        case 3:
                            cm = YoniNames[pv[inloop]];
                            pm = YoniNames[cv[inloop]];
                            break;
                        case 4:
                            cm = PlanetNames[pv[inloop] + 1];
                            pm = PlanetNames[cv[inloop] + 1];
                            break;
                        case 5:
                            cm = GanNames[pv[inloop]];
                            pm = GanNames[cv[inloop]];
                            break;
                        case 6:
                            cm = RasiNames[pv[inloop]];
                            pm = RasiNames[cv[inloop]];
                            break;
                        case 7:
                            cm = NadiNames[pv[inloop]];
                            pm = NadiNames[cv[inloop]];
                            break;
                    }

                    // The increment comes first, so iteration 0 writes to row 3 and iteration 7 to
                    // row 10.
                    row++;

                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily05;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.Text = cm;
                    grid.Children.Add(textBlock);

                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily05;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 2);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.Text = pm;
                    grid.Children.Add(textBlock);

                    textBlock = new TextBlock();
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 3);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    // Column 3 is indexed only by the factor number, so its eight values are the
                    // same for every match. Only columns 1, 2, 4, 5 and 6 depend on the
                    // calculation results.
                    textBlock.Text = SignAbbreviations[inloop];
                    grid.Children.Add(textBlock);

                    textBlock = new TextBlock();
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 4);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.Text = img[inloop];
                    grid.Children.Add(textBlock);

                    // An empty strr entry shows two Separator characters. Any other text, whatever
                    // it says, shows tv[0].
                    if (strr[inloop] == "")
                    {
                        mark = string.Concat(Separator, Separator);
                    }
                    else
                    {
                        mark = tv[0];
                    }
                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily05;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 5);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.Text = mark;
                    grid.Children.Add(textBlock);

                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily05;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 6);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    // Column 6 uses the same right alignment and BorderPadRight margin as its
                    // header.
                    textBlock.Text = ta[inloop];
                    grid.Children.Add(textBlock);
                }
                // set rows with data and final row design.
                grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = FooterFontSize;
                textBlock.FontFamily = Fonts.TextFamily01;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                // The footer label uses Latitudes[5], the one segment the header row left out.
                textBlock.Text = Latitudes[5];
                grid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 3);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                // Column 3's footer is the fixed text "36", placed under the fixed per-factor
                // values above it.
                textBlock.Text = "36";
                grid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
                // Column 4's footer shows obd as CallAshtakootChartCalc returned it, beneath the
                // per-factor img values.
                textBlock.Text = obd;
                grid.Children.Add(textBlock);

                borderBox = new Border();
                // The outer border is drawn only when BordersEnabled is set. Otherwise the Border adds no
                // visible line.
                if (BordersEnabled)
                {
                    borderBox.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                    borderBox.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    borderBox.CornerRadius = new CornerRadius(BorderRadius);
                }
                // vertical line one.
                inloop = 6;
                AddVerticalRules(ref grid, 2, row, inloop);
                // With row at 11, arrayHL is {1, 2, 10}. Together with the range call that
                // follows, these row numbers are passed to the line-drawing helpers.
                int[] arrayHL = new int[] { 1, 2, row - 1 };
                AddRowRules(ref grid, arrayHL, inloop + 1, 3);
                AddRangeRowRules(ref grid, 3, inloop + 1, row - 1);
                // Passes the footer row (11), the column indices 0, 2, 3 and 4, and 1 to
                // AddVerticalRulesAt.
                AddVerticalRulesAt(ref grid, row, new int[] { 0, 2, 3, 4 }, 1);

                // The grid goes into the Border, which goes into the Viewbox created for row 2,
                // which goes into the outer grid. The first Viewbox set up above is not used in
                // this chain.
                borderBox.Child = grid;

                viewBox.Child = borderBox;
                tableCanvas.Children.Add(viewBox);
                // Adding the outer grid to Page is the last step. Nothing is added to Page if the
                // MixMode check returns early.
                Page.Children.Add(tableCanvas);
            }
        }
    }
}

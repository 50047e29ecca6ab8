/*
 * Builds the Jaimini karaka report as a WPF table on the print page. The page size and margins set
 * a scale and the font sizes, localized headings are read from resources, and a DallaRa.Jamini
 * instance supplies per-planet karaka, avastha and rashmi arrays. Each value becomes a TextBlock
 * in an eight-column Grid with two heading rows, nine planet rows and one total row. ChartType
 * decides which rashmi headings appear and how large the total is printed. The table, framed only
 * when BordersEnabled is set, goes into a filling Viewbox inside a positioned Grid, and that Grid
 * is appended to Page.
 */
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds and appends one report table. left and top pass through CoordX and CoordY into
        /// the outer grid's margin, while right and bottom are used unchanged. pWidth and pHeight
        /// feed ComputeScale and, multiplied by WidthScale and HeightScale, size both the outer
        /// grid and the table. The font-size fields set here belong to the control, so they keep
        /// these values after the call returns.
        /// </summary>
        private void RenderJaiminiReport(double left, double right, double top, double bottom, double pWidth, double pHeight)
        {
            double leftEdge = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            // ComputeScale runs before ScaleX and ScaleY are read, both for the font scale just
            // below and for the column widths further down.
            ComputeScale(pWidth, pHeight);
            double offsetX = CoordX(leftEdge);
            double offsetY = CoordY(top);
            double scale = ScaleX;
            // The smaller of ScaleX and ScaleY is used as the font scale, so text fits whichever axis
            // is tighter. Column widths below still use ScaleX alone.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each font size is (base + Padding) × scale, truncated by the int cast. For example,
            // a base of 10 with Padding 2 and a scale of 0.9 gives 10.8, which is printed at 10.
            // SmallFontSize2 and CellFontSize are assigned again after the planet rows.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // Twelve resource segments are joined with SegmentSeparator and expanded again, and
            // the code then reads HeaderTexts[0] through [11]. It relies on them coming back in
            // the order they were joined: 0–2 from JaiminiOptNm, 3–5 from tKarak segments 0, 2 and
            // 1, 6–8 from tAvasta segments 1–3, and 9–11 from tRashmi segments 1, 3 and 4.
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(new string[]
			{
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[0],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[1],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("JaiminiOptNm"), ref LanguageResources)[2],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[0],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[1],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[1],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[2],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAvasta"), ref LanguageResources)[3],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[1],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[3],
				GlobalState.SegmentSeparator,
				GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[4]
			}), ref LanguageResources);
            // There are eight columns: planet, karaka, the karaka column 2, three avastha columns,
            // rashmi value and rashmi percent. Column 5 is 85 units wide and the rest are 65, all
            // multiplied by ScaleX.
            Grid table = new Grid();
            // The table gets the same size as the outer grid. The fixed column widths below add up
            // to 540 × ScaleX (seven columns of 65 and one of 85) whatever table.Width is.
            table.Width = pWidth * WidthScale;
            table.Height = pHeight * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(65.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(85.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            // row starts at -1 and is incremented right after each RowDefinitions.Add, so it
            // always indexes the row just added. That gives 0 and 1 for the headings, 2 to 10 for
            // the planets and 11 for the total.
            int row = -1;
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            // Stretch.Fill lets the Viewbox scale its content non-uniformly to the space it is
            // given, so the fixed column widths act as proportions rather than final sizes.
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Fill;
            // Only the left and top edges go through CoordX and CoordY. The right and bottom
            // margins are the raw arguments.
            grid.Margin = new Thickness(offsetX, offsetY, rightMargin, bottomMargin);
            grid.Width = pWidth * WidthScale;
            grid.Height = pHeight * HeightScale;
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            sbyte[] avasthaIndex = null;
            sbyte[] deeptadiIndex = null;
            sbyte[] sayanadiIndex = null;
            // All three calculations finish before any row is built. The planet loop reads each
            // returned array at positions 1 to 9, so each needs at least ten entries.
            DallaRa.Jamini jamini = new DallaRa.Jamini();
            short[] karakIndex;
            jamini.CallKarakCalc(out karakIndex);
            jamini.CallAvasthaCalc(out avasthaIndex, out deeptadiIndex, out sayanadiIndex);
            float[] rashmiValues;
            float[] rashmiPercent;
            jamini.CallRashmiCalc(out rashmiValues, out rashmiPercent);
            // First heading row, row 0.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            TextBlock textBlock = new TextBlock();
            textBlock.FontSize = (double)HeaderFontSize;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            // HeaderTexts[3] is the first tKarak segment. It is placed over the planet-name
            // column.
            textBlock.Text = HeaderTexts[3];
            table.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = (double)HeaderFontSize;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 1);
            Grid.SetColumnSpan(textBlock, 2);
            // The heading is padded with six Separator strings and a space on each side, and spans
            // columns 1 and 2.
            textBlock.Text = string.Concat(new string[]
			{
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				" ",
				HeaderTexts[0],
				" ",
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				Separator
			});
            table.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = (double)HeaderFontSize;
            textBlock.FontFamily = Fonts.TextFamily08;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            Grid.SetColumnSpan(textBlock, 5);
            // This heading is padded with seven Separator strings and a space on each side, and
            // spans five columns starting at column 2.
            textBlock.Text = string.Concat(new string[]
			{
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				" ",
				HeaderTexts[1],
				" ",
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				Separator,
				Separator
			});
            table.Children.Add(textBlock);
            // For ChartType 0, 4, 5, 6, 11 and 12, row 0 gets HeaderTexts[9] over column 6 and
            // HeaderTexts[3] over column 7. For any other ChartType those two cells of row 0 stay
            // empty.
            if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 6);
                textBlock.Text = HeaderTexts[9];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 7);
                textBlock.Text = HeaderTexts[3];
                table.Children.Add(textBlock);
            }
            // Second heading row, row 1.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            // headerIndex - 3 maps HeaderTexts[4..8] onto columns 1..5. For example, index 4 (the
            // third tKarak segment) lands in column 1 and index 8 (the last tAvasta segment) lands
            // in column 5.
            for (byte headerIndex = 4; headerIndex < 9; headerIndex += 1)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, headerIndex - 3);
                textBlock.Text = HeaderTexts[headerIndex];
                table.Children.Add(textBlock);
            }
            // The same ChartType set as for row 0 chooses the row 1 labels over columns 6 and 7.
            if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 6);
                // HeaderTexts[2] and HeaderTexts[10] are the third JaiminiOptNm segment and
                // tRashmi segment 3.
                textBlock.Text = HeaderTexts[2];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 7);
                textBlock.Text = HeaderTexts[10];
                table.Children.Add(textBlock);
            }
            else
            {
                // Other chart types read tRashmi segments 1 and 2 straight from resources. Segment
                // 2 appears only in this branch and is not part of HeaderTexts.
                textBlock = new TextBlock();
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 6);
                textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[1];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 7);
                textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[2];
                table.Children.Add(textBlock);
            }
            // The total adds the unrounded float values, so it can differ from the sum of the
            // two-decimal figures shown. For example, 1.004 + 1.004 prints as 1.00 and 1.00 but
            // totals 2.008, which is shown as 2.01.
            float rashmiTotal = 0f;
            byte planet = 1;
            // planet is a byte from 1 to 9. Most lookups use it directly as an index, and two name
            // arrays use planet - 1.
            while (planet <= 9)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = (double)LabelFontSize;
                textBlock.FontFamily = Fonts.TextFamily03;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                // PlanetNames2 is indexed from 1 here, while PlanetNames4 below is indexed from 0.
                textBlock.Text = PlanetNames2[(int)planet];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                // karakIndex holds 1-based positions, so a value of 1 selects KarakNames[0].
                textBlock.Text = KarakNames[karakIndex[(int)planet] - 1];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 2);
                textBlock.Text = PlanetNames4[planet - 1];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 3);
                // The sbyte avastha results are used directly as indexes into AvasthaNames,
                // DeeptadiNames and SayanadiNames.
                textBlock.Text = AvasthaNames[(int)avasthaIndex[(int)planet]];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 4);
                textBlock.Text = DeeptadiNames[(int)deeptadiIndex[(int)planet]];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 5);
                textBlock.Text = SayanadiNames[(int)sayanadiIndex[(int)planet]];
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 6);
                // {0:F2} formats with the current culture, so the decimal mark follows the
                // machine's settings.
                textBlock.Text = string.Format("{0:F2}", rashmiValues[(int)planet]);
                table.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = (double)CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 7);
                // {0:F0} rounds to a whole number before the percent sign is added. For example,
                // 37.6 prints as "38 %".
                textBlock.Text = string.Format("{0:F0}", rashmiPercent[(int)planet]) + " %";
                table.Children.Add(textBlock);
                rashmiTotal += rashmiValues[(int)planet];
                planet += 1;
            }
            // The total row uses BaseSize for both sizes, and CellFontSize no longer uses
            // ValueBaseSize.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((BaseSize + Padding) * scale);
            // For every ChartType except 0 and 11, the total is printed 3 base units smaller. With
            // BaseSize + Padding of 12 and a scale of 1.5, that is 13 (13.5 truncated) instead of
            // 18.
            if (ChartType != 0 && ChartType != 11)
            {
                CellFontSize = (int)((BaseSize - 3 + Padding) * scale);
            }
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            // The total row's label is HeaderTexts[11], the last tRashmi segment. It uses
            // TextFamily01 and ThemeColor25 to set it apart from the planet rows.
            textBlock = new TextBlock();
            textBlock.FontSize = (double)SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFamily01;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = HeaderTexts[11];
            table.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = (double)CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 6);
            // The total goes only under the rashmi value column, so column 7 of this row stays
            // empty.
            textBlock.Text = string.Format("{0:F2}", rashmiTotal);
            table.Children.Add(textBlock);
            // The frame and rule lines are drawn only when BordersEnabled is set. Otherwise the table goes
            // into the Viewbox with no border.
            if (BordersEnabled)
            {
                // The border wraps the whole table with a one-unit line and rounded corners of
                // BorderRadius.
                Border border = new Border();
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // lastColumn is the index of the final column, so lastColumn + 1 is the column
                // count of 8. row is 11 here after two heading rows, nine planet rows and the
                // total row.
                int lastColumn = 7;
                // The flag array has seven entries, one fewer than the eight columns.
                AddStaggeredVerticalRules(ref table, new int[]
				{
					0,
					1,
					0,
					1,
					1,
					0,
					0
				}, row, lastColumn);
                // With row at 11, the rows passed are 1 and 10, the second heading row and the
                // last planet row.
                AddRowRules(ref table, new int[]
				{
					1,
					row - 1
				}, lastColumn + 1, 2);
                // Row 0 with the values 1 and 5, matching the first heading row and the five
                // columns its headings cover from column 1.
                AddRowRuleLines(ref table, new int[]
				{
					0
				}, 1, 5, 1);
                // The range runs from row 2, the first planet row, to row - 1 = 10, the last
                // planet row, across all 8 columns.
                AddRangeRowRules(ref table, 2, lastColumn + 1, row - 1);
                // Column positions 0, 5 and 6 are given with the total row index 11.
                AddVerticalRulesAt(ref table, row, new int[]
				{
					0,
					5,
					6
				}, 1);
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                // Without borders, the bare table fills the Viewbox in the same way.
                viewbox.Child = table;
            }
            // Each call appends a new grid to Page.Children and removes nothing, so rendering
            // twice leaves two tables on the page.
            grid.Children.Add(viewbox);
            Page.Children.Add(grid);
        }
    }
}

/*
 * Builds two printed tables as WPF elements and appends each one to Page: one with two
 * sign-and-degree pairs per house, one with a single sign and degree per house. Both methods
 * follow the same path: scale the margins and font sizes, build a Grid with fixed columns scaled
 * by ScaleX, load the heading texts from LanguageResources, get per-house arrays from
 * DallaRa.House_KP, fill twelve rows, optionally wrap the grid in a Border with rule lines, and
 * place it in a stretched Viewbox inside a sized frame. They share instance state: the five font
 * size fields and HeaderTexts are overwritten on every call, and BaseOffset is reset to 0. The
 * arrays are read at indexes 1 to 12 only, so each must hold at least 13 elements, and element 0
 * is never shown.
 */
namespace Horoscope
{
    using CityDB;
    using System.CodeDom.Compiler;
    using System.Data.SQLite;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>Adds the bhava chalit degree table to the page.</summary>
        /// <param name="left">The left margin<see cref="double"/>.</param>
        /// <param name="right">The right margin<see cref="double"/>.</param>
        /// <param name="top">The top margin<see cref="double"/>.</param>
        /// <param name="bottom">The bottom margin<see cref="double"/>.</param>
        /// <param name="width">The width<see cref="double"/>.</param>
        /// <param name="height">The height<see cref="double"/>.</param>
        private void AddChalitTable(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // Reset on each call, so whatever value an earlier table left in BaseOffset is not
            // reused here.
            BaseOffset = 0;
            // This call comes before ScaleHorizontal, ScaleVertical and every read of ScaleX or
            // ScaleY below, so moving it later would size the table with whatever scale was left
            // from before.
            ComputeScale(width, height);
            // Only the left and top margins go through scaling; the right and bottom margins reach
            // the frame margin unchanged.
            double pageLeft = ScaleHorizontal(marginLeft);
            double pageTop = ScaleVertical(top);
            // Fonts use the smaller of ScaleX and ScaleY. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9,
            // and a base plus padding of 12 becomes (int)10.8 = 10 because the cast truncates.
            // Column widths below still use ScaleX alone.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // These five sizes are instance fields that both table methods overwrite, so each
            // table recomputes them instead of relying on values from an earlier call.
            SmallFontSize2 = (int)(((BaseSize + Padding) * scale));
            HeaderFontSize = (int)(((HeaderFontBase + Padding) * scale));
            LabelFontSize = (int)(((LabelBaseSize + Padding) * scale));
            TitleFontSize2 = (int)(((TitleBaseSize + Padding) * scale));
            CellFontSize = (int)(((ValueBaseSize + Padding) * scale));
            DegreeFormatter formatter = new DegreeFormatter();
            Grid table = new Grid();
            // Element 3 of the split PrnAstroHeader text is joined with the tBhavaChalitDegree
            // text and split again; the heading loop reads HeaderTexts[1] to [3], so the result
            // must have at least four parts, and part 0 is not shown in this table.
            this.HeaderTexts = ChartData.SplitResourceText(string.Concat(ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[3], ChartData.Separator, LanguageResources.GetString("tBhavaChalitDegree")), ref LanguageResources);

            // The table and the frame below get the same size, width * WidthScale by height *
            // HeightScale, so the viewbox stretches the table into a box that matches it.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // Five columns: house number 40, left sign 40, left degree 70, right sign 40, right
            // degree 70, all times ScaleX; with ScaleX 1.5 the table is 260 * 1.5 = 390 units
            // wide.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(40.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;
            // row starts at -1 and is raised each time a row definition is added, so it always
            // holds the index of the newest row; the heading row gets index 0.
            int row = -1;

            table.RowDefinitions.Add(new RowDefinition());
            row = row + 1;

            // The frame is a one-cell grid sized and positioned by its margin; the viewbox in that
            // cell uses Stretch.Fill, which scales the table to fill it even when its width and
            // height ratios differ.
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            frame.Margin = new Thickness(pageLeft, pageTop, marginRight, marginBottom);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            frame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            DallaRa.House_KP houseCalc = new DallaRa.House_KP();
            double[] secondDegrees = null, firstDegrees = null;
            byte[] firstSigns = null, secondSigns = null;
            // Out-argument order decides which columns get which data: the third and second
            // outputs form the left pair (columns 1 and 2), and the fourth and first outputs form
            // the right pair (columns 3 and 4).
            houseCalc.CallChalitDegreesCalc(out secondDegrees, out firstDegrees, out firstSigns, out secondSigns);


            // Three headings cover five columns: col 0 sits over the house number, col 1 starts at
            // column 1 spanning 2, and col 2 is moved to column 3 spanning 2, so each heading sits
            // over one sign-and-degree pair.
            for (int col = 0; col < 3; col++)
            {
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.zby;
                cell.FontWeight = this.GetFontWeight(Fonts.zca);
                cell.FontStyle = this.GetFontStyle(Fonts.zca);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, col);
                if (col == 1)
                {
                    Grid.SetColumnSpan(cell, 2);
                }
                if (col == 2)
                {
                    Grid.SetColumn(cell, 3);
                    Grid.SetColumnSpan(cell, 2);
                }
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                cell.Text = this.HeaderTexts[col + 1];
                table.Children.Add(cell);
            }
            string degreeText;
            // The heading is row 0, so house n lands in row n; house 12 ends in row 12 and row
            // finishes at 12.
            int house = 1;
            while (house <= 12)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row = row + 1;
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.zdx;
                cell.FontWeight = this.GetFontWeight(Fonts.zbl);
                cell.FontStyle = this.GetFontStyle(Fonts.zbl);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                cell.Text = house.ToString();
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.zbp;
                cell.FontWeight = this.GetFontWeight(Fonts.zbr);
                cell.FontStyle = this.GetFontStyle(Fonts.zbr);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                // The sign byte is used directly as an index into SignNames, so every value in
                // firstSigns and secondSigns from 1 to 12 must be a valid index there.
                cell.Text = this.SignNames[firstSigns[house]];
                table.Children.Add(cell);
                // FormatHourMinuteSecondRound writes the formatted degree into degreeText. The variable is reused for the
                // second pair, so each call must come right before the cell that shows its result.
                formatter.FormatHourMinuteSecondRound(firstDegrees[house], out degreeText);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.zdx;
                cell.FontWeight = this.GetFontWeight(Fonts.zbr);
                cell.FontStyle = this.GetFontStyle(Fonts.zbr);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                cell.Text = degreeText;
                table.Children.Add(cell);

                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.zbp;
                cell.FontWeight = this.GetFontWeight(Fonts.zbr);
                cell.FontStyle = this.GetFontStyle(Fonts.zbr);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                cell.Text = this.SignNames[secondSigns[house]];
                table.Children.Add(cell);
                formatter.FormatHourMinuteSecondRound(secondDegrees[house], out degreeText);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.zdx;
                cell.FontWeight = this.GetFontWeight(Fonts.zbr);
                cell.FontStyle = this.GetFontStyle(Fonts.zbr);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                cell.Text = degreeText;
                table.Children.Add(cell);
                house++;
            }
            // When borders are on, rule lines are added to the table through ref calls and the
            // table then goes inside a rounded Border; without borders the bare table goes
            // straight into the viewbox.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // AddRowRules and AddRangeRowRules both get headerRows + 1, which is 6 here,
                // against 3 in the KP cusp table, where headerRows is 2.
                int headerRows = 5;
                int[] verticalPattern = new int[] { 0, 1, 0, 1 };
                // row + 1 is the total row count, 13 here: one heading row plus twelve house rows.
                AddStaggeredVerticalRules(ref table, verticalPattern, row + 1, 4);
                int[] rowPattern = new int[] { 0 };
                AddRowRules(ref table, rowPattern, headerRows + 1, 1);
                AddRangeRowRules(ref table, 1, headerRows + 1, row);
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                viewbox.Child = table;
            }
            // Each call appends a new frame to Page, so calling a method twice places two copies
            // of its table on the page.
            frame.Children.Add(viewbox);
            Page.Children.Add(frame);
        }

        /// <summary>Adds the KP cusp sign and degree table to the page.</summary>
        /// <param name="left">The left margin<see cref="double"/>.</param>
        /// <param name="right">The right margin<see cref="double"/>.</param>
        /// <param name="top">The top margin<see cref="double"/>.</param>
        /// <param name="bottom">The bottom margin<see cref="double"/>.</param>
        /// <param name="width">The width<see cref="double"/>.</param>
        /// <param name="height">The height<see cref="double"/>.</param>
        private void AddPlanetTable2(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // As in the bhava chalit table, BaseOffset is reset and ComputeScale runs before any
            // scaled value is read.
            BaseOffset = 0;
            ComputeScale(width, height);
            double pageLeft = ScaleHorizontal(marginLeft);
            double pageTop = ScaleVertical(top);
            // Same scale rule as the bhava chalit table: the smaller of ScaleX and ScaleY drives font
            // sizes, while the column widths (50, 75, 75) use ScaleX.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            SmallFontSize2 = (int)(((BaseSize + Padding) * scale));
            HeaderFontSize = (int)(((HeaderFontBase + Padding) * scale));
            LabelFontSize = (int)(((LabelBaseSize + Padding) * scale));
            TitleFontSize2 = (int)(((TitleBaseSize + Padding) * scale));
            CellFontSize = (int)(((ValueBaseSize + Padding) * scale));
            DegreeFormatter formatter = new DegreeFormatter();
            Grid table = new Grid();
            // Like the other table, this grid and its frame share the size width * WidthScale by
            // height * HeightScale.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // Four resource pieces are joined with ChartData.Separator and split again: element 4
            // of PrnAstroHeader, tKPSignDetail, element 0 of tAstakvargaShodya and element 4 of
            // tPlanetDegree. The title reads HeaderTexts[0] and the headings read [1] to [3], so
            // the split must give at least four parts.
            this.HeaderTexts = ChartData.SplitResourceText(string.Concat(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[4], ChartData.Separator, LanguageResources.GetString("tKPSignDetail"), ChartData.Separator, ChartData.SplitResourceText(LanguageResources.GetString("tAstakvargaShodya"), ref LanguageResources)[0], ChartData.Separator, ChartData.SplitResourceText(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4] }), ref LanguageResources);
            // Three columns: house number 50, sign 75, degree 75, each times ScaleX; with ScaleX
            // 1.2 that is 200 * 1.2 = 240 units.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(50.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(75.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(75.0 * ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;

            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            // After this increment row is 0, and the increment that follows raises it to 1, so the
            // first two row definitions are in place before the title is added.
            row = row + 1;
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            frame.Margin = new Thickness(pageLeft, pageTop, marginRight, marginBottom);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            frame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            DallaRa.House_KP houseCalc = new DallaRa.House_KP();
            byte[] signs;
            double[] degrees;
            byte[] cuspData1, cuspData2, cuspData3, cuspData4;

            // Only signs and degrees are read below, each at indexes 1 to 12.
            houseCalc.CallCuspCalc(out signs, out degrees, out cuspData1, out cuspData2, out cuspData3, out cuspData4);

            table.RowDefinitions.Add(new RowDefinition());
            row = row + 1;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.zbs;
            cell.FontWeight = this.GetFontWeight(Fonts.zbu);
            cell.FontStyle = this.GetFontStyle(Fonts.zbu);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The title is fixed at row 0 with a row span of 2, so it fills rows 0 and 1; the
            // headings then go into row 2.
            Grid.SetRow(cell, 0);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 5);
            Grid.SetRowSpan(cell, 2);
            cell.Text = this.HeaderTexts[0];
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            // row is now 2, the heading row.
            row = row + 1;
            for (int col = 0; col < 3; col++)
            {
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.zby;
                cell.FontWeight = this.GetFontWeight(Fonts.zca);
                cell.FontStyle = this.GetFontStyle(Fonts.zca);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, col);
                // Only the number column is centred. The other headings are right-aligned with
                // right margin BorderPadRight, the same as the sign and degree cells below, so each heading
                // lines up over its values.
                if (col == 0)
                {
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                }
                else
                {
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    cell.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
                }
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                cell.Text = this.HeaderTexts[col + 1];
                table.Children.Add(cell);
            }
            int house;

            // With three rows above, house n lands in row n + 2: house 1 in row 3 and house 12 in
            // row 14, where row ends.
            for (house = 1; house <= 12; house++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row = row + 1;
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.zdx;
                cell.FontWeight = this.GetFontWeight(Fonts.zbr);
                cell.FontStyle = this.GetFontStyle(Fonts.zbr);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Text = house.ToString();
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.zbp;
                cell.FontWeight = this.GetFontWeight(Fonts.zbr);
                cell.FontStyle = this.GetFontStyle(Fonts.zbr);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
                // The sign name comes from RasiNames here, not from SignNames as in the bhava chalit
                // table. The byte in signs must be a valid index into it.
                cell.Text = this.RasiNames[signs[house]];
                table.Children.Add(cell);
                // degreeText is declared inline, so each house gets its own variable, unlike the
                // shared variable in the bhava chalit table.
                formatter.FormatHourMinuteSecondRound(degrees[house], out string degreeText);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.zdx;
                cell.FontWeight = this.GetFontWeight(Fonts.zbr);
                cell.FontStyle = this.GetFontStyle(Fonts.zbr);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Margin = new Thickness(0.0, 0.0, BorderPadRight, 0.0);
                cell.Text = degreeText;
                table.Children.Add(cell);
            }
            // Here row + 1 is 15, made up of two title rows, one heading row and twelve house
            // rows.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.CornerRadius = new CornerRadius(BorderRadius);
                int headerRows = 2;
                // The vertical rules get 2, the total row count and headerRows, while the two
                // row-rule calls get headerRows + 1, which is 3, the index of the first house row.
                AddVerticalRules(ref table, 2, row + 1, headerRows);
                int[] columnPattern = new int[] { 1, 2 };
                AddRowRules(ref table, columnPattern, headerRows + 1, 2);
                // The last argument is row, 14 here, the index of the final house row.
                AddRangeRowRules(ref table, 3, headerRows + 1, row);
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                viewbox.Child = table;
            }
            // As in the other table, a new frame is appended to Page on each call.
            frame.Children.Add(viewbox);
            Page.Children.Add(frame);
        }
    }
}

/*
 * Builds two printed tables as WPF elements and adds each one to the shared Page: a per-chart grid
 * filled from PPOS, and a combined grid filled from SarvAshtak. A third method only adds a
 * stretched title. Both grid builders follow the same steps. They reset BaseOffset, compute the
 * scale, and derive shared font-size fields from the smaller of ScaleX and ScaleY. They ask
 * Astronomy.CallAshtakVargaCalc for the sign and planet orderings, lay out a 14-column grid row by
 * row, and wrap it in a Border, a Fill-stretched Viewbox and a margin-positioned container Grid.
 * Each call overwrites the shared font-size fields and Latitudes.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;
using System.Text;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Draws one 14-column table for chart chartIndex. Row labels come from planetOrder; the
        /// twelve sign columns start at signOrder[chartIndex] when OptAstRasiOrd is 0, otherwise at
        /// 1, and wrap after 12. The last column shows column 13 of PPOS. chartIndex must be a
        /// valid index into signOrder, PPOS and the PrnPrashtaChartStr segments. The finished table
        /// has rows 0–11: a two-row title, a header row, eight planet rows and one total row.
        /// </summary>
        private void BuildPrashtaChart(int chartIndex, double left, double right, double top, double bottom, double width, double height)
        {
            double leftPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is shared instance state, so it is set back to zero before ComputeScale
            // runs for this block.
            BaseOffset = 0;
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(leftPos);
            double scaledTop = ScaleVertical(top);
            // The smaller of the two axis scales sizes every font, so text cannot outgrow the more
            // tightly scaled direction.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // Each size is truncated to int. For example, a base of 10, padding of 2 and a font
            // scale of 0.8 give 9.6, which becomes 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            // The table is sized to the block area times WidthScale and HeightScale; the Viewbox
            // below stretches it to the container.
            var table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // Column 0 holds the row labels at 35 units. Columns 1–13 are 25 units each, so a
            // ScaleX of 1 gives 35 + 13 × 25 = 360 units in total.
            var column = new ColumnDefinition();
            column.Width = new GridLength(35 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(25 * ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;
            // row starts at -1 so that each Add followed by row += 1 leaves row equal to the index
            // of the row just added; here it becomes 0.
            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // The outer Grid holds only the Viewbox in its single cell and carries the placement
            // margin.
            var container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Left and top go through ScaleHorizontal and ScaleVertical, while right and bottom
            // are passed as given.
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches the table to the container on both axes independently, so the aspect
            // ratio is not kept.
            viewbox.Stretch = Stretch.Fill;
            byte[] signOrder, planetOrder;
            var astronomy = new Astronomy();
            // signOrder gives, per chart index, the sign number of the first data column.
            // planetOrder maps a display position to a planet index; positions 0–7 are read below.
            astronomy.CallAshtakVargaCalc(out signOrder, out planetOrder);
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.TextFamily06;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Row 1 was just added, so row - 1 is row 0. The title spans rows 0 and 1 and all 14
            // columns.
            Grid.SetRow(cell, row - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 14);
            // The template is expanded twice: segment chartIndex names the chart and segment 8 is
            // appended after a space.
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPrashtaChartStr"), ref LanguageResources)[chartIndex] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPrashtaChartStr"), ref LanguageResources)[8];
            table.Children.Add(cell);
            // This adds row 2, the header row that the column loop later fills.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // Latitudes holds label segments that are indexed below: [3] labels the totals here,
            // and [0] and [1] label the combined grid's summary rows.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);
            byte planetIndex;
            // Rows 3–10 get the eight planet labels in planetOrder sequence, so the label at
            // position i matches data row 3 + i below.
            for (planetIndex = 0; planetIndex <= 7; planetIndex++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                cell = new TextBlock();
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.FontSize = LabelFontSize;
                cell.FontFamily = Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = PlanetNames2[planetOrder[planetIndex]];
                table.Children.Add(cell);
            }
            // Row 11 labels the ninth data row. Its values come from PPOS index 8, which is read
            // directly rather than through planetOrder.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.TextFamily03;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = Latitudes[3];
            table.Children.Add(cell);
            // When OptAstRasiOrd is 0, the columns start at this chart's own sign from signOrder;
            // any other value starts them at 1.
            byte signNumber = 1;
            if (GlobalFunction.ActiveSet.OptAstRasiOrd == 0)
            {
                signNumber = signOrder[chartIndex];
            }
            byte col, planetRow, totalRow;
            // Each pass fills one column from top to bottom. Columns 1–12 are sign columns and
            // column 13 is the total column.
            for (col = 1; col <= 13; col++)
            {
                // row is reset to 2 so that each column writes its header in row 2 and its values
                // in rows 3–11.
                row = 2;
                cell = new TextBlock();
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.TextFamily08;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, col);
                cell.HorizontalAlignment = HorizontalAlignment.Right;
                cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                // Sign columns are headed by the rotated sign name; HouseNames is zero-based, so
                // sign 1 reads entry 0.
                if (col < 13)
                {
                    cell.Text = HouseNames[signNumber - 1];
                }
                else
                {
                    cell.Text = Latitudes[3];
                }
                table.Children.Add(cell);
                if (col < 13)
                {
                    // planetRow runs 0–8 and fills rows 3–11. Positions 0–7 go through planetOrder
                    // and position 8 is the total.
                    for (planetRow = 0; planetRow <= 8; planetRow++)
                    {
                        row += 1;
                        cell = new TextBlock();
                        cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.TextFamily25;
                        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, col);
                        cell.HorizontalAlignment = HorizontalAlignment.Right;
                        cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        cell.VerticalAlignment = VerticalAlignment.Center;
                        if (planetRow < 8)
                        {
                            // The value is looked up by planet and by the rotated signNumber, not
                            // by column. So a column shows the same sign's figures whatever its
                            // screen position.
                            cell.Text = GlobalFunction.ActiveSet.PPOS[chartIndex][planetOrder[planetRow]][signNumber].ToString();
                        }
                        else
                        {
                            cell.Text = GlobalFunction.ActiveSet.PPOS[chartIndex][planetRow][signNumber].ToString();
                        }
                        table.Children.Add(cell);
                    }
                }
                else
                {
                    // The total column fills the same nine rows as the sign columns.
                    for (totalRow = 0; totalRow <= 8; totalRow++)
                    {
                        row += 1;
                        cell = new TextBlock();
                        cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.TextFamily25;
                        cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                        cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, col);
                        cell.HorizontalAlignment = HorizontalAlignment.Right;
                        cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                        cell.VerticalAlignment = VerticalAlignment.Center;
                        if (totalRow < 8)
                        {
                            // col is 13 here, so the total column reads slot 13 of each PPOS row.
                            // Each inner array therefore needs at least 14 entries.
                            cell.Text = GlobalFunction.ActiveSet.PPOS[chartIndex][planetOrder[totalRow]][col].ToString();
                        }
                        else
                        {
                            cell.Text = GlobalFunction.ActiveSet.PPOS[chartIndex][totalRow][col].ToString();
                        }
                        table.Children.Add(cell);
                    }
                }
                // signNumber advances and wraps 12 → 1. Starting from 5, columns 1–12 show signs
                // 5…12, then 1…4.
                signNumber += 1;
                if (signNumber > 12)
                {
                    signNumber = 1;
                }
            }
            // The Border is always created and always wraps the table; only its outline depends on
            // BordersEnabled.
            var frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // After the loop, row is 11, the last data row. The rules are drawn with rows 2 to 12
            // and columns up to 13, and they are added whether or not borders are enabled.
            int lastColumn = 13;
            AddVerticalRules(ref table, 2, row + 1, lastColumn);
            // The rows listed here are 1, 2 and row - 1, which is 10. The count passed with them,
            // 3, matches the array length.
            int[] ruleRows = new int[3] { 1, 2, row - 1 };
            AddRowRules(ref table, ruleRows, lastColumn + 1, 3);
            AddRangeRowRules(ref table, 3, lastColumn + 1, row);
            // The nesting is table inside Border, inside Viewbox, inside container; the container
            // then goes on the shared Page.
            frame.Child = table;
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }
        /// <summary>
        /// Adds only a title for the table block, using segment 1 of PrnAshtakTableStr, scaled to
        /// the given block by AddStretchedTitle.
        /// </summary>
        private void RenderAshtakTable(double left, double right, double top, double bottom, double width, double height)
        {
            string titles = LanguageResources.GetString("PrnAshtakTableStr");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(titles, ref LanguageResources)[1], left, right, top, bottom, width, height);
        }
        /// <summary>
        /// Draws the combined table from SarvAshtak. The label column is 55 units and thirteen
        /// columns are 45 units each. Signs 1–12 always appear in fixed order, and column 13 is the
        /// total. Either seven or eight planet rows follow the header, chosen from the options, and
        /// two summary rows come after them. With eight planets the rows run 0–12; with seven they
        /// run 0–11.
        /// </summary>
        private void BuildAshtakGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftPos = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(leftPos);
            double scaledTop = ScaleVertical(top);
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // These are the same min-scale font sizes as in the per-chart table, and they
            // overwrite the shared fields again.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            var table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            var column = new ColumnDefinition();
            // Column 0 is 55 units and the next thirteen are 45 units each, wider than the
            // per-chart table's 35 and 25.
            column.Width = new GridLength(55 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;
            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            var container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            byte[] signOrder, planetOrder;
            var astronomy = new Astronomy();
            astronomy.CallAshtakVargaCalc(out signOrder, out planetOrder);
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.TextFamily06;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle06);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, row - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 14);
            // The title uses segment 2 of the same template whose segment 1 RenderAshtakTable
            // prints.
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[2];
            table.Children.Add(cell);
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvarga"), ref LanguageResources);
            // The default is planetOrder positions 0–7. With OptAshtakVarga on, OptAstPlanetOrd 1
            // drops position 0 (1–7) and any other value drops position 7 (0–6). The first branch
            // repeats the defaults.
            byte firstPlanet = 0;
            byte lastPlanet = 7;
            if (!GlobalFunction.ActiveSet.OptAshtakVarga)
            {
                firstPlanet = 0;
                lastPlanet = 7;
            }
            else if (GlobalFunction.ActiveSet.OptAstPlanetOrd == 1)
            {
                firstPlanet = 1;
                lastPlanet = 7;
            }
            else
            {
                firstPlanet = 0;
                lastPlanet = 6;
            }
            // Labels fill rows 3 onward, one per selected position. Eight positions give rows
            // 3–10; seven give rows 3–9.
            for (byte planet = firstPlanet; planet <= lastPlanet; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                cell = new TextBlock();
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.FontSize = LabelFontSize;
                cell.FontFamily = Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.Text = PlanetNames2[planetOrder[planet]];
                table.Children.Add(cell);
            }
            // The first summary row goes directly below the last planet label. It is labelled
            // Latitudes[0] and shows SarvAshtak index 8.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.TextFamily03;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            cell.Text = Latitudes[0];
            table.Children.Add(cell);
            // The second summary row is labelled Latitudes[1] and shows SarvAshtak index 9.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            cell = new TextBlock();
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            cell.FontSize = LabelFontSize;
            cell.FontFamily = Fonts.TextFamily03;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            cell.Text = Latitudes[1];
            table.Children.Add(cell);
            // Unlike the per-chart table, the columns are not rotated: column c is always sign c.
            for (byte col = 1; col <= 13; col++)
            {
                row = 2;
                cell = new TextBlock();
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.TextFamily08;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, col);
                cell.HorizontalAlignment = HorizontalAlignment.Right;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                if (col < 13)
                {
                    // HouseNames is zero-based, so column 1 shows entry 0.
                    cell.Text = HouseNames[col - 1];
                }
                else
                {
                    cell.Text = Latitudes[3];
                }
                table.Children.Add(cell);
                // This loop uses the same firstPlanet..lastPlanet range as the labels, so values
                // stay aligned with their label rows.
                for (byte planetRow = firstPlanet; planetRow <= lastPlanet; planetRow++)
                {
                    row += 1;
                    cell = new TextBlock();
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFamily25;
                    cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, col);
                    cell.HorizontalAlignment = HorizontalAlignment.Right;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    // The data is indexed by planet through planetOrder, and by col directly. In
                    // column 13 this reads slot 13, so each inner array needs at least 14 entries.
                    cell.Text = GlobalFunction.ActiveSet.SarvAshtak[planetOrder[planetRow]][col].ToString();
                    table.Children.Add(cell);
                }
                // Indices 8 and 9 are read directly, not through planetOrder, and fill the two
                // summary rows in the same order as their labels.
                for (byte totalRow = 8; totalRow <= 9; totalRow++)
                {
                    row += 1;
                    cell = new TextBlock();
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFamily25;
                    cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, col);
                    cell.HorizontalAlignment = HorizontalAlignment.Right;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    cell.Text = GlobalFunction.ActiveSet.SarvAshtak[totalRow][col].ToString();
                    table.Children.Add(cell);
                }
            }
            // Here the outline and all the rules are added only when BordersEnabled is set;
            // otherwise the table is shown bare.
            if (BordersEnabled)
            {
                var frame = new Border();
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
                int lastColumn = 13;
                // row is now the last summary row: 12 with eight planets, 11 with seven.
                AddVerticalRules(ref table, 2, row + 1, lastColumn);
                // With eight planets the rows listed are 1, 2, 10 and 11, which surround the
                // header and the two summary rows. The count passed with them, 4, matches the
                // array length.
                int[] ruleRows = new int[4] { 1, 2, row - 2, row - 1 };
                AddRowRules(ref table, ruleRows, lastColumn + 1, 4);
                // The range ends at row - 2, the first summary row.
                AddRangeRowRules(ref table, 3, lastColumn + 1, row - 2);
                frame.Child = table;
                viewbox.Child = frame;
            }
            else
            {
                // Without borders, the table goes straight into the Viewbox and no rules are
                // added.
                viewbox.Child = table;
            }

            // The container is appended to the shared Page after whichever child the Viewbox
            // received.
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }
    }
}

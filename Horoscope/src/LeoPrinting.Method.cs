/*
 * Builds a table of per-planet values as WPF elements and adds it to the shared Page panel.
 * BuildPlanetPanel first sets the page scale so that ScaleX, ScaleY and the scaled margins are
 * ready, and derives font sizes from them. It then runs the DallaRa calculation objects and builds
 * the header labels from LanguageResources. Next it fills an 11-row by 6-column Grid and draws
 * rule lines through helper methods. Finally it nests the grid in a Border, a Viewbox and an outer
 * Grid sized from the page.
 */
#pragma warning disable 1591

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Lays out a header row and ten planet rows, numbered 0 to 9, in a six-column grid. The
        /// grid is appended to Page, so each call adds another panel. Left and top are page
        /// coordinates that get scaled. Right and bottom are used as given for the outer margin.
        /// </summary>
        private void BuildPlanetPanel(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;

            // The offset is reset before SetPageScale, so scaling starts from zero. ScaleX and
            // ScaleY must be set by SetPageScale before ScaleHorizontal, ScaleVertical or the font
            // sizes below read them.
            BaseOffset = 0;
            SetPageScale(width, height);

            double scaledLeft = ScaleHorizontal(marginLeft);
            double scaledTop = ScaleVertical(top);
            double scale = ScaleX;

            // The font scale is capped at ScaleY so text stops growing on large pages.
            // Column widths below still use the uncapped ScaleX.
            if (ScaleX > ScaleY)
            { scale = ScaleY; }

            // Each size is (base + Padding) times the capped scale, truncated to int. For example,
            // a base plus padding of 10 at scale 1.25 gives 12.5, which is stored as 12.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            CalculationHelpers formatter = new CalculationHelpers();

            // This shared global is assigned before any of the calculation objects below are
            // created or called.
            DallaRa.GlobalFunction.gPackageType = 12;

            double[] degrees; byte[] stars, signs, houses; int[] flags; int count; double offset;
            DallaRa.Teva teva = new DallaRa.Teva();
            // The Teva instance is kept because CallGrahTaraCalc is called on it again later for
            // the star column.
            teva.CallPlanetDegreeCalc(out degrees, out signs, out houses, out stars, out flags, out count, out offset);

            System.Windows.Controls.Grid tableGrid = new System.Windows.Controls.Grid();

            #region posisi planet
            string text;
            System.Windows.Controls.TextBlock block;

            int row = -1; text = "";

            // Builds one string by joining chosen segments of three resource templates with
            // SegmentSeparator, then expands the joined string once more. The resulting array's
            // order sets the headers. Positions 0 and 10 to 14 are shown, while positions 1 to 9
            // are skipped by the header loop. The "  " padding added around some segments is
            // removed later by Trim.
            Latitudes = GlobalState.ExpandTemplateSegments(
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2] + GlobalState.SegmentSeparator + "  " +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[3] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[4] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[5] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[6] + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2] + "  " + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[1] + "  " + GlobalState.SegmentSeparator +
                  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[7], ref LanguageResources);

            #region posisi planet
            System.Windows.Controls.StackPanel stack = new System.Windows.Controls.StackPanel();
            stack.Orientation = System.Windows.Controls.Orientation.Vertical;

            System.Windows.Controls.Grid outerGrid = new System.Windows.Controls.Grid();
            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();

            // Only left and top pass through the page scaling. Right and bottom come straight from
            // the arguments.
            outerGrid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, marginRight, marginBottom);

            // The outer grid and the table are given the same size. With Stretch.Fill, the Viewbox
            // then scales the table to fill that area exactly.
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);

            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            // img is the same Grid object as tableGrid, so the cells and rules added through img
            // end up inside the border below.
            System.Windows.Controls.Grid img = tableGrid;

            img.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            img.Width = width * WidthScale;
            img.Height = height * HeightScale;
            #endregion

            #region posisi planet 1
            System.Windows.Controls.ColumnDefinition column;
            column = new System.Windows.Controls.ColumnDefinition();
            // The six fixed column widths are 30, 75, 35, 50, 50 and 70 units, times ScaleX.
            // Their column order matches the column indexes used for the cells.
            column.Width = new System.Windows.GridLength(30 * ScaleX);
            img.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            img.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(35 * ScaleX);
            img.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(50 * ScaleX);
            img.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(50 * ScaleX);
            img.ColumnDefinitions.Add(column);

            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(70 * ScaleX);
            img.ColumnDefinitions.Add(column);
            #endregion

            byte[] taraIndexes;
            teva.CallGrahTaraCalc(out taraIndexes);

            if (Astronomy == null) Astronomy = new DallaRa.Astronomy();
            double[][] shadBala; Astronomy.CallShadBalCalc(out shadBala);

            short[] karaks; DallaRa.Jamini jamini = new DallaRa.Jamini(); jamini.CallKarakCalc(out karaks);

            // Row 0 is the header row. The counter starts at -1 and is incremented right after
            // each RowDefinition is added, so it always equals RowDefinitions.Count - 1. Without
            // the definition, WPF would place the cells in the last existing row.
            img.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row = row + 1;

            // Header mapping: index 0 goes to column 0, and index i above 9 goes to column i - 9.
            // So indexes 10 to 14 fill columns 1 to 5, and indexes 1 to 9 get no cell, although a
            // TextBlock is still created for them.
            for (int i = 0; i < Latitudes.Length; i++)
            {
                block = new System.Windows.Controls.TextBlock();
                block.FontSize = HeaderFontSize;
                block.FontFamily = Fonts.TextFamily08;
                block.FontWeight = GetFontWeight(Fonts.TextStyle08);
                block.FontStyle = GetFontStyle(Fonts.TextStyle08);

                if (i == 0)
                {
                    System.Windows.Controls.Grid.SetRow(block, row);
                    System.Windows.Controls.Grid.SetColumn(block, i);

                    block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);

                    block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                    block.Text = Latitudes[i].Trim();

                    img.Children.Add(block);
                }
                else if (i > 9)
                {
                    System.Windows.Controls.Grid.SetRow(block, row);
                    System.Windows.Controls.Grid.SetColumn(block, (i - 9));

                    // Column 1 holds the speed values, which are centered below, so its header is
                    // centered too. The other headers are left-aligned with CellMargin, like their
                    // cells.
                    if ((i - 9) == 1)
                    {
                        block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    }
                    else
                    {
                        block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);
                    }

                    block.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                    block.Text = Latitudes[i].Trim();

                    img.Children.Add(block);
                }
            }

            // Fills rows 1 to 10, one per planet index 0 to 9. PlanetNames2 and the speed array
            // need at least ten entries. Planet 0 gets only columns 0 to 2. Planets 1 to 9 also
            // get columns 3 to 5.
            for (int planet = 0; planet <= 9; planet++)
            {
                img.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row = row + 1;

                block = new System.Windows.Controls.TextBlock();
                block.FontSize = LabelFontSize;
                block.FontFamily = Fonts.TextFamily03;
                block.FontWeight = GetFontWeight(Fonts.TextStyle03);
                block.FontStyle = GetFontStyle(Fonts.TextStyle03);

                System.Windows.Controls.Grid.SetRow(block, row);
                System.Windows.Controls.Grid.SetColumn(block, 0);

                block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);

                block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

                block.Text = PlanetNames2[planet];

                img.Children.Add(block);

                block = new System.Windows.Controls.TextBlock();
                block.FontSize = CellFontSize;
                block.FontFamily = Fonts.TextFamily25;
                block.FontWeight = GetFontWeight(Fonts.TextStyle05);
                block.FontStyle = GetFontStyle(Fonts.TextStyle05);

                System.Windows.Controls.Grid.SetRow(block, row);
                System.Windows.Controls.Grid.SetColumn(block, 1);

                block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                // Planet 0 uses the three-digit H:M:S formatter. Other planets use the degree
                // formatter. For a negative speed, the first character of the formatted text is
                // dropped.
                if (planet == 0)
                {
                    formatter.FormatThreeDigitHms(DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[planet], out text);
                }
                else if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[planet] < 0)
                {
                    text = formatter.FormatDegreeTimeSpan(DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[planet]);
                    text = text.Substring(1);
                }
                else
                {
                    text = formatter.FormatDegreeTimeSpan(DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[planet]);
                }

                block.Text = text;

                img.Children.Add(block);

                // Column 2 is filled only for planets 0 to 7. Planets 1 to 7 show entry planet - 1
                // of shadBala[9] with two decimals, so that inner array needs seven values. Planet
                // 0 shows the fixed text "0:00". Planets 8 and 9 leave this cell empty.
                if (planet > 0 && planet < 8)
                {
                    block = new System.Windows.Controls.TextBlock();
                    block.FontSize = CellFontSize;
                    block.FontFamily = Fonts.TextFamily25;
                    block.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    block.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(block, row);
                    System.Windows.Controls.Grid.SetColumn(block, 2);

                    block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);

                    block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                    block.Text = string.Format("{0:F2}", shadBala[9][planet - 1]);

                    img.Children.Add(block);

                }
                else if (planet == 0)
                {
                    block = new System.Windows.Controls.TextBlock();
                    block.FontSize = CellFontSize;
                    block.FontFamily = Fonts.TextFamily25;
                    block.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    block.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(block, row);
                    System.Windows.Controls.Grid.SetColumn(block, 2);

                    block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);

                    block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                    block.Text = "0:00";

                    img.Children.Add(block);
                }

                // Planets 1 to 9 fill columns 4, 3 and 5, in that order of creation. Grid
                // placement comes from SetColumn, so the order in which they are added does not
                // affect the layout.
                if (planet > 0)
                {
                    block = new System.Windows.Controls.TextBlock();
                    block.FontSize = SmallFontSize2;
                    block.FontFamily = Fonts.TextFamily05;
                    block.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    block.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(block, row);
                    System.Windows.Controls.Grid.SetColumn(block, 4);

                    block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);

                    block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                    // PlanetNames4 is indexed from 0 for planet 1, so planets 1 to 9 read entries
                    // 0 to 8.
                    block.Text = PlanetNames4[planet - 1];

                    img.Children.Add(block);

                    block = new System.Windows.Controls.TextBlock();
                    block.FontSize = SmallFontSize2;
                    block.FontFamily = Fonts.TextFamily05;
                    block.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    block.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(block, row);
                    System.Windows.Controls.Grid.SetColumn(block, 3);

                    block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);

                    block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                    // The karak values are treated as 1-based: a value of k selects KarakNames[k -
                    // 1]. A value of 0 would index -1 and throw. karaks must have at least ten
                    // entries, because planet 9 reads index 9.
                    block.Text = KarakNames[karaks[planet] - 1];

                    img.Children.Add(block);

                    block = new System.Windows.Controls.TextBlock();
                    block.FontSize = SmallFontSize2;
                    block.FontFamily = Fonts.TextFamily05;
                    block.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    block.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(block, row);
                    System.Windows.Controls.Grid.SetColumn(block, 5);

                    block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    block.Margin = new System.Windows.Thickness(CellMargin, 0, 0, 0);

                    block.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                    // Each tara byte is used directly as a 0-based index into StarNames, and the
                    // array is indexed by planet number 1 to 9.
                    block.Text = StarNames[(int)taraIndexes[planet]];

                    img.Children.Add(block);
                }
            }

            // The border is always created and always wraps the table. Only when ShowBorder is set
            // does it get a 1-unit outline in ThemeColor31 with corners rounded by BorderRadius.
            System.Windows.Controls.Border border = new System.Windows.Controls.Border();

            if (ShowBorder)
            {
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            #region axis1
            // Column indexes run from 0 to 5. So lastColumn is 5, and lastColumn + 1 is the column
            // count of 6 passed to the rule helpers below.
            int lastColumn = 5;
            // row + 1 is the total row count: the header plus ten planets gives 11.
            AddVerticalRules(ref img, 0, row + 1, lastColumn);
            #endregion

            #region hrow1
            // A new int[1] holds a single zero, so the only row index passed here is row 0, the
            // header row.
            int[] rowIndexes = new int[1];
            AddRowRules(ref img, rowIndexes, lastColumn + 1, 1);
            #endregion

            #region hrow1_1
            // After the loop, row is the last planet row, 10, so the range passed here runs from
            // row 1 to that last row.
            AddRangeRowRules(ref img, 1, lastColumn + 1, row);
            #endregion

            // The nesting order is table, then border, then viewbox, then outer grid, then Page.
            // The Viewbox stretches the bordered table to the size of the outer grid, which was
            // placed using the scaled margins.
            border.Child = img;
            viewbox.Child = border;
            outerGrid.Children.Add(viewbox);

            Page.Children.Add(outerGrid);
            #endregion
        }
    }
}

/*
 * Builds a printable planet table and adds it to Page. It first scales the requested page area,
 * then gets planet positions, strengths and karak rankings from the calculation classes, and fills
 * a twelve-column grid with one header row and ten planet rows. Each cell is a TextBlock placed
 * with Grid.SetRow and Grid.SetColumn, so its row and column decide where it appears, not the
 * order it is added in. The grid is wrapped in a border if borders are enabled, stretched inside a
 * Viewbox within a sized host grid, and the host is appended to Page. The method reads instance
 * state such as ScaleX, ScaleY and the name arrays, and the Retro, Combust, NakshatraLord and
 * SubLord arrays in GlobalFunction.ActiveSet.
 */
using DallaRa;
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the planet table on Page: a header row, then ten planet rows across twelve
        /// columns, scaled into the given page area. With BordersEnabled set, the table also gets an outer
        /// border and ruled lines.
        /// </summary>
        private void BuildPlanetGrid3(double left, double right, double top, double bottom, double width, double height)
        {
            // Left and top are passed through ScaleHorizontal and ScaleVertical below, but right
            // and bottom go into the host margin exactly as given.
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is a shared field. It is reset to zero on every call, before ComputeScale
            // sets ScaleX and ScaleY for this page area.
            BaseOffset = 0;
            ComputeScale(width, height);
            double leftMargin = ScaleHorizontal(leftValue);
            double topMargin = ScaleVertical(top);
            // Fonts scale by the smaller of the two axis factors, so text fits the tighter
            // direction. For example, with ScaleX 1.2 and ScaleY 0.9, A is 0.9.
            double A = ScaleX > ScaleY ? ScaleY : ScaleX;
            // Both sizes are cast to int, so fractions are dropped. For example, if BaseSize plus
            // Padding is 12 and A is 0.9, 10.8 becomes 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * A);
            CellFontSize = (int)((ValueBaseSize + Padding) * A);

            // This one formatter is reused for every row's degree text.
            CalculationHelpers formatter = new CalculationHelpers();
            // The shared package type is set before the Teva calculation below is created and
            // called.
            GlobalFunction.gPackageType = 12;
            Teva teva = new Teva();
            // The planet loop reads indexes 0 to 9 of degrees, signs, nakshatras, nakshatraIndexes
            // and numbers, so each array needs at least ten entries.
            teva.CallPlanetDegreeCalc(out double[] degrees, out byte[] signs, out byte[] nakshatras, out byte[] nakshatraIndexes, out int[] numbers, out int count, out double extra);
            Grid img = new Grid();
            // The row counter starts at -1 and is incremented before each row is filled. The
            // header lands in row 0, the planets in rows 1 to 10, and row is 10 when the loop
            // ends.
            int row = -1;

            // The header texts are joined with GlobalState.SegmentSeparator, in column order, from
            // segments of three resources, and the joined string is expanded again into Latitudes.
            // The fourth piece is two spaces, which Trim turns into an empty degree-column
            // heading. Each Latitudes entry becomes the header cell in the column with the same
            // index, so changing this sequence moves headings between columns.
            Latitudes = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2] + GlobalState.SegmentSeparator
            + "  "
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[2] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[3] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[4] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[6] + GlobalState.SegmentSeparator
            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2], ref LanguageResources);

            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Vertical;

            // The host is a one-cell grid whose margin and size place the table on the page. Its
            // only child is the viewbox.
            Grid host = new Grid();
            host.RowDefinitions.Add(new RowDefinition());
            host.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            host.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            // The host and the inner grid get the same scaled width and height, so the Viewbox
            // starts from a grid that already matches the host.
            host.Width = width * WidthScale;
            host.Height = height * HeightScale;
            host.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            // Fill stretches the grid, or the border around it, to the host's full size on both
            // axes without keeping the aspect ratio.
            viewbox.Stretch = Stretch.Fill;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Center;
            img.VerticalAlignment = VerticalAlignment.Top;
            img.Width = width * WidthScale;
            img.Height = height * HeightScale;

            // Receives each row's formatted degree text and is overwritten on every pass.
            string str = "";
            ColumnDefinition column = new ColumnDefinition();
            // Column widths are fixed units times ScaleX, 495 units in total. The column order is:
            // name, retro, combust, degree, sign, nakshatra, number, star lord, sub lord,
            // NakshatraNames entry, strength, karak. Cell placement and the header order depend on
            // this order.
            column.Width = new GridLength(35.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(17.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(18.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(30.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(38.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40.0 * ScaleX);
            img.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(47.0 * ScaleX);
            img.ColumnDefinitions.Add(column);

            teva.CallGrahTaraCalc(out byte[] karak);

            // The Astronomy instance is created only the first time and kept on the control, so
            // later calls reuse it.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }

            // Only value[9] is read later, at indexes 0 to 6, for the strength column.
            Astronomy.CallShadBalCalc(out double[][] value);
            Jamini jamini = new Jamini();
            // The karak column reads series[1] to series[9], so series needs at least ten entries.
            jamini.CallKarakCalc(out short[] series);

            // Header row: bold cells in ThemeColor03, one per Latitudes entry.
            img.RowDefinitions.Add(new RowDefinition());
            row++;
            for (int i = 0; i < Latitudes.Length; i++)
            {
                TextBlock block = new TextBlock();
                block.FontSize = SmallFontSize2;
                block.FontFamily = Fonts.TextFamily11;
                block.FontWeight = FontWeights.Bold;
                Grid.SetRow(block, row);
                Grid.SetColumn(block, i);
                // Only the degree heading is centered, to match the centered degree values below.
                // Every other heading is left-aligned with BorderPadLeft padding, like its data
                // cells.
                if (i == 3)
                {
                    block.HorizontalAlignment = HorizontalAlignment.Center;
                }
                else
                {
                    block.HorizontalAlignment = HorizontalAlignment.Left;
                    block.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                }
                block.VerticalAlignment = VerticalAlignment.Center;
                block.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Grid.SetColumn uses i directly, so with more than twelve entries the extra
                // headings have no column of their own and are placed in the last column.
                block.Text = Latitudes[i].Trim();
                img.Children.Add(block);
            }

            // One pass per planet row, j from 0 to 9, with the grid row at j + 1. Columns 0 to 9
            // are filled on every pass. Columns 10 and 11 are filled only for some values of j, as
            // shown below.
            for (int j = 0; j <= 9; j++)
            {

                img.RowDefinitions.Add(new RowDefinition());
                row++;

                // The planet name in column 0 uses ThemeColor05. All other data cells use
                // ThemeColor10.
                TextBlock block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 0);
                block2.HorizontalAlignment = HorizontalAlignment.Left;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                block2.VerticalAlignment = VerticalAlignment.Center;
                block2.Text = PlanetNames2[j];
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 1);
                block2.HorizontalAlignment = HorizontalAlignment.Center;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.VerticalAlignment = VerticalAlignment.Center;
                // Retro and Combust values are used directly as indexes into RetroNames and CombustNames. A
                // value outside those arrays throws.
                block2.Text = RetroNames[(int)GlobalFunction.ActiveSet.Retro[j]];
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 2);
                block2.HorizontalAlignment = HorizontalAlignment.Center;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.VerticalAlignment = VerticalAlignment.Center;
                block2.Text = CombustNames[(int)GlobalFunction.ActiveSet.Combust[j]];
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 4);
                block2.HorizontalAlignment = HorizontalAlignment.Left;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                block2.VerticalAlignment = VerticalAlignment.Center;
                // signs[j] is a byte used directly as an index into SignNames.
                block2.Text = SignNames[signs[j]];
                img.Children.Add(block2);

                // Converts the decimal degree into the text shown in column 3. The cell for column
                // 3 is added after the column 4 cell, which is fine because the grid position, not
                // the add order, decides placement.
                formatter.FormatHourMinuteSecondRound(degrees[j], out str);

                block2 = new TextBlock();
                // Numeric cells (degree, number and strength) use CellFontSize with TextFamily25.
                // Text cells use SmallFontSize2 with TextFamily11.
                block2.FontSize = CellFontSize;
                block2.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 3);
                block2.HorizontalAlignment = HorizontalAlignment.Center;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.VerticalAlignment = VerticalAlignment.Center;
                block2.Text = str;
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 5);
                block2.HorizontalAlignment = HorizontalAlignment.Left;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                block2.VerticalAlignment = VerticalAlignment.Center;
                // nakshatras[j] indexes NakshatraNames3, while column 9 below uses
                // nakshatraIndexes[j] with a different array, NakshatraNames.
                block2.Text = NakshatraNames3[nakshatras[j]];
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = CellFontSize;
                block2.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 6);
                block2.HorizontalAlignment = HorizontalAlignment.Left;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                block2.VerticalAlignment = VerticalAlignment.Center;
                // Written with the default ToString, so the current culture's number format
                // applies.
                block2.Text = numbers[j].ToString();
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 7);
                block2.HorizontalAlignment = HorizontalAlignment.Left;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                block2.VerticalAlignment = VerticalAlignment.Center;
                // Star lord and sub lord values from ActiveSet are used as indexes into
                // PlanetNames2, the same array as the planet names in column 0.
                block2.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.NakshatraLord[j]];
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 8);
                block2.HorizontalAlignment = HorizontalAlignment.Left;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                block2.VerticalAlignment = VerticalAlignment.Center;
                block2.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.SubLord[j]];
                img.Children.Add(block2);

                block2 = new TextBlock();
                block2.FontSize = SmallFontSize2;
                block2.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(block2, row);
                Grid.SetColumn(block2, 9);
                block2.HorizontalAlignment = HorizontalAlignment.Left;
                block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                block2.VerticalAlignment = VerticalAlignment.Center;
                if (j < 10)
                {
                    block2.Text = NakshatraNames[(int)nakshatraIndexes[j]];
                }
                else
                {
                    block2.Text = NakshatraNames[0];
                }
                img.Children.Add(block2);

                // Strength column: rows with j from 1 to 7 show value[9][j - 1], so each row reads
                // the entry one lower. For example, j = 3 reads value[9][2]. Row 0 shows a fixed
                // text, and rows 8 and 9 leave the cell empty.
                if ((j > 0) && (j < 8))
                {
                    block2 = new TextBlock();
                    block2.FontSize = CellFontSize;
                    block2.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(block2, row);
                    Grid.SetColumn(block2, 10);
                    block2.HorizontalAlignment = HorizontalAlignment.Left;
                    block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                    block2.VerticalAlignment = VerticalAlignment.Center;
                    // F2 always prints two decimal places, so 3.456 is shown as 3.46, using the
                    // current culture's decimal separator.
                    block2.Text = value[9][j - 1].ToString("F2");
                    img.Children.Add(block2);
                }
                else if (j == 0)
                {
                    block2 = new TextBlock();
                    block2.FontSize = CellFontSize;
                    block2.FontFamily = Fonts.TextFamily25;
                    Grid.SetRow(block2, row);
                    Grid.SetColumn(block2, 10);
                    block2.HorizontalAlignment = HorizontalAlignment.Left;
                    block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                    block2.VerticalAlignment = VerticalAlignment.Center;
                    // The fixed text in row 0's strength cell does not depend on value.
                    block2.Text = "0:00";
                    img.Children.Add(block2);
                }

                // Karak column: rows 1 to 9 get a name, and row 0 is left empty.
                if ((j > 0) && (j < 10))
                {
                    block2 = new TextBlock();
                    block2.FontSize = SmallFontSize2;
                    block2.FontFamily = Fonts.TextFamily11;
                    Grid.SetRow(block2, row);
                    Grid.SetColumn(block2, 11);
                    block2.HorizontalAlignment = HorizontalAlignment.Left;
                    block2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    block2.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                    block2.VerticalAlignment = VerticalAlignment.Center;
                    // series values are treated as 1-based. A value of 1 selects KarakNames[0], so
                    // each series[j] used here must be at least 1 and no larger than the length of
                    // KarakNames.
                    block2.Text = KarakNames[series[j] - 1];
                    img.Children.Add(block2);
                }

            }

            // The border is always created but is used only in the bordered branch.
            Border border = new Border();
            // Ruled lines are added to img before it is put inside the border. Without BordersEnabled, the
            // bare grid goes straight into the viewbox.
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // row + 1 is 11 here: the header plus ten planet rows.
                AddVerticalRules(ref img, 0, row + 1, 11);
                // A rule is added at the header row (row 0), across the column count passed
                // alongside it.
                int[] rows = { 0 };
                AddRowRules(ref img, rows, 13, 1);
                // Adds rules across the planet rows, from grid row 1 up to the last filled row.
                AddRangeRowRules(ref img, 1, 12, row);
                border.Child = img;
                // In the bordered layout the Viewbox scales the border together with the grid, so
                // the border line and corner radius scale as well.
                viewbox.Child = border;
            }
            else
            {
                viewbox.Child = img;
            }
            // The Viewbox is the host's only child and sits in its single cell.
            host.Children.Add(viewbox);

            // Each call appends a new host to Page and removes nothing, so calling this twice on
            // the same Page adds two tables.
            Page.Children.Add(host);
        }
    }
}

/*
 * Builds parts of a printed page on the LeoPrinting control: a planet table with fifteen labelled
 * rows and ten planet columns, a header block with the model name, current date and serial number,
 * and standalone serial and model labels. Every method follows the same sequence: set BaseOffset
 * to 0, call ComputeScale with the target width and height, take the smaller of ScaleX and ScaleY
 * as the font scale, place a container at margins from ScaleHorizontal and ScaleVertical, wrap the
 * content in a Viewbox and append the container to Page.Children. The font size fields
 * SmallFontSize2 and TitleFontSize2 are shared, so each method overwrites the value the previous
 * caller left. The planet table reads its figures from Teva, Astronomy, Jamini and
 * GlobalFunction.ActiveSet at build time, and the labels read GlobalState.InstallNote, PageNumber3
 * and modelName.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using DallaRa;
using System.Windows.Markup;
using System.Windows.Documents;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Lays out the planet table as a Grid of fifteen rows. Column 0 holds row labels built
        /// from language resources, and columns 1 to 10 hold one planet each, taken from index 0 to
        /// 9 of the calculation arrays. The Grid sits in a Viewbox, so it is scaled as a whole to
        /// fit a container of width*WidthScale by height*HeightScale placed at the scaled x and y.
        /// </summary>
        private void AddPlanetTable(double x, double right, double y, double bottom, double width, double height)
        {
            double leftPos = x;
            double rightMargin = right;
            double bottomMargin = bottom;
            // Each method here sets BaseOffset to 0 before scaling, so no value left in this
            // shared field by an earlier block remains.
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(y);
            // The smaller of ScaleX and ScaleY is used for the scale, so fonts follow the tighter of
            // the two factors. For example, with ScaleX 1.2 and ScaleY 0.9 the scale is 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Two sizes are derived from the same scale. SmallFontSize2 comes from BaseSize and is
            // used for text cells. CellFontSize comes from ValueBaseSize and is used for numeric
            // cells. Padding is added before scaling and the result is truncated, so with BaseSize
            // 10, Padding 2 and scale 0.9 the size is (int)10.8 = 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            CalculationHelpers formatter = new CalculationHelpers();
            // gPackageType is a shared global set to 12 before the Teva, Astronomy and Jamini
            // calls below, and it stays 12 for any later reader.
            GlobalFunction.gPackageType = 12;
            double[] degrees;
            byte[] planetIndexes;
            byte[] signIndexes;
            byte[] nakshatraIndexes;
            int[] padas;
            int extraValue;
            double extraDegree;
            Teva teva = new Teva();
            // Fills parallel arrays that the loop below reads by planet index 0 to 9: degrees for
            // the degree text, signIndexes, nakshatraIndexes, planetIndexes and padas.
            teva.CallPlanetDegreeCalc(out degrees, out signIndexes, out nakshatraIndexes, out planetIndexes, out padas, out extraValue, out extraDegree);
            Grid table = new Grid();
            TextBlock cell;
            int column = -1;
            // The 32 pieces alternate text and GlobalState.SegmentSeparator. Its fourteen
            // separators fall between fifteen groups of text, one for each of the fifteen rows
            // added to the table. Some groups join a two-space piece with a resource segment, and
            // the groups draw segments from tPlanetDegree, PrnPlanetDegStr and tKarak in row
            // order.
            string[] headerParts = new string[32];
            headerParts[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0];
            headerParts[1] = GlobalState.SegmentSeparator;
            headerParts[2] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1];
            headerParts[3] = GlobalState.SegmentSeparator;
            headerParts[4] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2];
            headerParts[5] = GlobalState.SegmentSeparator;
            headerParts[6] = "  ";
            headerParts[7] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4];
            headerParts[8] = GlobalState.SegmentSeparator;
            headerParts[9] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0];
            headerParts[10] = GlobalState.SegmentSeparator;
            headerParts[11] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5];
            headerParts[12] = GlobalState.SegmentSeparator;
            headerParts[13] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1];
            headerParts[14] = GlobalState.SegmentSeparator;
            headerParts[15] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[2];
            headerParts[16] = GlobalState.SegmentSeparator;
            headerParts[17] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[3];
            headerParts[18] = GlobalState.SegmentSeparator;
            headerParts[19] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[4];
            headerParts[20] = GlobalState.SegmentSeparator;
            headerParts[21] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[5];
            headerParts[22] = GlobalState.SegmentSeparator;
            headerParts[23] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[6];
            headerParts[24] = GlobalState.SegmentSeparator;
            headerParts[25] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2];
            headerParts[26] = "  ";
            headerParts[27] = GlobalState.SegmentSeparator;
            headerParts[28] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[1];
            headerParts[29] = "  ";
            headerParts[30] = GlobalState.SegmentSeparator;
            headerParts[31] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[7];
            // The joined string is expanded again into Latitudes. Label i is placed in row i of
            // column 0, so the order of the groups above is the order of the row labels.
            Latitudes = GlobalState.ExpandTemplateSegments(string.Concat(headerParts), ref LanguageResources);
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Vertical;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Only the left and top margins are scaled. The right and bottom values are passed
            // through as given.
            container.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            table.VerticalAlignment = VerticalAlignment.Top;
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            string degreeText = "";
            // Fifteen rows, 0 to 14, matching the fifteen label groups and the highest row index
            // used below, row 14 for the tara names.
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            table.RowDefinitions.Add(new RowDefinition());
            // taraIndexes is read in row 14, and only for planets 1 to 9.
            teva.CallGrahTaraCalc(out byte[] taraIndexes);
            // Astronomy is created only when the field is null and is then kept, so later calls
            // reuse the same instance.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            // Only shadBala[9] is read below, in row 11.
            Astronomy.CallShadBalCalc(out double[][] shadBala);
            Jamini jamini = new Jamini();
            // karakIndexes is read with a minus-one offset in row 12, so its entries for planets 1
            // to 9 are treated as starting at 1.
            jamini.CallKarakCalc(out short[] karakIndexes);
            table.ColumnDefinitions.Add(new ColumnDefinition());
            // column starts at -1, so adding the label column brings it to 0. Each planet then
            // adds a column and increments column, which ends at 10.
            column++;
            for (int row = 0; row < Latitudes.Length; row++)
            {
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                cell.FontWeight = FontWeights.Bold;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, row);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Trim removes the two-space pieces that were joined at the start or end of some
                // label groups.
                cell.Text = Latitudes[row].Trim();
                table.Children.Add(cell);
            }
            // One column per planet, filling rows 0 to 11 for every planet. Rows 12 to 14 are
            // filled only for planets 1 to 9. Planet names in row 0 use ThemeColor05, and every
            // other cell uses ThemeColor10.
            for (int planet = 0; planet <= 9; planet++)
            {
                ColumnDefinition columnDefinition = new ColumnDefinition();
                table.ColumnDefinitions.Add(columnDefinition);
                column++;
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.Text = PlanetNames2[planet];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 1);
                // The retro cell spans rows 1 and 2, and the combust cell below is placed in row 2
                // of the same column, so both texts share row 2.
                Grid.SetRowSpan(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // ActiveSet.Retro[planet] is used as an index into RetroNames. Its values must stay
                // inside that array's bounds.
                cell.Text = RetroNames[DallaRa.GlobalFunction.ActiveSet.Retro[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // As with Retro, ActiveSet.Combust[planet] is used directly as an index into
                // CombustNames.
                cell.Text = CombustNames[DallaRa.GlobalFunction.ActiveSet.Combust[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 4);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // signIndexes[planet] indexes SignNames. The value comes from CallPlanetDegreeCalc
                // above.
                cell.Text = SignNames[signIndexes[planet]];
                table.Children.Add(cell);
                // degreeText is filled by the formatter from degrees[planet] and shown in row 3
                // with the numeric font, TextFamily25 at CellFontSize.
                formatter.FormatHourMinuteSecondRound(degrees[planet], out degreeText);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 3);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = degreeText;
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 5);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Row 5 maps the nakshatra index through NakshatraNames2, and row 6 shows the pada
                // number as plain digits.
                cell.Text = NakshatraNames2[nakshatraIndexes[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 6);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = padas[planet].ToString();
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 7);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Rows 7 and 8 map ActiveSet.NakshatraLord and ActiveSet.SubLord through
                // PlanetNames2, the same list used for the column heads in row 0.
                cell.Text = PlanetNames2[DallaRa.GlobalFunction.ActiveSet.NakshatraLord[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 8);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = PlanetNames2[DallaRa.GlobalFunction.ActiveSet.SubLord[planet]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 9);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                if (planet < 10)
                {
                    // Row 9 maps planetIndexes[planet] through planetNames, which is a separate
                    // list from PlanetNames2.
                    cell.Text = planetNames[planetIndexes[planet]];
                }
                else
                {
                    cell.Text = planetNames[0];
                }
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetColumn(cell, column);
                Grid.SetRow(cell, 10);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // Negative speeds keep their own sign. Non-negative ones get a leading space, so
                // both kinds start with one character before the formatted value.
                if (DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[planet] < 0.0)
                {
                    cell.Text = formatter.FormatDegreeTimeSpan(DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[planet]);
                }
                else
                {
                    cell.Text = " " + formatter.FormatDegreeTimeSpan(DallaRa.GlobalFunction.ActiveSet.PlanetSpeed[planet]);
                }
                table.Children.Add(cell);
                // Row 11 depends on the planet. Planets 1 to 7 show shadBala[9][planet - 1] with
                // two decimals, so planet 3 reads shadBala[9][2] and 5.678 prints as "5.68".
                // Planet 0 shows the fixed text "0:00". Planets 8 and 9 get no cell in this row.
                if (planet > 0 && planet < 8)
                {
                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFamily25;
                    Grid.SetColumn(cell, column);
                    Grid.SetRow(cell, 11);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.Text = string.Format("{0:F2}", shadBala[9][planet - 1]);
                    table.Children.Add(cell);
                }
                else if (planet == 0)
                {
                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.TextFamily25;
                    Grid.SetColumn(cell, column);
                    Grid.SetRow(cell, 11);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.Text = "0:00";
                    table.Children.Add(cell);
                }
                // Rows 12 to 14 are skipped for planet 0, so that column stays blank there.
                // PlanetNames4 is offset by one, so planet 1 reads PlanetNames4[0].
                if (planet > 0)
                {
                    cell = new TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily11;
                    Grid.SetColumn(cell, column);
                    Grid.SetRow(cell, 13);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.Text = PlanetNames4[planet - 1];
                    table.Children.Add(cell);
                    cell = new TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily11;
                    Grid.SetColumn(cell, column);
                    Grid.SetRow(cell, 12);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    // The karak value is treated as 1-based. A value of 1 reads KarakNames[0], and
                    // a value of 0 would index -1 and throw.
                    cell.Text = KarakNames[karakIndexes[planet] - 1];
                    table.Children.Add(cell);
                    cell = new TextBlock();
                    cell.FontSize = SmallFontSize2;
                    cell.FontFamily = Fonts.TextFamily11;
                    Grid.SetColumn(cell, column);
                    Grid.SetRow(cell, 14);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    cell.Text = StarNames[taraIndexes[planet]];
                    table.Children.Add(cell);
                }
            }
            // column is 10 here, after the label column and ten planet columns, so this call
            // receives 9 as its last argument.
            AddVerticalRules(ref table, 0, 15, column - 1);
            // Rows 0 and 14 are the first and last table rows, and column + 1 passes 11.
            AddRowRules(ref table, new int[2]
            {
                0,
                14
            }, column + 1, 2);
            // Nesting order is table in Viewbox, Viewbox in container, container in Page. Nothing
            // appears on the page until the last step adds the container.
            viewbox.Child = table;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }

        /// <summary>
        /// Lays out a two-row header in a Viewbox. Row 0 holds the centred model name. Row 1 holds
        /// the serial label on the left and today's date on the right.
        /// </summary>
        private void AddHeaderBlock(double x, double right, double y, double bottom, double width, double height)
        {
            double leftPos = x;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(y);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Unlike the table, this sets SmallFontSize2 from ValueBaseSize. The field is shared,
            // so its value depends on which of the two methods ran last.
            SmallFontSize2 = (int)((ValueBaseSize + Padding) * scale);
            new CalculationHelpers();
            Grid headerGrid = new Grid();
            headerGrid.Width = width * WidthScale;
            headerGrid.Height = height * HeightScale;
            // One column and two rows. Both labels of row 1 sit in the same cell and are separated
            // only by their horizontal alignment.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            headerGrid.RowDefinitions.Add(new RowDefinition());
            headerGrid.RowDefinitions.Add(new RowDefinition());
            TextBlock label;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            // The container stretches horizontally here, while the table's container is
            // left-aligned.
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform stretch scales the header grid to fit while keeping its aspect ratio.
            viewbox.Stretch = Stretch.Uniform;
            DallaRa.DtType today;
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = Fonts.TextFamily25;
            label.FontWeight = GetFontWeight(Fonts.TextStyle25);
            label.FontStyle = GetFontStyle(Fonts.TextStyle25);
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, 0);
            // The model name is centred in row 0.
            label.Text = "Model: " + modelName;
            headerGrid.Children.Add(label);
            // The day, month and year of the current local date are copied into a DtType, and its
            // DateToStr produces the printed date text.
            today = default(DallaRa.DtType);
            DateTime dayNow = DateTime.Now;
            today.Day = dayNow.Day;
            DateTime monthNow = DateTime.Now;
            today.Month = monthNow.Month;
            DateTime yearNow = DateTime.Now;
            today.Year = yearNow.Year;
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = Fonts.TextFamily25;
            label.FontWeight = GetFontWeight(Fonts.TextStyle25);
            label.FontStyle = GetFontStyle(Fonts.TextStyle25);
            // The date is right-aligned in row 1, while the serial label below is left-aligned in
            // the same cell, so the two sit at opposite ends of the row.
            label.HorizontalAlignment = HorizontalAlignment.Right;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            Grid.SetRow(label, 1);
            Grid.SetColumn(label, 0);
            label.Text = "Date: " + today.DateToStr();
            headerGrid.Children.Add(label);
            label = new TextBlock();
            label.FontSize = SmallFontSize2;
            label.FontFamily = Fonts.TextFamily25;
            label.FontWeight = GetFontWeight(Fonts.TextStyle25);
            label.FontStyle = GetFontStyle(Fonts.TextStyle25);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            Grid.SetRow(label, 1);
            Grid.SetColumn(label, 0);
            TextBlock serialLabel = label;
            // The text is "SrNo: ", then InstallNote, then " / " and PageNumber3. For example,
            // InstallNote "A1" with PageNumber3 2 gives "SrNo: A1 / 2".
            serialLabel.Text = "SrNo: " + GlobalState.InstallNote + " / " + PageNumber3;
            headerGrid.Children.Add(label);
            viewbox.Child = headerGrid;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }

        /// <summary>
        /// Places a single serial-number label in a StackPanel at the scaled position. Its title
        /// font is reduced for ChartType values other than 0 and 11.
        /// </summary>
        private void AddSerialLabel(double x, double right, double y, double bottom, double width, double height)
        {
            double leftPos = x;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The title size is truncated to an int. For ChartType values other than 0 and 11, 3
            // is taken off the base before scaling. For example, with TitleBaseSize 14, Padding 0 and scale
            // 1, the size is 11 instead of 14.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            if (ChartType != 0 && ChartType != 11)
            {
                TitleFontSize2 = (int)((TitleBaseSize - 3 + Padding) * scale);
            }
            // The margins are computed after ComputeScale has run, because ScaleHorizontal and ScaleVertical depend on the
            // state it sets.
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(y);
            // The outer StackPanel carries the margins and size. The Viewbox inside it scales the
            // inner panel as a whole.
            StackPanel outerPanel = new StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            TextBlock label;
            StackPanel innerPanel = new StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            // The inner panel is centred, but the label inside it is left-aligned.
            innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            label = new TextBlock();
            label.FontSize = TitleFontSize2;
            label.FontFamily = Fonts.TextFamily25;
            // Weight and style come from TextStyle06, while the family is TextFamily25.
            label.FontWeight = GetFontWeight(Fonts.TextStyle06);
            label.FontStyle = GetFontStyle(Fonts.TextStyle06);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            TextBlock serialLabel = label;
            serialLabel.Text = "SrNo: " + GlobalState.InstallNote + " / " + PageNumber3;
            innerPanel.Children.Add(label);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            // The label becomes visible only once the outer panel is added to Page.Children.
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// This is the same as AddSerialLabel but uses ComputeScale, ScaleHorizontal and ScaleVertical for sizing and position,
        /// and ThemeColor16 for the text. It has no ChartType size reduction.
        /// </summary>
        private void AddSerialLabelDim(double x, double right, double y, double bottom, double width, double height)
        {
            double leftPos = x;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            // ComputeScale replaces ComputeScale here, and the margins below come from ScaleHorizontal and ScaleVertical to match.
            // Mixing the ComputeScale and ComputeScale families would place the label against a different setup.
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // TitleFontSize2 is shared with the other label methods, so this write replaces
            // whatever they left.
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(y);
            StackPanel outerPanel = new StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            Viewbox viewbox = new Viewbox();
            // The Viewbox and panel nesting matches AddSerialLabel, so the two labels fill their
            // areas the same way.
            viewbox.Stretch = Stretch.Uniform;
            TextBlock label;
            StackPanel innerPanel = new StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            label = new TextBlock();
            label.FontSize = TitleFontSize2;
            label.FontFamily = Fonts.TextFamily25;
            label.FontWeight = GetFontWeight(Fonts.TextStyle06);
            label.FontStyle = GetFontStyle(Fonts.TextStyle06);
            label.HorizontalAlignment = HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor16);
            TextBlock serialLabel = label;
            // The text is built the same way as in AddSerialLabel and AddHeaderBlock.
            serialLabel.Text = "SrNo: " + GlobalState.InstallNote + " / " + PageNumber3;
            innerPanel.Children.Add(label);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }

        /// <summary>
        /// Uses the same sizing, ChartType reduction and panel nesting as AddSerialLabel, but
        /// centres a label showing "Model: " followed by modelName.
        /// </summary>
        private void AddModelLabel(double x, double right, double y, double bottom, double width, double height)
        {
            double leftPos = x;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // ChartType 0 and 11 keep the full size. For any other value, with TitleBaseSize 14,
            // Padding 2 and scale 0.8, the size drops from (int)12.8 = 12 to (int)10.4 = 10.
            if (ChartType != 0 && ChartType != 11)
            {
                TitleFontSize2 = (int)((TitleBaseSize - 3 + Padding) * scale);
            }
            // The margins are computed after ComputeScale, in the same order as in the other label
            // methods.
            double marginLeft = ScaleHorizontal(leftPos);
            double marginTop = ScaleVertical(y);
            StackPanel outerPanel = new StackPanel();
            outerPanel.Width = width * WidthScale;
            outerPanel.Height = height * HeightScale;
            outerPanel.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            Viewbox viewbox = new Viewbox();
            viewbox.Stretch = Stretch.Uniform;
            TextBlock label;
            StackPanel innerPanel = new StackPanel();
            innerPanel.Width = width * WidthScale;
            innerPanel.Height = height * HeightScale;
            innerPanel.HorizontalAlignment = HorizontalAlignment.Center;
            label = new TextBlock();
            label.FontSize = TitleFontSize2;
            label.FontFamily = Fonts.TextFamily25;
            label.FontWeight = GetFontWeight(Fonts.TextStyle06);
            label.FontStyle = GetFontStyle(Fonts.TextStyle06);
            // The label is centred inside the centred inner panel, unlike the left-aligned serial
            // label.
            label.HorizontalAlignment = HorizontalAlignment.Center;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor14);
            // modelName is the same field shown in row 0 of AddHeaderBlock.
            label.Text = "Model: " + modelName;
            innerPanel.Children.Add(label);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            Page.Children.Add(outerPanel);
        }
    }
}

/*
 * Lays out two printed tables on the page from data returned by varshPhal: one with twelve rows by
 * eight planet columns of sign names, and one with twelve rows by seven planet columns plus four
 * summary rows beneath. Both methods follow the same path: derive scale factors and font sizes
 * from the target box, build a Grid of fixed-width columns, and place a two-row title, a planet
 * header row and a label column. They then fill the cells from the fetched arrays, wrap the table
 * in a Border and a Viewbox, and append it to Page inside an outer Grid positioned by margins.
 * Both methods overwrite the shared font-size fields and HeaderTexts, so the values left there
 * come from whichever method ran last.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds the nine-column table: a title in rows 0 and 1, planet names in row 2, and twelve
        /// labelled rows 3 to 14. Each cell in those rows shows the SignNames entry picked by a
        /// byte code from CallVarshPhalDwadasvarga. left and top go through ScaleHorizontal and
        /// ScaleVertical, while right and bottom go into the margin as passed. width and height are
        /// multiplied by WidthScale and HeightScale to size the table, the Viewbox and the outer
        /// grid.
        /// </summary>
        private void BuildDwadasvargaGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // BaseOffset is set to zero before the scale is computed, and ComputeScale then sets
            // ScaleX and ScaleY. The font sizes and column widths below read those factors, so
            // this call has to come first.
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(top);
            // The font scale is the smaller of ScaleX and ScaleY, so text never grows past either
            // factor. Column widths below still use ScaleX alone, so text and columns can scale by
            // different amounts.
            double scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            // Each size adds Padding to its base, multiplies by the chosen scale, and the int cast
            // truncates. For example, a base plus padding of 12 at scale 0.9 gives 10.8, which
            // prints at size 10.
            this.SmallFontSize2 = (int)((double)(this.BaseSize + this.Padding) * scale);
            this.HeaderFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * scale);
            this.LabelFontSize = (int)((double)(this.LabelBaseSize + this.Padding) * scale);
            this.TitleFontSize2 = (int)((double)(this.TitleBaseSize + this.Padding) * scale);
            // Holds each row label just before it is written to its TextBlock.
            string cellText = "";
            Grid table = new Grid();
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // The first column is 55 units wide for the chart labels, and the eight planet columns
            // are 35 units each. All widths are multiplied by ScaleX.
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock textBlock;
            // row starts at -1 so that every RowDefinition add followed by row++ leaves row equal
            // to the index of the newest row. After the two title rows it is 1.
            int row = -1;
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Only left and top are converted by the scale helpers; rightMargin and bottomMargin
            // enter the Thickness unchanged.
            outerGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            outerGrid.Width = width * this.WidthScale;
            outerGrid.Height = height * this.HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Width = width * this.WidthScale;
            viewbox.Height = height * this.HeightScale;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the bordered table to the viewbox width and height
            // independently, so the table's proportions follow the target box rather than its own
            // column widths.
            viewbox.Stretch = Stretch.Fill;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = (double)this.TitleFontSize2;
            textBlock.FontFamily = this.Fonts.TextFamily06;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, 0);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            // Spanning rows 0–1 and all nine columns centres the title over the whole table.
            Grid.SetColumnSpan(textBlock, 9);
            // ExpandTemplateSegments returns an array of segments from the resource string.
            // Segment 1 is this table's title; BuildVarshPhalGrid uses segment 2 of the same
            // resource.
            textBlock.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVHeadStr"), ref this.LanguageResources)[1];
            table.Children.Add(textBlock);
            byte[][] vargaSigns;
            // vargaSigns is read as vargaSigns[labelRow][planet] and needs 12 rows of at least 8
            // entries; each byte is an index into SignNames. Shorter arrays make the fill loop
            // throw IndexOutOfRangeException.
            this.varshPhal.CallVarshPhalDwadasvarga(out vargaSigns);
            // HeaderTexts must hold at least twelve entries, one for each label row added below.
            this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnDwadasvargaStrShort"), ref this.LanguageResources);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            byte i = 0;
            byte j = 0;
            // For i from 0 to 7, PlanetNames2[i] goes to column i + 1, leaving column 0 free for
            // the row labels.
            while ((int)i <= 7)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.HeaderFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily08;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)i + 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = this.PlanetNames2[(int)i];
                table.Children.Add(textBlock);
                i += 1;
            }
            i = 0;
            // This loop is what creates row definitions 3 to 14, one per label, so the data loop
            // further down can place cells in rows that already exist.
            while ((int)i < 12)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cellText = this.HeaderTexts[(int)i];
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.LabelFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily03;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = cellText;
                table.Children.Add(textBlock);
                i += 1;
            }
            // The label loop left row at 14. It is reset to 2 because the data loop increments
            // before placing cells, so outer index i lands in row i + 3, the same row as its
            // label.
            row = 2;
            i = 0;
            while ((int)i < 12)
            {
                row++;
                j = 0;
                while ((int)j <= 7)
                {
                    textBlock = new TextBlock();
                    textBlock.FontSize = (double)this.SmallFontSize2;
                    textBlock.FontFamily = this.Fonts.TextFamily05;
                    textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                    textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, (int)j + 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                    // Example: vargaSigns[0][0] goes to row 3, column 1, and vargaSigns[11][7]
                    // goes to row 14, column 8.
                    textBlock.Text = this.SignNames[(int)vargaSigns[(int)i][(int)j]];
                    table.Children.Add(textBlock);
                    j += 1;
                }
                i += 1;
            }
            Border border = new Border();
            // When BordersEnabled is false the Border is still created and still wraps the table,
            // just without thickness, brush or rounding.
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // columnCount is the number of planet columns, 8. AddVerticalRules gets that count
            // with rows 2 to row + 1 (15). The two row-rule helpers get columnCount + 1 = 9, which
            // includes the label column: one for the explicit rows 1 and 2, and one for the range
            // from 3 to the last data row, 14.
            int columnCount = 8;
            this.AddVerticalRules(ref table, 2, row + 1, columnCount);
            int[] ruleRows = new int[2];
            ruleRows[0] = 1;
            ruleRows[1] = 2;
            this.AddRowRules(ref table, ruleRows, columnCount + 1, 2);
            this.AddRangeRowRules(ref table, 3, columnCount + 1, row);
            // Nesting order is table inside border inside viewbox inside outerGrid. The table only
            // becomes visible when outerGrid is added to Page, and the method returns nothing.
            border.Child = table;
            viewbox.Child = border;
            outerGrid.Children.Add(viewbox);
            this.Page.Children.Add(outerGrid);
        }
        /// <summary>
        /// Builds the eight-column table: a 95-unit label column and seven 55-unit planet columns.
        /// Rows 3 to 14 show names from AstroVPPositionNm, chosen by codes from CallDwadasvargeeya.
        /// Rows 15 to 18 show three numeric rows and one net-position row from CallShowVPAmsa.
        /// Scaling, margins and nesting work as in BuildDwadasvargaGrid.
        /// </summary>
        private void BuildVarshPhalGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(top);
            double scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            this.SmallFontSize2 = (int)((double)(this.BaseSize + this.Padding) * scale);
            this.HeaderFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * scale);
            this.LabelFontSize = (int)((double)(this.LabelBaseSize + this.Padding) * scale);
            this.TitleFontSize2 = (int)((double)(this.TitleBaseSize + this.Padding) * scale);
            // CellFontSize is computed only here; it sizes the three numeric summary rows.
            this.CellFontSize = (int)((double)(this.ValueBaseSize + this.Padding) * scale);
            string cellText = "";
            Grid table = new Grid();
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            // Total width is 95 + 7 × 55 = 480 units times ScaleX, against 55 + 8 × 35 = 335 units
            // in the other table.
            column.Width = new GridLength(95.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(55.0 * this.ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock textBlock;
            int row = -1;
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            outerGrid.Width = width * this.WidthScale;
            outerGrid.Height = height * this.HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.Width = width * this.WidthScale;
            viewbox.Height = height * this.HeightScale;
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = (double)this.TitleFontSize2;
            textBlock.FontFamily = this.Fonts.TextFamily06;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBlock, 0);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 8);
            textBlock.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnVHeadStr"), ref this.LanguageResources)[2];
            table.Children.Add(textBlock);
            byte[][] positions = default(byte[][]);
            // positions is read as positions[labelRow][j], with 12 rows of at least 7 entries.
            // Each byte is an index into positionNames.
            this.varshPhal.CallDwadasvargeeya(out positions);
            byte[] firstValues = default(byte[]), secondValues = default(byte[]), thirdValues = default(byte[]), netPositions = default(byte[]);
            // The four arrays are read at indices 1 to 7 only, so each needs at least eight
            // entries, and entry 0 is never printed.
            this.varshPhal.CallShowVPAmsa(out firstValues, out secondValues, out thirdValues, out netPositions);
            this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnDwadasvargaStr"), ref this.LanguageResources);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            byte i = 0;
            byte j = 0;
            // Starting at 1 puts PlanetNames2[1] through PlanetNames2[7] in columns 1 to 7, so
            // index i is also the column. PlanetNames2[0] is not printed here, unlike the other
            // table, which prints entries 0 to 7.
            i = 1;
            while ((int)i <= 7)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.HeaderFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily08;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = this.PlanetNames2[(int)i];
                table.Children.Add(textBlock);
                i += 1;
            }
            i = 0;
            while ((int)i < 12)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cellText = this.HeaderTexts[(int)i];
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.LabelFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily03;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = cellText;
                table.Children.Add(textBlock);
                i += 1;
            }
            // This second label list takes rows 15 onward, and its length decides how many more
            // rows are added. The summary values below fill rows 15 to 18, so they sit beside the
            // first four of these labels.
            this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tAmsa&D12Bala"), ref this.LanguageResources);
            i = 0;
            while ((int)i < this.HeaderTexts.Length)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cellText = this.HeaderTexts[(int)i];
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.LabelFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily03;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = cellText;
                table.Children.Add(textBlock);
                i += 1;
            }
            string[] positionNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVPPositionNm"), ref this.LanguageResources);
            // The label loops moved row past the data rows, to 14 plus the second list's length.
            // It is reset to 2 so the data loop, which increments first, fills rows 3 to 14 beside
            // the first twelve labels.
            row = 2;
            i = 0;
            while ((int)i < 12)
            {
                row++;
                j = 0;
                while ((int)j < 7)
                {
                    textBlock = new TextBlock();
                    textBlock.FontSize = (double)this.SmallFontSize2;
                    textBlock.FontFamily = this.Fonts.TextFamily05;
                    textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                    textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, (int)j + 1);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                    // Here the column is j + 1 with j starting at 0. positions[0][0] goes to row
                    // 3, column 1, while firstValues[1] below goes to row 15, column 1.
                    textBlock.Text = positionNames[(int)positions[(int)i][(int)j]];
                    table.Children.Add(textBlock);
                    j += 1;
                }
                i += 1;
            }
            // netPositionNames is indexed by the byte codes in netPositions for the last summary
            // row.
            string[] netPositionNames = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroVPNetPositionNm"), ref this.LanguageResources);
            // The data loop left row at 14, so this moves to row 15 for the first numeric row.
            row++;
            i = 1;
            while ((int)i <= 7)
            {
                // The byte prints as a plain decimal number; the numeric rows use TextFamily25 at
                // CellFontSize, unlike the name rows.
                cellText = firstValues[(int)i].ToString();
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.CellFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily25;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = cellText;
                table.Children.Add(textBlock);
                i += 1;
            }
            // Row 16 holds secondValues, one number per planet column.
            row++;
            i = 1;
            while ((int)i <= 7)
            {
                cellText = secondValues[(int)i].ToString();
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.CellFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily25;
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = cellText;
                table.Children.Add(textBlock);
                i += 1;
            }
            // Row 17 holds thirdValues.
            row++;
            i = 1;
            while ((int)i <= 7)
            {
                cellText = thirdValues[(int)i].ToString();
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.CellFontSize;
                textBlock.FontFamily = this.Fonts.TextFamily25;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                textBlock.Text = cellText;
                table.Children.Add(textBlock);
                i += 1;
            }
            // Row 18 holds the net position of each planet as a name rather than a number.
            row++;
            i = 1;
            while ((int)i <= 7)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.TextFamily05;
                textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (int)i);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                // For example, if netPositions[3] is 2, column 3 shows netPositionNames[2].
                textBlock.Text = netPositionNames[(int)netPositions[(int)i]];
                table.Children.Add(textBlock);
                i += 1;
            }
            Border border = new Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // row is 18 at this point. The vertical rules cover rows 2 to 19 over 7 columns, and
            // the range rules run from row 3 to row 18 over 8 columns, including the label column.
            int columnCount = 7;
            this.AddVerticalRules(ref table, 2, row + 1, columnCount);
            int[] ruleRows = new int[2];
            ruleRows[0] = 1;
            ruleRows[1] = 2;
            this.AddRowRules(ref table, ruleRows, columnCount + 1, 2);
            this.AddRangeRowRules(ref table, 3, columnCount + 1, row);
            border.Child = table;
            viewbox.Child = border;
            outerGrid.Children.Add(viewbox);
            this.Page.Children.Add(outerGrid);
        }
    }
}

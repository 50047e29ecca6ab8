/*
 * Builds planet-by-planet friendship tables for a printed page as WPF grids. Each method derives
 * font sizes and column widths from the requested table size. It then lays out a two-row title, a
 * header row of nine planet names and nine labelled planet rows. Each of the 81 cells is filled by
 * using a byte from Teva.CallFriendShipCalc as an index into a small array of localized strings.
 * Rules and a border are drawn when enabled, and the grid is appended to Page inside a
 * Fill-stretched Viewbox held by a positioned one-cell grid. The 'T' and 'F' tables differ in the
 * code letter passed to the calculation, the title segment and the strings each byte maps to,
 * while the narrow 'T' builder differs from the wide one in column width and string resource; all
 * three overwrite the same shared scale, font-size and BaseOffset fields at the start of each
 * call.
 */
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents.Serialization;
using System.Windows.Media;
using System.Printing;
using System.Windows;
using DallaRa;

using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the 'T' friendship table with 64-unit columns and adds it to Page. Left and top
        /// go through the Scale helpers, while width and height size both the outer cell and the
        /// inner grid. The finished grid has 10 columns and 12 rows: rows 0 and 1 hold the title,
        /// row 2 the planet headers, and rows 3 through 11 one planet each. Each call appends a new
        /// element to Page, so calling it twice places two tables.
        /// </summary>
        void BuildWideTableT(double tpLeft, double tpRight, double tpTop, double tpBottom, double tableWidth, double tableHeight)
        {
            // BaseOffset is a shared field; every builder in this file sets it to zero first,
            // before ComputeScale or either Scale helper runs.
            BaseOffset = 0;
            // ComputeScale is called ahead of the first read of ScaleX and ScaleY and ahead of
            // ScaleHorizontal and ScaleVertical. It receives the same tableWidth and tableHeight
            // that later size the grids.
            ComputeScale(tableWidth, tableHeight);
            double mLeft = ScaleHorizontal(tpLeft);
            double mTop = ScaleVertical(tpTop);
            // Fonts scale by the smaller of ScaleX and ScaleY, so text never grows faster than either
            // factor. For example, ScaleX 1.2 and ScaleY 0.9 give zz 0.9.
            double zz = ScaleX;
            if (ScaleX > ScaleY) { zz = ScaleY; }
            // Each size adds Padding to its base, multiplies by zz and truncates through the int
            // cast. For example, a base of 10 with Padding 2 at zz 0.9 gives 10.8, stored as 10.
            // These are class fields, so each call overwrites whatever an earlier table set.
            SmallFontSize2 = (int)((BaseSize + Padding) * zz);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * zz);
            LabelFontSize = (int)((LabelBaseSize + Padding) * zz);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * zz);
            CellFontSize = (int)((ValueBaseSize + Padding) * zz);
            //Grid objects initiated
            Grid TAPage = new Grid();
            // The inner grid gets the same width and height as gridPosCell below. Its rows are
            // added with no explicit height, so they default to star sizing and share tableHeight
            // * HeightScale equally. With a height of 600, each of the 12 rows gets 50 units and
            // the two-row title gets 100.
            TAPage.Width = tableWidth * WidthScale;
            TAPage.Height = tableHeight * HeightScale;
            ColumnDefinition col = new ColumnDefinition();
            // Ten fixed columns of 64 * ScaleX each: column 0 holds row labels and columns 1 to 9
            // hold the nine planets. Their total, 640 * ScaleX, is set apart from TAPage.Width; at
            // ScaleX 1.0 the columns take 640 units. Any change to the column count must match the
            // title's column span of 10 and the leftLimit passed to the rule helpers.
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            Viewbox symbolViewbox;
            TextBlock tx;
            // row always holds the index of the last RowDefinition added. Starting at -1 makes the
            // first Add bring it to 0, and after the title, header and nine planet rows it ends at
            // 11.
            int row = -1;
            // This one-cell outer grid places the table on the page through its Margin and fixes
            // its size; the Viewbox inside it fills that single cell.
            Grid gridPosCell = new Grid();
            gridPosCell.RowDefinitions.Add(new RowDefinition());
            gridPosCell.ColumnDefinitions.Add(new ColumnDefinition());
            symbolViewbox = new Viewbox();
            // Only left and top go through ScaleHorizontal and ScaleVertical; right and bottom are passed through
            // unscaled.
            gridPosCell.Margin = new Thickness(mLeft, mTop, tpRight, tpBottom);
            gridPosCell.Width = tableWidth * WidthScale;
            gridPosCell.Height = tableHeight * HeightScale;
            gridPosCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(symbolViewbox, 0);
            Grid.SetColumn(symbolViewbox, 0);
            symbolViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales the content independently in each direction, so the table is stretched
            // to the outer cell's size without keeping its proportions.
            symbolViewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Row 0 Header
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;
            // This is the second title row. Because the title spans rows 0 and 1, the header row
            // added later lands at index 2.
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;

            tx = new TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Spanning rows 0 and 1 and all 10 columns gives the title two twelfths of the height
            // and centres it across the full table width rather than over column 0.
            Grid.SetRow(tx, 0); Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0); Grid.SetColumnSpan(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            // The localized TevaAvakhadaOptNm template is expanded into segments, and segment 9 is
            // the title of this table; the 'F' builder uses segment 10 of the same template.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[9];
            TAPage.Children.Add(tx);

            byte[][] baBoM;
            Teva rm = new Teva();
            // The calculation fills baBoM through the out parameter. The loops below read
            // baBoM[k][j] for k and j from 1 to 9, so both levels need at least 10 entries, and
            // each stored byte is then used as an index into rmType.
            rm.CallFriendShipCalc('T', out baBoM);

            // Maps each calculated byte to display text. Bytes 1 and 3 show segments 1 and 3 of
            // the PrnFriendship template, and bytes 0, 2, 4 and 5 show three Separators joined.
            // The array has six entries, so bytes must stay in 0 to 5; for example, a byte of 3
            // prints segment 3 and a byte of 2 prints the separator triple.
            string[] rmType = new string[] { Separator + Separator + Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[1], Separator + Separator + Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[3], Separator + Separator + Separator, Separator + Separator + Separator };
            byte i, j, k;
            Border cellBorder;
            int leftLimit;

            // This is the header row, index 2.
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;

            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources);

            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.FontSize = HeaderFontSize;
            tx.FontFamily = Fonts.TextFamily08;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tx, row); Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            // The corner cell at row 2, column 0 takes HeaderLabels[0], and the nine planet
            // headers fill columns 1 to 9 beside it.
            tx.Text = HeaderLabels[0];
            TAPage.Children.Add(tx);

            // i runs from 1 to 9 and doubles as the column index, so PlanetNames2 must have
            // entries up to index 9; entry 0 is not read for the headers.
            for (i = 1; i <= 9; i++)
            {
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = HeaderFontSize;
                tx.FontFamily = Fonts.TextFamily08;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tx, row); Grid.SetColumn(tx, i);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[i];
                TAPage.Children.Add(tx);
            }
            // Each pass adds one star row for a planet, with row advancing to 3 on the first pass
            // and 11 on the last, and puts the planet's name in column 0.
            for (j = 1; j <= 9; j++)
            {
                TAPage.RowDefinitions.Add(new RowDefinition()); row++;

                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = LabelFontSize;
                tx.FontFamily = Fonts.TextFamily03;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tx, row); Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[j];
                TAPage.Children.Add(tx);

                // k is both the column and the first index into baBoM, while j is the row and the
                // second index, so the grid shows baBoM transposed. For example, the cell in
                // planet row 2, column 5 reads baBoM[5][2].
                for (k = 1; k <= 9; k++)
                {
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = SmallFontSize2;
                    tx.FontFamily = Fonts.TextFamily05;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tx, row); Grid.SetColumn(tx, k);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    // A byte of 6 or more has no entry in the six-element rmType and raises
                    // IndexOutOfRangeException here, which stops the table before it reaches Page.
                    tx.Text = rmType[baBoM[k][j]].ToString();
                    TAPage.Children.Add(tx);
                }
            }
            // Rules are drawn only when BordersEnabled is set. Otherwise the grid goes straight into the
            // Viewbox with no border.
            if (BordersEnabled)
            {
                // The Border wraps the whole grid in a 1-unit outline in ThemeColor31, with
                // corners rounded by BorderRadius.
                cellBorder = new Border();
                cellBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                cellBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                // leftLimit is 9, the index of the last column.
                leftLimit = 9;
                // The arguments follow the layout above: 2 is the planet-header row, row + 1 is 12
                // (the number of rows defined), and leftLimit is the last column index.
                AddVerticalRules(ref TAPage, 2, row + 1, leftLimit);
                int[] executableRows = new int[] { 1, 2 };
                // Rows 1 and 2 are passed as a list together with leftLimit + 1, which is 10, the
                // column count. AddRangeRowRules then gets 3, the first planet row, and row, which
                // is 11, the last row index.
                AddRowRules(ref TAPage, executableRows, leftLimit + 1, 2);
                AddRangeRowRules(ref TAPage, 3, leftLimit + 1, row);
                cellBorder.Child = TAPage;
                // The nesting runs Viewbox, then Border, then grid, so the outline is stretched
                // together with the table.
                symbolViewbox.Child = cellBorder;
            }
            else
            {
                symbolViewbox.Child = TAPage;
            }
            gridPosCell.Children.Add(symbolViewbox);

            // The method returns nothing; the table reaches the page only through this Add.
            Page.Children.Add(gridPosCell);
        }


        /// <summary>
        /// Builds the 'F' friendship table with the same 64-unit columns, scaling, rows and rules
        /// as the wide 'T' builder. It differs in the code letter passed to CallFriendShipCalc, in
        /// using title segment 10, and in a seven-entry string map that shows five PrnFriendship
        /// segments. Unlike the 'T' builders, it makes no assignment to Latitudes.
        /// </summary>
        void BuildWideTableF(double tpLeft, double tpRight, double tpTop, double tpBottom, double tableWidth, double tableHeight)
        {
            BaseOffset = 0;
            ComputeScale(tableWidth, tableHeight);
            double mLeft = ScaleHorizontal(tpLeft);
            double mTop = ScaleVertical(tpTop);
            double zz = ScaleX;
            if (ScaleX > ScaleY) { zz = ScaleY; }

            SmallFontSize2 = (int)((BaseSize + Padding) * zz);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * zz);
            LabelFontSize = (int)((LabelBaseSize + Padding) * zz);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * zz);
            CellFontSize = (int)((ValueBaseSize + Padding) * zz);
            //Grid objects initiated
            Grid TAPage = new Grid();
            TAPage.Width = tableWidth * WidthScale;
            TAPage.Height = tableHeight * HeightScale;
            ColumnDefinition col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(64 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            Viewbox symbolViewbox;
            TextBlock tx;
            int row = -1;
            Grid gridPosCell = new Grid();
            gridPosCell.RowDefinitions.Add(new RowDefinition());
            gridPosCell.ColumnDefinitions.Add(new ColumnDefinition());
            symbolViewbox = new Viewbox();
            gridPosCell.Margin = new Thickness(mLeft, mTop, tpRight, tpBottom);
            gridPosCell.Width = tableWidth * WidthScale;
            gridPosCell.Height = tableHeight * HeightScale;
            gridPosCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(symbolViewbox, 0);
            Grid.SetColumn(symbolViewbox, 0);
            symbolViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            symbolViewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Row 0 Header
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;

            tx = new TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tx, 0); Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0); Grid.SetColumnSpan(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            // Segment 10 of the title template is used here, one past the segment 9 of the 'T'
            // tables.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[10];
            TAPage.Children.Add(tx);

            byte[][] baBoM;
            Teva rm = new Teva();
            // 'F' selects this table's data. The out array is read as in the 'T' builders, as
            // baBoM[column][row] for values 1 to 9.
            rm.CallFriendShipCalc('F', out baBoM);

            // Seven entries: bytes 1 to 5 map to PrnFriendship segments 0 to 4, one lower than the
            // byte, and bytes 0 and 6 show three Separators joined. For example, a byte of 3
            // prints segment 2 here but segment 3 in the 'T' map. Bytes must stay in 0 to 6.
            string[] rmType = new string[] { Separator + Separator + Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[4], Separator + Separator + Separator };
            byte i, j, k;
            Border cellBorder;
            int leftLimit;

            // This header row is again index 2, as in the 'T' builders, so the rule arguments
            // below stay the same.
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;

            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.FontSize = HeaderFontSize;
            tx.FontFamily = Fonts.TextFamily08;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tx, row); Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = HeaderLabels[0];
            TAPage.Children.Add(tx);

            for (i = 1; i <= 9; i++)
            {
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = HeaderFontSize;
                tx.FontFamily = Fonts.TextFamily08;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tx, row); Grid.SetColumn(tx, i);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[i];
                TAPage.Children.Add(tx);
            }
            for (j = 1; j <= 9; j++)
            {
                TAPage.RowDefinitions.Add(new RowDefinition()); row++;

                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = LabelFontSize;
                tx.FontFamily = Fonts.TextFamily03;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tx, row); Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[j];
                TAPage.Children.Add(tx);

                for (k = 1; k <= 9; k++)
                {
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = SmallFontSize2;
                    tx.FontFamily = Fonts.TextFamily05;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tx, row); Grid.SetColumn(tx, k);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    // This is the same transposed read, row j and column k from baBoM[k][j], but a
                    // byte of 6 is valid here because this map has seven entries.
                    tx.Text = rmType[baBoM[k][j]].ToString();
                    TAPage.Children.Add(tx);
                }
            }
            if (BordersEnabled)
            {
                cellBorder = new Border();
                cellBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                cellBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                leftLimit = 9;
                // The row and column counts match the 'T' table (12 rows, 10 columns), so the rule
                // helpers get identical arguments.
                AddVerticalRules(ref TAPage, 2, row + 1, leftLimit);
                int[] executableRows = new int[] { 1, 2 };
                AddRowRules(ref TAPage, executableRows, leftLimit + 1, 2);
                AddRangeRowRules(ref TAPage, 3, leftLimit + 1, row);
                cellBorder.Child = TAPage;
                symbolViewbox.Child = cellBorder;
            }
            else
            {
                symbolViewbox.Child = TAPage;
            }
            gridPosCell.Children.Add(symbolViewbox);

            Page.Children.Add(gridPosCell);
        }
        
        /// <summary>
        /// Narrow version of the 'T' table: the same rows and rules, with 35-unit columns instead
        /// of 64. The Viewbox then stretches it to tableWidth * WidthScale.
        /// </summary>
        void BuildNarrowTableT(double tpLeft, double tpRight, double tpTop, double tpBottom, double tableWidth, double tableHeight)
        {
            BaseOffset = 0;
            ComputeScale(tableWidth, tableHeight);
            double mLeft = ScaleHorizontal(tpLeft);
            double mTop = ScaleVertical(tpTop);
            double zz = ScaleX;
            if (ScaleX > ScaleY) { zz = ScaleY; }

            SmallFontSize2 = (int)((BaseSize + Padding) * zz);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * zz);
            LabelFontSize = (int)((LabelBaseSize + Padding) * zz);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * zz);
            CellFontSize = (int)((ValueBaseSize + Padding) * zz);
            //Grid objects initiated
            Grid TAPage = new Grid();
            TAPage.Width = tableWidth * WidthScale;
            TAPage.Height = tableHeight * HeightScale;
            ColumnDefinition col = new ColumnDefinition();
            // At 35 * ScaleX per column, the ten columns total 350 * ScaleX, against 640 * ScaleX
            // in the wide builders; at ScaleX 1.0 that is 350 units. TAPage.Width is still
            // tableWidth * WidthScale.
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(35 * ScaleX);
            TAPage.ColumnDefinitions.Add(col);
            Viewbox symbolViewbox;
            TextBlock tx;
            int row = -1;
            Grid gridPosCell = new Grid();
            gridPosCell.RowDefinitions.Add(new RowDefinition());
            gridPosCell.ColumnDefinitions.Add(new ColumnDefinition());
            symbolViewbox = new Viewbox();
            gridPosCell.Margin = new Thickness(mLeft, mTop, tpRight, tpBottom);
            gridPosCell.Width = tableWidth * WidthScale;
            gridPosCell.Height = tableHeight * HeightScale;
            gridPosCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(symbolViewbox, 0);
            Grid.SetColumn(symbolViewbox, 0);
            symbolViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            symbolViewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Row 0 Header
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;
            TAPage.RowDefinitions.Add(new RowDefinition()); row++;

            tx = new TextBlock();
            tx.FontSize = TitleFontSize2;
            tx.FontFamily = Fonts.TextFamily06;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle06);
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tx, 0); Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0); Grid.SetColumnSpan(tx, 10);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            // This uses the same title segment 9 as the wide 'T' table.
            tx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources)[9];
            TAPage.Children.Add(tx);

            byte[][] baBoM;
            Teva rm = new Teva();
            rm.CallFriendShipCalc('T', out baBoM);

            // The layout matches the wide 'T' map, so bytes keep the 0 to 5 range, but the two
            // texts come from segments 1 and 3 of the tFriendship3 resource instead of
            // PrnFriendship.
            string[] rmType = new string[] { Separator + Separator + Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tFriendship3"), ref LanguageResources)[1], Separator + Separator + Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tFriendship3"), ref LanguageResources)[3], Separator + Separator + Separator, Separator + Separator + Separator };
            byte i, j, k;
            Border cellBorder;
            int leftLimit;

            TAPage.RowDefinitions.Add(new RowDefinition()); row++;

            // Latitudes is still filled from PrnFriendship rather than tFriendship3, so it holds
            // the same array the wide 'T' builder stores.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources);

            tx = new TextBlock();
            tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tx.FontSize = HeaderFontSize;
            tx.FontFamily = Fonts.TextFamily08;
            tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
            tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(tx, row); Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tx.VerticalAlignment = VerticalAlignment.Center;
            tx.Text = HeaderLabels[0];
            TAPage.Children.Add(tx);

            for (i = 1; i <= 9; i++)
            {
                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = HeaderFontSize;
                tx.FontFamily = Fonts.TextFamily08;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tx, row); Grid.SetColumn(tx, i);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[i];
                TAPage.Children.Add(tx);
            }
            for (j = 1; j <= 9; j++)
            {
                TAPage.RowDefinitions.Add(new RowDefinition()); row++;

                tx = new TextBlock();
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = LabelFontSize;
                tx.FontFamily = Fonts.TextFamily03;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tx, row); Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = VerticalAlignment.Center;
                tx.Text = PlanetNames2[j];
                TAPage.Children.Add(tx);

                for (k = 1; k <= 9; k++)
                {
                    tx = new TextBlock();
                    tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tx.FontSize = SmallFontSize2;
                    tx.FontFamily = Fonts.TextFamily05;
                    tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    tx.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(tx, row); Grid.SetColumn(tx, k);
                    tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tx.VerticalAlignment = VerticalAlignment.Center;
                    // This is the same transposed read as the wide table: row j and column k show
                    // rmType[baBoM[k][j]].
                    tx.Text = rmType[baBoM[k][j]].ToString();
                    TAPage.Children.Add(tx);
                }
            }
            if (BordersEnabled)
            {
                cellBorder = new Border();
                cellBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                cellBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                cellBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                leftLimit = 9;
                // The rule arguments match the wide builders because the row and column counts are
                // unchanged; only the column widths differ.
                AddVerticalRules(ref TAPage, 2, row + 1, leftLimit);
                int[] executableRows = new int[] { 1, 2 };
                AddRowRules(ref TAPage, executableRows, leftLimit + 1, 2);
                AddRangeRowRules(ref TAPage, 3, leftLimit + 1, row);
                cellBorder.Child = TAPage;
                symbolViewbox.Child = cellBorder;
            }
            else
            {
                symbolViewbox.Child = TAPage;
            }
            gridPosCell.Children.Add(symbolViewbox);

            // The narrow table is appended to Page the same way, as a new element on each call.
            Page.Children.Add(gridPosCell);
        }
    }
}

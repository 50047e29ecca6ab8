/*
 * Builds two print panels for the partial LeoPrinting class and adds each to Page: a chart with a
 * localized heading, and a three-block numbered table that names a planet in each cell. Both
 * methods follow the same path. They reset BaseOffset, call ComputeScale for the panel size, and
 * place a fixed-size outer Grid at the scaled left and top margins. A Viewbox then stretches the
 * content into that Grid. Both methods write the shared font-size field SmallFontSize2, so its
 * value afterwards is whatever the last of them set. Each call appends a new child to
 * Page.Children, and the call order sets the order of those children.
 */
using DallaRa;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Drawing = System.Drawing;
using Forms = System.Windows.Forms;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Markup;
using System.Reflection.Emit;

namespace Horoscope
{
    public partial class LeoPrinting
    {
        /// <summary>
        /// Lays out a two-row panel: a localized heading in a Uniform Viewbox, and below it a
        /// LeoChart in a Fill Viewbox. The chart is sized from the same scale factors as the panel.
        /// </summary>
        private void BuildChartPanel(double left, double right, double top, double bottom, double width, double height)
        {
            double  marginLeft = left;
            double  marginRight = right;
            double  marginTop = top;
            double  marginBottom = bottom;
            double panelWidth = width;
            double panelHeight = height;
            // BaseOffset and the WidthScale/HeightScale fields read below are shared state, so
            // they are reset and recomputed for this panel before any scaled value is taken.
            BaseOffset = 0;
            ComputeScale(panelWidth, panelHeight);
            double  scaledLeft = ScaleHorizontal(marginLeft);
            double  scaledTop = ScaleVertical(marginTop);
            // The heading font uses the larger of the two scale factors, the reverse of the table
            // method. With WidthScale 1.2 and HeightScale 1.45 the scale is 1.45, and a base size
            // of 12 gives (int)17.4 = 17, because the cast truncates.
            double scale = WidthScale;
            if (HeightScale > WidthScale) { scale = HeightScale; }
            SmallFontSize2 = (int)(ChartTitleBaseSize * scale);
            Grid  layoutGrid = new Grid();
            RowDefinition  titleRow = new RowDefinition();
            // The heading row is fixed at font size plus 10, so a 17-point heading gives a 27-unit
            // row. The second row takes the remaining height as a star row.
            titleRow.Height = new GridLength(SmallFontSize2 + 10);
            layoutGrid.RowDefinitions.Add(titleRow);
            layoutGrid.RowDefinitions.Add(new RowDefinition());
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition());
            TextBlock  text;
            StackPanel  panel = new StackPanel();
            Grid  outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Only the left and top margins go through ScaleHorizontal/ScaleVertical. The right
            // and bottom values are used as passed.
            outerGrid.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            outerGrid.Width = panelWidth * WidthScale;
            outerGrid.Height = panelHeight * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(layoutGrid, 0);
            Grid.SetColumn(layoutGrid, 0);
            Viewbox  box = new Viewbox();
            panel = new StackPanel();
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.TextFamily13;
            text.FontWeight = ToFontWeight(Fonts.TextStyle13);
            text.FontStyle = ToFontStyle(Fonts.TextStyle13);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            text.Margin = new Thickness(0, 0, 0, 2);
            // Only the first segment returned by ExpandTemplateSegments is shown as the heading.
            text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShannadiHead"), ref LanguageResources)[0];
            panel.Children.Add(text);
            // Uniform keeps the heading's aspect ratio while it fits the fixed-height first row.
            box.Stretch = Stretch.Uniform;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.Child = panel;
            layoutGrid.Children.Add(box);
            panel = new StackPanel();
            box = new Viewbox();
            Grid.SetRow(box, 1);
            Grid.SetColumn(box, 0);
            // Fill lets the chart's panel be stretched on both axes independently to fill the
            // second row.
            box.Stretch = Stretch.Fill;
            LeoChart chart = new LeoChart();
            chart.SetDesignWidth(panelWidth * WidthScale);
            // The chart's design height leaves out the heading row by subtracting SmallFontSize2 +
            // 10 from panelHeight before scaling. With height 300, heading row 27 and HeightScale
            // 1.45, that is 273 × 1.45 = 395.85.
            chart.SetDesignHeight((panelHeight - (SmallFontSize2 + 10)) * HeightScale);
            // The layout height, unlike the design height above, is the full scaled panel height,
            // heading row included.
            chart.SetLayoutHeight(panelHeight * HeightScale);
            chart.SetOriginX(0);
            chart.SetOriginY(0);
            chart.UseAltTheme = true;
            chart.SetChartTitle(ChartTitle);
            chart.SetColorScheme(ColorScheme);
            chart.SetVarshPhal(varshPhal);
            chart.SetPackageType(GlobalFunction.gPackageType);
            chart.SetLanguage(ChartType);
            // The Padding field is passed here as the chart index. The table method instead adds
            // it to every base font size.
            chart.SetChartIndex(Padding);
            chart.SetTransitFlag(TransitFlag);
            chart.SetVarshYear(StartYear);
            // RefreshChart runs after every setter, so the chart is drawn with the title, scheme,
            // year and flags already applied.
            chart.RefreshChart();
            panel.Children.Add(chart);
            panel.VerticalAlignment = VerticalAlignment.Stretch;
            panel.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
            box.Child = panel;
            layoutGrid.Children.Add(box);
            outerGrid.Children.Add(layoutGrid);
            // The panel becomes visible only once it is appended to Page. Calling this method
            // again adds a second, separate panel.
            Page.Children.Add(outerGrid);
        }
        /// <summary>
        /// Builds a 13-column table with a heading and three blocks. Each block starts with an
        /// empty separator row, then has one row per label from the PrnTripapaLeftHead resource.
        /// Label rows 0 to 2 show running numbers and rows 3 to 5 show planet names taken from the
        /// array filled by CallTripapa.
        /// </summary>
        private void BuildTripapaGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double  marginLeft = left;
            double  marginRight = right;
            double  marginTop = top;
            double  marginBottom = bottom;
            double panelWidth = width;
            double panelHeight = height;
            BaseOffset = 0;
            // ComputeScale must run first because TableWidthScale, TableHeightScale, WidthScale
            // and HeightScale are all read after it.
            ComputeScale(panelWidth, panelHeight);
            double  scaledLeft = ScaleHorizontal(marginLeft);
            double  scaledTop = ScaleVertical(marginTop);
            // The table uses the smaller of its two scale factors, so text sized by it fits both
            // dimensions. With TableWidthScale 0.9 and TableHeightScale 0.8 the scale is 0.8.
            double  scale = TableWidthScale;
            if (TableWidthScale > TableHeightScale) { scale = TableHeightScale; }
            // Every table font is (base + Padding) × scale, truncated to int. With base 10,
            // Padding 2 and scale 0.8 that is (int)9.6 = 9. These values overwrite the shared font
            // fields, including SmallFontSize2 from the chart panel.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            Grid  tableGrid = new Grid();
            tableGrid.Width = panelWidth * WidthScale;
            tableGrid.Height = panelHeight * HeightScale;
            ColumnDefinition  column = new ColumnDefinition();
            // The label column is 100 units wide and each of the 12 data columns after it is 45
            // units, all times TableWidthScale, so the table is 640 × TableWidthScale wide before
            // the Viewbox stretches it.
            column.Width = new GridLength(100 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(45 * TableWidthScale);
            tableGrid.ColumnDefinitions.Add(column);
            // rowIndex always holds the index of the last row added. It starts at -1 so the first
            // Add makes it 0, the heading row.
            int  rowIndex = -1;
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex = rowIndex + 1;
            Grid  outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox  box = new Viewbox();
            outerGrid.Margin = new Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            outerGrid.Width = panelWidth * WidthScale;
            outerGrid.Height = panelHeight * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches the bordered table to the outer Grid's exact size, so rows and
            // columns may scale unevenly.
            box.Stretch = Stretch.Fill;
            int[] tripapa;
            Astrology  astrology = new Astrology();
            // CallTripapa fills tripapa, and its values are used below as indexes into
            // PlanetNames2. The cells read positions 100 to 207, so the array must have at least
            // 208 entries and every value read must be a valid index into PlanetNames2.
            astrology.CallTripapa(out tripapa);
            TextBlock  text;
            text = new TextBlock();
            text.FontSize = TitleFontSize2;
            text.FontFamily = Fonts.TextFamily06;
            text.FontWeight = ToFontWeight(Fonts.TextStyle06);
            text.FontStyle = ToFontStyle(Fonts.TextStyle06);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The heading starts at row 0 and spans two rows and all 13 columns. The second of
            // those rows is the separator row that the first block adds, so the heading also
            // covers it.
            Grid.SetRow(text, rowIndex);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 13);
            text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnTripapaHead"), ref LanguageResources)[0];
            tableGrid.Children.Add(text);
            // The number of labels sets the rows per block. Only label positions 0 to 5 get cell
            // text, and any label after the sixth gets a label with empty cells.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnTripapaLeftHead"), ref LanguageResources);
            int  index;
            // The three arrays hold the unbroken numbers 1 to 108: firstNumbers 1–36,
            // secondNumbers 37–72 and thirdNumbers 73–108. Each array feeds one of the numbered
            // label rows.
            int[] firstNumbers = new int[36];
            int[] secondNumbers = new int[36];
            int[] thirdNumbers = new int[36];
            int  number = 0;
            index = 0;
            for (; index <= 35; index++) { number = number + 1; firstNumbers[index] = number; }
            index = 0;
            for (; index <= 35; index++) { number = number + 1; secondNumbers[index] = number; }
            index = 0;
            for (; index <= 35; index++) { number = number + 1; thirdNumbers[index] = number; }
            // number is reused from here on as the array offset into the number arrays. It is
            // reset and then set per row to block × 12.
            number = 0;
            int  block;
            int  cell;
            for (block = 0; block <= 2; block++)
            {
                // Each block begins with an empty separator row. All rows are default star rows,
                // so with six labels the table has 1 + 3 × (1 + 6) = 22 equal-height rows, and
                // rowIndex ends at 21.
                tableGrid.RowDefinitions.Add(new RowDefinition());
                rowIndex = rowIndex + 1;
                index = 0;
                for (; index <= Latitudes.Length - 1; index++)
                {
                    tableGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex = rowIndex + 1;
                    text = new TextBlock();
                    text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    text.FontSize = LabelFontSize;
                    text.FontFamily = Fonts.TextFamily03;
                    text.FontWeight = ToFontWeight(Fonts.TextStyle03);
                    text.FontStyle = ToFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(text, rowIndex);
                    Grid.SetColumn(text, 0);
                    text.HorizontalAlignment = HorizontalAlignment.Left;
                    text.Margin = new Thickness(LeftMargin, 0, 0, 0);
                    text.VerticalAlignment = VerticalAlignment.Center;
                    text.Text = Latitudes[index];
                    tableGrid.Children.Add(text);
                    // Each block reads the next 12 entries of each number array. In block 1, label
                    // row 1 shows secondNumbers[12..23], which is 49 to 60.
                    number = block * 12;
                    cell = 0;
                    for (; cell <= 11; cell++)
                    {
                        // The TextBlock is created for every cell but is added to the grid only
                        // inside one of the branches below. Label rows past index 5 therefore show
                        // nothing in their cells.
                        text = new TextBlock();
                        Grid.SetRow(text, rowIndex);
                        Grid.SetColumn(text, cell + 1);
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;
                        // Label rows 0 to 2 differ only in which number array they read. All three
                        // use the cell font and the same foreground.
                        if (index == 0)
                        {
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                            text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                            text.Text = firstNumbers[number].ToString();
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            tableGrid.Children.Add(text);
                        }
                        else if (index == 1)
                        {
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                            text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                            text.Text = secondNumbers[number].ToString();
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            tableGrid.Children.Add(text);
                        }
                        else if (index == 2)
                        {
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                            text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                            text.Text = thirdNumbers[number].ToString();
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                            tableGrid.Children.Add(text);
                        }
                        // The planet offset works out to 100 + 36 × block + 12 × (index − 3) +
                        // cell. For example, block 1, label row 4, cell 5 reads tripapa[148 + 5] =
                        // tripapa[153].
                        if (block == 0)
                        {
                            if (index == 3)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[100 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                            else if (index == 4)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[112 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                            else if (index == 5)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[124 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                        }
                        else if (block == 1)
                        {
                            if (index == 3)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[136 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                            else if (index == 4)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[148 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                            else if (index == 5)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[160 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                        }
                        else if (block == 2)
                        {
                            if (index == 3)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[172 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                            else if (index == 4)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[184 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                            else if (index == 5)
                            {
                                text.FontSize = SmallFontSize2;
                                text.FontFamily = Fonts.TextFamily05;
                                text.FontWeight = ToFontWeight(Fonts.TextStyle05);
                                text.FontStyle = ToFontStyle(Fonts.TextStyle05);
                                text.Text = PlanetNames2[tripapa[196 + cell]];
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                tableGrid.Children.Add(text);
                            }
                        }
                        // number advances once per cell, so across the 12 cells it runs from block
                        // × 12 to block × 12 + 11.
                        number = number + 1;
                    }
                }
            }
            Border  border = new Border();
            // The Border always wraps the table. Without ShowBorder it keeps default settings and
            // has no thickness or brush set.
            if (ShowBorder)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            int  columnCount = 12;
            // These calls receive the final row count (rowIndex + 1) and the column count, 12 data
            // columns plus the label column. They must run after all rows are added, and the ref
            // argument passes the same table Grid that is put in the border.
            AddVerticalRules(ref tableGrid, 2, rowIndex + 1, columnCount);
            // The rule call is given row 1, the first separator row, together with all 13 columns.
            AddRowRules(ref tableGrid, new int[] { 1 }, columnCount + 1, 1);
            // The rule call is given rows from 2 up to the last row index.
            AddRangeRowRules(ref tableGrid, 2, columnCount + 1, rowIndex);
            border.Child = tableGrid;
            // The nesting is Viewbox, then Border, then table Grid. The Viewbox's Fill stretch
            // therefore scales the border line together with the table.
            box.Child = border;
            outerGrid.Children.Add(box);
            // The table panel is appended after any panels already on Page, in the shared
            // Page.Children collection.
            Page.Children.Add(outerGrid);
        }
    }
}

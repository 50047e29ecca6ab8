/*
 * Lays out aspect tables for a printed page as WPF visuals. Each builder runs ComputeScale on the
 * page size and sets the shared font-size fields from the smaller of ScaleX and ScaleY. It then
 * fills a Grid of TextBlocks from the three arrays returned by DallaRa.Teva.CallAspectsCalc and
 * appends the result to Page, inside a Viewbox and an outer Grid that carries the margins.
 * BuildWideAspectGrid2 draws data columns for planets 7 to 12, while BuildAspectGrid draws all
 * twelve; both use the same row layout: a two-row title, a name row and a degree row as column
 * headers, then two rows per row planet. RenderHeaderPanel only passes a localized title to
 * AddStretchedTitle.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Builds the narrower table: a label column plus six data columns for planets 7 to 12,
        /// with rows for all twelve planets. width and height drive the scale, and left, right, top
        /// and bottom become the outer margin.
        /// </summary>
        private void BuildWideAspectGrid2(double left, double right, double top, double bottom, double width, double height)
        {
            double leftInput = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            // ComputeScale must run before ScaleHorizontal and ScaleVertical, since it is called first with the page size and
            // the margins are converted only after it.
            ComputeScale(width, height);

            double leftMargin = ScaleHorizontal(leftInput);
            double topMargin = ScaleVertical(top);

            #region //scaling
            double scale = ScaleX;
            // The font scale is ScaleX capped at ScaleY, so fonts never grow past ScaleY even when
            // column widths, which use ScaleX uncapped, keep growing.
            if (ScaleX > ScaleY)
                scale = (double)ScaleY;
            // Each size is (base + Padding) times scale, truncated to int, so with base plus
            // Padding of 10 and scale 1.25 the product 12.5 becomes 12. Every TextBlock below
            // reads these fields, so they must be set before the grid is filled.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            #endregion

            Grid grid = new Grid();
            // grid and outerGrid get the same explicit size. The Viewbox then scales the grid as a
            // picture rather than reflowing it, so font sizes and column widths are scaled again
            // on top of the values set here.
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            #region aCol

            ColumnDefinition column = new ColumnDefinition();
            // Seven columns of 60 times ScaleX each: column 0 holds the row labels, and columns 1
            // to 6 hold planets 7 to 12. With ScaleX 1.5 each column is 90 wide. The title's
            // ColumnSpan of 7 relies on this count.
            column.Width = new GridLength(60d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(60d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(60d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(60d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(60d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(60d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(60d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            #endregion

            #region bRow,Title
            TextBlock textBlock;
            // row holds the index of the last RowDefinition added; starting at -1 makes the first
            // Add leave it at 0.
            int row = -1;


            // Row 0 is the upper title row. The title TextBlock is placed only after row 1 exists,
            // because it spans both.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;

            #endregion

            #region "Main code"


            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            // The margin takes the scaled left and top but right and bottom exactly as passed in;
            // it shrinks the cell the Viewbox fills.
            outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales the table separately across and down to fill
            // that cell, so the table's proportions can change.
            viewbox.Stretch = Stretch.Fill;

            double[] columnDegrees;
            double[][] aspectValues; short[][] aspectTypes;
            DallaRa.Teva calc = new DallaRa.Teva();
            // This table passes 1 and BuildAspectGrid passes 2. All three arrays are read with
            // indices 1 to 12 below, and aspectTypes and aspectValues are indexed [row
            // planet][column planet].
            calc.CallAspectsCalc(1, out aspectTypes, out columnDegrees, out aspectValues);

          
            grid.RowDefinitions.Add(new RowDefinition());
            row++;


            textBlock = new TextBlock();
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily06;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // row is 1 here, so the title sits in row 0 and spans rows 0 and 1, the two rows added
            // so far.
            Grid.SetRow(textBlock, row - 1);
            Grid.SetRowSpan(textBlock, 2);

            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 7);
            // Segment 1 of the expanded PrnAspectStr resource titles this table; BuildAspectGrid
            // uses segment 3 and RenderHeaderPanel segment 2.
            textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectStr"), ref LanguageResources)[ 1];

            grid.Children.Add(textBlock);

            // Rows 2 and 3 are created empty here and filled later by the column loop, which
            // resets row to 2 for the planet-name and degree headers.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;

            grid.RowDefinitions.Add(new RowDefinition());
            row++;


            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAspects"), ref LanguageResources);
            // Each of the twelve planets adds two rows in column 0: its name, then its degree.
            // After the loop the body runs from row 4 to row 27 and row holds 27, the value the
            // rule calls below depend on.
            for (int planet = 1; planet <= 12; planet++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                textBlock.FontSize = (double)LabelFontSize;
                textBlock.FontFamily = Fonts.TextFamily03;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // PlanetNames2 is read with indices 1 to 12, so its entry 0 never appears.
                textBlock.Text = PlanetNames2[planet];
                grid.Children.Add(textBlock);

                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                textBlock.FontSize = (double)CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The degree comes from the shared ActiveSet, not from the arrays returned above,
                // and prints with two decimals, so 7.5 shows as 7.50.
                textBlock.Text = String.Format("{0:F2}", DallaRa.GlobalFunction.ActiveSet.PlanetDegree[planet]);
                grid.Children.Add(textBlock);
            }
            // Only planets 7 to 12 get columns here. columnIndex maps them to grid columns 1 to 6,
            // so planet 9 lands in column 3.
            for (int planet = 7; planet <= 12; planet++)
            {
                  int otherPlanet;
                int columnIndex = planet - 6;
                // Resetting row to 2 lets each column fill the header rows and the body rows that
                // the label loop already created; this loop adds no RowDefinitions.
                row = 2;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, columnIndex);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Column headers here use PlanetNames2, while BuildAspectGrid takes them from the
                // tAspects segments.
                textBlock.Text = PlanetNames2[planet];
                grid.Children.Add(textBlock);
                row++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = (double)CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, columnIndex);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // columnDegrees is indexed by the column planet, and here only entries 7 to 12 are
                // read.
                textBlock.Text = String.Format("{0:F2}", columnDegrees[planet]);
                grid.Children.Add(textBlock);

                // Two rows per row planet: the aspect symbol beside that planet's name and the
                // value beside its degree. For otherPlanet 3, row advances to 8 and 9, matching
                // the label rows 8 and 9 set by the first loop.
                for (otherPlanet = 1; otherPlanet <= 12; otherPlanet++)
                {
                    row++;
                    textBlock = new TextBlock();
                    textBlock.Foreground =new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = (double)SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily05;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, columnIndex);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // The short from aspectTypes is cast to int and used directly as an index into
                    // signNames, so every stored type must be a valid index there.
                    textBlock.Text = signNames[(int)aspectTypes[otherPlanet][planet]];
                    grid.Children.Add(textBlock);
                    row++;
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = (double)CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, columnIndex);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // aspectValues uses the same [row planet][column planet] order as aspectTypes
                    // and also prints with two decimals.
                    textBlock.Text = String.Format("{0:F2}", aspectValues[otherPlanet][planet]);
                    grid.Children.Add(textBlock);
                }
            }

            // The Border is always created and always wraps the grid. BordersEnabled only decides whether it
            // gets a visible stroke and rounded corners; the full table instead skips the Border
            // when BordersEnabled is false.
            Border border = new Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            // columnCount counts only the data columns; the rule calls below pass columnCount + 1,
            // which is 7, the total including the label column.
            int columnCount = 6;
            #region "Horizontal Line #1"
            // row + 1 is 28 here, the number of RowDefinitions in the grid, since row ends at the
            // last index, 27.
            AddVerticalRules(ref grid, 2, (row + 1), columnCount);
            #endregion
            #region "Horizontal Line #2"
            // Rows 1, 2 and 3 cover the lower title row and the two header rows.
            AddRowRules(ref grid, new int[] { 1, 2, 3 }, columnCount + 1, 3);
            #endregion
            #region "Horizontal Line #3"
            // The range starts at 4, the first body row, and ends at row, which is 27, the last.
            AddRangeRowRules(ref grid, 4, columnCount + 1, row);
            #endregion
            // The grid becomes the Border's child and the Border becomes the Viewbox's child, so
            // the Viewbox scales any stroke together with the table.
            border.Child = grid;
            viewbox.Child = border;
            #endregion


            outerGrid.Children.Add(viewbox);

            // Each call appends a new outerGrid to Page without removing anything first, so two
            // calls leave two tables on Page.
            Page.Children.Add(outerGrid);



        }

        private void RenderHeaderPanel(double left, double right, double top, double bottom, double width, double height)
        {
            // Expands the PrnAspectStr resource and hands segment 2, with the margins and size
            // unchanged, to AddStretchedTitle.
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectStr"), ref LanguageResources)[2], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Builds the full table: thirteen columns, with twelve row planets against twelve column
        /// planets, and the same row layout as BuildWideAspectGrid2. Unlike that method, it adds
        /// the Border and the row and column rules only when BordersEnabled is set.
        /// </summary>
        private void BuildAspectGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftInput = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);

            double leftMargin = ScaleHorizontal(leftInput);
            double topMargin = ScaleVertical(top);

            #region //scaling
            // As in BuildWideAspectGrid2, fonts follow the smaller of ScaleX and ScaleY, while
            // column widths use ScaleX alone. With ScaleX 2 and ScaleY 1.5 the columns are 104 and
            // 98 wide, but the fonts grow only by 1.5.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = (double)ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            #endregion

            Grid grid = new Grid();
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            #region aCol

            ColumnDefinition column = new ColumnDefinition();
            // Thirteen columns: a 52-wide label column and twelve 49-wide data columns, all times
            // ScaleX. The title's ColumnSpan of 13 and columnCount of 12 depend on this count.
            column.Width = new GridLength(52d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);


            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);


            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);


            column = new ColumnDefinition();
            column.Width = new GridLength(49d * ScaleX);
            grid.ColumnDefinitions.Add(column);

            #endregion

            #region bRow,Title
            TextBlock textBlock;
            // Same row bookkeeping as the wide table: row is the last added index, so it reaches 0
            // after the next Add.
            int row = -1;


            grid.RowDefinitions.Add(new RowDefinition());
            row++;

            #endregion

            #region "Main code"


            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;

            double[] columnDegrees;
            double[][] aspectValues; short[][] aspectTypes;
            DallaRa.Teva calc = new DallaRa.Teva();
            // Passes 2 where BuildWideAspectGrid2 passes 1. Every index from 1 to 12 is read here,
            // in both dimensions, so each array needs at least 13 entries wherever it is indexed.
            calc.CallAspectsCalc(2, out aspectTypes, out columnDegrees, out aspectValues);
      
          

            grid.RowDefinitions.Add(new RowDefinition());
            row++;

            textBlock = new TextBlock();
            textBlock.FontSize = (double)TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily06;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // row is 1, so the title covers rows 0 and 1 and, with ColumnSpan 13, every column.
            Grid.SetRow(textBlock, row - 1);
            Grid.SetRowSpan(textBlock, 2);

            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 13);
            // Segment 3 of the same resource titles the full table.
            textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectStr"), ref LanguageResources)[3];

            grid.Children.Add(textBlock);

            grid.RowDefinitions.Add(new RowDefinition());
            row++;

            grid.RowDefinitions.Add(new RowDefinition());
            row++;


            // The expanded tAspects segments go into the Latitudes field, so they stay set after
            // this method returns. The column loop reads them from index 0 as column headers.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAspects"), ref LanguageResources);
            // Same label loop as in BuildWideAspectGrid2: two rows per planet in column 0, which
            // leaves row at 27 and the body in rows 4 to 27.
            for (int planet = 1; planet <= 12; planet++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                textBlock.FontSize = (double)LabelFontSize;
                textBlock.FontFamily = Fonts.TextFamily03;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = PlanetNames2[planet];
                grid.Children.Add(textBlock);

                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                textBlock.FontSize = (double)CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = String.Format("{0:F2}", DallaRa.GlobalFunction.ActiveSet.PlanetDegree[planet]);
                grid.Children.Add(textBlock);
            }
            // Here every planet gets a column, and the grid column equals the planet number, 1 to
            // 12, leaving column 0 to the labels.
            for (int planet = 1; planet <= 12; planet++)
            {
                int otherPlanet;

                // Rewinds to the header rows created earlier; this loop only places TextBlocks and
                // adds no RowDefinitions.
                row = 2;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = (double)HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, planet);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Headers are read at planet - 1 because planets count from 1, so planet 1 shows
                // Latitudes[0] and planet 12 shows Latitudes[11].
                textBlock.Text = Latitudes[planet - 1];
                grid.Children.Add(textBlock);
                row++;
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = (double)CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, planet);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = String.Format("{0:F2}", columnDegrees[planet]);
                grid.Children.Add(textBlock);

                // For each column planet, otherPlanet walks rows 4 to 27 in pairs, symbol then
                // value, matching the label rows. The table therefore shows 144 pairs, including
                // each planet against itself.
                for (otherPlanet = 1; otherPlanet <= 12; otherPlanet++)
                {
                    row++;
                    textBlock = new TextBlock();
                    textBlock.Foreground =new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = (double)SmallFontSize2;
                    textBlock.FontFamily = Fonts.TextFamily05;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, planet);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // As in the wide table, the aspect type indexes signNames directly.
                    textBlock.Text = signNames[(int)aspectTypes[otherPlanet][planet]];
                    grid.Children.Add(textBlock);
                    row++;
                    textBlock = new TextBlock();
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = (double)CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, planet);
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Text = String.Format("{0:F2}", aspectValues[otherPlanet][planet]);
                    grid.Children.Add(textBlock);
                }
            }
            // When BordersEnabled is set, the grid gets a Border and the row and column rules. Otherwise the
            // grid goes straight into the Viewbox with no Border and no rules.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new System.Windows.CornerRadius(BorderRadius);

                // Twelve data columns, so the rule calls get 13, the total including the label
                // column, and row + 1, which is 28, the number of rows.
                int columnCount = 12;
                #region "Horizontal Line #1"
                AddVerticalRules(ref grid, 2, (row + 1), columnCount);
                #endregion
                #region "Horizontal Line #2"
                AddRowRules(ref grid, new int[] { 1, 2, 3 }, columnCount + 1, 3);
                #endregion
                #region "Horizontal Line #3"
                AddRangeRowRules(ref grid, 4, columnCount + 1, row);
                #endregion
                border.Child = grid;
                viewbox.Child = border;
                #endregion
            }
            else
            {
                viewbox.Child = grid;
            }
            outerGrid.Children.Add(viewbox);

            // As in the wide table, each call appends a new outerGrid to Page.
            Page.Children.Add(outerGrid);



        }
    }
}

/*
 * Lays out the printed aspect table as two half-page WPF grids. Each grid shows six of the twelve
 * aspect columns beside a label column listing twelve planets with their degrees.
 * BuildFirstHalfGrid and BuildSecondHalfGrid both delegate to BuildAspectHalfGrid and differ only
 * in the first aspect index, 1 or 7. BuildAspectHalfGrid sizes fonts and columns from the scale
 * values, fills cells through AddCell, draws rules, and nests the table in a border, a Viewbox and
 * a margin grid that it appends to Page. PrintAspectPage adds only a stretched page title.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Covers aspects 1 to 6, which land in columns 1 to 6.
        /// </summary>
        private void BuildFirstHalfGrid(double left, double right, double top, double bottom,
        double width, double height)
        {
            BuildAspectHalfGrid(left, right, top, bottom, width, height, 1);
        }

        /// <summary>
        /// Covers aspects 7 to 12; aspect 7 lands in column 1, because the column is the aspect
        /// minus firstAspect plus one.
        /// </summary>
        private void BuildSecondHalfGrid(double left, double right, double top, double bottom,
        double width, double height)
        {
            BuildAspectHalfGrid(left, right, top, bottom, width, height, 7);
        }

        private void PrintAspectPage(double left, double right, double top, double bottom,
        double width, double height)
        {
            string aspectTemplate = LanguageResources.GetString("PrnAspectStr");
            // Segment 4 of the expanded aspect template becomes the page heading, while segment 3
            // of the same template heads each half grid.
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(aspectTemplate, ref LanguageResources)[4],
                left, right, top, bottom, width, height);
        }

        private void BuildAspectHalfGrid(double left, double right, double top, double bottom,
        double width, double height, int firstAspect)
        {
            BaseOffset = 0;
            // ComputeScale runs before ScaleX and ScaleY are read below for the margins, the font
            // sizes and the column widths.
            ComputeScale(width, height);
            // Only left and top are scaled; right and bottom go into the container margin
            // unscaled.
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(top);
            // The smaller of ScaleX and ScaleY is used as the scale, so fonts shrink to fit the
            // tighter dimension.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is (base + Padding) times scale, cast to int so the fraction is dropped: a
            // sum of 10 at scale 0.75 gives 7.5, which is stored as 7.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // Column 0 holds the planet labels and columns 1 to 6 hold the six aspects.
            for (int c = 0; c < 7; c++)
            {
                ColumnDefinition columnDef = new ColumnDefinition();
                // The column width is scaled by ScaleX alone, not by the clamped scale used for the
                // fonts.
                columnDef.Width = new GridLength(60 * ScaleX);
                table.ColumnDefinitions.Add(columnDef);
            }

            // row starts at -1 so the first added RowDefinition makes it 0, and it then tracks the
            // index of the last row added.
            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox box = new Viewbox();
            container.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.Stretch = System.Windows.Media.Stretch.Fill;

            short[][] aspects;
            double[] positions;
            double[][] orbs;
            DallaRa.Teva calc = new DallaRa.Teva();
            // Fills aspects, positions and orbs, which are read below with indices 1 to 12 for
            // both planet and aspect, so each dimension needs at least 13 entries.
            calc.CallAspectsCalc((short)2, out aspects, out positions, out orbs);

            table.RowDefinitions.Add(new RowDefinition());
            row++;
            // The title is placed at row - 1, which is row 0, and AddCell's return value is kept
            // so it can span rows 0 and 1 and all seven columns.
            TextBlock title = AddCell(table,
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAspectStr"), ref LanguageResources)[3],
                GlobalState.DefaultScheme.ThemeColor03, TitleFontSize2, Fonts.TextFamily06,
                GetFontWeight(Fonts.TextStyle06), GetFontStyle(Fonts.TextStyle06), row - 1, 0);
            Grid.SetRowSpan(title, 2);
            Grid.SetColumnSpan(title, 7);

            // Rows 2 and 3 hold each aspect's name and position; the label column leaves them
            // empty.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            // Latitudes receives the aspect names, read at aspect - 1, so the resource must expand
            // to at least 12 segments for the second half grid.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAspects"), ref LanguageResources);

            // Each planet takes two rows, its name at row 2*planet + 2 and its degree just below,
            // so planet 1 uses rows 4 and 5 and planet 12 uses rows 26 and 27.
            for (int planet = 1; planet <= 12; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                AddCell(table, PlanetNames2[planet],
                    GlobalState.DefaultScheme.ThemeColor05, LabelFontSize, Fonts.TextFamily03,
                    GetFontWeight(Fonts.TextStyle03), GetFontStyle(Fonts.TextStyle03), row, 0);

                table.RowDefinitions.Add(new RowDefinition());
                row++;
                AddCell(table, string.Format("{0:F2}", DallaRa.GlobalFunction.ActiveSet.PlanetDegree[planet]),
                    GlobalState.DefaultScheme.ThemeColor05, CellFontSize, Fonts.TextFamily25,
                    GetFontWeight(Fonts.TextStyle03), GetFontStyle(Fonts.TextStyle03), row, 0);
            }

            // row is reset to 2 for every column, so each aspect column fills rows 2 to 27 that
            // the label loop already created; this loop adds no RowDefinitions.
            for (int aspect = firstAspect; aspect < firstAspect + 6; aspect++)
            {
                int column = aspect - firstAspect + 1;
                row = 2;
                AddCell(table, Latitudes[aspect - 1],
                    GlobalState.DefaultScheme.ThemeColor03, HeaderFontSize, Fonts.TextFamily08,
                    GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), row, column);

                row++;
                AddCell(table, string.Format("{0:F2}", positions[aspect]),
                    GlobalState.DefaultScheme.ThemeColor03, CellFontSize, Fonts.TextFamily25,
                    GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), row, column);

                for (int planet = 1; planet <= 12; planet++)
                {
                    row++;
                    // The aspects entry is used as an index into signNames, so it must lie within
                    // that array's range.
                    AddCell(table, signNames[aspects[planet][aspect]],
                        GlobalState.DefaultScheme.ThemeColor10, SmallFontSize2, Fonts.TextFamily05,
                        GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), row, column);

                    row++;
                    AddCell(table, string.Format("{0:F2}", orbs[planet][aspect]),
                        GlobalState.DefaultScheme.ThemeColor10, CellFontSize, Fonts.TextFamily25,
                        GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), row, column);
                }
            }

            Border frame = new Border();
            // Without BordersEnabled, the border is created with no thickness or brush, so it only wraps the
            // table.
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // After the loops row is 27, the last row index, so row + 1 passes the row count 28 to
            // AddVerticalRules.
            int lastColumn = 6;
            AddVerticalRules(ref table, 2, row + 1, lastColumn);
            // AddRowRules gets the explicit rows 1, 2 and 3, and AddRangeRowRules gets 4 and the
            // last row index 27; both receive the column count 7.
            AddRowRules(ref table, new int[] { 1, 2, 3 }, lastColumn + 1, 3);
            AddRangeRowRules(ref table, 4, lastColumn + 1, row);

            // Nesting the table inside the border, the border inside the Viewbox and the Viewbox
            // inside the container lets the Fill stretch scale the whole bordered table to the
            // container's size.
            frame.Child = table;
            box.Child = frame;
            container.Children.Add(box);
            Page.Children.Add(container);
        }

        /// <summary>
        /// Creates one centered TextBlock at the given row and column, adds it to table and returns
        /// it so callers can set spans on it.
        /// </summary>
        private static TextBlock AddCell(Grid table, string text, Color color, int fontSize,
        FontFamily family, FontWeight weight, FontStyle style, int row, int column)
        {
            TextBlock cell = new TextBlock();
            cell.Foreground = new SolidColorBrush(color);
            cell.FontSize = fontSize;
            cell.FontFamily = family;
            cell.FontWeight = weight;
            cell.FontStyle = style;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Text = text;
            table.Children.Add(cell);
            return cell;
        }
    }
}

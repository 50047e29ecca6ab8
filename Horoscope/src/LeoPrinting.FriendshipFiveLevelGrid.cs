/*
 * Builds a printable friendship table on the page as a WPF Grid with a header row and nine planet
 * rows. Each planet row sorts the other planets into five level columns by the byte values that
 * DallaRa.Teva's CallFriendShipCalc returns. ComputeScale runs first, because the table size, the
 * fonts, the column widths and the left and top margins all come from the scale values it leaves
 * in shared fields. The method also writes the shared font-size fields as a side effect. Depending
 * on BordersEnabled, the table is wrapped either in a Border with helper-drawn rules or in thin
 * GridSplitter lines. It then goes into a Viewbox inside a one-cell container Grid, which is
 * appended to Page.Children.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Only width and height feed ComputeScale, and only left and top pass through the scale
        /// helpers. Nothing is returned; the result is the container added to Page at the end, so
        /// each call adds one more table to the page.
        /// </summary>
        void BuildFriendshipGrid2(double left, double right, double top, double bottom, double width, double height)
        {
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;
            // ScaleHorizontal, ScaleVertical, ScaleX and ScaleY are all read only after this call,
            // so the fonts, columns and margins below use the scale set up for this width and
            // height.
            ComputeScale(width, height);
            double scaledLeft = ScaleHorizontal(marginLeft);
            double scaledTop = ScaleVertical(top);
            // Fonts use the smaller of ScaleX and ScaleY, while the column widths below use ScaleX
            // alone. When ScaleY is the smaller factor, the text therefore shrinks more than the
            // columns do.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is (base + Padding) times the smaller scale, and the Int32 cast truncates
            // rather than rounds. For example, a sum of 10 at scale 0.75 gives 7.5, which becomes
            // 7, and any product below 1 becomes 0. TitleFontSize2 and CellFontSize are set here
            // but are not read again in this method.
            SmallFontSize2 = (Int32)((BaseSize + Padding) * scale);
            HeaderFontSize = (Int32)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (Int32)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (Int32)((TitleBaseSize + Padding) * scale);
            CellFontSize = (Int32)((ValueBaseSize + Padding) * scale);
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            // The table and the container below get the same size, width times WidthScale by
            // height times HeightScale.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            // The width units are 40 for the label column and 67 for each of the five level
            // columns, or 375 in total, all times ScaleX. Six columns are defined here, and
            // lastColumn = 5 and the span of 6 below depend on that count.
            column.Width = new GridLength(40.0d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(67.0d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(67.0d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(67.0d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(67.0d * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new GridLength(67.0d * ScaleX);
            table.ColumnDefinitions.Add(column);
            System.Windows.Controls.TextBlock cell;
            // row starts at -1 so that the first increment, for the header, makes it 0. Every row
            // is added as a new RowDefinition with the default star height, so the ten rows share
            // the table height equally.
            Int32 row = -1;
            // The container is a one-row, one-column Grid whose only child is the Viewbox, and its
            // margin decides where the table sits on Page.
            System.Windows.Controls.Grid container = new System.Windows.Controls.Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Only the left and top margins pass through ScaleHorizontal and ScaleVertical, which follow ComputeScale(width,
            // height) above. The right and bottom values are used exactly as they are passed in.
            container.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // These attached values put the viewbox in the container's single cell; they take
            // effect once the viewbox is added to the container at the end.
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales the table separately along each axis to fill
            // its space, so the table can be stretched unevenly rather than keeping its
            // proportions.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            DallaRa.Teva calc = new DallaRa.Teva();
            // friendship comes back through the out parameter and is read below as
            // friendship[other][planet]. The first index is the planet being listed and the second
            // is the row's planet, and a value from 1 to 5 picks a column.
            calc.CallFriendShipCalc('F', out byte[][] friendship);
            // headers[0] and headers[6] each hold three Separators, and headers[1] to headers[5]
            // are segments 0 to 4 of the expanded PrnFriendship resource. That resource must
            // therefore yield at least five segments, or the indexing goes out of range.
            String[] headers = new String[] { Separator + Separator + Separator, GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[2], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[4], Separator + Separator + Separator };
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row = row + 1;
            // All header cells share ThemeColor03, the TextFamily08 family and style and
            // HeaderFontSize, and are centred both ways in their cells.
            cell = new System.Windows.Controls.TextBlock();
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The heading of the label column comes from segment 0 of a different resource,
            // tLatDistSpeed, not from headers.
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLatDistSpeed"), ref LanguageResources)[0];
            table.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 1);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // The headers run in reverse. Column 1, which receives the level-5 planets below,
            // shows headers[5], and column 5, which receives level 1, shows headers[1]. Changing
            // only one of the two orders breaks the match between heading and content.
            cell.Text = headers[5];
            table.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Text = headers[4];
            table.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 3);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Text = headers[3];
            table.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 4);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Text = headers[2];
            table.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily08;
            cell.FontWeight = GetFontWeight(Fonts.TextStyle08);
            cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 5);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Text = headers[1];
            table.Children.Add(cell);
            // Rows 1 to 9 hold one planet each, so after this loop row is 9, the table has ten
            // rows, and row + 1 is the span used for the vertical rules. Planet indexes start at
            // 1, so PlanetNames2, PlanetNames and both dimensions of friendship must have at least ten
            // entries; index 0 is never read.
            for (Byte planet = 1; planet <= 9; planet = (Byte)(planet + 1))
            {
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                row = row + 1;
                cell = new System.Windows.Controls.TextBlock();
                // Planet label cells use ThemeColor05, TextFamily03 and LabelFontSize. Their text
                // comes from PlanetNames2, while the level lists use PlanetNames.
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.FontSize = LabelFontSize;
                cell.FontFamily = Fonts.TextFamily03;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle03);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // The planet name is left-aligned and pushed in by BorderPadLeft + 3, while the header text
                // above it is centred.
                cell.Margin = new System.Windows.Thickness(BorderPadLeft + 3, 0, 0, 0);
                cell.Text = PlanetNames2[planet];
                table.Children.Add(cell);
                // For this row's planet, the five strings collect the names of the planets whose
                // friendship value toward it is 5, 4, 3, 2 or 1. A planet with any other value, 0
                // for instance, appears in no column of this row.
                String level5 = "";
                String level4 = "";
                String level3 = "";
                String level2 = "";
                String level1 = "";
                // The inner loop covers the same planets 1 to 9, including the row's own planet,
                // so friendship[planet][planet] also decides whether that name appears in its own
                // row. Example: in row 2, if friendship[7][2] is 4, then PlanetNames[7] plus a
                // space is appended to level4 and shows up in column 2.
                for (Byte other = 1; other <= 9; other = (Byte)(other + 1))
                {
                    // The branches exclude one another, so each planet is appended to at most one
                    // of the five strings.
                    if (friendship[other][planet] == 5)
                    {
                        level5 = level5 + PlanetNames[other] + " ";
                    }
                    else if (friendship[other][planet] == 4)
                    {
                        level4 = level4 + PlanetNames[other] + " ";
                    }
                    else if (friendship[other][planet] == 3)
                    {
                        level3 = level3 + PlanetNames[other] + " ";
                    }
                    else if (friendship[other][planet] == 2)
                    {
                        level2 = level2 + PlanetNames[other] + " ";
                    }
                    else if (friendship[other][planet] == 1)
                    {
                        level1 = level1 + PlanetNames[other] + " ";
                    }
                }
                // Level cells use ThemeColor10, TextFamily05 and SmallFontSize2, and they stretch
                // across their column and wrap. A long list therefore takes more lines inside the
                // fixed column width instead of widening it.
                cell = new System.Windows.Controls.TextBlock();
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                cell.TextWrapping = System.Windows.TextWrapping.Wrap;
                // Trim drops the trailing space left by the last appended name. A level with no
                // planets gives an empty cell, which is still added, so every planet row gets six
                // children.
                cell.Text = level5.Trim();
                cell.Margin = new System.Windows.Thickness(3, 0, 3, 0);
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                cell.TextWrapping = System.Windows.TextWrapping.Wrap;
                cell.Text = level4.Trim();
                cell.Margin = new System.Windows.Thickness(3, 0, 3, 0);
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                cell.TextWrapping = System.Windows.TextWrapping.Wrap;
                cell.Text = level3.Trim();
                cell.Margin = new System.Windows.Thickness(3, 0, 3, 0);
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                cell.TextWrapping = System.Windows.TextWrapping.Wrap;
                cell.Text = level2.Trim();
                cell.Margin = new System.Windows.Thickness(3, 0, 3, 0);
                table.Children.Add(cell);
                cell = new System.Windows.Controls.TextBlock();
                cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily05;
                cell.FontWeight = GetFontWeight(Fonts.TextStyle05);
                cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                cell.TextWrapping = System.Windows.TextWrapping.Wrap;
                cell.Text = level1.Trim();
                // The last column gets a right margin of 5 instead of 3, which keeps its text a
                // little further from the table's right edge.
                cell.Margin = new System.Windows.Thickness(3, 0, 5, 0);
                table.Children.Add(cell);
            }
            // With BordersEnabled set, a rounded Border forms the outer frame and the helper methods draw
            // the inner rules. Otherwise, thin GridSplitters serve as the lines, and no border is
            // drawn.
            if (BordersEnabled)
            {
                // The Border draws a 1-unit ThemeColor31 outline with BorderRadius corners, and it
                // becomes the Viewbox child in place of the bare table.
                System.Windows.Controls.Border border = new System.Windows.Controls.Border();
                border.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // lastColumn is the index of the sixth column. The helpers are passed row + 1,
                // which is 10, lastColumn + 1, which is 6, and row, which is 9, so adding rows or
                // columns means these values and the column definitions must change together.
                Int32 lastColumn = 5;
                AddVerticalRules(ref table, 0, row + 1, lastColumn);
                // ruledRows lists only row 0, so AddRowRules is handed just the header row, while
                // AddRangeRowRules is handed 1 and row as its bounds for the planet rows.
                Int32[] ruledRows = { 0 };
                AddRowRules(ref table, ruledRows, lastColumn + 1, 1);
                AddRangeRowRules(ref table, 1, lastColumn + 1, row);
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                // Without borders, three 1-unit horizontal splitters span all six columns: one at
                // the top of row 0, one at the top of row 1 under the headers, and one at the
                // bottom of the last row, which is row 9 after the loop.
                System.Windows.Controls.GridSplitter splitter = new System.Windows.Controls.GridSplitter();
                splitter.Height = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 0);
                Grid.SetColumnSpan(splitter, 6);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Height = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Grid.SetRow(splitter, 1);
                Grid.SetColumn(splitter, 0);
                Grid.SetColumnSpan(splitter, 6);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Height = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(splitter, row);
                Grid.SetColumn(splitter, 0);
                Grid.SetColumnSpan(splitter, 6);
                table.Children.Add(splitter);
                // Vertical splitters span row + 1 rows and sit on the left edges of the columns. A
                // final right-aligned one in column 5 marks the table's right edge, and here the
                // table itself becomes the Viewbox child.
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 0);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 1);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 2);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 3);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 3);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 4);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 5);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                splitter = new System.Windows.Controls.GridSplitter();
                splitter.Width = 1.0d;
                splitter.Background = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                splitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(splitter, 0);
                Grid.SetColumn(splitter, 5);
                Grid.SetRowSpan(splitter, row + 1);
                table.Children.Add(splitter);
                viewbox.Child = table;
            }
            // The Viewbox is added only after one of the branches has set its child, and the
            // container is added to Page last, so the whole tree is built before it enters the
            // page.
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }
    }
}

/*
 * Lays out a printable table of planet-to-planet aspects as WPF elements and appends it to Page,
 * either in a thirteen-column wide form with all twelve planets as columns or in a seven-column
 * compact form with only the first six. Both methods follow the same path: derive margins and a
 * font scale, call Teva.CallAspectsCalc for aspect codes, degrees and orbs, then fill a Grid with
 * a spanned title, a left column of planet names and ActiveSet degrees, and one column per planet
 * of aspect-symbol and orb pairs. The Grid is wrapped in a Border, placed in a stretching Viewbox,
 * and that Viewbox sits inside a margined container Grid. The instance font-size fields are
 * shared, and every call overwrites them. The row layout is fixed: grid rows 0 and 1 hold the
 * title, rows 2 and 3 the column headers, and planet n takes rows 2n+2 and 2n+3, so left labels
 * and cell pairs line up by index.
 */
using System;
using System.Windows.Controls;
using System.Windows.Xps.Packaging;
using SW = System.Windows;
using SD = System.Drawing;
using SM = System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Printing;
using System.Xml.Serialization;
using DallaRa;
using Geometry = System.Windows.Media.Geometry;
using LineGeometry = System.Windows.Media.LineGeometry;
using System.Windows.Markup;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds the wide layout, with one label column plus a column for each of the twelve
        /// planets. Left and top are converted through ScaleLeft and ScaleTop, while right and
        /// bottom go into the container margin as given.
        /// </summary>
        private void BuildWideAspectGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            // ComputeScale receives the target width and height and runs before ScaleX, ScaleY,
            // ScaleLeft or ScaleTop are read below.
            ComputeScale(width, height);
            double leftMargin = ScaleLeft(leftValue);
            double topMargin = ScaleTop(top);
            // Text is scaled by the smaller of ScaleX and ScaleY. For example, ScaleX 1.2 and
            // ScaleY 0.9 give 0.9, so fonts suit the tighter axis, while column widths below still
            // use ScaleX.
            double scale = ScaleX;

            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Each size is (base + Padding) times scale, and the int cast truncates it. For
            // example, a sum of 11 at scale 0.9 gives 9.9, which becomes 9. These are shared
            // fields, so a later call for a different size replaces them.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            var table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            // The label column is 52 * ScaleX and is followed by twelve columns of 49 * ScaleX,
            // for 640 * ScaleX in all. Column index n holds planet n in the second loop.
            var column = new ColumnDefinition
            {
                Width = new SW.GridLength(52 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(49 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            // Row always holds the index of the last row definition added, so starting at -1 makes
            // the first add land on 0. Rows use the default star height, so all rows share the
            // table height equally.
            var row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            var container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            var viewbox = new Viewbox();
            container.Margin = new SW.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = SW.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = SW.HorizontalAlignment.Left;
            // Fill scales the table non-uniformly to the Viewbox size, so the fixed column widths
            // act as proportions of the final width.
            viewbox.Stretch = SM.Stretch.Fill;
            var teva = new Teva();
            double[] degrees;
            double[][] orbs;
            short[][] aspects;
            // The results must exist before the loops read them. They are indexed from 1 to 12,
            // and aspects and orbs are read as [row planet][column planet].
            teva.CallAspectsCalc(1, out aspects, out degrees, out orbs);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            TextBlock text;

            text = new TextBlock
            {
                FontSize = TitleFontSize2,
                FontFamily = Fonts.TextFamily06,
                FontWeight = ToFontWeight(Fonts.TextStyle06),
                FontStyle = ToFontStyle(Fonts.TextStyle06),
                HorizontalAlignment = SW.HorizontalAlignment.Center,
                VerticalAlignment = SW.VerticalAlignment.Center,
                Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
            };

            // The title occupies grid rows 0 and 1 through row - 1 and a span of 2, and it spans
            // all 13 columns.
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 13);
            // Only element 1 of the expanded PrnAspectStr segments is shown as the title.
            text.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("PrnAspectStr"), ref ResourceStrings)[1];
            table.Children.Add(text);
            // Rows 2 and 3 are added here so the column headers and degrees of the second loop
            // have rows. Column 0 stays empty in them.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            Latitudes = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("tAspects"), ref ResourceStrings);
            // Only this loop adds row definitions, two per planet: the label at 2n+2 and the
            // degree at 2n+3. Planet 1 takes rows 4 and 5, planet 12 takes rows 26 and 27, and row
            // ends at 27, giving 28 rows.
            for (var planet = 1; planet <= 12; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05),
                    FontSize = LabelFontSize,
                    FontFamily = Fonts.TextFamily03,
                    FontWeight = ToFontWeight(Fonts.TextStyle03),
                    FontStyle = ToFontStyle(Fonts.TextStyle03)
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = SW.HorizontalAlignment.Center;
                text.VerticalAlignment = SW.VerticalAlignment.Center;
                text.Text = PlanetNames2[planet];
                table.Children.Add(text);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                // The left column shows GlobalFunction.ActiveSet.PlanetDegree, not the degrees
                // array from Teva. F2 keeps two decimals, so 123.456 prints as 123.46.
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05),
                    FontSize = CellFontSize,
                    FontFamily = Fonts.TextFamily25,
                    FontWeight = ToFontWeight(Fonts.TextStyle03),
                    FontStyle = ToFontStyle(Fonts.TextStyle03),
                    HorizontalAlignment = SW.HorizontalAlignment.Center,
                    VerticalAlignment = SW.VerticalAlignment.Center,
                    Text = String.Format("{0:F2}", GlobalFunction.ActiveSet.PlanetDegree[planet])
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                table.Children.Add(text);
            }

            // This loop fills one column per planet and adds no rows, placing cells only into the
            // rows created above.
            for (var planet = 1; planet <= 12; planet++)
            {
                // Row is reset to 2 for every column so each column starts at its header row.
                row = 2;
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    FontSize = HeaderFontSize,
                    FontFamily = Fonts.TextFamily08,
                    FontWeight = ToFontWeight(Fonts.TextStyle08),
                    FontStyle = ToFontStyle(Fonts.TextStyle08),
                    HorizontalAlignment = SW.HorizontalAlignment.Center,
                    VerticalAlignment = SW.VerticalAlignment.Center,
                    Text = PlanetNames2[planet]
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                table.Children.Add(text);
                row++;
                // Grid row 3 holds the Teva degree for the column planet.
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    FontSize = CellFontSize,
                    FontFamily = Fonts.TextFamily25,
                    FontWeight = ToFontWeight(Fonts.TextStyle08),
                    FontStyle = ToFontStyle(Fonts.TextStyle08),
                    HorizontalAlignment = SW.HorizontalAlignment.Center,
                    VerticalAlignment = SW.VerticalAlignment.Center,
                    Text = String.Format("{0:F2}", degrees[planet])
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                table.Children.Add(text);

                // For other planet o, the symbol goes to row 2o+2 and the orb to row 2o+3, which
                // are the same rows as that planet's label and degree in column 0. The cell at
                // planet o's row and planet p's column therefore shows aspects[o][p], including
                // the o equal to p diagonal.
                for (var other = 1; other <= 12; other++)
                {
                    row++;
                    // The short aspect code is used directly as an index into signNames, so a code
                    // outside that array's bounds throws IndexOutOfRangeException.
                    text = new TextBlock
                    {
                        Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10),
                        FontSize = SmallFontSize2,
                        FontFamily = Fonts.TextFamily05,
                        FontWeight = ToFontWeight(Fonts.TextStyle05),
                        FontStyle = ToFontStyle(Fonts.TextStyle05),
                        HorizontalAlignment = SW.HorizontalAlignment.Center,
                        VerticalAlignment = SW.VerticalAlignment.Center,
                        Text = signNames[aspects[other][planet]]
                    };

                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, planet);
                    table.Children.Add(text);
                    row++;
                    text = new TextBlock
                    {
                        Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10),
                        FontSize = CellFontSize,
                        FontFamily = Fonts.TextFamily25,
                        FontWeight = ToFontWeight(Fonts.TextStyle05),
                        FontStyle = ToFontStyle(Fonts.TextStyle05),
                        HorizontalAlignment = SW.HorizontalAlignment.Center,
                        VerticalAlignment = SW.VerticalAlignment.Center,
                        Text = String.Format("{0:F2}", orbs[other][planet])
                    };

                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, planet);
                    table.Children.Add(text);
                }
            }

            // With ShowBorders on, the table is framed in ThemeColor31 and ruled. With it off, the
            // table goes straight into the Viewbox and no rules are added.
            if (ShowBorders)
            {
                var border = new Border();
                border.BorderThickness = new SW.Thickness(1, 1, 1, 1);
                border.BorderBrush = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new SW.CornerRadius(BorderRadius);
                var columnCount = 12;

                // After the loops row is 27, so row + 1 equals the 28 row definitions. ColumnCount
                // counts only the planet columns, and columnCount + 1 is all 13 columns.
                AddVerticalRules(ref table, 2, row + 1, columnCount);
                AddRowRules(ref table, new[]
                {
                    1, 2, 3
                }, columnCount + 1, 3);

                // The rules from row 4 up to row 27 cover the planet rows that follow the header
                // block passed in the previous call.
                AddRangeRowRules(ref table, 4, columnCount + 1, row);
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                viewbox.Child = table;
            }

            container.Children.Add(viewbox);
            // Every call appends a new container to Page, so calling twice leaves two tables
            // stacked there.
            Page.Children.Add(container);
        }

        /// <summary>
        /// Builds the compact layout, which follows the wide one except for three things. It has
        /// six planet columns of 60 * ScaleX, the left column still lists all twelve planets, and
        /// the Border and rules are always added.
        /// </summary>
        private void BuildCompactAspectGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double leftMargin = ScaleLeft(leftValue);
            double topMargin = ScaleTop(top);
            double scale = ScaleX;

            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            var table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            // The label column and the six planet columns are each 60 * ScaleX, for 420 * ScaleX
            // in all.
            var column = new ColumnDefinition
            {
                Width = new SW.GridLength(60 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(60 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(60 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(60 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(60 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(60 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition
            {
                Width = new SW.GridLength(60 * ScaleX),
            };

            table.ColumnDefinitions.Add(column);

            // As in the wide form, row tracks the last added row index and all rows share the
            // height equally.
            var row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row++;

            var container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            var viewbox = new Viewbox();
            container.Margin = new SW.Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = SW.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = SW.HorizontalAlignment.Left;
            viewbox.Stretch = SM.Stretch.Fill;
            var teva = new Teva();
            double[] degrees;
            double[][] orbs;
            short[][] aspects;
            // Results are read only for column planets 1 to 6 below, but row planets still run 1
            // to 12.
            teva.CallAspectsCalc(1, out aspects, out degrees, out orbs);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            TextBlock text;

            text = new TextBlock
            {
                FontSize = TitleFontSize2,
                FontFamily = Fonts.TextFamily06,
                FontWeight = ToFontWeight(Fonts.TextStyle06),
                FontStyle = ToFontStyle(Fonts.TextStyle06),
                HorizontalAlignment = SW.HorizontalAlignment.Center,
                VerticalAlignment = SW.VerticalAlignment.Center,
                Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03)
            };

            // The title covers grid rows 0 and 1 and all 7 columns of this layout.
            Grid.SetRow(text, row - 1);
            Grid.SetRowSpan(text, 2);
            Grid.SetColumn(text, 0);
            Grid.SetColumnSpan(text, 7);
            text.Text = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("PrnAspectStr"), ref ResourceStrings)[1];
            table.Children.Add(text);
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            Latitudes = GlobalState.ExpandTemplateSegments(ResourceStrings.GetString("tAspects"), ref ResourceStrings);
            // The left column still lists all twelve planets, so the grid has 28 rows just as in
            // the wide form, and row ends at 27.
            for (var planet = 1; planet <= 12; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05),
                    FontSize = LabelFontSize,
                    FontFamily = Fonts.TextFamily03,
                    FontWeight = ToFontWeight(Fonts.TextStyle03),
                    FontStyle = ToFontStyle(Fonts.TextStyle03)
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = SW.HorizontalAlignment.Center;
                text.VerticalAlignment = SW.VerticalAlignment.Center;
                text.Text = PlanetNames2[planet];
                table.Children.Add(text);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                // As in the wide form, the left-column degree comes from ActiveSet, not from Teva.
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05),
                    FontSize = CellFontSize,
                    FontFamily = Fonts.TextFamily25,
                    FontWeight = ToFontWeight(Fonts.TextStyle03),
                    FontStyle = ToFontStyle(Fonts.TextStyle03),
                    HorizontalAlignment = SW.HorizontalAlignment.Center,
                    VerticalAlignment = SW.VerticalAlignment.Center,
                    Text = String.Format("{0:F2}", GlobalFunction.ActiveSet.PlanetDegree[planet])
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                table.Children.Add(text);
            }

            int other;

            // Only planets 1 to 6 get columns, in columns 1 to 6. Aspects whose column planet is 7
            // to 12 do not appear in this layout.
            for (var planet = 1; planet <= 6; planet++)
            {
                // Each column restarts at header row 2, so the cell pairs align with the left
                // labels as in the wide form.
                row = 2;
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    FontSize = HeaderFontSize,
                    FontFamily = Fonts.TextFamily08,
                    FontWeight = ToFontWeight(Fonts.TextStyle08),
                    FontStyle = ToFontStyle(Fonts.TextStyle08),
                    HorizontalAlignment = SW.HorizontalAlignment.Center,
                    VerticalAlignment = SW.VerticalAlignment.Center,
                    Text = PlanetNames2[planet]
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                table.Children.Add(text);
                row++;
                text = new TextBlock
                {
                    Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    FontSize = CellFontSize,
                    FontFamily = Fonts.TextFamily25,
                    FontWeight = ToFontWeight(Fonts.TextStyle08),
                    FontStyle = ToFontStyle(Fonts.TextStyle08),
                    HorizontalAlignment = SW.HorizontalAlignment.Center,
                    VerticalAlignment = SW.VerticalAlignment.Center,
                    Text = String.Format("{0:F2}", degrees[planet])
                };

                Grid.SetRow(text, row);
                Grid.SetColumn(text, planet);
                table.Children.Add(text);

                // Other still runs 1 to 12, so each of the six columns fills rows 4 to 27 with 24
                // cells.
                for (other = 1; other <= 12; other++)
                {
                    row++;
                    // Again the aspect code indexes signNames directly and must fall within its
                    // bounds.
                    text = new TextBlock
                    {
                        Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10),
                        FontSize = SmallFontSize2,
                        FontFamily = Fonts.TextFamily05,
                        FontWeight = ToFontWeight(Fonts.TextStyle05),
                        FontStyle = ToFontStyle(Fonts.TextStyle05),
                        HorizontalAlignment = SW.HorizontalAlignment.Center,
                        VerticalAlignment = SW.VerticalAlignment.Center,
                        Text = signNames[aspects[other][planet]]
                    };

                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, planet);
                    table.Children.Add(text);
                    row++;
                    text = new TextBlock
                    {
                        Foreground = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10),
                        FontSize = CellFontSize,
                        FontFamily = Fonts.TextFamily25,
                        FontWeight = ToFontWeight(Fonts.TextStyle05),
                        FontStyle = ToFontStyle(Fonts.TextStyle05),
                        HorizontalAlignment = SW.HorizontalAlignment.Center,
                        VerticalAlignment = SW.VerticalAlignment.Center,
                        Text = String.Format("{0:F2}", orbs[other][planet])
                    };

                    Grid.SetRow(text, row);
                    Grid.SetColumn(text, planet);
                    table.Children.Add(text);
                }
            }

            // The Border is created and wraps the table in both cases. ShowBorders only sets its
            // thickness, brush and corner radius, and the default Border thickness of zero draws
            // no outline.
            var border = new Border();

            if (ShowBorders)
            {
                border.BorderThickness = new SW.Thickness(1, 1, 1, 1);
                border.BorderBrush = new SW.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new SW.CornerRadius(BorderRadius);
            }

            // The rules are added whether or not ShowBorders is set, with 6 planet columns, 7
            // columns in all, and row + 1 equal to 28.
            var columnCount = 6;

            AddVerticalRules(ref table, 2, row + 1, columnCount);
            AddRowRules(ref table, new[]
            {
                1, 2, 3
            }, columnCount + 1, 3);

            // The range from row 4 up to row 27 matches the planet rows built by the first loop.
            AddRangeRowRules(ref table, 4, columnCount + 1, row);
            border.Child = table;
            viewbox.Child = border;
            container.Children.Add(viewbox);
            // Like the wide form, each call appends another container to Page.
            Page.Children.Add(container);
        }
    }
}

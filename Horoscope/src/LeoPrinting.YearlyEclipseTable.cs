/*
 * Builds a one-year eclipse table and adds it to Page. BuildEclipseTable reads the solar and lunar
 * eclipse rows for StartYear from two database tables. It lays them out in a six-column WPF Grid:
 * the left three columns hold solar eclipses and the right three hold lunar ones, each row giving
 * a start, an end and the visible places. Both halves begin at the same grid row, so the table is
 * as tall as the longer list. Font sizes and header heights are taken from ScaleX and ScaleY after
 * ComputeScale runs. The grid is then wrapped in a border, a stretching viewbox and a margin
 * container before it joins Page.
 */
using System;
using System.Data;
using System.Resources;
using System.IO.Compression;

using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

using System.Windows;
using System.Text;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using DallaRa;
using CityDB;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        #region particular PrintLayout
        /// <summary>
        /// Only left and top go through ScaleHorizontal and ScaleVertical; right and bottom go into
        /// the container margin as given. widthFactor and heightFactor feed ComputeScale and also
        /// set the table and container size against WidthScale and HeightScale. If the year has no
        /// eclipses of either kind, the method returns before anything is added to Page.
        /// </summary>
        private void BuildEclipseTable(double left, double right, double top, double bottom, double widthFactor, double heightFactor)
        {
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            // This must run before the lines below, because ScaleX and ScaleY are read for every
            // font size and for every column and row size.
            ComputeScale(widthFactor, heightFactor);
            double leftMargin = ScaleHorizontal(leftValue);
            double topMargin = ScaleVertical(top);
            // The scale is the smaller of ScaleX and ScaleY, so fonts never grow past either
            // factor.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is (base + Padding) * scale, truncated to an int. For example, a sum of 10
            // at scale 0.85 gives 8.5, which becomes 8, so small scales can lose nearly a whole
            // point.
            SmallFontSize2 = (int)((BaseSize + Padding)*scale);
            HeaderFontSize = (int)((HeaderFontBase + 1 + Padding)*scale);
            LabelFontSize = (int)((LabelBaseSize + Padding)*scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding)*scale);
            CellFontSize = (int)((ValueBaseSize - 1 + Padding)*scale);
            new Panchang();
            DtType yearStart = default(DtType);
            // Only the Year of yearStart is used below, in both queries. The DateTime constructor
            // throws if StartYear lies outside 1 to 9999.
            var firstDay = new DateTime((short)StartYear, 1, 1);
            yearStart.Day = firstDay.Day;
            yearStart.Month = firstDay.Month;
            yearStart.Year = firstDay.Year;
            // LIKE '%' + year matches every Start_Date whose text ends with the year. For
            // StartYear 2024 the pattern is '%2024'. An eclipse is therefore picked by the year it
            // starts in, and Start_Date must be stored as text ending in the four-digit year.
            var query="Select * from [EclipseSun] where [Start_Date] like '%"+yearStart.Year+"'";
            DataTable solarEclipses = DBModule.GetDataTable(query, "LeoMaster", true);
            query = "Select * from [EclipseMoon] where [Start_Date] like '%" + yearStart.Year + "'";
            DataTable lunarEclipses = DBModule.GetDataTable(query, "LeoMaster", true);
            // The method stops only when both lists are empty. One non-empty list is enough to
            // draw the table, with the other half left blank below its headers.
            if (solarEclipses.Rows.Count == 0)
            {
                if (lunarEclipses.Rows.Count == 0)
                {
                    return;
                }

            }
            // The table size is fixed here. Rows sized with star units share whatever height the
            // two fixed header rows leave.
            var table = new Grid();
            table.Width = widthFactor*WidthScale;
            table.Height = heightFactor*HeightScale;
            var column = new ColumnDefinition();
            // Each half is 80 + 80 + 160 = 320 units wide; at ScaleX 1 the table is 640 wide.
            // The viewbox below stretches this to fit the container.
            column.Width = new GridLength(80d*ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(80d*ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(160d*ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(80d*ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(80d*ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(160d*ScaleX);
            table.ColumnDefinitions.Add(column);
            TextBlock cell;
            // row starts at -1 and is incremented right after each RowDefinition is added, so it
            // always indexes the newest row: 0 for the titles and 1 for the column headers.
            int row = -1;
            var rowDefinition = new RowDefinition();
            table.RowDefinitions.Add(rowDefinition);
            row++;
            var container = new Grid();
            var containerRow = new RowDefinition();
            container.RowDefinitions.Add(containerRow);
            var containerColumn = new ColumnDefinition();
            container.ColumnDefinitions.Add(containerColumn);
            var viewbox = new Viewbox();
            // The left and top margins are scaled values, while the right and bottom margins are
            // the raw parameters.
            container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = widthFactor*WidthScale;
            container.Height = heightFactor*HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Fill scales width and height independently, so the table fills the container even
            // when the two aspect ratios differ.
            viewbox.Stretch = Stretch.Fill;
            string text = "";
            // Both header rows get a fixed 18 * ScaleY. Data rows added later keep the default
            // star height and split the rest equally: for example, a table height of 300 at ScaleY
            // 1 leaves 264 to share among the data rows.
            table.RowDefinitions[row].Height = new GridLength(18d*ScaleY);
            cell = new TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontWeight = FontWeights.Bold;
            cell.FontFamily = Fonts.zby;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 3);
            // The same resource entry is split and indexed for every heading. Element 1 titles
            // columns 0 to 2, which hold the solar rows; element 2 below titles columns 3 to 5,
            // which hold the lunar rows.
            cell.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[1];
            cell.VerticalAlignment = VerticalAlignment.Center;
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontWeight = FontWeights.Bold;
            cell.FontFamily = Fonts.zby;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 3);
            Grid.SetColumnSpan(cell, 3);
            cell.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[2];
            cell.VerticalAlignment = VerticalAlignment.Center;
            table.Children.Add(cell);
            rowDefinition = new RowDefinition();
            table.RowDefinitions.Add(rowDefinition);
            row++;
            table.RowDefinitions[row].Height = new GridLength(18d*ScaleY);
            int half;
            // Both halves get the same three labels (elements 3, 4 and 5) at columns half * 3 + 0,
            // 1 and 2. Half 0 fills columns 0, 1 and 2; half 1 fills columns 3, 4 and 5.
            for (half = 0; half < 2; half++)
            {
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontWeight = FontWeights.Bold;
                cell.FontFamily = Fonts.zby;
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, (half*3));
                cell.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[3];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontWeight = FontWeights.Bold;
                cell.FontFamily = Fonts.zby;
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, ((half*3) + 1));
                cell.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[4];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontWeight = FontWeights.Bold;
                cell.FontFamily = Fonts.zby;
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, ((half*3) + 2));
                cell.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEclipseRpt"), ref LanguageResources)[5];
                table.Children.Add(cell);
            }
            // One date and one time value are reused for every row of both lists. A time is parsed
            // and appended only when its column is non-empty, so a value left over from an earlier
            // row is never printed.
            DtType date = default(DtType);
            TmType time = default(TmType);
            int solarIndex;
            if (solarEclipses.Rows.Count > 0)
            {
                // Each solar eclipse adds its own RowDefinition, so n solar rows occupy grid rows
                // 2 to n + 1.
                for (solarIndex = 0; solarIndex < solarEclipses.Rows.Count; solarIndex++)
                {
                    rowDefinition = new RowDefinition();
                    table.RowDefinitions.Add(rowDefinition);
                    row++;
                    date.StrToDtType(solarEclipses.Rows[solarIndex]["Start_Date"].ToString());
                    // Day and month are zero-padded to two digits, with the time appended after a
                    // space when one is present. For example, day 8, month 4 and time 18:05 give
                    // "08/04 18:05".
                    text = string.Format("{0:D2}/{1:D2}", date.Day, date.Month);
                    if ((solarEclipses.Rows[solarIndex]["Start_Time"].ToString() != ""))
                    {
                        time.StrToTmType(solarEclipses.Rows[solarIndex]["Start_Time"].ToString());
                        text = (text + (" " + string.Format("{0:D2}:{1:D2}", time.Hour, time.Minute)));
                    }
                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.zdx;
                    cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, 0);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.VerticalAlignment = VerticalAlignment.Top;
                    cell.Margin = new Thickness(5d, 0d, 0d, 0d);
                    cell.Text = text;
                    table.Children.Add(cell);
                    date.StrToDtType(solarEclipses.Rows[solarIndex]["End_Date"].ToString());
                    text = string.Format("{0:D2}/{1:D2}", date.Day, date.Month);
                    if ((solarEclipses.Rows[solarIndex]["End_Time"].ToString() != ""))
                    {
                        time.StrToTmType(solarEclipses.Rows[solarIndex]["End_Time"].ToString());
                        text = (text + (" " + string.Format("{0:D2}:{1:D2}", time.Hour, time.Minute)));
                    }
                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.zdx;
                    cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, 1);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.VerticalAlignment = VerticalAlignment.Top;
                    cell.Margin = new Thickness(5d, 0d, 0d, 0d);
                    cell.Text = text;
                    table.Children.Add(cell);
                    // When ChartType is 1, the places cell reads Visible_PlacesH in SmallFontSize2
                    // and Fonts.zbp. Any other value reads Visible_Places in CellFontSize.
                    if (ChartType == 1)
                    {
                        cell = new TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zbp;
                        cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        cell.TextWrapping = TextWrapping.Wrap;
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, 2);
                        cell.HorizontalAlignment = HorizontalAlignment.Left;
                        cell.VerticalAlignment = VerticalAlignment.Top;
                        cell.Margin = new Thickness(3d, 0d, 0d, 0d);
                        // Only an integer value of exactly 1 adds the suffix. The column must hold
                        // something Convert.ToInt32 accepts.
                        if ((Convert.ToInt32(solarEclipses.Rows[solarIndex]["VisibleInIndia"]) == 1))
                        {
                            cell.Text = (solarEclipses.Rows[solarIndex]["Visible_PlacesH"].ToString() + (separatorText + " Hkkjr"));
                        }
                        else
                        {
                            cell.Text = solarEclipses.Rows[solarIndex]["Visible_PlacesH"].ToString();
                        }
                        table.Children.Add(cell);
                    }
                    else
                    {
                        cell = new TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        // Wrapping keeps a long place list inside the 160-unit column instead of
                        // running into the next one.
                        cell.TextWrapping = TextWrapping.Wrap;
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, 2);
                        cell.HorizontalAlignment = HorizontalAlignment.Left;
                        cell.VerticalAlignment = VerticalAlignment.Top;
                        cell.Margin = new Thickness(3d, 0d, 0d, 0d);
                        if ((Convert.ToInt32(solarEclipses.Rows[solarIndex]["VisibleInIndia"]) == 1))
                        {
                            // The non-ChartType-1 branch appends the plain text ", India" where
                            // the other branch appends separatorText and its own suffix.
                            cell.Text = (solarEclipses.Rows[solarIndex]["Visible_Places"].ToString() + ", India");
                        }
                        else
                        {
                            cell.Text = solarEclipses.Rows[solarIndex]["Visible_Places"].ToString();
                        }
                        table.Children.Add(cell);
                    }
                }
            }
            // lastRow holds the highest row index that has a RowDefinition: 1 when there are no
            // solar rows, otherwise n + 1.
            int lastRow = row;
            int lunarIndex;
            if (lunarEclipses.Rows.Count > 0)
            {
                // Resetting row to 1 makes the first lunar eclipse land on row 2, beside the first
                // solar one, instead of below the solar list.
                row = 1;
                for (lunarIndex = 0; lunarIndex < lunarEclipses.Rows.Count; lunarIndex++)
                {
                    row++;
                    // A RowDefinition is added only when a lunar entry steps past the rows already
                    // made. With 1 solar and 3 lunar eclipses, lastRow starts at 2: lunar row 2 is
                    // reused, and rows 3 and 4 are added, leaving lastRow at 4. With 3 solar and 1
                    // lunar, no row is added.
                    if ((lastRow + 1) == row)
                    {
                        rowDefinition = new RowDefinition();
                        table.RowDefinitions.Add(rowDefinition);
                        lastRow = row;
                    }
                    // The lunar start and end cells use the same formatting and font as the solar
                    // ones but go to columns 3 and 4.
                    date.StrToDtType(lunarEclipses.Rows[lunarIndex]["Start_Date"].ToString());
                    text = string.Format("{0:D2}/{1:D2}", date.Day, date.Month);
                    if ((lunarEclipses.Rows[lunarIndex]["Start_Time"].ToString() != ""))
                    {
                        time.StrToTmType(lunarEclipses.Rows[lunarIndex]["Start_Time"].ToString());
                        text = (text + (" " + string.Format("{0:D2}:{1:D2}", time.Hour, time.Minute)));
                    }
                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.zdx;
                    cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, 3);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.VerticalAlignment = VerticalAlignment.Top;
                    cell.Margin = new Thickness(5d, 0d, 0d, 0d);
                    cell.Text = text;
                    table.Children.Add(cell);
                    date.StrToDtType(lunarEclipses.Rows[lunarIndex]["End_Date"].ToString());
                    text = string.Format("{0:D2}/{1:D2}", date.Day, date.Month);
                    if ((lunarEclipses.Rows[lunarIndex]["End_Time"].ToString() != ""))
                    {
                        time.StrToTmType(lunarEclipses.Rows[lunarIndex]["End_Time"].ToString());
                        text = (text + (" " + string.Format("{0:D2}:{1:D2}", time.Hour, time.Minute)));
                    }
                    cell = new TextBlock();
                    cell.FontSize = CellFontSize;
                    cell.FontFamily = Fonts.zdx;
                    cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, 4);
                    cell.HorizontalAlignment = HorizontalAlignment.Left;
                    cell.VerticalAlignment = VerticalAlignment.Top;
                    cell.Margin = new Thickness(5d, 0d, 0d, 0d);
                    cell.Text = text;
                    table.Children.Add(cell);
                    // The places cell follows the same ChartType and VisibleInIndia rules as the
                    // solar half, in column 5.
                    if (ChartType == 1)
                    {
                        cell = new TextBlock();
                        cell.FontSize = SmallFontSize2;
                        cell.FontFamily = Fonts.zbp;
                        cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        cell.TextWrapping = TextWrapping.Wrap;
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, 5);
                        cell.HorizontalAlignment = HorizontalAlignment.Left;
                        cell.VerticalAlignment = VerticalAlignment.Top;
                        cell.Margin = new Thickness(3d, 0d, 0d, 0d);
                        if ((Convert.ToInt32(lunarEclipses.Rows[lunarIndex]["VisibleInIndia"]) == 1))
                        {
                            cell.Text = (lunarEclipses.Rows[lunarIndex]["Visible_PlacesH"].ToString() + (separatorText + " Hkkjr"));
                        }
                        else
                        {
                            cell.Text = lunarEclipses.Rows[lunarIndex]["Visible_PlacesH"].ToString();
                        }
                        table.Children.Add(cell);
                    }
                    else
                    {
                        cell = new TextBlock();
                        cell.FontSize = CellFontSize;
                        cell.FontFamily = Fonts.zdx;
                        cell.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        cell.TextWrapping = TextWrapping.Wrap;
                        Grid.SetRow(cell, row);
                        Grid.SetColumn(cell, 5);
                        cell.HorizontalAlignment = HorizontalAlignment.Left;
                        cell.VerticalAlignment = VerticalAlignment.Top;
                        cell.Margin = new Thickness(3d, 0d, 0d, 0d);
                        if ((Convert.ToInt32(lunarEclipses.Rows[lunarIndex]["VisibleInIndia"]) == 1))
                        {
                            cell.Text = (lunarEclipses.Rows[lunarIndex]["Visible_Places"].ToString() + ", India");
                        }
                        else
                        {
                            cell.Text = lunarEclipses.Rows[lunarIndex]["Visible_Places"].ToString();
                        }
                        table.Children.Add(cell);
                    }
                }
            }
            // This leaves row at the last row index of the table, whichever list was longer. Every
            // line below uses row to size its span.
            if ((lastRow > row))
            {
                row = lastRow;
            }
            Border line;
            int ruleRow;
            // These draw a thin line along the bottom of the title row and the header row, across
            // all six columns.
            for (ruleRow = 0; ruleRow < 2; ruleRow++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0d, 0.5, 0d, 0.5);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, ruleRow);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 6);
                table.Children.Add(line);
            }
            int[] columns;
            int i, j;
            Border frame;
            int lastColumn;
            var splitColumns = new int[] {2};
            columns = splitColumns;
            // The line on the right edge of column 2 divides the solar half from the lunar half.
            // It runs from row 0 through row, which is row + 1 rows, so it also splits the two
            // titles.
            for (i = 0; i < columns.Length; i++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 0);
                Grid.SetColumn(line, columns[i]);
                Grid.SetRowSpan(line, (row + 1));
                table.Children.Add(line);
            }
            // The column dividers inside each half start at row 1 and span row rows, so they cover
            // rows 1 to row and skip the title row, where each title spans three columns. For
            // example, with row 5 they cover rows 1 to 5.
            columns = new int[] {0, 1, 3, 4};
            for (j = 0; j < columns.Length; j++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 1);
                Grid.SetColumn(line, columns[j]);
                Grid.SetRowSpan(line, row);
                table.Children.Add(line);
            }
            // Without BordersEnabled, separate lines supply the outer right and left edges and the
            // bottom edge of the last row; the top is already drawn by the rule under row 0.
            if (!BordersEnabled)
            {
                line = new Border();
                line.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 0);
                Grid.SetColumn(line, 5);
                Grid.SetRowSpan(line, (row + 1));
                table.Children.Add(line);
                line = new Border();
                line.BorderThickness = new Thickness(1d, 0d, 0d, 0d);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, 0);
                Grid.SetColumn(line, 0);
                Grid.SetRowSpan(line, (row + 1));
                table.Children.Add(line);
                line = new Border();
                line.BorderThickness = new Thickness(0d, 0.5, 0d, 0.5);
                line.CornerRadius = new CornerRadius(BorderRadius);
                line.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(line, row);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 6);
                table.Children.Add(line);
            }
            // A plain Border is created in both cases so that the table always has the same
            // parent, whether or not an outline is drawn.
            frame = new Border();
            // With BordersEnabled set, the frame draws the whole rounded outline instead, so the edge lines
            // above are left out to avoid doubling.
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                frame.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // lastColumn + 1 is the column count, 6. row is passed as the last row index.
            lastColumn = 5;
            // The call takes the table by reference and runs after every cell and line has been
            // added, before the table is placed into the frame.
            AddRangeRowRules(ref table, 3, (lastColumn + 1), row);
            // The finished table goes into the frame, then the viewbox, then the container, and
            // last onto Page. The container's margin and size therefore place the whole table on
            // the page.
            frame.Child = table;
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            Page.Children.Add(container);
        }
        #endregion
    }
}

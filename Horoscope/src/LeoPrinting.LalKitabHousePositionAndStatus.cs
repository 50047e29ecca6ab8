/*
 * Builds two four-column tables as WPF visual trees and appends each one to Page.
 * BuildStandardChart fills twelve numbered rows from fixed byte tables indexed from 0.
 * BuildStatusChart fills them from fixed tables indexed 1 to 12, plus a per-row flag array that
 * LalKitab.CallLkHouseStatus fills. Both methods follow the same path: reset BaseOffset, compute
 * the scale from the requested size, write font sizes into shared instance fields, and lay out
 * header rows from a localized template split into segments. They then add rule lines and wrap the
 * grid in a Border, a Viewbox and an outer positioned Grid, with planet codes turned into text
 * through PlanetNames2.
 */
using DallaRa;
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Appends one positioned table of 14 rows to Page: two header rows, then rows for 1 to 12.
        /// Each call adds a new panel and removes nothing already there. It overwrites the shared
        /// font-size fields and Latitudes, so anything read from them afterwards sees this call's
        /// values.
        /// </summary>
        private void BuildStandardChart(double left, double right, double top, double bottom, double width, double height)
        {
            double l = left, rt = right, t = top, btm = bottom;
            BaseOffset = 0;
            // ScaleX, ScaleY and the two Scale helpers are read only after this runs with the
            // current width and height, so this call has to stay first.
            ComputeScale(width, height);
            double x_x = ScaleHorizontal(l), y_y = ScaleVertical(t);
            double scale = ScaleX;
            // The scale is min(ScaleX, ScaleY), so fonts stop growing past ScaleY. For example,
            // with ScaleX 1.5 and ScaleY 1.2, a base of 10 plus a Padding of 2 gives (12 * 1.2)
            // = 14.4, which the int cast truncates to 14.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // These sizes are stored on the instance rather than in locals, so they stay set after
            // the method returns.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            Grid gr = new Grid();
            // The grid has a fixed size, and the Viewbox below with Stretch.Fill scales it to the
            // outer box. The column widths (50 + 3 * 100 = 350 units of ScaleX) therefore set
            // proportions, not final size, and the aspect ratio can change.
            gr.Width = width * WidthScale;
            // Every RowDefinition added below keeps the default star height, so the 14 rows share
            // this height equally; with a grid height of 700, each row gets 50.
            gr.Height = height * HeightScale;
            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(50 * ScaleX);
            gr.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cd);

            TextBlock txtBlk;
            int i = -1;

            // The outer grid only places the chart on the page: it carries the margin and size and
            // holds a single Viewbox cell.
            Grid u1Grd = new Grid();
            u1Grd.RowDefinitions.Add(new RowDefinition());
            u1Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewStr = new Viewbox();
            // Only left and top go through ScaleHorizontal/ScaleVertical. Right and bottom are used raw as margins.
            u1Grd.Margin = new Thickness(x_x, y_y, right, bottom);
            u1Grd.Width = width * WidthScale;
            u1Grd.Height = height * HeightScale;
            u1Grd.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewStr, 0);
            Grid.SetColumn(viewStr, 0);
            viewStr.HorizontalAlignment = HorizontalAlignment.Left;
            // With Fill, the Viewbox stretches the Border and the chart grid on both axes to the
            // outer cell, independently of each other.
            viewStr.Stretch = Stretch.Fill;

            byte[] pos = null;
            LalKitab lk = new LalKitab();
            lk.CallLkHouseStatus(ref pos);
            // Four parallel tables of 12 entries, one per row, read with n1 - 1. A zero in n means
            // that row's middle cell has only one name. Every other entry is an index into
            // PlanetNames2.
            byte[] hsn = {1, 5, 3, 2, 5, 4, 6, 3, 5, 7, 7, 5};
            byte[] n = {0, 0, 0, 0, 0, 9, 4, 7, 0, 0, 0, 8};
            byte[] a = {3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5};
            byte[] c = {3, 2, 4, 2, 1, 9, 6, 2, 7, 7, 5, 8};
            // The template must expand to at least seven segments: 0 to 3 head the columns of row
            // 0, and 4 to 6 fill row 1.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKHousePosition"), ref LanguageResources);
            gr.RowDefinitions.Add(new RowDefinition());
            i++;
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 0);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            // Header cells repeat the same font, style, color and centering; only the row, the
            // column and the segment index change from block to block.
            txtBlk.Text = Latitudes[0];
            gr.Children.Add(txtBlk);

            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 1);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[1];
            gr.Children.Add(txtBlk);

            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 2);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[2];
            gr.Children.Add(txtBlk);

            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 3);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[3];
            gr.Children.Add(txtBlk);

            // Row 1 has text in columns 0, 2 and 3 only, and column 1 stays empty.
            gr.RowDefinitions.Add(new RowDefinition());
            i++;
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 0);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[4];
            gr.Children.Add(txtBlk);
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 2);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[5];
            gr.Children.Add(txtBlk);
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 3);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[6];
            gr.Children.Add(txtBlk);

            // Resetting to 0 and then incrementing leaves i at 1, the index of the last header
            // row, so the loop's first increment lands on row 2.
            i = 0;
            string abbr = "";
            i++;
            // For each n1 the loop adds one row and four cells. Column 0 gets the number n1 in the
            // cell font, and columns 1 to 3 get planet names in the smaller font. After the loop,
            // i is 13.
            for (int n1 = 1; n1 <= 12; n1++)
            {
                gr.RowDefinitions.Add(new RowDefinition());
                i++;
                txtBlk = new TextBlock();
                txtBlk.FontSize = CellFontSize;
                txtBlk.FontFamily = Fonts.TextFamily25;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle03);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 0);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                txtBlk.Text = Convert.ToString(n1);
                gr.Children.Add(txtBlk);

                txtBlk = new TextBlock();
                txtBlk.FontSize = SmallFontSize2;
                txtBlk.FontFamily = Fonts.TextFamily05;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 1);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                // For n1 = 1 this reads a[0] = 3, so the cell shows PlanetNames2[3].
                txtBlk.Text = PlanetNames2[a[n1 - 1]];
                gr.Children.Add(txtBlk);
                // For n1 = 6, n[5] is 9, so the cell reads PlanetNames2[4] + separatorText +
                // PlanetNames2[9]. For n1 = 1, n[0] is 0, so it reads just PlanetNames2[1].
                if (n[n1 - 1] != 0)
                {
                    abbr = PlanetNames2[hsn[n1 - 1]] + separatorText + PlanetNames2[n[n1 - 1]];
                }
                else
                {
                    abbr = PlanetNames2[hsn[n1 - 1]];
                }
                txtBlk = new TextBlock();
                txtBlk.FontSize = SmallFontSize2;
                txtBlk.FontFamily = Fonts.TextFamily05;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 2);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                txtBlk.Text = abbr;
                gr.Children.Add(txtBlk);

                txtBlk = new TextBlock();
                txtBlk.FontSize = SmallFontSize2;
                txtBlk.FontFamily = Fonts.TextFamily05;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 3);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                // Column 3 always holds one name; unlike column 2, no pairing happens here.
                txtBlk.Text = PlanetNames2[c[n1 - 1]];
                gr.Children.Add(txtBlk);
            }
            Border bd = new Border();
            // Without BordersEnabled the Border is still there as a wrapper, but it has no thickness, brush
            // or corner radius, so nothing is drawn.
            if (BordersEnabled == true)
            {
                bd.BorderThickness = new Thickness(1, 1, 1, 1);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.CornerRadius = new CornerRadius(BorderRadius);
            }
            // bnds is the highest column index (3); bnds + 1, 4, is passed as the column count to
            // the row-rule helpers.
            int bnds = 3;
            // i + 1 is 14 here, the number of rows created, so the vertical rules are given the
            // full row range starting at row 0.
            AddVerticalRules(ref gr, 0, i + 1, bnds);
            int[] index = new int[1];
            index[0] = 1;
            // A single-entry index array selects row 1, the second header row, for its own rule.
            AddRowRules(ref gr, index, bnds + 1, 1);
            // Range rules run from row 2 through i (13), covering every numbered row.
            AddRangeRowRules(ref gr, 2, bnds + 1, i);
            // The nesting, from the inside out: chart grid, Border, Viewbox, outer grid, Page. The
            // outer grid is attached to Page last, once the tree is fully built.
            bd.Child = gr;
            viewStr.Child = bd;
            u1Grd.Children.Add(viewStr);
            Page.Children.Add(u1Grd);
        }



        /// <summary>
        /// Builds the same 14-row layout as BuildStandardChart. Column 1 comes from a flag array,
        /// and the other two data columns may show one name, a pair or a placeholder. Like
        /// BuildStandardChart, it overwrites the shared font fields and Latitudes, then appends a
        /// new panel to Page.
        /// </summary>
        private void BuildStatusChart(double left, double right, double top, double bottom, double width, double height)
        {
            double l = left, rt = right, t = top, btm = bottom;
            BaseOffset = 0;
            // As in BuildStandardChart, the scale values are read only after this call, so the
            // order has to stay.
            ComputeScale(width, height);
            double x_x = ScaleHorizontal(l), y_y = ScaleVertical(t);
            // The scale is capped the same way as in BuildStandardChart: min(ScaleX, ScaleY),
            // truncated to int after multiplying.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // These five assignments update shared fields. This method's cells only use
            // HeaderFontSize, CellFontSize and SmallFontSize2.
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);

            Grid gr = new Grid();
            // The first column is 60 units wide here against 50 in the position table. The total
            // is 360 times ScaleX, which the Viewbox then stretches to fit.
            gr.Width = width * WidthScale;
            gr.Height = height * HeightScale;
            ColumnDefinition cd = new ColumnDefinition();
            cd.Width = new GridLength(60 * ScaleX);
            gr.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cd);
            cd = new ColumnDefinition();
            cd.Width = new GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cd);

            TextBlock txtBlk;
            int i = -1;

            // The outer grid, Viewbox and margin are set up exactly as in BuildStandardChart, so
            // both charts are placed by the same left, top, right and bottom rules.
            Grid u1Grd = new Grid();
            u1Grd.RowDefinitions.Add(new RowDefinition());
            u1Grd.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewStr = new Viewbox();
            u1Grd.Margin = new Thickness(x_x, y_y, right, bottom);

            u1Grd.Width = width * WidthScale;
            u1Grd.Height = height * HeightScale;
            u1Grd.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewStr, 0);
            Grid.SetColumn(viewStr, 0);
            viewStr.HorizontalAlignment = HorizontalAlignment.Left;
            viewStr.Stretch = Stretch.Fill;

            byte[] pos = null;
            LalKitab lk = new LalKitab();
            // pos is read with n1 from 1 to 12, so this call must leave it non-null with at least
            // 13 entries. Indexing a null array would throw NullReferenceException in the loop.
            lk.CallLkHouseStatus(ref pos);
            // These tables have 13 entries and are read directly with n1, so index 0 is only
            // padding. Each pair works the same way: h with n feeds column 2, and a with c feeds
            // column 3. A zero in the first array of a pair means that the row has no name in that
            // column.
            byte[] h = { 0, 1, 2, 8, 5, 0, 4, 7, 0, 9, 3, 0, 6 };
            byte[] n = { 0, 0, 0, 0, 0, 0, 8, 0, 0, 0, 0, 0, 9 };
            byte[] a = { 0, 7, 0, 9, 3, 0, 6, 1, 2, 8, 5, 0, 4 };
            byte[] c = { 0, 0, 0, 0, 0, 0, 9, 0, 0, 0, 0, 0, 8 };
            // Row 0 column 0 and row 1 column 0 take segments 0 and 4 of the position template.
            // Latitudes is then replaced before the other headers are written.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKHousePosition"), ref LanguageResources);
            gr.RowDefinitions.Add(new RowDefinition());
            i++;
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 0);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[0];
            gr.Children.Add(txtBlk);
            gr.RowDefinitions.Add(new RowDefinition());
            i++;
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 0);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[4];
            gr.Children.Add(txtBlk);

            // This sets i back to row 0, so the three status headers below go next to the first
            // header cell, in columns 1 to 3.
            i = 0;
            // The status template must expand to at least four segments; only 1 to 3 are used.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKHouseStatus"), ref LanguageResources);
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 1);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[1];
            gr.Children.Add(txtBlk);
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 2);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[2];
            gr.Children.Add(txtBlk);
            txtBlk = new TextBlock();
            txtBlk.FontSize = HeaderFontSize;
            txtBlk.FontFamily = Fonts.TextFamily08;
            txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtBlk, i);
            Grid.SetColumn(txtBlk, 3);
            txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
            txtBlk.VerticalAlignment = VerticalAlignment.Center;
            txtBlk.Text = Latitudes[3];
            gr.Children.Add(txtBlk);

            // Row 1 keeps only the one header cell in column 0. The increment makes i 1 again, so
            // the loop starts writing at row 2.
            string abbr = "";
            i++;
            for (int n1 = 1; n1 <= 12; n1++)
            {
                gr.RowDefinitions.Add(new RowDefinition());
                i++;
                txtBlk = new TextBlock();
                txtBlk.FontSize = CellFontSize;
                txtBlk.FontFamily = Fonts.TextFamily25;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle03);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 0);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                txtBlk.Text = Convert.ToString(n1);
                gr.Children.Add(txtBlk);
                // Only a flag value of exactly 1 shows akso[0]. Zero or any other value gives two
                // Separator strings.
                if (pos[n1] == 1)
                {
                    abbr = akso[0];
                }
                else
                {
                    abbr = Separator + Separator;
                }
                txtBlk = new TextBlock();
                txtBlk.FontSize = SmallFontSize2;
                txtBlk.FontFamily = Fonts.TextFamily05;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 1);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                txtBlk.Text = abbr;
                gr.Children.Add(txtBlk);
                // Three cases. If n1 = 6, n[6] is 8 and h[6] is 4, giving PlanetNames2[4] +
                // separatorText + PlanetNames2[8]. If n1 = 1, n[1] is 0 and h[1] is 1, giving
                // PlanetNames2[1]. If n1 = 5, both are 0, giving the two-Separator placeholder.
                if (n[n1] != 0)
                {
                    abbr = PlanetNames2[h[n1]] + separatorText + PlanetNames2[n[n1]];
                }
                else if (h[n1] != 0)
                {
                    abbr = PlanetNames2[h[n1]];
                }
                else
                {
                    abbr = Separator + Separator;
                }
                txtBlk = new TextBlock();
                txtBlk.FontSize = SmallFontSize2;
                txtBlk.FontFamily = Fonts.TextFamily05;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 2);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                txtBlk.Text = abbr;
                gr.Children.Add(txtBlk);
                // The same three-way choice applied to a and c. For n1 = 12, c[12] is 8 and a[12]
                // is 4, so the pair is PlanetNames2[4] + separatorText + PlanetNames2[8]. For n1 =
                // 2, a[2] is 0 and c[2] is 0, so the placeholder shows.
                if (c[n1] != 0)
                {
                    abbr = PlanetNames2[a[n1]] + separatorText + PlanetNames2[c[n1]];
                }
                else if (a[n1] != 0)
                {
                    abbr = PlanetNames2[a[n1]];
                }
                else
                {
                    abbr = Separator + Separator;
                }
                txtBlk = new TextBlock();
                txtBlk.FontSize = SmallFontSize2;
                txtBlk.FontFamily = Fonts.TextFamily05;
                txtBlk.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtBlk.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txtBlk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtBlk, i);
                Grid.SetColumn(txtBlk, 3);
                txtBlk.HorizontalAlignment = HorizontalAlignment.Center;
                txtBlk.VerticalAlignment = VerticalAlignment.Center;
                txtBlk.Text = abbr;
                gr.Children.Add(txtBlk);
            }
            Border bd = new Border();
            // As in BuildStandardChart, the Border always wraps the grid. The thickness, brush and
            // radius are set only when BordersEnabled is true.
            if (BordersEnabled == true)
            {
                bd.BorderThickness = new Thickness(1, 1, 1, 1);
                bd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bd.CornerRadius = new CornerRadius(BorderRadius);
            }
            int bnds = 3;
            // The rule calls use the same arguments as in BuildStandardChart: i is 13 after the
            // loop, so the vertical rules cover 14 rows.
            AddVerticalRules(ref gr, 0, i + 1, bnds);
            int[] index = new int[1];
            index[0] = 1;
            AddRowRules(ref gr, index, bnds + 1, 1);
            // The range rules cover rows 2 through 13, the twelve numbered rows, and row 1 gets
            // its own rule from the call above.
            AddRangeRowRules(ref gr, 2, bnds + 1, i);

            bd.Child = gr;
            viewStr.Child = bd;
            u1Grd.Children.Add(viewStr);
            // The tree is attached only after the rules and the Border are in place, matching the
            // order in BuildStandardChart.
            Page.Children.Add(u1Grd);
        }
    }
}

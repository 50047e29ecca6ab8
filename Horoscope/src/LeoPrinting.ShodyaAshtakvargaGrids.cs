/*
 * Lays out printed page blocks on the shared Page panel. Two methods build a table of three
 * per-planet totals, read from the ActiveSet arrays RASHIPINDA, GRAHAPINDA and SHODYAPINDA, and a
 * third adds a stretched title for the aspect section. Both table methods follow the same path.
 * ComputeScale fixes the scale for the block's width and height, and the shared font-size fields
 * are recalculated from it. A six-row grid is then filled with localized labels and values,
 * wrapped in a Viewbox inside a positioned outer grid, and appended to Page. OptAshtakVarga picks
 * both the column layout and the first planet index, so the table switches between eight and seven
 * value columns in step.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Printing;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using DallaRa;
using System.Data;
using System.Resources;

using CityDB;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the point table as a WPF grid inside a Viewbox and adds it to Page. Column 0
        /// holds the row labels and each further column holds one planet. Row 0 and row 1 hold the
        /// title, row 2 the planet names, and rows 3 to 5 the three totals. Rules and the border
        /// are drawn only when BordersEnabled is true.
        /// </summary>
        private void DrawAshtakGrid(double left, double right, double top, double bottom, double width, double height)
        {
            // The right and bottom values go into the outer margin exactly as given. Only left and
            // top pass through ScaleHorizontal and ScaleVertical below.
            double leftMargin = left; double rightMargin = right;
            double bottomMargin = bottom;

            // BaseOffset is a shared field. It is set to zero at the start of every table here
            // rather than keeping whatever value the previous block left.
            BaseOffset = 0;

            #region "Setting Constants"
            // This must come first. ScaleX and ScaleY, which set the column widths and font sizes,
            // and the two scaled margins on the next lines are all read after this call.
            ComputeScale(width, height);

            double tmX = ScaleHorizontal(leftMargin);
            double tmZ = ScaleVertical(top);

            // The font factor is the smaller of ScaleX and ScaleY, so text never grows past the ScaleY
            // cap even when the width factor is larger.
            double prprY = ScaleX;

            if (ScaleX > ScaleY)
            { prprY = ScaleY; }

            // Each size adds Padding to its base and multiplies by the factor, and the int cast
            // then drops the fraction. For example, base 10, Padding 2 and factor 0.9 give 10.8,
            // which is stored as 10. These are shared fields, rewritten on every call and read
            // when the text blocks below set FontSize.
            SmallFontSize2 = (int)((BaseSize + Padding) * prprY);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * prprY);

            LabelFontSize = (int)((LabelBaseSize + Padding) * prprY);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * prprY);
            CellFontSize = (int)((ValueBaseSize + Padding) * prprY);

            // The inner grid gets the same size as the outer host grdV. The Viewbox then fits the
            // grid to the host rather than the grid setting the block's size.
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            grid.Width = width * WidthScale; grid.Height = height * HeightScale;

            System.Windows.Controls.ColumnDefinition cld;
            // The two layouts keep the same total width, so the table's footprint does not change
            // with the option. 160 + 8 × 60 = 640 and 150 + 7 × 70 = 640, both multiplied by ScaleX.
            // The column count must match the data loop below: 1 label column plus 8 value columns
            // when the option is off, and 1 plus 7 when it is on.
            if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false)
            {
                // Label column, followed by eight equal value columns, one for each planet index
                // from 0 to 7.
                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(160 * ScaleX)); // Width Multiply Factor Is Determined By (This Value [160] Multiply With : Total Width)
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                // Each value column is 60 × ScaleX. With ScaleX 1.5 that is 90 per column, 240 for
                // the label column and 960 in all.
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(60 * ScaleX));
                grid.ColumnDefinitions.Add(cld);
            }
            else
            {
                // With the option on, the label column narrows to 150 and the seven value columns
                // widen to 70, taking up the width freed by the dropped column.
                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(150 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(70 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(70 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(70 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(70 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(70 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(70 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(70 * ScaleX));
                grid.ColumnDefinitions.Add(cld);
            }
            #endregion

            System.Windows.Controls.TextBlock txb;
            // rowNo always holds the index of the last row added. Each new RowDefinition is paired
            // with rowNo += 1, so starting at -1 makes the first row index 0.
            int rowNo = -1;

            #region "Upper Message"
            // Row 0, the first of the two rows that the title spans.
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowNo += 1;

            // A one-cell host grid that carries the page position and size. The Viewbox is placed
            // in its only cell.
            System.Windows.Controls.Grid grdV = new System.Windows.Controls.Grid();
            grdV.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grdV.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox vb = new System.Windows.Controls.Viewbox();

            // The outer grid carries the page position. tmX and tmZ come from ScaleHorizontal and ScaleVertical after
            // ComputeScale has set the scale for this width and height, so ComputeScale must run first.
            grdV.Margin = new Thickness(tmX, tmZ, rightMargin, bottomMargin);
            grdV.Width = width * WidthScale;
            grdV.Height = height * HeightScale;
            grdV.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            System.Windows.Controls.Grid.SetRow(vb, 0); System.Windows.Controls.Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales the horizontal and vertical axes independently to the host's size, so
            // the table's proportions follow grdV rather than the grid's own aspect ratio.
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            byte[] ashtak, shodya;

            DallaRa.Astronomy lc = new DallaRa.Astronomy();

            lc.CallAshtakVargaCalc(out ashtak, out shodya);

            // Row 1, the second title row.
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowNo += 1;

            txb = new System.Windows.Controls.TextBlock();

            txb.FontSize = (double)TitleFontSize2;
            txb.FontFamily = Fonts.TextFamily06;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // With rowNo now 1, the title starts at row 0 and spans rows 0 and 1. New
            // RowDefinitions default to equal star heights, so in the finished six-row grid the
            // title takes two sixths of the height.
            System.Windows.Controls.Grid.SetRow(txb, rowNo - 1);
            System.Windows.Controls.Grid.SetRowSpan(txb, 2);
            System.Windows.Controls.Grid.SetColumn(txb, 0);
            // A span of 9 covers every column in both layouts. When the option leaves only eight
            // columns, the WPF Grid clamps the span to the columns that exist.
            System.Windows.Controls.Grid.SetColumnSpan(txb, 9);
            // Only segment 5 of the expanded resource string is used, so the resource must expand
            // to at least six segments.
            txb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[5];

            grid.Children.Add(txb);
            #endregion

            #region "Headings"

            // Row 2 holds the planet names. Its label cell in column 0 stays empty.
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowNo += 1;

            #region "Heading Of Shodya Ashtargha"
            // Latitudes is a class field and is overwritten here. Segments 0 to 2 label the three
            // value rows and segment 3 is appended to each, so the resource must expand to at
            // least four segments.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvargaShodya"), ref LanguageResources);

            #endregion

            // plkl is the first planet index read from the arrays. A value of 1 skips index 0,
            // which leaves seven value columns and matches the seven columns defined above.
            byte plkl = 0;

            if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false)
            { plkl = 0; }
            else
            { plkl = 1; }

            #region "Constants For Drawing Table"
            byte i;

            // Adds rows 3, 4 and 5, one label each, so rowNo is 5 when the loop ends.
            for (i = 0; i < 3; i++)
            {
                grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowNo += 1;

                txb = new System.Windows.Controls.TextBlock();
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txb.FontSize = (double)LabelFontSize;
                txb.FontFamily = Fonts.TextFamily03;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle03);

                System.Windows.Controls.Grid.SetRow(txb, rowNo);
                System.Windows.Controls.Grid.SetColumn(txb, 0);
                txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // BorderPadLeft indents the labels from the left edge. The value cells use
                // BorderPadRight on the opposite side, because they are right-aligned.
                txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                // Trim removes spaces around the segment before the single joining space. A
                // segment of " A " with suffix "B" gives "A B".
                txb.Text = Latitudes[i].Trim() + " " + Latitudes[3];

                grid.Children.Add(txb);
            }

            #endregion
            #endregion

            #region "Draw Table"
            // k is the grid column and check is the array index, so k = check - plkl + 1. With the
            // option off, indices 0 to 7 fill columns 1 to 8. With it on, indices 1 to 7 fill
            // columns 1 to 7.
            int k = 0;
            for (byte check = plkl; check < 8; check++)
            {
                k += 1;
                // rowNo is reset for each planet so that every column writes rows 2 to 5 from the
                // top. It is 5 again after the last pass.
                rowNo = 2;
                #region "Print Rashi Nam"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    txb.FontSize = (double)HeaderFontSize;
                    txb.FontFamily = Fonts.TextFamily08;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle08);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    // Names and values are indexed by the same check, so each column stays
                    // aligned. PlanetNames2 and the three value arrays each need at least eight
                    // entries.
                    txb.Text = PlanetNames2[check];

                    grid.Children.Add(txb);
                }
                #endregion
                rowNo += 1;
                #region "Print Rashi Value"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.FontSize = (double)CellFontSize;
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txb.FontFamily = Fonts.TextFamily25;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    // Row 3 pairs with label segment 0. The value is shown with default ToString
                    // formatting, with no padding or fixed width.
                    txb.Text = DallaRa.GlobalFunction.ActiveSet.RASHIPINDA[check].ToString();

                    grid.Children.Add(txb);
                }
                #endregion
                rowNo += 1;
                #region "Print Grah Value"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txb.FontSize = (double)CellFontSize;
                    txb.FontFamily = Fonts.TextFamily25;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    // Row 4 pairs with label segment 1.
                    txb.Text = DallaRa.GlobalFunction.ActiveSet.GRAHAPINDA[check].ToString();

                    grid.Children.Add(txb);
                }
                #endregion
                rowNo += 1;
                #region "Print Shodya Value"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txb.FontSize = (double)CellFontSize;
                    txb.FontFamily = Fonts.TextFamily25;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    // Row 5 pairs with label segment 2.
                    txb.Text = GlobalFunction.ActiveSet.SHODYAPINDA[check].ToString();

                    grid.Children.Add(txb);
                }
                #endregion
            }
            #endregion

            #region "Border"
            if (BordersEnabled == true)
            {
                System.Windows.Controls.Border bordr = new System.Windows.Controls.Border();
                bordr.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                bordr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bordr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);

                // end is the number of value columns and matches the loop above. end + 1 is the
                // grid's total column count, 9 or 8.
                int end = 8;

                if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false) { end = 8; }
                else { end = 7; }

                // The values passed are 2 for the planet-name row, rowNo + 1 = 6 for the grid's
                // row count, and end for the value columns.
                AddVerticalRules(ref grid, 2, rowNo + 1, end);

                // Rows 1 and 2 are the lower title row and the planet-name row. They are passed
                // with the full column count end + 1.
                int[] ray = new int[2]; ray[0] = 1; ray[1] = 2;
                AddRowRules(ref grid, ray, end + 1, 2);

                // Passes the value rows from 3 up to rowNo, which is 5, across all end + 1
                // columns.
                AddRangeRowRules(ref grid, 3, end + 1, rowNo);

                // The Border sits between the Viewbox and the grid, so the Viewbox scales its
                // stroke and corner radius together with the table.
                bordr.Child = grid;
                vb.Child = bordr;
            }
            else
            {
                vb.Child = grid;
            }
            #endregion

            // Each call appends one more positioned block to Page. Children added by earlier calls
            // stay in place.
            grdV.Children.Add(vb);
            Page.Children.Add(grdV);
        }

        /// <summary>
        /// This is the narrower variant of DrawAshtakGrid, with the same rows and data. Unlike
        /// DrawAshtakGrid, the Border is always present and the rules are always drawn. BordersEnabled
        /// controls only the border's stroke and corner radius.
        /// </summary>
        private void DrawAshtakStackGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left; double rightMargin = right;
            double bottomMargin = bottom;

            // Same preparation as the wider table: reset BaseOffset, then ComputeScale before any
            // scaled value is read.
            BaseOffset = 0;

            #region "Setting Constants"
            ComputeScale(width, height);

            double tmX = ScaleHorizontal(leftMargin);
            double tmZ = ScaleVertical(top);

            // The font factor is the smaller of ScaleX and ScaleY. With ScaleX 1.2 and ScaleY 0.9,
            // every font size below is scaled by 0.9.
            double prprY = ScaleX;

            if (ScaleX > ScaleY)
            { prprY = ScaleY; }

            // These shared font-size fields are recalculated here with the same formulas as in the
            // wider table, so whichever table is laid out last sets their values.
            SmallFontSize2 = (int)((BaseSize + Padding) * prprY);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * prprY);

            LabelFontSize = (int)((LabelBaseSize + Padding) * prprY);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * prprY);
            CellFontSize = (int)((ValueBaseSize + Padding) * prprY);

            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            grid.Width = width * WidthScale; grid.Height = height * HeightScale;

            System.Windows.Controls.ColumnDefinition cld;
            // Both layouts total 460 × ScaleX: 140 + 8 × 40 = 460 and 145 + 7 × 45 = 460. The column
            // count must match the 8 or 7 value columns produced by the loop.
            if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false)
            {
                // Label column of 140, followed by eight value columns of 40 for planet indices 0
                // to 7.
                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(140 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(40 * ScaleX));
                grid.ColumnDefinitions.Add(cld);
            }
            else
            {
                // With the option on, the label column is 145 and seven value columns of 45 cover
                // planet indices 1 to 7.
                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(145 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(45 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(45 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(45 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(45 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(45 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(45 * ScaleX));
                grid.ColumnDefinitions.Add(cld);

                cld = new System.Windows.Controls.ColumnDefinition();
                cld.Width = new System.Windows.GridLength((double)(45 * ScaleX));
                grid.ColumnDefinitions.Add(cld);
            }
            #endregion

            System.Windows.Controls.TextBlock txb;
            // rowNo starts at -1 so that the first RowDefinition added gets index 0.
            int rowNo = -1;

            #region "Upper Message"
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowNo += 1;

            System.Windows.Controls.StackPanel spl = new System.Windows.Controls.StackPanel();
            spl.Orientation = System.Windows.Controls.Orientation.Vertical;

            spl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            System.Windows.Controls.Grid grdV = new System.Windows.Controls.Grid();
            grdV.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grdV.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox vb = new System.Windows.Controls.Viewbox();

            // Only the left and top margins are scaled. The right and bottom margins are used as
            // passed in.
            grdV.Margin = new Thickness(tmX, tmZ, rightMargin, bottomMargin);
            grdV.Width = width * WidthScale;
            grdV.Height = height * HeightScale;
            grdV.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            System.Windows.Controls.Grid.SetRow(vb, 0); System.Windows.Controls.Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the table on each axis separately to the size of grdV.
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            byte[] ashtak, shodya;

            DallaRa.Astronomy lc = new DallaRa.Astronomy();

            lc.CallAshtakVargaCalc(out ashtak, out shodya);

            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowNo += 1;

            txb = new System.Windows.Controls.TextBlock();

            txb.FontSize = (double)TitleFontSize2;
            txb.FontFamily = Fonts.TextFamily06;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // The title spans rows 0 and 1 and all columns. A span of 9 is clamped to 8 when the
            // option leaves fewer columns.
            System.Windows.Controls.Grid.SetRow(txb, rowNo - 1);
            System.Windows.Controls.Grid.SetRowSpan(txb, 2);
            System.Windows.Controls.Grid.SetColumn(txb, 0);
            System.Windows.Controls.Grid.SetColumnSpan(txb, 9);
            // Uses segment 5, so the resource must expand to at least six segments.
            txb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAshtakTableStr"), ref LanguageResources)[5];

            grid.Children.Add(txb);
            #endregion

            #region "Headings"

            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rowNo += 1;

            #region "Heading Of Shodya Ashtargha"
            // Overwrites the shared Latitudes field. Segments 0 to 2 are the row labels and
            // segment 3 is the common suffix.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tAstakvargaShodya"), ref LanguageResources);

            #endregion

            // Must agree with the column layout: 0 gives eight value columns and 1 gives seven.
            byte plkl = 0;

            if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false)
            { plkl = 0; }
            else
            { plkl = 1; }

            #region "Constants For Drawing Table"
            byte i;

            // Adds label rows 3, 4 and 5, leaving rowNo at 5.
            for (i = 0; i < 3; i++)
            {
                grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rowNo += 1;

                txb = new System.Windows.Controls.TextBlock();
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txb.FontSize = (double)LabelFontSize;
                txb.FontFamily = Fonts.TextFamily03;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle03);

                System.Windows.Controls.Grid.SetRow(txb, rowNo);
                System.Windows.Controls.Grid.SetColumn(txb, 0);
                txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

                txb.Text = Latitudes[i].Trim() + " " + Latitudes[3];

                grid.Children.Add(txb);
            }

            #endregion
            #endregion

            #region "Draw Table"
            int k = 0;
            // Column k runs from 1 upward while check runs from plkl to 7. With the option on,
            // index 1 lands in column 1.
            for (byte check = plkl; check < 8; check++)
            {
                k += 1;
                // Every planet column restarts at row 2, the planet-name row, and ends on row 5.
                rowNo = 2;
                #region "Print Rashi Nam"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    txb.FontSize = (double)HeaderFontSize;
                    txb.FontFamily = Fonts.TextFamily08;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle08);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    txb.Text = PlanetNames2[check];

                    grid.Children.Add(txb);
                }
                #endregion
                rowNo += 1;
                #region "Print Rashi Value"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txb.FontSize = (double)CellFontSize;
                    txb.FontFamily = Fonts.TextFamily25;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    // Rows 3, 4 and 5 show RASHIPINDA, GRAHAPINDA and SHODYAPINDA at the same
                    // index, in the same order as label segments 0 to 2.
                    txb.Text = DallaRa.GlobalFunction.ActiveSet.RASHIPINDA[check].ToString();

                    grid.Children.Add(txb);
                }
                #endregion
                rowNo += 1;
                #region "Print Grah Value"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txb.FontSize = (double)CellFontSize;
                    txb.FontFamily = Fonts.TextFamily25;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    txb.Text = DallaRa.GlobalFunction.ActiveSet.GRAHAPINDA[check].ToString();

                    grid.Children.Add(txb);
                }
                #endregion
                rowNo += 1;
                #region "Print Shodya Value"
                {
                    txb = new System.Windows.Controls.TextBlock();
                    txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    txb.FontSize = (double)CellFontSize;
                    txb.FontFamily = Fonts.TextFamily25;
                    txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    txb.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    System.Windows.Controls.Grid.SetRow(txb, rowNo);
                    System.Windows.Controls.Grid.SetColumn(txb, k);
                    txb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    txb.Margin = new Thickness(0, 0, BorderPadRight, 0);
                    txb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    txb.Text = GlobalFunction.ActiveSet.SHODYAPINDA[check].ToString();

                    grid.Children.Add(txb);
                }
                #endregion
            }
            #endregion

            // The Border is created whatever the value of BordersEnabled. Without the styling set below, it
            // has no visible stroke and only wraps the grid.
            System.Windows.Controls.Border bordr = new System.Windows.Controls.Border();
            #region "Border"
            // BordersEnabled only adds the stroke and the corner radius. The Border, the rules and
            // the nesting below run either way.
            if (BordersEnabled == true)
            {
                bordr.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                bordr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bordr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            // end counts the value columns, 8 or 7. end + 1 is the grid's total column count.
            int end = 8;

            if (DallaRa.GlobalFunction.ActiveSet.OptAshtakVarga == false) { end = 8; }
            else { end = 7; }

            // Passes 2 for the planet-name row, 6 for the row count (rowNo is 5), and end for the
            // value columns.
            AddVerticalRules(ref grid, 2, rowNo + 1, end);

            int[] ray = new int[2]; ray[0] = 1; ray[1] = 2;
            // Rows 1 and 2 are passed with the full column count end + 1.
            AddRowRules(ref grid, ray, end + 1, 2);

            // Passes the value rows from 3 to rowNo, which is 5.
            AddRangeRowRules(ref grid, 3, end + 1, rowNo);

            // The grid always goes inside the Border and the Border inside the Viewbox, so this
            // block has one more layer than the wider table's borderless case.
            bordr.Child = grid;
            vb.Child = bordr;
            #endregion

            grdV.Children.Add(vb);
            // Appends this block to Page next to any blocks added earlier.
            Page.Children.Add(grdV);
        }

        /// <summary>
        /// Takes segment 0 of the expanded "PrnAspectStr" resource and passes it to
        /// AddStretchedTitle with the same six layout values the tables use. This method does not
        /// call ComputeScale or change any font-size field itself.
        /// </summary>
        private void PrintAspectSection(double left, double right, double top, double bottom, double width, double height)
        {
            string aspectText = LanguageResources.GetString("PrnAspectStr");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(aspectText, ref LanguageResources)[0], left, right, top, bottom, width, height);
        }
    }
}

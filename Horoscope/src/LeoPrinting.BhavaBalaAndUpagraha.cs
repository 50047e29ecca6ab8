/*
 * Builds two printed tables on the shared Page and a title for the second: a twelve-row grid of
 * whole-number values read from DallaRa.GlobalFunction.ActiveSet.Bhava, and a twelve-row,
 * nine-column grid of positions, signs, lords, stars and padas returned by DallaRa.Jamini. Both
 * panel builders follow the same path: reset BaseOffset, call ComputeScale, derive font sizes from
 * the smaller of ScaleX and ScaleY, and build a Grid with scaled column widths filled with
 * TextBlocks. That Grid is then optionally wrapped in a rounded Border with rule lines and placed
 * in a Viewbox set to Stretch.Fill inside an outer Grid whose margin positions it, and that outer
 * Grid is appended to Page. Shared fields are written as side effects: the font size fields,
 * BaseOffset and Latitudes, which each panel overwrites with its own header strings. Each panel
 * runs its calculation call before reading results, and ComputeScale before anything reads the
 * scale.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Windows.Xps.Serialization;
using System.IO.Packaging;

using System.Windows.Xps;
using System.Windows.Xps.Packaging;

using System.Printing;


using DallaRa;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out a header row plus twelve rows, each labelled with an entry of
        /// SignAbbreviations, and five value columns taken from five of the ActiveSet.Bhava arrays.
        /// </summary>
        private void BuildBhavaBalaPanel(double L, double R, double T, double B, double drawCanvasW, double drawCanvasH)
        {
            int i, j;
            string[] m;
            int j02, k02;
            // Zeroed first so this panel starts from no offset, whatever an earlier panel left in
            // the shared field.
            BaseOffset = 0;
            // Runs before ScaleHorizontal, ScaleVertical and the font sizes below, all of which
            // use the scale it sets up.
            ComputeScale(drawCanvasW, drawCanvasH);
            double aa = ScaleHorizontal(L);
            double aaa = ScaleVertical(T);
            // Fonts scale by the smaller of the two factors, so text that fits one axis still fits
            // the other. With ScaleX 1.2, ScaleY 0.9, a base of 10 and padding 2, the size is (int)(12
            // * 0.9) = 10, because the cast truncates 10.8.
            double dblMaxMultFactor = ScaleX;
            if (ScaleX > ScaleY)
            {
                dblMaxMultFactor = ScaleY;
            }
            #region FontSize
            SmallFontSize2 = (int)((BaseSize + Padding) * dblMaxMultFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * dblMaxMultFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * dblMaxMultFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * dblMaxMultFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * dblMaxMultFactor);
            #endregion
            Grid prnGrid = new Grid();

            // Same size as the outer grd below, so the Viewbox starts with content matching the
            // space it fills.
            prnGrid.Width = drawCanvasW * WidthScale;

            prnGrid.Height = drawCanvasH * HeightScale;
            ColumnDefinition columnWim = new ColumnDefinition();
            // Column widths scale only by ScaleX. The Viewbox below stretches the whole grid to its
            // final size anyway.
            columnWim.Width = new GridLength(50 * ScaleX);
            prnGrid.ColumnDefinitions.Add(columnWim);
            columnWim = new ColumnDefinition();
            // Six columns, the label column and five value columns, with a base total of 300; at
            // ScaleX 1.2 the grid is 360 wide before the Viewbox stretches it.
            columnWim.Width = new GridLength(55 * ScaleX);
            prnGrid.ColumnDefinitions.Add(columnWim);
            columnWim = new ColumnDefinition();
            columnWim.Width = new GridLength(45 * ScaleX);
            prnGrid.ColumnDefinitions.Add(columnWim);
            columnWim = new ColumnDefinition();
            columnWim.Width = new GridLength(50 * ScaleX);
            prnGrid.ColumnDefinitions.Add(columnWim);
            columnWim = new ColumnDefinition();
            columnWim.Width = new GridLength(50 * ScaleX);
            prnGrid.ColumnDefinitions.Add(columnWim);
            columnWim = new ColumnDefinition();
            columnWim.Width = new GridLength(50 * ScaleX);
            prnGrid.ColumnDefinitions.Add(columnWim);

            TextBlock tx = default(TextBlock);
            // j tracks the row being filled: it becomes 0 for the header row and then 1 to 12 for
            // the label rows.
            j = -1;

            Grid grd = new Grid();

            grd.RowDefinitions.Add(new RowDefinition());

            grd.ColumnDefinitions.Add(new ColumnDefinition());


            Viewbox vb = new Viewbox();

            // Only left and top go through the scale conversion; right and bottom are passed
            // through as given.
            grd.Margin = new Thickness(aa, aaa, R, B);

            grd.Width = drawCanvasW * WidthScale;
            grd.Height = drawCanvasH * HeightScale;
            grd.HorizontalAlignment = HorizontalAlignment.Stretch;


            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill scales width and height independently, so the table exactly fills grd even if
            // that distorts its proportions.
            vb.Stretch = Stretch.Fill;

            // Overwrites the shared Latitudes field; this method itself takes its column headers
            // from m, not from Latitudes.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBhavaBalaStr"), ref LanguageResources);
            string ss = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tBhavabala"), ref LanguageResources)[0] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnFriendship"), ref LanguageResources)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tBhavabala"), ref LanguageResources)[7] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tBhavabala"), ref LanguageResources)[8] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tRashmi"), ref LanguageResources)[4] + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tBhavabala"), ref LanguageResources)[5];
            m = GlobalState.ExpandTemplateSegments(ss, ref LanguageResources);

            DallaRa.Astronomy ast1 = new DallaRa.Astronomy();
            // Runs before the value loop, which reads its numbers from
            // DallaRa.GlobalFunction.ActiveSet.Bhava rather than from ast1.
            ast1.CallBhavaBalaCalc();

            // Row 0 is the header row and is defined before the loop adds rows 1 to 12.
            prnGrid.RowDefinitions.Add(new RowDefinition());


            j++;
            for (i = 0; i < 12; i++)
            {
                // A row definition is added before its cell, because WPF puts a child whose row
                // index exceeds the defined rows into the last row.
                prnGrid.RowDefinitions.Add(new RowDefinition());
                j++;



                tx = new TextBlock();



                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tx.FontSize = CellFontSize;
                tx.FontFamily = Fonts.TextFamily25;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle03);

                Grid.SetRow(tx, j);
                Grid.SetColumn(tx, 0);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Text = SignAbbreviations[i];

                prnGrid.Children.Add(tx);




            }


            // Places m[i] in column i of row 0, so header order follows the segment order built
            // into ss.
            for (i = 0; i < m.Length; i++)
            {
                tx = new TextBlock();

                tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tx.FontSize = HeaderFontSize;
                tx.FontFamily = Fonts.TextFamily08;
                tx.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tx.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(tx, 0);
                Grid.SetColumn(tx, i);
                tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tx.Text = m[i];

                prnGrid.Children.Add(tx);

            }


            j02 = 0;

            j = 2;

            // k02 runs 0 to 5 but skips 4, while j02 counts only printed arrays. So Bhava[0], [1],
            // [2], [3] and [5] land in columns 1 to 5, and Bhava[4] is not printed.
            for (k02 = 0; k02 < 6; k02++)
            {

                if (k02 != 4)
                {
                    j++;
                    j02++;
                    for (i = 0; i < 12; i++)
                    {
                        tx = new TextBlock();

                        tx.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        tx.FontSize = CellFontSize;
                        tx.FontFamily = Fonts.TextFamily25;
                        tx.FontWeight = GetFontWeight(Fonts.TextStyle05);
                        tx.FontStyle = GetFontStyle(Fonts.TextStyle05);

                        // i + 1 shifts the twelve values below the header row, level with the
                        // label placed in the same row.
                        Grid.SetRow(tx, i + 1);
                        Grid.SetColumn(tx, j02);
                        tx.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        // F0 rounds to a whole number with no decimals, e.g. 412.6 prints as
                        // "413".
                        tx.Text = string.Format("{0:F0}", DallaRa.GlobalFunction.ActiveSet.Bhava[k02][i]);

                        prnGrid.Children.Add(tx);



                    }




                }



            }
            if (BordersEnabled)
            {
                // 12 is the last data row. With cc = 5, the calls below receive j + 1 = 13 rows
                // (header plus twelve) and cc + 1 = 6 columns, matching the grid. The array cd
                // holds the single row index 0.
                j = 12;
                Border br1 = new Border();
                br1.BorderThickness = new Thickness(1, 1, 1, 1);
                br1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br1.CornerRadius = new CornerRadius(BorderRadius);
                int cc = 5;

                AddVerticalRules(ref prnGrid, 0, j + 1, cc);
                int[] cd = new int[1];
                AddRowRules(ref prnGrid, cd, cc + 1, 1);
                AddRangeRowRules(ref prnGrid, 1, cc + 1, j);


                // The grid goes inside the Border so the Viewbox stretches the border and the
                // table together.
                br1.Child = prnGrid;

                vb.Child = br1;
            }
            else
            {
                vb.Child = prnGrid;
            }

            grd.Children.Add(vb);




            // Appends rather than replaces, so each call adds another table to whatever Page
            // already holds.
            Page.Children.Add(grd);
        }

        /// <summary>
        /// Draws the title for the second table: the first segment of the expanded resource
        /// template, passed to AddStretchedTitle with the same bounds the panel uses.
        /// </summary>
        private void RenderUpagrahaSection(double L, double R, double T, double B, double drawCanvasW, double drawCanvasH)
        {
            string title = LanguageResources.GetString("PrnUpagrahaStr");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(title, ref LanguageResources)[0], L, R, T, B, drawCanvasW, drawCanvasH);
        }

        /// <summary>
        /// Lays out a header row and twelve rows of nine columns from the arrays returned by
        /// CallUpagrahaCalc, using AddUpagrahaCell for every cell.
        /// </summary>
        private void BuildUpagrahaPanel(double L, double R, double T, double B, double drawCanvasW, double drawCanvasH)
        {
            CalculationHelpers helpers = new CalculationHelpers();
            BaseOffset = 0;
            ComputeScale(drawCanvasW, drawCanvasH);
            double aa = ScaleHorizontal(L);
            double aaa = ScaleVertical(T);
            // Same smaller-factor font rule as the first panel, so text sizes match across both
            // tables.
            double dblMaxMultFactor = ScaleX;
            if (ScaleX > ScaleY)
            {
                dblMaxMultFactor = ScaleY;
            }
            #region FontSize
            SmallFontSize2 = (int)((BaseSize + Padding) * dblMaxMultFactor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * dblMaxMultFactor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * dblMaxMultFactor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * dblMaxMultFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * dblMaxMultFactor);
            #endregion
            Grid prnGrid = new Grid();

            prnGrid.Width = drawCanvasW * WidthScale;

            prnGrid.Height = drawCanvasH * HeightScale;

            // Base widths sum to 640, each multiplied by ScaleX. The array's length fixes the
            // column count at nine, which the header and data loops fill as columns 0 to 8.
            double[] columnWidths = { 80, 70, 70, 70, 70, 70, 90, 60, 60 };
            foreach (double columnWidth in columnWidths)
            {
                ColumnDefinition columnWim = new ColumnDefinition();
                columnWim.Width = new GridLength(columnWidth * ScaleX);
                prnGrid.ColumnDefinitions.Add(columnWim);
            }

            // Row 0 is defined and j set to 0 for the header row; the data loop then moves j
            // through 1 to 12.
            int j = -1;
            prnGrid.RowDefinitions.Add(new RowDefinition());
            j++;

            Grid grd = new Grid();

            grd.RowDefinitions.Add(new RowDefinition());

            grd.ColumnDefinitions.Add(new ColumnDefinition());


            Viewbox vb = new Viewbox();

            grd.Margin = new Thickness(aa, aaa, R, B);

            grd.Width = drawCanvasW * WidthScale;
            grd.Height = drawCanvasH * HeightScale;
            grd.HorizontalAlignment = HorizontalAlignment.Stretch;


            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = Stretch.Fill;

            // Replaces the shared Latitudes with the nine column headers, in column order. The
            // header cells below read Latitudes[0] to Latitudes[8], so this must come first.
            Latitudes = new string[]
            {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[1],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[2],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[3],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[4],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[5],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangSubOptNm"), ref LanguageResources)[4],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchNumerologyTableSubSub3to6"), ref LanguageResources)[0]
            };
            // Text used in both name columns of the twelfth row, which has no entry taken from the
            // name arrays.
            string lastRowText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[14];

            double[] positions = null;
            byte[] signs = null, signLords = null, starLords = null, stars = null;
            int[] padas = null;
            DallaRa.Jamini jamini = new DallaRa.Jamini();
            // Every array is indexed for i from 0 to 11, so each needs at least twelve entries.
            // The values in signs, signLords and starLords are used directly as indexes into
            // SignNames and planetNames, while stars is treated as starting at 1.
            jamini.CallUpagrahaCalc(out positions, out signs, out signLords, out starLords, out stars, out padas);

            // Value cells keep a gap on the right and label cells a gap on the left, at the border
            // padding sizes.
            Thickness valueMargin = new Thickness(0, 0, BorderPadRight, 0);
            Thickness labelMargin = new Thickness(BorderPadLeft, 0, 0, 0);
            Color headerColor = GlobalState.DefaultScheme.ThemeColor03;
            Color valueColor = GlobalState.DefaultScheme.ThemeColor10;

            // The first header is left-aligned with no margin over the name column; the rest are
            // right-aligned with the value margin so they line up with the numbers beneath.
            AddUpagrahaCell(prnGrid, j, 0, Latitudes[0], headerColor, HeaderFontSize, Fonts.TextFamily08, GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), HorizontalAlignment.Left, new Thickness());
            for (int k = 1; k < 9; k++)
            {
                AddUpagrahaCell(prnGrid, j, k, Latitudes[k], headerColor, HeaderFontSize, Fonts.TextFamily08, GetFontWeight(Fonts.TextStyle08), GetFontStyle(Fonts.TextStyle08), HorizontalAlignment.Right, valueMargin);
            }

            for (int i = 0; i < 12; i++)
            {
                prnGrid.RowDefinitions.Add(new RowDefinition());
                j++;

                // Rows 0 to 10 take their names from UpagrahaNames and UpagrahaNamesMedium; row 11
                // uses lastRowText in both columns.
                string name = i < 11 ? UpagrahaNames[i] : lastRowText;
                string mediumName = i < 11 ? UpagrahaNamesMedium[i] : lastRowText;

                AddUpagrahaCell(prnGrid, j, 0, name, GlobalState.DefaultScheme.ThemeColor05, LabelFontSize, Fonts.TextFamily03, GetFontWeight(Fonts.TextStyle03), GetFontStyle(Fonts.TextStyle03), HorizontalAlignment.Left, labelMargin);
                AddUpagrahaCell(prnGrid, j, 1, mediumName, valueColor, SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);
                AddUpagrahaCell(prnGrid, j, 2, SignNames[signs[i]], valueColor, SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);

                string degreeText;
                // The formatted text comes back through the out parameter and is printed as given.
                helpers.FormatHourMinuteSecondRound(positions[i], out degreeText);
                AddUpagrahaCell(prnGrid, j, 3, degreeText, valueColor, CellFontSize, Fonts.TextFamily25, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);

                AddUpagrahaCell(prnGrid, j, 4, planetNames[signLords[i]], valueColor, SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);
                AddUpagrahaCell(prnGrid, j, 5, planetNames[starLords[i]], valueColor, SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);
                // Star numbers start at 1, so star 1 reads NakshatraNames3[0]; column 8 prints the
                // raw star number.
                AddUpagrahaCell(prnGrid, j, 6, NakshatraNames3[stars[i] - 1], valueColor, SmallFontSize2, Fonts.TextFamily05, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);
                AddUpagrahaCell(prnGrid, j, 7, padas[i].ToString(), valueColor, CellFontSize, Fonts.TextFamily25, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);
                AddUpagrahaCell(prnGrid, j, 8, stars[i].ToString(), valueColor, CellFontSize, Fonts.TextFamily25, GetFontWeight(Fonts.TextStyle05), GetFontStyle(Fonts.TextStyle05), HorizontalAlignment.Right, valueMargin);
            }

            if (BordersEnabled)
            {
                // After the loop, j is 12, the last data row. With cc = 8 the rule calls receive
                // 13 rows and nine columns, the same shapes as in the first panel.
                Border br1 = new Border();
                br1.BorderThickness = new Thickness(1, 1, 1, 1);
                br1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                br1.CornerRadius = new CornerRadius(BorderRadius);
                int cc = 8;

                AddVerticalRules(ref prnGrid, 0, j + 1, cc);
                int[] cd = new int[1];
                AddRowRules(ref prnGrid, cd, cc + 1, 1);
                AddRangeRowRules(ref prnGrid, 1, cc + 1, j);

                br1.Child = prnGrid;

                vb.Child = br1;
            }
            else
            {
                vb.Child = prnGrid;
            }

            grd.Children.Add(vb);

            Page.Children.Add(grd);
        }

        /// <summary>
        /// Creates one TextBlock with its own brush, places it at the given row and column centred
        /// vertically, and adds it to grid. The caller must have defined the row already, since a
        /// larger index lands in the last defined row.
        /// </summary>
        private void AddUpagrahaCell(Grid grid, int row, int column, string text, Color color, double fontSize, FontFamily fontFamily, FontWeight fontWeight, FontStyle fontStyle, HorizontalAlignment alignment, Thickness margin)
        {
            TextBlock tx = new TextBlock();
            tx.Foreground = new System.Windows.Media.SolidColorBrush(color);
            tx.FontSize = fontSize;
            tx.FontFamily = fontFamily;
            tx.FontWeight = fontWeight;
            tx.FontStyle = fontStyle;
            Grid.SetRow(tx, row);
            Grid.SetColumn(tx, column);
            tx.HorizontalAlignment = alignment;
            tx.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tx.Margin = margin;
            tx.Text = text;
            grid.Children.Add(tx);
        }
    }
}

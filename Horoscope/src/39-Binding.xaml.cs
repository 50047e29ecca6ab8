/*
 * Draws one side of a printable imposition sheet into the page's layout grids, scaled to fit the
 * space in LeftBorder. RenderSheet reads page size and cell layout from the text boxes and combos,
 * then walks the per-side coordinate tables baseCoordinates and endPoints column by column and row
 * by row. For each cell it adds a positioned Border with an optional page label, plus fold marks,
 * to DetailGrid, and cut marks to ContentGrid. State shared with the rest of the class includes
 * isFront, the cell and gap sizes, the colour strings, the display flags and labelEntries. All of
 * it must be set before the call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SQLite;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Resources;
using System.Windows.Ink;

namespace Horoscope
{
    public partial class Page_Binding : UserControl
    {
        /// <summary>The theme colours that this screen reads as ChartData.ChartPalette: GlobalState.ThemeColors.</summary>
        private static class ChartData
        {
            /// <summary>
            /// Returns by reference, so each use such as ChartData.ChartPalette.UnicodeFont reads
            /// GlobalState.ThemeColors where it is stored, and any later change to that field shows
            /// on the next render.
            /// </summary>
            public static ref ThemePalette ChartPalette => ref GlobalState.ThemeColors;
        }
        private void RenderSheet()
        {
            double BW, BH, S, A, X, Z, Clr, r, t;
            BW = 1.0;
            S = LeftBorder.ActualWidth / Convert.ToDouble(PageWidthBox.Text);
            A = LeftBorder.ActualHeight / Convert.ToDouble(PageHeightBox.Text);
            // The smaller of the two ratios is kept so the whole page fits both ways. Example: an
            // 800x600 border with a 210x297 page gives 3.81 and 2.02, so BW is 2.02 and the sheet
            // is drawn about 424x600.
            BW = (S > A) ? A : S;
            // Floor on the scale keeps marks and cells from collapsing to nothing, for example
            // when ActualWidth is still 0 before the first layout pass.
            if (BW < 0.04) { BW = 0.04; }
            // S and A now hold the scaled sheet width and height in pixels, not ratios.
            S = BW * Convert.ToDouble(PageWidthBox.Text);
            A = BW * Convert.ToDouble(PageHeightBox.Text);
            X = Convert.ToDouble(LeftMarginBox.Text);
            Z = Convert.ToDouble(RightMarginBox.Text);
            double s1, s2, c1, c2;
            s1 = Convert.ToDouble(TopMarginBox.Text);
            s2 = Convert.ToDouble(BottomMarginBox.Text);
            if (leftOffsetBox.Text == "") leftOffsetBox.Text = "0";
            if (BleedTopBox.Text == "") BleedTopBox.Text = "0";
            if (BleedRightBox.Text == "") BleedRightBox.Text = "0";
            if (bottomOffsetBox.Text == "") bottomOffsetBox.Text = "0";

            c1 = Convert.ToDouble(leftOffsetBox.Text);
            c2 = Convert.ToDouble(BleedTopBox.Text);
            double CWW, CHH;
            CWW = Convert.ToDouble(BleedRightBox.Text);
            CHH = Convert.ToDouble(bottomOffsetBox.Text);
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0, x3 = 0, y3 = 0, x, y, FontHW;

            // Number of pages per side of the sheet. This throws if nothing is selected in
            // PagesPerSideCombo.
            Clr = Convert.ToInt32(PagesPerSideCombo.SelectedItem.ToString());

            // Cell width r and height t in pixels; every cell on the sheet uses the same size.
            r = (BW * CellWidth);
            t = (BW * CellHeight);
            // Cut gaps scaled to pixels. These two values replace what was read from the bleed and
            // offset boxes above, and they serve as the width and height of each cut frame.
            CWW = (BW * CutGapX);
            CHH = (BW * CutGapY);

            // All three layers get the same scaled size, so margins used as coordinates line up
            // across them.
            LeftBorder.Width = S;
            LeftBorder.Height = A;
            DetailGrid.Width = S;
            DetailGrid.Height = A;
            ContentGrid.Width = S;
            ContentGrid.Height = A;
            int DItem = 0;

            // The fold layer is hidden and DetailGrid is emptied, so each call rebuilds all cells,
            // labels and fold marks from scratch.
            FoldLayerBorder.Visibility = Visibility.Hidden;
            DetailGrid.Visibility = Visibility.Visible;
            DetailGrid.Children.Clear();
            // Old cut marks in ContentGrid are removed before each call adds a fresh set; any
            // other borders there are hidden.
            for (int j = ContentGrid.Children.Count - 1; j >= 0; j--)
            {
                // An exact type match is used, so only plain Border children are touched; elements
                // derived from Border are left as they are.
                if (ContentGrid.Children[j].GetType() == typeof(Border))
                {
                    // Walking from the end keeps RemoveAt from shifting the indexes still to be
                    // visited.
                    if ((ContentGrid.Children[j] as Border).Name.StartsWith("CutMark")) ContentGrid.Children.RemoveAt(j);
                    else (ContentGrid.Children[j] as Border).Visibility = Visibility.Hidden;
                }
            }

            // Index of the first label entry for this sheet. Each sheet uses Clr entries per side,
            // two sides per sheet. Example: Clr 4 on page 3 starts at 4*2*2 = 16.
            DItem = ((Convert.ToInt32(Clr) * 2) * (Convert.ToInt32(PageNumberCombo.SelectedItem) - 1));


            Border gd; Label lb;
            // Ctc is the length of every fold and cut stroke, 15 times the scale. At BW 2.02 that
            // is about 30 pixels.
            double LHW = 0, LB = 0, TW = 0, TB = 0, LIW = 0, LIH = 0, Ctc = (5 * BW) * 3;

            // The back side starts Clr entries later, which is 20 in the example above. Position
            // variables are reset the same way for both sides.
            if (isFront == false)
            {
                DItem += Convert.ToInt32(Clr);
                x = 0; y = 0; FontHW = 0;
            }
            else { x = 0; y = 0; FontHW = 0; }

            // Both loops take their bounds from the front table (index 0). The back table must
            // have at least as many columns, and rows per column, or indexing it throws.
            for (int i = 0; i < baseCoordinates[0].Length; i++)
            {
                LHW = 0; LIH = 0;

                for (int j = 0; j < baseCoordinates[0][i].Length; j++)
                {
                    if (isFront == true)
                    {
                        // Each table entry is an "x,y" string in page units, turned into pixels by
                        // multiplying by BW.
                        x1 = Convert.ToDouble(baseCoordinates[0][i][j].Split(',')[0]) * BW;
                        y1 = Convert.ToDouble(baseCoordinates[0][i][j].Split(',')[1]) * BW;
                        x2 = Convert.ToDouble(endPoints[0][i][j].Split(',')[0]) * BW;
                        y2 = Convert.ToDouble(endPoints[0][i][j].Split(',')[1]) * BW;
                        // On the first row of a column, LHW becomes the step from the previously
                        // processed x, the last row of the previous column, to this column's x.
                        // For column 0 TB is still 0, so LHW equals x1.
                        if (j == 0) LHW = x1 - TB;
                        // LIH is the vertical step from the previous cell's y. It is used only for
                        // rows after the first, where the previous cell sits in the same column.
                        LIH = y1 - TW;
                    }
                    else
                    {
                        x1 = Convert.ToDouble(baseCoordinates[1][i][j].Split(',')[0]) * BW;
                        y1 = Convert.ToDouble(baseCoordinates[1][i][j].Split(',')[1]) * BW;
                        x2 = Convert.ToDouble(endPoints[1][i][j].Split(',')[0]) * BW;
                        y2 = Convert.ToDouble(endPoints[1][i][j].Split(',')[1]) * BW;
                        if (j == 0) LHW = x1 - TB;
                        LIH = y1 - TW;
                    }

                    // Current coordinates are saved so the next iteration can measure its step
                    // from them.
                    TB = x1; TW = y1; LB = x2; LIW = y2;
                    // Top-left corner of the cell: the table point plus one cell size per column
                    // or row index. Example: x1 = 20, i = 2, r = 30 gives x = 80.
                    x = x1 + (i * r); y = y1 + (j * t);
                    // Top-left of the cut frame, offset the same way by one cut gap per index.
                    // Example: x2 = 15, i = 1, CWW = 5 gives x3 = 20.
                    x3 = x2 + (i * CWW); y3 = y2 + (j * CHH);

                    gd = new Border();
                    gd.Name = "PHW_" + i.ToString() + j.ToString();
                    gd.Width = r;
                    gd.Height = t;
                    // A fresh converter is made for each cell. A colour string it cannot parse
                    // makes it throw here or in the mark code below.
                    BrushConverter bc = new BrushConverter();
                    gd.BorderBrush = (Brush)bc.ConvertFromString(borderColor);
                    if (showCellBorders == true)
                        gd.BorderThickness = new Thickness(0.01);
                    else
                        gd.BorderThickness = new Thickness(0);
                    // With Top and Left alignment inside a Grid, the left and top margins act as
                    // absolute pixel coordinates. Every element below is positioned this way.
                    gd.Margin = new Thickness(x, y, 0, 0);
                    gd.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    gd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                    //Fold Mark Code

                    #region Fold Mark Code
                    Border SB;
                    // Fold marks are thin Borders, 0.04 pixels across and Ctc long. When
                    // drawCenterLine is false they are still added but get zero thickness, so
                    // nothing is drawn.
                    SB = new Border();
                    SB.Name = "FoldMarkF_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);

                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);
                    // FontHW serves here as a scratch x coordinate. It is reassigned below before
                    // each later use.
                    FontHW = x;
                    // Vertical stroke above the cell's top-left corner, ending at the top edge.
                    SB.Margin = new Thickness(FontHW, y - Ctc, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "FoldMarkL_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);
                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);
                    // Same stroke above the top-right corner, one cell width to the right.
                    SB.Margin = new Thickness(FontHW + r, y - Ctc, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "FoldMarkT_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);
                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Vertical stroke below the bottom-left corner, starting at the bottom edge.
                    SB.Margin = new Thickness(FontHW, y + t, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "FoldMarkB_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);

                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Vertical stroke below the bottom-right corner.
                    SB.Margin = new Thickness(FontHW + r, y + t, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "FoldMarkLT_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);

                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Horizontal stroke to the left of the top-left corner, ending at the left
                    // edge.
                    SB.Margin = new Thickness(x - Ctc, y, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "FoldMarkRT_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);

                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Horizontal stroke to the right of the top-right corner.
                    SB.Margin = new Thickness(x + r, y, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "FoldMarkLB_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);
                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Horizontal stroke to the left of the bottom-left corner.
                    SB.Margin = new Thickness(x - Ctc, y + t, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "FoldMarkRB_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);

                    if (drawCenterLine == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);
                    // Horizontal stroke to the right of the bottom-right corner.
                    SB.Margin = new Thickness(x + r, y + t, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    DetailGrid.Children.Add(SB);
                    // Every column after the first also gets marks halfway back along the step
                    // measured into LHW.
                    if (i > 0 && i < baseCoordinates[0].Length)
                    {
                        // Example: x = 80 and LHW = 50 place this pair of strokes at x = 55.
                        FontHW = x - (LHW / 2);

                        SB = new Border();
                        SB.Name = "FoldMarkVF_" + i.ToString() + j.ToString();
                        SB.Width = 0.04;
                        SB.Height = Ctc;
                        SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);

                        if (drawCenterLine == true)
                            SB.BorderThickness = new Thickness(0.02);
                        else
                            SB.BorderThickness = new Thickness(0);

                        // Mid stroke above the cell's top edge.
                        SB.Margin = new Thickness(FontHW, y - Ctc, 0, 0);
                        SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        DetailGrid.Children.Add(SB);
                        SB = new Border();
                        SB.Name = "FoldMarkVL_" + i.ToString() + j.ToString();
                        SB.Width = 0.04;
                        SB.Height = Ctc;
                        SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);
                        if (drawCenterLine == true)
                            SB.BorderThickness = new Thickness(0.02);
                        else
                            SB.BorderThickness = new Thickness(0);

                        // Mid stroke below the cell's bottom edge.
                        SB.Margin = new Thickness(FontHW, y + t, 0, 0);
                        SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        DetailGrid.Children.Add(SB);
                    }
                    // Every row after the first gets horizontal marks halfway back along the
                    // vertical step in LIH.
                    if (j > 0 && j < baseCoordinates[0][i].Length)
                    {
                        // Example: y = 120 and LIH = 40 place the strokes at y = 100.
                        FontHW = y - (LIH / 2);

                        SB = new Border();
                        SB.Name = "FoldMarkHL_" + i.ToString() + j.ToString();
                        SB.Width = Ctc;
                        SB.Height = 0.04;
                        SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);
                        if (drawCenterLine == true)
                            SB.BorderThickness = new Thickness(0.02);
                        else
                            SB.BorderThickness = new Thickness(0);

                        // Mid stroke to the left of the cell.
                        SB.Margin = new Thickness(x - Ctc, FontHW, 0, 0);
                        SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        DetailGrid.Children.Add(SB);

                        SB = new Border();
                        SB.Name = "FoldMarkHR_" + i.ToString() + j.ToString();
                        SB.Width = Ctc;
                        SB.Height = 0.04;
                        SB.BorderBrush = (Brush)bc.ConvertFromString(foldMarkColor);
                        if (drawCenterLine == true)
                            SB.BorderThickness = new Thickness(0.02);
                        else
                            SB.BorderThickness = new Thickness(0);

                        // Mid stroke to the right of the cell.
                        SB.Margin = new Thickness(x + r, FontHW, 0, 0);
                        SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        DetailGrid.Children.Add(SB);
                    }

                    #endregion

                    #region Cutting Mark Code

                    // Cut marks go into ContentGrid, not DetailGrid. Their "CutMark" name prefix
                    // is what lets the next call find and remove them. They use altColor and are
                    // visible only while isFirstOptionSet is true.
                    SB = new Border();
                    SB.Name = "CutMarkF_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);



                    // Cut strokes frame a rectangle at x3, y3 that is CWW wide and CHH tall,
                    // rather than the cell's r by t.
                    FontHW = x3;
                    SB.Margin = new Thickness(FontHW, y3 - Ctc, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "CutMarkL_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Vertical stroke above the cut frame's right edge.
                    SB.Margin = new Thickness(FontHW + CWW, y3 - Ctc, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "CutMarkT_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Vertical stroke below the frame's left edge.
                    SB.Margin = new Thickness(FontHW, y3 + CHH, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "CutMarkB_" + i.ToString() + j.ToString();
                    SB.Width = 0.04;
                    SB.Height = Ctc;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Vertical stroke below the frame's right edge.
                    SB.Margin = new Thickness(FontHW + CWW, y3 + CHH, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "CutMarkLT_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Horizontal stroke left of the frame's top-left corner.
                    SB.Margin = new Thickness(x3 - Ctc, y3, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "CutMarkRT_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Horizontal stroke right of the frame's top-right corner.
                    SB.Margin = new Thickness(x3 + CWW, y3, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "CutMarkLB_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Horizontal stroke left of the frame's bottom-left corner.
                    SB.Margin = new Thickness(x3 - Ctc, y3 + CHH, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);

                    SB = new Border();
                    SB.Name = "CutMarkRB_" + i.ToString() + j.ToString();
                    SB.Width = Ctc;
                    SB.Height = 0.04;
                    SB.BorderBrush = (Brush)bc.ConvertFromString(altColor);
                    if (isFirstOptionSet == true)
                        SB.BorderThickness = new Thickness(0.02);
                    else
                        SB.BorderThickness = new Thickness(0);

                    // Horizontal stroke right of the frame's bottom-right corner.
                    SB.Margin = new Thickness(x3 + CWW, y3 + CHH, 0, 0);
                    SB.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    SB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    ContentGrid.Children.Add(SB);
                    #endregion

                    // Labels use one labelEntries item per cell, in loop order. When labels are
                    // off, DItem does not advance.
                    if (showLabels == true)
                    {
                        // The Viewbox scales the fixed 10-point label uniformly to fill the cell.
                        Viewbox vb = new Viewbox();
                        vb.Name = "VX" + i.ToString() + j.ToString();
                        vb.Stretch = Stretch.Uniform;
                        lb = new Label();
                        lb.Name = "lbl" + i.ToString() + j.ToString();
                        lb.FontSize = 10;
                        lb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        lb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        lb.FontFamily = ChartData.ChartPalette.UnicodeFont;
                        lb.BorderBrush = new SolidColorBrush(ChartData.ChartPalette.AppColour);
                        lb.Foreground = (Brush)bc.ConvertFromString(labelBackground);
                        // Entries are "page,side" strings. An index past the end of labelEntries
                        // throws.
                        string[] strv; strv = labelEntries[DItem].Split(',');
                        // The index advances before the page check below, so a skipped cell still
                        // uses up its entry.
                        DItem += 1;
                        strv[1] = "Botom";
                        if (strv[1].ToString() == "Left")
                        {
                            RotateTransform rt = new RotateTransform(90);
                            lb.LayoutTransform = rt;
                        }
                        else if (strv[1].ToString() == "Right")
                        {
                            RotateTransform rt = new RotateTransform(270);
                            lb.LayoutTransform = rt;
                        }
                        else if (strv[1].ToString() == "Top")
                        {
                            RotateTransform rt = new RotateTransform(180);
                            lb.LayoutTransform = rt;
                        }
                        // A page number above the typed page count skips the rest of this cell.
                        // Its fold and cut marks are already added, but the cell Border is never
                        // added to DetailGrid.
                        if (Convert.ToInt32(strv[0]) > Convert.ToInt32(pageCountBox.Text)) continue;
                        // Label text is "P-" followed by the page number, for example "P-7".
                        lb.Content = "P-" + strv[0].ToString();
                        vb.Child = lb;
                        gd.Child = vb;
                    }

                    // The cell is added after its fold marks, so it renders above them in
                    // DetailGrid.
                    DetailGrid.Children.Add(gd);
                }
            }

        }
    }
}

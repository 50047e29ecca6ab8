/*
 * Builds two printed panels for a page: a ruling-planets list and a star-occupancy table. Each is
 * a WPF Grid of TextBlocks, optionally wrapped in a rounded Border, placed in a uniformly
 * stretching Viewbox inside a positioned Grid, and added to Page. Both methods follow the same
 * order: set the KP number and switch to the printing ayanamsa, scale the position and fonts to
 * the target cell, fetch the figures from House_KP, build the rows, then restore the ayanamsa.
 * Font-size fields and the HeaderTexts and Latitudes arrays are instance state that each method
 * overwrites, so their values are those of the last panel rendered.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using System.Windows.Controls.Primitives;
using DallaRa;
using System.Windows.Media.Effects;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>
	public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
	{
        /// <summary>
        /// Lays out a two-column table: a title spanning rows 0 and 1, then seven rows, each
        /// pairing a label from the lRulingPlanets resource with a planet name. The left and top
        /// arguments are scaled to the cell, but right and bottom are used unscaled as the outer
        /// margin.
        /// </summary>
        private void RenderRulingPlanets(double left, double right, double top, double bottom, double width, double height)
        {
            // The KP number and the printing ayanamsa are set before any House_KP calculation
            // runs, and RestoreAyanamsa is called only as the final step, after the panel has been
            // added to Page.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();

            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;

            // Called before ScaleX and ScaleY are read and before the left and top offsets are
            // scaled, so those values belong to this cell's width and height.
            ComputeScale(width, height);

            double cellLeft = ScaleHorizontal(marginLeft);
            double cellTop = ScaleVertical(top);
            double scale = ScaleX;
            // Fonts use the smaller of the two scale factors, so text fits in both directions. For
            // example, ScaleX 1.2 and ScaleY 0.9 give 0.9, and (BaseSize + Padding) = 10 then becomes
            // a font size of 9. The cast to int truncates rather than rounds.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // These sizes are stored in instance fields and read back when each TextBlock below is
            // created.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);

            CalculationHelpers helpers = new CalculationHelpers();

            System.Windows.Controls.Grid DayGrid = new System.Windows.Controls.Grid();
            // The title is segment 3 of the expanded PrnKPHeader text and the labels are segments
            // 0 to 6 of lRulingPlanets. The templates must therefore expand to at least four and
            // seven segments.
            string[] spltdHdr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources);
            HeaderTexts  = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRulingPlanets"), ref LanguageResources);
            // The inner table and the outer grid share this size. For example, width 200 with
            // WidthScale 0.5 gives 100.
            DayGrid.Width = width * WidthScale;
            DayGrid.Height = height * HeightScale;

            System.Windows.Controls.ColumnDefinition mcd;
            // Column widths are fixed design units multiplied by ScaleX. The Viewbox later scales
            // the whole grid uniformly into the cell.
            mcd = new ColumnDefinition { Width = new GridLength(150 * ScaleX)};
            DayGrid.ColumnDefinitions.Add(mcd);

            mcd = new ColumnDefinition { Width = new GridLength(50 * ScaleX) };
            DayGrid.ColumnDefinitions.Add(mcd);

            System.Windows.Controls.TextBlock mtb;
            // j holds the index of the last row added. Starting at -1, the first Add makes it 0,
            // the title row makes it 1, and the seven data rows take it from 2 to 8.
            int j = -1;

            DayGrid.RowDefinitions.Add(new RowDefinition());
            j++;

            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
            stackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // Only left and top go through the scale helpers. Right and bottom are passed through
            // exactly as received.
            grid.Margin = new System.Windows.Thickness(cellLeft, cellTop, marginRight, marginBottom);

            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Uniform stretch keeps the table's aspect ratio, and Top alignment keeps it against
            // the top edge of the cell when the heights differ.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            #region Content

            byte[] rulingPlanets = null;
            DallaRa.House_KP clsKP = new DallaRa.House_KP();
            // rulingPlanets is filled by the call. Entries 0 to 6 are used as indexes into
            // PlanetNames, so the array needs at least seven entries, each a valid index.
            clsKP.CallRulingPlanetsCalc(out rulingPlanets);

            DayGrid.RowDefinitions.Add(new RowDefinition());
            j++;
            mtb = new System.Windows.Controls.TextBlock();
            mtb.FontSize = TitleFontSize2;
            mtb.FontFamily = Fonts.TextFamily06;
            mtb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            mtb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(mtb, 0);
            Grid.SetColumn(mtb, 0);
            Grid.SetColumnSpan(mtb, 2);
            // Spanning two columns and two rows centres the title over the whole width and across
            // rows 0 and 1. Because of this, the first data row is 2.
            Grid.SetRowSpan(mtb, 2);

            mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            mtb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mtb.Text = spltdHdr[3];
            DayGrid.Children.Add(mtb);

            // Each pass adds one row, with the label in column 0 and the planet name in column 1.
            // The two columns use different fonts, sizes and theme colours.
            for (int i = 0; i < 7; i++)
            {
                DayGrid.RowDefinitions.Add(new RowDefinition());
                j++;
                mtb = new System.Windows.Controls.TextBlock();
                mtb.FontSize = LabelFontSize;
                mtb.FontFamily = Fonts.TextFamily03;
                mtb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                mtb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(mtb, j);
                Grid.SetColumn(mtb, 0);
                mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mtb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                mtb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                mtb.Text = HeaderTexts[i];
                DayGrid.Children.Add(mtb);

                mtb = new System.Windows.Controls.TextBlock();
                mtb.FontSize = SmallFontSize2;
                mtb.FontFamily = Fonts.TextFamily05;
                mtb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mtb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(mtb, j);
                Grid.SetColumn(mtb, 1);
                mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                mtb.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                mtb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mtb.Text = PlanetNames[rulingPlanets[i]];
                DayGrid.Children.Add(mtb);
            }

            // additional for print - borders
            if (BordersEnabled)
            {
                System.Windows.Controls.Border rndBdr = new Border();
                rndBdr.BorderThickness = new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0);
                rndBdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rndBdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);

                // After the loop j is 8, so the vertical-rule call receives 2 and 9. The rule
                // after row 1 and the range from row 2 to 8 both receive column argument 2.
                int colxIni = 1;

                AddVerticalRules(ref DayGrid, 2, j + 1, colxIni);

                int[] rowz = { 1 };
                AddRowRules(ref DayGrid, rowz, colxIni + 1, 1);

                AddRangeRowRules(ref DayGrid, 2, colxIni + 1, j);

                // With borders, DayGrid sits inside the rounded Border and the Border goes into
                // the Viewbox. Without borders, DayGrid is placed in the Viewbox directly.
                rndBdr.Child = DayGrid;

                viewbox.Child = rndBdr;

            }
            else
            {
                viewbox.Child = DayGrid;
            }

            #endregion Content

            grid.Children.Add(viewbox);
            Page.Children.Add(grid);
            RestoreAyanamsa();
        }

        /// <summary>
        /// Lays out a five-column table. A title spans rows 0 and 1, column headers fill row 2, and
        /// the twelve sign abbreviations fill rows 3 to 14 in column 0. Columns 1 to 4 hold, per
        /// sign, the planet lists from four House_KP results.
        /// </summary>
        private void RenderStarOccupancy(double left, double right, double top, double bottom, double width, double height)
        {
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();

            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            BaseOffset = 0;

            ComputeScale(width, height);

            double cellLeft = ScaleHorizontal(marginLeft);
            double cellTop = ScaleVertical(top);
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // This panel also needs header and cell font sizes, and it scales them with the same
            // smaller-of-two factor.
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            CalculationHelpers helpers = new CalculationHelpers();

            System.Windows.Controls.Grid DayGrid = new System.Windows.Controls.Grid();
            DayGrid.Width = width * WidthScale;
            DayGrid.Height = height * HeightScale;

            // The title here is segment 0 of the PrnKPHead resource.
            string[] spltdHdr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHead"), ref LanguageResources);
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRulingPlanets"), ref LanguageResources);

            System.Windows.Controls.ColumnDefinition mcd;
            // The design widths 45, 130, 125, 130 and 130 total 560 units. At ScaleX 1.2 this
            // gives a table about 672 wide.
            mcd = new ColumnDefinition { Width = new GridLength(45 * ScaleX) };
            DayGrid.ColumnDefinitions.Add(mcd);

            mcd = new ColumnDefinition { Width = new GridLength(130 * ScaleX) };
            DayGrid.ColumnDefinitions.Add(mcd);
            
            mcd = new ColumnDefinition { Width = new GridLength(125 * ScaleX) };
            DayGrid.ColumnDefinitions.Add(mcd);

            mcd = new ColumnDefinition { Width = new GridLength(130 * ScaleX) };
            DayGrid.ColumnDefinitions.Add(mcd);
            
            mcd = new ColumnDefinition { Width = new GridLength(130 * ScaleX) };
            DayGrid.ColumnDefinitions.Add(mcd);

            System.Windows.Controls.TextBlock mtb;
            int j = -1;

            DayGrid.RowDefinitions.Add(new RowDefinition());
            j++;

            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
            stackPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            grid.Margin = new System.Windows.Thickness(cellLeft, cellTop, marginRight, marginBottom);

            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;

            byte[,] StrOccn = null, OccnOfCusp = null, StrOwnr = null;
            byte[] RulPla = null;
            DallaRa.House_KP clsKP = new DallaRa.House_KP();
            // The three two-dimensional results are read as [sign 1..12, slot 1..9] and RulPla as
            // [sign 1..12]. Their index 0 entries are not read here.
            clsKP.CallStarOccupntCalc(out StrOccn);
            clsKP.CallOccupantsOfCuspCalc(out OccnOfCusp);
            clsKP.CallStarOwnerCalc(out StrOwnr);
            clsKP.CallOwnerCalc(out RulPla);

            #region Content
            DayGrid.RowDefinitions.Add(new RowDefinition());
            j++;
            mtb = new System.Windows.Controls.TextBlock();
            mtb.FontSize = TitleFontSize2;
            mtb.FontFamily = Fonts.TextFamily06;
            mtb.FontWeight = GetFontWeight(Fonts.TextStyle06);
            mtb.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(mtb, 0);
            Grid.SetColumn(mtb, 0);
            Grid.SetColumnSpan(mtb, 5);
            Grid.SetRowSpan(mtb, 2);

            mtb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            mtb.Text = spltdHdr[0];
            DayGrid.Children.Add(mtb);

            // One header per segment goes into row 2, segment i in column i. The loop count
            // follows however many segments the template expands to.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPStarOfOccStr"), ref LanguageResources);
            DayGrid.RowDefinitions.Add(new RowDefinition());
            j++;

            for (int i = 0; i < Latitudes.Length; i++)
            {
                mtb = new System.Windows.Controls.TextBlock();
                mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                mtb.FontSize = HeaderFontSize;
                mtb.FontFamily = Fonts.TextFamily08;
                mtb.FontWeight = GetFontWeight(Fonts.TextStyle08);
                mtb.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(mtb, j);
                Grid.SetColumn(mtb, i);
                mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                mtb.Text = Latitudes[i];
                DayGrid.Children.Add(mtb);
            }

            // Rows 3 to 14 take the signs in order, so row 3 holds SignAbbreviations[0].
            for (int i = 0; i < 12; i++)
            {
                DayGrid.RowDefinitions.Add(new RowDefinition());
                j++;
                mtb = new System.Windows.Controls.TextBlock();
                mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                mtb.FontSize = CellFontSize;
                mtb.FontFamily = Fonts.TextFamily25;
                mtb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                mtb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(mtb, j);
                Grid.SetColumn(mtb, 0);
                mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                mtb.Text = SignAbbreviations[i];
                DayGrid.Children.Add(mtb);
            }

            int k = 0;

            byte ii = 0;

            byte col = 1;

            string tempTxt = "";

            // Each of the four data sets fills one column. col starts at 1 and advances after each
            // set, so StrNo 0 to 3 lands in columns 1 to 4.
            for (byte StrNo = 0; StrNo < 4; StrNo++)
            {
                ii = 0;
                // k is reset to 2 so the first increment puts sign 1 in row 3, the same row as its
                // abbreviation.
                k = 2;
                tempTxt = "";
                for (byte row = 1; row <= 12; row++)
                {
                    k++;
                    tempTxt = "";

                    // Planet numbers are read in slot order until a zero, which ends the list. For
                    // example, slots 3, 5, 0 give PlanetNames[3] + " " + PlanetNames[5] + " ",
                    // trailing space included. A zero in slot 1 adds a "--" placeholder instead.
                    for (byte plt = 1; plt <= 9; plt++)
                    {
                        switch (StrNo)
                        {
                            case 0:
                                ii = StrOccn[row, plt];
                                break;
                            case 1:
                                ii = OccnOfCusp[row, plt];
                                break;
                            case 2:
                                ii = StrOwnr[row, plt];
                                break;
                            case 3:
                                // The ruler set is one-dimensional, so plt is ignored here. The
                                // break after the first name limits each sign to one planet.
                                ii = RulPla[row];
                                break;
                            default:
                                break;
                        }
                        if (ii == 0)
                        {
                            if (plt == 1)
                            {
                                mtb = new System.Windows.Controls.TextBlock();

                                mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                mtb.FontSize = CellFontSize;
                                mtb.FontFamily = Fonts.TextFamily25;
                                mtb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                                mtb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                                Grid.SetRow(mtb, k);
                                Grid.SetColumn(mtb, col);
                                mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                mtb.Text = "--";
                                DayGrid.Children.Add(mtb);
                            }
                            // Stops scanning at the first zero, so any later non-zero slots for
                            // that sign are not shown.
                            break;
                        }

                        tempTxt = tempTxt + PlanetNames[ii] + " ";

                        if (StrNo == 3)
                            break;
                    }
                    // The text cell is added for every sign, even when tempTxt is empty. In the
                    // zero-in-slot-1 case it shares the cell with "--" but draws nothing over it.
                    mtb = new System.Windows.Controls.TextBlock();
                    mtb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    mtb.FontSize = SmallFontSize2;
                    mtb.FontFamily = Fonts.TextFamily05;
                    mtb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    mtb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(mtb, k);
                    Grid.SetColumn(mtb, col);
                    mtb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    mtb.Text = tempTxt;
                    DayGrid.Children.Add(mtb);
                }
                col++;
            }

            // The border is created outside the BordersEnabled check, so DayGrid is always wrapped. Without
            // BordersEnabled the border has no thickness or brush and draws nothing.
            System.Windows.Controls.Border rndBdr = new Border();
            // additional for print - borders
            if (BordersEnabled)
            {
                rndBdr.BorderThickness = new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0);
                rndBdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rndBdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);

                // After the loops k is 14. Each rule starts at row 2, spans k + 1 rows, and is
                // drawn on the right edge of columns 0 to 3, inset by 2. This separates all five
                // columns.
                int[] colxs = { 2, 2, 2, 2 };
                for (int ki = 0; ki < 4; ki++)
                {
                    System.Windows.Controls.Border vBdr = new Border();
                    vBdr.BorderThickness = new System.Windows.Thickness(1.0, 0, 0, 0);
                    vBdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    vBdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    vBdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    vBdr.Margin = new System.Windows.Thickness(0, 0, 2, 0);
                    Grid.SetRow(vBdr, colxs[ki]);
                    Grid.SetColumn(vBdr, ki);
                    Grid.SetRowSpan(vBdr, k + 1);
                    DayGrid.Children.Add(vBdr);
                }

                // With bottom alignment and no height set, each border collapses to its edge
                // thickness. It draws as a line along the bottom of row 1, under the title, and of
                // row 2, under the headers, across all five columns.
                int[] colxs2 = { 1, 2 };
                for (int ki = 0; ki < colxs2.Length; ki++)
                {
                    Border vBdr = new Border();
                    vBdr.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
                    vBdr.CornerRadius = new System.Windows.CornerRadius(3);
                    vBdr.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    vBdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    vBdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    Grid.SetRow(vBdr, colxs2[ki]);
                    Grid.SetColumn(vBdr, 0);
                    Grid.SetColumnSpan(vBdr, 5);
                    DayGrid.Children.Add(vBdr);
                }
            }

            // Row rules run from row 3 to k, the sign rows, and here they are added whether or not
            // BordersEnabled is set.
            int colxIni = 4;
            // colxIni + 1 gives 5, the number of columns defined above, and the range runs over
            // the sign rows 3 to k.
            AddRangeRowRules(ref DayGrid, 3, colxIni + 1, k);

            // DayGrid always goes into rndBdr. Only its thickness, brush and corner radius depend
            // on BordersEnabled.
            rndBdr.Child = DayGrid;
            viewbox.Child = rndBdr;

            #endregion Content

            grid.Children.Add(viewbox);
            Page.Children.Add(grid);
            // Restores the ayanamsa switched at the start. By this point all four House_KP results
            // have been read and the panel is on Page.
            RestoreAyanamsa();
        }
    }
}

/*
 * Builds WPF print blocks for a KP chart: a twelve-row cusp table, a house significator table and
 * a title block. Each block is laid out in a Grid inside a Viewbox inside an outer Grid, and the
 * outer Grid is appended to Page. Each method follows the same order. It calls SetKpNo and
 * SwitchToPrintingAyanamsa, calls ComputeScale with the block size, derives the scaled margin and
 * font sizes, and fetches data from a DallaRa.House_KP instance. It then adds the rows, wraps the
 * grid, and calls RestoreAyanamsa last. The font size fields, HeaderTexts, ScaleX and ScaleY are
 * shared class state that each call overwrites before reading.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Data;
using System.Windows.Xps;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Resources;
using System.Windows.Xps.Serialization;

namespace Horoscope
{
    /// <summary>
    /// Interaktionslogik für LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the cusp table with the title across rows 0 and 1, column headers in row 2 and
        /// one row for each cusp in rows 3 to 14. Only paddingLeft and paddingTop pass through
        /// ScaleHorizontal and ScaleVertical. paddingRight and paddingButtom are used unscaled as
        /// the right and bottom margins of the outer grid.
        /// </summary>
        private void AddPlanetCuspTable(double paddingLeft, double paddingRight, double paddingTop, double paddingButtom, double justifiedx, double justifiedy)
        {
            int q, s;
            byte[] cuspSigns, signLords, starLords, subLords, subSubLords;
            double[] cuspPositions;
            string Prnasp_Header;
            // Everything from here to RestoreAyanamsa at the end, CallCuspCalc included, runs
            // while the printing ayanamsa switch is in effect.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double PFontTextPositionX;
            double PFontTextPositionY;
            double block_tb_X = paddingLeft;
            double block_tb_Z = paddingRight;
            double block_tb_margin_Y = paddingButtom;

            // ComputeScale is called with this block's size before any scaled position, font size
            // or column width is derived below.
            BaseOffset = 0;
            ComputeScale(justifiedx, justifiedy);
            PFontTextPositionX = ScaleHorizontal(block_tb_X);
            PFontTextPositionY = ScaleVertical(paddingTop);
            //minimum font size
            double Transform_Monitor = ScaleX;
            // Uses the smaller of ScaleX and ScaleY so one factor scales every font. For example,
            // BaseSize + Padding = 10 with a factor of 0.85 gives 8.5, which the int cast
            // truncates to 8.
            if (ScaleX > ScaleY) Transform_Monitor = ScaleY;
            // These font sizes are class fields shared with the other builders. Each builder
            // recomputes them here, so values left by an earlier block never reach this table.
            SmallFontSize2 = (int)((BaseSize + Padding) * Transform_Monitor);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * Transform_Monitor);
            LabelFontSize = (int)((LabelBaseSize + Padding) * Transform_Monitor);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * Transform_Monitor);
            CellFontSize = (int)((ValueBaseSize + Padding) * Transform_Monitor);

            CalculationHelpers formatter = new CalculationHelpers();
            Grid newgrid = new Grid();
            // The title takes segment 0 of the expanded PrnAstroHeader template. HeaderTexts keeps
            // every segment of tPlanetCusp&Sub, and the header loop reads indices 0 to 5, so that
            // template must expand to at least six segments.
            Prnasp_Header = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[0];
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetCusp&Sub"), ref LanguageResources);
            // The table grid gets the same size as the outer grid. The Viewbox below then scales
            // this fixed-size grid into the available space.
            newgrid.Width = justifiedx * WidthScale;
            newgrid.Height = justifiedy * HeightScale;
            // Six columns with base widths 30, 40, 60, 40, 40 and 40, all scaled by ScaleX. The
            // header loop and the cell code address columns 0 to 5, so the count must stay six.
            ColumnDefinition Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((30d) * ScaleX);
            newgrid.ColumnDefinitions.Add(Shirt_1811);
            Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((40d) * ScaleX);
            newgrid.ColumnDefinitions.Add(Shirt_1811);
            Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((60d) * ScaleX);
            newgrid.ColumnDefinitions.Add(Shirt_1811);
            Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((40d) * ScaleX);
            newgrid.ColumnDefinitions.Add(Shirt_1811);
            Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((40d) * ScaleX);
            newgrid.ColumnDefinitions.Add(Shirt_1811);
            Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((40d) * ScaleX);
            newgrid.ColumnDefinitions.Add(Shirt_1811);

            TextBlock tbTemp;
            // Despite its name, invertedColor is a row counter. It starts at -1 and is incremented
            // after every RowDefinition is added, so it always holds the index of the newest row.
            // After the cusp loop it is 14, with 15 rows in total.
            int invertedColor = -1;
            newgrid.RowDefinitions.Add(new RowDefinition());
            invertedColor++;

            // The outer one-cell grid carries the block's position on Page through its margin, and
            // it holds the Viewbox.
            Grid BackgraundTableGrid = new Grid();
            BackgraundTableGrid.RowDefinitions.Add(new RowDefinition());
            BackgraundTableGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox Backgraund = new Viewbox();
            BackgraundTableGrid.Margin = new Thickness(PFontTextPositionX, PFontTextPositionY, block_tb_Z, block_tb_margin_Y);
            BackgraundTableGrid.Width = justifiedx * WidthScale;
            BackgraundTableGrid.Height = justifiedy * HeightScale;
            BackgraundTableGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(Backgraund, 0);
            Grid.SetColumn(Backgraund, 0);
            Backgraund.HorizontalAlignment = HorizontalAlignment.Left;
            // Uniform keeps the table's aspect ratio while it scales, and Left alignment leaves
            // any spare width on the right.
            Backgraund.Stretch = Stretch.Uniform;

            DallaRa.House_KP houseKp = new DallaRa.House_KP();
            // The loop below reads indices 1 to 12 of these arrays and never index 0. Each array
            // must therefore hold at least 13 entries, or the loop throws
            // IndexOutOfRangeException.
            houseKp.CallCuspCalc(out cuspSigns, out cuspPositions, out signLords, out starLords, out subLords, out subSubLords);
            // This second row exists so the title can span two rows before the header row at index
            // 2.
            newgrid.RowDefinitions.Add(new RowDefinition());
            invertedColor++;

            tbTemp = new TextBlock();
            tbTemp.FontSize = TitleFontSize2;
            tbTemp.FontFamily = Fonts.TextFamily06;
            tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tbTemp, 0);
            Grid.SetColumn(tbTemp, 0);
            // Spanning all six columns and rows 0 and 1 centres the title over the full table
            // width.
            Grid.SetColumnSpan(tbTemp, 6);
            Grid.SetRowSpan(tbTemp, 2);
            tbTemp.HorizontalAlignment = HorizontalAlignment.Center;
            tbTemp.VerticalAlignment = VerticalAlignment.Center;
            tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tbTemp.Text = Prnasp_Header;
            newgrid.Children.Add(tbTemp);
            newgrid.RowDefinitions.Add(new RowDefinition());
            invertedColor++;

            // The column headers go into row 2, which is the value invertedColor holds at this
            // point.
            for (s = 0; s < 6; s++)
            {
                tbTemp = new TextBlock();
                tbTemp.FontSize = HeaderFontSize;
                tbTemp.FontFamily = Fonts.TextFamily08;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, s);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tbTemp.Text = HeaderTexts[s];
                newgrid.Children.Add(tbTemp);
            }

            // q is both the displayed cusp number and the index into every cusp array. Each pass
            // adds one row and fills its six columns: number, sign name, formatted position, sign
            // lord, star lord and sub lord.
            for (q = 1; q <= 12; q++)
            {
                newgrid.RowDefinitions.Add(new RowDefinition());
                invertedColor++;
                tbTemp = new TextBlock();
                tbTemp.FontSize = CellFontSize;
                tbTemp.FontFamily = Fonts.TextFamily25;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 0);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Center;
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tbTemp.Text = Convert.ToString((q));
                newgrid.Children.Add(tbTemp);

                tbTemp = new TextBlock();
                tbTemp.FontSize = SmallFontSize2;
                tbTemp.FontFamily = Fonts.TextFamily05;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 1);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // The sign code indexes SignNames, and the lord codes below index PlanetNames2. A
                // code outside either array throws IndexOutOfRangeException.
                tbTemp.Text = SignNames[cuspSigns[q]];
                newgrid.Children.Add(tbTemp);

                // Prnasp_Header is reused as the output buffer. The title TextBlock already holds
                // the earlier string, so overwriting the variable does not change the title.
                formatter.FormatHourMinuteSecondRound(cuspPositions[q], out Prnasp_Header);
                tbTemp = new TextBlock();
                tbTemp.FontSize = CellFontSize;
                tbTemp.FontFamily = Fonts.TextFamily25;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 2);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tbTemp.Text = Prnasp_Header;
                newgrid.Children.Add(tbTemp);

                tbTemp = new TextBlock();
                tbTemp.FontSize = SmallFontSize2;
                tbTemp.FontFamily = Fonts.TextFamily05;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 3);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tbTemp.Text = PlanetNames2[signLords[q]];
                newgrid.Children.Add(tbTemp);

                tbTemp = new TextBlock();
                tbTemp.FontSize = SmallFontSize2;
                tbTemp.FontFamily = Fonts.TextFamily05;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 4);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tbTemp.Text = PlanetNames2[starLords[q]];
                newgrid.Children.Add(tbTemp);

                tbTemp = new TextBlock();
                tbTemp.FontSize = SmallFontSize2;
                tbTemp.FontFamily = Fonts.TextFamily05;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 5);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tbTemp.Text = PlanetNames2[subLords[q]];
                newgrid.Children.Add(tbTemp);
            }
            // With BordersEnabled the grid gets rules and a rounded frame. Otherwise the bare grid
            // goes straight into the Viewbox.
            if (BordersEnabled)
            {
                var newgrida = new Border();
                newgrida.BorderThickness = new Thickness(1, 1, 1, 1);
                newgrida.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                newgrida.CornerRadius = new CornerRadius(BorderRadius);
                int iNTE = 5;
                // invertedColor + 1 is the row count, 15, and iNTE + 1 is the column count, 6. Or2
                // names rows 1 and 2. The range call starts at row 3, the first cusp row, and ends
                // at invertedColor, the last.
                AddVerticalRules(ref newgrid, 2, invertedColor + 1, iNTE);
                int[] Or2 = new int[2] { 1, 2 };
                AddRowRules(ref newgrid, Or2, iNTE + 1, 2);
                AddRangeRowRules(ref newgrid, 3, iNTE + 1, invertedColor);

                // The frame wraps the grid and the Viewbox holds the frame, so the frame scales
                // together with the table.
                newgrida.Child = newgrid;
                Backgraund.Child = newgrida;
            }
            else
            {
                Backgraund.Child = newgrid;
            }
            BackgraundTableGrid.Children.Add(Backgraund);
            Page.Children.Add(BackgraundTableGrid);
            // The ayanamsa is restored only after the block is built and added to Page.
            RestoreAyanamsa();
        }

        /// <summary>
        /// Takes segment 4 of the expanded PrnKPHeader template and passes it with this block's
        /// geometry to AddStretchedTitle. It uses the same KP number and ayanamsa bracket as the
        /// tables.
        /// </summary>
        private void AddKpHeaderPage(double paddingLeft, double paddingRight, double paddingTop, double paddingButtom, double justifiedx, double justifiedy)
        {
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources)[4], paddingLeft, paddingRight, paddingTop, paddingButtom, justifiedx, justifiedy);
            RestoreAyanamsa();
        }

        /// <summary>
        /// Builds the significator table with the title in row 0, headers in row 1 and houses 1 to
        /// 12 in rows 2 to 13, so invertedColor ends at 13. The paddings are handled as in
        /// AddPlanetCuspTable.
        /// </summary>
        private void AddHouseSignificatorTable(double paddingLeft, double paddingRight, double paddingTop, double paddingButtom, double justifiedx, double justifiedy)
        {
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double Pbase_PFontTextPositionX;
            double Pbase_PFontTextPositionY;

            double block_tb_X = paddingLeft;
            double block_tb_Z = paddingRight;
            double block_tb_delsat_Y = paddingButtom;

            BaseOffset = 0;
            ComputeScale(justifiedx, justifiedy);
            Pbase_PFontTextPositionX = ScaleHorizontal(block_tb_X);
            Pbase_PFontTextPositionY = ScaleVertical(paddingTop);

            //minimum font size
            double left;
            left = ScaleX;
            if (ScaleX > ScaleY) left = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * left);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * left);
            LabelFontSize = (int)((LabelBaseSize + Padding) * left);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * left);
            CellFontSize = (int)((ValueBaseSize + Padding) * left);

            Grid Headergrid = new Grid();
            // The title takes segment 1 of the expanded PrnKPHeader template. The header loop
            // reads HeaderTexts indices 0 and 1, so tHouseSignificators must expand to at least
            // two segments.
            string Prnkp_Header = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources)[1];
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tHouseSignificators"), ref LanguageResources);
            Headergrid.Width = justifiedx * WidthScale;
            Headergrid.Height = justifiedy * HeightScale;
            // Two columns with base widths 30 and 220 scaled by ScaleX: house number, then the
            // significator list.
            ColumnDefinition Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((30d) * ScaleX);
            Headergrid.ColumnDefinitions.Add(Shirt_1811);
            Shirt_1811 = new ColumnDefinition();
            Shirt_1811.Width = new System.Windows.GridLength((220d) * ScaleX);
            Headergrid.ColumnDefinitions.Add(Shirt_1811);

            TextBlock tbTemp;
            // Same row-counter convention as the cusp table: the value is -1 before the first row
            // and 0 after it, for the title.
            int invertedColor = -1;
            Headergrid.RowDefinitions.Add(new RowDefinition());
            invertedColor++;

            Grid Table_3_Figures = new Grid();
            Table_3_Figures.RowDefinitions.Add(new RowDefinition());
            Table_3_Figures.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox Backgraund = new Viewbox();
            Table_3_Figures.Margin = new Thickness(Pbase_PFontTextPositionX, Pbase_PFontTextPositionY, block_tb_Z, block_tb_delsat_Y);
            Table_3_Figures.Width = justifiedx * WidthScale;
            Table_3_Figures.Height = justifiedy * HeightScale;
            Table_3_Figures.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(Backgraund, 0);
            Grid.SetColumn(Backgraund, 0);
            Backgraund.HorizontalAlignment = HorizontalAlignment.Center;
            Backgraund.VerticalAlignment = VerticalAlignment.Top;
            // Fill stretches the table to the whole block and can change its aspect ratio, unlike
            // the Uniform stretch of the cusp table. Top alignment pins the table to the upper
            // edge.
            Backgraund.Stretch = Stretch.Fill;

            sbyte[][] do_koRazwern = null;
            DallaRa.House_KP deeep_FindUndoc = new DallaRa.House_KP();
            // The loop reads rows 0 to 11 of this jagged array. In each row it reads entries up to
            // the first 0, but never more than nine, so every inner array needs a 0 before its end
            // or at least nine entries.
            deeep_FindUndoc.CallHouseSignCalc(out do_koRazwern);

            tbTemp = new TextBlock();
            tbTemp.FontSize = TitleFontSize2;
            tbTemp.FontFamily = Fonts.TextFamily06;
            tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle06);
            tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(tbTemp, 0);
            Grid.SetColumn(tbTemp, 0);
            Grid.SetColumnSpan(tbTemp, 2);
            tbTemp.VerticalAlignment = VerticalAlignment.Center;
            tbTemp.HorizontalAlignment = HorizontalAlignment.Center;
            tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tbTemp.Text = Prnkp_Header;
            Headergrid.Children.Add(tbTemp);
            Headergrid.RowDefinitions.Add(new RowDefinition());
            invertedColor++;

            int iINR;
            for (iINR = 0; iINR <= 1; iINR++)
            {
                tbTemp = new TextBlock();
                tbTemp.FontSize = HeaderFontSize;
                tbTemp.FontFamily = Fonts.TextFamily08;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle08);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, iINR);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Text = HeaderTexts[iINR];
                Headergrid.Children.Add(tbTemp);
            }
            int q;
            int s = 0;
            // q is zero-based here, so the displayed house number is q + 1, unlike the one-based
            // loop of the cusp table.
            for (q = 0; q <= 11; q++)
            {
                Headergrid.RowDefinitions.Add(new RowDefinition());
                invertedColor++;
                tbTemp = new TextBlock();
                tbTemp.FontSize = CellFontSize;
                tbTemp.FontFamily = Fonts.TextFamily25;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle03);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 0);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Text = Convert.ToString((q + 1));
                Headergrid.Children.Add(tbTemp);
                // The accumulator is reset for each house. If the first code is 0 the cell stays
                // empty. Otherwise every entry ends with a space, so a non-empty list keeps a
                // trailing space.
                Prnkp_Header = "";
                // The bound of 8 caps each house at nine planets. A 0 code ends the list earlier.
                for (s = 0; s <= 8; s++)
                {
                    if (do_koRazwern[q][s] == 0) break;
                    // Each code packs a planet and a strength band. Codes 1 to 9 index the planet
                    // directly and add the Plus mark. Codes 10 to 18 subtract 9 and add separatorText.
                    // Codes above 18 subtract 18 and add Separator. For example, code 12 becomes
                    // PlanetNames2[3] followed by separatorText, and code 21 becomes PlanetNames2[3]
                    // followed by Separator.
                    if (do_koRazwern[q][s] <= 9)
                    {
                        Prnkp_Header = (Prnkp_Header + PlanetNames2[do_koRazwern[q][s]]) + Plus + " ";
                    }
                    else
                    {
                        if (do_koRazwern[q][s] <= 18)
                        {
                            Prnkp_Header = (Prnkp_Header + PlanetNames2[do_koRazwern[q][s] - 9]) + separatorText + " ";
                        }
                        else
                        {
                            Prnkp_Header = (Prnkp_Header + PlanetNames2[do_koRazwern[q][s] - 18]) + Separator + " ";
                        }
                    }
                }
                tbTemp = new TextBlock();
                tbTemp.FontSize = SmallFontSize2;
                tbTemp.FontFamily = Fonts.TextFamily05;
                tbTemp.FontWeight = GetFontWeight(Fonts.TextStyle05);
                tbTemp.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(tbTemp, invertedColor);
                Grid.SetColumn(tbTemp, 1);
                tbTemp.HorizontalAlignment = HorizontalAlignment.Left;
                tbTemp.Margin = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                tbTemp.VerticalAlignment = VerticalAlignment.Center;
                tbTemp.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                tbTemp.Text = Prnkp_Header;
                Headergrid.Children.Add(tbTemp);
            }
            // A left edge of thickness 1 on a Right-aligned border draws a one-unit vertical line
            // near the right side of column 0. It starts at row 1, so the title row has no
            // divider.
            Border bor = new Border();
            bor.BorderThickness = new Thickness(1, 0, 0, 0);
            bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bor.HorizontalAlignment = HorizontalAlignment.Right;
            bor.VerticalAlignment = VerticalAlignment.Stretch;
            // The right margin CellGap moves the divider inward from the column edge.
            bor.Margin = new Thickness(0, 0, CellGap, 0);
            Grid.SetRow(bor, 1);
            Grid.SetColumn(bor, 0);
            Grid.SetRowSpan(bor, invertedColor + 1);
            Headergrid.Children.Add(bor);

            // A top edge on a Bottom-aligned border spanning both columns of row 1 draws a line
            // under the header row. This divider and the one above are added whether or not
            // BordersEnabled is set.
            bor = new Border();
            bor.BorderThickness = new Thickness(0, 1, 0, 0);
            bor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bor.HorizontalAlignment = HorizontalAlignment.Stretch;
            bor.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bor, 1);
            Grid.SetColumn(bor, 0);
            Grid.SetColumnSpan(bor, 2);
            Headergrid.Children.Add(bor);
            if (BordersEnabled)
            {
                var bor2 = new Border();
                bor2.BorderThickness = new Thickness(1, 1, 1, 1);
                bor2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bor2.CornerRadius = new CornerRadius(BorderRadius);
                // or is the one-element array {0}, and inte + 1 is the column count, 2. The range
                // call runs from row 2, the first house, to invertedColor, which is 13.
                int inte = 1;
                int[] or = new int[1];
                AddRowRules(ref Headergrid, or, inte + 1, 1);
                AddRangeRowRules(ref Headergrid, 2, inte + 1, invertedColor);

                // As in the cusp table, the frame sits inside the Viewbox so it scales with the
                // grid.
                bor2.Child = Headergrid;
                Backgraund.Child = bor2;
            }
            else
            {
                Backgraund.Child = Headergrid;
            }
            Table_3_Figures.Children.Add(Backgraund);
            Page.Children.Add(Table_3_Figures);
            // Restoring last keeps the printing ayanamsa active for CallHouseSignCalc and
            // everything built from its result.
            RestoreAyanamsa();
        }
    }
}

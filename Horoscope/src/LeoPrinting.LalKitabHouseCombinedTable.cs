/*
 * Builds a seven-column table of twelve numbered houses inside a WPF grid and adds it to Page.
 * Text sizes come from the scale set by ComputeScale. Most cell text is looked up in PlanetNames2
 * through fixed byte tables, while one column depends on the per-house flags that DallaRa.LalKitab
 * writes into a byte array. The grid is wrapped in a Border and a filling Viewbox inside an outer
 * grid, so the whole table stretches to the requested area. In MixMode the method returns before
 * placing anything if the calculator's evaluation fails.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using System.Resources;





namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The outer grid's margin uses left and top after ScaleHorizontal and ScaleVertical, but
        /// right and bottom unscaled. wdt and hgt set the size of both grids through WidthScale and
        /// HeightScale.
        /// </summary>
        private void BuildLayout(double left, double right, double top, double bottom, double wdt, double hgt)
        {
            double rgt, lft, botto;
            rgt = right;
            lft = left;
            botto = bottom;
            // BaseOffset is reset before ComputeScale runs, so any state left by an earlier section does
            // not shift this one.
            BaseOffset = 0;
            // ComputeScale must run before ScaleHorizontal, ScaleVertical and the ScaleX, ScaleY and WidthScale values below are read,
            // because they are taken right after this call.
            ComputeScale(wdt, hgt);
            // rerio is the smaller of the two scale factors ScaleX and ScaleY. Every font below is
            // scaled by it, so text stays inside the cells whichever direction shrinks more.
            double tl = ScaleHorizontal(lft), tp = ScaleVertical(top), rerio = ScaleX;
            if (ScaleX > ScaleY)
                rerio = ScaleY;
            // The cast to int drops the fraction rather than rounding, so a product of 11.8 gives
            // a font size of 11.
            SmallFontSize2 = (int)((BaseSize + Padding) * rerio);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * rerio);
            LabelFontSize = (int)((LabelBaseSize + Padding) * rerio);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * rerio);
            CellFontSize = (int)((ValueBaseSize + Padding) * rerio);
            // gid is the table itself. It starts with no rows, and a RowDefinition is added each
            // time a new row index is first used.
            Grid gid = new Grid();
            gid.Width = wdt * WidthScale;
            gid.Height = hgt * HeightScale;
            ColumnDefinition cold2 = new ColumnDefinition();
            // The seven column widths are 85, 89, 89, 114, 85, 89 and 89, which sum to 640 units
            // times ScaleX. Only the horizontal factor is used here, not rerio.
            cold2.Width = new GridLength(85 * ScaleX);
            gid.ColumnDefinitions.Add(cold2);
            cold2 = new ColumnDefinition();
            cold2.Width = new GridLength(89 * ScaleX);
            gid.ColumnDefinitions.Add(cold2);
            cold2 = new ColumnDefinition();
            cold2.Width = new GridLength(89 * ScaleX);
            gid.ColumnDefinitions.Add(cold2);
            cold2 = new ColumnDefinition();
            cold2.Width = new GridLength(114 * ScaleX);
            gid.ColumnDefinitions.Add(cold2);
            cold2 = new ColumnDefinition();
            cold2.Width = new GridLength(85 * ScaleX);
            gid.ColumnDefinitions.Add(cold2);
            cold2 = new ColumnDefinition();
            cold2.Width = new GridLength(89 * ScaleX);
            gid.ColumnDefinitions.Add(cold2);
            cold2 = new ColumnDefinition();
            cold2.Width = new GridLength(89 * ScaleX);
            gid.ColumnDefinitions.Add(cold2);
            TextBlock txb;
            // rowi starts at -1 because every row is added and then rowi is incremented before
            // use, so the first header row becomes row 0.
            int rowi = -1;
            // gid1 is a one-cell host grid. It carries the page margin and holds only the Viewbox,
            // which keeps the margin and the scaling apart from the table layout.
            Grid gid1 = new Grid();
            gid1.RowDefinitions.Add(new RowDefinition());
            gid1.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox canchartWorkPanel = new Viewbox();
            gid1.Margin = new Thickness(tl, tp, rgt, botto);
            gid1.Width = wdt * WidthScale;
            gid1.Height = hgt * HeightScale;
            gid1.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(canchartWorkPanel, 0);
            Grid.SetColumn(canchartWorkPanel, 0);
            canchartWorkPanel.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales the bordered table to the full cell in both
            // directions, even if that changes its proportions.
            canchartWorkPanel.Stretch = Stretch.Fill;
            DallaRa.LalKitab lalcalc = new DallaRa.LalKitab();

            bool res;
            // Only in MixMode does the evaluation have to run first. If it returns false or
            // throws, the method returns before anything is added to Page, so the section is left
            // out.
            if (GlobalState.CalculationMode == "MixMode")
            {
                res = true;
                try
                {
                    res = lalcalc.LeoStarEvaluationData();
                    if (!res)
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                    res = true;
                    return;
                }
            }
            byte[] sta = null;
            // CallLkHouseStatus fills sta through the ref parameter. The loop reads sta[1] to
            // sta[12], so the array it returns needs at least 13 entries.
            lalcalc.CallLkHouseStatus(ref sta);
            // img, noonei, lomaj and bhav each have twelve entries and are read at ireo - 1, so
            // house 1 uses entry 0. Each value is an index into PlanetNames2.
            byte[] img = new byte[] { 1, 5, 3, 2, 5, 4, 6, 3, 5, 7, 7, 5 };
            byte[] noonei = new byte[] { 0, 0, 0, 0, 0, 9, 4, 7, 0, 0, 0, 8 };
            byte[] lomaj = new byte[] { 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };
            byte[] bhav = new byte[] { 3, 2, 4, 2, 1, 9, 6, 2, 7, 7, 5, 8 };
            // These thirteen-entry tables are read at ireo directly, so entry 0 is never used. A
            // zero entry means that house has no name of its own in that column.
            byte[] apcCPRASign = new byte[] { 0, 1, 2, 8, 5, 0, 4, 7, 0, 9, 3, 0, 6 };
            byte[] neechApcCPRASign = new byte[] { 0, 7, 0, 9, 3, 0, 6, 1, 2, 8, 5, 0, 4 };
            // A nonzero entry in either lord table makes that house show a sign and lord pair
            // joined by separatorText instead of a single name.
            byte[] apcCPRALordSign = new byte[13] { 0, 0, 0, 0, 0, 0, 8, 0, 0, 0, 0, 0, 9 }, neechApcCPRALordSign = new byte[13] { 0, 0, 0, 0, 0, 0, 9, 0, 0, 0, 0, 0, 8 };

            string st;
            Border brd;
            int wdt1;
            // At least seven segments must come back from this template, because indices 0 to 6
            // are read below.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKHousePosition"), ref LanguageResources);
            gid.RowDefinitions.Add(new RowDefinition());
            rowi++;
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 0);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            // Row 0 holds the first four position headers, segments 0 to 3, in columns 0 to 3.
            txb.Text = Latitudes[0];
            gid.Children.Add(txb);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 1);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[1];
            gid.Children.Add(txb);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 2);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[2];
            gid.Children.Add(txb);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 3);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[3];
            gid.Children.Add(txb);
            // The second header row puts segment 4 in column 0 and segments 5 and 6 in columns 2
            // and 3, leaving column 1 empty.
            gid.RowDefinitions.Add(new RowDefinition());
            rowi++;
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 0);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[4];
            gid.Children.Add(txb);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 2);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[5];
            gid.Children.Add(txb);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 3);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[6];
            gid.Children.Add(txb);

            // rowi is set back to 0 so the status headers share row 0 with the position headers in
            // columns 4 to 6. Row 0 already exists, so no RowDefinition is added for them.
            rowi = 0;
            // Only segments 1 to 3 of this template are shown, so it must yield at least four
            // segments. Segment 0 is not displayed.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tLKHouseStatus"), ref LanguageResources);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 4);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[1];
            gid.Children.Add(txb);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 5);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[2];
            gid.Children.Add(txb);
            txb = new TextBlock();
            txb.FontSize = HeaderFontSize;
            txb.FontFamily = Fonts.TextFamily08;
            txb.FontWeight = GetFontWeight(Fonts.TextStyle08);
            txb.FontStyle = GetFontStyle(Fonts.TextStyle08);
            txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txb, rowi);
            Grid.SetColumn(txb, 6);
            txb.HorizontalAlignment = HorizontalAlignment.Center;
            txb.VerticalAlignment = VerticalAlignment.Center;
            txb.Text = Latitudes[3];
            gid.Children.Add(txb);

            st = "";
            // This moves rowi from 0 to 1, the second header row. Because the loop increments
            // before placing cells, house 1 lands in row 2 and house 12 in row 13.
            rowi++;
            int ireo;
            /* Column 0 Begins */
            for (ireo = 1; ireo <= 12; ireo++)/* HN */
            {
                // Each pass adds one row, and all seven cells of house ireo go into it, from
                // column 0 to column 6.
                gid.RowDefinitions.Add(new RowDefinition());
                rowi++;
                txb = new TextBlock();
                txb.FontSize = CellFontSize;
                txb.FontFamily = Fonts.TextFamily25;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle03);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle03);
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txb, rowi);
                Grid.SetColumn(txb, 0);
                txb.HorizontalAlignment = HorizontalAlignment.Center;
                txb.VerticalAlignment = VerticalAlignment.Center;
                // Column 0 shows the house number itself, 1 to 12, in the cell font rather than
                // the smaller name font.
                txb.Text = Convert.ToString(ireo);
                gid.Children.Add(txb);
                txb = new TextBlock();
                txb.FontSize = SmallFontSize2;
                txb.FontFamily = Fonts.TextFamily05;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txb, rowi);
                Grid.SetColumn(txb, 1);
                txb.HorizontalAlignment = HorizontalAlignment.Center;
                txb.VerticalAlignment = VerticalAlignment.Center;
                // Column 1 shows one name per house from lomaj. For house 1, lomaj[0] is 3, so it
                // shows PlanetNames2[3].
                txb.Text = PlanetNames2[lomaj[ireo - 1]];
                gid.Children.Add(txb);

                // A house with a second entry shows both names joined by separatorText. Otherwise only the
                // first name is shown.
                if (noonei[ireo - 1] != 0)
                {
                    // Traced for house 6: img[5] is 4 and noonei[5] is 9, so the cell reads
                    // PlanetNames2[4], then separatorText, then PlanetNames2[9]. Only houses 6, 7,
                    // 8 and 12 have a nonzero second entry.
                    st = PlanetNames2[img[ireo - 1]] + separatorText + PlanetNames2[noonei[ireo - 1]];
                }
                else
                {
                    st = PlanetNames2[img[ireo - 1]];
                }
                txb = new TextBlock();
                txb.FontSize = SmallFontSize2;
                txb.FontFamily = Fonts.TextFamily05;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txb, rowi);
                Grid.SetColumn(txb, 2);
                txb.HorizontalAlignment = HorizontalAlignment.Center;
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Text = st;
                gid.Children.Add(txb);
                txb = new TextBlock();
                txb.FontSize = SmallFontSize2;
                txb.FontFamily = Fonts.TextFamily05;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txb, rowi);
                Grid.SetColumn(txb, 3);
                txb.HorizontalAlignment = HorizontalAlignment.Center;
                txb.VerticalAlignment = VerticalAlignment.Center;
                // Column 3 always shows exactly one name, taken from bhav at the same ireo - 1
                // position.
                txb.Text = PlanetNames2[bhav[ireo - 1]];
                gid.Children.Add(txb);
                // Only a status byte of exactly 1 shows akso[0]. Any other value, zero included,
                // shows two Separator strings as an empty marker.
                if (sta[ireo] == 1)
                {
                    st = akso[0];
                }
                else
                {
                    st = Separator + Separator;
                }
                txb = new TextBlock();
                txb.FontSize = SmallFontSize2;
                txb.FontFamily = Fonts.TextFamily05;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txb, rowi);
                Grid.SetColumn(txb, 4);
                txb.HorizontalAlignment = HorizontalAlignment.Center;
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Text = st;
                gid.Children.Add(txb);

                // The lord is tested before the sign. For house 12, the lord is 9 and the sign is
                // 6, so the cell shows PlanetNames2[6], then separatorText, then PlanetNames2[9].
                // For house 1 the lord is 0 and the sign is 1, so only PlanetNames2[1] is shown.
                // Houses where both are 0 get the Separator pair.
                if (apcCPRALordSign[ireo] != 0)
                {
                    st = PlanetNames2[apcCPRASign[ireo]] + separatorText + PlanetNames2[apcCPRALordSign[ireo]];
                }
                else if (apcCPRASign[ireo] != 0)
                {
                    st = PlanetNames2[apcCPRASign[ireo]];
                }
                else
                {
                    st = Separator + Separator;
                }
                txb = new TextBlock();
                txb.FontSize = SmallFontSize2;
                txb.FontFamily = Fonts.TextFamily05;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txb, rowi);
                Grid.SetColumn(txb, 5);
                txb.HorizontalAlignment = HorizontalAlignment.Center;
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Text = st;
                gid.Children.Add(txb);

                // This uses the same three-way choice as column 5. For house 12, the neech lord is
                // 8 and the sign is 4, giving PlanetNames2[4], then separatorText, then
                // PlanetNames2[8].
                if (neechApcCPRALordSign[ireo] != 0)
                {
                    st = PlanetNames2[neechApcCPRASign[ireo]] + separatorText + PlanetNames2[neechApcCPRALordSign[ireo]];
                }
                else if (neechApcCPRASign[ireo] != 0)
                {
                    st = PlanetNames2[neechApcCPRASign[ireo]];
                }
                else
                {
                    st = Separator + Separator;
                }
                txb = new TextBlock();
                txb.FontSize = SmallFontSize2;
                txb.FontFamily = Fonts.TextFamily05;
                txb.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txb.FontStyle = GetFontStyle(Fonts.TextStyle05);
                txb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txb, rowi);
                Grid.SetColumn(txb, 6);
                txb.HorizontalAlignment = HorizontalAlignment.Center;
                txb.VerticalAlignment = VerticalAlignment.Center;
                txb.Text = st;
                gid.Children.Add(txb);
            }// Column 0 End for print
            // The border is always created, because the grid is always placed inside it.
            // Thickness, colour and corner radius are set only when BordersEnabled is true, so otherwise the
            // border draws nothing.
            brd = new Border();
            if (BordersEnabled)
            {
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brd.CornerRadius = new CornerRadius(BorderRadius);
            }
            // wdt1 is one less than the seven columns, so wdt1 + 1 below passes the column count
            // of 7.
            wdt1 = 6;
            // The row arguments come from rowi, which is 13 after the loop, so the rules follow
            // the row count if the number of houses changes.
            AddVerticalRules(ref gid, 0, rowi + 1, wdt1);
            // Row index 1, the second header row, is passed on its own, separately from the house
            // rows handled next.
            AddRowRules(ref gid, new int[] { 1 }, wdt1 + 1, 1);
            // This covers rows 2 to rowi, the twelve house rows.
            AddRangeRowRules(ref gid, 2, wdt1 + 1, rowi);
            // The rule helpers receive gid by ref and run before the grid becomes the border's
            // child, so their additions are part of what is displayed.
            brd.Child = gid;

            // The Viewbox scales the border along with its grid, so the border line grows or
            // shrinks with the table.
            canchartWorkPanel.Child = brd;

            gid1.Children.Add(canchartWorkPanel);
            // This is the only point where the section reaches the page. The MixMode early returns
            // skip it, so nothing is added to Page in that case.
            Page.Children.Add(gid1);
        }

    }
}

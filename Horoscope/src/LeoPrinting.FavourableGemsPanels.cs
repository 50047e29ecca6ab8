/*
 * Lays out a favourable-gems panel on Page in one of two forms: a bordered grid with a centred
 * title and rules, or a plain grid whose alternative stones wrap across both columns. Both methods
 * first derive scale factors and truncated font sizes from lf and lh. Each then reads localized
 * segment lists, fills Latitudes[1] to Latitudes[9] from the dasha calculation and fetches gem
 * rows from DashaGems. A gem row gives a stone index in slot 0 and three alternative indexes in
 * slots 1 to 3, and a slot-0 value of 8 stops the listing after its heading. The grid goes inside
 * a Viewbox held by a host grid that carries the margins, and that host is appended to Page; both
 * methods overwrite shared fields such as BaseOffset, the font sizes, Latitudes, HeaderTexts,
 * StoneNames and DashaData.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl

    {

        /// <summary>
        /// Builds the gem panel: a title, then for each of up to three headings the favourable
        /// stone and, on the row below, its three alternatives. b and p go through ScaleHorizontal and ScaleVertical
        /// before use as the left and top margins, while e and s are used as given. lf and lh size
        /// both the grid and its host.
        /// </summary>
        private void BuildGemsPanel(double b, double e, double p, double s, double lf, double lh)
        {
            double left = b, right = e, bottom = s;
            BaseOffset = 0;
            // Called with the panel's own lf and lh, after BaseOffset is cleared and before any of
            // ScaleX, ScaleY, ScaleHorizontal or ScaleVertical is read below.
            ComputeScale(lf, lh);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(p);

            // Fonts scale by the smaller of ScaleX and ScaleY. The cast truncates: with BaseSize +
            // Padding = 10 and h = 0.95, the size is 9, not 9.5.
            double h = ScaleX;
            if (ScaleX > ScaleY)
                h = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * h);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * h);
            LabelFontSize = (int)((LabelBaseSize + Padding) * h);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * h);
            _ = new CalculationHelpers();
            Latitudes = new string[10];
            var kries = new System.Windows.Controls.Grid();
            // ExpandTemplateSegments returns an array of segments; only the first segment of
            // GemsOptNm is kept, as the title text in Latitudes[0].
            Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GemsOptNm"), ref LanguageResources)[0];
            // HeaderTexts is read at indexes 0 to 2, and StoneNames at whatever index slot 0 of a
            // gem row holds, so both segment lists must be long enough for those reads.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourableGems"), ref LanguageResources);
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);

            // The grid gets the same scaled size as the host Vh set further down.
            kries.Width = lf * WidthScale;
            kries.Height = lh * HeightScale;
            System.Windows.Controls.ColumnDefinition gridCol1=new System.Windows.Controls.ColumnDefinition();
            // Both columns are fixed pixel widths, so with ScaleX = 1.2 they are 120 and 300.
            gridCol1.Width = new GridLength(100 * ScaleX);
            kries.ColumnDefinitions.Add(gridCol1);
			gridCol1 = new System.Windows.Controls.ColumnDefinition();
            gridCol1.Width = new GridLength(250 * ScaleX);
            kries.ColumnDefinitions.Add(gridCol1);
			TextBlock Ct;
            // icrw holds the index of the latest content row; starting at -1 makes the first
            // increment land on row 0.
            int icrw = -1;
            kries.RowDefinitions.Add(new RowDefinition());
            icrw++;
            System.Windows.Controls.Grid Vh = new System.Windows.Controls.Grid();
            Vh.RowDefinitions.Add(new RowDefinition());
            Vh.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox Vb = new System.Windows.Controls.Viewbox();
            Vb.Stretch = System.Windows.Media.Stretch.Uniform;
            Vh.Margin = new System.Windows.Thickness(marginLeft, marginTop, right, bottom);
            Vh.Width = lf * WidthScale;
            Vh.Height = lh * HeightScale;
            Vh.HorizontalAlignment = HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(Vb, 0);
            System.Windows.Controls.Grid.SetColumn(Vb, 0);
            Vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // This later assignment replaces the Uniform set above, so the Viewbox stretches the
            // bordered grid with Fill, scaling width and height independently.
            Vb.Stretch = System.Windows.Media.Stretch.Fill;
            DashaData = new DallaRa.Dashas();
            double[] TmpARR = new double[0];
            int TmpBitRR = 0;
            int arri = 21;
            // TmpARR starts empty and is replaced through ref; indexing it at 21 and above needs
            // the call to return a longer array.
            DashaData.CallDashaCalc(0, 0, 1, 0, ref TmpARR, ref TmpBitRR);
            int i;
            // Reads TmpARR from index 21 in steps of two: i = 1 reads 21 and i = 9 reads 37, so at
            // least 38 entries are needed. Each value is truncated to an int and used as a
            // PlanetNames index.
            for (i = 1; i <= 9; i++)//no of dasha
            {
                Latitudes[i] = PlanetNames[(int) TmpARR[arri]];
                arri += 2;
            }
            DallaRa.Remedies r2 = new DallaRa.Remedies();
            byte[][] gFav = new byte[0][];
            // DashaGems fills gFav through ref. Rows 0 to 2 are read unless a row with 8 in slot 0
            // ends the loop first, and each row read needs four entries.
            r2.DashaGems(ref gFav);
            kries.RowDefinitions.Add(new RowDefinition());
            icrw++;
            Ct = new TextBlock();
            Ct.FontSize = TitleFontSize2;
            Ct.FontFamily = Fonts.TextFamily06;
            Ct.FontWeight = GetFontWeight(Fonts.TextStyle06);
            Ct.FontStyle = GetFontStyle(Fonts.TextStyle06);
            // The title sits at row icrw - 1 = 0 and spans rows 0 and 1 and both columns, so it
            // fills the two rows added before the loop.
            System.Windows.Controls.Grid.SetRow(Ct, icrw - 1);
            System.Windows.Controls.Grid.SetRowSpan(Ct, 2);
            System.Windows.Controls.Grid.SetColumn(Ct, 0);
            System.Windows.Controls.Grid.SetColumnSpan(Ct, 2);
            Ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Ct.VerticalAlignment = VerticalAlignment.Center;
            Ct.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Ct.Text = Latitudes[0];
            kries.Children.Add(Ct);
            int RIC = 0;
            // Each pass adds two rows, puts the heading and stone on the first and the
            // alternatives on the second, and the closing icrw++ leaves icrw on that second row.
            // With three full passes headings land on rows 2, 4 and 6, alternatives on 3, 5 and 7,
            // and icrw ends at 7.
            for (; RIC < 3; RIC += 1)
            {
                // RIC < 3 holds on every pass of this loop, so each pass adds its two rows and
                // heading.
                if (RIC < 3)
                {
                    kries.RowDefinitions.Add(new RowDefinition());
                    icrw++;
                    kries.RowDefinitions.Add(new RowDefinition());
                    Ct = new TextBlock();
                    Ct.FontSize = LabelFontSize;
                    Ct.FontFamily = Fonts.TextFamily03;
                    Ct.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    Ct.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    System.Windows.Controls.Grid.SetRow(Ct, icrw);
                    System.Windows.Controls.Grid.SetColumn(Ct, 0);
                    Ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    Ct.VerticalAlignment = VerticalAlignment.Center;
                    Ct.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                    Ct.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    Ct.Text = HeaderTexts[RIC];
                    kries.Children.Add(Ct);
                }
                // The heading and both of its rows already exist at this point, so on 8 that
                // heading shows with no stone, its second row stays empty and no later heading is
                // added.
                if (gFav[RIC][0] == 8)
                {
                    break;
                }
                Ct = new TextBlock();
                Ct.FontSize = SmallFontSize2;
                Ct.FontFamily = Fonts.TextFamily05;
                Ct.FontWeight = GetFontWeight(Fonts.TextStyle05);
                Ct.FontStyle = GetFontStyle(Fonts.TextStyle05);
                System.Windows.Controls.Grid.SetRow(Ct, icrw);
                System.Windows.Controls.Grid.SetColumn(Ct, 1);
                Ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Ct.VerticalAlignment = VerticalAlignment.Center;
                Ct.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                Ct.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                // This margin replaces the BorderPadLeft one set two lines above, so the stone
                // name is offset by 5 pixels.
                Ct.Margin = new System.Windows.Thickness(5, 0, 0, 0);
                Ct.Text = StoneNames[gFav[RIC][0]];
                kries.Children.Add(Ct);
                string rc = string.Empty;
                // Joins the three alternatives with separatorText between them: akrs values A, B
                // and C give A + separatorText + B + separatorText + C.
                for (byte j = 1; j <= 3; j++)
                {
                    rc += akrs[gFav[RIC][j]];
                    if (j < 3) rc += separatorText;
                }
                Ct = new TextBlock();
                Ct.FontSize = SmallFontSize2;
                Ct.FontFamily = Fonts.TextFamily05;
                Ct.FontWeight = GetFontWeight(Fonts.TextStyle05);
                Ct.FontStyle = GetFontStyle(Fonts.TextStyle05);
                // The alternatives go one row below the stone, in the same column.
                System.Windows.Controls.Grid.SetRow(Ct, icrw + 1);
                System.Windows.Controls.Grid.SetColumn(Ct, 1);
                Ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Ct.VerticalAlignment = VerticalAlignment.Center;
                Ct.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
                Ct.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Ct.Text = rc;
                kries.Children.Add(Ct);
                icrw++;
            }
            // Without BordersEnabled the border has no thickness or brush and only wraps the grid.
            Border bdr = new Border();
            if (BordersEnabled)
            {
                bdr.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                bdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdr.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            int maxc = 1;
            // After three full passes these calls get 2, the first heading row, and icrw + 1 = 8,
            // the grid's row count; maxc + 1 = 2 equals the column count.
            AddVerticalRules(ref kries, 2, icrw + 1, maxc);
            int[] maxct = new int[1];
            maxct[0] = 1;
            AddRowRules(ref kries, maxct, maxc + 1, 1);
            AddRangeRowRules(ref kries, 2, maxc + 1, icrw);
            // Nesting runs grid, then Border, then Viewbox, then Vh; only Vh carries the margins,
            // and it is the element added to Page.
            bdr.Child = kries;
            Vb.Child = bdr;
            Vh.Children.Add(Vb);
            Page.Children.Add(Vh);
        }

        /// <summary>
        /// Builds the same three-heading gem listing as BuildGemsPanel but with no title row,
        /// border or rules: each heading shares a row with its stone, and the alternatives fill the
        /// next row across both columns with wrapping. The Viewbox keeps Uniform stretch, so the
        /// grid keeps its proportions. b and p are scaled into the left and top margins, while e
        /// and s are applied unscaled as the right and bottom margins.
        /// </summary>
        private void BuildWrappedGemsPanel(double b, double e, double p, double s, double lf, double lh)
        {
            double left = b, right = e, bottom = s;
            BaseOffset = 0;
            ComputeScale(lf, lh);
            double marginLeft = ScaleHorizontal(left);
            double marginTop = ScaleVertical(p);

            double h = ScaleX;
            if (ScaleX > ScaleY)
                h = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * h);
            // Here TitleFontSize takes the HeaderFontBase size, and HeaderFontSize and
            // LabelFontSize are left as they were.
            TitleFontSize = (int)((HeaderFontBase + Padding) * h);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * h);
            _ = new CalculationHelpers();
            Latitudes = new string[10];
            var kries = new System.Windows.Controls.Grid();
            Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("GemsOptNm"), ref LanguageResources)[0];
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lFavourableGems"), ref LanguageResources);
            StoneNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroAstFavStoneNm"), ref LanguageResources);
            kries.Width = lf * WidthScale;
            kries.Height = lh * HeightScale;
            System.Windows.Controls.ColumnDefinition gridCol1=new System.Windows.Controls.ColumnDefinition();
            // Column widths are 120 and 160 pixels before scaling, against 100 and 250 in the
            // bordered panel.
            gridCol1.Width = new GridLength(120 * ScaleX);
            kries.ColumnDefinitions.Add(gridCol1);
			gridCol1 = new System.Windows.Controls.ColumnDefinition();
            gridCol1.Width = new GridLength(160 * ScaleX);
            kries.ColumnDefinitions.Add(gridCol1);
			TextBlock Ct;
            // With no title row, the first pass puts its heading on row 0.
            int icrw = -1;

            System.Windows.Controls.Grid Vh = new System.Windows.Controls.Grid();
            Vh.RowDefinitions.Add(new RowDefinition());
            Vh.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox Vb = new System.Windows.Controls.Viewbox();
            Vb.Stretch = System.Windows.Media.Stretch.Uniform;
            Vh.Margin = new System.Windows.Thickness(marginLeft, marginTop, right, bottom);
            Vh.Width = lf * WidthScale;
            Vh.Height = lh * HeightScale;
            Vh.HorizontalAlignment = HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(Vb, 0);
            System.Windows.Controls.Grid.SetColumn(Vb, 0);
            Vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            Vb.Stretch = System.Windows.Media.Stretch.Uniform;

            DashaData = new DallaRa.Dashas();
            double[] TmpARR = new double[0];
            int TmpBitRR = 0;
            int arri = 21;
            // Same dasha read as in BuildGemsPanel: TmpARR entries 21, 23 up to 37 become
            // PlanetNames indexes for Latitudes[1] to Latitudes[9].
            DashaData.CallDashaCalc(0, 0, 1, 0, ref TmpARR, ref TmpBitRR);
            int i;
            for (i = 1; i <= 9; i += 1)//no of dasha
            {
                Latitudes[i] = PlanetNames[(int) TmpARR[arri]];
                arri += 2;
            }
            DallaRa.Remedies r2 = new DallaRa.Remedies();
            byte[][] gFav = new byte[0][];
            r2.DashaGems(ref gFav);
            int RIC = 0;
            // With three full passes headings land on rows 0, 2 and 4, alternatives on rows 1, 3
            // and 5, and icrw ends at 5.
            for (; RIC < 3; RIC += 1)
            {
                if (RIC < 3)
                {
                    kries.RowDefinitions.Add(new RowDefinition());
                    icrw++;
                    kries.RowDefinitions.Add(new RowDefinition());
                    Ct = new TextBlock();
                    Ct.FontSize = SmallFontSize2;
                    Ct.FontFamily = Fonts.TextFamily11;
                    // Headings use bold TextFamily11 at the small size rather than the label fonts
                    // of the bordered panel.
                    Ct.FontWeight = FontWeights.Bold;
                    System.Windows.Controls.Grid.SetRow(Ct, icrw);
                    System.Windows.Controls.Grid.SetColumn(Ct, 0);
                    Ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    Ct.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    Ct.Text = HeaderTexts[RIC];
                    kries.Children.Add(Ct);
                }
                // As in the bordered panel, the heading and its two rows are already added when 8
                // ends the loop.
                if (gFav[RIC][0] == 8)
                {
                    break;
                }
                Ct = new TextBlock();
                Ct.FontSize = SmallFontSize2;
                Ct.FontFamily = Fonts.TextFamily11;
                System.Windows.Controls.Grid.SetRow(Ct, icrw);
                System.Windows.Controls.Grid.SetColumn(Ct, 1);
                Ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Ct.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Ct.Margin = new System.Windows.Thickness(5, 0, 0, 0);
                Ct.Text = StoneNames[gFav[RIC][0]];
                kries.Children.Add(Ct);
                string rc = string.Empty;
                for (byte j = 1; j <= 3; j += 1)
                {
                    rc += akrs[gFav[RIC][j]];
                    if (j < 3) rc += separatorText;
                }
                // Removes one trailing character. The loop never appends a separator after the
                // last name, so this fires only when the third alternative's text itself ends with
                // separatorText.
                if (rc.EndsWith(separatorText))
                    rc = rc.Substring(0, rc.Length - 1);
                Ct = new TextBlock();
                Ct.FontSize = SmallFontSize2;
                Ct.FontFamily = Fonts.TextFamily11;
                System.Windows.Controls.Grid.SetRow(Ct, icrw + 1);
                System.Windows.Controls.Grid.SetColumn(Ct, 0);
                // Spanning both fixed-width columns bounds the text to 280 * ScaleX pixels, which is
                // what lets wrapping take effect.
                System.Windows.Controls.Grid.SetColumnSpan(Ct,2);
                Ct.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Ct.TextWrapping=TextWrapping.Wrap;
                Ct.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Ct.Text = rc;
                // The 20-pixel left margin indents the alternatives and comes out of the spanned
                // width, leaving 280 * ScaleX - 20 pixels to wrap in.
                Ct.Margin = new System.Windows.Thickness(20, 0, 0, 0);
                kries.Children.Add(Ct);
                icrw++;
            }
            // The grid goes straight into the Viewbox with no Border, so BordersEnabled does not
            // affect this panel.
            Vb.Child = kries;
            Vh.Children.Add(Vb);
            Page.Children.Add(Vh);
        }
    }
}

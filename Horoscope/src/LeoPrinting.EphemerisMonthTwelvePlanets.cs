/*
 * Builds one printed page that shows, for each day of one month, the date, the weekday and twelve
 * planet positions in a scaled WPF grid. The month is the birth month of
 * DallaRa.GlobalFunction.ActiveSet, shifted by MonthOffset2. Panchang.CallEphemeriesReport
 * supplies the per-day values as Hashtables keyed by day index. The grid holds two title rows, a
 * column-header row and one row per day. It is then wrapped in an optional frame and a filling
 * Viewbox and added to Page.
 */
#pragma warning disable 1591

namespace Horoscope
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Microsoft.Win32;
    using System.Resources;
    using System.Collections;

    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// b, e, p and s are the left, right, top and bottom margins, and th and tw are the page
        /// width and height. Only b and p go through horizontal and vertical scaling.
        /// </summary>
        private void BuildPanchangPage4(double b, double e, double p, double s, double th, double tw)
        {
            double left = b, right = e, bottom = s;
            // The page and cell setup runs before ScaleX, ScaleY and the font bases are read
            // below.
            InitializePage(); LayoutCells(th, tw); BaseOffset = 1;
            double xleft = ScaleHorizontal(left), xbottom = ScaleVertical(p);
            // The smaller scale factor sizes every font so text fits both ways. With ScaleX 0.8
            // and ScaleY 1.2 the factor is 0.8, and each size is (base + Padding) × 0.8 truncated
            // to an int.
            double maxratio = ScaleX; if (ScaleX > ScaleY) maxratio = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * maxratio); TitleFontSize = (int)((HeaderFontBase + Padding) * maxratio);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * maxratio); CellFontSize = (int)((ValueBaseSize + Padding) * maxratio);
            DallaRa.Panchang pgp = new DallaRa.Panchang(); DallaRa.DtType rc = default(DallaRa.DtType);
            DateTime prt; prt = default(DateTime);
            // When BCFlag is set, the year becomes 1 - DOB.Year before the date is built.
            if (DallaRa.GlobalFunction.ActiveSet.BCFlag)
                prt = new DateTime(1 - DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            else prt = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            // The date is built on the first of the month, and AddMonths keeps day 1, so rc.Day is
            // 1 and pd below equals the full month length.
            prt = prt.AddMonths(MonthOffset2); rc.Day = prt.Day; rc.Month = prt.Month; rc.Year = prt.Year;
            // PlS and Dgr have 13 slots so planets can be addressed as 1 to 12. Slot 0 is not read
            // in this method.
            Hashtable prtp = null, prtk = null, ch = null, tb = null; double[] PlS = new double[13]; int[] Dgr = new int[13]; double hr = 0d;
            // All four tables are keyed by the boxed day index, starting at 0. tb holds the date
            // text, ch a weekday number, prtp a double array of positions and prtk an int array of
            // degree values. hr is shown in the second title row.
            pgp.CallEphemeriesReport(rc, out tb, out ch, out prtp, out prtk, out hr);
            // This runs before MonthDays is read, so the table is refreshed for rc.Year first.
            CalculationHelpers.UpdateFebruaryDays(rc.Year);
            // For example, a 30-day month with rc.Day 1 gives pd = 30 - 1 + 1 = 30 day rows.
            int mdays = CalculationHelpers.MonthDays[rc.Month]; int pd = mdays - rc.Day + 1;
            CalculationHelpers at = new CalculationHelpers();
            Grid wtrk = new Grid { Width = th * WidthScale, Height = tw * HeightScale };
            // The date and weekday columns are 33 units wide and the twelve planet columns 77
            // each, so 990 units times ScaleX in all.
            for (int col = 0; col < 14; col++)
                wtrk.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength((col < 2 ? 33d : 77d) * ScaleX) });
            string stgb = ""; TextBlock txblk; int wtrck = -1;
            Grid pg = new Grid(); pg.RowDefinitions.Add(new RowDefinition()); pg.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox mbx = new Viewbox();
            // Only the left and top margins use scaled values. The right and bottom margins are
            // applied as passed.
            pg.Margin = new Thickness(xleft, xbottom, right, bottom); pg.Width = th * WidthScale; pg.Height = tw * HeightScale;
            pg.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(mbx, 0); Grid.SetColumn(mbx, 0); mbx.HorizontalAlignment = HorizontalAlignment.Left; mbx.Stretch = Stretch.Fill;
            // wr lists the rows that get a horizontal rule along their bottom edge: the end of the
            // two-row title, the time row and the header row.
            Run rtx; Border brk; int iw; double[] wr = new double[3]; wr[0] = 1d; wr[1] = 2d; wr[2] = 3d;
            // Latitudes holds the captions for the date and weekday columns, taken from segment 0
            // and segment 1 of two resource strings.
            Latitudes = new string[2]; Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0];
            Latitudes[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1];
            wtrk.RowDefinitions.Add(new RowDefinition());
            // wtrck tracks the last row added. It starts at -1 and two rows are added so the title
            // can span rows 0 and 1. The time row is then 2, the header row 3, and day rows start
            // at 4.
            wtrck++; wtrk.RowDefinitions.Add(new RowDefinition()); wtrck++;
            txblk = new TextBlock { FontWeight = FontWeights.Bold };
            Grid.SetRow(txblk, wtrck - 1); Grid.SetRowSpan(txblk, 2); Grid.SetColumn(txblk, 0); Grid.SetColumnSpan(txblk, 14);
            txblk.HorizontalAlignment = HorizontalAlignment.Center; txblk.VerticalAlignment = VerticalAlignment.Center;
            rtx = new Run(); rtx.FontFamily = Fonts.TextFamily11; rtx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangOptNm"), ref LanguageResources)[2].Trim()
            + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[rc.Month - 1] + separatorText + "   ";
            rtx.FontSize = TitleFontSize; rtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); txblk.Inlines.Add(rtx);
            rtx = new Run(); rtx.FontFamily = Fonts.TextFamily25; rtx.Text = rc.Year.ToString();
            // For chart types other than 0 and 11, the year uses a size three units below the
            // header base instead of TitleFontSize.
            if (ChartType != 0 && ChartType != 11) rtx.FontSize = (int)((HeaderFontBase - 3) * maxratio); else rtx.FontSize = TitleFontSize; rtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txblk.Inlines.Add(rtx); wtrk.Children.Add(txblk); wtrk.RowDefinitions.Add(new RowDefinition()); wtrck++;
            // hr is formatted into stgb and shown after segment 14 of the ephemeris option names.
            // The birth time of the active set follows it.
            at.FormatHourMinuteSecondRound(hr, out stgb);
            txblk = new TextBlock { FontWeight = FontWeights.Bold };
            Grid.SetRow(txblk, wtrck); Grid.SetColumn(txblk, 0); Grid.SetColumnSpan(txblk, 14);
            txblk.HorizontalAlignment = HorizontalAlignment.Center; txblk.VerticalAlignment = VerticalAlignment.Center;
            rtx = new Run(); rtx.FontFamily = Fonts.TextFamily11; rtx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[14].Trim();
            rtx.FontSize = TitleFontSize2; rtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); txblk.Inlines.Add(rtx);
            rtx = new Run(); rtx.FontFamily = Fonts.TextFamily25; rtx.Text = " : " + stgb + "  ";
            if (ChartType != 0 && ChartType != 11) rtx.FontSize = (int)((TitleBaseSize - 3) * maxratio); else rtx.FontSize = TitleFontSize2; rtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txblk.Inlines.Add(rtx);
            rtx = new Run(); rtx.FontFamily = Fonts.TextFamily11; rtx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] + " ";
            rtx.FontSize = TitleFontSize2; rtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); txblk.Inlines.Add(rtx);
            rtx = new Run(); rtx.FontFamily = Fonts.TextFamily25; rtx.Text = DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStr();
            if (ChartType != 0 && ChartType != 11) rtx.FontSize = (int)((TitleBaseSize - 3) * maxratio); else rtx.FontSize = TitleFontSize2; rtx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            txblk.Inlines.Add(rtx); wtrk.Children.Add(txblk); wtrk.RowDefinitions.Add(new RowDefinition()); wtrck++;
            for (byte hx = 0; hx < 2; hx++)
            {
                txblk = new TextBlock { FontSize = SmallFontSize2, FontFamily = Fonts.TextFamily11, FontWeight = FontWeights.Bold,
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03) };
                Grid.SetRow(txblk, wtrck); Grid.SetColumn(txblk, hx);
                txblk.HorizontalAlignment = HorizontalAlignment.Center; txblk.VerticalAlignment = VerticalAlignment.Center;
                txblk.Text = Latitudes[hx]; wtrk.Children.Add(txblk);
            }
            // Planet names 1 to 12 go into grid columns 2 to 13, after the date and weekday
            // columns.
            for (byte px = 1; px < 13; px++)
            {
                txblk = new TextBlock { FontSize = SmallFontSize2, FontFamily = Fonts.TextFamily11, FontWeight = FontWeights.Bold,
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03) };
                Grid.SetRow(txblk, wtrck); Grid.SetColumn(txblk, px + 1);
                txblk.HorizontalAlignment = HorizontalAlignment.Center; txblk.VerticalAlignment = VerticalAlignment.Center;
                txblk.Text = PlanetNames[px]; wtrk.Children.Add(txblk);
            }
            // dr serves as both the row counter and the key into every table returned by
            // CallEphemeriesReport.
            for (int dr = 0; dr < pd; dr++)
            {
                wtrk.RowDefinitions.Add(new RowDefinition()); wtrck++;
                txblk = new TextBlock { FontSize = CellFontSize, FontFamily = Fonts.TextFamily25,
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10) };
                Grid.SetRow(txblk, wtrck); Grid.SetColumn(txblk, 0);
                txblk.HorizontalAlignment = HorizontalAlignment.Center; txblk.VerticalAlignment = VerticalAlignment.Center;
                txblk.Text = tb[(object)dr].ToString(); wtrk.Children.Add(txblk);
                txblk = new TextBlock { FontSize = SmallFontSize2, FontFamily = Fonts.TextFamily11,
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10) };
                Grid.SetRow(txblk, wtrck); Grid.SetColumn(txblk, 1);
                txblk.HorizontalAlignment = HorizontalAlignment.Center; txblk.VerticalAlignment = VerticalAlignment.Center;
                // The weekday number from ch is converted to an int to index WeekdayNames.
                txblk.Text = WeekdayNames[System.Convert.ToInt32(ch[(object)dr])]; wtrk.Children.Add(txblk);
                // This day's stored arrays replace the preallocated ones, and each is read at
                // indices 1 to 12.
                PlS = (double[])prtp[(object)dr]; Dgr = (int[])prtk[(object)dr];
                for (int pc = 1; pc < 13; pc++)
                {
                    at.FormatDegreeMinuteSecond(PlS[pc], out stgb);
                    txblk = new TextBlock { FontSize = CellFontSize, FontFamily = Fonts.TextFamily25,
                        Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10) };
                    Grid.SetRow(txblk, wtrck); Grid.SetColumn(txblk, pc + 1);
                    txblk.HorizontalAlignment = HorizontalAlignment.Center; txblk.VerticalAlignment = VerticalAlignment.Center;
                    // Each cell joins the degree value, padded to two digits, with the formatted
                    // position. A Dgr of 5 gives a text that starts with "05:".
                    txblk.Text = string.Concat(string.Format("{0:D2}", Convert.ToInt32(Dgr[pc])), ":", stgb); wtrk.Children.Add(txblk);
                }
            }
            // Each rule is a border aligned to the bottom of its row across all 14 columns. With
            // no content, it shows as a thin line under rows 1, 2 and 3.
            for (int bd = 0; bd < 3; bd++)
            {
                brk = new Border {
                    BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5),
                    CornerRadius = new CornerRadius(BorderRadius),
                    BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Bottom
                }; Grid.SetRow(brk, (int)wr[bd]); Grid.SetColumn(brk, 0);
                Grid.SetColumnSpan(brk, 14); wtrk.Children.Add(brk);
            }
            brk = new Border();
            // The outer frame is drawn only when BordersEnabled is set. Otherwise the border has no
            // thickness.
            if (BordersEnabled) { brk.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0); brk.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brk.CornerRadius = new CornerRadius(BorderRadius); }
            // The rule helpers get the grid, start rows 3 and 4, the total row count and iw of 13.
            // The table then becomes the frame's child, so it sits inside the optional border.
            iw = 13; AddVerticalRules(ref wtrk, 3, wtrck + 1, iw); AddRangeRowRules(ref wtrk, 4, iw + 1, wtrck); brk.Child = wtrk;
            mbx.Child = brk;
            // The nesting is page grid, then Viewbox, then border, then table. Because the Viewbox
            // uses Stretch.Fill, the table is stretched to fill the page grid's single cell.
            pg.Children.Add(mbx); Page.Children.Add(pg);
        }
    }
}
#pragma warning restore 1591

/*
 * Lays out one printable page that lists, for each of fifty years in a row starting at StartYear,
 * the dates Panchang.PanchangMonthWise returns for the "Masik Kalashtami" query. The layout is a
 * WPF Grid with a year column and thirteen date columns. BuildCalendarGrid calls StartPage and
 * ComputeScale, sizes the fonts from one uniform scale, and builds the title, subtitle and header
 * rows. It then fills one row per year with day-and-month cells, padding the rest of the row with
 * "----" placeholders. Grid lines are added afterwards as Border elements whose spans depend on
 * the final value of the row cursor w. The finished grid is wrapped in an optional outer border
 * and a Fill-stretched Viewbox, then appended to Page.
 */
using System; using System.IO; using System.Collections.Generic; 
using System.Linq; using System.Text; using System.Windows; 
using System.Windows.Controls; using System.Windows.Data; using System.Windows.Documents;
using System.Windows.Input; using System.Windows.Media; using System.Windows.Media.Imaging;
using System.Windows.Shapes; using System.Windows.Media.Effects; using Winforms = System.Windows.Forms;
using System.Collections.Specialized; using System.Collections; using DallaRa; using System.ComponentModel;
using System.Diagnostics; using CityDB; using System.Reflection; using System.Resources;
using System.Windows.Automation; using System.Windows.Automation.Peers;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// left and top are converted to page coordinates, but right and bottom are used as raw
        /// margin values. width and height, multiplied by WidthScale and HeightScale, give the size
        /// of both the table grid and its page container.
        /// </summary>
        private void BuildCalendarGrid(double left, double right, double top, double bottom, double width, double height)
        {
            StartPage();
            BaseOffset = 0;
            // ScaleFactorX and ScaleFactorY are read right after this call, so ComputeScale has to
            // run first.
            ComputeScale(width, height);
            double marginLeft = ToPageX(left); double marginTop = ToPageY(top);
            // The smaller of the two factors is used so text fits in both directions. For example,
            // X 1.2 and Y 0.9 give a scale of 0.9.
            double scale = ScaleFactorX;
            if (ScaleFactorX > ScaleFactorY) { scale = ScaleFactorY; }
            // Each font size is truncated to an int. For example, (BaseSize + 2) + Padding = 14 at
            // scale 0.9 gives 12.6, which becomes 12.
            SmallFontSize2 = (int)(((BaseSize + 2) + Padding) * scale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase2 + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            Panchang panchang = new Panchang(); DtType startDate = new DtType();
            // The start is 1 January of StartYear. Its day, month and year are copied into the
            // DtType that drives the subtitle years.
            DateTime start = new DateTime(StartYear, 1, 1);
            startDate.Day = start.Day; startDate.Month = start.Month; startDate.Year = start.Year;
            string festival = "Masik Kalashtami";
            // These tables are only filled through the out parameters of PanchangMonthWise, once
            // per year row.
            Hashtable names = null, dates = null, codes = null, details = null, extras = null; 
            Grid img = new Grid(); img.Width = width * WidthScale; img.Height = height * HeightScale;
            // Column 0 is 42*scale wide for the year labels. It is followed by thirteen 46*scale
            // date columns, making fourteen columns addressed as 0 to 13 below.
            ColumnDefinition g = new ColumnDefinition(); g.Width = new GridLength(42 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            g = new ColumnDefinition(); g.Width = new GridLength(46 * scale); img.ColumnDefinitions.Add(g);
            // w is the row cursor and starts at -1 so the first w++ gives row 0. q is the
            // date-column cursor for the current year row.
            TextBlock t; int q = -1, w = -1, e, h, k, ai, count = 0;
            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition()); pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox box = new Viewbox();
            pageGrid.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            pageGrid.Width = width * WidthScale; pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0); Grid.SetColumn(box, 0);
            // Stretch.Fill scales the grid to the container in both directions without keeping its
            // aspect ratio.
            box.HorizontalAlignment = HorizontalAlignment.Left; box.Stretch = Stretch.Fill;
            string monthName = ""; DtType tithiDate = new DtType();
            // Each heading row is declared before its content is placed, and w++ moves the cursor
            // onto the new row.
            img.RowDefinitions.Add(new RowDefinition()); w++;
            // row 0
            t = new TextBlock(); t.FontSize = TitleFontSize; t.FontWeight = FontWeights.Bold; t.FontFamily = Fonts.TextFamily05; t.HorizontalAlignment = HorizontalAlignment.Center; t.VerticalAlignment = VerticalAlignment.Bottom;
            t.Margin = new Thickness(TitleMarginLeft, 0, TitleMarginRight, 0);
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(t, w); Grid.SetColumn(t, 0); Grid.SetColumnSpan(t, 13);
            // The title is segment 8 of the expanded template. It spans thirteen columns from
            // column 0, so it stops short of column 13.
            t.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[8];
            img.Children.Add(t);
            img.RowDefinitions.Add(new RowDefinition()); w++;
            // row 1
            t = new TextBlock(); t.HorizontalAlignment = HorizontalAlignment.Center; t.VerticalAlignment = VerticalAlignment.Center;
            t.Margin = new Thickness(TitleMarginLeft, 0, TitleMarginRight, 0);
            Grid.SetRow(t, w); Grid.SetColumn(t, 0); Grid.SetColumnSpan(t, 13); 
            Run r; 
            // For ChartType 1 the subtitle is assembled from separate runs, so the years use
            // TextFamily25 at CellFontSize while the words use TextFamily05 at SmallFontSize2.
            // Every other chart type puts the whole subtitle in a single run.
            if (ChartType == 1)
            {
                r = new Run(); r.FontSize = CellFontSize; r.FontWeight = FontWeights.Bold; r.FontFamily = Fonts.TextFamily25; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r.Text = "("; t.Inlines.Add(r);
                r = new Run(); r.FontSize = SmallFontSize2; r.FontWeight = FontWeights.Bold; r.FontFamily = Fonts.TextFamily05; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " "; t.Inlines.Add(r);
                r = new Run(); r.FontSize = CellFontSize; r.FontWeight = FontWeights.Bold; r.FontFamily = Fonts.TextFamily25; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r.Text = startDate.Year.ToString() + " "; t.Inlines.Add(r);
                r = new Run(); r.FontSize = SmallFontSize2; r.FontWeight = FontWeights.Bold; r.FontFamily = Fonts.TextFamily05; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " "; t.Inlines.Add(r);
                r = new Run(); r.FontSize = CellFontSize; r.FontWeight = FontWeights.Bold; r.FontFamily = Fonts.TextFamily25; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The end year is StartYear + 49 because the range is inclusive. For example, 2000
                // gives 2000 to 2049, matching the fifty year rows below.
                r.Text = (startDate.Year + 49).ToString() + " "; t.Inlines.Add(r);
                r = new Run(); r.FontSize = SmallFontSize2; r.FontWeight = FontWeights.Bold; r.FontFamily = Fonts.TextFamily05; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6]; t.Inlines.Add(r);
                r = new Run(); r.FontSize = CellFontSize; r.FontWeight = FontWeights.Bold; r.FontFamily = Fonts.TextFamily25; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r.Text = ")"; t.Inlines.Add(r);
                img.Children.Add(t);
            }
            else
            {
                r = new Run(); r.FontSize = SmallFontSize2; r.FontFamily = Fonts.TextFamily05; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // This branch takes its connecting words from segments 8 and 9 of tKPTable instead
                // of from PrnPanchEkadashiRpt.
                r.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " "
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " "
                    + startDate.Year.ToString() + " "
                    + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " "
                    + (startDate.Year + 49).ToString() + ")";
                t.Inlines.Add(r);
                img.Children.Add(t);
            }
            // row w
            img.RowDefinitions.Add(new RowDefinition()); w++;
            t = new TextBlock(); t.FontSize = SmallFontSize2; t.FontWeight = FontWeights.Bold; t.FontFamily = Fonts.TextFamily08; t.HorizontalAlignment = HorizontalAlignment.Center; t.VerticalAlignment = VerticalAlignment.Center;
            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            t.TextWrapping = TextWrapping.Wrap;
            // The corner label sits in column 0 and spans rows 0 to 2, alongside the title and
            // subtitle rows rather than only the header row.
            Grid.SetRow(t, 0); Grid.SetRowSpan(t, 3); Grid.SetColumn(t, 0);
            t.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            img.Children.Add(t);
            for (e = 0; e < 13; e++)
            {
                t = new TextBlock(); t.FontSize = SmallFontSize2; t.FontWeight = FontWeights.Bold; t.FontFamily = Fonts.TextFamily08; t.HorizontalAlignment = HorizontalAlignment.Center; t.VerticalAlignment = VerticalAlignment.Center;
                t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(t, w); Grid.SetColumn(t, e + 1);
                // FloorRemainderFloat wraps the index into 0 to 11. e = 0 gives 9, e = 3 gives 0,
                // and e = 12 gives 21 mod 12 = 9, so the first and last header columns show the
                // same SignNames3 entry.
                t.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + e, 12f)];
                img.Children.Add(t);
            }
            // row w + 1 to w + 50
            ai = 50;
            // All fifty year rows are declared up front. With the header at row 2, they occupy
            // rows 3 to 52.
            for (e = 0; e < ai; e += 1) { img.RowDefinitions.Add(new RowDefinition()); }
            // The date starts one year early because AddYears(1) runs at the top of each pass, so
            // the first label is StartYear.
            DateTime year = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            DtType queryDate = new DtType();
            // The header row index (2) is kept so the second pass can restart the cursor and write
            // to the same rows as the labels.
            int headerRow = w;
            for (e = 0; e < ai; e += 1)
            {
                year = year.AddYears(1);
                w++;
                t = new TextBlock(); t.FontSize = CellFontSize; t.FontFamily = Fonts.TextFamily25; t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(t, w); Grid.SetColumn(t, 0); t.HorizontalAlignment = HorizontalAlignment.Center; t.VerticalAlignment = VerticalAlignment.Center;
                t.Text = year.Year.ToString();
                img.Children.Add(t);
            }
            // Resetting both year and w makes the cell pass walk exactly the rows the label pass
            // used.
            year = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            w = headerRow;
            // inner is declared outside the loops. It carries the text started by a mahType 1
            // entry until a following mahType 2 entry places it in the grid.
            TextBlock inner = new TextBlock();
            for (e = 0; e < ai; e += 1)
            {
                w ++;  q = 0;
                year = year.AddYears(1);
                // Every query uses 1 January of the row's year.
                queryDate.Day = year.Day; queryDate.Month = year.Month; queryDate.Year = year.Year;

                // count is the number of entries returned. The dates table is then read with int
                // keys 0 to count-1, and each value's string form is parsed by StrToDtType.
                count = panchang.PanchangMonthWise(queryDate, festival, 2, out names, out dates, out codes, out details, out extras, ChartType);

                int mah, mahType, mahDay, mahExtra;
                // Only the first date of the year is checked here. If its mah is 11, column 1 gets
                // a "----" placeholder and q becomes 1, so that year's first date lands in column
                // 2.
                if (count > 0)
                {
                    tithiDate.StrToDtType(dates[0].ToString());
                    panchang.GetMah(tithiDate, out mah, out mahType, out mahDay, out mahExtra);
                    if (mah == 11) { q = 1; }
                    // q is 0 or 1 at this point, so this loop adds at most one placeholder.
                    for (k = 0; k < q; k++)
                    {
                        t = new TextBlock(); t.HorizontalAlignment = HorizontalAlignment.Center; t.VerticalAlignment = VerticalAlignment.Center;
                        r = new Run(); r.FontFamily = Fonts.TextFamily25; r.Text = "----"; r.FontSize = CellFontSize; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        t.Inlines.Add(r);
                        Grid.SetColumn(t, k + 1); Grid.SetRow(t, w); img.Children.Add(t);
                    }
                }
                // Each plain or mahType 1 entry advances q by one column. A mahType 2 entry reuses
                // the column claimed by the entry before it.
                for (h = 0; h < count; h++)
                {
                    tithiDate.StrToDtType(dates[h].ToString());
                    monthName = MonthNames[tithiDate.Month - 1];
                    
                    panchang.GetMah(tithiDate, out mah, out mahType, out mahDay, out mahExtra);
                    // Any mahType above 0 switches the label to AlternateMonthNames, using the
                    // same month index.
                    if (mahType > 0) 
                    { monthName = AlternateMonthNames[tithiDate.Month - 1];
                        Viewbox px = new Viewbox(); px.Stretch = Stretch.Fill; 
                        // A mahType 1 entry claims the next column and starts inner with its day
                        // and month, but nothing is added to the grid yet.
                        if (mahType == 1)
                        {
                            q += 1;
                            inner = new TextBlock(); inner.HorizontalAlignment = HorizontalAlignment.Center; inner.VerticalAlignment = VerticalAlignment.Center;
                            r = new Run(); r.FontFamily = Fonts.TextFamily25; r.Text = tithiDate.Day.ToString(); r.FontSize = CellFontSize; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            inner.Inlines.Add(r);
                            r = new Run(); r.FontFamily = Fonts.TextFamily11; r.Text = monthName; r.FontSize = SmallFontSize2; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            inner.Inlines.Add(r);
                        }
                        else if (mahType == 2)
                        {
                            // A mahType 2 entry appends "/day" and its month to inner, wraps inner
                            // in t and places it inside a Fill-stretched Viewbox at column q. The
                            // cell then reads day, month, slash, day, month and shrinks to fit the
                            // column.
                            t = new TextBlock(); t.HorizontalAlignment = HorizontalAlignment.Right; t.VerticalAlignment = VerticalAlignment.Center; t.Margin = new Thickness(1, 0, 1, 0);
                            t.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            r = new Run(); r.FontFamily = Fonts.TextFamily25; r.Text = "/" + tithiDate.Day.ToString(); r.FontSize = CellFontSize; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            inner.Inlines.Add(r);
                            r = new Run(); r.FontFamily = Fonts.TextFamily11; r.Text = monthName; r.FontSize = SmallFontSize2; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            inner.Inlines.Add(r);
                            // Adding a UIElement to Inlines wraps it in an InlineUIContainer,
                            // which is how one TextBlock is nested inside another here.
                            t.Inlines.Add(inner);
                            px.Child = t;
                            Grid.SetColumn(px, q); Grid.SetRow(px, w); img.Children.Add(px);
                        }
                    }
                    else
                    { q += 1;
                        // A plain entry is right-aligned, and a space separates the day from the
                        // month name.
                        t = new TextBlock(); t.HorizontalAlignment = HorizontalAlignment.Right; t.VerticalAlignment = VerticalAlignment.Center; t.Margin = new Thickness(0, 0, 1, 0);
                        r = new Run(); r.FontFamily = Fonts.TextFamily25; r.Text = tithiDate.Day.ToString() + " "; r.FontSize = CellFontSize; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        t.Inlines.Add(r);
                        r = new Run(); r.FontFamily = Fonts.TextFamily11; r.Text = monthName; r.FontSize = SmallFontSize2; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        t.Inlines.Add(r);
                        Grid.SetColumn(t, q); Grid.SetRow(t, w); img.Children.Add(t);
                    }
                }
                // The remaining columns q+1 to 13 are padded with "----". For example, q = 12 pads
                // only column 13, q = 13 pads nothing, and a year with count 0 pads columns 1 to
                // 13.
                for (k = q + 1; k < 14; k++)
                {
                    t = new TextBlock(); t.HorizontalAlignment = HorizontalAlignment.Center; t.VerticalAlignment = VerticalAlignment.Center;
                    r = new Run(); r.FontFamily = Fonts.TextFamily25; r.Text = "----"; r.FontSize = CellFontSize; r.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    t.Inlines.Add(r);
                    Grid.SetColumn(t, k); Grid.SetRow(t, w); img.Children.Add(t);
                }

            }
            // The rules are added after the cell content, so they are drawn on top of it. This
            // first one is a line along the top of row 0 across all fourteen columns.
            Border uie = new Border(); uie.BorderThickness = new Thickness(0, 1, 0, 0); uie.CornerRadius = new CornerRadius(BorderRadius);
            uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Stretch; uie.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(uie, 0); Grid.SetColumn(uie, 0); Grid.SetColumnSpan(uie, 14); img.Children.Add(uie);
            uie = new Border(); uie.BorderThickness = new Thickness(0, 0, 0, 1); uie.CornerRadius = new CornerRadius(BorderRadius);
            uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Stretch; uie.VerticalAlignment = VerticalAlignment.Bottom;
            // The line under row 1 starts at column 1, leaving column 0 to the corner label that
            // spans rows 0 to 2.
            Grid.SetRow(uie, 1); Grid.SetColumn(uie, 1); Grid.SetColumnSpan(uie, 14); img.Children.Add(uie);
            uie = new Border(); uie.BorderThickness = new Thickness(0, 0, 0, 1); uie.CornerRadius = new CornerRadius(BorderRadius);
            uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Stretch; uie.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(uie, 2); Grid.SetColumn(uie, 0); Grid.SetColumnSpan(uie, 14); img.Children.Add(uie);
            // w is 52 here, so 52/5 = 10 and k runs from 1 to 9, putting thin rules at the top of
            // rows 8, 13 and so on up to 48. Year rows 3 to 7 hold the first five years, so a rule
            // follows every fifth year.
            for (k = 1; k < (w) / 5; k++)
            {
                uie = new Border(); uie.BorderThickness = new Thickness(0, 0, 0, 0.5); uie.CornerRadius = new CornerRadius(BorderRadius);
                uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34); uie.HorizontalAlignment = HorizontalAlignment.Stretch; uie.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(uie, (k * 5) + 3); Grid.SetColumn(uie, 0); Grid.SetColumnSpan(uie, 14); img.Children.Add(uie);
            }
            // The single-element array draws one full-height line on the right edge of column 0,
            // from row 0 across w + 1 rows.
            foreach (int tgt in new int[] { 0 })
            {
                uie = new Border(); uie.BorderThickness = new Thickness(1, 0, 0, 0);
                uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Right; uie.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(uie, 0); Grid.SetColumn(uie, tgt); Grid.SetRowSpan(uie, w + 1); img.Children.Add(uie);
            }
            // Columns 1 to 12 get half-thickness separators starting at row 2. The right edge of
            // column 13 is left to the outer border or to the branch below.
            foreach (int tgt in new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 })
            {
                uie = new Border(); uie.BorderThickness = new Thickness(0.5, 0, 0, 0);
                uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Right; uie.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(uie, 2); Grid.SetColumn(uie, tgt); Grid.SetRowSpan(uie, w );
                img.Children.Add(uie);
            }
            // With no outer border, the right, left and bottom edges are drawn explicitly. The top
            // edge is already covered by the row 0 rule.
            if (!UseOuterBorder)
            {
                uie = new Border(); uie.BorderThickness = new Thickness(1, 0, 0, 0);
                uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Right; uie.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(uie, 0); Grid.SetColumn(uie, 13); Grid.SetRowSpan(uie, w + 1);
                img.Children.Add(uie);
                uie = new Border(); uie.BorderThickness = new Thickness(1, 0, 0, 0);
                uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Left; uie.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(uie, 0); Grid.SetColumn(uie, 0); Grid.SetRowSpan(uie, w + 1);
                img.Children.Add(uie);
                uie = new Border(); uie.BorderThickness = new Thickness(0, 0, 0, 1); uie.CornerRadius = new CornerRadius(BorderRadius);
                uie.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); uie.HorizontalAlignment = HorizontalAlignment.Stretch; uie.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(uie, w ); Grid.SetColumn(uie, 0); Grid.SetColumnSpan(uie, 14); img.Children.Add(uie);
            }
            Border gt = new Border();
            // With UseOuterBorder, gt draws all four edges with rounded corners. Otherwise gt only
            // wraps img and has no thickness.
            if (UseOuterBorder)
            {
                gt.BorderThickness = new Thickness(1, 1, 1, 1); gt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); gt.CornerRadius = new CornerRadius(BorderRadius);
            }
            int columnCount = 14;
            // columnCount + 1 = 15 and the final row cursor w are passed to the helper, which
            // receives img by reference.
            AddRangeRowRules(ref img, 2, columnCount + 1, w);
            AddVerticalRulesAt(ref img, 1, new int[] { 0, 2, 4 }, w);
            // The nesting order is grid, then border, then Viewbox, then page container. The
            // container is added to Page last, after all content and rules exist.
            gt.Child = img; box.Child = gt; pageGrid.Children.Add(box); Page.Children.Add(pageGrid);
        }
    }
}

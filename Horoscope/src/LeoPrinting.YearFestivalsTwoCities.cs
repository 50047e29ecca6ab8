/*
 * Builds one printed page that lists a year's festivals in a six-column table, showing each
 * festival's date for the selected city (Ujjain or Delhi, chosen by MaleSet.City). Where the other
 * city's date differs, the date is marked with a symbol. Festival keys and display labels come
 * from two Panchang calls, and each festival's dates come from the first row of two per-city year
 * tables. A title row, a header row and up to fifteen entries per column pair are placed into a
 * Grid. The Grid is wrapped in a Border and a stretching Viewbox, then added to Page.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using System.Data;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        private void RenderFestivalReport(double height1, double height2, double height3, double height4, double page_W, double page_H)
        {
            // DelhiChk both swaps the comparison symbols and, further down, swaps which table
            // feeds the dates shown. Taken together, "*" always marks a festival whose Delhi date
            // is earlier than its Ujjain date, and "+" marks the reverse.
            bool DelhiChk = false;
            if ((DallaRa.GlobalFunction.MaleSet.City) == "Delhi") { DelhiChk = true; ComparisonSymbols = new string[] { "*", "+" }; }
            else ComparisonSymbols = new string[] { "+", "*" };

            // Only where each parameter ends up is fixed here. height1 becomes the scaled left
            // margin, height3 the scaled top margin, and height2 and height4 are used unscaled as
            // the right and bottom margins of mgr.
            double printedPageHeight = height1;
            double printedPageBottom = height2;
            double printedHeadBodyDiff = height3;
            double printedBottomMargin = height4;
            BaseOffset = 0;
            // ComputeScale is called with the page size before any use of ScaleX, ScaleHorizontal
            // or ScaleVertical below.
            ComputeScale(page_W, page_H);
            double leftMargin = ScaleHorizontal(printedPageHeight);
            double topMargin = ScaleVertical(printedHeadBodyDiff);
            double scalest = Math.Min(ScaleX, ScaleX);
            // Each font size is (base + Padding) times the scale, cut to an int. For example, a
            // base of 10, a Padding of 2 and a scale of 1.5 give 18.
            SmallFontSize2 = (int)((BaseSize + Padding) * scalest);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scalest);
            LabelFontSize = (int)((LabelFontBase + Padding) * scalest);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scalest);
            CellFontSize = (int)((ValueBaseSize + Padding) * scalest);

            DallaRa.Panchang PC = new DallaRa.Panchang();
            // Only the year of StartYear is used later, in the table queries. Day and month are
            // always 1, and the DateTime constructor throws if StartYear is outside 1 to 9999.
            DallaRa.DtType dt = default(DallaRa.DtType);
            dt.Day = new DateTime(StartYear, 1, 1).Day;
            dt.Month = new DateTime(StartYear, 1, 1).Month;
            dt.Year = new DateTime(StartYear, 1, 1).Year;
            string lstr = "EphemeriesFestivalReport";
            Hashtable TheIndex, pan1;
            Hashtable pan2, pan3, pan4, theFinalVal;
            // The first call, with chart type 0, is kept only for pan3, whose entries become the
            // column names of the year tables. The second call, with ChartType, supplies
            // theFinalVal (the text printed for each entry) and tot (the entry count). pan1, pan2,
            // pan4 and TheIndex are overwritten by the second call.
            PC.PanchangYearlyFestivalReport(dt, lstr, (byte)2, out pan3, out pan1, out pan2, out pan4, out TheIndex, (byte)0);
            int tot = PC.PanchangYearlyFestivalReport(dt, lstr, (byte)2, out theFinalVal, out pan1, out pan2, out pan4, out TheIndex, ChartType);
            Grid gr = new Grid();
            gr.Width = page_W * WidthScale;
            gr.Height = page_H * HeightScale;
            // Three column pairs follow: a wide text column (163, 163 and 164 units) and a 50-unit
            // date column, all times ScaleX. Text columns are 0, 2 and 4, and date columns are 1,
            // 3 and 5.
            ColumnDefinition cl_def = new ColumnDefinition(); cl_def.Width = new GridLength(163 * ScaleX); gr.ColumnDefinitions.Add(cl_def);
            cl_def = new ColumnDefinition(); cl_def.Width = new GridLength(50 * ScaleX); gr.ColumnDefinitions.Add(cl_def);
            cl_def = new ColumnDefinition(); cl_def.Width = new GridLength(163 * ScaleX); gr.ColumnDefinitions.Add(cl_def);
            cl_def = new ColumnDefinition(); cl_def.Width = new GridLength(50 * ScaleX); gr.ColumnDefinitions.Add(cl_def);
            cl_def = new ColumnDefinition(); cl_def.Width = new GridLength(164 * ScaleX); gr.ColumnDefinitions.Add(cl_def);
            cl_def = new ColumnDefinition(); cl_def.Width = new GridLength(50 * ScaleX); gr.ColumnDefinitions.Add(cl_def);
            TextBlock tb;
           
            int rwNo = -1;
            // Seventeen rows in all: row 0 for the title, row 1 for headers, and rows 2 to 16 for
            // wkDay (15) entries per column pair.
            gr.RowDefinitions.Add(new RowDefinition());
            gr.RowDefinitions.Add(new RowDefinition());
            int wkDay = 15;
          
            for (int i = 0; i < wkDay; i++)
            {
                gr.RowDefinitions.Add(new RowDefinition());
            }
            
            // mgr carries the page margins. The Viewbox with Stretch.Fill scales the finished
            // table, possibly unevenly, to fill mgr's area.
            Grid mgr = new Grid();
            mgr.RowDefinitions.Add(new RowDefinition());
            mgr.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vbx = new Viewbox();
            mgr.Margin = new Thickness(leftMargin, topMargin, printedPageBottom, printedBottomMargin);
            mgr.Width = page_W * WidthScale;
            mgr.Height = page_H * HeightScale;
            mgr.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbx, 0);
            Grid.SetColumn(vbx, 0);
            vbx.HorizontalAlignment = HorizontalAlignment.Left;
            vbx.Stretch = Stretch.Fill;
            // stat holds the month number, as text, of the last entry drawn. It starts empty, so
            // the first entry always gets a month name.
            string stat = string.Empty;
            string ttCity = "";
            rwNo = 0;
            Run rn;
            string cityOne = "";
            string cityTwo = "";
            string cityDiff = "";
            // Sets the selected city's title word, its two fixed number strings and the footnote
            // text. When ChartType is neither 0 nor 11, the title word is replaced by an alternate
            // string.
            if(!DelhiChk)
            { 
                ttCity = "Ujjain";
                if (ChartType != 0 && ChartType != 11) { ttCity = "mTtSu"; }
                cityOne = " : 23:11 ";
                cityTwo = " : 82:30 ";
                cityDiff = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else
            {
                ttCity = "Delhi"; 
                if (ChartType != 0 && ChartType != 11) { ttCity = "fnYyh"; }
                cityOne = " : 28:39 ";
                cityTwo = " : 77:13 ";
                cityDiff = "mTtSu esa ioZ ,d fnu ckn";
            }
            // The title row spans columns 0 to 2. Resource text pieces alternate with the two
            // number strings, which use TextFamily25, the same font as the day numbers below.
            tb = new TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(4, 0, 0, 0);
            Grid.SetRow(tb, rwNo);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 3);
            rn = new Run();
            rn.FontSize = SmallFontSize2;
            rn.FontWeight = FontWeights.Bold;
            rn.FontFamily = Fonts.TextFamily08;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // ExpandTemplateSegments returns segments of a resource string, and each index picks
            // one piece.
            rn.Text = ttCity + separatorText + " " + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7]);
            tb.Inlines.Add(rn);
            rn = new Run();
            rn.FontSize = CellFontSize;
            rn.FontWeight = FontWeights.Bold;
            rn.FontFamily = Fonts.TextFamily25;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            rn.Text = cityOne;
            tb.Inlines.Add(rn);
            rn = new Run();
            rn.FontSize = SmallFontSize2;
            rn.FontWeight = FontWeights.Bold;
            rn.FontFamily = Fonts.TextFamily08;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            rn.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources))[0] + " " + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources))[8];
            tb.Inlines.Add(rn);
            rn = new Run();
            rn.FontSize = CellFontSize;
            rn.FontWeight = FontWeights.Bold;
            rn.FontFamily = Fonts.TextFamily25;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            rn.Text = cityTwo;
            tb.Inlines.Add(rn);
            rn = new Run();
            rn.FontSize = SmallFontSize2;
            rn.FontWeight = FontWeights.Bold;
            rn.FontFamily = Fonts.TextFamily08;
            rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            rn.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources))[2];
            tb.Inlines.Add(rn);
            gr.Children.Add(tb);
            rwNo = 1;
            
            // The same two header texts are repeated over each of the three column pairs:
            // left-aligned in the text column and right-aligned in the date column.
            for (int k = 0; k < 3; k++)
            {
                tb = new TextBlock();
                tb.FontSize = HeaderFontSize;
                tb.FontFamily = Fonts.TextFamily08;
                tb.FontWeight = FontWeights.Bold;
                tb.HorizontalAlignment = HorizontalAlignment.Left;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, rwNo); Grid.SetColumn(tb, (k * 2));
                tb.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesRemark"), ref LanguageResources))[1];
                tb.Margin = new Thickness(3, 0, 0, 0);
                gr.Children.Add(tb);
                tb = new TextBlock();
                tb.FontSize = HeaderFontSize;
                tb.FontFamily = Fonts.TextFamily08;
                tb.FontWeight = FontWeights.Bold;
                tb.HorizontalAlignment = HorizontalAlignment.Right;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, rwNo); Grid.SetColumn(tb, (k * 2) + 1);
                tb.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources))[0];
                tb.Margin = new Thickness(0, 0, 3, 0);
                gr.Children.Add(tb);
            }

            DataTable dt2013DelhiFestival, dt2013UjjainFestival;
            string[] ujjFestRecord;
            string[] delFestRecord;
            string lnStr = "";
            int CntWeek = 0;
            DateTime ujjDate = new DateTime();
            DateTime delhiDate = new DateTime();
            // The first variable always gets the selected city's table: Ujjain's when DelhiChk is
            // false and Delhi's when it is true. The second always gets the other city's table. So
            // ujjFestRecord and ujjDate below always hold the selected city's date.
            if (!DelhiChk)
            {
                dt2013DelhiFestival = DallaRa.DBModule.GetDataTable("Select * from Festival_Eph_Ujjain where year=" + dt.Year, "LeoMaster", true);
                dt2013UjjainFestival = DallaRa.DBModule.GetDataTable("Select * from Festival_Eph_Delhi where year=" + dt.Year, "LeoMaster", true);
            }
            else
            {
                dt2013UjjainFestival = DallaRa.DBModule.GetDataTable("Select * from Festival_Eph_Ujjain where year=" + dt.Year, "LeoMaster", true);
                dt2013DelhiFestival = DallaRa.DBModule.GetDataTable("Select * from Festival_Eph_Delhi where year=" + dt.Year, "LeoMaster", true);
            }
            bool DateDiff = false;
            // The loop runs for tot entries from the Panchang call, but only if both tables have
            // at least one row.
            int yearRows = Math.Min(dt2013DelhiFestival.Rows.Count, dt2013UjjainFestival.Rows.Count);
            for (int i = 0; yearRows > 0 && i < tot; i++)
            {
                // Entries wrap to the next column pair every 15. At i = 15 and i = 30, rwNo goes
                // back to 1 and CntWeek steps up, so i = 15 lands in row 2 of columns 2 and 3. The
                // i > 2 test keeps i = 0 from counting as a wrap.
                if (i % wkDay == 0 && i > 2) { rwNo = 1; CntWeek = CntWeek + 1; }
                // rwNo is raised before use, so the first entry of each column pair lands in row
                // 2.
                rwNo = rwNo + 1;
                // Each table is read from its first row only, with one column per festival named
                // after it with spaces turned into underscores. A year that either table lacks
                // lists nothing; an unknown column throws.
                ujjFestRecord = dt2013DelhiFestival.Rows[0][pan3[i].ToString().Replace(' ', '_')].ToString().Split(' ');
                delFestRecord = dt2013UjjainFestival.Rows[0][pan3[i].ToString().Replace(' ', '_')].ToString().Split(' ');
                // Each stored value is split on spaces into day, month text and year. IndexOfMonth
                // must return 0 to 11 for the month text, because the +1 makes the DateTime month,
                // and any other result or a non-numeric day or year throws.
                ujjDate = new DateTime(Convert.ToInt32(ujjFestRecord[2]), (IndexOfMonth(ujjFestRecord[1]) + 1), Convert.ToInt32(ujjFestRecord[0]));
                delhiDate = new DateTime(Convert.ToInt32(delFestRecord[2]), (IndexOfMonth(delFestRecord[1]) + 1), Convert.ToInt32(delFestRecord[0]));
                lnStr = "";
                // Equal dates leave lnStr empty, so no symbol is shown. Any difference at all sets
                // DateDiff, which later adds the footnote.
                if (ujjDate.CompareTo(delhiDate) < 0) { lnStr = ComparisonSymbols[0]; DateDiff = true; }
                else if (ujjDate.CompareTo(delhiDate) > 0) { lnStr = ComparisonSymbols[1]; DateDiff = true; }
                
                // Within a run of the same month, only the day number is printed. When the month
                // changes, the MonthNames entry comes before the day. For dates in one month on
                // days 14 and 26, then the 3rd of the next month, the cells read: month name 14,
                // then 26, then the next month's name 3. stat is not reset when entries wrap to a
                // new column pair.
                if (stat == ujjDate.Month.ToString())
                {
                    ttCity = ujjDate.Day + "";
                    tb = new TextBlock();
                    tb.FontSize = SmallFontSize2;
                    tb.FontFamily = Fonts.TextFamily05;
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(tb, rwNo);
                    Grid.SetColumn(tb, (CntWeek * 2));
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(3, 0, 0, 0);
                    // The festival text comes from theFinalVal, which shares index i with pan3, so
                    // both Panchang calls must list entries in the same order.
                    tb.Text = theFinalVal[i].ToString();
                    gr.Children.Add(tb);
                    stat = ujjDate.Month.ToString();
                    tb = new TextBlock();
                    tb.FontSize = CellFontSize;
                    tb.FontFamily = Fonts.TextFamily25;
               
                    Grid.SetRow(tb, rwNo);
                    Grid.SetColumn(tb, (CntWeek * 2) + 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Right;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(0, 0, 3, 0);

                    Run run12 = new Run();
                    run12.FontFamily = Fonts.TextFamily20;
                    run12.Text = lnStr;
                    // The comparison symbol is drawn three points smaller than SmallFontSize2, in
                    // its own font, ahead of the date.
                    run12.FontSize = SmallFontSize2 - 3;
                    run12.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.Inlines.Add(run12);

                    run12 = new Run();
                    run12.FontFamily = Fonts.TextFamily25;
                    run12.Text = ttCity + "";
                    run12.FontSize = CellFontSize;
                    run12.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.Inlines.Add(run12);
                    gr.Children.Add(tb);
                }
                else
                {
                    // ttCity is reused here as scratch text for the month name, and as the day
                    // text in the branch above. It is cleared at the end of each pass.
                    ttCity = MonthNames[ujjDate.Month - 1];
                    stat = ujjDate.Month.ToString();
                    tb = new TextBlock();
                    tb.FontSize = SmallFontSize2;
                    tb.FontFamily = Fonts.TextFamily05;
                 
                    tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(tb, rwNo);
                    Grid.SetColumn(tb, (CntWeek * 2));
                    tb.HorizontalAlignment = HorizontalAlignment.Left;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(3, 0, 0, 0);
                    tb.Text = theFinalVal[i].ToString();
                    gr.Children.Add(tb);
                    tb = new TextBlock();
                
                    Grid.SetRow(tb, rwNo);
                    Grid.SetColumn(tb, (CntWeek * 2) + 1);
                    tb.HorizontalAlignment = HorizontalAlignment.Right;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    tb.Margin = new Thickness(0, 0, 3, 0);


                    Run run12 = new Run();
                    run12.FontFamily = Fonts.TextFamily20;
                    run12.Text = lnStr;
                    run12.FontSize = SmallFontSize2 - 3;
                    run12.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.Inlines.Add(run12);

                    run12 = new Run();
                    run12.FontFamily = Fonts.TextFamily11;
                    run12.Text = ttCity;
                    run12.FontSize = SmallFontSize2;
                    run12.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.Inlines.Add(run12);

                    run12 = new Run();
                    run12.FontFamily = Fonts.TextFamily25;
                    run12.Text = " " + ujjDate.Day;
                    run12.FontSize = CellFontSize;
                    run12.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.Inlines.Add(run12);
                    gr.Children.Add(tb);

                }
                ttCity = "";
            }
            // After a wrap, the rule rows and row spans below reach the last data row, 16.
            // Otherwise rwNo stays at the last row filled. For example, 10 entries leave it at 11,
            // and no entries leave it at 1.
            if (CntWeek > 0) rwNo = wkDay + 1;
            // The footnote sits in row 0 from column 4, opposite the title. It always shows "* "
            // with cityDiff, matching the meaning of "*" set at the top.
            if (DateDiff)
            {
                tb = new TextBlock();
                tb.HorizontalAlignment = HorizontalAlignment.Right;
                tb.VerticalAlignment = VerticalAlignment.Top;
                tb.Margin = new Thickness(0, 0, 4, 0);
                Grid.SetRow(tb, 0);
                Grid.SetColumn(tb, 4);
                Grid.SetColumnSpan(tb, 3);
                rn = new Run();
                rn.FontSize = SmallFontSize2 - 3;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily20;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = "* ";
                tb.Inlines.Add(rn);
                rn = new Run();
                rn.FontSize = SmallFontSize2;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily08;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = cityDiff;
                tb.Inlines.Add(rn);
                gr.Children.Add(tb);
            }
            // A thin rule at the bottom of row 0 and another at the bottom of row 1, each across
            // all six columns, separate the title and header rows from the body.
            Border border22 = new Border();
            border22.BorderThickness = new Thickness(0, 0.5, 0, 0.5); 
            border22.CornerRadius = new CornerRadius(BorderCornerRadius);
            border22.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border22.HorizontalAlignment = HorizontalAlignment.Stretch;
            border22.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border22, 0);
            Grid.SetColumn(border22, 0); Grid.SetColumnSpan(border22, 6);
            gr.Children.Add(border22);
            border22 = new Border();
            border22.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            border22.CornerRadius = new CornerRadius(BorderCornerRadius);
            border22.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border22.HorizontalAlignment = HorizontalAlignment.Stretch;
            border22.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border22, 1);
            Grid.SetColumn(border22, 0); Grid.SetColumnSpan(border22, 6);
            gr.Children.Add(border22);
            // Vertical rules on the right edges of date columns 1 and 3 divide the three column
            // pairs. They run from row 1 through rwNo.
            int[] colno = { 1, 3 };
            for (int k = 0; k < colno.Length; k++)
            {
                border22 = new Border();
                border22.BorderThickness = new Thickness(1, 0, 0, 0);
                border22.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border22.HorizontalAlignment = HorizontalAlignment.Right;
                border22.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border22, 1);
                Grid.SetColumn(border22, colno[k]); 
                Grid.SetRowSpan(border22, rwNo);
                gr.Children.Add(border22);
            }
            // Without the outer frame, the table's edges are drawn by hand instead: right of
            // column 5, left of column 0, and a bottom rule under row rwNo.
            if (!BordersEnabled)
            {
              border22 = new Border();
              border22.BorderThickness = new Thickness(1, 0, 0, 0);
                border22.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border22.HorizontalAlignment = HorizontalAlignment.Right;
                border22.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border22, 1);
                Grid.SetColumn(border22, 5); 
                Grid.SetRowSpan(border22, rwNo);
                gr.Children.Add(border22);
                border22 = new Border();
                border22.BorderThickness = new Thickness(1, 0, 0, 0);
                border22.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border22.HorizontalAlignment = HorizontalAlignment.Left;
                border22.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border22, 1);
                Grid.SetColumn(border22, 0);
                Grid.SetRowSpan(border22, rwNo);
                gr.Children.Add(border22);
                border22 = new Border();
                border22.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                border22.CornerRadius = new CornerRadius(BorderCornerRadius);
                border22.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border22.HorizontalAlignment = HorizontalAlignment.Stretch;
                border22.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border22, rwNo);
                Grid.SetColumn(border22, 0); Grid.SetColumnSpan(border22, 6);
                gr.Children.Add(border22);
            }
            Border border = new Border();
            // The border only gets a visible frame when BordersEnabled is set. In every case it still
            // wraps the grid.
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
            }
            int lastCol = (5);
            // The helpers are given grid rows from 2, six columns (lastCol + 1), and the text
            // columns 0, 2 and 4 of each pair, with rwNo as the last row.
            AddRangeRowRules(ref gr, 2, lastCol + 1, rwNo);
            int[] celno1 = { 0, 2, 4 };
            AddVerticalRulesAt(ref gr, 1, celno1, rwNo);
            // Nesting order is grid inside border inside Viewbox inside mgr. Only mgr is added to
            // Page.
            border.Child = gr;
            vbx.Child = border;
            mgr.Children.Add(vbx);
            Page.Children.Add(mgr);
        }
    }
}

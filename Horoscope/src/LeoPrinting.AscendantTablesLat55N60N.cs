/*
 * Builds a printable page of ascendant tables for two latitudes, 55:00N and 60:00N, inside one
 * seven-column WPF Grid. BuildChartGrid2 starts a page and derives font sizes and column widths
 * from the scale factors. For each latitude it makes a fixed record with that latitude the global
 * active set, then gets two arrays from Panchang.CallAscTableReportForPrint. Each table is a
 * heading, a column header row and 24 blocks, each block being a time row over six value rows. The
 * global ayanamsa option is switched to 7 for the whole run and restored at the end, and the grid
 * is wrapped in a border and a stretching Viewbox added to Page.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Horoscope
{
    ///<summary>
    ///Interaction logic for LeoPrinting.xaml
    ///</summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// b and p pass through ItemLeft and ItemTop to become the left and top margins of the host
        /// grid, while e and s are used unchanged as its right and bottom margins. wid and hgt give
        /// the size after WidthScale and HeightScale. StartPage and ComputeScale are called before
        /// anything reads ScaleX or ScaleY or adds to Page.
        /// </summary>
        private void BuildChartGrid2(double b, double e, double p, double s, double wid, double hgt)
        {
            StartPage();
            BaseOffset = 0;
            ComputeScale(wid, hgt);
            double l = ItemLeft(b);
            double t = ItemTop(p);
            // ftsz is the smaller of ScaleX and ScaleY, so with ScaleX 1.2 and ScaleY 1.0 the
            // fonts scale by 1.0 while the columns below become 48 and 120 units wide.
            double ftsz = ScaleX;
            // The cap applies only to the font sizes below. Column widths still scale by the
            // uncapped ScaleX.
            if(ftsz > ScaleY)
                ftsz = ScaleY;

            // Every chart type other than 0 and 11 takes the alternate title bases and a small
            // font one point larger before scaling, and CellFontSize uses the same formula in both
            // branches. The int cast truncates, so a sum of 12 at ftsz 0.95 gives 11 rather than
            // 11.4.
            if(ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * ftsz);
                TitleFontSize = (int)((AltTitleBaseSize + Padding) * ftsz);
                TitleFontSize2 = (int)((AltSubTitleBaseSize - 2 + Padding) * ftsz);
                CellFontSize = (int)((ValueBaseSize + Padding) * ftsz);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * ftsz);
                TitleFontSize = (int)((HeaderFontBase + Padding) * ftsz);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * ftsz);
                CellFontSize = (int)((ValueBaseSize + Padding) * ftsz);
            }

            CalculationHelpers calc = new CalculationHelpers();
            // g holds both tables. It is later wrapped in b2 and the Viewbox, so its rows are the
            // only layout the tables have.
            Grid g = new Grid();

            g.Width = wid * WidthScale;
            g.Height = hgt * HeightScale;

            // Seven columns: a narrow label column of 40 units, then six value columns of 100
            // units, all scaled by ScaleX. The spans of 7 below depend on this count.
            ColumnDefinition cold1 = new ColumnDefinition();
            cold1.Width = new GridLength(40d * ScaleX);
            g.ColumnDefinitions.Add(cold1);
            cold1 = new ColumnDefinition();
            cold1.Width = new GridLength(100d * ScaleX);
            g.ColumnDefinitions.Add(cold1);
            cold1 = new ColumnDefinition();
            cold1.Width = new GridLength(100d * ScaleX);
            g.ColumnDefinitions.Add(cold1);
            cold1 = new ColumnDefinition();
            cold1.Width = new GridLength(100d * ScaleX);
            g.ColumnDefinitions.Add(cold1);
            cold1 = new ColumnDefinition();
            cold1.Width = new GridLength(100d * ScaleX);
            g.ColumnDefinitions.Add(cold1);
            cold1 = new ColumnDefinition();
            cold1.Width = new GridLength(100d * ScaleX);
            g.ColumnDefinitions.Add(cold1);
            cold1 = new ColumnDefinition();
            cold1.Width = new GridLength(100d * ScaleX);
            g.ColumnDefinitions.Add(cold1);

            TextBlock tb;
            Border b1;
            int i, j;

            // gd is a one-cell host that carries the page margins and size, and the Viewbox sits
            // in its only cell.
            Grid gd = new Grid();
            gd.RowDefinitions.Add(new RowDefinition());
            gd.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox dvb = new Viewbox();

            gd.Margin = new Thickness(l, t, e, s);
            gd.Width = wid * WidthScale;
            gd.Height = hgt * HeightScale;
            gd.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(dvb, 0);
            Grid.SetColumn(dvb, 0);
            dvb.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the bordered table on each axis independently to fill the host,
            // so its proportions can change.
            dvb.Stretch = Stretch.Fill;

            // rowPt1 holds the index of the last row used. Starting at -1, the two Add calls below
            // bring it to 1, so the title spans rows 0 and 1.
            int rowPt1 = -1;
            int colPt2;

            // Ascendant Degree Table
            ////////////////////////////////////////////////////////////

            Latitudes = new string[] { "55:00N", "60:00N" };
            // Latitudes is a field that gets parsed into latitude values, while sto holds only the
            // text printed in each heading. Index i reads both, so they must keep the same order
            // and length.
            string[] sto = { "55:00", "60:00" };
            string ascloc;
            int rc;

            // Chart type 0 gets the first literal as the page title and every other type gets the
            // second, both in TitleFontSize with TextFamily08.
            if(ChartType == 0) ascloc = "Ascendent Table- Based on Sidereal Time";
            else ascloc = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";

            g.RowDefinitions.Add(new RowDefinition());
            rowPt1++;
            g.RowDefinitions.Add(new RowDefinition());
            rowPt1++;

            tb = new TextBlock();
            tb.FontSize = TitleFontSize;
            tb.FontFamily = Fonts.TextFamily08;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tb, rowPt1 - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 7);
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Text = ascloc;
            g.Children.Add(tb);

            DallaRa.Panchang tpobj = new DallaRa.Panchang();
            DallaRa.DtType dtypobj = new DallaRa.DtType();
            DallaRa.SetClass st = new DallaRa.SetClass();
            // Astronomy is created only when the member is still null and is reused on later
            // calls, while the other DallaRa objects are new for each call.
            if(Astronomy == null) Astronomy = new DallaRa.Astronomy();
            DallaRa.TmType tt = new DallaRa.TmType();
            double[] acdgtmh = null;
            double[] dsy_arr = null;
            // The current ayanamsa option is saved and the global value forced to 7 while both
            // tables are computed. The saved value is written back as the last statement of the
            // method, after the grid is on the page.
            var oldAyIndx = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // Each pass builds one latitude's table: two heading rows, one column header row and
            // 28 data rows. Pass 0 fills rows 2 to 32 and pass 1 fills rows 33 to 63.
            for(i = 0; i < 2; i++)
            {
                // rowPt1 is reset from the row count rather than carried over. After pass 0 it
                // stands at 33, one past the last row, while the count is also 33. The reset
                // brings it back to 32, so the new heading lands in rows 33 and 34 with no gap.
                rowPt1 = g.RowDefinitions.Count - 1;
                g.RowDefinitions.Add(new RowDefinition());
                rowPt1++;
                g.RowDefinitions.Add(new RowDefinition());
                rowPt1++;

                tb = new TextBlock();
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, rowPt1 - 1);
                Grid.SetRowSpan(tb, 2);
                Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, 7);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;

                Run run1 = new Run();
                // The heading is three runs: segment 7 of the expanded lBirthDetails resource, the
                // latitude digits from sto four points smaller, and a direction label.
                run1.Text = GlobalState.ExpandTemplateSegments(LangResources.GetString("lBirthDetails"), ref LangResources)[7];
                run1.FontFamily = Fonts.TextFamily11;
                run1.FontSize = TitleFontSize2;
                run1.FontWeight = FontWeights.Bold;
                tb.Inlines.Add(run1);

                run1 = new Run();
                run1.Text = " " + sto[i] + " ";
                run1.FontFamily = Fonts.TextFamily25;
                run1.FontSize = TitleFontSize2 - 4;
                run1.FontWeight = FontWeights.Bold;
                tb.Inlines.Add(run1);

                run1 = new Run();
                // This reads the direction from the latitude this table is computed for.
                st.Latitude.StrToLatLongType(Latitudes[i]);
                // DirectionLbl turns the parsed direction into an index into the expanded
                // DirectionLabelsFullNm segments, so that resource needs a segment at every index
                // it returns.
                run1.Text = GlobalState.ExpandTemplateSegments(LangResources.GetString("DirectionLabelsFullNm"), ref LangResources)[(int)DallaRa.GlobalFunction.DirectionLbl(st.Latitude.Direction)];
                run1.FontFamily = Fonts.TextFamily11;
                run1.FontSize = TitleFontSize2;
                run1.FontWeight = FontWeights.Bold;
                tb.Inlines.Add(run1);

                g.Children.Add(tb);

                // A 0.25 rule along the bottom of the second heading row separates the heading
                // from the column headers.
                b1 = new Border();
                b1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                b1.CornerRadius = new CornerRadius(BorderRadius);
                b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b1.HorizontalAlignment = HorizontalAlignment.Stretch;
                b1.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(b1, rowPt1);
                Grid.SetColumn(b1, 0);
                Grid.SetColumnSpan(b1, 7);
                g.Children.Add(b1);

                // One more row holds the header cells for value columns 1 to 6, and column 0 stays
                // empty in this row.
                g.RowDefinitions.Add(new RowDefinition());
                rowPt1++;

                // lbledshrt holds the three short labels printed, in this order, between colon
                // runs when ChartType is not 0.
                string[] lbledshrt = { "jk", "d", "fo" };
                for(j = 1; j < 7; j++)
                {
                    // For chart type 0 each header cell is the same four bold TextFamily25 runs:
                    // two centred text runs and two half-size superscript marks.
                    if(ChartType == 0)
                    {
                        tb = new TextBlock();
                        tb.FontSize = CellFontSize;
                        tb.FontFamily = Fonts.TextFamily25;
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tb, rowPt1);
                        Grid.SetColumn(tb, j);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;

                        run1 = new Run("s : ");
                        run1.BaselineAlignment = BaselineAlignment.Center;
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run1);
                        run1 = new Run("o");
                        run1.BaselineAlignment = BaselineAlignment.Superscript;
                        run1.FontSize = CellFontSize * 0.5;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run1);
                        run1 = new Run(" : ");
                        run1.BaselineAlignment = BaselineAlignment.Center;
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run1);
                        run1 = new Run("'");
                        run1.BaselineAlignment = BaselineAlignment.Superscript;
                        run1.FontSize = CellFontSize * 0.5;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run1);

                        g.Children.Add(tb);
                    }
                    else
                    {
                        // Other chart types build the cell from the three lbledshrt labels in the
                        // smaller TextFamily06 font, joined by colon runs in CellFontSize.
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tb, rowPt1);
                        Grid.SetColumn(tb, j);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;

                        run1 = new Run();
                        run1.Text = lbledshrt[0];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily06;
                        tb.Inlines.Add(run1);
                        run1 = new Run(" : ");
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run1);
                        run1 = new Run();
                        run1.Text = lbledshrt[1];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily06;
                        tb.Inlines.Add(run1);
                        run1 = new Run(" : ");
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run1);
                        run1 = new Run();
                        run1.Text = lbledshrt[2];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily06;
                        tb.Inlines.Add(run1);

                        g.Children.Add(tb);
                    }
                }

                // All 28 data rows are added up front, four blocks of one time row and six value
                // rows each. Columns are then filled one after another over the same rows, which
                // is why rowPt1 goes back to rc for every column.
                for(j = 0; j < 28; j++)
                {
                    g.RowDefinitions.Add(new RowDefinition());
                }

                // rc marks the first data row, 5 in pass 0 and 36 in pass 1, and the vertical
                // rules below start from it.
                rowPt1++;
                rc = rowPt1;

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.TextFamily06;
                tb.FontWeight = FontWeights.Bold;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, rowPt1);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of the expanded PanchHMS resource labels column 0 in the first time
                // row.
                tb.Text = GlobalState.ExpandTemplateSegments(LangResources.GetString("PanchHMS"), ref LangResources)[1];
                g.Children.Add(tb);

                // A new record is built per latitude with fixed date, time, longitude, zone and
                // place. Only the latitude changes between passes: Latitudes[i] is parsed last,
                // replacing the 00:00N set a few lines above.
                st = new DallaRa.SetClass();
                st.DOB.StrToDtType("01/01/2001");
                st.TOB.StrToTmType("00:00:00");
                st.Latitude.StrToLatLongType("00:00N");
                st.Longitude.StrToLatLongType("82:30E");
                st.Zone.StrToLatLongType("82:30E");
                st.City = "Delhi";
                st.Country = "India";
                st.TCor = 0;
                st.Latitude.StrToLatLongType(Latitudes[i]);

                // st becomes the global active set before SetAstroData and
                // CallAscTableReportForPrint are called, and it remains the active set after this
                // method returns.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = st;

                Astronomy.SetAstroData();
                // dtypobj is filled by passing st.DOB through its string form, and it is the date
                // the table report receives.
                dtypobj.StrToDtType(st.DOB.DateToStr());

                // A single running index k walks both arrays. The time for column j, block blk is
                // acdgtmh[((j - 1) * 4 + blk) * 6], and its six values follow in dsy_arr. For j =
                // 2 and blk = 1 that is acdgtmh[30] with dsy_arr[30] to dsy_arr[35], and the last
                // cell reads dsy_arr[143].
                tpobj.CallAscTableReportForPrint(dtypobj, out acdgtmh, out dsy_arr);
                int k = 0;
                for(j = 1; j < 7; j++)
                {
                    rowPt1 = rc;
                    colPt2 = j;
                    // Each block writes its time row, then six value rows, then steps past them,
                    // so in pass 0 the blocks of every column start at rows 5, 12, 19 and 26.
                    for(int blk = 0; blk < 4; blk++)
                    {
                        tb = new TextBlock();
                        tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tb, rowPt1);
                        Grid.SetColumn(tb, colPt2);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;

                        // The time value is formatted, parsed back into tt, and only its Hour part
                        // is printed, followed by the first TimeUnitLabels entry in the smaller
                        // font.
                        ascloc = calc.FormatMinuteSecondRounded(acdgtmh[k]);
                        tt.StrToTmType(ascloc);

                        run1 = new Run(tt.Hour + " ");
                        run1.FontSize = CellFontSize;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;
                        tb.Inlines.Add(run1);

                        run1 = new Run();
                        run1.Text = TimeUnitLabels[0];
                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily05;
                        tb.Inlines.Add(run1);
                        g.Children.Add(tb);

                        // Two 0.25 rules across all seven columns frame the time row above and
                        // below. Every column sets them on the same row, so each of these rules is
                        // drawn six times.
                        b1 = new Border();
                        b1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        b1.CornerRadius = new CornerRadius(BorderRadius);
                        b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        b1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        b1.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(b1, rowPt1);
                        Grid.SetColumn(b1, 0);
                        Grid.SetColumnSpan(b1, 7);
                        g.Children.Add(b1);

                        b1 = new Border();
                        b1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        b1.CornerRadius = new CornerRadius(BorderRadius);
                        b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        b1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        b1.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(b1, rowPt1);
                        Grid.SetColumn(b1, 0);
                        Grid.SetColumnSpan(b1, 7);
                        g.Children.Add(b1);

                        for(int m = 0; m < 6; m++)
                        {
                            rowPt1++;

                            // Row labels 00, 10, 20, 30, 40 and 50 go into column 0 only while the
                            // first value column is written, so each block gets them once.
                            if(colPt2 == 1)
                            {
                                tb = new TextBlock();
                                tb.FontSize = CellFontSize;
                                tb.FontFamily = Fonts.TextFamily25;
                                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(tb, rowPt1);
                                Grid.SetColumn(tb, 0);
                                tb.HorizontalAlignment = HorizontalAlignment.Center;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Text = String.Format("{0:D2}", m * 10);

                                g.Children.Add(tb);
                            }

                            // Ascendant Degree
                            ascloc = calc.FormatZodiacPosition(dsy_arr[k]);
                            // k advances after every value cell, so it moves 24 places per column
                            // and the next column starts at the next time entry.
                            k++;
                            tb = new TextBlock();
                            tb.FontSize = CellFontSize;
                            tb.FontFamily = Fonts.TextFamily25;
                            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(tb, rowPt1);
                            Grid.SetColumn(tb, colPt2);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.VerticalAlignment = VerticalAlignment.Center;

                            tb.Text = ascloc;
                            g.Children.Add(tb);
                        }

                        // This step moves past the block's sixth value row to the next block's
                        // time row. After the fourth block rowPt1 is rc + 28, one past the last
                        // data row.
                        rowPt1++;
                    }

                    // The first column also gets a rule on the right edge of the label column.
                    // Every column then gets one on its own right edge, spanning the 28 data rows
                    // from rc.
                    if(colPt2 == 1)
                    {
                        b1 = new Border();
                        b1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        b1.HorizontalAlignment = HorizontalAlignment.Right;
                        b1.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(b1, rc);
                        Grid.SetColumn(b1, 0);
                        Grid.SetRowSpan(b1, rowPt1 - rc);
                        g.Children.Add(b1);
                    }

                    b1 = new Border();
                    b1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    b1.HorizontalAlignment = HorizontalAlignment.Right;
                    b1.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(b1, rc);
                    Grid.SetColumn(b1, colPt2);
                    Grid.SetRowSpan(b1, rowPt1 - rc);
                    g.Children.Add(b1);
                }

                // After the first table only, a heavier 0.5 rule is drawn along the top of row 33,
                // the first heading row of the second latitude.
                if(i == 0)
                {
                    b1 = new Border();
                    b1.BorderThickness = new Thickness(0, 0.5, 0, 0);
                    b1.CornerRadius = new CornerRadius(BorderRadius);
                    b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    b1.HorizontalAlignment = HorizontalAlignment.Stretch;
                    b1.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(b1, rowPt1);
                    Grid.SetColumn(b1, 0);
                    Grid.SetColumnSpan(b1, 7);
                    g.Children.Add(b1);
                }
            }

            // After both passes, a 0.5 rule runs along the top of row 2, just under the title, and
            // the next rule is set on the row held in rowPt1 with both its top and bottom edges
            // drawn.
            b1 = new Border();
            b1.BorderThickness = new Thickness(0, 0.5, 0, 0);
            b1.CornerRadius = new CornerRadius(BorderRadius);
            b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            b1.HorizontalAlignment = HorizontalAlignment.Stretch;
            b1.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(b1, 2);
            Grid.SetColumn(b1, 0);
            Grid.SetColumnSpan(b1, 7);
            g.Children.Add(b1);

            b1 = new Border();
            b1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            b1.CornerRadius = new CornerRadius(BorderRadius);
            b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            b1.HorizontalAlignment = HorizontalAlignment.Stretch;
            b1.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(b1, rowPt1);
            Grid.SetColumn(b1, 0);
            Grid.SetColumnSpan(b1, 7);
            g.Children.Add(b1);

            // The side borders are drawn only when there is no outer frame. With BordersEnabled the outer
            // border b2 draws the frame instead.
            if(!BordersEnabled)
            {
                b1 = new Border();
                b1.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b1.HorizontalAlignment = HorizontalAlignment.Left;
                b1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(b1, 2);
                Grid.SetColumn(b1, 0);
                Grid.SetRowSpan(b1, rowPt1 + 1);
                g.Children.Add(b1);

                b1 = new Border();
                b1.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                b1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b1.HorizontalAlignment = HorizontalAlignment.Right;
                b1.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(b1, 2);
                Grid.SetColumn(b1, 14);
                Grid.SetRowSpan(b1, rowPt1 + 1);
                g.Children.Add(b1);
            }

            // b2 is always created so the grid has the same wrapper either way. Without
            // BordersEnabled it keeps Border's default zero thickness and draws nothing.
            Border b2 = new Border();
            if(BordersEnabled)
            {
                b2.BorderThickness = new Thickness(1, 1, 1, 1);
                b2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                b2.CornerRadius = new CornerRadius(BorderRadius);
            }

            // splitRow and the row lists passed below are fixed numbers, while one span comes from
            // rowPt1 + 1, so adding rows to the tables changes only that span. Each helper
            // receives g by ref before it is wrapped.
            int splitRow = 9;
            AddVerticalRules(ref g, 4, rowPt1 + 1, splitRow);
            AddRowRules(ref g, new int[] { 1, 2, 3 }, splitRow + 1, 3);
            AddRangeRowRules(ref g, 5, splitRow + 1, rowPt1);
            AddVerticalRulesAt(ref g, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting is gd, then the Viewbox, then b2, then g, and only gd is added to Page.
            b2.Child = g;
            dvb.Child = b2;

            gd.Children.Add(dvb);
            Page.Children.Add(gd);
            DallaRa.GlobalFunction.OptAyanamsaIndex = oldAyIndx;
        }
    }
}

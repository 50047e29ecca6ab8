/*
 * Builds one printed page that tabulates a month, day by day, with a value for each of twelve
 * signs, and adds it to Page. BuildPanchangPage starts from the first day of the chart's birth
 * month, shifted by MonthOffset2. It gets per-day data from Panchang.CallAscEndingReport and lays
 * it out in a fourteen-column Grid. From the top, the grid holds a two-row title, a row for the
 * formatted aynLng, a header row, and then one row per day. Font sizes, margins and the grid size
 * all come from the page scale fields. The grid is wrapped in a Border, a Viewbox and a frame Grid
 * before it is added to Page.
 */
using System;
using System.Text;
using System.Windows; 
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.Windows.Controls;  
using System.Resources; 

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        #region ephemeris 
        /// <summary>
        /// Function to print the ascendant ending times of one month
        /// </summary>
        private void BuildPanchangPage(double p_m, double p_n, double p_o, double p_p, double p_q, double p_r)
        {
            // Only Left and the top value (p_o) go through ScaleHorizontal and ScaleVertical
            // below. Right and Bottom are used unscaled in the frame margin.
            double Left = p_m, Right = p_n, Bottom = p_p;
            InitializePage();
            LayoutCells(p_q, p_r);
            BaseOffset = 1;
            double scx = ScaleHorizontal(Left), scy = ScaleVertical(p_o);
            double comScale;
            // comScale is the smaller of ScaleX and ScaleY, so text sized by it fits both
            // directions. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9, and each font size is
            // then (base + Padding) * 0.9, truncated to an int.
            if (ScaleX > ScaleY) comScale = ScaleY; else comScale = ScaleX;
            SmallFontSize2 = (int)((BaseSize + Padding) * comScale);
            TitleFontSize = (int)((HeaderFontBase + Padding) * comScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * comScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * comScale);
            DallaRa.Panchang p = new DallaRa.Panchang();
            DallaRa.DtType dob; dob = new DallaRa.DtType();
            DateTime dt; dt = new DateTime();
            // The date is always built on day 1 of the birth month. When BCFlag is set, the year
            // becomes 1 - DOB.Year.
            if (DallaRa.GlobalFunction.ActiveSet.BCFlag)
                dt = new DateTime(1 - DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            else
                dt = new DateTime(DallaRa.GlobalFunction.ActiveSet.DOB.Year, DallaRa.GlobalFunction.ActiveSet.DOB.Month, 1);
            // AddMonths keeps the day at 1, so dob.Day is always 1. For example, a birth month of
            // March 2020 with MonthOffset2 of 10 gives 1 January 2021.
            dt = dt.AddMonths(MonthOffset2);
            dob.Day = dt.Day; dob.Month = dt.Month; dob.Year = dt.Year;
            System.Collections.Hashtable times = null, days = null;
            System.Collections.Hashtable cij = null;
            #region collect and calc
            double aynLng = 0; ushort syc = 0;
            // Fills three hashtables that are read below with integer keys 0 to ndl - 1. times
            // gives the date label, days gives an index into WeekdayNames, and cij gives a
            // double[] with one value per sign. aynLng is shown in the third title row.
            p.CallAscEndingReport(dob, out times, out days, out cij, out aynLng, out syc);
            CalculationHelpers ccd = new CalculationHelpers();
            #region days in a month
            // UpdateFebruaryDays runs before MonthDays is read. ndl counts the days from dob.Day
            // to the month's end, and because Day is 1 it equals dm, so there is one grid row per
            // day of the month.
            CalculationHelpers.UpdateFebruaryDays(dob.Year); int dm = CalculationHelpers.MonthDays[dob.Month]; int ndl = dm - dob.Day + 1;
            #endregion
            #endregion

            // g holds every row and cell. It is sized from p_q and p_r times WidthScale and
            // HeightScale, the same size given to mnlFrame.
            Grid g = new Grid();
            g.Width = p_q * WidthScale; g.Height = p_r * HeightScale;
            ColumnDefinition c;
            // Fourteen columns: the date, the weekday, then the twelve signs. Their widths scale
            // with ScaleX.
            c = new ColumnDefinition(); c.Width = new GridLength(78 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(60 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            c = new ColumnDefinition(); c.Width = new GridLength(71 * ScaleX); g.ColumnDefinitions.Add(c);
            string str = "";
            RowDefinition rw;
            // c_rw is the index of the most recently added row. Starting at -1 makes the first
            // added row index 0, and each section adds a RowDefinition, increments c_rw, then
            // places its cells at c_rw.
            int c_rw = -1;
            #region frame
            Grid mnlFrame = new Grid();
            rw = new RowDefinition(); mnlFrame.RowDefinitions.Add(rw);
            ColumnDefinition cd = new ColumnDefinition(); mnlFrame.ColumnDefinitions.Add(cd);
            // With Stretch.Fill, the Viewbox scales the bordered grid to fill the frame without
            // keeping its aspect ratio.
            System.Windows.Controls.Viewbox vb = new Viewbox();
            mnlFrame.Margin = new Thickness(scx, scy, Right, Bottom); mnlFrame.Width = p_q * WidthScale; mnlFrame.Height = p_r * HeightScale;
            mnlFrame.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0); Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left; vb.Stretch = System.Windows.Media.Stretch.Fill;
            #endregion
            #region nyaya
            // Latitudes receives the two header labels for the date and weekday columns. They are
            // segment 0 of one resource string and segment 1 of another, as split by
            // ExpandTemplateSegments.
            string[] aynArry = new string[2];
            aynArry[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0];
            aynArry[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1];
            Latitudes = aynArry;
            #endregion
            #region title
            // The title takes rows 0 and 1. Its text block spans both rows and all fourteen
            // columns. The month name uses segment dob.Month - 1 because the segments are
            // zero-based.
            rw = new RowDefinition(); g.RowDefinitions.Add(rw); c_rw += 1; 
            rw = new RowDefinition(); g.RowDefinitions.Add(rw); c_rw += 1;
            TextBlock txtbk = new TextBlock(); txtbk.FontWeight = FontWeights.Bold;
            Grid.SetRow(txtbk, c_rw - 1); Grid.SetRowSpan(txtbk, 2); Grid.SetColumn(txtbk, 0); Grid.SetColumnSpan(txtbk, 14);
            txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;  
            Run txt = new Run(); txt.FontFamily = Fonts.TextFamily11;
            txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[1].Trim() + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DBMonthNm"), ref LanguageResources)[dob.Month - 1] + separatorText + "   ";
            txt.FontSize = TitleFontSize; txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); txtbk.Inlines.Add(txt);
            txt = new Run(); txt.FontFamily = Fonts.TextFamily25; txt.Text = dob.Year.ToString();
            // For any ChartType other than 0 and 11, the year run uses HeaderFontBase - 2 scaled
            // by comScale, which makes it smaller than the title text. Otherwise it matches
            // TitleFontSize.
            if (ChartType != 0 && ChartType != 11) txt.FontSize = (double)(int)((HeaderFontBase - 2) * comScale); else
                txt.FontSize = TitleFontSize;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); txtbk.Inlines.Add(txt); g.Children.Add(txtbk);
            // Row 2 shows segment 14 of the ephemeris resource, then " : " and aynLng as formatted
            // by FormatHourMinuteSecondRound.
            rw = new RowDefinition(); g.RowDefinitions.Add(rw); c_rw += 1;
            ccd.FormatHourMinuteSecondRound(aynLng, out str);
            txtbk = new TextBlock(); txtbk.FontWeight = FontWeights.Bold;
            Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, 0); Grid.SetColumnSpan(txtbk, 16);
            txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;   
            txt = new Run(); txt.FontFamily = Fonts.TextFamily11; txt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[14].Trim();
            txt.FontSize = TitleFontSize2; txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); txtbk.Inlines.Add(txt);
            txt = new Run(); txt.FontFamily = Fonts.TextFamily25; txt.Text = " : " + str; 
            if (ChartType != 0 && ChartType != 11) txt.FontSize = (double)(int)((TitleBaseSize - 2) * comScale); else
                txt.FontSize = TitleFontSize2;
            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); txtbk.Inlines.Add(txt); g.Children.Add(txtbk);
            #endregion
            #region col-heads
            // Row 3 holds the column heads. The two Latitudes labels go in columns 0 and 1, and
            // the twelve SignNames entries go in columns 2 to 13, so SignNames needs at least
            // twelve entries.
            rw = new RowDefinition(); g.RowDefinitions.Add(rw); c_rw += 1;
            for (int k = 0; k < 2; k++)
            {
                txtbk = new TextBlock(); txtbk.FontSize = SmallFontSize2; txtbk.FontFamily = Fonts.TextFamily11; txtbk.FontWeight = FontWeights.Bold;
                txtbk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, k);
                txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;
                txtbk.Text = Latitudes[k]; g.Children.Add(txtbk);
            }
            for (int k = 0; k < 12; k++)
            {
                txtbk = new TextBlock(); txtbk.FontSize = SmallFontSize2; txtbk.FontFamily = Fonts.TextFamily11; txtbk.FontWeight = FontWeights.Bold;
                txtbk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, k + 2);
                txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;
                txtbk.Text = SignNames[k]; g.Children.Add(txtbk);
            }
            #endregion
            #region content
            int j;
            // Each day adds one row, starting at row 4. j is both the day offset within the month
            // and the hashtable key.
            for (j = 0; j < ndl; j++)
            {
                string lngShrt;
                rw = new RowDefinition(); g.RowDefinitions.Add(rw); c_rw += 1;
                txtbk = new TextBlock(); txtbk.FontSize = CellFontSize; txtbk.FontFamily = Fonts.TextFamily25;
                txtbk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, 0);
                txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;
                txtbk.Text = times[j].ToString(); g.Children.Add(txtbk);

                txtbk = new TextBlock(); txtbk.FontSize = SmallFontSize2; txtbk.FontFamily = Fonts.TextFamily11;
                txtbk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, 1);
                txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;
                // The days value is converted to an int and used directly as a WeekdayNames index.
                txtbk.Text = WeekdayNames[Convert.ToInt32(days[j])]; g.Children.Add(txtbk);

                // cij[j] must cast to a double[] with at least twelve entries. arr[i] is shown in
                // column i + 2.
                double[] arr = (double[])cij[j];
                for (byte i = 0; i < 12; i++)
                {
                    // Values above 23.93447, or below 0.06553 (which is 24 - 23.93447), show two
                    // values joined by "/", with the smaller one first. For example, 23.95 shows
                    // 0.01553 / 23.95. The two-value text sits in a Fill Viewbox so the wider
                    // string shrinks to the cell.
                    if (arr[i] > 23.93447)
                    {
                        txtbk = new TextBlock();
                        Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, i + 2);
                        txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;
                        TextBlock ttb = new TextBlock(); ttb.Margin = new Thickness(1, 0, 1, 0); ttb.FontSize = (double)CellFontSize; ttb.FontFamily = Fonts.TextFamily25; ttb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        ccd.FormatDegreeMinuteSecond(arr[i] - 23.93447, out lngShrt); Run srun = new Run(); srun.Text = lngShrt + "/";
                        ttb.Inlines.Add(srun);
                        ccd.FormatDegreeMinuteSecond(arr[i], out lngShrt); srun = new Run(); srun.Text = lngShrt;
                        ttb.Inlines.Add(srun);
                        Viewbox vbx = new Viewbox();
                        vbx.Stretch = System.Windows.Media.Stretch.Fill;
                        vbx.Child = ttb; 
                        txtbk.Inlines.Add(vbx);
                        g.Children.Add(txtbk);
                    }
                    else if (arr[i] < 0.06553)
                    {
                        txtbk = new TextBlock();
                        Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, i + 2);
                        txtbk.HorizontalAlignment = HorizontalAlignment.Center; txtbk.VerticalAlignment = VerticalAlignment.Center;
                        TextBlock ttb = new TextBlock(); ttb.Margin = new Thickness(1, 0, 1, 0); ttb.FontSize = (double)CellFontSize; ttb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); ttb.FontFamily = Fonts.TextFamily25;
                        ccd.FormatDegreeMinuteSecond(arr[i], out lngShrt); Run srun = new Run(); srun.Text = lngShrt;
                        ttb.Inlines.Add(srun);
                        ccd.FormatDegreeMinuteSecond(arr[i] + 23.93447, out lngShrt); srun = new Run(); srun.Text = "/" + lngShrt + "";
                        ttb.Inlines.Add(srun); Viewbox vbx = new Viewbox();
                        vbx.Stretch = System.Windows.Media.Stretch.Fill;
                        vbx.Child = ttb; 
                        txtbk.Inlines.Add(vbx); 
                        g.Children.Add(txtbk);
                    }
                    else
                    {
                        // Values between the two thresholds show only the single formatted value,
                        // at the normal cell font size.
                        ccd.FormatDegreeMinuteSecond(arr[i], out lngShrt);
                        txtbk = new TextBlock(); txtbk.FontSize = CellFontSize; txtbk.FontFamily = Fonts.TextFamily25;
                        txtbk.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        Grid.SetRow(txtbk, c_rw); Grid.SetColumn(txtbk, i + 2);
                        txtbk.HorizontalAlignment = HorizontalAlignment.Center;
                        txtbk.VerticalAlignment = VerticalAlignment.Center;
                        txtbk.Text = lngShrt; g.Children.Add(txtbk);
                    }
                }
            }
            #endregion
            #region border
            // kn lists rows 1, 2 and 3. Each border is bottom-aligned with 0.5 top and bottom
            // lines across all fourteen columns. This draws rules beneath the title, the aynLng
            // row and the column heads.
            int[] kn = { 1,2,3};var fg = new Border();
            for(int k = 0; k < 3; k ++)
            {
                fg= new Border();
                fg.BorderThickness = new Thickness(0, 0.5, 0, 0.5); fg.CornerRadius = new CornerRadius(BorderRadius); fg.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); fg.HorizontalAlignment = HorizontalAlignment.Stretch; fg.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(fg, kn[k]); Grid.SetColumn(fg, 0); Grid.SetColumnSpan(fg, 14); g.Children.Add(fg);
            }
            var b = new Border();
            // The outer frame is drawn only when BordersEnabled is set. Otherwise the border adds no line.
            if (BordersEnabled) { b.BorderThickness = new Thickness(1, 1, 1, 1); b.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); b.CornerRadius = new CornerRadius(BorderRadius); }
            // spanIdx 13 is the last column index. AddVerticalRules is passed header row 3, c_rw +
            // 1 (the row count) and spanIdx. AddRangeRowRules is passed the first data row 4,
            // spanIdx + 1 (the column count, 14) and the last row index c_rw. Both calls must
            // follow the content loop so that c_rw is final.
            int spanIdx = 13;
            AddVerticalRules(ref g, 3, c_rw + 1, spanIdx); AddRangeRowRules(ref g, 4, spanIdx + 1, c_rw); b.Child = g;
            // The nesting is g inside b, b inside vb, and vb inside mnlFrame. Nothing from this
            // method appears on the page until mnlFrame is added to Page.
            vb.Child = b; mnlFrame.Children.Add(vb); Page.Children.Add(mnlFrame);
            #endregion
        }
        #endregion
    }
}

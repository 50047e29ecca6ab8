/*
 * Builds one printable page holding a WPF table: one row per day of a month, with per-planet
 * figures in a ten-column Grid. BuildEphemerisGrid3 first fixes scale and font sizes from the page
 * size. It then adds rows in a fixed order: a two-row title, a header of column names, a units
 * row, a summary row from day 0's data, and one row per day. The counter aRy is bumped each time a
 * RowDefinition is added, and each cell is placed at aRy, so a row must exist before its cells.
 * Day data comes from Panchang.CallEphemeriesReport for the first of the month and year of
 * GlobalFunction.ActiveSet.DOB. The finished grid is wrapped in a Border, a Viewbox and a margin
 * Grid, then added to Page.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the whole table in one pass. pw and ph set both the scale and the grid sizes;
        /// left and top are scaled, while right and bottom are not. It assigns class members such
        /// as BaseOffset, the font sizes, Latitudes and Astronomy, and they stay set after it
        /// returns.
        /// </summary>
        private void BuildEphemerisGrid3(double left, double right, double top, double bottom, double pw, double ph)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            int ruleindex;
            // BaseOffset is reset and ComputeScale(pw, ph) is called before any of the scaled
            // values below are read.
            BaseOffset = 0;
            ComputeScale(pw, ph);
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            // fontScale is the smaller of ScaleX and ScaleY, so text follows the tighter axis:
            // ScaleX 0.8 and ScaleY 0.6 give 0.6.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY) fontScale = ScaleY;
            // The casts truncate. For example, BaseSize 12, Padding 0 and fontScale 0.75 give 7.5, which
            // becomes 7.
            SmallFontSize2 = (int)((BaseSize - 2 + Padding) * fontScale);
            TitleFontSize = (int)((TitleFontBase - 2 + Padding) * fontScale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * fontScale);
            TitleFontSize2 = (int)((TitleBaseSize - 3 + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize - 3 + Padding) * fontScale);
            Panchang pchart = new Panchang();
            DtType WeekdayLordDt = new DtType();
            Hashtable tabled = null;
            Hashtable tableElapsed = null;
            Hashtable tableAvaibable = null;
            Hashtable tableGas = null;
            double Elapsed;
            double[] dbla = new double[13];
            int[] inta = new int[13];
            Elapsed = 0;
            CalculationHelpers calc = new CalculationHelpers();
            string ss;
            // gpg is the table itself, sized pw * WidthScale by ph * HeightScale; gx below gets
            // the same size and carries the page margins.
            Grid gpg = new Grid();
            gpg.Width = pw * WidthScale;
            gpg.Height = (double)ph * HeightScale;
            ColumnDefinition cldf = new ColumnDefinition();
            // Ten columns: date (40), weekday (40), then eight planet columns of 70 each, all
            // scaled by ScaleX. Planet k lands in column k + 1.
            cldf.Width = new GridLength(40 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(40 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            cldf = new ColumnDefinition();
            cldf.Width = new GridLength(70 * ScaleX);
            gpg.ColumnDefinitions.Add(cldf);
            string stP = "";
            TextBlock textBoxg;
            int aRy = -1;
            Grid gx = new Grid();
            gx.RowDefinitions.Add(new RowDefinition());
            gx.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            // Only left and top go through ScaleHorizontal and ScaleVertical. Right and bottom are passed on as given.
            gx.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            gx.Width = pw * WidthScale;
            gx.Height = (double)ph * HeightScale;
            gx.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // A Viewbox with Stretch.Fill scales its child to fill the space without keeping the
            // aspect ratio, so the fixed column widths act as proportions rather than final sizes.
            vb.Stretch = Stretch.Fill;
            // Latitudes is overwritten with two localized labels: segment 0 of PrnPanchRpt4 and
            // segment 1 of tPanchangSunRise. They head columns 0 and 1, and Latitudes[0] is reused
            // in the summary row.
            string[] naxrs = new string[2];
            naxrs[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0];
            naxrs[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPanchangSunRise"), ref LanguageResources)[1];
            Latitudes = naxrs;
            // Two rows are added and aRy ends at 1, so the title placed at aRy - 1 with RowSpan 2
            // covers rows 0 and 1.
            gpg.RowDefinitions.Add(new RowDefinition());
            aRy++;
            gpg.RowDefinitions.Add(new RowDefinition());
            aRy++;
            textBoxg = new TextBlock();
            textBoxg.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBoxg, aRy - 1);
            Grid.SetRowSpan(textBoxg, 2);
            Grid.SetColumn(textBoxg, 0);
            Grid.SetColumnSpan(textBoxg, 14);
            textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Run runx = new Run();
            runx.FontFamily = Fonts.TextFamily11;
            runx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangOptNm"), ref LanguageResources)[2].Trim() + " " + Separator + " ";
            runx.FontSize = (double)TitleFontSize;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);
            // The nested ifs act as an AND: ChartType 0 or 11 keeps the full TitleFontSize, and
            // any other value lowers it by 4, for example 16 to 12.
            int efonsize = TitleFontSize;
            if (ChartType != 0)
                if (ChartType != 11)
                    efonsize = TitleFontSize - 4;
            runx = new Run();
            // Three cases for the place run. ChartType 0 shows the city name at efonsize.
            // Otherwise a city equal to "Delhi" shows the fixed text in stP, in TextFamily08 at
            // the full title size. Any other city shows the name at efonsize, as in the first
            // case.
            if (ChartType == 0)
            {
                runx = new Run();
                runx.FontSize = (double)efonsize;
                runx.FontWeight = FontWeights.Bold;
                runx.FontFamily = Fonts.TextFamily25;
                runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                runx.Text = GlobalFunction.MaleSet.City;
                textBoxg.Inlines.Add(runx);
            } else if (GlobalFunction.MaleSet.City == "Delhi" )
            {
                stP = "fnYyh";
                runx = new Run();
                runx.FontSize = (double)TitleFontSize;
                runx.FontWeight = FontWeights.Bold;
                runx.FontFamily = Fonts.TextFamily08;
                runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                runx.Text = stP;
                textBoxg.Inlines.Add(runx);
            }
            else
                        {
                runx = new Run();
                runx.FontSize = (double)efonsize;
                runx.FontWeight = FontWeights.Bold;
                runx.FontFamily = Fonts.TextFamily25;
                runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                runx.Text = GlobalFunction.MaleSet.City;
                textBoxg.Inlines.Add(runx);
            }
            // Segment 1 of PrnPanchEphMoonRpt is the default label. Segment 2 replaces it when the
            // hour of ActiveSet.TOB is 12 or more, so 11:59 picks segment 1 and 12:00 picks
            // segment 2.
            ss = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[1];
            if (GlobalFunction.ActiveSet.TOB.Hour >= 12) ss = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[2];
            runx = new Run();
            runx.FontSize = (double)TitleFontSize;
            runx.FontFamily = Fonts.TextFamily06;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            runx.Text =  separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] + " "+ss;
            textBoxg.Inlines.Add(runx);
            runx = new Run();
            runx.FontSize = (double)efonsize;
            runx.FontFamily = Fonts.TextFamily25;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The time text is TimeToStr of that same TOB with a fixed suffix appended; no time
            // zone conversion happens here.
            runx.Text = " " + GlobalFunction.ActiveSet.TOB.TimeToStr() + " IST";
            textBoxg.Inlines.Add(runx);


            gpg.Children.Add(textBoxg);

            // Row 2 is the header, 16 * ScaleY high. The first loop fills columns 0 and 1 from
            // Latitudes, and the second puts PlanetNames[1] to [8] in columns 2 to 9, so
            // PlanetNames[0] is not shown.
            gpg.RowDefinitions.Add(new RowDefinition());
            aRy++;
            gpg.RowDefinitions[aRy].Height = new GridLength(16 * ScaleY);
            for (byte col = 0; col < 2; col++)
            {
                textBoxg = new TextBlock();
                textBoxg.FontSize = (double)HeaderFontSize;
                textBoxg.FontFamily = Fonts.TextFamily11;
                textBoxg.FontWeight = FontWeights.Bold;
                textBoxg.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBoxg, aRy);
                Grid.SetColumn(textBoxg, col);
                textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBoxg.Text = Latitudes[col];
                gpg.Children.Add(textBoxg);
            }
            for (byte col1 = 1; col1 < 9; col1++)
            {
                textBoxg = new TextBlock();
                textBoxg.FontSize = (double)HeaderFontSize;
                textBoxg.FontFamily = Fonts.TextFamily11;
                textBoxg.FontWeight = FontWeights.Bold;
                textBoxg.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBoxg, aRy);
                Grid.SetColumn(textBoxg, col1 + 1);
                textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBoxg.Text = PlanetNames[col1];
                gpg.Children.Add(textBoxg);
            }

            Border bbh;

            // A 1-unit rule along the top of the header row separates it from the title.
            bbh = new Border();
            bbh.BorderThickness = new Thickness(0, 1, 0, 0);
            bbh.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bbh.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(bbh, aRy);
            Grid.SetColumn(bbh, 0);
            Grid.SetColumnSpan(bbh, 14);
            gpg.Children.Add(bbh);

            // Row 3 is the units row. Each planet column gets the same two runs: segment 5 of
            // PrnPunchEphPlanetRpt, then degree, minute and second marks in TextFamily25.
            gpg.RowDefinitions.Add(new RowDefinition());
            aRy++;
            gpg.RowDefinitions[aRy].Height = new GridLength(14 * ScaleY);
            for (byte col2 = 1; col2 < 9; col2++)
            {
                textBoxg = new TextBlock();
                Grid.SetRow(textBoxg, aRy);
                Grid.SetColumn(textBoxg, col2 + 1);
                textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBoxg.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                Run r2 = new Run();
                // The first run sets no font of its own, so it takes SmallFontSize2 and
                // TextFamily11 from the TextBlock; the second run sets its size and family
                // explicitly.
                textBoxg.FontSize = (double)SmallFontSize2;
                textBoxg.FontFamily = Fonts.TextFamily11;
                r2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r2.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[5];
                textBoxg.Inlines.Add(r2);
                r2 = new Run();
                r2.FontSize = (double)SmallFontSize2;
                r2.FontFamily = Fonts.TextFamily25;
                r2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                r2.Text = ": ˚ : ' : \"";
                textBoxg.Inlines.Add(r2);
                gpg.Children.Add(textBoxg);
            }

            bbh = new Border();
            bbh.BorderThickness = new Thickness(0, 1, 0, 0);
            bbh.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bbh.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bbh, aRy);
            Grid.SetColumn(bbh, 0);
            Grid.SetColumnSpan(bbh, 14);
            gpg.Children.Add(bbh);


            // Rules on the right edge of columns 0 to 8 start at row aRy - 1 = 2 and span 2 rows,
            // dividing the header and units rows. Column 9's right edge is drawn later by the
            // outer rule.
            int[] arrx = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            for (ruleindex = 0; ruleindex < arrx.Length; ruleindex++)
            {
                bbh = new Border();
                bbh.BorderThickness = new Thickness(0.5, 0, 0, 0);
                bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bbh.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bbh, aRy - 1);
                Grid.SetColumn(bbh, arrx[ruleindex]);
                Grid.SetRowSpan(bbh, 2);
                gpg.Children.Add(bbh);
            }
            //end head


            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            int ji;
            int dim = 0;
            //month starting date
            int fd = 0;
            // Day is fixed at 1, so fd = dim - 1 + 1 = dim, and a 30-day month yields 30 day rows.
            WeekdayLordDt.Day = 1;
            WeekdayLordDt.Month = GlobalFunction.ActiveSet.DOB.Month;
            WeekdayLordDt.Year = GlobalFunction.ActiveSet.DOB.Year;
            // The four tables come back through out parameters and are read below by day index ji
            // from 0. tabled gives the date text and tableElapsed a weekday index. tableAvaibable
            // holds a double[] per day and tableGas an int[] per day, and Elapsed is one value for
            // the summary. Each key from 0 to fd - 1 must be present with these types, or the
            // casts and indexing below throw.
            pchart.CallEphemeriesReport(WeekdayLordDt, out tabled, out tableElapsed, out tableAvaibable, out tableGas, out Elapsed);
            // UpdateFebruaryDays is called for the same year before MonthDays is read. MonthDays
            // is indexed directly by the month number of WeekdayLordDt.
            CalculationHelpers.UpdateFebruaryDays(WeekdayLordDt.Year);
            dim = CalculationHelpers.MonthDays[WeekdayLordDt.Month];
            fd = dim - WeekdayLordDt.Day + 1;

            // Row 4 is a single summary line spanning the table. It shows Latitudes[0] with " 01,
            // ", the label from segment 14 of EphemerisOptNm with Elapsed, then PlanetNames[10],
            // [11] and [12] with indices 10 to 12 of day 0's arrays. Labels use TextFamily11 at
            // SmallFontSize2, and figures use TextFamily25 at CellFontSize.
            gpg.RowDefinitions.Add(new RowDefinition());
            aRy++;
            gpg.RowDefinitions[aRy].Height = new GridLength(14 * ScaleY);
            textBoxg = new TextBlock();
            textBoxg.FontWeight = FontWeights.Bold;
            textBoxg.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(textBoxg, aRy);
            Grid.SetColumn(textBoxg, 0);
            Grid.SetColumnSpan(textBoxg, 14);
            textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily25;
            runx.Text = " (";
            runx.FontSize = (double)CellFontSize;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);

            runx = new Run();
            runx.FontFamily = Fonts.TextFamily11;
            runx.Text = Latitudes[0] ;
            runx.FontSize = (double)SmallFontSize2;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily25;
            runx.Text = " 01, ";
            runx.FontSize = (double)CellFontSize;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);

            // Elapsed is formatted on its own, with no whole-number prefix, unlike the three
            // values that follow, which each put inta's entry in front.
            calc.FormatHourMinuteSecondRound(Elapsed, out ss);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily11;
            runx.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("EphemerisOptNm"), ref LanguageResources)[14].Trim();
            runx.FontSize = (double)SmallFontSize2;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);

            runx = new Run();
            runx.FontFamily = Fonts.TextFamily25;
            runx.Text = " : " + ss + ", ";
            runx.FontSize = (double)CellFontSize;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily11;
            runx.Text = PlanetNames[10];
            runx.FontSize = (double)SmallFontSize2;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);

            dbla = (double[])tableAvaibable[0];
            inta = (int[])tableGas[0];
            calc.FormatHourMinuteSecondRound(dbla[10], out ss);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily25;
            // D2 pads the integer part to at least two digits before the colon and the formatted
            // fraction: inta[10] = 7 gives "07:" followed by ss.
            runx.Text = " : " + string.Format("{0:D2}",
                                System.Convert.ToInt32(inta[10])) + ":" + ss + ", ";
            runx.FontSize = (double)CellFontSize;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily11;
            runx.Text = PlanetNames[11];
            runx.FontSize = (double)SmallFontSize2;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);

            dbla = (double[])tableAvaibable[0];
            inta = (int[])tableGas[0];
            calc.FormatHourMinuteSecondRound(dbla[11], out ss);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily25;
            runx.Text = " : " + string.Format("{0:D2}",
                                System.Convert.ToInt32(inta[11])) + ":" + ss + ", ";
            runx.FontSize = (double)CellFontSize;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily11;
            runx.Text = PlanetNames[12];
            runx.FontSize = (double)SmallFontSize2;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);

            dbla = (double[])tableAvaibable[0];
            inta = (int[])tableGas[0];
            calc.FormatHourMinuteSecondRound(dbla[12], out ss);
            runx = new Run();
            runx.FontFamily = Fonts.TextFamily25;
            // This last value ends with ")" and closes the " (" that opened the row.
            runx.Text = " : " + string.Format("{0:D2}",
                                System.Convert.ToInt32(inta[12])) + ":" + ss + ")";
            runx.FontSize = (double)CellFontSize;
            runx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBoxg.Inlines.Add(runx);
            gpg.Children.Add(textBoxg);

            bbh = new Border();
            bbh.BorderThickness = new Thickness(0, 1, 0, 0);
            bbh.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bbh.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bbh, aRy);
            Grid.SetColumn(bbh, 0);
            Grid.SetColumnSpan(bbh, 14);
            gpg.Children.Add(bbh);


            // nextjd is the first day row, 5, because rows 0 to 4 hold the title, header, units
            // and summary; the column rules for day rows start there.
            int nextjd = aRy + 1;
            // One row per day. Column 0 holds tabled[ji], right-aligned with a 10-unit right
            // margin, and column 1 holds WeekdayNames at index tableElapsed[ji]. Columns 2 to 9
            // take indices 1 to 8 of that day's arrays, in the same order as the header's planet
            // names.
            for (ji = 0; ji < fd; ji++)
            {
                gpg.RowDefinitions.Add(new RowDefinition());
                aRy++;
                textBoxg = new TextBlock();
                textBoxg.FontSize = (double)CellFontSize;
                textBoxg.FontFamily = Fonts.TextFamily25;
                textBoxg.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBoxg, aRy);
                Grid.SetColumn(textBoxg, 0);
                textBoxg.Margin = new Thickness(0, 0, 10, 0);
                textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The date text is whatever ToString gives for the table entry; no formatting is
                // applied here.
                textBoxg.Text = tabled[ji].ToString();
                gpg.Children.Add(textBoxg);

                textBoxg = new TextBlock();
                textBoxg.FontSize = (double)SmallFontSize2;
                textBoxg.FontFamily = Fonts.TextFamily11;
                textBoxg.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBoxg, aRy);
                Grid.SetColumn(textBoxg, 1);
                textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBoxg.Text = WeekdayNames[Convert.ToInt32(tableElapsed[ji])];
                gpg.Children.Add(textBoxg);

                dbla = (double[])tableAvaibable[ji];
                inta = (int[])tableGas[ji];
                for (byte col2 = 1; col2 < 9; col2++)
                {
                    calc.FormatHourMinuteSecondRound(dbla[col2], out ss);

                    textBoxg = new TextBlock();
                    textBoxg.FontSize = (double)CellFontSize;
                    textBoxg.FontFamily = Fonts.TextFamily25;
                    textBoxg.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(textBoxg, aRy);
                    Grid.SetColumn(textBoxg, col2 + 1);
                    textBoxg.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBoxg.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBoxg.Text = string.Format("{0:D2}",
                                    System.Convert.ToInt32(inta[col2])) + ":" + ss;
                    gpg.Children.Add(textBoxg);
                }
                // A thin 0.25 top rule marks every fifth day row, starting with the first. For 31
                // days, that is ji 0, 5, 10, 15, 20, 25 and 30, which puts 7 rules above the 1st,
                // 6th, 11th, 16th, 21st, 26th and 31st rows.
                if (ji % 5 == 0)
                {
                    bbh = new Border();
                    bbh.BorderThickness = new Thickness(0, 0.25, 0, 0);
                    bbh.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                    bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    bbh.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    Grid.SetRow(bbh, aRy);
                    Grid.SetColumn(bbh, 0);
                    Grid.SetColumnSpan(bbh, 14);
                    gpg.Children.Add(bbh);
                }


            }
            
            // Column rules for the day rows start at nextjd and span aRy - nextjd + 1 rows, which
            // equals fd: with 30 days, rows 5 to 34.
            int[] arrxr = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            for (ruleindex = 0; ruleindex < arrxr.Length; ruleindex++)
            {
                bbh = new Border();
                bbh.BorderThickness = new Thickness(0.5, 0, 0, 0);
                bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bbh.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bbh, nextjd);
                Grid.SetColumn(bbh, arrxr[ruleindex]);
                Grid.SetRowSpan(bbh, aRy - nextjd + 1);
                gpg.Children.Add(bbh);
            }



            // A 1-unit rule along the bottom of the last day row closes the data block.
            bbh = new Border();
            bbh.BorderThickness = new Thickness(0, 1, 0, 0);
            bbh.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bbh.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bbh, aRy);
            Grid.SetColumn(bbh, 0);
            Grid.SetColumnSpan(bbh, 14);
            gpg.Children.Add(bbh);

            //start vertical rule

            bbh = new Border();
            // The two outer rules start at row 2, the header: one on the left edge of column 0,
            // one on the right edge of column 9. They do not run through the title rows.
            bbh.BorderThickness = new Thickness(1, 0, 0, 0);
            bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            bbh.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(bbh, 2);
            Grid.SetColumn(bbh, 0);
            Grid.SetRowSpan(bbh, aRy + 1);
            gpg.Children.Add(bbh);


            bbh = new Border();
            bbh.BorderThickness = new Thickness(1, 0, 0, 0);
            bbh.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bbh.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            bbh.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(bbh, 2);
            Grid.SetColumn(bbh, 9);
            Grid.SetRowSpan(bbh, aRy + 1);
            gpg.Children.Add(bbh);


            Border brdRuleBorder = new Border();
            // When BordersEnabled is false, the Border still wraps the table but draws nothing.
            if (BordersEnabled)
            {
                brdRuleBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                brdRuleBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdRuleBorder.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }
            // rows = 13 goes to AddVerticalRules and AddRangeRowRules along with 3, 4 and the
            // final row values. Both take gpg by ref and run after every cell is placed, before
            // gpg is put into the Border.
            int rows = 13;
            AddVerticalRules(ref gpg, 3, aRy + 1, rows);
            AddRangeRowRules(ref gpg, 4, rows + 1, aRy);
            // Nesting order is gpg inside brdRuleBorder, inside the Viewbox, inside gx, inside
            // Page. A WPF element can have only one logical parent, so these elements cannot be
            // reused in another container.
            brdRuleBorder.Child = gpg;
            vb.Child = brdRuleBorder;
            gx.Children.Add(vb);
            Page.Children.Add(gx);



        }
    }
}

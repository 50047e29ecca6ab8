/*
 * Builds one printed block: a table with a header row and twelve month rows, drawn as WPF grids
 * and added to Page. BuildPrintLayout18 first derives scale factors and font sizes from the target
 * box. It then installs a fixed SetClass as the global active set for 1 January of StartYear and
 * has Panchang fill the per-month tables. Next it lays those values out across twelve columns,
 * adds rules according to SolidLine, and wraps the grid in a Border inside a stretching Viewbox.
 * The active set is cleared only after all data has been read and the block has been added to
 * Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Windows.Media;
using System.Resources;
using System.Windows.Documents;
using DallaRa;



namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region CalendarPrinting

        /// <summary>
        /// b, p, e and s place the block: left, top, right and bottom. asz and bz give its unscaled
        /// width and height. Only b and p go through the canvas conversions; e and s are used as
        /// raw margins. The method reads shared state (StartYear, SolidLine, LanguageResources,
        /// MonthNames, the scale fields). It writes Latitudes and BaseOffset, and appends exactly
        /// one child to Page.
        /// </summary>
        private void BuildPrintLayout18(double b, double e, double p, double s, double asz, double bz)
        {
            double bndx = b;
            double endx = e;
            double ptdx = s;
            // ComputeScale must run before any of the lines below, because the canvas offsets,
            // font sizes and column widths all read the ScaleX and ScaleY it produces.
            ComputeScale(asz, bz);
            BaseOffset = 0;
            double BasX = XToCanvas(bndx);
            double BasY = YToCanvas(p);
            // Fonts are scaled by the smaller axis factor so text fits the tighter direction. For
            // example, ScaleX 1.2 and ScaleY 0.9 give wt 0.9.
            double wt = ScaleX;
            if (ScaleX > ScaleY) wt = ScaleY;
            // Padding is added before scaling, and the int cast truncates. For example, a base of
            // 10 with Padding 2 and wt 0.9 gives 10.8, which becomes font size 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * wt);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * wt);
            LabelFontSize = (int)((LabelFontBase + Padding) * wt);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * wt);
            CellFontSize = (int)((ValueBaseSize + Padding) * wt);

            Panchang Pn = new Panchang();
            DallaRa.DtType dt = default(DallaRa.DtType);
            // The year's data is computed from 1 January of StartYear. Only the year comes from
            // state; day and month are fixed at 1.
            dt.Day = 1; dt.Month = 1; dt.Year = StartYear;
            SetClass set = new SetClass();
            set.DOB = dt;
            // Birth time, latitude, longitude, zone and correction are constants here. The table
            // therefore depends only on StartYear, not on any user chart.
            set.TOB.StrToTmType("05:30:00");
            set.Latitude.StrToLatLongType("23:11N");
            set.Longitude.StrToLatLongType("82:30E");
            set.Zone.StrToLatLongType("82:30E");
            set.TCor = 0;
            set.PlanetDegreeCalcFlag = false;
            DallaRa.GlobalFunction.ActiveSet = null;
            // The set must be the active one before SetAstroData and the ephemeris call below run.
            // It is cleared again at the very end of the method, so it does not outlive this
            // layout.
            DallaRa.GlobalFunction.ActiveSet = set;
            // The Astronomy instance is created on first use and then reused across calls.
            // SetAstroData is still run on every call so it sees the set just installed.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            Astronomy.SetAstroData();
            Hashtable htDay = null;
            Hashtable htDate = null;
            Hashtable htTitle = null;
            Hashtable htNkt = null;
            Hashtable htDeg = null;
            string[] sYr = null;
            string[] sMn = null;
            string[] sDt = null;
            DateTime[] dtM = null;
            string[] nmTam = null;
            string[] nmMal = null;

            // These starting arrays are replaced inside the row loop by the ones stored in htTitle
            // and htNkt. Only indices 8 to 12 are ever read, so each stored array needs at least
            // 13 elements.
            double[] d1 = new double[13];
            int[] d2 = new int[13];

            CalculationHelpers funs = new CalculationHelpers();
            string sRt = "";
            Grid gd = new Grid();
            gd.RowDefinitions.Add(new RowDefinition());
            gd.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            // Only the left and top offsets are converted to canvas units. The right and bottom
            // margins are the raw e and s values.
            gd.Margin = new Thickness(BasX, BasY, endx, ptdx);
            gd.Width = asz * WidthScale;
            gd.Height = bz * HeightScale;
            gd.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale the bordered inner grid to whatever size the
            // outer grid gives it, so content fits the slot even if the border adds a little size.
            vb.Stretch = Stretch.Fill;
            Grid g1 = new Grid();
            g1.Width = asz * WidthScale;
            g1.Height = bz * HeightScale;
            ColumnDefinition clm = new ColumnDefinition();
            // Twelve fixed columns: three name/number pairs (41 + 23 each), two of 74 and four of
            // 75. That totals 640 * ScaleX.
            clm.Width = new GridLength(41 * ScaleX); g1.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(23 * ScaleX); g1.ColumnDefinitions.Add(clm);

            clm = new ColumnDefinition();
            clm.Width = new GridLength(41 * ScaleX); g1.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(23 * ScaleX); g1.ColumnDefinitions.Add(clm);

            clm = new ColumnDefinition();
            clm.Width = new GridLength(41 * ScaleX); g1.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(23 * ScaleX); g1.ColumnDefinitions.Add(clm);

            clm = new ColumnDefinition();
            clm.Width = new GridLength(74 * ScaleX); g1.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(74 * ScaleX); g1.ColumnDefinitions.Add(clm);

            clm = new ColumnDefinition();
            clm.Width = new GridLength(75 * ScaleX); g1.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(75 * ScaleX); g1.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(75 * ScaleX); g1.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(75 * ScaleX); g1.ColumnDefinitions.Add(clm);
            // ri is the index of the last row added. It starts at -1, so the header row becomes
            // row 0 and the twelve data rows become rows 1 to 12, leaving ri at 12.
            int ri = -1;

            g1.RowDefinitions.Add(new RowDefinition()); ri++;


            //Start Rows

            Border bd = new Border();
            // This rule sits along the bottom of the header row across all twelve columns,
            // separating headings from data. It is added whether or not SolidLine is set.
            bd.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            bd.CornerRadius = new CornerRadius(BorderRadius);
            bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            bd.HorizontalAlignment = HorizontalAlignment.Stretch;
            bd.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(bd, 0); Grid.SetColumn(bd, 0);
            Grid.SetColumnSpan(bd, 12);
            g1.Children.Add(bd);


            // Latitudes is filled with the three paired-column headings. Element 0 comes from
            // PrnAstroGraph, and elements 1 and 2 come from items 3 and 4 of AstroCalendarTypeNm.
            Latitudes = new string[3]{ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0]
                                     ,ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[3]
                                     ,ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[4]};

            String sw;
            TextBlock yt = new TextBlock();
            yt.FontSize = HeaderFontSize;
            yt.FontFamily = Fonts.TextFamily08;
            yt.FontWeight = FontWeights.Bold;
            yt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // Each of the first three headings spans a name/number column pair (columns 0–1, 2–3
            // and 4–5), so it is centred over both cells.
            sw = Latitudes[0];
            Grid.SetRow(yt, ri); Grid.SetColumn(yt, 0);
            Grid.SetColumnSpan(yt, 2); yt.HorizontalAlignment = HorizontalAlignment.Center;
            yt.VerticalAlignment = VerticalAlignment.Center;
            yt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            yt.Text = sw;
            g1.Children.Add(yt);
            yt = new TextBlock();
            yt.FontSize = HeaderFontSize;
            yt.FontFamily = Fonts.TextFamily08;
            yt.FontWeight = FontWeights.Bold;
            yt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(yt, ri); Grid.SetColumn(yt, 2);
            Grid.SetColumnSpan(yt, 2); yt.HorizontalAlignment = HorizontalAlignment.Center;
            yt.VerticalAlignment = VerticalAlignment.Center;
            yt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            yt.Text = Latitudes[1];
            g1.Children.Add(yt);

            yt = new TextBlock();
            yt.FontSize = HeaderFontSize;
            yt.FontFamily = Fonts.TextFamily08;
            yt.FontWeight = FontWeights.Bold;
            yt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(yt, ri); Grid.SetColumn(yt, 4);
            Grid.SetColumnSpan(yt, 2); yt.HorizontalAlignment = HorizontalAlignment.Center;
            yt.VerticalAlignment = VerticalAlignment.Center;
            yt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            yt.Text = Latitudes[2];
            g1.Children.Add(yt);

            // Six single-column headings for columns 6 to 11. The first five head the
            // degree-formatted columns and the last heads the time column filled from htDeg.
            String[] strHd = new string[6]{ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"),ref LanguageResources)[2],ChartData.SplitResourceText(LanguageResources.GetString("PrnPunchEphPlanetRpt"),ref LanguageResources)[3]
                                         ,ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"),ref LanguageResources)[10],ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"),ref LanguageResources)[11],ChartData.SplitResourceText(LanguageResources.GetString("AstroPlanetNm"),ref LanguageResources)[12]
                                        ,ChartData.SplitResourceText(LanguageResources.GetString("tPlanetDegree"),ref LanguageResources)[9]};

            // pq runs 1 to 6, so pq + 5 places the headings in columns 6 to 11 and strHd[pq - 1]
            // picks entries 0 to 5.
            for (byte pq = 1; pq < 7; pq++)
            {
                sw = strHd[pq - 1];
                yt = new TextBlock();
                yt.FontSize = HeaderFontSize;
                yt.FontFamily = Fonts.TextFamily08;
                yt.FontWeight = FontWeights.Bold;
                yt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(yt, ri); Grid.SetColumn(yt, pq + 5);
                yt.HorizontalAlignment = HorizontalAlignment.Center;
                yt.VerticalAlignment = VerticalAlignment.Center;
                yt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                yt.Text = sw;
                g1.Children.Add(yt);
            }





            // All per-month data comes from this one call. The loop below expects every output to
            // hold at least twelve entries, and the hashtables to be keyed by boxed int values 0
            // to 11, matching the int i used to read them.
            Pn.CallEphemeriesReportTamilKerala(dt, out htDay, out htDate, out htTitle, out htNkt, out htDeg, out sYr, out sMn, out sDt, out dtM, out nmTam, out nmMal);

            // strTam and strMal are indexed 1-based by the numeric strings in sDt and nmMal, shown
            // below.
            string[] strTam = ChartData.SplitResourceText(LanguageResources.GetString("PrnTamilMahNm3"), ref LanguageResources);
            string[] strMal = ChartData.SplitResourceText(LanguageResources.GetString("PrnKeralaMahNm3"), ref LanguageResources);
            // One grid row is built per month, i = 0 to 11. Each row fills all twelve columns from
            // the i-th entry of every table returned above.
            for (int i = 0; i < 12; i++)
            {
                g1.RowDefinitions.Add(new RowDefinition()); ri++;


                String sw1;
                TextBlock txt = new TextBlock();

                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;

                // The month name comes from the calendar month of dtM[i], not from i. For example,
                // a date in March reads MonthNames[2].
                sw1 = (MonthNames[dtM[i].Month - 1].ToString());
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                // The trailing spaces keep right-aligned text clear of the neighbouring number
                // column, which is centred or left-aligned.
                txt.Text = sw1 + "  ";
                g1.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                // sDt[i] is parsed as an integer and used as a 1-based index. For example, "3"
                // selects strTam[2]. A value outside 1 to the list length throws.
                sw = strTam[System.Convert.ToInt32(sDt[i]) - 1].ToString();
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 2);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw + " ";
                g1.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TextFamily05;
                // nmMal[i] is treated like sDt[i]: parsed and used 1-based into strMal, so "1"
                // selects the first name.
                sw = strMal[System.Convert.ToInt32(nmMal[i]) - 1].ToString();
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 4);
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw + " ";
                g1.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                // The Hashtable is read with the int key i. A missing key yields null, and
                // ToString then throws.
                sw = htDay[i].ToString();
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 1);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                sw = sMn[i].ToString();
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 3);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);

                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                sw = (nmTam[i].ToString());
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 5);
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);

                // The casts require htTitle to hold double[] and htNkt to hold int[] for each key.
                // Any other stored type throws InvalidCastException.
                d1 = (double[])htTitle[i];
                d2 = (int[])htNkt[i];
                
                // Each of the five degree columns pairs element k of d2 with element k of d1, for
                // k = 8 to 12, in grid columns 6 to 10.
                funs.FormatDegreeMinuteSecond(d1[8], out sRt);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                // The whole number is zero-padded to two digits, then joined by a colon to the
                // formatted d1 value. For example, d2[8] = 5 gives "05:" followed by sRt.
                sw = System.String.Format("{0:D2}", System.Convert.ToInt32(d2[8])) + ":" + sRt;
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 6);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);

                funs.FormatDegreeMinuteSecond(d1[9], out sRt);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                sw = System.String.Format("{0:D2}", System.Convert.ToInt32(d2[9])) + ":" + sRt;
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 7);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);

                funs.FormatDegreeMinuteSecond(d1[10], out sRt);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                sw = System.String.Format("{0:D2}", System.Convert.ToInt32(d2[10])) + ":" + sRt;
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 8);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);


                funs.FormatDegreeMinuteSecond(d1[11], out sRt);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                sw = System.String.Format("{0:D2}", System.Convert.ToInt32(d2[11])) + ":" + sRt;
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 9);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);

                funs.FormatDegreeMinuteSecond(d1[12], out sRt);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                sw = System.String.Format("{0:D2}", System.Convert.ToInt32(d2[12])) + ":" + sRt;
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 10);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);


                // The last column converts the htDeg entry to double and formats it with the
                // rounding hour-minute-second helper, rather than the degree formatter used in the
                // five columns before it.
                funs.FormatHourMinuteSecondRound(System.Convert.ToDouble(htDeg[i]), out sRt);
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.TextFamily25;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                sw = sRt;
                Grid.SetRow(txt, ri); Grid.SetColumn(txt, 11);
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                txt.Text = sw;
                g1.Children.Add(txt);
            }
            // Without SolidLine, the table's outline and group dividers are drawn as separate
            // rules. With SolidLine, only the wrapping border below draws the outline.
            if (!SolidLine)
            {
                // Vertical rules go on the right edge of columns 1, 3, 5 and 11. These close off
                // the three name/number pairs and the table's right side.
                int[] iarr = { 1, 3, 5, 11 };
                for (int j = 0; j < iarr.Length; j++)
                {

                    bd = new Border();
                    bd.BorderThickness = new Thickness(1, 0, 0, 0);
                    bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    bd.HorizontalAlignment = HorizontalAlignment.Right;
                    bd.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(bd, 0); Grid.SetColumn(bd, iarr[j]);
                    // ri + 1 is the total row count (13), so each vertical rule runs from the
                    // header row through the last month row.
                    Grid.SetRowSpan(bd, ri + 1);
                    g1.Children.Add(bd);
                }

                // This rule is the left edge of column 0, completing the outline that the
                // column-11 rule closes on the right.
                bd = new Border();
                bd.BorderThickness = new Thickness(1, 0, 0, 0);
                bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bd.HorizontalAlignment = HorizontalAlignment.Left;
                bd.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(bd, 0); Grid.SetColumn(bd, 0);
                Grid.SetRowSpan(bd, ri + 1);
                g1.Children.Add(bd);

                // Top edge of the header row across all columns. Together with the earlier bottom
                // rule, it boxes the header row.
                bd = new Border();
                bd.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                bd.CornerRadius = new CornerRadius(BorderRadius);
                bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bd.HorizontalAlignment = HorizontalAlignment.Stretch;
                bd.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(bd, 0); Grid.SetColumn(bd, 0);
                Grid.SetColumnSpan(bd, 12);
                g1.Children.Add(bd);


                // This rule is placed in the last data row (row ri) with bottom alignment, so it
                // draws the table's bottom edge.
                bd = new Border();
                bd.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                bd.CornerRadius = new CornerRadius(BorderRadius);
                bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bd.HorizontalAlignment = HorizontalAlignment.Stretch;
                bd.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(bd, ri); Grid.SetColumn(bd, 0);
                Grid.SetColumnSpan(bd, 12);
                g1.Children.Add(bd);

                //End Rows - End Columns
            }

            // b1 always wraps the grid. Only under SolidLine does it get a visible one-unit border
            // with rounded corners; otherwise it carries no border settings.
            Border b1 = new Border();
            if (SolidLine)
            {

                b1.BorderThickness = new Thickness(1, 1, 1, 1);
                b1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                b1.CornerRadius = new CornerRadius(BorderRadius);
            }
            // AddRangeRowRules receives iend + 1, which is 10, along with 1 and the last row index
            // ri.
            int iend = 9;

            AddRangeRowRules(ref g1, 1, iend + 1, ri);
            // This helper runs in both line modes, so its rules are added whether or not SolidLine
            // is set. It is given the column list and the full row count ri + 1.
            AddVerticalRulesAt(ref g1, 0, new int[] { 1, 3, 4, 5, 6, 7, 8 }, ri + 1);

            // The nesting order is grid inside border, border inside Viewbox, and Viewbox inside
            // the outer grid on Page. The Viewbox therefore scales the border and the table
            // together.
            b1.Child = g1;
            vb.Child = b1;
            gd.Children.Add(vb);
            Page.Children.Add(gd);
            // The global active set is cleared only after the ephemeris data has been read and the
            // block added to Page, so later code does not keep this fixed set.
            DallaRa.GlobalFunction.ActiveSet = null;

        }

        #endregion



    }
}

/*
 * Builds one printed page that tabulates sunrise and sunset times for seven fixed Indian cities
 * over two consecutive months, and adds it to Page. The month pair comes from MonthOffset2. Each
 * city's times come from a Panchang call made after that city is set as GlobalFunction.ActiveSet,
 * and the per-city results are merged by date into one wide DataTable. A WPF Grid of fifteen
 * columns (the day, then a sunrise/sunset pair per city) is filled row by row: a title, city
 * headers, a caption at each month change and one row per date, with rule lines drawn as Border
 * elements. The grid is wrapped in a Border and a filling Viewbox inside a positioned one-cell
 * Grid, so it stretches over the page area given by the arguments.
 */
namespace Horoscope
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Text;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media.Effects;
    using DallaRa;

    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the sunrise/sunset table in the area described by the four margins and the
        /// width/height pair, and returns nothing. Its only output is the Grid added to
        /// Page.Children at the very end. Along the way it overwrites the shared font-size fields,
        /// Latitudes and GlobalFunction.ActiveSet, so code that reads those after this call sees
        /// the values this page left behind.
        /// </summary>
        private void BuildSunTimesGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // ScaleX, ScaleY and the Scale helpers are read only after ComputeScale has been given
            // this page's width and height, so every scaled size below follows this page's
            // dimensions.
            StartPage();
            BaseOffset      = 0;
            ComputeScale(width, height);
            // Only left and top pass through the scale helpers. The right and bottom margins reach
            // gv.Margin exactly as the caller passed them.
            double scaledLeft = ScaleHorizontal(unscaledLeft);
            double scaledTop = ScaleVertical(top);
            // The font scale is the smaller of ScaleX and ScaleY, so text fits whichever direction is
            // the tighter one.
            double fontScale = ScaleX;
            // For example, ScaleX 1.25 and ScaleY 0.8 give fontScale 0.8, because the tighter
            // vertical direction wins.
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // Chart types 0 and 11 use the base sizes. Every other type uses a slightly larger
            // small font and a smaller title and cell font, all multiplied by the same scale fontScale.
            if (ChartType != 0 & ChartType != 11)
            {
                // Each size is truncated toward zero by the int cast. With made-up inputs
                // ValueBaseSize + Padding = 12 and fontScale 0.8, this branch gives CellFontSize
                // (12 - 1) * 0.8 = 8.8, stored as 8, while the branch below gives 12 * 0.8 = 9.6,
                // stored as 9. TitleFontSize uses the same formula in both branches; only the
                // other three sizes differ.
                SmallFontSize2 = (int)((BaseSize + 2 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((TitleBaseSize - 2 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            }
            new CalculationHelpers();
            // gt is the table itself. Column 0 holds the day of the month and columns 1 to 14 form
            // seven sunrise/sunset pairs, one per city, in the same order as the columns of dt
            // further down.
            Grid gt = new Grid();
            // gt gets the same nominal size as gv below. The Viewbox then scales it to whatever
            // space gv's cell provides.
            gt.Width  = width * WidthScale;
            gt.Height = height * HeightScale;
            ColumnDefinition c;
            c       = new ColumnDefinition();
            // Column widths are fixed units times ScaleX: 31 for the day, then 43 and 44
            // alternating for each sunrise and sunset column. Before scaling, that totals 31 + 7 ×
            // (43 + 44) = 640 units.
            c.Width = new GridLength(31 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(43 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(44 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(43 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(44 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(43 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(44 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(43 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(44 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(43 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(44 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(43 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(44 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(43 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            c       = new ColumnDefinition();
            c.Width = new GridLength(44 * ScaleX);
            gt.ColumnDefinitions.Add(c);
            // k starts at -1 and is incremented right after every RowDefinition is added, so it
            // always holds the index of the grid's last row. Every Grid.SetRow and row span below
            // relies on this, so the add/increment pairs must stay together.
            TextBlock tx = null;
            int       k  = -1;
            // gv is a one-cell grid that places the table on the page through its margin. vb, a
            // Viewbox with Stretch.Fill, sits in that cell and scales the table to fill it,
            // stretching width and height independently, so the aspect ratio of gt is not
            // preserved.
            Grid      gv = new Grid();
            gv.RowDefinitions.Add(new RowDefinition());
            gv.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            gv.Margin              = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            gv.Width               = width * WidthScale;
            gv.Height              = height * HeightScale;
            gv.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch             = System.Windows.Media.Stretch.Fill;
            // Latitudes first holds the expanded PrnSunRisePlaceNm resource, one entry per city
            // column pair in the header row. It is reused further down for the two sub-header
            // labels.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSunRisePlaceNm"), ref LanguageResources);
            DateTime z;
            // The first month is 2 * MonthOffset2 months after January 2001, so each step of the
            // offset moves the page by two months. For example, MonthOffset2 = 3 gives nm = 6 and
            // z = 1 July 2001, and the page covers July and August. The year is always derived
            // from 2001 plus this month count.
            int      nm = 2 * MonthOffset2;
            z = new DateTime(2001, 1, 1);
            z = z.AddMonths(nm);
            int    c1  = 0;
            int    il  = 0;
            string faq = "";
            Border b1;
            int    rx = 9;
            // Rows 0 and 1 form the title band and keep the default star height. The title text
            // spans both rows and all fifteen columns and is centered in them.
            gt.RowDefinitions.Add(new RowDefinition());
            k++;
            gt.RowDefinitions.Add(new RowDefinition());
            k++;
            // All header text uses GlobalState.DefaultScheme.PrimaryBrushColor, while the data
            // cells further down use EntryForeground.
            tx                    = new TextBlock();
            tx.FontSize           = TitleFontSize;
            tx.FontFamily         = Fonts.zby;
            tx.FontWeight         = FontWeights.Bold;
            tx.Foreground         = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(tx, k - 1);
            Grid.SetRowSpan(tx, 2);
            Grid.SetColumn(tx, 0);
            Grid.SetColumnSpan(tx, 15);
            tx.HorizontalAlignment = HorizontalAlignment.Center;
            tx.VerticalAlignment   = VerticalAlignment.Center;
            // Only element 0 of the expanded header resource is shown.
            tx.Text                = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnSunRiseHeader"), ref LanguageResources)[0];
            gt.Children.Add(tx);
            // Row 2 holds the city names at a fixed height of 18 × ScaleY, unlike the star-sized
            // title and data rows.
            gt.RowDefinitions.Add(new RowDefinition());
            k++;
            gt.RowDefinitions[k].Height = new GridLength(18 * ScaleY);
            // il starts at -1 and steps by 2 before each use, so the names land at columns 1, 3, 5
            // and so on up to 13 for seven entries. Each name spans its city's sunrise and sunset
            // columns, and column 0 stays empty in this row.
            il                          = -1;
            for(int i = 0; i < Latitudes.Length; i++)
            {
                il += 2;
                tx                     = new TextBlock();
                tx.FontSize            = TitleFontSize2;
                tx.FontFamily          = Fonts.zby;
                tx.FontWeight          = FontWeights.Bold;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                Grid.SetColumnSpan(tx, 2);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = Latitudes[i];
                gt.Children.Add(tx);
            }
            // Row 3 is the sub-header row, also 18 × ScaleY high. Column 0 gets element 0 of the
            // PrnPanchRpt4 expansion, and each of the fourteen time columns gets element 1 or 2.
            gt.RowDefinitions.Add(new RowDefinition());
            k++;
            gt.RowDefinitions[k].Height = new GridLength(18 * ScaleY);
            tx                          = new TextBlock();
            tx.FontSize                 = SmallFontSize2;
            tx.FontFamily               = Fonts.zby;
            tx.Foreground               = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(tx, k);
            Grid.SetColumn(tx, 0);
            tx.HorizontalAlignment      = HorizontalAlignment.Center;
            tx.VerticalAlignment        = VerticalAlignment.Center;
            tx.Text                     = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0];
            gt.Children.Add(tx);
            // Latitudes is replaced by a two-element array here. The city names are no longer
            // needed because their row has already been built.
            Latitudes    = new string[2];
            Latitudes[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[1];
            Latitudes[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[2];
            il      = 0;
            // The loop runs exactly seven times and advances il twice per pass. Element 1
            // therefore goes to the odd columns 1 to 13 and element 2 to the even columns 2 to 14,
            // matching the sunrise-then-sunset order of each pair.
            for(int j = 0; j < 7; j++)
            {
                il++;
                tx           = new TextBlock();
                tx.FontSize  = SmallFontSize2;
                tx.FontFamily = Fonts.zby;
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = Latitudes[0];
                gt.Children.Add(tx);
                il++;
                tx            = new TextBlock();
                tx.FontSize   = SmallFontSize2;
                tx.FontFamily = Fonts.zby;
                tx.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = Latitudes[1];
                gt.Children.Add(tx);
            }
            // dt is the merged result: one row per date, with a string sunrise and sunset column
            // for each city. Its column order matches the grid's columns 0 to 14, which the
            // rendering pass relies on.
            DataTable dt = new DataTable();
            DataColumnCollection dcc = dt.Columns;
            dcc.AddRange(new DataColumn[]
            {
                new DataColumn("Date"            , typeof (string)),
                new DataColumn("Calcutta_SR"     , typeof (string)),
                new DataColumn("Calcutta_SS"     , typeof (string)),
                new DataColumn("Delhi_SR"        , typeof (string)),
                new DataColumn("Delhi_SS"        , typeof (string)),
                new DataColumn("Mumbai_SR"       , typeof (string)),
                new DataColumn("Mumbai_SS"       , typeof (string)),
                new DataColumn("Chennai_SR"      , typeof (string)),
                new DataColumn("Chennai_SS"      , typeof (string)),
                new DataColumn("Hyderabad_SR"    , typeof (string)),
                new DataColumn("Hyderabad_SS"    , typeof (string)),
                new DataColumn("Ujjain_SR"       , typeof (string)),
                new DataColumn("Ujjain_SS"       , typeof (string)),
                new DataColumn("Ahmedabad_SR"    , typeof (string)),
                new DataColumn("Ahmedabad_SS"    , typeof (string))
            });
            // psp performs the sunrise/sunset calculation. d is the month's first date passed to
            // it, d1 parses each returned date key, and s holds the city set up before each call.
            Panchang psp = new Panchang();
            DtType d1 = default(DtType), d = default(DtType);
            DateTime dx;
            SetClass s = new SetClass();
            Hashtable has;
            // Astronomy is created only while it is still null, so an instance made earlier is
            // reused.
            if(Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            has = new System.Collections.Hashtable();
            // dt1 to dt7 each hold one city's results, in the order of the if chain below: dt1 for
            // l2 = 0 through dt7 for l2 = 6. They are created once and never cleared, so after the
            // second month they contain the dates of both months.
            DataTable dt1 = new DataTable();
            DataColumnCollection dcc1 = dt1.Columns;
            dcc1.AddRange(new DataColumn[]
            {
                new DataColumn("Date"         , typeof (string)),
                new DataColumn("SR"           , typeof (string)),
                new DataColumn("SS"           , typeof (string))
            });
            DataTable dt2 = new DataTable();
            DataColumnCollection dcc2 = dt2.Columns;
            dcc2.AddRange(new DataColumn[]
            {
                new DataColumn("Date"         , typeof (string)),
                new DataColumn("SR"           , typeof (string)),
                new DataColumn("SS"           , typeof (string))
            });
            DataTable dt3 = new DataTable();
            DataColumnCollection dcc3 = dt3.Columns;
            dcc3.AddRange(new DataColumn[]
            {
                new DataColumn("Date"         , typeof (string)),
                new DataColumn("SR"           , typeof (string)),
                new DataColumn("SS"           , typeof (string))
            });
            DataTable dt4 = new DataTable();
            DataColumnCollection dcc4 = dt4.Columns;
            dcc4.AddRange(new DataColumn[]
            {
                new DataColumn("Date"         , typeof (string)),
                new DataColumn("SR"           , typeof (string)),
                new DataColumn("SS"           , typeof (string))
            });
            DataTable dt5 = new DataTable();
            DataColumnCollection dcc5 = dt5.Columns;
            dcc5.AddRange(new DataColumn[]
            {
                new DataColumn("Date"         , typeof (string)),
                new DataColumn("SR"           , typeof (string)),
                new DataColumn("SS"           , typeof (string))
            });
            DataTable dt6 = new DataTable();
            DataColumnCollection dcc6 = dt6.Columns;
            dcc6.AddRange(new DataColumn[]
            {
                new DataColumn("Date"         , typeof (string)),
                new DataColumn("SR"           , typeof (string)),
                new DataColumn("SS"           , typeof (string))
            });
            DataTable dt7 = new DataTable();
            DataColumnCollection dcc7 = dt7.Columns;
            dcc7.AddRange(new DataColumn[]
            {
                new DataColumn("Date"         , typeof (string)),
                new DataColumn("SR"           , typeof (string)),
                new DataColumn("SS"           , typeof (string))
            });
            // t1 is used only to format the raw times in r1 as text.
            TmType t1 = default(TmType);
            double[][] r1 = null;
            int l1, l2, c5;
            DataRow drn;
            DataRow[] dr;
            // l1 = 0 is the first month and l1 = 1 the second. dx is the first day of that month,
            // since z is always a first of the month.
            for(l1 = 0; l1 < 2; l1++)
            {
                dx = z.AddMonths(l1);
                // Each pass of the inner loop sets up one of the seven fixed cities and calculates
                // its times for the month starting at dx.
                for(l2 = 0; l2 < 7; l2++)
                {
                    // Every city gets the same date and time data: the first of the month,
                    // 12:00:00, zone 82:30E and TCor 0. Only the latitude, longitude and City
                    // string differ between the seven branches.
                    if(l2 == 0)
                    {
                        // A new SetClass is made for each city, so no field from the previous city
                        // carries over into this one.
                        s             = new SetClass();
                        s.DOB.Day     = dx.Day;
                        s.DOB.Month   = dx.Month;
                        s.DOB.Year    = dx.Year;
                        s.TOB.StrToTmType("12:00:00");
                        s.Latitude.StrToLatLongType("22:30N");
                        s.Longitude.StrToLatLongType("88:20E");
                        s.Zone.StrToLatLongType("82:30E");
                        s.City        = "Kolkata";
                        s.Country     = "India";
                        s.TCor        = 0;
                    }
                    else if(l2 == 1)
                    {
                        s             = new SetClass();
                        s.DOB.Day     = dx.Day;
                        s.DOB.Month   = dx.Month;
                        s.DOB.Year    = dx.Year;
                        s.TOB.StrToTmType("12:00:00");
                        s.Latitude.StrToLatLongType("28:39N");
                        s.Longitude.StrToLatLongType("77:13E");
                        s.Zone.StrToLatLongType("82:30E");
                        s.City        = "Delhi";
                        s.Country     = "India";
                        s.TCor        = 0;
                    }
                    else if(l2 == 2)
                    {
                        s             = new SetClass();
                        s.DOB.Day     = dx.Day;
                        s.DOB.Month   = dx.Month;
                        s.DOB.Year    = dx.Year;
                        s.TOB.StrToTmType("12:00:00");
                        s.Latitude.StrToLatLongType("18:58N");
                        s.Longitude.StrToLatLongType("72:50E");
                        s.Zone.StrToLatLongType("82:30E");
                        s.City        = "Mumbai";
                        s.Country     = "India";
                        s.TCor        = 0;
                    }
                    else if(l2 == 3)
                    {
                        s             = new SetClass();
                        s.DOB.Day     = dx.Day;
                        s.DOB.Month   = dx.Month;
                        s.DOB.Year    = dx.Year;
                        s.TOB.StrToTmType("12:00:00");
                        s.Latitude.StrToLatLongType("13:05N");
                        s.Longitude.StrToLatLongType("80:18E");
                        s.Zone.StrToLatLongType("82:30E");
                        s.City        = "Chennai";
                        s.Country     = "India";
                        s.TCor        = 0;
                    }
                    else if(l2 == 4)
                    {
                        s             = new SetClass();
                        s.DOB.Day     = dx.Day;
                        s.DOB.Month   = dx.Month;
                        s.DOB.Year    = dx.Year;
                        s.TOB.StrToTmType("12:00:00");
                        s.Latitude.StrToLatLongType("17:22N");
                        s.Longitude.StrToLatLongType("78:26E");
                        s.Zone.StrToLatLongType("82:30E");
                        s.City        = "Hyderabad";
                        s.Country     = "India";
                        s.TCor        = 0;
                    }
                    else if(l2 == 5)
                    {
                        s             = new SetClass();
                        s.DOB.Day     = dx.Day;
                        s.DOB.Month   = dx.Month;
                        s.DOB.Year    = dx.Year;
                        s.TOB.StrToTmType("12:00:00");
                        s.Latitude.StrToLatLongType("23:11N");
                        s.Longitude.StrToLatLongType("75:50E");
                        s.Zone.StrToLatLongType("82:30E");
                        s.City        = "Ujjain";
                        s.Country     = "India";
                        s.TCor        = 0;
                    }
                    else if(l2 == 6)
                    {
                        s             = new SetClass();
                        s.DOB.Day     = dx.Day;
                        s.DOB.Month   = dx.Month;
                        s.DOB.Year    = dx.Year;
                        s.TOB.StrToTmType("12:00:00");
                        s.Latitude.StrToLatLongType("23:03N");
                        s.Longitude.StrToLatLongType("72:40E");
                        s.Zone.StrToLatLongType("82:30E");
                        s.City        = "Ahmedabad";
                        s.Country     = "India";
                        s.TCor        = 0;
                    }
                    // s is not passed to either call below. Instead it is published as
                    // GlobalFunction.ActiveSet before them, and this order is kept for every city.
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = s;
                    Astronomy.SetAstroData();
                    // d is built from the DOB just set on s, so the panchang call starts from the
                    // same date that ActiveSet carries.
                    d.StrToDtType(s.DOB.DateToStr());
                    // The call returns a count c1. It fills has with date text for each index from
                    // 0 to c1 - 1 and r1 with a pair of times per index; index 0 of each pair is
                    // stored as SR and index 1 as SS.
                    c1 = psp.CallPanchSunRiseSunSet(d, out has, out r1);
                    // Only the table chosen by l2 is filled. The seven branches below are
                    // identical apart from their target table.
                    for(c5 = 0; c5 < c1; c5++)
                    {
                        if(l2 == 0)
                        {
                            drn = dt1.NewRow();
                            // The key is parsed and re-formatted with DateToStr before it is
                            // stored. The merge step's Select finds the row only if this stored
                            // text equals the raw has value.
                            d1.StrToDtType(has[c5].ToString());
                            drn["Date"] = d1.DateToStr();
                            // When GlobalFunction.OptCalculationMode is false, TimeStr formats the
                            // time; when it is true, TimeStrFull does. The flag is read separately
                            // for sunrise and for sunset.
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][0]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][0]);
                            }
                            drn["SR"] = faq ;
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][1]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][1]);
                            }
                            drn["SS"] = faq ;
                            // Rows are appended in the order the panchang call returned its
                            // indexes.
                            dt1.Rows.Add(drn);
                        }
                        else if(l2 == 1)
                        {
                            drn = dt2.NewRow();
                            d1.StrToDtType(has[c5].ToString());
                            drn["Date"] = d1.DateToStr();
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][0]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][0]);
                            }
                            drn["SR"] = faq ;
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][1]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][1]);
                            }
                            drn["SS"] = faq ;
                            dt2.Rows.Add(drn);
                        }
                        else if(l2 == 2)
                        {
                            drn = dt3.NewRow();
                            d1.StrToDtType(has[c5].ToString());
                            drn["Date"] = d1.DateToStr();
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][0]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][0]);
                            }
                            drn["SR"] = faq ;
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][1]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][1]);
                            }
                            drn["SS"] = faq ;
                            dt3.Rows.Add(drn);
                        }
                        else if(l2 == 3)
                        {
                            drn = dt4.NewRow();
                            d1.StrToDtType(has[c5].ToString());
                            drn["Date"] = d1.DateToStr();
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][0]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][0]);
                            }
                            drn["SR"] = faq ;
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][1]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][1]);
                            }
                            drn["SS"] = faq ;
                            dt4.Rows.Add(drn);
                        }
                        else if(l2 == 4)
                        {
                            drn = dt5.NewRow();
                            d1.StrToDtType(has[c5].ToString());
                            drn["Date"] = d1.DateToStr();
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][0]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][0]);
                            }
                            drn["SR"] = faq ;
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][1]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][1]);
                            }
                            drn["SS"] = faq ;
                            dt5.Rows.Add(drn);
                        }
                        else if(l2 == 5)
                        {
                            drn = dt6.NewRow();
                            d1.StrToDtType(has[c5].ToString());
                            drn["Date"] = d1.DateToStr();
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][0]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][0]);
                            }
                            drn["SR"] = faq ;
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][1]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][1]);
                            }
                            drn["SS"] = faq ;
                            dt6.Rows.Add(drn);
                        }
                        else if(l2 == 6)
                        {
                            drn = dt7.NewRow();
                            d1.StrToDtType(has[c5].ToString());
                            drn["Date"] = d1.DateToStr();
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][0]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][0]);
                            }
                            drn["SR"] = faq ;
                            if(!GlobalFunction.OptCalculationMode)
                            {
                                faq = t1.TimeStr(r1[c5][1]);
                            }
                            else
                            {
                                faq = t1.TimeStrFull(r1[c5][1]);
                            }
                            drn["SS"] = faq ;
                            dt7.Rows.Add(drn);
                        }
                    }
                }
                // Merge step, run once per month after all seven cities. c1 and has are the values
                // left by the last call (l2 = 6, Ahmedabad), so that city's date list drives the
                // merge. Each date is looked up in all seven tables and the first match supplies
                // its SR and SS. Every table therefore needs a row for every date in that list.
                for(l2 = 0; l2 < c1; l2++)
                {
                    // The merged row keeps the raw has text as its Date rather than the
                    // re-formatted value stored in the city tables.
                    drn = dt.NewRow();
                    // The filter compares the Date column with the raw has text written as a
                    // quoted string literal.
                    dr  = dt1.Select("Date='" + Convert.ToString(has[l2]) + "'");
                    drn["Date"]        = Convert.ToString(has[l2]);
                    drn["Calcutta_SR"] = dr[0]["SR"];
                    drn["Calcutta_SS"] = dr[0]["SS"];
                    dr                 = dt2.Select("Date='" + Convert.ToString(has[l2]) + "'");
                    drn["Delhi_SR"]    = dr[0]["SR"];
                    drn["Delhi_SS"]    = dr[0]["SS"];
                    dr                 = dt3.Select("Date='" + Convert.ToString(has[l2]) + "'");
                    drn["Mumbai_SR"]   = dr[0]["SR"];
                    drn["Mumbai_SS"]   = dr[0]["SS"];
                    dr                 = dt4.Select("Date='" + Convert.ToString(has[l2]) + "'");
                    drn["Chennai_SR"]  = dr[0]["SR"];
                    drn["Chennai_SS"]  = dr[0]["SS"];
                    dr                 = dt5.Select("Date='" + Convert.ToString(has[l2]) + "'");
                    drn["Hyderabad_SR"] = dr[0]["SR"];
                    drn["Hyderabad_SS"] = dr[0]["SS"];
                    dr                  = dt6.Select("Date='" + Convert.ToString(has[l2]) + "'");
                    drn["Ujjain_SR"]    = dr[0]["SR"];
                    drn["Ujjain_SS"]    = dr[0]["SS"];
                    dr                  = dt7.Select("Date='" + Convert.ToString(has[l2]) + "'");
                    drn["Ahmedabad_SR"] = dr[0]["SR"];
                    drn["Ahmedabad_SS"] = dr[0]["SS"];
                    dt.Rows.Add(drn);
                }
            }
            // month starts at 0, which no parsed month equals, so the first row always opens a
            // month section. mn is the first row of the current section for the vertical rules. It
            // starts at 2 so the first set of rules covers the header rows 2 and 3.
            int month = 0;
            // These are the columns whose right edge gets a vertical rule: column 0 after the day,
            // and the sunset column of each of the first six city pairs. Column 14's right edge is
            // drawn by the outer frame or by the edge lines further down.
            int[] no = new int[] {0, 2, 4, 6, 8, 10, 12};
            int mn = 2;
            for(int i = 0; i < dt.Rows.Count; i++)
            {
                // d is reused here to read each merged row's date. A change of d.Month marks the
                // start of a new month section.
                d.StrToDtType(dt.Rows[i]["Date"].ToString());
                if(month != d.Month)
                {
                    // This closes the previous section: first a rule under the current last row k,
                    // then vertical rules from mn down to k with a span of k + 1 - mn. On the
                    // first month change k = 3 and mn = 2, so the span is 2 and covers the city
                    // and sub-header rows.
                    b1                      = new Border();
                    b1.BorderThickness      = new Thickness(0, 0.5, 0, 0);
                    b1.CornerRadius         = new CornerRadius(BorderRadius);
                    b1.BorderBrush          = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                    b1.HorizontalAlignment  = HorizontalAlignment.Stretch;
                    b1.VerticalAlignment    = VerticalAlignment.Bottom;
                    Grid.SetRow(b1, k);
                    Grid.SetColumn(b1, 0);
                    Grid.SetColumnSpan(b1, 15);
                    gt.Children.Add(b1);
                    for(int i1 = 0; i1 < no.Length; i1++)
                    {
                        b1                     = new Border();
                        // Each vertical rule is a Border with only a 0.5-wide left edge, aligned
                        // to the right of its column, so the line falls on the boundary with the
                        // next column.
                        b1.BorderThickness     = new Thickness(0.5, 0, 0, 0);
                        b1.BorderBrush         = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                        b1.HorizontalAlignment = HorizontalAlignment.Right;
                        b1.VerticalAlignment   = VerticalAlignment.Stretch;
                        Grid.SetRow(b1, mn);
                        Grid.SetColumn(b1, no[i1]);
                        Grid.SetRowSpan(b1, k + 1 - mn);
                        gt.Children.Add(b1);
                    }
                    month = d.Month;
                    // A month caption row of 18 × ScaleY is added. mn then moves to the row after
                    // it, where this month's data begins, and a rule is placed along that row's
                    // top.
                    gt.RowDefinitions.Add(new RowDefinition());
                    k++;
                    gt.RowDefinitions[k].Height = new GridLength(18 * ScaleY);
                    tx                          = new TextBlock();
                    tx.FontSize                 = TitleFontSize2;
                    // The month caption uses Fonts.zbp, while the other headings use Fonts.zby.
                    tx.FontFamily               = Fonts.zbp;
                    tx.FontWeight               = FontWeights.Bold;
                    tx.Foreground               = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    Grid.SetRow(tx, k);
                    Grid.SetColumn(tx, 0);
                    Grid.SetColumnSpan(tx, 15);
                    tx.HorizontalAlignment      = HorizontalAlignment.Center;
                    tx.VerticalAlignment        = VerticalAlignment.Center;
                    // d.Month ranges from 1 to 12, so MonthNames is indexed from 0 to 11.
                    tx.Text                     = MonthNames[month - 1];
                    gt.Children.Add(tx);
                    mn                          = k + 1;
                    b1                          = new Border();
                    b1.BorderThickness          = new Thickness(0, 0.5, 0, 0);
                    b1.CornerRadius             = new CornerRadius(BorderRadius);
                    b1.BorderBrush              = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                    b1.HorizontalAlignment      = HorizontalAlignment.Stretch;
                    b1.VerticalAlignment        = VerticalAlignment.Top;
                    // Row mn does not exist yet when this rule is assigned to it. It becomes valid
                    // once the data row below is added.
                    Grid.SetRow(b1, mn);
                    Grid.SetColumn(b1, 0);
                    Grid.SetColumnSpan(b1, 15);
                    gt.Children.Add(b1);
                }
                // Each date gets one data row with the default star height, so all data rows share
                // equally whatever height is left after the fixed 18 × ScaleY rows.
                gt.RowDefinitions.Add(new RowDefinition());
                k++;
                il               = 0;
                tx               = new TextBlock();
                tx.FontSize      = CellFontSize;
                tx.FontFamily    = Fonts.zdx;
                tx.Foreground    = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                // Only the day of the month is shown, padded to two digits (5 becomes "05"); the
                // month name appears in the caption row.
                tx.Text                = String.Format("{0:D2}", d.Day);
                gt.Children.Add(tx);
                // The remaining fourteen cells are written left to right in dt's column order. il
                // moves one column per cell, ending at 14 with Ahmedabad's sunset.
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Calcutta_SR"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Calcutta_SS"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Delhi_SR"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Delhi_SS"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Mumbai_SR"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Mumbai_SS"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Chennai_SR"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Chennai_SS"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Hyderabad_SR"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Hyderabad_SS"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Ujjain_SR"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Ujjain_SS"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Ahmedabad_SR"].ToString();
                gt.Children.Add(tx);
                il                     = il + 1;
                tx                     = new TextBlock();
                tx.FontSize            = CellFontSize;
                tx.FontFamily          = Fonts.zdx;
                tx.Foreground          = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                Grid.SetRow(tx, k);
                Grid.SetColumn(tx, il);
                tx.HorizontalAlignment = HorizontalAlignment.Center;
                tx.VerticalAlignment   = VerticalAlignment.Center;
                tx.Text                = dt.Rows[i]["Ahmedabad_SS"].ToString();
                gt.Children.Add(tx);
            }
            // After the last data row, the final month section gets its vertical rules here,
            // because the in-loop block closes a section only when the next month begins. If both
            // months had 31 rows, mn would be 37 and k 67, giving a span of 67 + 1 - 37 = 31.
            for(int i = 0; i < no.Length; i++)
            {
                b1                     = new Border();
                b1.BorderThickness     = new Thickness(0.5, 0, 0, 0);
                b1.BorderBrush         = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                b1.HorizontalAlignment = HorizontalAlignment.Right;
                b1.VerticalAlignment   = VerticalAlignment.Stretch;
                Grid.SetRow(b1, mn);
                Grid.SetColumn(b1, no[i]);
                Grid.SetRowSpan(b1, k + 1 - mn);
                gt.Children.Add(b1);
            }
            // Horizontal rules along the top and bottom of row 2 frame the city-name row.
            b1                         = new Border();
            b1.BorderThickness         = new Thickness(0, 0.5, 0, 0);
            b1.CornerRadius            = new CornerRadius(BorderRadius);
            b1.BorderBrush             = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
            b1.HorizontalAlignment     = HorizontalAlignment.Stretch;
            b1.VerticalAlignment       = VerticalAlignment.Top;
            Grid.SetRow(b1, 2);
            Grid.SetColumn(b1, 0);
            Grid.SetColumnSpan(b1, 15);
            gt.Children.Add(b1);
            b1                         = new Border();
            b1.BorderThickness         = new Thickness(0, 0.5, 0, 0);
            b1.CornerRadius            = new CornerRadius(BorderRadius);
            b1.BorderBrush             = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
            b1.HorizontalAlignment     = HorizontalAlignment.Stretch;
            b1.VerticalAlignment       = VerticalAlignment.Bottom;
            Grid.SetRow(b1, 2);
            Grid.SetColumn(b1, 0);
            Grid.SetColumnSpan(b1, 15);
            gt.Children.Add(b1);
            // A rule at the bottom of the last row k closes the table underneath the final date.
            b1                         = new Border();
            b1.BorderThickness         = new Thickness(0, 0.5, 0, 0.5);
            b1.CornerRadius            = new CornerRadius(BorderRadius);
            b1.BorderBrush             = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
            b1.HorizontalAlignment     = HorizontalAlignment.Stretch;
            b1.VerticalAlignment       = VerticalAlignment.Bottom;
            Grid.SetRow(b1, k);
            Grid.SetColumn(b1, 0);
            Grid.SetColumnSpan(b1, 15);
            gt.Children.Add(b1);
            // Without the outer border, the left and right page edges are drawn as single vertical
            // lines from row 2 down. With BordersEnabled set, b2 draws a full rounded box instead.
            if(!BordersEnabled)
            {
                b1                     = new Border();
                b1.BorderThickness     = new Thickness(0.5, 0, 0.5, 0);
                b1.BorderBrush         = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                b1.HorizontalAlignment = HorizontalAlignment.Left;
                b1.VerticalAlignment   = VerticalAlignment.Stretch;
                Grid.SetRow(b1, 2);
                Grid.SetColumn(b1, 0);
                Grid.SetRowSpan(b1, k + 1);
                gt.Children.Add(b1);
                b1                     = new Border();
                b1.BorderThickness     = new Thickness(0.5, 0, 0.5, 0);
                b1.BorderBrush         = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                b1.HorizontalAlignment = HorizontalAlignment.Right;
                b1.VerticalAlignment   = VerticalAlignment.Stretch;
                Grid.SetRow(b1, 2);
                Grid.SetColumn(b1, 14);
                Grid.SetRowSpan(b1, k + 1);
                gt.Children.Add(b1);
            }
            // b2 wraps the table in every case. Only when BordersEnabled is set does it draw a
            // rounded frame one unit thick.
            Border b2 = new Border();
            if(BordersEnabled)
            {
                b2.BorderThickness     = new Thickness(1, 1, 1, 1);
                b2.BorderBrush         = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                b2.CornerRadius        = new CornerRadius(BorderRadius);
            }
            // The helper calls run last, when k is the index of the final row. They receive the
            // grid by ref together with k + 1, k and the fixed row and column indexes shown.
            rx = 9;
            AddVerticalRules(ref gt, 4, k + 1, rx);
            AddRowRules(ref gt, new int[] {1, 2, 3}, rx + 1, 3);
            AddRangeRowRules(ref gt, 5, rx + 1, k);
            AddVerticalRulesAt(ref gt, 3, new int[] {17, 20, 23}, 1);
            // The element tree is assembled here: gt inside b2, b2 inside the Viewbox, and the
            // Viewbox inside gv. gv joins the page only at the final Add.
            b2.Child     = gt;
            vb.Child     = b2;
            gv.Children.Add(vb);
            Page.Children.Add(gv);
        }
    }
}

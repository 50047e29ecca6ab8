/*
 * Builds one printed page with a table of Moon degrees for the year StartYear, using DallaRa for
 * the numbers and WPF grids for the layout. For the length of the build, a settings object with
 * fixed date, time, place and zone is put into the shared GlobalFunction.ActiveSet, and it is
 * cleared at the end. The table gets a title with the Samvat year, a line of time-zone text and
 * two header rows. After those come data rows that each hold up to seven consecutive ephemeris
 * entries, then dividing rules, all wrapped in a border and a Viewbox that is added to Page. The
 * two helper methods turn a day value plus the zone into local hours and move an hour into the
 * next day; both read ActiveSet, so they need a set assigned.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Collections;
using DallaRa;

namespace Horoscope
{

    //
    // UserControl Printing Panchang
    //
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Adds the zone as a fraction of a day (dZone / 360, so 360 zone units make one whole day)
        /// to theTime, keeps only the fractional part and scales it to hours, giving a value in [0,
        /// 24). Example: theTime 10.25 with dZone 90 gives 10.5, fraction 0.5, 12 hours. A negative
        /// sum still works because Math.Floor rounds down, so -0.25 gives fraction 0.75, 18 hours.
        /// theTime is passed by ref but is not changed.
        /// </summary>
        private double ComputeLocalHours(ref double theTime)
        { // return decimal hour
            double ptimeFull = (theTime + 
                                  DallaRa.GlobalFunction.ActiveSet.dZone / 360.0) - 
                             Math.Floor(theTime + DallaRa.GlobalFunction.ActiveSet.dZone / 360.0);
            double ptime = ptimeFull * 24.0;
            return ptime;
        }

        /// <summary>
        /// Computes the local hour of theTimeBas the same way ComputeLocalHours does. It adds 24 to
        /// phour only when phour is earlier than that hour and the base lies in the first half of
        /// its local day (fraction below 0.5). Example: a base fraction of 0.25 gives 6 hours, so
        /// phour 3 becomes 27. With a base fraction of 0.6, phour is left alone even when it is
        /// smaller.
        /// </summary>
        private void AdjustToNextDay(double theTimeBas, ref double phour)
        { // move the hour into the next day when it lies before the base time
            double pdyp = Math.Floor(theTimeBas + DallaRa.GlobalFunction.ActiveSet.dZone / 360.0);

            if ((phour < ((((theTimeBas + (DallaRa.GlobalFunction.ActiveSet.dZone / 360.0)) - pdyp) * 24.0))) && ((theTimeBas + DallaRa.GlobalFunction.ActiveSet.dZone / 360.0) - Math.Floor(theTimeBas + DallaRa.GlobalFunction.ActiveSet.dZone / 360.0) < 0.5))
            {
                phour = phour + 24.0;
            }
        }

        //
        // page with Moon ephemeris of the year
        // 
        private void BuildPanchangPage6(double left, double right, double top, double bot, 
                      double width, double height)
        {
            // Builds the whole page in one pass. Row and column indexes are fixed by the order in
            // which rows are added, so sections must keep this order.
            double theLeft = left;
            double theRight = right;
            double theBot = bot;

            StartPage();
            ComputeScale(width, height);
            BaseOffset = 0;

            double pchtLeft = ScaleHorizontal(theLeft);
            double pchtTop = ScaleVertical(top);

            // Fonts use the smaller of the two scales so that text fits in both directions. For
            // example, ScaleX 1.2 and ScaleY 0.9 give 0.9.
            double scale = ScaleX;

            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            //
            SmallFontSize2 =
                (int)((BaseSize + Padding) * scale);
            // Each size adds Padding to its base and scales the sum, and the int cast truncates.
            // For example, base 10, Padding 2 and scale 0.9 give 10.8, which is stored as 10.
            HeaderFontSize =
                (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize =
                (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 =
                (int)((TitleBaseSize + Padding) * scale);

            CellFontSize =
                (int)((ValueBaseSize + Padding) * scale);
            // TitleFontSize alone leaves Padding out, so it comes out smaller than HeaderFontSize
            // for the same base.
            TitleFontSize =
                (int)(HeaderFontBase * scale);

            DallaRa.Panchang p = new DallaRa.Panchang();
            DallaRa.DtType d = default(DallaRa.DtType);
            // All three parts come from January 1 of StartYear, so d is always day 1, month 1. The
            // DateTime constructor throws ArgumentOutOfRangeException when StartYear is outside 1
            // to 9999.
            d.Day = new System.DateTime(StartYear, 1, 1).Day;
            d.Month = new System.DateTime(StartYear, 1, 1).Month;
            d.Year = new System.DateTime(StartYear, 1, 1).Year;

            DallaRa.SetClass S = new DallaRa.SetClass();
            S.DOB = d;
            // The table is computed for these fixed literal time, latitude, longitude and zone
            // values. TCor of zero adds no correction to the time line below.
            S.TOB.StrToTmType("05:30:00");
            S.Latitude.StrToLatLongType("28:39N");
            S.Longitude.StrToLatLongType("82:30E");
            S.Zone.StrToLatLongType("82:30E");
            S.TCor = 0.0;
            S.PlanetDegreeCalcFlag = false;
            // ActiveSet is shared static state. This method reads it later for dZone and TOB, and
            // it is set back to null as the last step.
            DallaRa.GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.ActiveSet = S;

            // The Astronomy object is created once and kept. SetAstroData is still called on every
            // build.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            Astronomy.SetAstroData();

            System.Collections.Hashtable rdt = null;
            System.Collections.Hashtable rde = null;
            System.Collections.Hashtable rdo = null;
            System.Collections.Hashtable rdc = null;
            System.Collections.Hashtable rdn = null;

            int Value = 0;
            // Value receives the Samvat year for d and is used only in the title.
            p.CallForSamvat(d, out Value);

            // Returns the entry count. Each Hashtable is read with keys 0 to rcount - 1: rdt holds
            // DtType dates, rde the degrees passed to FormatDegreeMinuteSecond, rdo and rdc
            // numbers shown as two digits, and rdn an index into SignNames3.
            int rcount =
                p.CallEphemeriesNationalCalendarMoonDegree(
                    d,
                    out rdt,
                    out rde,
                    out rdo,
                    out rdc,
                    out rdn);

            CalculationHelpers fmt = new CalculationHelpers();

            Grid Grid_Top = new Grid();
            Grid_Top.Width = width * WidthScale;
            Grid_Top.Height = height * HeightScale;
            // There are eleven columns: 0 for the month name, 1 for the day, 2 for the sign name,
            // 3 for the rdc number and 4 to 10 for a row's seven values. The widths total 640
            // units times ScaleX. Every ColumnSpan of 11 below, and dof + 1, depend on this count.
            ColumnDefinition Col = new ColumnDefinition();
            //
            // Ephemeris margins, (Date), (Moon Degree), (Time) row of print page

            Col.Width = new GridLength(41 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(30 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(41 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(30 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(71 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(71 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(71 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(71 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(71 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(71 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);
            Col = new ColumnDefinition();
            Col.Width = new GridLength(72 * ScaleX);
            Grid_Top.ColumnDefinitions.Add(Col);

            string Pln = "";
            TextBlock Text;
            // pR is the index of the last added row. Each section adds a RowDefinition and then
            // increments pR, so the title is row 0, the time line row 1, the column titles row 2,
            // the units row 3, and data starts at row 4.
            int pR = -1;
            //---------------------------------
            // every print page by zoom
            Grid Grid_Page = new Grid();
            Grid_Page.RowDefinitions.Add(new RowDefinition());
            Grid_Page.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox pViewbox1 = new Viewbox();

            // Left and top are converted through ScaleHorizontal/ScaleVertical, while right and bottom are used as
            // given.
            Grid_Page.Margin = new Thickness(
                pchtLeft,
                pchtTop,
                theRight,
                theBot);
            Grid_Page.Width = width * WidthScale;
            Grid_Page.Height = height * HeightScale;
            Grid_Page.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(pViewbox1, 0);
            Grid.SetColumn(pViewbox1, 0);
            pViewbox1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the fixed-size table to the viewbox in each direction
            // independently, so its aspect ratio can change.
            pViewbox1.Stretch = System.Windows.Media.Stretch.Fill;
            //---------------------------------------------------
            // Title
            Grid_Top.RowDefinitions.Add(new RowDefinition());
            pR++;
            // Only the title row gets a fixed height. The other rows keep the default star height
            // and share the remaining height equally.
            Grid_Top.RowDefinitions[pR].Height = new GridLength(20 * ScaleY);

            Run W;

            int wAROW = TitleFontSize;
            // Runs set in TextFamily25 use wAROW, which is 3 smaller than the title size unless
            // ChartType is 0 or 11.
            if (ChartType != 0 && ChartType != 11) wAROW = (TitleFontSize - 3);

            Text = new TextBlock();
            Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(Text, pR);
            Grid.SetColumn(Text, 0);
            Grid.SetColumnSpan(Text, 11);
            Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Text.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            W = new Run();
            W.FontSize = TitleFontSize;
            W.FontFamily = Fonts.TextFamily09;
            W.FontWeight = System.Windows.FontWeights.Bold;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The title joins segment 0 of one resource template, Separator, segment 3 of another,
            // and the year of d.
            W.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[0] +
                     " " +
                     Separator + " " +
                     GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +
                     " " + d.Year;
            Text.Inlines.Add(W);

            W = new Run();
            W.FontSize = wAROW;
            W.FontFamily = Fonts.TextFamily25;
            W.FontWeight = System.Windows.FontWeights.Bold;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            W.Text = " (";
            Text.Inlines.Add(W);
            //
            // Samvat
            //
            W = new Run();
            W.FontSize = TitleFontSize;
            W.FontFamily = Fonts.TextFamily09;
            W.FontWeight = System.Windows.FontWeights.Bold;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Example: Value 2080 gives "2080", Separator, and "2081".Substring(2), which is "81".
            // Substring(2) throws when Value + 1 has fewer than two characters.
            W.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " +
                     Value.ToString() + Separator + (Value + 1).ToString().Substring(2);
            Text.Inlines.Add(W);

            W = new Run();
            W.FontSize = wAROW;
            W.FontFamily = Fonts.TextFamily25;
            W.FontWeight = System.Windows.FontWeights.Bold;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            W.Text = ")";
            Text.Inlines.Add(W);

            // 
            // Title End
            //
            Grid_Top.Children.Add(Text);
            //
            //================================================
            //
            // Local, Universal Time - Line

            Grid_Top.RowDefinitions.Add(new RowDefinition());
            pR++;

            double HourCorectionLocal = DallaRa.GlobalFunction.ActiveSet.dZone / 15.0;

            fmt.FormatDegreeMinuteSecond(HourCorectionLocal, out Pln);

            // Converts TOB to universal time by taking the decimal hours, subtracting the zone in
            // hours (dZone / 15) and adding TCor. Example: 05:30:00 is 5.5, and with dZone 75 the
            // result is 5.5 - 5 + 0 = 0.5. FormatMinuteSecondOffset writes the result into Pln,
            // which starts the time line.
            double passedHour = DallaRa.GlobalFunction.ActiveSet.TOB.Hour +
                                 DallaRa.GlobalFunction.ActiveSet.TOB.Minute / 60.0 +
                                 DallaRa.GlobalFunction.ActiveSet.TOB.Second / 3600.0 -
                                 (DallaRa.GlobalFunction.ActiveSet.dZone / 15.0) + DallaRa.GlobalFunction.ActiveSet.TCor;

            fmt.FormatMinuteSecondOffset(passedHour, out Pln);

            string tz;

            tz = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[1];

            // tz takes segment 1 for a TOB before noon and segment 2 from 12:00 on. The fixed
            // 05:30 set above takes segment 1.
            if (DallaRa.GlobalFunction.ActiveSet.TOB.Hour >= 12)
            {
                tz = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[2];
            }
            
            wAROW =  HeaderFontSize;
            if (ChartType != 0 && ChartType != 11) wAROW =  (HeaderFontSize - 3);

            Text = new TextBlock();
            Text.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(Text, pR);
            Grid.SetColumn(Text, 0);
            Grid.SetColumnSpan(Text, 11);
            Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Text.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            W = new Run();
            W.FontSize = wAROW;
            W.FontFamily = Fonts.TextFamily25;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            W.Text = Pln + " ";
            Text.Inlines.Add(W);

            W = new Run();
            W.FontSize = HeaderFontSize;
            W.FontFamily = Fonts.TextFamily06;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            W.Text = TimeUnitLabels[0];
            Text.Inlines.Add(W);

            W = new Run();
            W.FontSize = wAROW;
            W.FontFamily = Fonts.TextFamily25;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The line reads Pln, the unit label, "U.T.,", the TOB text, tz and "IST", in that
            // order.
            W.Text = " U.T., " + DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStr();
            Text.Inlines.Add(W);

            W = new Run();
            W.FontSize = HeaderFontSize;
            W.FontFamily = Fonts.TextFamily06;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            W.Text = " " + tz;
            Text.Inlines.Add(W);

            W = new Run();
            W.FontSize = wAROW;
            W.FontFamily = Fonts.TextFamily25;
            W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            W.Text = " IST";
            Text.Inlines.Add(W);
            
            Grid_Top.Children.Add(Text);
            //
            //================================================
            //
            Grid_Top.RowDefinitions.Add(new RowDefinition());
            // The third row is added first, so pR - 1 points at the time line. The border below
            // has no child, sits at the bottom of that row and spans all 11 columns, which makes
            // it a rule under the line.
            pR++;

            Border Wbor = new Border();
            Wbor.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            Wbor.CornerRadius = new CornerRadius(BorderRadius);
            Wbor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            Wbor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Wbor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(Wbor, pR - 1);
            Grid.SetColumn(Wbor, 0);
            Grid.SetColumnSpan(Wbor, 11);
            Grid_Top.Children.Add(Wbor);

            //
            //=====================================================
            //
            // column titles
            Latitudes = new string[] {  GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0] ,
                                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[5]};
            // The Latitudes field is reassigned to hold the two group titles placed over columns 0
            // to 1 and 2 to 3.
            Text = new TextBlock();
            Text.FontSize = HeaderFontSize;
            Text.FontFamily = Fonts.TextFamily08;
            Text.FontWeight = System.Windows.FontWeights.Bold;
            Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(Text, pR);
            Grid.SetColumn(Text, 0);
            Grid.SetColumnSpan(Text, 2);
            Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Text.Text = Latitudes[0];
            Grid_Top.Children.Add(Text);

            Text = new TextBlock();
            Text.FontSize = HeaderFontSize;
            Text.FontFamily = Fonts.TextFamily08;
            Text.FontWeight = System.Windows.FontWeights.Bold;
            Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(Text, pR);
            Grid.SetColumn(Text, 2);
            Grid.SetColumnSpan(Text, 2);
            Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Text.Text = Latitudes[1];
            Grid_Top.Children.Add(Text);
            // 7-day
            for (int j = 1; j < 8; j++)
            {
                // j from 1 to 7 maps to columns 4 to 10 and to WeekdayNames[0] to [6], so
                // WeekdayNames needs at least seven entries.
                Text = new TextBlock();
                Text.FontSize = HeaderFontSize;
                Text.FontFamily = Fonts.TextFamily08;
                Text.FontWeight = System.Windows.FontWeights.Bold;
                Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(Text, pR);
                Grid.SetColumn(Text, j + 3);
                Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Text.Text = WeekdayNames[j - 1];
                Grid_Top.Children.Add(Text);
            }
            //
            //=====================================================
            //
            Grid_Top.RowDefinitions.Add(new RowDefinition());
            pR++;
            //
            // Names < Degree
            Text = new TextBlock();
            Text.FontSize = HeaderFontSize;
            Text.FontFamily = Fonts.TextFamily08;
            Text.FontWeight = System.Windows.FontWeights.Bold;
            Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(Text, pR);
            Grid.SetColumn(Text, 2);
            Grid.SetColumnSpan(Text, 2);
            Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[6];
            Grid_Top.Children.Add(Text);

            for (int j = 1; j < 8; j++)
            {
                // Uses the same column mapping as the weekday titles. Each cell shows segment 5 of
                // a resource template followed by degree and minute marks.
                Text = new TextBlock();
                Grid.SetRow(Text, pR);
                Grid.SetColumn(Text, j + 3);
                Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Text.Margin = new Thickness(BorderPadLeft, 0.0, BorderPadRight, 0.0);

                W = new Run();
                W.FontSize = HeaderFontSize;
                W.FontFamily = Fonts.TextFamily08;
                W.FontWeight = System.Windows.FontWeights.Bold;
                W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                W.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[5];
                Text.Inlines.Add(W);

                W = new Run();
                W.FontSize = HeaderFontSize;
                W.FontFamily = Fonts.TextFamily25;
                W.FontWeight = System.Windows.FontWeights.Bold;
                W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                W.Text = "  ˚    '";
                Text.Inlines.Add(W);
                Grid_Top.Children.Add(Text);
            }
            //-----------------------
            // ephemerides part
            //---------------------
            string pDat = "";
            string pmDate = "";
            string pPln = "";
            string pmPln = "";
            DtType curDay = new DtType();
            // dof + 1 is 11, the column count, and is passed to the rule helpers.
            int dof = 10;
            for (int r = 0; r < rcount; r++)
            {
                // Each pass builds one row from up to seven consecutive entries starting at r. The
                // inner loop moves r forward, so passes do not match entries one to one.
                Grid_Top.RowDefinitions.Add(new RowDefinition());
                pR++;
                Pln = "";
                //
                curDay = (DtType)rdt[r];
                // AlternateMonthNames is indexed by Month - 1, so January uses index 0.
                pmDate = AlternateMonthNames[curDay.Month - 1].ToString();
                // Pln was just set to "", so pmPln is only the sign name.
                pmPln = SignNames3[Convert.ToInt32(rdn[r])] + Pln;
                // The month name is printed only on the first row of each month. pDat is updated
                // only after the cells, at the second comparison, so that comparison still sees
                // the change.
                if (pDat != pmDate)
                {
                    Text = new TextBlock();
                    Text.FontSize = SmallFontSize2;
                    Text.FontFamily = Fonts.TextFamily05;
                    Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(Text, pR);
                    Grid.SetColumn(Text, 0);
                    Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Text.Text = pmDate + " ";
                    Grid_Top.Children.Add(Text);
               }

               // The sign name is printed only when it differs from the previous row's. pPln is
               // updated at once, and because it starts as "" the first data row always prints it.
               if (pPln != pmPln)
                {
                    pPln = pmPln;
                    Text = new TextBlock();
                    Text.FontSize = SmallFontSize2;
                    Text.FontFamily = Fonts.TextFamily05;
                    Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(Text, pR);
                    Grid.SetColumn(Text, 2);
                    Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Text.Text = pmPln + " ";
                    Grid_Top.Children.Add(Text);
                }

                Text = new TextBlock();
                Text.FontSize = CellFontSize;
                Text.FontFamily = Fonts.TextFamily25;
                Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(Text, pR);
                Grid.SetColumn(Text, 1);
                Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Text.Text = curDay.Day.ToString();
                Grid_Top.Children.Add(Text);

                // weekday
                Text = new TextBlock();
                Grid.SetRow(Text, pR);
                Grid.SetColumn(Text, 3);
                Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

                W = new Run();
                W = new Run();
                W.FontFamily = Fonts.TextFamily25;
                // The rdc number is padded to two digits, so 7 becomes "07".
                W.Text = string.Format("{0:D2}", Convert.ToInt32(rdc[r])).ToString();
                W.FontSize = CellFontSize;
                W.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Text.Inlines.Add(W);
                Grid_Top.Children.Add(Text);

                // 7 values per row
                int s = r;
                string sH = "";
                int sJ = 1;
                // s walks through entries r, r + 1, and so on, one entry per column from 4 to 10.
                for (int j = 1; j < 8; j++)
                {

                    fmt.FormatDegreeMinuteSecond(Convert.ToDouble(rde[s]), out Pln);

                    Text = new TextBlock();
                    Text.FontSize = CellFontSize;
                    Text.FontFamily = Fonts.TextFamily25;
                    Text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    Grid.SetRow(Text, pR);
                    Grid.SetColumn(Text, j + 3);
                    Text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Text.Margin = new Thickness(0.0, 0.0, 4.0, 0.0);

                    if (sJ == 0)
                    {
                        Text.Text = sH + string.Format("{0:D2}", Convert.ToInt32(rdo[s])) + ":" + Pln;
                    }
                    else
                    {
                        // The cell shows rdo as two digits, a colon, then the formatted degree of
                        // the same entry. For example, rdo 3 gives "03:" followed by Pln.
                        Text.Text = string.Format("{0:D2}", Convert.ToInt32(rdo[s])) + ":" + Pln;
                    }

                    Grid_Top.Children.Add(Text);
                    // After the loop, r = s - 1 and the outer r++ make the next row start at the
                    // first unused entry. With rcount 10, the first row uses entries 0 to 6. The
                    // second uses 7 to 9, breaks at s = 10, and sets r = 9, so the outer loop ends
                    // after two rows.
                    s++;
                    sJ++;
                    // Stopping here keeps rde and rdo from being read at rcount or beyond. A final
                    // short row leaves its remaining value columns empty.
                    if (s >= rcount)
                    {
                        break;
                    }
                }//j<8
                //
                // continue with the next unused value
                //
                r = s - 1;

                // On a month change, a top-only 0.25 border is placed at the bottom of the
                // previous row and spans all columns, dividing one month from the next. On the
                // first data row, that previous row is the units row. Otherwise AddRangeRowRules
                // gets the previous row, the column count and the current row.
                if (pDat != pmDate)
                {
                    pDat = pmDate;
                    Wbor = new Border();
                    Wbor.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    Wbor.CornerRadius = new CornerRadius(BorderRadius);
                    Wbor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    Wbor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Wbor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    Grid.SetRow(Wbor, pR - 1);
                    Grid.SetColumn(Wbor, 0);
                    Grid.SetColumnSpan(Wbor, 11);
                    Grid_Top.Children.Add(Wbor);
                }
                else
                {
                    AddRangeRowRules(ref Grid_Top, pR - 1, dof + 1, pR);
                }
            }//r
            //-------------------------------
            // panchang border
            // vertical lines
            //
            if (!BordersEnabled)
            {
                // These vertical lines are drawn only without the outer frame. Each one is 1 unit
                // wide at the right edge of column 1, 3 or 10, and column 10 is the table's right
                // edge. They start at row 2 and span pR - 1 rows, which reaches the last row: with
                // pR 8 they cover rows 2 to 8.
                int[] pcp = new int[] { 1, 3, 10};
                for (int j = 0; j < pcp.Length; j++)
                {
                    Wbor = new Border();
                    // Group division
                    Wbor.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                    Wbor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    Wbor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Wbor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(Wbor, 2);
                    Grid.SetColumn(Wbor, pcp[j]);
                    Grid.SetRowSpan(Wbor, pR - 1);
                    Grid_Top.Children.Add(Wbor);
                }

                // Left edge of column 0, over the same rows, so the sides of the table are closed.
                Wbor = new Border();
                Wbor.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                Wbor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                Wbor.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                Wbor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(Wbor, 2);
                Grid.SetColumn(Wbor, 0);
                Grid.SetRowSpan(Wbor, pR - 1);
                Grid_Top.Children.Add(Wbor);
                //
                // Hline
                Wbor = new Border();
                // A rule under the last data row closes the bottom of the table.
                Wbor.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
                Wbor.CornerRadius = new CornerRadius(BorderRadius);
                Wbor.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                Wbor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Wbor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(Wbor, pR);
                Grid.SetColumn(Wbor, 0);
                Grid.SetColumnSpan(Wbor, 11);
                Grid_Top.Children.Add(Wbor);
                //
            }
            // 
            // Border, Grid
            //
            Border WB = new Border();

            // The outer frame is drawn only when BordersEnabled is set. Otherwise WB has zero thickness and
            // the rules above stand in for it.
            if (BordersEnabled)
            {
                WB.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                WB.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                WB.CornerRadius = new CornerRadius(BorderRadius);
            }
            //ephemeris
            int[] pcpj = new int[] { 1, 2};
            // These helpers are called in both border modes: AddRowRules with columns 1 and 2,
            // count 11 and row 2, then AddVerticalRulesAt from row 3 to pR.
            AddRowRules(ref Grid_Top, pcpj, dof + 1, 2);
            //
            AddVerticalRulesAt(ref Grid_Top, 3, new int[] { 1, 3, 4, 5, 6, 7, 8, 9 }, pR);

            // The nesting is Grid_Top inside WB, inside the Viewbox, inside Grid_Page, so the
            // viewbox scales the frame together with the table.
            WB.Child = Grid_Top;
            pViewbox1.Child = WB;
            //
            Grid_Page.Children.Add(pViewbox1);
            Page.Children.Add(Grid_Page);

            // Clears the shared set so that later code does not see these fixed settings.
            // ComputeLocalHours and AdjustToNextDay need ActiveSet assigned again before use.
            DallaRa.GlobalFunction.ActiveSet = null;
        }
    }//class
}//namespace Horoscope

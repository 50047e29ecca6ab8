/*
 * Builds one printed month page as a WPF table. A header row of localized headings comes first,
 * then one row per entry from Panchang.CallPanchang4Report, with each cell taken by row index from
 * the fifteen hashtables that call outputs. The last column comes from a transit query against the
 * LeoMaster database, read forward day by day; the SNo counter soo means each row scans only
 * records after those already consumed. Flags such as FirstDayDone, ctya and LalCount2 carry from
 * one row to the next, so rows must be built in order. A temporary SetClass is
 * GlobalFunction.ActiveSet while the page is built.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections;
using System.Data.SQLite;
using System.Data;
using DallaRa;
using MessageBox = System.Windows.MessageBox;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// L, T, R and B give the margin of the page area, and W and H give its size. Only L and T
        /// pass through ToPageX and ToPageY; R and B go into the margin unchanged. The table is
        /// sized W * WidthScale by H * HeightScale, and the method appends its result to Page
        /// instead of returning it.
        /// </summary>
        private void RenderMonthPage(double L, double R, double T, double B, double W, double H)
        {
            double t, l, r, b;
            double FontFactor;

            l = L;
            t = T;
            r = R;
            b = B;

            BaseOffset = 0;

            // Called before anything reads ScaleX or ScaleY. The column widths, the header height
            // and the font sizes below all read those values after this line.
            ComputeScale(W, H);

            // Only the left and top offsets are converted to page coordinates here. The right and
            // bottom values keep the caller's units when they reach gridj's margin.
            l = ToPageX(l);
            t = ToPageY(t);

            // Fonts scale by the smaller of Factor and ScaleY, so text does not outgrow short
            // rows. The int cast truncates: with Factor 1.5, ScaleY 1.15 and a base sum of 10,
            // the size is 11, not 11.5.
            FontFactor = ScaleX;
            if (ScaleX > ScaleY)
            {
                FontFactor = ScaleY;
            }
            // Each size adds Padding to its base value before scaling. SmallFontSize2 uses
            // BaseSize plus two and serves the headings and label runs. CellFontSize serves the
            // numeric runs such as day numbers, degree strings and transit times.
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * FontFactor);
            TitleFontSize = (int)((TitleBaseSize + Padding) * FontFactor);
            TitleFontSize2 = (int)((TitleBaseSize2 + Padding) * FontFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * FontFactor);

            // The fifteen tables stay null until CallPanchang4Report fills them through its out
            // parameters further down, so none of them may be read before that call.
            Panchang PanchangObj = new Panchang();
            Hashtable HProp0 = null, HProp1 = null, HProp2 = null, HProp3 = null, HProp4 = null, HProp5 = null, HProp6 = null, HProp7 = null;
            Hashtable HProp8 = null, HProp9 = null, HProp10 = null, HProp11 = null, HProp12 = null, HProp13 = null, HProp14 = null;
            CalculationHelpers Calc = new CalculationHelpers();

            //////////////////////////////////// PAKshA

            Grid gridi = new Grid();
            // gridi is the visible table. Its eight columns are sized in base units times ScaleX:
            // 22, 20, 32, 56, 58, 49, 49 and 34, which sum to 320. With ScaleX 1.5 the columns add
            // up to 480 units, while the grid's own width is W * WidthScale.
            gridi.Width = W * WidthScale;
            gridi.Height = H * HeightScale;
            ColumnDefinition columndef;
            // Columns are filled as follows: 0 holds the day number, 1 the weekday, 2 sign text
            // from HProp11 or HProp13, 3 the paksha name with HProp3 and HProp4, 4 the nakshatra,
            // 5 the yoga, 6 the karan, and 7 the transit time or sign.
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(22 * ScaleX);
            gridi.ColumnDefinitions.Add(columndef);
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(20 * ScaleX);                      // Date Day
            gridi.ColumnDefinitions.Add(columndef);
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(32 * ScaleX);
            gridi.ColumnDefinitions.Add(columndef);
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(56 * ScaleX);
            gridi.ColumnDefinitions.Add(columndef);
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(58 * ScaleX);
            gridi.ColumnDefinitions.Add(columndef);
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(49 * ScaleX);
            gridi.ColumnDefinitions.Add(columndef);
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(49 * ScaleX);
            gridi.ColumnDefinitions.Add(columndef);
            columndef = new ColumnDefinition();
            columndef.Width = new GridLength(34 * ScaleX);
            gridi.ColumnDefinitions.Add(columndef);

            
            // r0 is the index of the last row added. Starting at -1, it becomes 0 for the header,
            // so data entry s lands in row s + 1. After the loop, r0 + 1 is the row count used for
            // every full-height span.
            int r0 = -1;


            // gridj is the positioned outer cell. It carries the page margin and the same size as
            // gridi, and holds one Viewbox. Because the Viewbox uses Stretch.Fill, the bordered
            // table is scaled in both directions to exactly fill gridj.
            Grid gridj = new Grid();
            gridj.RowDefinitions.Add(new RowDefinition());
            gridj.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox tempvb = new Viewbox();
            gridj.Margin = new Thickness(l, t, r, b);
            gridj.Width = W * WidthScale;
            gridj.Height = H * HeightScale;
            gridj.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(tempvb, 0);
            Grid.SetColumn(tempvb, 0);
            tempvb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tempvb.Stretch = Stretch.Fill;

            // Each label array is indexed by the integer stored in the matching hashtable:
            // DayLabel by HProp1, YogaLabel by HProp7, KaranLabel by HProp9 and NakshatraLabel by
            // HProp5. MonthLabel is indexed by the month number minus one.
            string[] DayLabel = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("DayNm2"), ref LanguageResources);
            string[] YogaLabel = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("YogaNm2"), ref LanguageResources);
            string[] KaranLabel = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("KaranNm2"), ref LanguageResources);
            string[] NakshatraLabel = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("NakshatraNm2"), ref LanguageResources);

            string[] PakshaLabel = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("TablesPakshaNm"), ref LanguageResources);
            string[] MonthLabel = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("PrnPanchMonthNm"), ref LanguageResources);

            // Each heading is picked by a fixed index out of an expanded resource string. If a
            // string has fewer segments than the index asks for, the array access throws
            // IndexOutOfRangeException before any row is built.
            string[] SymbolHeadings = new string[6];
            SymbolHeadings[0] = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("Mah"), ref LanguageResources)[0]; // Month
            SymbolHeadings[1] = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("lGhatak"), ref LanguageResources)[1]; // Dt Day
            SymbolHeadings[2] = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5]; // Suraj
            SymbolHeadings[3] = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[0]; // Tithi
            SymbolHeadings[4] = GlobalState.ExpandTemplateSegments((string)LanguageResources.GetString("TevaCommonStr"), ref LanguageResources)[10]; // Nakshatra
            SymbolHeadings[5] = PlanetNames[2]; // Chandrama
            // Latitudes is a member, not a local, so the headings stay assigned to it after the
            // method returns. The header cells below read the headings through it.
            Latitudes = SymbolHeadings;

            // The month shown is January of Year moved forward ChartMonth months. For example,
            // ChartMonth 4 gives 1 May, and ChartMonth 0 gives January. StartD therefore always
            // holds the first day of the month.
            DateTime TempDate = new DateTime((int)Year, 1, 1);
            TempDate = TempDate.AddMonths(ChartMonth);
            DtType StartD = new DtType();
            StartD.Day = TempDate.Day;
            StartD.Month = TempDate.Month;
            StartD.Year = TempDate.Year;

            TextBlock text;
            int ColCount;
            ColCount = 0;
            string StrTmp;

            int DataMax = 9;
 
            int NumDays = 0;

            bool FirstDayDone = false;
            // Header //////////////
            gridi.RowDefinitions.Add(new RowDefinition());
            // The header is row 0, with a fixed height of 20 * ScaleY. Data rows added later keep
            // the default star height and split the remaining height equally, so a month with more
            // entries gets shorter rows.
            r0++;
            gridi.RowDefinitions[0].Height = new GridLength(20 * ScaleY);

            ColCount = 0;
            Border BorderCell;

            // A background in the heading colour fills the header row. The span of 10 is larger
            // than the eight columns, and the Grid clamps it to all of them.
            BorderCell = new Border();
            BorderCell.BorderThickness = new Thickness(0, .25, 0, .25);
            BorderCell.Background = new SolidColorBrush(ChartData.ChartColors.RecHeadingCollor);
            BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            BorderCell.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(BorderCell, r0);
            Grid.SetColumn(BorderCell, ColCount);
            Grid.SetColumnSpan(BorderCell, 10);
            gridi.Children.Add(BorderCell);
            

            ////////////////// MOnthName
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.Font1Name;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, r0);
            Grid.SetColumn(text, ColCount);
            Grid.SetColumnSpan(text, 2);
            text.Margin = new Thickness(0, 0, 2, 0);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = MonthLabel[StartD.Month - 1];
            gridi.Children.Add(text);

            ColCount++;
            ColCount++;
            
            // The remaining headings fill columns 2 to 7, in order from Latitudes[0] to
            // Latitudes[5]. ColCount advances after each one and is reset to 0 once the header row
            // is complete.
            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.Font1Name;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, r0);
            Grid.SetColumn(text, ColCount);
            text.Margin = new Thickness(0, 0, 1, 0);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = Latitudes[0];
            gridi.Children.Add(text);

            ColCount++;

            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.Font1Name;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, r0);
            Grid.SetColumn(text, ColCount);
            text.Margin = new Thickness(0, 0, 1, 0);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = Latitudes[1];
            gridi.Children.Add(text);

            ColCount++;

            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.Font1Name;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, r0);
            Grid.SetColumn(text, ColCount);
            text.Margin = new Thickness(0, 0, 4, 0);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = Latitudes[2];
            gridi.Children.Add(text);

            ColCount++;

            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.Font1Name;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, r0);
            Grid.SetColumn(text, ColCount);
            text.Margin = new Thickness(0, 0, 4, 0);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = Latitudes[3];
            gridi.Children.Add(text);

            ColCount++;

            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.Font1Name;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, r0);
            Grid.SetColumn(text, ColCount);
            text.Margin = new Thickness(0, 0, 4, 0);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = Latitudes[4];
            gridi.Children.Add(text);

            ColCount++;

            text = new TextBlock();
            text.FontSize = SmallFontSize2;
            text.FontFamily = Fonts.Font1Name;
            text.FontWeight = FontWeights.Bold;
            text.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(text, r0);
            Grid.SetColumn(text, ColCount);
            text.Margin = new Thickness(0, 0, 4, 0);
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            text.Text = Latitudes[5];
            gridi.Children.Add(text);
            ColCount = 0;




            ///////////////////////////////////////////////////////////////////////////////////////////////


            string sqlll;
            DataTable tt;
            int nCount;

            // A fresh SetClass for the first of the month at 05:30:00 is built before SetAstroData
            // runs. Its latitude, longitude and zone are written to strings from
            // GlobalFunction.MaleSet and parsed back into the new set. TCor is zero.
            SetClass AstrSetNew = new SetClass();
            AstrSetNew.DOB = StartD;
            AstrSetNew.TOB.StrToTmType("05:30:00");
            AstrSetNew.Latitude.StrToLatLongType(GlobalFunction.MaleSet.Latitude.LatLongToStrFull());
            AstrSetNew.Longitude.StrToLatLongType(GlobalFunction.MaleSet.Longitude.LatLongToStrFull());
            AstrSetNew.Zone.StrToLatLongType(GlobalFunction.MaleSet.Zone.LatLongToStrFull());
            AstrSetNew.TCor = 0;
            AstrSetNew.PlanetDegreeCalcFlag = false;
            // The new set becomes GlobalFunction.ActiveSet before Astronomy.SetAstroData is
            // called, and it is set back to null at the end of the method. Any code reading
            // ActiveSet during the render sees this set.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = AstrSetNew;
            // The Astronomy instance is created on first use and then kept in the member for later
            // pages. SetAstroData runs on every call, so each page uses the set installed just
            // above.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            Astronomy.SetAstroData();
            DtType TDtType = new DtType();
            TDtType.Day = TempDate.Day;
            TDtType.Month = TempDate.Month;
            TDtType.Year = TempDate.Year;

            // Noon is used as the time of day for converting both the start date and the end date
            // to day values. The same TTmType is reset to noon again inside the loop.
            TmType TTmType = new TmType();
            TTmType.StrToTmType("12:00:00");
            double StartSunRise = Astronomy.SunRise(Astronomy.Days(TDtType, TTmType));

            // The end date is one month after the start, plus one day. For a May page that is 1
            // June plus one day, which is 2 June. The query window therefore reaches past the last
            // day's sunrise, whose cutoff StartTm lies later than that sunrise.
            DateTime EdTime = TempDate.AddMonths(1);
            EdTime = EdTime.AddDays(1);
            TDtType = new DtType();
            TDtType.Day = EdTime.Day;
            TDtType.Month = EdTime.Month;
            TDtType.Year = EdTime.Year;

            double EndSunRise = Astronomy.SunRise(Astronomy.Days(TDtType, TTmType));
            double StartTm = 0;
            // The query keeps rows whose date lies strictly between the two sunrise values,
            // ordered by Sno. The loop below relies on that order, and it reads the SNo, date and
            // Value columns of each row.
            sqlll = @"select * from TransitmasterRec1_2000 where date>" + StartSunRise + @" and date<" + EndSunRise + @" order by Sno";
            tt = DBModule.GetDataTable(sqlll, "LeoMaster", true);




            /////////////////////////

            nCount = PanchangObj.CallPanchang4Report(StartD, out HProp0, out HProp1, out HProp2, out HProp3, out HProp4, out HProp5, out HProp6, out HProp7, out HProp8, out HProp9, out HProp10, out HProp11, out HProp12, out HProp13, out HProp14);
            CalculationHelpers.UpdateFebruaryDays(StartD.Year);
            NumDays = CalculationHelpers.MonthDays[StartD.Month];
            StrTmp = "";
            FirstDayDone = false;
            // Start state for the loop. LalCount2 at -1 means no earlier transit group exists, so
            // the first group seen can never count as a change. LastRowDate at 0 is only read if a
            // change is found at the first row of a later day's selection.
            int TCount = 0;
            string[] DataVal = null;
            int LalCount1 = -1;
            int LalCount2 = -1;
            double LastRowDate = 0;
            // Arial Narrow is used for the numeric runs: the HProp3 digits, degree strings, the
            // dash placeholders and the transit times.
            FontFamily MasaFont1 = new FontFamily("Arial Narrow");
            TextBlock text1;
            Run run;
            // soo holds the SNo of the transit record where the last change was found, and each
            // day's scan selects only records above it. ctya is set to 1 when HProp11 sign text is
            // written in column 2, and cleared when HProp13 text follows, possibly on a later row.
            int soo = 0;
            int ctya = 0;
            // Hashtable lookups with an absent key return null, and Convert turns null into 0. So
            // at s = 0 the comparisons with s - 1 see 0, and on the last row the lookups at s + 1
            // also see 0.
            for (int s = 0; s < nCount; s++)
            {
                gridi.RowDefinitions.Add(new RowDefinition());
                r0++;
                ColCount = 0;
                text1 = new TextBlock();
                text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                text1.FontWeight = FontWeights.Bold;
                text1.HorizontalAlignment = HorizontalAlignment.Center;
                text1.VerticalAlignment = VerticalAlignment.Center;

                // The day number is shown as two digits, for example 7 as "07". Day 1 sets
                // FirstDayDone, which forces the paksha name into column 3 of this row. A row that
                // repeats the previous day's number shows an empty cell.
                if (HProp0.Contains(s))
                {
                    StrTmp = string.Format("{0:D2}", Convert.ToInt32(HProp0[s]));
                    if (Convert.ToInt32(HProp0[s]) == 1)
                    {
                        FirstDayDone = true;
                    }
                    else
                    {
                        FirstDayDone = false;
                    }
                    if (s > 0)
                    {
                        if (Convert.ToInt32(HProp0[s]) == Convert.ToInt32(HProp0[s - 1]))
                        {
                            StrTmp = "";
                        }
                    }
                }
                else
                {
                    StrTmp = "";
                }
                run = new Run();
                run.FontFamily = Fonts.FontNormal1;
                run.Text = StrTmp;
                run.FontSize = CellFontSize;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                text1.Inlines.Add(run);

                // Column 0 is a filled Border holding the text, so the heading colour shades the
                // whole cell and not only the text.
                BorderCell = new Border();
                BorderCell.Background = new SolidColorBrush(ChartData.ChartColors.RecHeadingCollor);
                BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                BorderCell.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(BorderCell, r0);
                Grid.SetColumn(BorderCell, ColCount);


                BorderCell.Child = text1;
                gridi.Children.Add(BorderCell);
                ColCount++;





                text1 = new TextBlock();
                text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                text1.Margin = new Thickness(0, 0, 3, 0);
                text1.FontWeight = FontWeights.Bold;
                text1.HorizontalAlignment = HorizontalAlignment.Right;
                text1.VerticalAlignment = VerticalAlignment.Center;
                // The weekday label is DayLabel at index HProp1[s]. Blanking for a repeated row
                // compares HProp0, not HProp1, so the weekday appears once per day number.
                if (HProp1.Contains(s))
                {
                    StrTmp = DayLabel[Convert.ToInt32(HProp1[s])];
                    if (s > 0)
                    {
                        if (Convert.ToInt32(HProp0[s]) == Convert.ToInt32(HProp0[s - 1]))
                        {
                            StrTmp = "";
                        }
                    }
                }
                else
                {
                    StrTmp = "";
                }
                run = new Run();
                run.FontFamily = Fonts.FontBold1;
                run.Text = StrTmp;
                run.FontSize = SmallFontSize2;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                text1.Inlines.Add(run);
                BorderCell = new Border();
                BorderCell.Background = new SolidColorBrush(ChartData.ChartColors.RecHeadingCollor);
                BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                BorderCell.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(BorderCell, r0);
                Grid.SetColumn(BorderCell, ColCount);
                BorderCell.Child = text1;
                gridi.Children.Add(BorderCell);

               

                // A hairline in the row-separator colour is drawn across the columns when the day
                // changes to 6, 11, 16, 21 or 26. These are the days where the day number mod 5 is
                // 1, above 1 and below 30, so 31 gets no line. Rows 0 and 1 are skipped.
                if (s > 1)
                {
                    if (Convert.ToInt32(HProp0[s]) % 5 == 1 && Convert.ToInt32(HProp0[s]) > 1 && Convert.ToInt32(HProp0[s]) < 30 && Convert.ToInt32(HProp0[s - 1]) != Convert.ToInt32(HProp0[s]))
                    {
                        BorderCell = new Border();
                        BorderCell.BorderThickness = new Thickness(0, 0, 0, .25);
                        BorderCell.CornerRadius = new CornerRadius(BorderRadius);
                        BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RowSeparatorColor);
                        BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        BorderCell.VerticalAlignment = VerticalAlignment.Top;

                        Grid.SetRow(BorderCell, r0);
                        Grid.SetColumn(BorderCell, 0);
                        Grid.SetColumnSpan(BorderCell, DataMax);
                        gridi.Children.Add(BorderCell);
                    }
                }

                // Rows whose HProp4 value is nonzero fill columns 2 and 3 from their own entries.
                // Rows where it is zero, or where HProp4 has no entry, take the else branch, which
                // reads the next row's values.
                if (Math.Abs(Convert.ToDouble(HProp4[s])) > 0)
                {
                    if (HProp11.Contains(s))
                    {
                        if (HProp3.Contains(s))
                        {
                            // The && binds before the ||, so the sign text appears either when
                            // HProp3 becomes 1 on this row or on a first-of-month row. Otherwise
                            // column 2 gets an empty run here.
                            if (Convert.ToInt32(HProp3[s]) == 1 && Convert.ToInt32(HProp3[s]) != Convert.ToInt32(HProp3[s - 1]) || FirstDayDone)
                            {
                                if (Convert.ToInt32(HProp12[s]) > 0)
                                {
                                    // The HProp12 number is appended only when it is positive. For
                                    // example, HProp11 = 3 and HProp12 = 2 give SignNames3[3]
                                    // followed by "2", and HProp12 = 0 gives SignNames3[3] alone.
                                    StrTmp = SignNames3[Convert.ToInt32(HProp11[s])] + HProp12[s].ToString();
                                }
                                else
                                {
                                    StrTmp = SignNames3[Convert.ToInt32(HProp11[s])];
                                }
                                ctya = 1;
                            }
                            else
                            {
                                StrTmp = "";
                            }

                        }
                        else
                        {
                            StrTmp = "";
                        }
                    }
                    else
                    {
                        StrTmp = "";
                    }

                    // This TextBlock is placed directly in the grid without a Border, so it has no
                    // background. Any later bordered cell in column 2 of the same row is drawn
                    // over it.
                    text1 = new TextBlock();
                    text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(text1, r0);
                    Grid.SetColumn(text1, 2);
                    text1.Margin = new Thickness(0, 0, 2, 0);
                    text1.HorizontalAlignment = HorizontalAlignment.Right;
                    text1.VerticalAlignment = VerticalAlignment.Center;

                    run = new Run();
                    run.FontFamily = Fonts.FontBold1;
                    run.Text = StrTmp;
                    run.FontSize = SmallFontSize2;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    text1.Inlines.Add(run);
                    gridi.Children.Add(text1);


                    // When sign text was shown on an earlier row and this row's column 2 came out
                    // empty, the HProp13 and HProp14 pair is written in its place as a filled
                    // cell. ctya then clears, so the pair is shown once per HProp11 entry.
                    if (ctya == 1 && StrTmp == "")
                    {
                        if (HProp13.Contains(s))
                        {
                            if (HProp3.Contains(s))
                            {

                                // The three alternatives together mean that the day number,
                                // HProp3, or both changed from the previous row. Only a row where
                                // both stay the same falls to the else branch.
                                if (Convert.ToInt32(HProp0[s]) != Convert.ToInt32(HProp0[s - 1]) && Convert.ToInt32(HProp3[s]) == Convert.ToInt32(HProp3[s - 1]) || Convert.ToInt32(HProp0[s]) == Convert.ToInt32(HProp0[s - 1]) && Convert.ToInt32(HProp3[s]) != Convert.ToInt32(HProp3[s - 1]) || (Convert.ToInt32(HProp0[s]) != Convert.ToInt32(HProp0[s - 1]) && Convert.ToInt32(HProp3[s]) != Convert.ToInt32(HProp3[s - 1])))
                                {


                                    if (Convert.ToInt32(HProp14[s]) > 0)
                                    {
                                        StrTmp = SignNames3[Convert.ToInt32(HProp13[s])] + HProp14[s].ToString();
                                    }
                                    else
                                    {
                                        StrTmp = SignNames3[Convert.ToInt32(HProp13[s])];
                                    }
                                    ctya = 0;

                                    text1 = new TextBlock();
                                    text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                    text1.Margin = new Thickness(0, 0, 2, 0);
                                    text1.HorizontalAlignment = HorizontalAlignment.Right;
                                    text1.VerticalAlignment = VerticalAlignment.Center;

                                    BorderCell = new Border();
                                    BorderCell.Background = new SolidColorBrush(ChartData.ChartColors.RecHeadingCollor);
                                    BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    BorderCell.VerticalAlignment = VerticalAlignment.Stretch;

                                    Grid.SetRow(BorderCell, r0);
                                    Grid.SetColumn(BorderCell, 2);

                                    run = new Run();
                                    run.FontFamily = Fonts.FontBold1;
                                    run.Text = StrTmp;
                                    run.FontSize = SmallFontSize2;
                                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                    text1.Inlines.Add(run);

                                    BorderCell.Child = text1;
                                    gridi.Children.Add(BorderCell);
                                }
                                else
                                {
                                    StrTmp = "";
                                }
                            }
                            else
                            {
                                StrTmp = "";
                            }

                        }
                        else
                        {
                            StrTmp = "";
                        }
                    }


                    // In this branch HProp4 is already known to be nonzero, so StrTmp becomes
                    // HProp3 as two digits whenever HProp3 has an entry. For example, 9 becomes
                    // "09".
                    if (HProp4.Contains(s))
                    {
                        if (Math.Abs(Convert.ToDouble(HProp4[s])) > 0)
                        {
                            if (HProp3.Contains(s))
                            {
                                StrTmp = string.Format("{0:D2}", Convert.ToInt32(HProp3[s]));
                            }
                            else
                            {
                                StrTmp = "";
                            }
                        }
                        else
                        {
                            StrTmp = "";
                        }
                    }
                    else
                    {
                        StrTmp = "";
                    }

                    // ColCount is only counted here; every cell from column 2 onward is placed by
                    // a fixed column number, not by ColCount.
                    ColCount++;
                    text1 = new TextBlock();
                    text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    Grid.SetRow(text1, r0);
                    Grid.SetColumn(text1, 3);
                    text1.Margin = new Thickness(0, 0, 2, 0);
                    text1.HorizontalAlignment = HorizontalAlignment.Right;
                    text1.VerticalAlignment = VerticalAlignment.Center;

                    // The paksha name from PakshaTableNames at index HProp2[s] prefixes column 3
                    // under the same rule as the sign text: HProp3 becomes 1, or the day is the
                    // 1st. As above, the && binds before the ||.
                    if (Convert.ToInt32(HProp3[s]) == 1 && Convert.ToInt32(HProp3[s]) != Convert.ToInt32(HProp3[s - 1]) || FirstDayDone)
                    {
                        run = new Run();
                        run.FontFamily = Fonts.FontBold1;
                        run.Text = PakshaTableNames[Convert.ToInt32(HProp2[s])];
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);
                    }
                    // Clearing the flag after its first use means a day 1 that spans several rows
                    // forces the paksha name only on its first row. The next row's day number sets
                    // the flag again.
                    FirstDayDone = false;
                    run = new Run();
                    run.FontFamily = MasaFont1;
                    run.Text = " " + StrTmp;
                    run.FontSize = CellFontSize;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    text1.Inlines.Add(run);


                    // Column 3 reads the optional paksha name, the two-digit HProp3 value and the
                    // HProp4 degree string, all in one TextBlock, each run separated by a leading
                    // space.
                    StrTmp = "";
                    if (HProp4.Contains(s))
                    {
                        if (Math.Abs(Convert.ToDouble(HProp4[s])) > 0)
                        {
                            Calc.FormatDegreeMinuteSecond(Convert.ToDouble(HProp4[s]), out StrTmp);
                        }
                        else
                        {
                            StrTmp = "";
                        }
                    }
                    else
                    {
                        StrTmp = "";
                    }



                    run = new Run();
                    run.FontFamily = MasaFont1;
                    run.Text = " " + StrTmp;
                    run.FontSize = CellFontSize;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    text1.Inlines.Add(run);

                    gridi.Children.Add(text1);
                }
                else
                {
                    // When HProp4 is zero, columns 2 and 3 are filled only on the first row of a
                    // new day, using the next row's entries. A repeated day leaves them empty,
                    // apart from the pending HProp13 text handled further down.
                    if (Convert.ToInt32(HProp0[s]) != Convert.ToInt32(HProp0[s - 1]) && HProp0.Contains(s))
                    {

                        // The count is HProp3[s + 1] modulo 15 as returned by FloorRemainder, and
                        // 0 is shown as 15. So 16 gives 1, and both 15 and 30 give 15. On the last
                        // row the next entry is absent and reads as 0, which also shows 15.
                        TCount = Convert.ToInt32(CalculationHelpers.FloorRemainder(Convert.ToDouble(HProp3[s + 1]), 15));
                        if (TCount == 0)
                        {
                            TCount = 15;
                        }
                        // The sign text comes from the next row's HProp11 and HProp12 when the
                        // count is 1 or the day is the 1st. It follows the same rule as before of
                        // appending HProp12 only when it is positive, and it sets ctya.
                        if (TCount == 1 || FirstDayDone)
                        {
                            if (HProp11.Contains(s + 1))
                            {
                                if (Convert.ToInt32(HProp12[s + 1]) > 0)
                                {
                                    StrTmp = SignNames3[Convert.ToInt32(HProp11[s + 1])] + HProp12[s + 1].ToString();
                                }
                                else
                                {
                                    StrTmp = SignNames3[Convert.ToInt32(HProp11[s + 1])];
                                }
                                ctya = 1;

                            }
                            else
                            {
                                StrTmp = "";
                            }
                            text1 = new TextBlock();
                            text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            Grid.SetRow(text1, r0);
                            Grid.SetColumn(text1, 2);
                            text1.Margin = new Thickness(0, 0, 2, 0);
                            text1.HorizontalAlignment = HorizontalAlignment.Right;
                            text1.VerticalAlignment = VerticalAlignment.Center;

                            run = new Run();
                            run.FontFamily = Fonts.FontBold1;
                            run.Text = StrTmp;
                            run.FontSize = SmallFontSize2;
                            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text1.Inlines.Add(run);
                            gridi.Children.Add(text1);


                            // StrTmp can only be empty here if HProp11 has no entry at s + 1. In
                            // that case the current row's HProp13 and HProp14 are shown instead,
                            // in a top-aligned filled cell.
                            if (ctya == 1 && StrTmp == "")
                            {
                                if (HProp13.Contains(s))
                                {
                                    if (HProp3.Contains(s))
                                    {
                                        if (Convert.ToInt32(HProp14[s]) > 0)
                                        {
                                            StrTmp = SignNames3[Convert.ToInt32(HProp13[s])] + HProp14[s].ToString();
                                        }
                                        else
                                        {
                                            StrTmp = SignNames3[Convert.ToInt32(HProp13[s])];
                                        }
                                        ctya = 0;

                                        text1 = new TextBlock();
                                        text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                        text1.Margin = new Thickness(0, 0, 2, 0);
                                        text1.HorizontalAlignment = HorizontalAlignment.Right;
                                        text1.VerticalAlignment = VerticalAlignment.Center;

                                        BorderCell = new Border();
                                        BorderCell.Background = new SolidColorBrush(ChartData.ChartColors.RecHeadingCollor);
                                        BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                        BorderCell.VerticalAlignment = VerticalAlignment.Top;

                                        Grid.SetRow(BorderCell, r0);
                                        Grid.SetColumn(BorderCell, 2);

                                        run = new Run();
                                        run.FontFamily = Fonts.FontBold1;
                                        run.Text = StrTmp;
                                        run.FontSize = SmallFontSize2;
                                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                        text1.Inlines.Add(run);

                                        BorderCell.Child = text1;
                                        gridi.Children.Add(BorderCell);
                                    }
                                    else
                                    {
                                        StrTmp = "";
                                    }
                                }
                                else
                                {
                                    StrTmp = "";
                                }
                            }
                        }

                        // Column 3 shows the two-digit count followed by a dash run, because no
                        // degree value exists for this row. The paksha name from HProp2[s + 1]
                        // precedes it when the next row starts HProp3 at 1 with a nonzero HProp4,
                        // or on the 1st.
                        StrTmp = string.Format("{0:D2}", TCount);
                        text1 = new TextBlock();
                        text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        Grid.SetRow(text1, r0);
                        Grid.SetColumn(text1, 3);
                        text1.Margin = new Thickness(0, 0, 2, 0);
                        text1.HorizontalAlignment = HorizontalAlignment.Right;
                        text1.VerticalAlignment = VerticalAlignment.Center;



                        if (Convert.ToInt32(HProp3[s + 1]) == 1 && Math.Abs(Convert.ToDouble(HProp4[s + 1])) > 0 || FirstDayDone)
                        {
                            run = new Run();
                            run.FontFamily = Fonts.FontBold1;
                            run.Text = PakshaTableNames[Convert.ToInt32(HProp2[s + 1])] + " ";
                            run.FontSize = SmallFontSize2;
                            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text1.Inlines.Add(run);

                        }

                        run = new Run();
                        run.FontFamily = MasaFont1;
                        run.Text = StrTmp + "  -----  ";
                        run.FontSize = CellFontSize;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);

                        gridi.Children.Add(text1);
                    }
                    // If sign text is still pending and this row repeats the previous day, the
                    // previous row's HProp13 and HProp14 fill column 2. This closes the pair left
                    // open on the day's first row.
                    if (ctya == 1 && Convert.ToInt32(HProp0[s]) == Convert.ToInt32(HProp0[s - 1]))
                    {

                        if (Convert.ToInt32(HProp14[s - 1]) > 0)
                        {
                            StrTmp = SignNames3[Convert.ToInt32(HProp13[s - 1])] + HProp14[s - 1].ToString();
                        }
                        else
                        {
                            StrTmp = SignNames3[Convert.ToInt32(HProp13[s - 1])];
                        }
                        ctya = 0;
                        text1 = new TextBlock();
                        text1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Margin = new Thickness(0, 0, 2, 0);
                        text1.HorizontalAlignment = HorizontalAlignment.Right;
                        text1.VerticalAlignment = VerticalAlignment.Center;

                        BorderCell = new Border();
                        BorderCell.Background = new SolidColorBrush(ChartData.ChartColors.RecHeadingCollor);
                        BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        BorderCell.VerticalAlignment = VerticalAlignment.Top;

                        Grid.SetRow(BorderCell, r0);
                        Grid.SetColumn(BorderCell, 2);

                        run = new Run();
                        run.FontFamily = Fonts.FontBold1;
                        run.Text = StrTmp;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);
                        BorderCell.Child = text1;
                        gridi.Children.Add(BorderCell);
                    }

                }



                // Column 4 is created only when HProp6 has an entry. It shows the nakshatra name
                // followed by the HProp6 value as a degree string, or by a dash placeholder when
                // that value is zero.
                if (HProp6.Contains(s))
                {
                    if (Math.Abs(Convert.ToDouble(HProp6[s])) > 0)
                    {
                        if (HProp5.Contains(s))
                        {
                            StrTmp = NakshatraLabel[Convert.ToInt32(HProp5[s])];
                        }
                        else
                        {
                            StrTmp = "";
                        }

                        text1 = new TextBlock();
                        Grid.SetRow(text1, r0);
                        Grid.SetColumn(text1, 4);
                        text1.Margin = new Thickness(0, 0, 2, 0);
                        text1.HorizontalAlignment = HorizontalAlignment.Right;
                        text1.VerticalAlignment = VerticalAlignment.Center;

                        run = new Run();
                        run.FontFamily = Fonts.FontBold1;
                        run.Text = StrTmp;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);


                        Calc.FormatDegreeMinuteSecond(Convert.ToDouble(HProp6[s]), out StrTmp);

                        run = new Run();
                        run.FontFamily = MasaFont1;
                        run.Text = " " + StrTmp;
                        run.FontSize = CellFontSize;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);
                        gridi.Children.Add(text1);
                    }

                    else
                    {
                        if (HProp5.Contains(s))
                        {
                            StrTmp = NakshatraLabel[Convert.ToInt32(HProp5[s])];
                        }
                        else
                        {
                            StrTmp = "";
                        }

                        text1 = new TextBlock();
                        Grid.SetRow(text1, r0);
                        Grid.SetColumn(text1, 4);
                        text1.Margin = new Thickness(0, 0, 2, 0);
                        text1.HorizontalAlignment = HorizontalAlignment.Right;
                        text1.VerticalAlignment = VerticalAlignment.Center;

                        run = new Run();
                        run.FontFamily = Fonts.FontBold1;
                        run.Text = StrTmp;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);


                        StrTmp = " -----  ";
                        run = new Run();
                        run.FontFamily = MasaFont1;
                        run.Text = " " + StrTmp;
                        run.FontSize = CellFontSize;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);
                        gridi.Children.Add(text1);

                    }
                }
                StrTmp = "";
                // Column 5 follows the same pattern as column 4. The yoga name comes from
                // YogaLabel at index HProp7[s], with HProp8 as the degree value or a dash
                // placeholder when it is zero.
                if (HProp8.Contains(s))
                {
                    if (Math.Abs(Convert.ToDouble(HProp8[s])) > 0)
                    {
                        if (HProp7.Contains(s))
                        {
                            StrTmp = YogaLabel[Convert.ToInt32(HProp7[s])];
                        }
                        else
                        {
                            StrTmp = "";
                        }


                        text1 = new TextBlock();
                        Grid.SetRow(text1, r0);
                        Grid.SetColumn(text1, 5);
                        text1.Margin = new Thickness(0, 0, 2, 0);
                        text1.HorizontalAlignment = HorizontalAlignment.Right;
                        text1.VerticalAlignment = VerticalAlignment.Center;

                        run = new Run();
                        run.FontFamily = Fonts.FontBold1;
                        run.Text = StrTmp;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);

                        Calc.FormatDegreeMinuteSecond(Convert.ToDouble(HProp8[s]), out StrTmp);

                        run = new Run();
                        run.FontFamily = MasaFont1;
                        run.Text = " " + StrTmp;
                        run.FontSize = CellFontSize;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);
                        gridi.Children.Add(text1);
                    }
                    else
                    {
                        if (HProp7.Contains(s))
                        {
                            StrTmp = YogaLabel[Convert.ToInt32(HProp7[s])];
                        }
                        else
                        {
                            StrTmp = "";
                        }



                        text1 = new TextBlock();
                        Grid.SetRow(text1, r0);
                        Grid.SetColumn(text1, 5);
                        text1.Margin = new Thickness(0, 0, 2, 0);
                        text1.HorizontalAlignment = HorizontalAlignment.Right;
                        text1.VerticalAlignment = VerticalAlignment.Center;

                        run = new Run();
                        run.FontFamily = Fonts.FontBold1;
                        run.Text = StrTmp;
                        run.FontSize = SmallFontSize2;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);


                        StrTmp = " -----  ";
                        run = new Run();
                        run.FontFamily = MasaFont1;
                        run.Text = " " + StrTmp;
                        run.FontSize = CellFontSize;
                        run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text1.Inlines.Add(run);
                        gridi.Children.Add(text1);
                    }
                }
                StrTmp = "";
                // Column 6 is always created. The karan name appears only when HProp10 has a
                // nonzero value, and the degree string below follows the same test. An absent
                // HProp10 entry reads as 0, so the cell stays blank.
                if (HProp10.Contains(s) && Math.Abs(Convert.ToDouble(HProp10[s])) > 0)
                {
                    if (HProp9.Contains(s))
                    {
                        StrTmp = KaranLabel[Convert.ToInt32(HProp9[s])];
                    }
                    else
                    {
                        StrTmp = "";
                    }
                }
                ColCount++;
                text1 = new TextBlock();
                Grid.SetRow(text1, r0);
                Grid.SetColumn(text1, 6);
                text1.Margin = new Thickness(0, 0, 2, 0);
                text1.HorizontalAlignment = HorizontalAlignment.Right;
                text1.VerticalAlignment = VerticalAlignment.Center;

                run = new Run();
                run.FontFamily = Fonts.FontBold1;
                run.Text = StrTmp;
                run.FontSize = SmallFontSize2;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                text1.Inlines.Add(run);


                if (Math.Abs(Convert.ToDouble(HProp10[s])) > 0)
                {
                    Calc.FormatDegreeMinuteSecond(Convert.ToDouble(HProp10[s]), out StrTmp);
                }
                else
                {
                    StrTmp = "";
                }

                run = new Run();
                run.FontFamily = MasaFont1;
                run.Text = " " + StrTmp;
                run.FontSize = CellFontSize;
                run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                text1.Inlines.Add(run);
                gridi.Children.Add(text1);


                // An empty StrTmp after the scan means no transit change was found for this row.
                // In that case column 7 shows SignNames at index LalCount1 instead of a time.
                DataVal = null;
                StrTmp = "";




                // TDtType is reused with the row's day number and the page's month and year.
                // StartTm becomes the cutoff for this row's transit records: a second SunRise call
                // seeded from the day's sunrise plus 1.5.
                TTmType.StrToTmType("12:00:00");
                TDtType.Day = Convert.ToInt32(HProp0[s]);
                TDtType.Month = TempDate.Month;
                TDtType.Year = TempDate.Year;
                StartTm = Astronomy.SunRise(Astronomy.SunRise(Astronomy.Days(TDtType, TTmType)) + 1.5);
                DataRow[] datarows;

                // Only records after the last consumed SNo and before the cutoff are scanned, in
                // SNo order. Because soo advances only when a change is found, records after the
                // last change are scanned again by the next row.
                datarows = tt.Select("SNo>" + soo + " and date<" + StartTm + "", "SNO ASC");
                for (int i = 0; i < datarows.Length; i++)
                {
                    DataVal = datarows[i]["Value"].ToString().Split(',');

                    // Integer division groups the second Value field in threes. For example, 6, 7
                    // and 8 all give 2, and 9 gives 3. A change of group against the previous
                    // record, carried across rows in LalCount2, marks a transit.
                    LalCount1 = Convert.ToInt32(DataVal[1]) / 3;
                    if (LalCount1 != LalCount2 && LalCount2 >= 0)
                    {

                        // StartSunRise is no longer needed for the query, so it now holds the date
                        // of the last record before the change. At i = 0 that record came from an
                        // earlier row's scan, kept in LastRowDate.
                        StartSunRise = i > 0 ? Convert.ToDouble(datarows[i - 1]["date"]) : LastRowDate;

                        double gg = 0;
                        // The time passes through ComputeLocalHours and then AdjustToNextDay
                        // against this row's cutoff before being formatted. When several changes
                        // fall inside one row's range, only the last formatted time remains in
                        // StrTmp.
                        gg = ComputeLocalHours(ref StartSunRise);
                        AdjustToNextDay(StartTm, ref gg);
                        Calc.FormatDegreeMinuteSecond(gg, out StrTmp);
                        soo = Convert.ToInt32(datarows[i]["SNo"]);
                    }
                    LalCount2 = LalCount1;
                    LastRowDate = Convert.ToDouble(datarows[i]["date"]);
                }
                // If no change was found but records were scanned, the record right after the last
                // one is checked, even though it lies past the cutoff. A group change there is
                // reported at the last scanned record's date, and the state moves on to the peeked
                // record.
                if (datarows.Length > 0)
                {
                    if (StrTmp == "")
                    {
                        DataRow[] nextrows = tt.Select("SNo=" + (Convert.ToInt32(datarows[datarows.Length - 1]["SNo"]) + 1) + "", "SNO ASC");
                        if (nextrows.Length > 0)
                        {
                            DataVal = nextrows[0]["Value"].ToString().Split(',');

                            LalCount1 = Convert.ToInt32(DataVal[1]) / 3;
                            if (LalCount1 != LalCount2 && LalCount2 >= 0)
                            {

                                StartSunRise = Convert.ToDouble(datarows[datarows.Length - 1]["date"]);

                                double gg = 0;
                                gg = ComputeLocalHours(ref StartSunRise);
                                AdjustToNextDay(StartTm, ref gg);
                                Calc.FormatDegreeMinuteSecond(gg, out StrTmp);
                                soo = Convert.ToInt32(nextrows[0]["SNo"]);
                                LalCount2 = LalCount1;
                                LastRowDate = Convert.ToDouble(nextrows[0]["date"]);
                            }
                        }
                    }
                }




                // A row that repeats the previous day's number gets the "----" marker. This
                // replaces any time found for it, although soo and LalCount2 have already moved
                // past that change.
                if (s > 0)
                {
                    if (Convert.ToInt32(HProp0[s]) == Convert.ToInt32(HProp0[s - 1]))
                    {
                        StrTmp = "----";
                    }
                }

                text1 = new TextBlock();
                Grid.SetRow(text1, r0);
                Grid.SetColumn(text1, 7);
                text1.Margin = new Thickness(0, 0, 4, 0);
                text1.HorizontalAlignment = HorizontalAlignment.Right;
                text1.VerticalAlignment = VerticalAlignment.Center;
                // The marker turns into an empty run, so a repeated day's column 7 is blank rather
                // than falling through to the sign name below.
                if (StrTmp != "")
                {


                    if (StrTmp == "----")
                    {
                        StrTmp = "";
                    }
                    run = new Run();
                    run.FontFamily = MasaFont1;
                    run.Text = StrTmp;
                    run.FontSize = CellFontSize;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    text1.Inlines.Add(run);
                }
                else
                {
                    // With no change found, the cell names the current group from SignNames at
                    // index LalCount1, which is the last group seen, possibly on an earlier row.
                    run = new Run();
                    run.FontFamily = Fonts.FontBold1;
                    run.Text = SignNames[LalCount1];
                    run.FontSize = SmallFontSize2;
                    run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    text1.Inlines.Add(run);
                }
                gridi.Children.Add(text1);             
            }
            // A rule of thickness 1 along the top of the header row, spanning all columns after
            // the Grid clamps the span.
            BorderCell = new Border();
            BorderCell.BorderThickness = new Thickness(0, 1, 0, 0);
            BorderCell.CornerRadius = new CornerRadius(BorderRadius);
            BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            BorderCell.VerticalAlignment = VerticalAlignment.Top;

            Grid.SetRow(BorderCell, 0);
            Grid.SetColumn(BorderCell, 0);
            Grid.SetColumnSpan(BorderCell, 10);
            gridi.Children.Add(BorderCell);

            // A thinner 0.5 rule along the bottom of the header row separates the headings from
            // the first data row.
            BorderCell = new Border();
            BorderCell.BorderThickness = new Thickness(0, 0.5, 0, 0);
            BorderCell.CornerRadius = new CornerRadius(BorderRadius);
            BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            BorderCell.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(BorderCell, 0);
            Grid.SetColumn(BorderCell, 0);
            Grid.SetColumnSpan(BorderCell, 10);
            gridi.Children.Add(BorderCell);


            ////////////////////
            BorderCell = new Border();
            // A rule of thickness 1 along the bottom of the last row r0 closes the table. When
            // nCount is 0 this is the header row.
            BorderCell.BorderThickness = new Thickness(0, 0, 0, 1);
            BorderCell.CornerRadius = new CornerRadius(BorderRadius);
            BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            BorderCell.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(BorderCell, r0);
            Grid.SetColumn(BorderCell, 0);
            Grid.SetColumnSpan(BorderCell, 10);
            gridi.Children.Add(BorderCell);

     
            

            // i runs from 2 to 9, but the Grid clamps column indices 8 and 9 to the last column.
            // Each border has a 0.25 left edge and spans from the header down to row r0.
            DataMax = 10;
            for (int i = 2; i < DataMax; i++)
            {
                BorderCell = new Border();
                BorderCell.BorderThickness = new Thickness(.25, 0, 0, 0);
                BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                BorderCell.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(BorderCell, 0);
                Grid.SetColumn(BorderCell, i);
                Grid.SetRowSpan(BorderCell, r0 + 1);
                gridi.Children.Add(BorderCell);
            }

            // Without BordersEnabled the frame is built from separate rules: left edge, the rule after
            // column 1, and the right edge (10 clamps to the last column). With BordersEnabled the outer
            // Border draws a full rounded rectangle instead.
            if (!BordersEnabled)
            {
             
                // outer rect
                BorderCell = new Border();
                BorderCell.BorderThickness = new Thickness(1, 0, 0, 0);
                BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                BorderCell.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(BorderCell, 0);
                Grid.SetColumn(BorderCell, 0);
                Grid.SetRowSpan(BorderCell, r0 + 1);
                gridi.Children.Add(BorderCell);

                BorderCell = new Border();
                BorderCell.BorderThickness = new Thickness(0, 0, .5, 0);
                BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                BorderCell.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(BorderCell, 0);
                Grid.SetColumn(BorderCell, 1);
                Grid.SetRowSpan(BorderCell, r0 + 1);
                gridi.Children.Add(BorderCell);

                BorderCell = new Border();
                BorderCell.BorderThickness = new Thickness(0, 0, 1, 0);
                BorderCell.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                BorderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                BorderCell.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(BorderCell, 0);
                Grid.SetColumn(BorderCell, 10);
                Grid.SetRowSpan(BorderCell, r0 + 1);
                gridi.Children.Add(BorderCell);

            }

            // The outer Border gets a thickness, brush and rounded corners only when
            // BordersEnabled is set. Otherwise it is a plain container and the separate rules
            // above frame the table.
            Border border = new Border();

            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }




            // DataMax is set back to 9 before the helper calls. r0 + 1, the total row count, tells
            // AddVerticalRules how far to reach, and AddRangeRowRules receives the last row index
            // r0.
            DataMax = 9;


            AddVerticalRules(ref gridi, 4, r0 + 1, DataMax);
            AddRowRules(ref gridi, new int[] { 1, 2, 3 }, DataMax + 1, 3);
            AddRangeRowRules(ref gridi, 5, DataMax + 1, r0);
            AddVerticalRulesAt(ref gridi, 3, new int[] { 17, 20, 23 }, 1);
            // The elements are nested as gridi inside the border, the border inside the Viewbox,
            // and the Viewbox inside gridj. gridj is then appended to Page, so each call adds
            // another table and leaves earlier ones in place.
            border.Child = gridi;
            tempvb.Child = border;

            gridj.Children.Add(tempvb);
            Page.Children.Add(gridj);

            // Clearing ActiveSet here means the temporary set built for this page does not stay
            // installed after the table is finished.
            GlobalFunction.ActiveSet = null;
        }
    }
}

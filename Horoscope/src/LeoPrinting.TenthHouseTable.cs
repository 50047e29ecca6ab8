/*
 * Lays out one printed page holding a seven-column WPF grid whose title reads as a tenth-house
 * table, computed for latitude zero and a fixed date, time and longitude. BuildChartPanel2 sets
 * the page scale and derives font sizes from it. It then fills a SetClass, makes it
 * GlobalFunction.ActiveSet, calls SetAstroData and takes two arrays from
 * CallMidHevenTimeReportForPrint. Those arrays are read in order into six data columns of four
 * eight-row blocks, with row marks in column 0 and thin Border rules between rows and columns. The
 * grid is wrapped in a Border, a Viewbox and an outer Grid placed by margin, and that outer Grid
 * is added to Page; GlobalFunction.OptAyanamsaIndex is held at 7 throughout and restored at the
 * end.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Printing;
using System.Windows.Documents.Serialization;
using System.Data.SQLite;
using DallaRa;
using System.Windows.Media.TextFormatting;
using System.Management;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// RatioWd and Wd go through ToPageX and ToPageY to give the left and top margins of the
        /// outer grid. RatioHt and Ht become the right and bottom margins exactly as passed. PgWd
        /// and PgHt set the page scale and, multiplied by WidthScale and HeightScale, the size of
        /// both grids.
        /// </summary>
        void BuildChartPanel2(double RatioWd, double RatioHt, double Wd, double Ht, double PgWd, double PgHt)
        {
            double _EId = RatioWd;
            double _PId = Ht;
            double _NId = RatioHt;

            StartPage();

            // The page scale is set before ToPageX, ToPageY and any sizing from ScaleX or ScaleY
            // below, so keep it ahead of them.
            BaseOffset = 0;
            SetPageScale(PgWd, PgHt);

            // The top margin comes from the Wd argument through ToPageY, while the left margin
            // comes from RatioWd through ToPageX.
            double _OId = ToPageX(_EId);
            double _HId = ToPageY(Wd);

            #region Cor
            // Fonts scale by the smaller of the two page factors so the text fits both ways. For
            // example, ScaleX 1.2 and ScaleY 0.9 give min 0.9. With BaseSize 10 and Padding 0,
            // CellFontSize in the second branch is (int)(13 * 0.9) = 11, because the cast drops
            // the fraction of 11.7.
            double min = ScaleX;
            if (ScaleX > ScaleY) { min = ScaleY; }

            // ChartType 0 and 11 take the else branch, which before scaling makes CellFontSize 2
            // larger and SmallFontSize2 2 smaller, and bases TitleFontSize2 on BaseSize instead of
            // SubtitleBaseSize. The title text further down switches on ChartType 0 alone, so type
            // 11 gets these sizes together with the second title string.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * min);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * min);
                TitleFontSize2 = (int)((SubtitleBaseSize + 1 + Padding) * min);
                CellFontSize = (int)((BaseSize + 1 + Padding) * min);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * min);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * min);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * min);
                CellFontSize = (int)((BaseSize + 3 + Padding) * min);
            }
            #endregion Cor

            // There are seven columns: a 40-wide label column for the 00 to 50 row marks, then six
            // 100-wide data columns, all times ScaleX. At ScaleX 1 the grid is 640 wide.
            Grid rt = new Grid();
            // Rw1 gets the same nominal size in the header section, so the Viewbox holding rt
            // works within a box of this size.
            rt.Width = PgWd * WidthScale;
            rt.Height = PgHt * HeightScale;
            ColumnDefinition hj = new ColumnDefinition();
            // Column 0 holds only the row marks and the resource label, and it stays at 40 *
            // ScaleX whatever the page size.
            hj.Width = new GridLength(40 * ScaleX);
            rt.ColumnDefinitions.Add(hj);
            hj = new ColumnDefinition();
            hj.Width = new GridLength(100 * ScaleX);
            rt.ColumnDefinitions.Add(hj);
            hj = new ColumnDefinition();
            hj.Width = new GridLength(100 * ScaleX);
            rt.ColumnDefinitions.Add(hj);
            hj = new ColumnDefinition();
            hj.Width = new GridLength(100 * ScaleX);
            rt.ColumnDefinitions.Add(hj);
            hj = new ColumnDefinition();
            hj.Width = new GridLength(100 * ScaleX);
            rt.ColumnDefinitions.Add(hj);
            hj = new ColumnDefinition();
            hj.Width = new GridLength(100 * ScaleX);
            rt.ColumnDefinitions.Add(hj);
            hj = new ColumnDefinition();
            hj.Width = new GridLength(100 * ScaleX);
            rt.ColumnDefinitions.Add(hj);
            TextBlock gh;

            // RowCnt holds the index of the last row claimed. Starting at -1, the first two
            // increments claim rows 0 and 1 for the title.
            int RowCnt = -1;

            #region Header
            Grid Rw1 = new Grid();
            Rw1.RowDefinitions.Add(new RowDefinition());
            Rw1.ColumnDefinitions.Add(new ColumnDefinition());
            // Rw1 is the single-cell outer grid that carries the page position through its margin.
            // LJH, a Viewbox with Stretch.Fill pinned to the left, scales the framed table to that
            // cell, with width and height scaled independently.
            Viewbox LJH = new Viewbox();
            Rw1.Margin = new Thickness(_OId, _HId, _NId, _PId);
            Rw1.Width = PgWd * WidthScale;
            Rw1.Height = PgHt * HeightScale;
            Rw1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(LJH, 0);
            Grid.SetColumn(LJH, 0);
            LJH.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LJH.Stretch = Stretch.Fill;
            #endregion Header

            {
                {
                    Border brd;
                    // The table is built for one latitude, Latitudes[0]; it is written into b
                    // after the fixed values and replaces the latitude set there.
                    Latitudes = new string[1] { "00:00N" };
                    int Ndx = 0;
                    string Txt = "";
                    int JCnt;
                    CalculationHelpers LPInto = new CalculationHelpers();
                    Panchang Ng = new Panchang();
                    DtType DB;
                    SetClass b = new SetClass();
                    // Astronomy is created only when absent, so an existing instance is reused
                    // across calls.
                    if (Astronomy == null)
                    {
                        Astronomy = new DallaRa.Astronomy();
                    }
                    TmType Tm = new TmType();
                    // The current ayanamsa index is kept in q and replaced with 7. It is put back
                    // only after the page is added, so SetAstroData, the report call and every
                    // other call in between run with 7.
                    byte q = GlobalFunction.OptAyanamsaIndex; GlobalFunction.OptAyanamsaIndex = 7;
                    // The loop body runs once, for ind 0.
                    for (int ind = 0; ind < 1; ind++)
                    {
                        // ChartType 0 takes the English title. Every other type takes the second
                        // string, shown in Fonts.TextFamily08.
                        if (ChartType == 0)
                        {
                            Txt = @"Tenth house Table based on Sidereal Time";
                        }
                        else
                        {
                            Txt = @"n'ke Hkko lkj.kh& lkEikfrd dky ds vkÄkj ij";
                        }

                        // Rows 0 and 1 are added first, and the title spans both of them and all
                        // seven columns, centered.
                        rt.RowDefinitions.Add(new RowDefinition());
                        RowCnt++;
                        rt.RowDefinitions.Add(new RowDefinition());
                        RowCnt++;
                        gh = new TextBlock();
                        gh.FontSize = TitleFontSize;
                        gh.FontFamily = Fonts.TextFamily08;
                        gh.FontWeight = FontWeights.Bold;
                        gh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(gh, RowCnt - 1);
                        Grid.SetRowSpan(gh, 2);
                        Grid.SetColumn(gh, 0);
                        Grid.SetColumnSpan(gh, 7);
                        gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gh.Text = Txt;
                        rt.Children.Add(gh);
                        // Rows 2 and 3 have a fixed height of 16 * ScaleY and hold the subtitle. The
                        // rule drawn after it sits on the bottom edge of row 3.
                        rt.RowDefinitions.Add(new RowDefinition());
                        RowCnt++;
                        rt.RowDefinitions[RowCnt].Height = new GridLength(16 * ScaleY);
                        rt.RowDefinitions.Add(new RowDefinition());
                        RowCnt++;
                        rt.RowDefinitions[RowCnt].Height = new GridLength(16 * ScaleY);

                        if (ChartType == 0)
                        {
                            Txt = @"For Entire Earth";
                        }
                        else
                        {
                            Txt = @"lEiw.kZ i`Foh ds fy,";
                        }
                        // The subtitle uses TitleFontSize2 and Fonts.TextFamily11, and spans rows
                        // 2 and 3 across all seven columns.
                        gh = new TextBlock();
                        gh.FontSize = TitleFontSize2;
                        gh.FontFamily = Fonts.TextFamily11;
                        gh.FontWeight = FontWeights.Bold;
                        gh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(gh, RowCnt - 1);
                        Grid.SetRowSpan(gh, 2);
                        Grid.SetColumn(gh, 0);
                        Grid.SetColumnSpan(gh, 7);
                        gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        gh.Text = Txt;
                        rt.Children.Add(gh);
                        brd = new Border();
                        brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        brd.CornerRadius = new CornerRadius(BorderRadius);
                        brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        brd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(brd, RowCnt);
                        Grid.SetColumn(brd, 0);
                        Grid.SetColumnSpan(brd, 7);
                        rt.Children.Add(brd);
                        // These three fixed strings are used in this order as each block's
                        // subheader when ChartType is not 0.
                        string[] SunMoonUpTime = new string[3] { "jk", "d", "fo" };

                        // All 32 table rows are added at once: four blocks per column, each made
                        // of one time row, one subheader row and six value rows. With rows 0 to 3
                        // already in place, the grid ends with 36 rows, indices 0 to 35.
                        for (int j = 0; j < 32; j++)
                        {
                            rt.RowDefinitions.Add(new RowDefinition());
                        }

                        // RowCnt becomes 4, the first table row. Ary keeps that index so each
                        // column pass can restart from it.
                        RowCnt++;
                        int Ary = RowCnt;
                        gh = new TextBlock();
                        gh.FontSize = SmallFontSize2;
                        gh.FontFamily = Fonts.TextFamily06;
                        gh.FontWeight = FontWeights.Bold;
                        gh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(gh, RowCnt);
                        Grid.SetColumn(gh, 0);
                        gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // Row 4 of column 0 shows the second piece of the PanchHMS resource text
                        // as split by SplitResourceText. Column 0 has no value of its own on the
                        // time rows.
                        gh.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                        rt.Children.Add(gh);

                        // b is a fresh SetClass holding fixed input: a set birth date, midnight,
                        // latitude zero, and longitude and zone both 82:30E, plus the given city
                        // and country.
                        b = new SetClass();
                        b.DOB.StrToDtType("01/01/2001");
                        b.TOB.StrToTmType("00:00:00");
                        b.Latitude.StrToLatLongType("00:00N");
                        b.Longitude.StrToLatLongType("82:30E");
                        b.Zone.StrToLatLongType("82:30E");
                        b.City = "Delhi";
                        b.Country = "India";

                        {
                            {

                                // No time correction is applied to b.
                                b.TCor = 0;


                                b.Latitude.StrToLatLongType(Latitudes[0]);
                                // b becomes GlobalFunction.ActiveSet before SetAstroData and the
                                // report run, so anything those calls read from the active set
                                // refers to b.
                                GlobalFunction.ActiveSet = null;
                                GlobalFunction.ActiveSet = b;
                                Astronomy.SetAstroData();

                                // Both arrays start null and are filled only through the out
                                // parameters of CallMidHevenTimeReportForPrint.
                                double[] D2J = null, D20 = null;

                                // DB is a separate DtType with the same date as b.DOB, made by
                                // writing that date to a string and parsing it back.
                                DB = new DtType();
                                DB.StrToDtType(b.DOB.DateToStr());

                                Ng.CallMidHevenTimeReportForPrint(DB, out D2J, out D20);

                                // Cnt2 indexes both arrays and rises by six per block, so block j
                                // of column i starts at ((i - 1) * 4 + j) * 6. For column 2, block
                                // 1 it starts at 30: D2J[30] gives the time row and D20[30] to
                                // D20[35] give the six values. After all 24 blocks Cnt2 is 144, so
                                // D20 is read at 0 to 143 and D2J only at multiples of six up to
                                // 138.
                                int Cnt2 = 0;

                                // i runs from 1 to 6, one pass per data column. Each pass resets
                                // RowCnt to Ary and fills the same 32 rows in its own column.
                                for (int i = 1; i < 7; i++)
                                {
                                    RowCnt = Ary; Ndx = i;
                                    for (int j = 0; j < 4; j++)
                                    {
                                        gh = new TextBlock();
                                        gh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        Grid.SetRow(gh, RowCnt);
                                        Grid.SetColumn(gh, Ndx);
                                        gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;


                                        // The time value is formatted by FormatMinuteSecondRounded
                                        // and parsed into Tm. Only Tm.Hour is printed, followed by
                                        // TimeUnitLabels[0] in the smaller font.
                                        Txt = LPInto.FormatMinuteSecondRounded(D2J[Cnt2]);
                                        Tm.StrToTmType(Txt);

                                        Run N;


                                        N = new Run(Tm.Hour.ToString() + @" ");
                                        N.FontSize = CellFontSize;
                                        N.FontWeight = FontWeights.Bold;
                                        N.FontFamily = Fonts.TextFamily25;
                                        gh.Inlines.Add(N);

                                        N = new Run();
                                        N.Text = TimeUnitLabels[0];
                                        N.FontSize = SmallFontSize2;
                                        N.FontWeight = FontWeights.Bold;
                                        N.FontFamily = Fonts.TextFamily05;
                                        gh.Inlines.Add(N);

                                        rt.Children.Add(gh);

                                        // Thin rules on the top and bottom edges of the time row
                                        // span all seven columns, boxing that row across the
                                        // table.
                                        brd = new Border();
                                        brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                                        brd.CornerRadius = new CornerRadius(BorderRadius);
                                        brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                        brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                        brd.VerticalAlignment = VerticalAlignment.Top;
                                        Grid.SetRow(brd, RowCnt);
                                        Grid.SetColumn(brd, 0);
                                        Grid.SetColumnSpan(brd, 7);
                                        rt.Children.Add(brd);

                                        brd = new Border();
                                        brd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                                        brd.CornerRadius = new CornerRadius(BorderRadius);
                                        brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                        brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                        brd.VerticalAlignment = VerticalAlignment.Bottom;
                                        Grid.SetRow(brd, RowCnt);
                                        Grid.SetColumn(brd, 0);
                                        Grid.SetColumnSpan(brd, 7);
                                        rt.Children.Add(brd);

                                        // The next row is the block's subheader.
                                        RowCnt++;
                                        // For ChartType 0 the subheader is built from runs: the
                                        // letter s, then o and an apostrophe raised as
                                        // superscripts at half CellFontSize, joined by colons.
                                        // With CellFontSize 11 the raised marks are 5.5.
                                        if (ChartType == 0)
                                        {

                                            gh = new TextBlock();
                                            gh.FontSize = CellFontSize;
                                            gh.FontFamily = Fonts.TextFamily25;
                                            gh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                            Grid.SetRow(gh, RowCnt);
                                            Grid.SetColumn(gh, Ndx);
                                            gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                            gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            N = new Run(@"s  :  ");
                                            N.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                            N.FontSize = CellFontSize;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily25;
                                            gh.Inlines.Add(N);
                                            N = new Run(@"o");
                                            N.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                                            N.FontSize = CellFontSize * 0.5;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily25;
                                            gh.Inlines.Add(N);
                                            N = new Run(@"  :  ");
                                            N.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                            N.FontSize = CellFontSize;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily25;
                                            gh.Inlines.Add(N);
                                            N = new Run(@"'");
                                            N.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                                            N.FontSize = CellFontSize * 0.5;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily25;
                                            gh.Inlines.Add(N);

                                            rt.Children.Add(gh);
                                        }
                                        else
                                        {
                                            // Other chart types show the three SunMoonUpTime
                                            // strings in Fonts.TextFamily06 at one point below
                                            // SmallFontSize2, and the colons at one point below
                                            // CellFontSize.
                                            gh = new TextBlock();
                                            gh.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                            Grid.SetRow(gh, RowCnt);
                                            Grid.SetColumn(gh, Ndx);
                                            gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                            gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            N = new Run();
                                            N.Text = SunMoonUpTime[0];
                                            N.FontSize = SmallFontSize2 - 1;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily06;
                                            gh.Inlines.Add(N);

                                            N = new Run(@" : ");
                                            N.FontSize = CellFontSize - 1;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily25;
                                            gh.Inlines.Add(N);

                                            N = new Run();
                                            N.Text = SunMoonUpTime[1];
                                            N.FontSize = SmallFontSize2 - 1;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily06;
                                            gh.Inlines.Add(N);

                                            N = new Run(@" : ");
                                            N.FontSize = CellFontSize - 1;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily25;
                                            gh.Inlines.Add(N);

                                            N = new Run();
                                            N.Text = SunMoonUpTime[2];
                                            N.FontSize = SmallFontSize2 - 1;
                                            N.FontWeight = FontWeights.Bold;
                                            N.FontFamily = Fonts.TextFamily06;
                                            gh.Inlines.Add(N);

                                            rt.Children.Add(gh);


                                        }


                                        // Six value rows follow. Only the first column pass writes
                                        // the marks 00, 10, 20, 30, 40 and 50 (j1 * 10, two
                                        // digits) into column 0, so they appear once per block.
                                        for (int j1 = 0; j1 < 6; j1++)
                                        {
                                            RowCnt++;
                                            if (Ndx == 1)
                                            {
                                                gh = new TextBlock();
                                                gh.FontSize = CellFontSize;
                                                gh.FontFamily = Fonts.TextFamily25;
                                                gh.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                                Grid.SetRow(gh, RowCnt);
                                                Grid.SetColumn(gh, 0);
                                                gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                                gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                                gh.Text = string.Format("{0:D2}", j1 * 10);
                                                rt.Children.Add(gh);
                                            }
                                            // Each value comes from D20 at Cnt2 through
                                            // FormatZodiacPosition. Cnt2 advances only here, so
                                            // values are used in array order down each block and
                                            // then across the columns.
                                            Txt = LPInto.FormatZodiacPosition(D20[Cnt2]);
                                            Cnt2++;
                                            gh = new TextBlock();
                                            gh.FontSize = CellFontSize;
                                            gh.FontFamily = Fonts.TextFamily25;
                                            gh.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                                            Grid.SetRow(gh, RowCnt);
                                            Grid.SetColumn(gh, Ndx);
                                            gh.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                            gh.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            gh.Text = Txt;
                                            rt.Children.Add(gh);
                                        }
                                        // This moves past the last value row, so the next block's
                                        // time row starts 8 rows after this block's. Block j of
                                        // any column therefore occupies rows 4 + 8j to 11 + 8j.
                                        RowCnt++;
                                    }

                                    // On the first pass the right edge of column 0 gets a vertical
                                    // rule. RowCnt - Ary is 36 - 4 = 32, so it spans exactly the
                                    // table rows 4 to 35.
                                    if (Ndx == 1)
                                    {
                                        brd = new Border();
                                        brd.BorderThickness = new Thickness(0.25, 0, 0, 0);
                                        brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                        brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                        brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                        Grid.SetRow(brd, Ary);
                                        Grid.SetColumn(brd, 0);
                                        Grid.SetRowSpan(brd, RowCnt - Ary);
                                        rt.Children.Add(brd);
                                    }

                                    // Every data column gets the same rule on its right edge, over
                                    // the same 32 rows.
                                    brd = new Border();
                                    brd.BorderThickness = new Thickness(0.25, 0, 0, 0);
                                    brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                    brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(brd, Ary);
                                    Grid.SetColumn(brd, Ndx);
                                    Grid.SetRowSpan(brd, RowCnt - Ary);
                                    rt.Children.Add(brd);


                                }
                            }
                        }

                        // A 0.5 rule on top of row 2 separates the title from the subtitle, at
                        // twice the weight of the inner rules.
                        brd = new Border();
                        brd.BorderThickness = new Thickness(0, 0.5, 0, 0);
                        brd.CornerRadius = new CornerRadius(BorderRadius);
                        brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        brd.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(brd, 2);
                        Grid.SetColumn(brd, 0);
                        Grid.SetColumnSpan(brd, 7);
                        rt.Children.Add(brd);

                        brd = new Border();
                        brd.BorderThickness = new Thickness(0, 0.5, 0, 0);
                        brd.CornerRadius = new CornerRadius(BorderRadius);
                        brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        brd.VerticalAlignment = VerticalAlignment.Bottom;
                        // RowCnt is 36 here, one past the last row index, so RowCnt + 1 lies
                        // beyond the grid. A WPF Grid puts an element with an out-of-range row in
                        // its last row, so this heavier rule lands on the bottom of row 35.
                        Grid.SetRow(brd, RowCnt + 1);
                        Grid.SetColumn(brd, 0);
                        Grid.SetColumnSpan(brd, 7);
                        rt.Children.Add(brd);


                        // Without a frame, side rules are drawn from row 2 down in place of an
                        // outline. With a frame, the outline of bt below does that job instead.
                        if (!FramedBorder) {
                            brd = new Border();
                            brd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                            brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(brd, 2);
                            Grid.SetColumn(brd, 0);
                            Grid.SetRowSpan(brd, RowCnt + 1);
                            rt.Children.Add(brd);

                            brd = new Border();
                            brd.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                            brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            brd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            brd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(brd, 2);
                            // The grid has seven columns, and a Grid places an out-of-range column
                            // index in its last column, so this rule sits on the table's right
                            // edge.
                            Grid.SetColumn(brd, 14);
                            Grid.SetRowSpan(brd, RowCnt + 1);
                            rt.Children.Add(brd);
                        }


                    }


                    // bt wraps rt in both cases. Only when FramedBorder is set does it get a
                    // 1-wide outline with rounded corners.
                    Border bt = new Border();
                    if (FramedBorder)
                    {
                        bt.BorderThickness = new Thickness(1, 1, 1, 1);
                        bt.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        bt.CornerRadius = new CornerRadius(BorderRadius);
                    }
                    // JCnt is set to 9 and passed to the rule helpers, together with the row count
                    // after the table (RowCnt + 1, which is 37 here). They get rt by reference and
                    // run after every cell has been added but before rt is placed in bt.
                    JCnt = 9;
                    AddVerticalRules(ref rt, 4, RowCnt + 1, JCnt);
                    AddRowRules(ref rt, new int[] { 1, 2, 3 }, JCnt + 1, 3);
                    AddRangeRowRules(ref rt, 5, JCnt + 1, RowCnt);
                    AddVerticalRulesAt(ref rt, 3, new int[] { 17, 20, 23 }, 1);
                    // The nesting is rt inside bt, bt inside the Viewbox, the Viewbox in Rw1's
                    // single cell, and Rw1 on Page, where its margin sets the position.
                    bt.Child = rt;
                    LJH.Child = bt;
                    Rw1.Children.Add(LJH);

                    Page.Children.Add(Rw1);
                    // Restores the ayanamsa index that was saved in q before the calculation.
                    GlobalFunction.OptAyanamsaIndex = q;
                }

            }
        }
    }
}

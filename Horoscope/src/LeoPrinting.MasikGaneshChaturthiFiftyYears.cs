/*
 * Draws a fifty-year table of the dates returned for the "Masik GaneshChaturthi" query onto the
 * current print page. There is one row per year from StartYear through StartYear + 49, and one
 * column per month slot. DrawCalendar first derives font sizes from the page scale and builds a
 * fourteen-column WPF Grid with three header rows. For each year it then asks
 * Panchang.PanchangMonthWise for the dates from 1 January, uses GetMah to decide whether a date
 * takes the next column or shares a cell with the date before it, and pads unused columns with
 * dashes. Rule lines are Border elements placed in grid cells, and the finished grid is framed,
 * stretched by a Viewbox and added to Page.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DallaRa;
using LeoPanchang = DallaRa.Panchang;

namespace Horoscope
{
    /// <summary>
    /// LeoPrinting.xaml 的互動邏輯
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// x and z become the scaled left and top offsets of the table, while y and f are used
        /// unscaled as its right and bottom margins. Usableawidth and UsableAHeight size both grids
        /// after being multiplied by WidthScale and HeightScale. The method writes shared print
        /// fields (the font sizes, BaseOffset, Page), so the values it leaves there belong to this
        /// page.
        /// </summary>
        private void DrawCalendar(double x, double y, double z, double f, double Usableawidth, double UsableAHeight)
        {
            // lcY and lcF are used only in the Thickness of rectangleGrid, as its right and bottom
            // margins; lcX is the value passed to ScaleLeft.
            double lcX = x, lcY = y, lcF = f;
            // The page is started and BaseOffset set to zero before ComputeScale runs, so the
            // offsets and scale factors taken below belong to this fresh page.
            StartPage();
            BaseOffset = 0;
            // ScaleX and ScaleY are read only after this call, which receives the unscaled usable
            // width and height.
            ComputeScale(Usableawidth, UsableAHeight);
            double left = ScaleLeft(lcX);
            double top = ScaleTop(z);
            // Uses the smaller of ScaleX and ScaleY so that the fonts fit both scale directions.
            double scale = ScaleX;
            // Example: with ScaleX 0.9 and ScaleY 0.75, scale becomes 0.75 and every font size
            // below is multiplied by 0.75.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // The int casts truncate. For instance, if BaseSize + 2 + Padding were 13 and scale
            // 0.75, the size would be 9.75 and become 9. One factor drives all four sizes, so
            // their ratios stay fixed as the page size changes.
            SmallFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
            TitleFontSize = (int)(HeaderFontBase * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            #region declear
            // A single Panchang instance serves every PanchangMonthWise and GetMah call in the
            // data loop.
            LeoPanchang horaPan = new LeoPanchang();
            string IRF = string.Empty;

            DtType horaDtTP;
            horaDtTP = new DtType();

            // horaDtTP holds 1 January of StartYear. Its Year is the first year of the table and
            // Year + 49 is the last, so the table covers fifty years, matching sum below.
            DateTime x2 = new DateTime(StartYear, 1, 1);
            horaDtTP.Day = x2.Day;
            horaDtTP.Month = x2.Month;
            horaDtTP.Year = x2.Year;
            // This label is passed to PanchangMonthWise as the query for every year.
            String cTithi = "Masik GaneshChaturthi";

            // These are filled through the out parameters of PanchangMonthWise. Of them, matCalTh
            // is read: entries 0 to m - 1 hold date strings parsed by StrToDtType.
            Hashtable strTh = null, matCalTh = null, retValTh = null, karanaValTh = null, elipseValTh = null;

            #endregion
            // oG holds every cell and rule line of the table. It gets the same size as
            // rectangleGrid, so the Viewbox maps it onto that area.
            Grid oG = new Grid();
            oG.Width = Usableawidth * WidthScale;
            oG.Height = UsableAHeight * HeightScale;
            // There are fourteen columns: a 42-unit year column followed by thirteen 46-unit month
            // columns, all scaled by ScaleX. The month loops and the column spans of 13 and 14
            // depend on this count.
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            oG.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });

            TextBlock hG;
            // row starts at -1 so that the first row++ gives index 0. After each header section it
            // holds the index of the row just added, and it is 2 when the header is done.
            int row = -1;
            // rectangleGrid is the outermost element placed on Page: a single cell holding the
            // Viewbox, positioned by its Margin.
            Grid rectangleGrid = new Grid();
            rectangleGrid.RowDefinitions.Add(new RowDefinition());
            rectangleGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox elipsew = new Viewbox();
            // Left and top come from ScaleLeft and ScaleTop, but the right and bottom margins take
            // y and f as given.
            rectangleGrid.Margin = new Thickness(left, top, lcY, lcF);
            rectangleGrid.Width = Usableawidth * WidthScale;
            rectangleGrid.Height = UsableAHeight * HeightScale;
            rectangleGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(elipsew, 0);
            Grid.SetColumn(elipsew, 0);
            elipsew.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale its content to fill the available space in both
            // directions, without keeping the aspect ratio.
            elipsew.Stretch = System.Windows.Media.Stretch.Fill;

            DtType tDt;
            tDt = new DtType();
            // Filled by GetMah. Only mahMonth and mahKind are used below: mahMonth for a leading
            // gap, mahKind for shared cells.
            int mahMonth, mahKind, mahYear, mahExtra;

            #region row 1
            oG.RowDefinitions.Add(new RowDefinition() { });
            row++;
            hG = new TextBlock();
            hG.FontSize = TitleFontSize;
            hG.FontWeight = FontWeights.Bold;
            hG.FontFamily = Fonts.TextFamily05;
            hG.HorizontalAlignment = HorizontalAlignment.Center;
            hG.VerticalAlignment = VerticalAlignment.Bottom;
            hG.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            hG.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(hG, row);
            Grid.SetColumn(hG, 0);
            // A span of 13 from column 0 covers columns 0 through 12.
            Grid.SetColumnSpan(hG, 13);
            // ExpandTemplateSegments splits the resource string into indexable segments, and the
            // index picks the one shown; segment 7 of PrnPanchSankrantiRpt is the title.
            hG.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[7];
            oG.Children.Add(hG);
            #endregion
            #region row 2
            oG.RowDefinitions.Add(new RowDefinition() { });
            row++;
            hG = new TextBlock();
            hG.HorizontalAlignment = HorizontalAlignment.Center;
            hG.VerticalAlignment = VerticalAlignment.Center;
            hG.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(hG, row);
            Grid.SetColumn(hG, 0);
            Grid.SetColumnSpan(hG, 13);

            // With ChartType 1 the year range is built from separate runs, so the years use
            // TextFamily25 at CellFontSize and the words use TextFamily05 at SmallFontSize2. Any
            // other ChartType puts the whole line in one TextFamily05 run.
            if (ChartType == 1)
            {
                Run run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = "(";
                hG.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                hG.Inlines.Add(run);

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = horaDtTP.Year + " ";
                hG.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                hG.Inlines.Add(run);

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The last year shown is StartYear + 49; a start of 2000, for example, gives 2049,
                // which matches the fifty data rows.
                run.Text = (horaDtTP.Year + 49) + " ";
                hG.Inlines.Add(run);

                run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                hG.Inlines.Add(run);

                run = new Run();
                run.FontSize = CellFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.TextFamily25;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = ")";
                hG.Inlines.Add(run);

                oG.Children.Add(hG);
            }
            else
            {
                Run run = new Run();
                run.FontSize = SmallFontSize2;
                run.FontFamily = Fonts.TextFamily05;
                run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The same range as one string, with tKPTable segments 8 and 9 placed around the
                // two years.
                run.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + horaDtTP.Year + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (horaDtTP.Year + 49) + ")";
                hG.Inlines.Add(run);
                oG.Children.Add(hG);
            }
            #endregion
            #region row 3
            oG.RowDefinitions.Add(new RowDefinition() { });
            row++;
            hG = new TextBlock();
            hG.FontSize = SmallFontSize2;
            hG.FontWeight = FontWeights.Bold;
            hG.FontFamily = Fonts.TextFamily08;
            hG.HorizontalAlignment = HorizontalAlignment.Center;
            hG.VerticalAlignment = VerticalAlignment.Center;

            hG.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            hG.TextWrapping = TextWrapping.Wrap;
            // The corner label is placed at row 0 with a row span of 3, so it fills column 0 of
            // all three header rows. It also overlaps the title and range text, which start at
            // column 0.
            Grid.SetRow(hG, 0);
            Grid.SetRowSpan(hG, 3);
            Grid.SetColumn(hG, 0);
            hG.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            oG.Children.Add(hG);

            // Thirteen headings fill columns 1 to 13. The sign index is the floor remainder of 9 +
            // i by 12: i = 0 gives 9, i = 2 gives 11, i = 3 wraps to 0, and i = 12 gives 9 again,
            // so the first and last month columns show the same name.
            for (int i = 0; i < 13; i++)
            {
                hG = new TextBlock();
                hG.FontSize = SmallFontSize2;
                hG.FontWeight = FontWeights.Bold;
                hG.FontFamily = Fonts.TextFamily08;
                hG.HorizontalAlignment = HorizontalAlignment.Center;
                hG.VerticalAlignment = VerticalAlignment.Center;
                hG.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(hG, row);
                Grid.SetColumn(hG, i + 1);
                hG.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + i, 12f)];
                oG.Children.Add(hG);
            }
            #endregion

            #region row Data
            // sum fixes the number of data rows, and so of years, at fifty. All fifty rows are
            // added before any cell is placed in them.
            int sum = 50;
            for (int i = 0; i < sum; i++)
            {
                oG.RowDefinitions.Add(new RowDefinition() { });
            }
            int m = 0;
            // dt0 starts one year before StartYear because each pass calls AddYears(1) before
            // using it, so the first data row shows StartYear.
            DateTime dt0 = new DateTime(horaDtTP.Year - 1, horaDtTP.Month, horaDtTP.Day);
            DtType tL = new DtType();
            // sta keeps the last header row index (2), so the second pass can restart at the same
            // rows the first pass used.
            int sta = row;
            int ccl = -1;
            // First pass: writes only the year number into column 0 of rows 3 to 52.
            for (int i = 0; i < sum; i++)
            {
                dt0 = dt0.AddYears(1);
                row++;
                hG = new TextBlock();
                hG.FontSize = CellFontSize;
                hG.FontFamily = Fonts.TextFamily25;
                hG.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(hG, row);
                Grid.SetColumn(hG, 0);
                hG.HorizontalAlignment = HorizontalAlignment.Center;
                hG.VerticalAlignment = VerticalAlignment.Center;
                hG.Text = "" + dt0.Year;
                oG.Children.Add(hG);
            }
            // The second pass repeats the same year sequence and row indices, now filling columns
            // 1 to 13.
            dt0 = new DateTime(horaDtTP.Year - 1, horaDtTP.Month, horaDtTP.Day);
            row = sta;
            Run rut = new Run();
            TextBlock phG = new TextBlock();
            for (int i = 0; i < sum; i++)
            {
                row++;
                // ccl is the last month column filled in this row. It restarts at 0 so that the
                // year's first date lands in column 1.
                ccl = 0;
                dt0 = dt0.AddYears(1);
                tL.Day = dt0.Day;
                tL.Month = dt0.Month;
                tL.Year = dt0.Year;
                // m is the number of dates returned for the year that starts at tL, and
                // matCalTh[0] to matCalTh[m - 1] hold them as strings. The byte 2 and ChartType
                // are passed through as given.
                m = horaPan.PanchangMonthWise(tL, cTithi, (byte)2, out strTh,
                out matCalTh, out retValTh, out karanaValTh, out elipseValTh, ChartType);
                if (m > 0)
                {
                    // Only the first date of the year decides the leading gap. If its mahMonth is
                    // 11, ccl becomes 1, column 1 gets a dash placeholder and the year's dates
                    // begin in column 2; otherwise the placeholder loop runs zero times.
                    tDt.StrToDtType(matCalTh[0].ToString());
                    horaPan.GetMah(tDt, out mahMonth, out mahKind, out mahYear, out mahExtra);
                    if (mahMonth == 11)
                    {
                        ccl = 1;
                    }
                    // ccl is 0 or 1 here, so at most one placeholder is drawn, always in column 1.
                    for (int j = 0; j < ccl; j++)
                    {
                        hG = new TextBlock();
                        hG.HorizontalAlignment = HorizontalAlignment.Center;
                        hG.VerticalAlignment = VerticalAlignment.Center;
                        rut = new Run();
                        rut.FontFamily = Fonts.TextFamily25;
                        rut.Text = "----";
                        rut.FontSize = CellFontSize;
                        rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        hG.Inlines.Add(rut);
                        Grid.SetColumn(hG, j + 1);
                        Grid.SetRow(hG, row);
                        oG.Children.Add(hG);
                    }
                }
                // mahKind controls placement. A date with 0 moves to the next column. A date with
                // 1 moves to the next column and starts shared text. A date with 2 completes that
                // shared text in the same column.
                for (int j = 0; j < m; j++)
                {
                    tDt.StrToDtType(matCalTh[j].ToString());
                    IRF = AlternateMonthNames[tDt.Month - 1];
                    horaPan.GetMah(tDt, out mahMonth, out mahKind, out mahYear, out mahExtra);
                    // A nonzero mahKind marks an extra-month case. The month label is then taken
                    // from AlternateMonthNames instead of AlternateMonthNames, and both tables are indexed by
                    // tDt.Month - 1, so Month must lie in 1..12.
                    if (mahKind > 0)
                    {
                        IRF = AlternateMonthNames[tDt.Month - 1];
                        // wF is created for both kinds, but only the mahKind 2 branch gives it
                        // content and a grid position.
                        Viewbox wF = new Viewbox();
                        wF.Stretch = System.Windows.Media.Stretch.Fill;
                        // Kind 1 advances ccl and starts a fresh phG with the day and month label,
                        // but does not add it to the grid. phG is kept for the next date, and the
                        // cell appears only when a kind 2 date follows.
                        if (mahKind == 1)
                        {
                            ccl++;
                            phG = new TextBlock();
                            phG.HorizontalAlignment = HorizontalAlignment.Center;
                            phG.VerticalAlignment = VerticalAlignment.Center;
                            rut = new Run();
                            rut.FontFamily = Fonts.TextFamily25;
                            rut.Text = tDt.Day.ToString();
                            rut.FontSize = CellFontSize;
                            rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            phG.Inlines.Add(rut);
                            rut = new Run();
                            rut.FontFamily = Fonts.TextFamily11;
                            rut.Text = IRF;
                            rut.FontSize = SmallFontSize2;
                            rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            phG.Inlines.Add(rut);
                        }
                        else if (mahKind == 2)
                        {
                            // Kind 2 does not advance ccl, so it shares the column of the kind 1
                            // date before it. It appends "/" with the day and its label to phG,
                            // nests phG inside hG, and places hG in the Viewbox wF at column ccl.
                            // Two dates such as 14 and 13 therefore read as "14 M1/13 M2", where
                            // M1 and M2 are their month labels.
                            hG = new TextBlock();
                            hG.HorizontalAlignment = HorizontalAlignment.Right;
                            hG.VerticalAlignment = VerticalAlignment.Center;
                            hG.Margin = new Thickness(1, 0, 1, 0);
                            hG.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            rut = new Run();
                            rut.FontFamily = Fonts.TextFamily25;
                            rut.Text = "/" + tDt.Day.ToString();
                            rut.FontSize = CellFontSize;
                            rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            phG.Inlines.Add(rut);
                            rut = new Run();
                            rut.FontFamily = Fonts.TextFamily11;
                            rut.Text = IRF;
                            rut.FontSize = SmallFontSize2;
                            rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            phG.Inlines.Add(rut);
                            hG.Inlines.Add(phG);
                            // The Fill Viewbox scales the combined two-date text to the cell, so
                            // both dates fit in one month column.
                            wF.Child = hG;
                            Grid.SetColumn(wF, ccl);
                            Grid.SetRow(wF, row);
                            oG.Children.Add(wF);
                        }
                    }
                    else
                    {
                        // A date with mahKind 0 takes the next column, so with no leading gap and
                        // no pairs the n-th date of the year lands in column n.
                        ccl++;
                        hG = new TextBlock();
                        // Right alignment with a one-unit right margin keeps the day and month
                        // label against the column's right edge.
                        hG.HorizontalAlignment = HorizontalAlignment.Right;
                        hG.VerticalAlignment = VerticalAlignment.Center;
                        hG.Margin = new Thickness(0, 0, 1, 0);

                        rut = new Run();
                        rut.FontFamily = Fonts.TextFamily25;
                        rut.Text = tDt.Day.ToString() + " ";
                        rut.FontSize = CellFontSize;
                        rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        hG.Inlines.Add(rut);
                        rut = new Run();
                        rut.FontFamily = Fonts.TextFamily11;
                        rut.Text = IRF;
                        rut.FontSize = SmallFontSize2;
                        rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        hG.Inlines.Add(rut);
                        Grid.SetColumn(hG, ccl);
                        Grid.SetRow(hG, row);
                        oG.Children.Add(hG);
                    }
                }
                // Columns after the last filled one, up to 13, get dashes. Twelve plain dates
                // leave ccl at 12, so only column 13 gets a dash. With a leading gap and twelve
                // plain dates ccl reaches 13 and nothing is added. With m = 0, all of columns 1 to
                // 13 get dashes.
                for (int j = ccl + 1; j < 14; j++)
                {
                    hG = new TextBlock();
                    hG.HorizontalAlignment = HorizontalAlignment.Center;
                    hG.VerticalAlignment = VerticalAlignment.Center;
                    rut = new Run();
                    rut.FontFamily = Fonts.TextFamily25;
                    rut.Text = "----";
                    rut.FontSize = CellFontSize;
                    rut.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    hG.Inlines.Add(rut);
                    Grid.SetColumn(hG, j);
                    Grid.SetRow(hG, row);
                    oG.Children.Add(hG);
                }
            }
            #endregion
            #region 全局边线
            // Each rule line is a childless Border that draws one side within the cells it spans.
            // This first one draws a line along the top of row 0 across the table.
            Border waterMark = new Border();
            waterMark.BorderThickness = new Thickness(0, 0, 0, 1);
            waterMark.CornerRadius = new CornerRadius(BorderRadius);
            waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            waterMark.HorizontalAlignment = HorizontalAlignment.Stretch;
            waterMark.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(waterMark, 0);
            Grid.SetColumn(waterMark, 0);
            Grid.SetColumnSpan(waterMark, 14);
            oG.Children.Add(waterMark);

            waterMark = new Border();
            waterMark.BorderThickness = new Thickness(0, 0, 0, 1);
            waterMark.CornerRadius = new CornerRadius(BorderRadius);
            waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            waterMark.HorizontalAlignment = HorizontalAlignment.Stretch;
            waterMark.VerticalAlignment = VerticalAlignment.Bottom;
            // This line runs under the range row, starting at column 1. Column 0 holds the corner
            // label that spans the header rows, so no line crosses it there.
            Grid.SetRow(waterMark, 1);
            Grid.SetColumn(waterMark, 1);
            Grid.SetColumnSpan(waterMark, 14);
            oG.Children.Add(waterMark);

            waterMark = new Border();
            waterMark.BorderThickness = new Thickness(0, 0, 0, 1);
            waterMark.CornerRadius = new CornerRadius(BorderRadius);
            waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            waterMark.HorizontalAlignment = HorizontalAlignment.Stretch;
            waterMark.VerticalAlignment = VerticalAlignment.Bottom;
            // This line runs under the month headings, across all columns, and separates the
            // header from the year rows.
            Grid.SetRow(waterMark, 2);
            Grid.SetColumn(waterMark, 0);
            Grid.SetColumnSpan(waterMark, 14);
            oG.Children.Add(waterMark);

            // After the data loop row is 52, so row / 5 is 10 and i runs from 1 to 9. The thin
            // lines sit at the top of rows 8, 13, ..., 48, which splits the fifty years into ten
            // blocks of five: rows 3 to 7, 8 to 12, and so on up to 48 to 52.
            for (int i = 1; i < row / 5; i++)
            {
                waterMark = new Border();
                waterMark.BorderThickness = new Thickness(0, 0, 0, 0.5);
                waterMark.CornerRadius = new CornerRadius(BorderRadius);
                waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                waterMark.HorizontalAlignment = HorizontalAlignment.Stretch;
                waterMark.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(waterMark, (i * 5) + 3);
                Grid.SetColumn(waterMark, 0);
                Grid.SetColumnSpan(waterMark, 14);
                oG.Children.Add(waterMark);
            }

            // Column 0 gets a right edge of thickness 1. Its row span of row + 1 (53) covers every
            // row from the title down.
            foreach (int idx in new int[] { 0 })
            {
                waterMark = new Border();
                waterMark.BorderThickness = new Thickness(1, 0, 0, 0);
                waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                waterMark.HorizontalAlignment = HorizontalAlignment.Right;
                waterMark.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(waterMark, 0);
                Grid.SetColumn(waterMark, idx);
                Grid.SetRowSpan(waterMark, row + 1);
                oG.Children.Add(waterMark);
            }
            // Columns 1 to 12 get thinner 0.5 dividers starting at row 2, so they run through the
            // month headings and the data but not the title rows. Column 13 gets no divider here;
            // its right edge is drawn below or by the frame.
            foreach (int idx in new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 })
            {
                waterMark = new Border();
                waterMark.BorderThickness = new Thickness(0.5, 0, 0, 0);
                waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                waterMark.HorizontalAlignment = HorizontalAlignment.Right;
                waterMark.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(waterMark, 2);
                Grid.SetColumn(waterMark, idx);
                Grid.SetRowSpan(waterMark, row);
                oG.Children.Add(waterMark);
            }
            // When BordersEnabled is false, the outer left, right and bottom lines are drawn as separate
            // borders. When it is true, the enclosing border below draws all four sides instead.
            if (!BordersEnabled)
            {
                waterMark = new Border();
                waterMark.BorderThickness = new Thickness(1, 0, 0, 0);
                waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                waterMark.HorizontalAlignment = HorizontalAlignment.Right;
                waterMark.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(waterMark, 0);
                Grid.SetColumn(waterMark, 13);
                Grid.SetRowSpan(waterMark, row + 1);
                oG.Children.Add(waterMark);
                waterMark = new Border();
                waterMark.BorderThickness = new Thickness(1, 0, 0, 0);
                waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                waterMark.HorizontalAlignment = HorizontalAlignment.Left;
                waterMark.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(waterMark, 0);
                Grid.SetColumn(waterMark, 0);
                Grid.SetRowSpan(waterMark, row + 1);
                oG.Children.Add(waterMark);
                waterMark = new Border();
                waterMark.BorderThickness = new Thickness(0, 0, 0, 1);
                waterMark.CornerRadius = new CornerRadius(BorderRadius);
                waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                waterMark.HorizontalAlignment = HorizontalAlignment.Stretch;
                waterMark.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(waterMark, row);
                Grid.SetColumn(waterMark, 0);
                Grid.SetColumnSpan(waterMark, 14);
                oG.Children.Add(waterMark);
            }
            #endregion
            // This Border becomes the frame around oG.
            waterMark = new Border();
            // Without BordersEnabled this wrapper has no thickness and only serves as the container for the
            // grid.
            if (BordersEnabled)
            {
                waterMark.BorderThickness = new Thickness(1, 1, 1, 1);
                waterMark.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                waterMark.CornerRadius = new CornerRadius(BorderRadius);
            }
            // tSrt + 1 is 15. It is passed with start row 2 and the last row index, and both
            // helper calls take the grid by ref after every cell and rule above is in place.
            int tSrt = 14;
            AddRangeRowRules(ref oG, 2, tSrt + 1, row);

            // AddVerticalRulesAt receives 1, the offsets 0, 2 and 4, and the last row index.
            int lleft = 1;
            AddVerticalRulesAt(ref oG, lleft, new int[] { 0, 2, 4 }, row);
            // The finished nesting is rectangleGrid holding the Viewbox elipsew, which holds the
            // frame Border, which holds oG. Only rectangleGrid is added to Page.
            waterMark.Child = oG;
            elipsew.Child = waterMark;
            rectangleGrid.Children.Add(elipsew);
            Page.Children.Add(rectangleGrid);
        }
    }
}

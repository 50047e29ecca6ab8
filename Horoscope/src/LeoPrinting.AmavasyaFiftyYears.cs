/*
 * Lays out one printed page listing, for 50 consecutive years from StartYear, the dates that
 * DallaRa.Panchang returns for the "Amavasya" tithi, with one row per year and up to thirteen
 * month columns. The method first computes the scale and font sizes. It then fills a 14-column
 * Grid in three passes: title and header rows, a column of year labels, and the per-year cells
 * built from PanchangMonthWise and GetMah results. Horizontal and vertical rules are then added as
 * extra Grid children on top of the cells. The grid goes inside a Border, a fill-stretching
 * Viewbox and a margin Grid, and is added to this.Page.Children only as the very last step.
 */
using System;
using System.Resources;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;



namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The left, right, top and bottom values become the container margins, and pageWidth and
        /// pageHeight both feed ComputeScale and size the grids. Nothing built here reaches Page
        /// before the final line, so an exception partway through adds nothing to Page.
        /// </summary>
        void BuildPanchangGrid(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // Only left and top are later passed through ScaleHorizontal and ScaleVertical;
            // rightMargin and bottomMargin go into the container margin unconverted.
            double leftValue = left, rightMargin = right, bottomMargin = bottom;

            StartPage();

            BaseOffset = 0;
            // ComputeScale has to run before ScaleX and ScaleY are read below, because the font
            // sizes and column widths are all derived from them.
            ComputeScale(pageWidth, pageHeight);
            double leftMargin = ScaleHorizontal(leftValue), topMargin = ScaleVertical(top);

            double scale = this.ScaleX;
            // The scale is the smaller of ScaleX and ScaleY, so text keeps within whichever dimension
            // is tighter.
            if (this.ScaleX > this.ScaleY) scale = this.ScaleY;

            // Each size is scaled and then truncated by the int cast. For example, BaseSize 8,
            // Padding 1 and scale 1.5 give (8 + 2 + 1) * 1.5 = 16.5, so SmallFontSize2 becomes 16.
            SmallFontSize2 = (int)((this.BaseSize + 2 + this.Padding) * scale);
            TitleFontSize = (int)((this.HeaderFontBase + this.Padding) * scale);
            TitleFontSize2 = (int)((this.TitleBaseSize + this.Padding) * scale);
            CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);

            DallaRa.Panchang pang = new DallaRa.Panchang();
            // DtType must be a value type, because C# lets a local's fields be assigned without
            // construction only for structs.
            DallaRa.DtType dat;
            // All three fields come from 1 January of StartYear, so Day and Month are always 1.
            // The DateTime constructor throws ArgumentOutOfRangeException if StartYear is outside
            // 1 to 9999.
            dat.Day = new DateTime(StartYear, 1, 1).Day;
            dat.Month = new DateTime(StartYear, 1, 1).Month;
            dat.Year = new DateTime(StartYear, 1, 1).Year;
            // This tithi name is passed unchanged to every PanchangMonthWise call in the year
            // loop.
            string tithiName = "Amavasya";
            // These receive PanchangMonthWise's outputs. Only htcl and htsp are read, using the
            // integer keys 0 to entryCount - 1.
            Hashtable ht = null, htcl = null, htsp = null, htnk = null, htKinds = null;
            Grid grd = new Grid();
            // The inner grid is given the same scaled size as grdcont below, so the Viewbox starts
            // from matching dimensions.
            grd.Width = pageWidth * this.WidthScale;
            grd.Height = pageHeight * this.HeightScale;
            ColumnDefinition cdf = new ColumnDefinition();
            // The year column is 42 * ScaleX wide and each of the 13 month columns is 46 * ScaleX.
            // These widths use ScaleX, not the clamped scale, because the Viewbox rescales the whole
            // grid afterwards.
            cdf.Width = new GridLength(42 * this.ScaleX);
            // There are fourteen columns in total: column 0 for years and columns 1 to 13 for
            // entries. At ScaleX 1 the grid is 42 + 13 * 46 = 640 units wide.
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(46 * this.ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            TextBlock tb;
            // Row starts at -1 and is incremented before each new row is used, so the title lands
            // in row 0, the subtitle in row 1 and the column headers in row 2.
            int row = -1;

            Grid grdcont = new Grid();
            grdcont.RowDefinitions.Add(new RowDefinition());
            grdcont.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the bordered grid to its container without
            // keeping the aspect ratio, so the fixed column widths stretch to the page.
            Viewbox vb = new Viewbox();
            // The container carries the page margins, so the Viewbox fills only the area inside
            // them.
            grdcont.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            grdcont.Width = pageWidth * this.WidthScale;
            grdcont.Height = pageHeight * this.HeightScale;
            grdcont.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Fill;
            string monthName = string.Empty;

            DallaRa.DtType entryDate;
            // entryDate is reused for every entry of every year; each StrToDtType call overwrites
            // it from the next htcl string.
            entryDate = new DallaRa.DtType();

            grd.RowDefinitions.Add(new RowDefinition());
            row++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = TitleFontSize;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.TextFamily05;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Bottom;
            tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tb, row);
            Grid.SetColumn(tb, 0);
            // The title spans columns 0 to 12, so it is centred over thirteen of the fourteen
            // columns, not the full width.
            Grid.SetColumnSpan(tb, 13);
            // The title is element 3 of the result of ExpandTemplateSegments for the
            // PrnPanchSankrantiRpt resource; that same call also receives LanguageResources by
            // reference.
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[3];
            grd.Children.Add(tb);
            grd.RowDefinitions.Add(new RowDefinition());
            row++;
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tb, row);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 13);
            // For ChartType 1 the subtitle is assembled from separate runs. Parentheses and years
            // use TextFamily25 at CellFontSize, while the words use TextFamily05 at
            // SmallFontSize2.
            if (ChartType == 1)
            {
                Run rn = new Run();
                rn.FontSize = CellFontSize;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily25;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = "(";
                tb.Inlines.Add(rn);
                rn = new Run();
                rn.FontSize = SmallFontSize2;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily05;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Elements 3, 5, 4 and 6 of the PrnPanchEkadashiRpt segments are placed around the
                // two years in that order.
                rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tb.Inlines.Add(rn);
                rn = new Run();
                rn.FontSize = CellFontSize;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily25;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = dat.Year.ToString() + " ";
                tb.Inlines.Add(rn);
                rn = new Run();
                rn.FontSize = SmallFontSize2;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily05;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tb.Inlines.Add(rn);
                rn = new Run();
                rn.FontSize = CellFontSize;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily25;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The end year is dat.Year + 49 because the table covers 50 years inclusive. For
                // example, StartYear 2000 gives 2000 to 2049, matching the 50 year rows added
                // below.
                rn.Text = (dat.Year + 49).ToString() + " ";
                tb.Inlines.Add(rn);

                rn = new Run();
                rn.FontSize = SmallFontSize2;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily05;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tb.Inlines.Add(rn);

                rn = new Run();
                rn.FontSize = CellFontSize;
                rn.FontWeight = FontWeights.Bold;
                rn.FontFamily = Fonts.TextFamily25;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = ")";
                tb.Inlines.Add(rn);

            }
            else
            {
                // For any other ChartType the whole subtitle is one run in one font. Segments 8
                // and 9 of tKPTable and segment 3 of PrnPanchEkadashiRpt surround the two years.
                Run rn = new Run();

                rn.FontSize = SmallFontSize2;

                rn.FontFamily = Fonts.TextFamily05;
                rn.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                rn.Text = "(" + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + dat.Year.ToString() + " " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (dat.Year + 49).ToString() + ")";
                tb.Inlines.Add(rn);

            }
            grd.Children.Add(tb);

            grd.RowDefinitions.Add(new RowDefinition());
            row++;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.TextFamily08;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            tb.TextWrapping = TextWrapping.Wrap;
            // The year-column header is placed at row 0 spanning three rows, so in column 0 it
            // shares cells with the start of the title and subtitle.
            Grid.SetRow(tb, 0);
            Grid.SetRowSpan(tb, 3);
            Grid.SetColumn(tb, 0);
            tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grd.Children.Add(tb);
            // Thirteen month headers go in columns 1 to 13, matching the thirteen entry columns.
            for (int month = 0; month < 13; month++)
            {
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontWeight = FontWeights.Bold;
                tb.FontFamily = Fonts.TextFamily08;
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, month + 1);
                // The argument runs from 9 for column 1 to 21 for column 13. Taken as a remainder
                // by 12, that gives 9, 10, 11, 0, 1, ... 8, 9, so the first and last columns show
                // the same SignNames3 entry.
                tb.Text = this.SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + month, 12)];
                grd.Children.Add(tb);
            }

            // Fifty row definitions follow the three heading rows, so the year rows are 3 to 52.
            int yearCount = 50;
            for (int yearRow = 0; yearRow < yearCount; yearRow++)
            {
                grd.RowDefinitions.Add(new RowDefinition());
            }
            int entryCount = 0;

            // yearDate starts one year early because each iteration adds a year before using it,
            // so the first label is dat.Year. A StartYear of 1 makes this constructor throw, and
            // AddYears throws past year 9999, so StartYear must be 2 to 9950.
            DateTime yearDate = new DateTime(dat.Year - 1, dat.Month, dat.Day);
            DallaRa.DtType queryDate;
            queryDate = new DallaRa.DtType();
            // headerRow keeps row 2 so the second pass can restart right above the first year row;
            // column is reset for every year.
            int headerRow = row, column = -1;
            for (int n3 = 0; n3 < yearCount; n3++)
            {
                yearDate = yearDate.AddYears(1);
                row++;
                tb = new System.Windows.Controls.TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.TextFamily25;
                tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = yearDate.Year.ToString();
                grd.Children.Add(tb);
            }


            int spanValue = 0;
            // yearDate is reset so the second pass walks the same 50 dates as the label pass, row
            // for row.
            yearDate = new DateTime(dat.Year - 1, dat.Month, dat.Day);
            row = headerRow;
            Run span;
            // span and subtb live across iterations. subtb in particular carries the text of a tp
            // == 1 cell until the matching tp == 2 entry places it on the grid.
            span = new System.Windows.Documents.Run();
            TextBlock subtb;
            subtb = new System.Windows.Controls.TextBlock();
            for (int n3 = 0; n3 < yearCount; n3++)
            {
                row++;
                column = 0;
                yearDate = yearDate.AddYears(1);
                queryDate.Day = yearDate.Day;
                queryDate.Month = yearDate.Month;
                queryDate.Year = yearDate.Year;
                // PanchangMonthWise is called once per year with that year's 1 January. Its return
                // value is the entry count, and htcl and htsp hold one date string and one number
                // per entry under keys 0 to count - 1.
                entryCount = pang.PanchangMonthWise(queryDate, tithiName, 2, out ht, out htcl, out htsp, out htnk, out htKinds, ChartType);
                if (entryCount > 0)
                {
                    spanValue = Convert.ToInt32(htsp[0]);

                    // The first entry is examined before the main loop only to decide whether that
                    // row needs a leading placeholder cell.
                    entryDate.StrToDtType(htcl[0].ToString());
                    int mil, tp, ampm, sino;
                    pang.GetMah(entryDate, out mil, out tp, out ampm, out sino);
                    // When GetMah reports mil 11 for the first entry, column becomes 1 and the
                    // loop below writes "----" into column 1, so that year's entries start in
                    // column 2. Otherwise column stays 0 and the entries start in column 1.
                    if (mil == 11) column = 1;
                    for (int n4 = 0; n4 < column; n4++)
                    {
                        tb = new System.Windows.Controls.TextBlock();
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        span = new System.Windows.Documents.Run();
                        span.FontFamily = Fonts.TextFamily25;
                        span.Text = "----";
                        span.FontSize = CellFontSize;
                        span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        tb.Inlines.Add(span);
                        Grid.SetColumn(tb, n4 + 1); Grid.SetRow(tb, row);
                        grd.Children.Add(tb);
                    }
                }
                // Each entry advances column by one, except tp == 2, which writes into the cell
                // that tp == 1 opened. If entryCount is 0, nothing is written here and the filler
                // loop dashes all thirteen month columns.
                for (int n4 = 0; n4 < entryCount; n4++)
                {
                    spanValue = Convert.ToInt32(htsp[n4]);
                    // A Hashtable returns null for a missing key, so htcl must hold every key
                    // below entryCount, or ToString throws a NullReferenceException.
                    entryDate.StrToDtType(htcl[n4].ToString());
                    // The default month name comes from AlternateMonthNames, indexed by the entry's calendar
                    // month (1 to 12, hence the - 1).
                    monthName = this.AlternateMonthNames[entryDate.Month - 1];


                    int mil, tp, ampm, sino;
                    // GetMah runs again for each entry, including the first; only tp decides the
                    // layout from here on.
                    pang.GetMah(entryDate, out mil, out tp, out ampm, out sino);
                    // Positive tp values 1 and 2 pair up into one shared cell. Any other positive
                    // value neither adds a cell nor advances column.
                    if (tp > 0)
                    {
                        monthName = this.AlternateMonthNames[entryDate.Month - 1];
                        Viewbox vbVb;
                        // A Viewbox is created for every positive tp, but only the tp == 2 branch
                        // puts it on the grid.
                        vbVb = new System.Windows.Controls.Viewbox();
                        vbVb.Stretch = System.Windows.Media.Stretch.Fill;
                        if (tp == 1)
                        {
                            // tp == 1 claims the next column and starts a fresh subtb holding the
                            // day and month name. It is not added to the grid here, and unlike
                            // ordinary cells there is no space between the day and the name.
                            column++;

                            subtb = new System.Windows.Controls.TextBlock();

                            subtb.HorizontalAlignment = HorizontalAlignment.Center;
                            subtb.VerticalAlignment = VerticalAlignment.Center;
                            span = new System.Windows.Documents.Run();
                            span.FontFamily = Fonts.TextFamily25;
                            span.Text = entryDate.Day.ToString();
                            span.FontSize = CellFontSize;
                            span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            subtb.Inlines.Add(span);


                            span = new System.Windows.Documents.Run();
                            span.FontFamily = Fonts.TextFamily11;
                            span.Text = monthName;
                            span.FontSize = SmallFontSize2;
                            span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            subtb.Inlines.Add(span);
                        }
                        else if (tp == 2)
                        {
                            // tp == 2 does not advance column, so the finished pair lands in the
                            // same column that tp == 1 claimed.
                            tb = new TextBlock();

                            tb.HorizontalAlignment = HorizontalAlignment.Right;
                            tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Margin = new Thickness(1, 0, 1, 0);
                            tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                            span = new System.Windows.Documents.Run();
                            span.FontFamily = Fonts.TextFamily25;
                            // The second date is appended to the pending subtb after a slash, so
                            // the cell reads as the first day and name, then "/", then the second
                            // day and name.
                            span.Text = "/" + entryDate.Day.ToString();
                            span.FontSize = CellFontSize;
                            span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            subtb.Inlines.Add(span);

                            span = new System.Windows.Documents.Run();
                            span.FontFamily = Fonts.TextFamily11;
                            span.Text = monthName;
                            span.FontSize = SmallFontSize2;
                            span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            subtb.Inlines.Add(span);

                            // Adding a UIElement to a TextBlock's Inlines wraps it in an
                            // InlineUIContainer, which nests subtb inside the right-aligned tb.
                            tb.Inlines.Add(subtb);

                            // The Fill Viewbox squeezes or stretches the two-date text to the
                            // cell, so the longer pair fits the same 46-unit column.
                            vbVb.Child = tb;
                            Grid.SetColumn(vbVb, column);
                            Grid.SetRow(vbVb, row);
                            grd.Children.Add(vbVb);
                        }



                    }
                    else
                    {
                        // Ordinary entries, with tp 0 or below, each take the next column and get
                        // their own right-aligned cell with a space between the day and the name.
                        column++;

                        tb = new System.Windows.Controls.TextBlock();
                        tb.HorizontalAlignment = HorizontalAlignment.Right;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Margin = new Thickness(0, 0, 1, 0);

                        span = new System.Windows.Documents.Run();
                        span.FontFamily = Fonts.TextFamily25;
                        span.Text = entryDate.Day.ToString() + " ";
                        span.FontSize = CellFontSize;
                        span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        tb.Inlines.Add(span);

                        span = new System.Windows.Documents.Run();
                        span.FontFamily = Fonts.TextFamily11;
                        span.Text = monthName;
                        span.FontSize = SmallFontSize2;
                        span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        tb.Inlines.Add(span);

                        Grid.SetColumn(tb, column);
                        Grid.SetRow(tb, row);
                        grd.Children.Add(tb);
                    }
                }
                // The remaining columns from column + 1 to 13 are dashed. For example, twelve
                // ordinary entries with no placeholder end at column 12, so only column 13 gets
                // "----"; if column reached 13 nothing is added.
                for (int n4 = column + 1; n4 < 14; n4++)
                {
                    tb = new System.Windows.Controls.TextBlock();
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;
                    span = new System.Windows.Documents.Run();
                    span.FontFamily = Fonts.TextFamily25;
                    span.Text = "----";
                    span.FontSize = CellFontSize;
                    span.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    tb.Inlines.Add(span);
                    Grid.SetColumn(tb, n4); Grid.SetRow(tb, row);
                    grd.Children.Add(tb);
                }
            }

            // The rule borders are drawn after the cells, so they sit above them in the Grid's
            // child order.
            Border border;
            border = new System.Windows.Controls.Border();
            // This border has no child and is top-aligned, so its 0.5 top and bottom edges
            // collapse into a thin line along the top of row 0 across all columns.
            border.BorderThickness = new Thickness(0d, 0.5d, 0d, 0.5d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 0);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            grd.Children.Add(border);

            border = new System.Windows.Controls.Border();
            border.BorderThickness = new Thickness(0d, 0.5d, 0d, 0.5d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 1);
            // The rule under the subtitle starts at column 1, leaving column 0 open where the year
            // header spans rows 0 to 2.
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 14);
            grd.Children.Add(border);
            border = new System.Windows.Controls.Border();
            border.BorderThickness = new Thickness(0d, 0.5d, 0d, 0.5d);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            grd.Children.Add(border);

            // These are light rules every five years. With the final row 52, row / 5 is 10, so n5
            // runs from 1 to 9 and rows 8, 13, ..., 48 get a top rule separating years 5 and 6, 10
            // and 11, and so on up to 45 and 46.
            for (int n5 = 1; n5 < row / 5; n5++)
            {
                border = new System.Windows.Controls.Border();
                border.BorderThickness = new Thickness(0d, 0, 0, 0.5d);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(border, n5 * 5 + 3);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                grd.Children.Add(border);
            }
            // A 1-unit rule on the right edge of column 0 runs from row 0 through the last row,
            // separating the years from the months.
            int[] edgeColumns = new int[] { 0 };
            for (int n5 = 0; n5 < edgeColumns.Length; n5++)
            {
                border = new System.Windows.Controls.Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, edgeColumns[n5]);
                Grid.SetRowSpan(border, row + 1);
                grd.Children.Add(border);
            }
            // Thinner 0.5 rules on the right edges of columns 1 to 12 start at the header row.
            // Column 13's right edge belongs to the outer frame.
            int[] innerColumns = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            for (int n5 = 0; n5 < innerColumns.Length; n5++)
            {
                border = new System.Windows.Controls.Border();
                border.BorderThickness = new Thickness(0.5, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, innerColumns[n5]);
                Grid.SetRowSpan(border, row);
                grd.Children.Add(border);
            }
            // When BordersEnabled is false, the outer frame is drawn as separate left, right and bottom
            // rules. When it is true, the enclosing Border supplies a rounded frame instead.
            if (!BordersEnabled)
            {
                border = new System.Windows.Controls.Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, row + 1);
                grd.Children.Add(border);
                border = new System.Windows.Controls.Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 0);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                grd.Children.Add(border);
                border = new System.Windows.Controls.Border();
                border.BorderThickness = new Thickness(0d, 0.5d, 0d, 0.5d);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                grd.Children.Add(border);
            }
            // Without BordersEnabled this Border keeps its default zero thickness and only hosts
            // the grid.
            border = new System.Windows.Controls.Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            int columnCount = 14;
            // AddRangeRowRules receives the grid by reference, starting row 2, columnCount + 1
            // (15) and the last row index.
            AddRangeRowRules(ref grd, 2, columnCount + 1, row);
            int ruleCount = 1; int[] ruleColumns = new int[3] { 0, 2, 4 };
            // AddVerticalRulesAt receives the grid, a count of 1, the column array {0, 2, 4} and
            // the last row index.
            AddVerticalRulesAt(ref grd, ruleCount, ruleColumns, row);

            // The nesting is grd inside border, inside vb, inside grdcont. The page sees none of
            // it until grdcont is added to Page.Children on the last line.
            border.Child = grd;
            vb.Child = border;
            grdcont.Children.Add(vb);
            this.Page.Children.Add(grdcont);
        }
    }
}

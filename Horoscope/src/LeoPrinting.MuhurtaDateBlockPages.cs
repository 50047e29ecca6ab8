/*
 * Lays out a multi-page printable table of candidate muhurta dates and, under each date, its
 * candidate times. Each page holds a fixed 50-row WPF grid, placed in a Viewbox inside a margin
 * grid and added to this.Page. The date list is fetched once from muhurtaProcess; for each date
 * the time list is fetched, and for each time ShowTimesKundli and SetRecForMuArr set up
 * Alf[CurrentIndex] before its fields are read into cells. There are two layouts: a 13-column one,
 * and a 14-column one with an extra RekhaTotal column for category 1 sub 4 and category 20 sub 1.
 * Both share one row counter and the same page-break steps, which attach the full grid, advance
 * the page counters, call StartPage and rebuild the grids with fresh scale, margins and font
 * sizes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Windows.Media.TextFormatting;
using System.Printing; 
using System.Data;
using DallaRa;
using Horoscope;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the whole muhurta table for the current ChartType, CategoryIndex and subIndex.
        /// Left and top margins pass through GetMarginLeftPoint and GetMarginTopPoint; right and
        /// bottom are used as passed. GrdX and GrdY go to ComputeScale and, multiplied by
        /// WidthScale and HeightScale, give the size of every grid built here. The method returns
        /// at once when IsDisabled is set. It can also stop partway through the table when
        /// SkipPageCreation is set and PageNumber2 reaches MaxPages at a page break.
        /// </summary>
        private void LayoutMuhurtaPages(double pMarginLeft, double pMarginRight, double pMarginTop, double pMarginBottom, double GrdX, double GrdY)
        {
            if (this.IsDisabled)
            {
                return;
            }
            // BaseOffset is reset and ComputeScale runs before any size is derived, because
            // ScaleX, ScaleY, WidthScale and HeightScale are read right after it. Every page break
            // repeats these steps in the same order.
            this.BaseOffset = 0;
            ComputeScale(GrdX, GrdY);
            double MarginLeft = GetMarginLeftPoint(pMarginLeft);
            double MarginTop = GetMarginTopPoint(pMarginTop);

            // Right and bottom margins are the raw arguments. At page breaks only the left and top
            // margins are recomputed; these two keep their first values for every page.
            double MarginRight = pMarginRight;
            double MarginBottom = pMarginBottom;

            // Font sizes use the zoom capped at ScaleY. Column widths below multiply by
            // ScaleX itself, so above ScaleY the widths keep growing while the fonts stop.
            double ZoomMag = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                ZoomMag = this.ScaleY;
            }
            // The int casts truncate. For example, with BaseSize 8, Padding 1, ScaleX 1.5 and
            // ScaleY 1.25, ZoomMag is 1.25 and SmallFontSize2 is (int)(9 × 1.25) = (int)11.25 =
            // 11. The two other sizes follow the same rule from their own base values.
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * ZoomMag);
            this.TitleFontSize2 = (int)((this.rptFontSizeBase + this.Padding) * ZoomMag);
            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * ZoomMag);

            TextBlock tb;
            // rowindex is the next free row in the current 50-row table grid. It is 0 after this
            // step, and each layout branch moves it on before writing anything.
            int rowindex = -1;
            rowindex++;

            // page container
            Grid grdh = new Grid();
            grdh.RowDefinitions.Add(new RowDefinition());
            grdh.ColumnDefinitions.Add(new ColumnDefinition());
            // grdh supplies the margins and the fixed outer size. The Viewbox, with
            // Stretch.Uniform, scales the whole table grid as one piece to fit inside grdh, keeps
            // its aspect ratio, and aligns it to the left.
            Viewbox vbx = new Viewbox();
            grdh.Margin = new Thickness(MarginLeft, MarginTop, MarginRight, MarginBottom);
            grdh.Width = GrdX * this.WidthScale;
            grdh.Height = GrdY * this.HeightScale;
            grdh.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbx, 0);
            Grid.SetColumn(vbx, 0);
            vbx.HorizontalAlignment = HorizontalAlignment.Left;
            vbx.Stretch = Stretch.Uniform;

            // ActiveSet is cleared and then set to this.activeSet for the whole layout. It is set
            // back to null after the last grid is attached at the end of the method.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = this.activeSet;
            // dateMode 0 is stored in the field and passed to CallFillDates. The returned date
            // table drives the outer loops. The code uses three of its columns: column 0 is the
            // date text parsed by DtType, column 1 is the weekday index, and the last column is a
            // colour code for the date cells.
            this.dateMode = 0;
            this.dateTable = this.muhurtaProcess.CallFillDates(this.dateMode);

            DataTable dtSub = new DataTable();
            // The sub category table for this ChartType and CategoryIndex is filtered to the row
            // whose SubIndex equals this.subIndex, and that row's SubCategory text becomes the
            // page title. If no row matches, subRows[0] throws IndexOutOfRangeException before
            // anything is added to the page.
            GlobalFunction.GetSubCategoryFromMuhurtha(this.ChartType, ref dtSub, (byte)this.CategoryIndex);
            DataRow[] subRows = dtSub.Select("SubIndex=" + this.subIndex);
            string subCatgry = subRows[0]["SubCategory"].ToString();

            // These name lists are indexed by cell values further down. stPaksha entries 0 and 1
            // prefix numbered tithis, stTithi entries 14 and 15 name the two tithis shown by name,
            // and stYoga and stKaran are indexed directly by the MuArr Yoga and Karan values.
            string[] stPaksha = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TablesPakshaNm"), ref this.LanguageResources);
            string[] stTithi = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PanchKaranTithiNm3"), ref this.LanguageResources);
            string[] stYoga = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroYogaNm3"), ref this.LanguageResources);
            string[] stKaran = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroKaranNm3"), ref this.LanguageResources);

            // These locals are declared once because both layout branches assign and use them.
            // grdrpt, grdh and vbx are replaced with new instances at each page break.
            Grid grdrpt;
            ColumnDefinition cd;
            double[] colWidths;
            string[] MuLegend;
            int j;
            DtType dttype;
            int months;
            int years;
            int lastindex;
            int priority;
            string verfiedSlok;
            Run r;

            // wideTable selects the 14-column layout, and only for CategoryIndex 1 with subIndex 4
            // or CategoryIndex 20 with subIndex 1. That layout differs by one extra header entry
            // and by a RekhaTotal column placed before the verification column. All other
            // combinations use the 13-column layout.
            bool wideTable = (this.CategoryIndex == 1 && this.subIndex == 4) || (this.CategoryIndex == 20 && this.subIndex == 1);
            if (!wideTable)
            {
                // Base widths of the 13 columns, scaled by ScaleX. They sum to 640, the
                // same as the 14 widths of the wide layout.
                colWidths = new double[] { 70, 40, 42, 42, 32, 45, 45, 45, 68, 68, 45, 45, 53 };
                // grdrpt is the table itself. Its 50 RowDefinitions keep the default star height,
                // and its Height is fixed, so each row is one fiftieth of GrdY × HeightScale
                // whatever it holds. The column widths are absolute and sum to 640 × ScaleX.
                grdrpt = new Grid();
                grdrpt.Width = GrdX * this.WidthScale;
                grdrpt.Height = GrdY * this.HeightScale;
                foreach (double w in colWidths)
                {
                    cd = new ColumnDefinition();
                    cd.Width = new GridLength(w * this.ScaleX);
                    grdrpt.ColumnDefinitions.Add(cd);
                }
                // 50 is also the row count tested by every page-break check below. If one is
                // changed without the other, rows are left unused, or WPF clamps the extra indexes
                // to the last row and stacks text there.
                for (int k = 0; k < 50; k++)
                {
                    grdrpt.RowDefinitions.Add(new RowDefinition());
                }
                // rowindex becomes 1 so the title can sit at rowindex - 1 = 0 and span rows 0 and
                // 1.
                rowindex++;

                // title: sub category
                tb = new TextBlock();
                tb.FontSize = this.TitleFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                // With rowindex at 1, the title covers rows 0 and 1 across all 13 columns, centred
                // both ways. rowindex then moves to 2 for the first header row.
                Grid.SetRow(tb, rowindex - 1);
                Grid.SetRowSpan(tb, 2);
                Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, 13);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = subCatgry;
                grdrpt.Children.Add(tb);
                rowindex++;

                // These are fifteen header strings, each a chosen segment of a resource string
                // split by ExpandTemplateSegments. Entries 0 to 10 fill the first header row and
                // entries 11 to 14 the second. Placement depends on position in this array, not on
                // the keys, so reordering it moves headers to other columns.
                MuLegend = new string[] {
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchRpt4"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Day1"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[8],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Tithi"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[7],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[5],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[10],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[1],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[2],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MuhurtaLegend"), ref this.LanguageResources)[1],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[9],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[10],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[3],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tHouseSignificators"), ref this.LanguageResources)[0]
                };
                // The legend is kept in the Latitudes field, and the header code below reads it
                // from there, not from MuLegend.
                this.Latitudes = MuLegend;

                // Latitudes.Length - 4 leaves 11 entries for this row. Tracing j: entries 0 and 1
                // go to columns 0 and 1, and entry 2 spans columns 2 and 3. Entry 3 skips column 4
                // and lands in column 5, and entries 4 to 10 fill columns 6 to 12. Column 4 is
                // left free for the % sign added next.
                j = 0;
                for (int i = 0; i < this.Latitudes.Length - 4; i++)
                {
                    tb = new TextBlock();
                    tb.FontSize = this.SmallFontSize2;
                    tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    tb.FontFamily = Fonts.TextFont;
                    tb.FontWeight = FontWeights.Bold;
                    Grid.SetRow(tb, rowindex);
                    // Entry 2 spans the two time columns. j is bumped here and again at the end of
                    // the loop, so after this entry j is 4.
                    if (i == 2)
                    {
                        Grid.SetColumn(tb, j);
                        Grid.SetColumnSpan(tb, 2);
                        j++;
                    }
                    else if (i == 3)
                    {
                        // Entry 3 moves j from 4 to 5 before placing itself, which leaves column 4
                        // free for the separate % header.
                        j++;
                        Grid.SetColumn(tb, j);
                    }
                    else
                    {
                        Grid.SetColumn(tb, j);
                    }
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.Text = this.Latitudes[i];
                    grdrpt.Children.Add(tb);
                    j++;
                }

                // The % header goes over column 4, the percentage column. It uses the digit font
                // and CellFontSize, like the values beneath it.
                tb = new TextBlock();
                tb.FontSize = this.CellFontSize;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.DigitFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 4);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = "%";
                grdrpt.Children.Add(tb);
                rowindex++;

                // second header row
                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                // The second header row holds entries 11 to 14, over the two time columns 2 and 3
                // and over columns 10 and 11. Data rows start at rowindex 4, so the first grid has
                // 46 rows for data and headings.
                tb.Text = this.Latitudes[11];
                grdrpt.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = this.Latitudes[12];
                grdrpt.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 10);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = this.Latitudes[13];
                grdrpt.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 11);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = this.Latitudes[14];
                grdrpt.Children.Add(tb);
                rowindex++;

                // State for the table: months and years start at 0, so the first date gets a month
                // heading unless its parsed month and year are both 0. lastindex counts the time
                // rows written for the current date. subCatgry is reused from here on as scratch
                // text for cells.
                subCatgry = "";
                dttype = new DtType();
                months = 0;
                years = 0;
                lastindex = 0;
                priority = 0;
                verfiedSlok = "";
                // The outer loop makes one pass per date row. Each pass writes an optional month
                // heading and then one table row per time returned by CallFillTime for that date.
                for (int tdi = 0; tdi < this.dateTable.Rows.Count; tdi++)
                {
                    // This check runs before the month heading. A date that follows a full grid
                    // therefore starts its heading on the next page. On a break, rowindex goes to
                    // -1 and the full grid goes into the Viewbox, the container and this.Page
                    // before the page advances.
                    if (rowindex == 50)
                    {
                        rowindex = -1;
                        vbx.Child = grdrpt;
                        grdh.Children.Add(vbx);
                        this.Page.Children.Add(grdh);
                        // With SkipPageCreation set, only PageNumber2 advances, and no
                        // AddCurrentPage call or label is made. When PageNumber2 equals MaxPages,
                        // the method returns here, so the grid just attached is the last one and
                        // the steps at the end of the method are not reached.
                        if (this.SkipPageCreation)
                        {
                            if (this.MaxPages == this.PageNumber2)
                            {
                                return;
                            }
                            this.PageNumber2++;
                        }
                        else
                        {
                            // Otherwise AddCurrentPage is called and a label is stored under the
                            // incremented PageNumber. For example, with PageLabelPrefix P and
                            // PageNumber2 becoming 3, the label is "P-[3]".
                            this.PageNumber++;
                            this.AddCurrentPage();
                            this.PageNumber2++;
                            this.PageLabels.Add(this.PageNumber, this.PageLabelPrefix + "-[" + this.PageNumber2 + "]");
                        }
                        // StartPage runs first. Then the scale, the left and top margins and the
                        // three font sizes are recomputed in the same order as at the top of the
                        // method, before the new grids read them.
                        this.StartPage();
                        this.BaseOffset = 0;
                        ComputeScale(GrdX, GrdY);
                        MarginLeft = GetMarginLeftPoint(pMarginLeft);
                        MarginTop = GetMarginTopPoint(pMarginTop);
                        ZoomMag = this.ScaleX;
                        if (this.ScaleX > this.ScaleY)
                        {
                            ZoomMag = this.ScaleY;
                        }
                        this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * ZoomMag);
                        this.TitleFontSize2 = (int)((this.rptFontSizeBase + this.Padding) * ZoomMag);
                        this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * ZoomMag);

                        // The new table grid repeats the column and row setup. rowindex goes from
                        // -1 to 0, so continuation pages carry no title or column headers and use
                        // all 50 rows.
                        grdrpt = new Grid();
                        grdrpt.Width = GrdX * this.WidthScale;
                        grdrpt.Height = GrdY * this.HeightScale;
                        foreach (double w in colWidths)
                        {
                            cd = new ColumnDefinition();
                            cd.Width = new GridLength(w * this.ScaleX);
                            grdrpt.ColumnDefinitions.Add(cd);
                        }
                        for (int k = 0; k < 50; k++)
                        {
                            grdrpt.RowDefinitions.Add(new RowDefinition());
                        }
                        rowindex++;

                        // A new container and Viewbox are made because the previous ones are now
                        // attached to the page. The new Viewbox gets its child only when this grid
                        // fills up or the table ends.
                        grdh = new Grid();
                        grdh.RowDefinitions.Add(new RowDefinition());
                        grdh.ColumnDefinitions.Add(new ColumnDefinition());
                        vbx = new Viewbox();
                        grdh.Margin = new Thickness(MarginLeft, MarginTop, MarginRight, MarginBottom);
                        grdh.Width = GrdX * this.WidthScale;
                        grdh.Height = GrdY * this.HeightScale;
                        grdh.HorizontalAlignment = HorizontalAlignment.Stretch;
                        Grid.SetRow(vbx, 0);
                        Grid.SetColumn(vbx, 0);
                        vbx.HorizontalAlignment = HorizontalAlignment.Left;
                        vbx.Stretch = Stretch.Uniform;
                    }
                    // Here subCatgry holds the date text from column 0, and StrToDtType parses it
                    // into the Month and Year compared below.
                    subCatgry = this.dateTable.Rows[tdi][0].ToString();
                    dttype.StrToDtType(subCatgry);
                    // A heading row spanning all 13 columns is written whenever the month or year
                    // differs from the previous date. No full-grid check is made first, so the
                    // heading can take row 49. The inner loop then breaks the page before the
                    // date's first time row.
                    if (dttype.Month != months || dttype.Year != years)
                    {
                        months = dttype.Month;
                        years = dttype.Year;
                        tb = new TextBlock();
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 0);
                        Grid.SetColumnSpan(tb, 13);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        r = new Run();
                        r.FontFamily = Fonts.TextFont;
                        // stMonWise is indexed by Month - 1, so months 1 to 12 map to entries 0 to
                        // 11. The year follows as a second run in the digit font after a comma, so
                        // year Y appears as ",Y".
                        r.Text = this.stMonWise[months - 1];
                        r.FontSize = this.SmallFontSize2;
                        r.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        tb.Inlines.Add(r);
                        r = new Run();
                        r.FontFamily = Fonts.DigitFont;
                        r.Text = "," + years;
                        r.FontSize = this.CellFontSize;
                        r.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        tb.Inlines.Add(r);
                        grdrpt.Children.Add(tb);
                        rowindex++;
                    }
                    // CallFillTime returns the time rows for SelectedDateIndex. It also fills
                    // timeBuffer, whose entry ktr gives the colour code for time row ktr.
                    // SetRecForMuArr with code 2 is then called for this date with time index 0,
                    // before any time row is processed.
                    this.bestTimeIndex = 0;
                    this.SelectedDateIndex = tdi;
                    this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
                    this.recordResult = this.muhurtaProcess.SetRecForMuArr((byte)2, this.SelectedDateIndex, 0);
                    // lastindex restarts at 0 for each date, so only the first time row of a date
                    // shows the date and weekday.
                    lastindex = 0;
                    for (int ktr = 0; ktr < this.timeTable.Rows.Count; ktr++)
                    {
                        // verfiedSlok is rebuilt for each time row from the rejection flags read
                        // further down.
                        verfiedSlok = "";
                        // These are the same page-break steps, taken before each time row. A
                        // date's times can therefore run onto a new page. lastindex is not reset
                        // by the break, so the date and weekday are not written again on that
                        // page.
                        if (rowindex == 50)
                        {
                            rowindex = -1;
                            vbx.Child = grdrpt;
                            grdh.Children.Add(vbx);
                            this.Page.Children.Add(grdh);
                            if (this.SkipPageCreation)
                            {
                                if (this.MaxPages == this.PageNumber2)
                                {
                                    return;
                                }
                                this.PageNumber2++;
                            }
                            else
                            {
                                this.PageNumber++;
                                this.AddCurrentPage();
                                this.PageNumber2++;
                                this.PageLabels.Add(this.PageNumber, this.PageLabelPrefix + "-[" + this.PageNumber2 + "]");
                            }
                            this.StartPage();
                            this.BaseOffset = 0;
                            ComputeScale(GrdX, GrdY);
                            MarginLeft = GetMarginLeftPoint(pMarginLeft);
                            MarginTop = GetMarginTopPoint(pMarginTop);
                            ZoomMag = this.ScaleX;
                            if (this.ScaleX > this.ScaleY)
                            {
                                ZoomMag = this.ScaleY;
                            }
                            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * ZoomMag);
                            this.TitleFontSize2 = (int)((this.rptFontSizeBase + this.Padding) * ZoomMag);
                            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * ZoomMag);

                            grdrpt = new Grid();
                            grdrpt.Width = GrdX * this.WidthScale;
                            grdrpt.Height = GrdY * this.HeightScale;
                            foreach (double w in colWidths)
                            {
                                cd = new ColumnDefinition();
                                cd.Width = new GridLength(w * this.ScaleX);
                                grdrpt.ColumnDefinitions.Add(cd);
                            }
                            for (int k = 0; k < 50; k++)
                            {
                                grdrpt.RowDefinitions.Add(new RowDefinition());
                            }
                            rowindex++;

                            grdh = new Grid();
                            grdh.RowDefinitions.Add(new RowDefinition());
                            grdh.ColumnDefinitions.Add(new ColumnDefinition());
                            vbx = new Viewbox();
                            grdh.Margin = new Thickness(MarginLeft, MarginTop, MarginRight, MarginBottom);
                            grdh.Width = GrdX * this.WidthScale;
                            grdh.Height = GrdY * this.HeightScale;
                            grdh.HorizontalAlignment = HorizontalAlignment.Stretch;
                            Grid.SetRow(vbx, 0);
                            Grid.SetColumn(vbx, 0);
                            vbx.HorizontalAlignment = HorizontalAlignment.Left;
                            vbx.Stretch = Stretch.Uniform;
                        }
                        // ShowTimesKundli sets CurrentIndex, which selects the Alf entry read by
                        // every later cell of this row, so it must run before any Alf access.
                        // SetRecForMuArr with code 7 is then called for this date and time.
                        this.bestTimeIndex = ktr;
                        this.muhurtaProcess.ShowTimesKundli(this.SelectedDateIndex, this.bestTimeIndex, out this.kundliBuffer, out this.CurrentIndex);
                        this.recordResult = this.muhurtaProcess.SetRecForMuArr((byte)7, this.SelectedDateIndex, this.bestTimeIndex);
                        subCatgry = this.timeTable.Rows[ktr][0].ToString();
                        lastindex++;
                        // Only the first time row of a date fills columns 0 and 1. Both cells take
                        // their colour from MapCodeToColor of the date row's last column converted
                        // to byte. The weekday name is WeekdayNames indexed by the integer in
                        // column 1.
                        if (lastindex == 1)
                        {
                            tb = new TextBlock();
                            tb.FontSize = this.CellFontSize;
                            tb.FontFamily = Fonts.DigitFont;
                            tb.Foreground = new SolidColorBrush(MapCodeToColor(Convert.ToByte(this.dateTable.Rows[tdi][this.dateTable.Columns.Count - 1])));
                            Grid.SetRow(tb, rowindex);
                            Grid.SetColumn(tb, 0);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.Text = this.dateTable.Rows[tdi][0].ToString();
                            grdrpt.Children.Add(tb);

                            tb = new TextBlock();
                            tb.FontSize = this.SmallFontSize2;
                            tb.FontFamily = Fonts.TextFont;
                            tb.Foreground = new SolidColorBrush(MapCodeToColor(Convert.ToByte(this.dateTable.Rows[tdi][this.dateTable.Columns.Count - 1])));
                            Grid.SetRow(tb, rowindex);
                            Grid.SetColumn(tb, 1);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.Text = this.WeekdayNames[Convert.ToInt32(this.dateTable.Rows[tdi][1])];
                            grdrpt.Children.Add(tb);
                        }

                        // Flag tokens are appended in a fixed order: FlagRej[3] gives 1, [1] gives
                        // 5, [51] gives 6, [0] gives 7, [2] gives 8, [4] gives 9, [11] gives 10,
                        // and the Alf entry's own FlagRej[52] gives 11. For example, with only
                        // FlagRej[3] and FlagRej[2] set, the text is "1,8," before trimming.
                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[3] == 1)
                        {
                            verfiedSlok += "1,";
                        }

                        // Columns 2 and 3 show the first two time-table columns as text, and
                        // column 4 shows the third with % appended. Every cell from here on is
                        // coloured by MapCodeToColor(timeBuffer[ktr]).
                        subCatgry = this.timeTable.Rows[ktr][0].ToString();
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 2);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        subCatgry = this.timeTable.Rows[ktr][1].ToString();
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 3);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        subCatgry = this.timeTable.Rows[ktr][2].ToString() + "%";
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 4);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        subCatgry = "";
                        // Only Tithi 15 and 30 are shown by name, as stTithi[14] and stTithi[15].
                        // Any other value above 15 shows stPaksha[1], and any other value up to 15
                        // shows stPaksha[0]; either is followed by a space and the byte-cast
                        // result of FloorRemainderFloat(Tithi, 15). For example, if that call
                        // gives 3 for Tithi 18, the cell reads stPaksha[1] + " 3".
                        priority = (byte)CalculationHelpers.FloorRemainderFloat(this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi, 15f);
                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi > 15)
                        {
                            if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 30)
                            {
                                subCatgry = stTithi[15];
                            }
                            else
                            {
                                subCatgry = stPaksha[1];
                                subCatgry += " " + priority.ToString();
                            }
                        }
                        else
                        {
                            if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 15)
                            {
                                subCatgry = stTithi[14];
                            }
                            else
                            {
                                subCatgry = stPaksha[0];
                                subCatgry += " " + priority.ToString();
                            }
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 5);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[1] == 1)
                        {
                            verfiedSlok += "5,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 6);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        // Column 6 shows SignNames indexed by Rasi[2], and column 10 shows
                        // SignNames indexed by Rasi[1]. Both values are cast to int and used
                        // directly as array indexes, so each must fall within SignNames.
                        tb.Text = this.SignNames[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2]];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[51] == 1)
                        {
                            verfiedSlok += "6,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 7);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        // Column 7 shows NakshatraNames2 indexed by Nakshatra[2]. As with the
                        // signs, the value is cast to int and used directly as the index.
                        tb.Text = this.NakshatraNames2[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Nakshatra[2]];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[0] == 1)
                        {
                            verfiedSlok += "7,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 8);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        // Columns 8 and 9 show stYoga[Yoga] and stKaran[Karan]. Both lists come
                        // from the resource strings split at the top of the method.
                        tb.Text = stYoga[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Yoga];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[2] == 1)
                        {
                            verfiedSlok += "8,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 9);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = stKaran[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Karan];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[4] == 1)
                        {
                            verfiedSlok += "9,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 10);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = this.SignNames[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[1]];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[11] == 1)
                        {
                            verfiedSlok += "10,";
                        }

                        // Here phase is Rasi[2] counted from Lagna, and the display adds 1. Adding
                        // 12 keeps the left operand non-negative when Rasi[2] is below Lagna,
                        // because C# % keeps the dividend's sign. For example, Rasi[2] 3 and Lagna
                        // 10 give (3 - 10 + 12) % 12 = 5, shown as 6. Equal values show 1.
                        int phase = (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2] - this.muhurtaProcess.Alf[this.CurrentIndex].Lagna + 12) % 12;
                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 11);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = (phase + 1).ToString();
                        grdrpt.Children.Add(tb);

                        // This flag is read from FlagRej on the Alf entry itself, not from its
                        // MuArr as the other flags are.
                        if (this.muhurtaProcess.Alf[this.CurrentIndex].FlagRej[52] == 1)
                        {
                            verfiedSlok += "11,";
                        }

                        // Every token is at least two characters long, so Length > 1 means at
                        // least one flag was set. Trimming turns "1,8," into "1,8". With no flags
                        // the string stays empty and column 12 is blank.
                        if (verfiedSlok.Length > 1)
                        {
                            verfiedSlok = verfiedSlok.Substring(0, verfiedSlok.Length - 1);
                        }
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 12);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = verfiedSlok;
                        grdrpt.Children.Add(tb);

                        // One grid row is used per time. The next time row or date starts with the
                        // full-grid check against 50.
                        rowindex++;
                    }
                }
            }
            else
            {
                // These are fourteen base widths: column 12 holds RekhaTotal and column 13 the
                // flag list. Most other columns are narrower than in the 13-column layout and the
                // two time columns are wider, so the total is still 640.
                colWidths = new double[] { 70, 38, 45, 45, 32, 40, 40, 40, 65, 65, 35, 35, 50, 40 };
                // This grid is built the same way as in the narrow layout, with a fixed size,
                // absolute column widths scaled by ScaleX, and 50 equal star rows matching the
                // page-break count.
                grdrpt = new Grid();
                grdrpt.Width = GrdX * this.WidthScale;
                grdrpt.Height = GrdY * this.HeightScale;
                foreach (double w in colWidths)
                {
                    cd = new ColumnDefinition();
                    cd.Width = new GridLength(w * this.ScaleX);
                    grdrpt.ColumnDefinitions.Add(cd);
                }
                for (int k = 0; k < 50; k++)
                {
                    grdrpt.RowDefinitions.Add(new RowDefinition());
                }
                rowindex++;

                // title: sub category
                tb = new TextBlock();
                tb.FontSize = this.TitleFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                // The title again occupies rows 0 and 1, but spans all 14 columns. rowindex moves
                // to 2 afterwards.
                Grid.SetRow(tb, rowindex - 1);
                Grid.SetRowSpan(tb, 2);
                Grid.SetColumn(tb, 0);
                Grid.SetColumnSpan(tb, 14);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = subCatgry;
                grdrpt.Children.Add(tb);
                rowindex++;

                // These are sixteen header strings. MuOptionStr1 segment 30 is inserted at
                // position 10, so every later entry sits one place further on than in the narrow
                // list. The header placement below depends on that shift.
                MuLegend = new string[] {
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchRpt4"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Day1"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[8],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("Tithi"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[7],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[5],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[0],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("TevaCommonStr"), ref this.LanguageResources)[10],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[1],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("AstroPlanetNm3"), ref this.LanguageResources)[2],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MuOptionStr1"), ref this.LanguageResources)[30],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("MuhurtaLegend"), ref this.LanguageResources)[1],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[9],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuTimesTopHead"), ref this.LanguageResources)[10],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[3],
                    GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tHouseSignificators"), ref this.LanguageResources)[0]
                };
                this.Latitudes = MuLegend;

                j = 0;
                // Latitudes.Length - 4 gives 12 entries here. The j trace matches the narrow
                // layout up to column 5, then entries 4 to 11 fill columns 6 to 13. The inserted
                // entry 10 lands over the RekhaTotal column 12, and entry 11 over the flag column
                // 13.
                for (int i = 0; i < this.Latitudes.Length - 4; i++)
                {
                    tb = new TextBlock();
                    tb.FontSize = this.SmallFontSize2;
                    tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    tb.FontFamily = Fonts.TextFont;
                    tb.FontWeight = FontWeights.Bold;
                    Grid.SetRow(tb, rowindex);
                    if (i == 2)
                    {
                        Grid.SetColumn(tb, j);
                        Grid.SetColumnSpan(tb, 2);
                        j++;
                    }
                    else if (i == 3)
                    {
                        j++;
                        Grid.SetColumn(tb, j);
                    }
                    else
                    {
                        Grid.SetColumn(tb, j);
                    }
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.Text = this.Latitudes[i];
                    grdrpt.Children.Add(tb);
                    j++;
                }

                // The % header again goes over column 4 in the digit font. It is added separately
                // because the loop above always skips that column.
                tb = new TextBlock();
                tb.FontSize = this.CellFontSize;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.DigitFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 4);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = "%";
                grdrpt.Children.Add(tb);
                rowindex++;

                // second header row
                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 2);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                // The second header row uses entries 12 to 15, one place later than the narrow
                // layout because of the inserted entry. They go over columns 2, 3, 10 and 11, and
                // data rows start at rowindex 4.
                tb.Text = this.Latitudes[12];
                grdrpt.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 3);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = this.Latitudes[13];
                grdrpt.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 10);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = this.Latitudes[14];
                grdrpt.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = this.SmallFontSize2;
                tb.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                tb.FontFamily = Fonts.TextFont;
                tb.FontWeight = FontWeights.Bold;
                Grid.SetRow(tb, rowindex);
                Grid.SetColumn(tb, 11);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.Text = this.Latitudes[15];
                grdrpt.Children.Add(tb);
                rowindex++;

                // vivarr is overwritten from Alf[CurrentIndex].VivArr for each time row, and only
                // its RekhaTotal is shown. The other state starts the same way as in the narrow
                // layout.
                subCatgry = "";
                dttype = new DtType();
                months = 0;
                years = 0;
                lastindex = 0;
                priority = 0;
                _VivahArray vivarr = new _VivahArray();
                verfiedSlok = "";
                for (int tdi = 0; tdi < this.dateTable.Rows.Count; tdi++)
                {
                    // This full-grid check before each date is the same as in the narrow layout.
                    // Only the column widths the new grid is built from differ.
                    if (rowindex == 50)
                    {
                        rowindex = -1;
                        vbx.Child = grdrpt;
                        grdh.Children.Add(vbx);
                        this.Page.Children.Add(grdh);
                        if (this.SkipPageCreation)
                        {
                            if (this.MaxPages == this.PageNumber2)
                            {
                                return;
                            }
                            this.PageNumber2++;
                        }
                        else
                        {
                            this.PageNumber++;
                            this.AddCurrentPage();
                            this.PageNumber2++;
                            this.PageLabels.Add(this.PageNumber, this.PageLabelPrefix + "-[" + this.PageNumber2 + "]");
                        }
                        this.StartPage();
                        this.BaseOffset = 0;
                        ComputeScale(GrdX, GrdY);
                        MarginLeft = GetMarginLeftPoint(pMarginLeft);
                        MarginTop = GetMarginTopPoint(pMarginTop);
                        ZoomMag = this.ScaleX;
                        if (this.ScaleX > this.ScaleY)
                        {
                            ZoomMag = this.ScaleY;
                        }
                        this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * ZoomMag);
                        this.TitleFontSize2 = (int)((this.rptFontSizeBase + this.Padding) * ZoomMag);
                        this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * ZoomMag);

                        grdrpt = new Grid();
                        grdrpt.Width = GrdX * this.WidthScale;
                        grdrpt.Height = GrdY * this.HeightScale;
                        foreach (double w in colWidths)
                        {
                            cd = new ColumnDefinition();
                            cd.Width = new GridLength(w * this.ScaleX);
                            grdrpt.ColumnDefinitions.Add(cd);
                        }
                        for (int k = 0; k < 50; k++)
                        {
                            grdrpt.RowDefinitions.Add(new RowDefinition());
                        }
                        rowindex++;

                        grdh = new Grid();
                        grdh.RowDefinitions.Add(new RowDefinition());
                        grdh.ColumnDefinitions.Add(new ColumnDefinition());
                        vbx = new Viewbox();
                        grdh.Margin = new Thickness(MarginLeft, MarginTop, MarginRight, MarginBottom);
                        grdh.Width = GrdX * this.WidthScale;
                        grdh.Height = GrdY * this.HeightScale;
                        grdh.HorizontalAlignment = HorizontalAlignment.Stretch;
                        Grid.SetRow(vbx, 0);
                        Grid.SetColumn(vbx, 0);
                        vbx.HorizontalAlignment = HorizontalAlignment.Left;
                        vbx.Stretch = Stretch.Uniform;
                    }
                    subCatgry = this.dateTable.Rows[tdi][0].ToString();
                    dttype.StrToDtType(subCatgry);
                    // The month and year heading spans all 14 columns and, as in the narrow
                    // layout, can take the last row of a grid.
                    if (dttype.Month != months || dttype.Year != years)
                    {
                        months = dttype.Month;
                        years = dttype.Year;
                        tb = new TextBlock();
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 0);
                        Grid.SetColumnSpan(tb, 14);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        r = new Run();
                        r.FontFamily = Fonts.TextFont;
                        r.Text = this.stMonWise[months - 1];
                        r.FontSize = this.SmallFontSize2;
                        r.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        tb.Inlines.Add(r);
                        r = new Run();
                        r.FontFamily = Fonts.DigitFont;
                        r.Text = "," + years;
                        r.FontSize = this.CellFontSize;
                        r.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        tb.Inlines.Add(r);
                        grdrpt.Children.Add(tb);
                        rowindex++;
                    }
                    this.bestTimeIndex = 0;
                    this.SelectedDateIndex = tdi;
                    // The date is selected and its time rows, with their colour codes in
                    // timeBuffer, are loaded. SetRecForMuArr code 2 is then applied, as in the
                    // narrow layout.
                    this.timeTable = this.muhurtaProcess.CallFillTime(this.SelectedDateIndex, out this.timeBuffer, out this.timeIndexes);
                    this.recordResult = this.muhurtaProcess.SetRecForMuArr((byte)2, this.SelectedDateIndex, 0);
                    lastindex = 0;
                    for (int ktr = 0; ktr < this.timeTable.Rows.Count; ktr++)
                    {
                        verfiedSlok = "";
                        // Same break before each time row. The date and weekday are still written
                        // only when lastindex reaches 1, so a continued date shows no date on its
                        // next page.
                        if (rowindex == 50)
                        {
                            rowindex = -1;
                            vbx.Child = grdrpt;
                            grdh.Children.Add(vbx);
                            this.Page.Children.Add(grdh);
                            if (this.SkipPageCreation)
                            {
                                if (this.MaxPages == this.PageNumber2)
                                {
                                    return;
                                }
                                this.PageNumber2++;
                            }
                            else
                            {
                                this.PageNumber++;
                                this.AddCurrentPage();
                                this.PageNumber2++;
                                this.PageLabels.Add(this.PageNumber, this.PageLabelPrefix + "-[" + this.PageNumber2 + "]");
                            }
                            this.StartPage();
                            this.BaseOffset = 0;
                            ComputeScale(GrdX, GrdY);
                            MarginLeft = GetMarginLeftPoint(pMarginLeft);
                            MarginTop = GetMarginTopPoint(pMarginTop);
                            ZoomMag = this.ScaleX;
                            if (this.ScaleX > this.ScaleY)
                            {
                                ZoomMag = this.ScaleY;
                            }
                            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * ZoomMag);
                            this.TitleFontSize2 = (int)((this.rptFontSizeBase + this.Padding) * ZoomMag);
                            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * ZoomMag);

                            grdrpt = new Grid();
                            grdrpt.Width = GrdX * this.WidthScale;
                            grdrpt.Height = GrdY * this.HeightScale;
                            foreach (double w in colWidths)
                            {
                                cd = new ColumnDefinition();
                                cd.Width = new GridLength(w * this.ScaleX);
                                grdrpt.ColumnDefinitions.Add(cd);
                            }
                            for (int k = 0; k < 50; k++)
                            {
                                grdrpt.RowDefinitions.Add(new RowDefinition());
                            }
                            rowindex++;

                            grdh = new Grid();
                            grdh.RowDefinitions.Add(new RowDefinition());
                            grdh.ColumnDefinitions.Add(new ColumnDefinition());
                            vbx = new Viewbox();
                            grdh.Margin = new Thickness(MarginLeft, MarginTop, MarginRight, MarginBottom);
                            grdh.Width = GrdX * this.WidthScale;
                            grdh.Height = GrdY * this.HeightScale;
                            grdh.HorizontalAlignment = HorizontalAlignment.Stretch;
                            Grid.SetRow(vbx, 0);
                            Grid.SetColumn(vbx, 0);
                            vbx.HorizontalAlignment = HorizontalAlignment.Left;
                            vbx.Stretch = Stretch.Uniform;
                        }
                        this.bestTimeIndex = ktr;
                        // CurrentIndex from ShowTimesKundli selects the Alf entry for every cell
                        // in this row, including the VivArr read for column 12.
                        this.muhurtaProcess.ShowTimesKundli(this.SelectedDateIndex, this.bestTimeIndex, out this.kundliBuffer, out this.CurrentIndex);
                        this.recordResult = this.muhurtaProcess.SetRecForMuArr((byte)7, this.SelectedDateIndex, this.bestTimeIndex);
                        subCatgry = this.timeTable.Rows[ktr][0].ToString();
                        lastindex++;
                        // Date and weekday cells go in columns 0 and 1, only for the first time of
                        // the date, coloured by the date row's last column.
                        if (lastindex == 1)
                        {
                            tb = new TextBlock();
                            tb.FontSize = this.CellFontSize;
                            tb.FontFamily = Fonts.DigitFont;
                            tb.Foreground = new SolidColorBrush(MapCodeToColor(Convert.ToByte(this.dateTable.Rows[tdi][this.dateTable.Columns.Count - 1])));
                            Grid.SetRow(tb, rowindex);
                            Grid.SetColumn(tb, 0);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.Text = this.dateTable.Rows[tdi][0].ToString();
                            grdrpt.Children.Add(tb);

                            tb = new TextBlock();
                            tb.FontSize = this.SmallFontSize2;
                            tb.FontFamily = Fonts.TextFont;
                            tb.Foreground = new SolidColorBrush(MapCodeToColor(Convert.ToByte(this.dateTable.Rows[tdi][this.dateTable.Columns.Count - 1])));
                            Grid.SetRow(tb, rowindex);
                            Grid.SetColumn(tb, 1);
                            tb.HorizontalAlignment = HorizontalAlignment.Center;
                            tb.Text = this.WeekdayNames[Convert.ToInt32(this.dateTable.Rows[tdi][1])];
                            grdrpt.Children.Add(tb);
                        }

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[3] == 1)
                        {
                            verfiedSlok += "1,";
                        }

                        subCatgry = this.timeTable.Rows[ktr][0].ToString();
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 2);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        subCatgry = this.timeTable.Rows[ktr][1].ToString();
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 3);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        subCatgry = this.timeTable.Rows[ktr][2].ToString() + "%";
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 4);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        subCatgry = "";
                        // This is the same tithi rule: names for 15 and 30, otherwise a paksha
                        // word from stPaksha followed by the reduced number cast to byte.
                        priority = (byte)CalculationHelpers.FloorRemainderFloat(this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi, 15f);
                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi > 15)
                        {
                            if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 30)
                            {
                                subCatgry = stTithi[15];
                            }
                            else
                            {
                                subCatgry = stPaksha[1];
                                subCatgry += " " + priority.ToString();
                            }
                        }
                        else
                        {
                            if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Tithi == 15)
                            {
                                subCatgry = stTithi[14];
                            }
                            else
                            {
                                subCatgry = stPaksha[0];
                                subCatgry += " " + priority.ToString();
                            }
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 5);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = subCatgry;
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[1] == 1)
                        {
                            verfiedSlok += "5,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 6);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = this.SignNames[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2]];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[51] == 1)
                        {
                            verfiedSlok += "6,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 7);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = this.NakshatraNames2[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Nakshatra[2]];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[0] == 1)
                        {
                            verfiedSlok += "7,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 8);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = stYoga[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Yoga];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[2] == 1)
                        {
                            verfiedSlok += "8,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 9);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = stKaran[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Karan];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[4] == 1)
                        {
                            verfiedSlok += "9,";
                        }

                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 10);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = this.SignNames[(int)this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[1]];
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.FlagRej[11] == 1)
                        {
                            verfiedSlok += "10,";
                        }

                        // Same phase computation: for example, Rasi[2] 11 and Lagna 2 give (11 - 2
                        // + 12) % 12 = 9, shown as 10.
                        int phase = (this.muhurtaProcess.Alf[this.CurrentIndex].MuArr.Rasi[2] - this.muhurtaProcess.Alf[this.CurrentIndex].Lagna + 12) % 12;
                        tb = new TextBlock();
                        tb.FontSize = this.SmallFontSize2;
                        tb.FontFamily = Fonts.TextFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 11);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = (phase + 1).ToString();
                        grdrpt.Children.Add(tb);

                        if (this.muhurtaProcess.Alf[this.CurrentIndex].FlagRej[52] == 1)
                        {
                            verfiedSlok += "11,";
                        }

                        // Column 12 shows RekhaTotal from the VivArr of the selected Alf entry. It
                        // is the only cell in this layout without a matching column in the
                        // 13-column one.
                        vivarr = this.muhurtaProcess.Alf[this.CurrentIndex].VivArr;
                        tb = new TextBlock();
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 12);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = vivarr.RekhaTotal.ToString();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        grdrpt.Children.Add(tb);

                        // The trailing comma is trimmed as in the narrow layout, and the list goes
                        // into column 13, the last column here.
                        if (verfiedSlok.Length > 1)
                        {
                            verfiedSlok = verfiedSlok.Substring(0, verfiedSlok.Length - 1);
                        }
                        tb = new TextBlock();
                        tb.FontSize = this.CellFontSize;
                        tb.FontFamily = Fonts.DigitFont;
                        tb.Foreground = new SolidColorBrush(MapCodeToColor(this.timeBuffer[ktr]));
                        Grid.SetRow(tb, rowindex);
                        Grid.SetColumn(tb, 13);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.Text = verfiedSlok;
                        grdrpt.Children.Add(tb);

                        rowindex++;
                    }
                }
            }
            // After the loops, the last grid, which may be only partly filled, is attached. Unlike
            // at a page break, no AddCurrentPage, counter or label update happens here. With an
            // empty date table, this still attaches the title and both header rows.
            vbx.Child = grdrpt;
            grdh.Children.Add(vbx);
            this.Page.Children.Add(grdh);

            // ActiveSet is cleared and the progress bar is made visible only on this path. An
            // early return at MaxPages leaves the method before these two steps.
            GlobalFunction.ActiveSet = null;
            PBrdProgressBar.Visibility = Visibility.Visible;
        }
    }
}

/*
 * Renders a muhurta table for one subcategory across a year of dates, and spreads it over as many
 * printed pages as it needs. Each row of the muhurta process's date table becomes a block of grid
 * rows. The block shows the day, the weekday, the lunar month with its tithi, and a second
 * calendar's month and day. The date's time slots are then walked: consecutive usable slots are
 * grouped into runs, and a run is split wherever the nakshatra changes. Each group becomes a
 * sub-row holding the nakshatra, sign names, a rekha string, a time span and lagna numbers. When
 * 50 grid rows fill up, the page gets its title, year range and rules, and a new grid with headers
 * is started. GlobalFunction.ActiveSet and OptCalanderMode are overridden for the run and restored
 * on both exits that follow.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DallaRa;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using CityDB;

namespace Horoscope
{
    public sealed partial class LeoPrinting 
    {
        /// <summary>
        /// Left and top margins pass through ScaleLeftMargin and ScaleTopMargin, while right and
        /// bottom are used unscaled. Width and height are multiplied by WidthScale and HeightScale
        /// to size both the outer grid and the table grid. The same arguments are reused for every
        /// new page.
        /// </summary>
        void RenderMuhurtaGrid(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double width, double height)
        {
            // These copies of the margins feed the margin scaling again at each page break, so
            // every page gets the same placement as the first.
            double mgn_left = leftMargin;
            double mgn_right = rightMargin;
            double mgn_bottom = bottomMargin;
            // Returning here happens before any page is initialised or any global setting is
            // touched, so nothing needs restoring.
            if (IsDisabled)
            {
                return;
            }
            // InitializePage and LayoutCells run before the margins and font sizes below read
            // ScaleX, RowScale, WidthScale and HeightScale. The page-break branch repeats this
            // exact sequence for every later page.
            InitializePage();
            LayoutCells(width, height);
            BaseOffset = 1;
            double m_left = ScaleLeftMargin(mgn_left);
            double m_top = ScaleTopMargin(topMargin);
            // The font multiplier is the smaller of ScaleX and RowScale, so text never grows
            // taller than a scaled row. For example, ScaleX 1.2 with RowScale 0.9 gives 0.9.
            double mul_factor = ScaleX;
            if (ScaleX > RowScale)
            {
                mul_factor = RowScale;
            }
            // The sizes are truncated to whole numbers. For example, BaseSize 10, Padding 0 and a
            // multiplier of 0.9 give SmallFontSize2 = (int)(11 * 0.9) = 9 and CellFontSize =
            // (int)(9 * 0.9) = 8.
            SmallFontSize2 = (int)((BaseSize + 1 + Padding) * mul_factor);
            TitleFontSize = (int)((HeadingSize + 1 + Padding) * mul_factor);
            TitleFontSize2 = (int)((SubHeadingSize + Padding) * mul_factor);
            CellFontSize = (int)((BaseSize - 1 + Padding) * mul_factor);
            TextBlock txt;
            int rc = -1;
            // maingrid is a single cell that carries the margins and the scaled size. The Viewbox
            // inside it, with Stretch.Uniform and left alignment, scales the whole table grid to
            // fit while keeping its proportions.
            Grid maingrid = new Grid();
            maingrid.RowDefinitions.Add(new RowDefinition());
            maingrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            maingrid.Margin = new Thickness(m_left, m_top, mgn_right, mgn_bottom);
            maingrid.Width = width * WidthScale;
            maingrid.Height = height * HeightScale;
            maingrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = Stretch.Uniform;
            // ActiveSet is cleared and then set to this report's set for the muhurta calls that
            // follow. Both the preview-limit return and the normal end set it back to null.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = activeSet;
            // CallFillDates with mode 1 supplies one row per date. The loop reads column 0 as the
            // date string, column 1 as the weekday index, and columns 2 and 3 as the initial start
            // and end times.
            dateMode = 1;
            dateTable = muhurtaProcess.CallFillDates(dateMode);
            DataTable tb = new DataTable();
            // The subcategory table is filtered on SubIndex, and its first match gives the title
            // text. If no row matches, dr[0] throws IndexOutOfRangeException before any drawing.
            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref tb, (byte)CategoryIndex);
            DataRow[] dr = tb.Select("SubIndex=" + subIndex);
            string SubTitle = dr[0]["SubCategory"].ToString();
            // paksha index 0 labels tithis up to 15 and index 1 labels those above 15. karantyp
            // entries 14 and 15 replace the label for tithi 15 and tithi 30.
            string[] 
                paksha = GlobalState.ExpandTemplateSegments(LangStrings.GetString("TablesPakshaNm"), ref LangStrings);
            string[] 
                karantyp = GlobalState.ExpandTemplateSegments(LangStrings.GetString("PanchKaranTithiNm3"), ref LangStrings);
            // The table grid has ten fixed-width columns whose base widths total 640, all scaled
            // by ScaleX. In order they hold: date, weekday, month and tithi, second-calendar date,
            // nakshatra, the Rasi[2] signs, the Rasi[1] sign, the rekha string, the time span, and
            // the lagna numbers.
            Grid grd = new Grid();
            grd.Width = width * WidthScale;
            grd.Height = height * HeightScale;
            ColumnDefinition cdf = new ColumnDefinition();
            cdf.Width = new GridLength(40 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(25 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(50 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(40 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(30 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(38 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(38 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(79 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(50 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
            cdf = new ColumnDefinition();
            cdf.Width = new GridLength(250 * ScaleX);
            grd.ColumnDefinitions.Add(cdf);
             
            // collen is the column span used by every horizontal rule and title. reclen is the row
            // count per page. Rows 0 and 1 hold the title and row 2 the headers, so at most 47
            // grid rows of data fit before a page break.
            int collen = 10;
            int reclen = 50;
            for (int I = 0; I < reclen; I++)
            {
                grd.RowDefinitions.Add(new RowDefinition());
            }
            string sdt = StartDate.Year.ToString();
            Border brd = new Border();
            // Only the header row gets a fixed height. The other rows keep the default star height
            // and share the remaining grid height equally.
            grd.RowDefinitions[2].Height = new GridLength(20 * RowScale);
            
            // The headers are stored in Latitudes, so the page-break branch can redraw the same
            // header row on every new page. Their order must match the column order above.
            LeoPrinting tbax = this;
            string[] tb_h = new string[10];
            // Each header takes one segment of an expanded language string, picked by index. The
            // column 2 header joins the month and tithi words with Separator, and the two planet
            // headers concatenate a planet name with a degree word.
            tb_h[0] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("PrnPanchRpt4"), ref LangStrings)[0];
            tb_h[1] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("Day1"), ref LangStrings)[0];
            tb_h[2] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("Mah"), ref LangStrings)[0] + Separator + GlobalState.ExpandTemplateSegments(LangStrings.GetString("Tithi"), ref LangStrings)[0];
            tb_h[3] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("PanchRpt3OptNm"), ref LangStrings)[2];
            tb_h[4] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("tPlanetDegree"), ref LangStrings)[5];
            tb_h[5] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("AstroPlanetNm3"), ref LangStrings)[2] + GlobalState.ExpandTemplateSegments(LangStrings.GetString("tPlanetDegree"), ref LangStrings)[3];
            tb_h[6] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("AstroPlanetNm3"), ref LangStrings)[1] + GlobalState.ExpandTemplateSegments(LangStrings.GetString("tPlanetDegree"), ref LangStrings)[3];
            tb_h[7] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("MuOptSpecialChk"), ref LangStrings)[0];
            tb_h[8] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("Time"), ref LangStrings)[0];
            tb_h[9] = GlobalState.ExpandTemplateSegments(LangStrings.GetString("AstroChartTypeNm"), ref LangStrings)[1];
            tbax.Latitudes = tb_h;
            
            byte I2;
            // The header loop runs once per column, placing each bold, centred label in row 2
            // under the column of the same index.
            for ( I2 = 0; I2 < Latitudes.Length; I2++)
            {
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                txt.FontFamily = Fonts.TableFont;
                txt.FontWeight = FontWeights.Bold;
                Grid.SetRow(txt, 2);
                Grid.SetColumn(txt, I2);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txt.Text = Latitudes[I2];
                grd.Children.Add(txt);
            }
            // This rule underlines the header row across all ten columns.
            brd = new Border();
            brd.BorderThickness = new Thickness(0, 0, 0, 1);
            brd.CornerRadius = new CornerRadius(BorderRadius);
            brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            brd.HorizontalAlignment = HorizontalAlignment.Stretch;
            brd.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(brd, 2);
            Grid.SetColumn(brd, 0);
            Grid.SetColumnSpan(brd,collen );
            grd.Children.Add(brd);
            string tx = "";
            DtType dt = new DtType();
            // mcn holds the nakshatra index of the previous slot and tcn that of the current slot
            // in an open run. When they differ, the run is split. nv is the previous slot's
            // Rasi[2], and -1 means no sign has been collected yet.
            int mcn=-1, tcn=-1;
            int pln;
            _VivahArray vv = new _VivahArray();
            Panchang pch= new Panchang();
            // The caller's calendar mode is saved here, and the mode is forced to 1 while this
            // table is built. Both exit paths below restore the saved value.
            byte calMod;
            calMod = GlobalFunction.OptCalanderMode;
            int calOut0 = 0, calDate = 0, calOut2 = 0, calOut3 = 0, calMonth = 0, calOut5 = 0;
            GlobalFunction.OptCalanderMode = 1;
            // rwfrmnt is the first row that the vertical column rules cover, which is the header
            // row. rc is the next grid row to fill, starting just below the headers.
            int rwfrmnt = 2;
            rc = 3;
            ArrayList arl = new ArrayList();
            ArrayList arl1 = new ArrayList();
            ArrayList arl3 = new ArrayList();
            ArrayList arl4 = new ArrayList();
            ArrayList arl5 = new ArrayList();
            ArrayList arl6 = new ArrayList();
            string timeto, to, from, dttime;
            string ts = "";
            string vivhtithi = "";
            string vivhfrm = "";
            // These four strings wrap a boundary time inside the lagna text as timeto + time + ts
            // + dttime. With ChartType 0 that reads "(" + time + "Upto" + ")" or "(" + time +
            // "From" + ")". Other chart types use the other string set.
            if (ChartType == 0)
            {
                to = "From";
                from = "Upto";
                timeto = "(";
                dttime = ")";
            }
            else
            {
                to = "ckn";
                from = "rd";
                timeto = "¼";
                dttime = "½";
            }
            string vivhtime = "";
            string vivhto = "";
            // Kundliyear is the year of the first date on the current page, and lastyear the year
            // of the latest date drawn. Together they decide whether the page title shows one year
            // or a range.
            int Kundliyear = StartDate.Year;
            int lastyear = 0;
            // restm is true while a run of usable slots is open. resdt records that the run has an
            // end time. Both are set when a run opens or extends, and cleared together when it is
            // flushed.
            bool restm = false;
            bool resdt = false;
            int nv = -1;
            // vivhdate holds the previous slot's Lagna + 1. It is -1 at the start of each date and
            // after a reset, and it lets a lagna number be appended only when the lagna changes.
            int vivhdate = -1;
            // suvid collects the Rasi[2] sign names seen across the current group, joined by
            // DateSeparator. suvid1 keeps only the most recent Rasi[1] sign name.
            string suvid = "";
            string suvid1 = "";
            Border brdr = new Border();
            // dtmain is set to StartDate so that the festival report covers that year. Only its
            // aria output is used below, where it gives the bounds of the highlighted date range.
            Panchang pchmain = new Panchang();
            DtType dtmain = new DtType();
            dtmain.Day = StartDate.Day;
            dtmain.Month = StartDate.Month;
            dtmain.Year = StartDate.Year;
            string festa_title= "For Important Muhurta";
            Hashtable arht, aria, arjo, arkm, arln;
            DateTime svidt = new DateTime();
            DateTime seidt = new DateTime();
            DateTime currdt =new DateTime();
            DtType stdt=new DtType();
            TmType sttm=new TmType();
            sttm.StrToTmType("12:00:00");
            pchmain.PanchangYearlyFestivalReport(dtmain, festa_title, 2, out arht, out aria, out arjo, out arkm, out arln, 0);
            // aria[0] and aria[1] are parsed with StrToDtType and turned into the start and end of
            // the range. Dates that fall inside it get a highlighted background.
            stdt.StrToDtType(aria[0].ToString());
            svidt=new DateTime(Convert.ToInt32(stdt.Year),Convert.ToInt32(stdt.Month),Convert.ToInt32( stdt.Day));
            stdt.StrToDtType( aria[1].ToString());
            seidt=new DateTime(Convert.ToInt32(stdt.Year),Convert.ToInt32(stdt.Month),Convert.ToInt32( stdt.Day));
            Brush blnkbrsh = Brushes.White;
            // Each date takes at least one grid row, plus one more for every extra group it
            // produces. The page-full check runs only at the top of this loop, between dates.
            for (I2 = 0; I2 < dateTable.Rows.Count; I2++)
            {
                // A thin divider sits on the top edge of rows 3, 8, 13 and so on up to 48, every
                // five grid rows. Because it counts grid rows rather than dates, a multi-row date
                // can carry a divider partway through its block.
                if ((rc - 3) % 5 == 0 && rc > 0 && rc < reclen)
                {
                    brd = new Border();
                    brd.BorderThickness = new Thickness(0, 0, 0, 0.5);
                    brd.CornerRadius = new CornerRadius(BorderRadius);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.DividerColor);
                    brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                    brd.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(brd, rc);
                    Grid.SetColumn(brd, 0);
                    Grid.SetColumnSpan(brd,collen );
                    grd.Children.Add(brd);
                }
                   
                // A full page is closed before the current date is drawn, so that date becomes the
                // first entry on the new page.
                if (rc >= reclen)
                {
                    // If the page began in one year and its last date falls in the next, the title
                    // shows both years joined by Separator. Otherwise it shows the single year.
                    if (Kundliyear != lastyear)
                    {
                        sdt = Kundliyear + " " + Separator + " " + lastyear;
                    }
                    else
                    {
                        sdt = Kundliyear.ToString();
                    }
                    // The title spans rows 0 and 1 and all columns, and joins the subcategory
                    // name, separatorText and the year text.
                    txt = new TextBlock();
                    txt.FontSize = TitleFontSize;
                    txt.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    txt.FontFamily = Fonts.TableFont;
                    txt.FontWeight = FontWeights.Bold;
                    Grid.SetRow(txt, 0);
                    Grid.SetRowSpan(txt, 2);
                    Grid.SetColumn(txt, 0);

                    Grid.SetColumnSpan(txt, collen);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    txt.Text = SubTitle + separatorText + " " + sdt;
                    grd.Children.Add(txt);
                    brd = new Border();
                    brd.BorderThickness = new Thickness(0, 0, 0, 1);
                    brd.CornerRadius = new CornerRadius(BorderRadius);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                    brd.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(brd, 1);
                    Grid.SetColumn(brd, 0);
                    Grid.SetColumnSpan(brd, collen );
                    grd.Children.Add(brd);
                    // Each column gets a thin rule on its right edge, running from the header row
                    // down across rc rows.
                    for (int t = 0; t < collen; t++)
                    {
                        brd = new Border();
                        brd.BorderThickness = new Thickness(0.5, 0, 0, 0);
                        brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        brd.HorizontalAlignment = HorizontalAlignment.Right;
                        brd.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(brd, rwfrmnt);
                        Grid.SetColumn(brd, t);
                        Grid.SetRowSpan(brd, rc);

                        grd.Children.Add(brd);
                    }
                    // Heavier rules are drawn on the right of the last column and the left of the
                    // first, each spanning rc + 1 rows from the header row, to frame the table.
                    brd = new Border();
                    brd.BorderThickness = new Thickness(1, 0, 0, 0);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    brd.HorizontalAlignment = HorizontalAlignment.Right;
                    brd.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(brd, rwfrmnt);
                    Grid.SetColumn(brd, collen - 1);
                    Grid.SetRowSpan(brd, rc + 1);

                    grd.Children.Add(brd);
                    brd = new Border();
                    brd.BorderThickness = new Thickness(1, 0, 0, 0);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    brd.HorizontalAlignment = HorizontalAlignment.Left;
                    brd.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(brd, rwfrmnt);
                    Grid.SetColumn(brd, 0);
                    Grid.SetRowSpan(brd, rc + 1);
                    grd.Children.Add(brd);

                    // The closing bottom rule is set on row rc, the index of the next row that
                    // would have been filled.
                    brd = new Border();
                    brd.BorderThickness = new Thickness(0, 0, 0, 1);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                    brd.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(brd, rc);
                    Grid.SetColumn(brd, 0);
                    Grid.SetColumnSpan(brd,collen );
                    grd.Children.Add(brd);
                    // The finished grid goes into the Viewbox, the Viewbox into maingrid, and
                    // maingrid into Page, in that order, before the page counters change.
                    vb.Child = grd;
                    maingrid.Children.Add(vb);
                    Page.Children.Add(maingrid);
                    // In preview mode, pages are only counted and AddCurrentPage is not called.
                    // Once PageNumber2 reaches MaxPages, the globals are restored and the method
                    // stops before building another page.
                    if (PreviewMode)
                    {
                        if (MaxPages == PageNumber2)
                        {
                            GlobalFunction.ActiveSet = null;
                            GlobalFunction.OptCalanderMode = calMod;
                            return;
                        }
                        PageNumber2++;
                    }
                    else
                    {
                        // In print mode, the page is committed through AddCurrentPage and labelled
                        // as PageLabelPrefix + "-[" + PageNumber2 + "]". The label uses the
                        // table-local count after its increment, keyed by the global PageNumber.
                        PageNumber++;
                        AddCurrentPage();
                        PageNumber2++;
                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                    }
                    // The new page repeats the first page's setup: initialise, lay out, rescale
                    // the margins, and recompute the font sizes with the same smaller-of rule.
                    InitializePage();
                    LayoutCells(width, height);
                    BaseOffset = 1;
                    m_left = ScaleLeftMargin(mgn_left);
                    m_top = ScaleTopMargin(topMargin);
                    mul_factor = ScaleX;
                    if (ScaleX > RowScale)
                    {
                        mul_factor = RowScale;
                    }
                    SmallFontSize2 = (int)((BaseSize + 1 + Padding) * mul_factor);
                    TitleFontSize = (int)((HeadingSize + 1 + Padding) * mul_factor);
                    TitleFontSize2 = (int)((SubHeadingSize + Padding) * mul_factor);
                    CellFontSize = (int)((BaseSize - 1 + Padding) * mul_factor);

                    // The new table grid is built with the same ten column widths and 50 rows as
                    // the first, so every page lines up the same way.
                    grd = new Grid();
                    grd.Width = width * WidthScale;
                    grd.Height = height * HeightScale;
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(40 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(25 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(50 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(40 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(30 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(38 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(38 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(79 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(50 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                    cdf = new ColumnDefinition();
                    cdf.Width = new GridLength(250 * ScaleX);
                    grd.ColumnDefinitions.Add(cdf);
                        
                    for (int I = 0; I < reclen; I++)
                    {
                        grd.RowDefinitions.Add(new RowDefinition());
                    }
                    // A new outer grid and Viewbox are created, because the old ones are already
                    // attached to the finished page.
                    maingrid = new Grid();
                    maingrid.RowDefinitions.Add(new RowDefinition());
                    maingrid.ColumnDefinitions.Add(new ColumnDefinition());
                    vb = new Viewbox();
                    maingrid.Margin = new Thickness(m_left, m_top, mgn_right, mgn_bottom);
                    maingrid.Width = width * WidthScale;
                    maingrid.Height = height * HeightScale;
                    maingrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                    Grid.SetRow(vb, 0);
                    Grid.SetColumn(vb, 0);

                    vb.HorizontalAlignment = HorizontalAlignment.Left;
                    vb.Stretch = Stretch.Uniform;

                    // The header row is restored to its fixed height and relabelled from
                    // Latitudes, and its underline is redrawn.
                    grd.RowDefinitions[2].Height = new GridLength(20 * RowScale);
                    for (int I = 0; I < Latitudes.Length; I++)
                    {
                        txt = new TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        txt.FontFamily = Fonts.TableFont;
                        txt.FontWeight = FontWeights.Bold;
                        Grid.SetRow(txt, 2);
                        Grid.SetColumn(txt, I);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        txt.Text = Latitudes[I];
                           
                        grd.Children.Add(txt);
                    }

                    brd = new Border();
                    brd.BorderThickness = new Thickness(0, 0, 0, 1);
                    brd.CornerRadius = new CornerRadius(BorderRadius);
                    brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    brd.HorizontalAlignment = HorizontalAlignment.Stretch;
                    brd.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(brd, 2);
                    Grid.SetColumn(brd, 0);
                    Grid.SetColumnSpan(brd,collen );
                    grd.Children.Add(brd);
                    // The row counters are reset so that data starts again just below the headers
                    // on the new page.
                    rwfrmnt = 2;
                    rc = 3;

                    // The new page's starting year is taken from the date about to be drawn, so
                    // its title range begins with that date.
                    dt.StrToDtType(dateTable.Rows[I2][0].ToString());
                    Kundliyear = dt.Year;
                }
                // Each pass parses the date again and records its year as lastyear. The next page
                // title or the final title reads this value.
                dt.StrToDtType(dateTable.Rows[I2][0].ToString());
                lastyear = dt.Year;
                blnkbrsh = Brushes.White;
                // The highlight applies when svidt <= currdt <= seidt, and both ends are inclusive
                // through the CompareTo checks. Otherwise the block stays white.
                currdt = new DateTime(Convert.ToInt32(dt.Year),dt.Month,dt.Day);
                 
                if(svidt.CompareTo(currdt)<=0 && seidt.CompareTo(currdt)>=0)
                {
                     blnkbrsh=new SolidColorBrush(GlobalState.Palette.HighlightColor);
                }
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TableFont;
                txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                txt.Margin = new Thickness(0, 0, 4, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                // MonthNames is indexed from zero, so month 1 maps to entry 0. The trailing space
                // and the right margin keep the text clear of the column rule.
                txt.Text = dt.Day + " " + MonthNames[dt.Month - 1] + " ";
                brdr = new Border();
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(brdr, rc);
                Grid.SetColumn(brdr, 0);
                brdr.Child = txt;
                brdr.Background = blnkbrsh;
                grd.Children.Add(brdr);
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TableFont;
                txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                // Column 1 of the date row is converted to an integer and used directly as the
                // WeekdayNames index.
                txt.Text = WeekdayNames[Convert.ToInt32(dateTable.Rows[I2][1])];
                brdr= new Border();
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(brdr, rc);
                Grid.SetColumn(brdr, 1);
                brdr.Child = txt;
                brdr.Background = blnkbrsh;
                grd.Children.Add(brdr);
                // The muhurta calls run in this order: CallFillTime loads this date's slots into
                // timeTable and flags each one in timeBuffer. SetRecForMuArr with slot 0 gives the
                // record whose Tithi and Mah label the date. ShowTimesKundli sets CurrentIndex
                // into Alf. dateIndex and bestTimeIndex are assigned before the calls that take
                // them.
                bestTimeIndex = 0;
                dateIndex = I2;
                timeTable = muhurtaProcess.CallFillTime(dateIndex, out timeBuffer, out timeIndexes);
                recordResult = muhurtaProcess.SetRecForMuArr(2, dateIndex, bestTimeIndex);
                muhurtaProcess.ShowTimesKundli(dateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                tx = "";
                // The tithi label is chosen by range. Tithi 30 uses karantyp[15], and tithi 15
                // uses karantyp[14]. Other values above 15 use paksha[1], and those below use
                // paksha[0], each followed by the value pln from FloorRemainderFloat(Tithi, 15).
                pln = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Tithi, 15f);
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 30)
                    {
                        tx = karantyp[15];
                    }
                    else
                    {
                        tx = paksha[1];
                        tx = tx + " " + pln;
                    }
                }
                else
                {
                    if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 15)
                    {
                        tx = karantyp[14];
                    }
                    else
                    {
                        tx = paksha[0];
                        tx = tx + " " + pln;
                    }
                }
                // For tithis above 15, the month name is taken from Mah + 1 passed through
                // FloorRemainderFloat with 12. For tithi 15 and below, Mah indexes SignNames3
                // directly. The month name is put before the tithi label.
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    tx = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Mah + 1, 12f)] + " " + tx;
                }
                else
                {
                    tx = SignNames3[(int)muhurtaProcess.MuhurtaArray[recordResult].Mah] + " " + tx;
                }
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TableFont;
                txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                txt.Margin = new Thickness(5, 0, 0, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Text = tx;
                brdr = new Border();
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(brdr,rc);
                Grid.SetColumn(brdr, 2);
                brdr.Child = txt;

                brdr.Background = blnkbrsh;
                grd.Children.Add(brdr);

                // CallAfterCalanderChange converts the date into the calendar mode set above.
                // calMonth is treated as 1-based when indexing SignNames3, and calDate is shown
                // after the name.
                pch.CallAfterCalanderChange(dt, out calOut0, out calDate, out calOut2, out calOut3, out calMonth, out calOut5);
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.TableFont;
                txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                txt.Margin = new Thickness(5, 0, 0, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                txt.Text = SignNames3[calMonth - 1] + " " + calDate;
                brdr = new Border();
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                Grid.SetRow(brdr, rc);
                Grid.SetColumn(brdr, 3);
                brdr.Child = txt;
                brdr.Background = blnkbrsh;
                grd.Children.Add(brdr);
                // All the grouping state is reset for the new date, so no run, lagna or sign
                // carries over from the previous date.
                tx = "";
                mcn = -1;
                tcn = -1;
                nv = -1;

                arl.Clear();
                arl3.Clear();
                arl4.Clear();
                arl1.Clear();
                arl5.Clear();
                arl6.Clear();
                vivhdate = -1;
                // The start and end times are seeded from the date row. Both are overwritten by
                // slot times as soon as a run opens.
                vivhtime = dateTable.Rows[I2][2].ToString().Replace(":", TimeSeparator);
                vivhto = dateTable.Rows[I2][3].ToString().Replace(":", TimeSeparator);
                suvid = "";
                vivhfrm = "";
                restm = false;
                resdt = false;
                
                // Slots flagged 0 open or extend a run, and slots flagged 1 close it. A slot with
                // any other flag only reaches the last-slot check and the lagna and nakshatra
                // bookkeeping at the bottom of the loop. ShowTimesKundli is called again for each
                // slot so that CurrentIndex points at that slot's Alf entry.
                for (int i = 0; i < timeTable.Rows.Count; i++)
                {
                    bestTimeIndex = i;
                    muhurtaProcess.ShowTimesKundli(dateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                    tx = timeTable.Rows[i][0].ToString().Replace(":", TimeSeparator);
                    if (timeBuffer[i] == 0)
                    {
                        int tmime;
                        string av;
                        // When a run opens, its start and end come from this slot, and mcn and tcn
                        // both take this slot's nakshatra so the first slot never triggers a
                        // split. The sign collection also starts fresh from this slot.
                        if (!restm)
                        {
                            vivhtime = tx;
                            restm = true;
                            tx = timeTable.Rows[i][1].ToString().Replace(":", TimeSeparator);
                            vivhto = tx;
                            resdt = true;
                            mcn = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            tcn = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            nv = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            suvid = SignNames[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                            suvid1 = SignNames[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                            // The lagna number is added only when it differs from the previous
                            // slot's, so consecutive slots in one lagna produce a single number.
                            if (vivhdate != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
                            {
                                ts = "";
                                vivhtithi = "";
                                // A boundary note is added when a neighbour slot is flagged 1.
                                // After a closing slot, the note uses `to` with the previous Alf
                                // entry's ToTime. Before a closing slot, it uses `from` with this
                                // entry's ToTime. If both neighbours are flagged, the second check
                                // overwrites the first.
                                if (i > 0)
                                {
                                    if (timeBuffer[i] != 1 && timeBuffer[i - 1] == 1)
                                    {
                                        ts = to;
                                        vivhtithi = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    }
                                    if (timeBuffer[i] != 1 && timeBuffer[i + 1] == 1)
                                    {
                                        ts = from;
                                        vivhtithi = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex].ToTime).Replace(":", TimeSeparator);
                                    }
                                }
                                // A separator is inserted only when text already exists and a
                                // previous lagna was recorded, so the first number of a date or
                                // segment has no leading separator.
                                if (vivhdate >= 0 && vivhfrm!="")
                                {
                                    vivhfrm = vivhfrm + separatorText + " ";
                                }
                                // The lagna number is column 3 of the time row plus one. For
                                // example, a stored 4 is shown as "5".
                                tmime = Convert.ToInt32(timeTable.Rows[i][3]) + 1;
                                tx = tmime.ToString();
                               
                                vivhfrm += tx;
                                // The note follows the number. For example, with ChartType 0 and a
                                // closing slot next, the text reads "5(" + time + "Upto)".
                                if (ts.Length > 0)
                                {
                                    vivhfrm += timeto;
                                    vivhfrm = vivhfrm + vivhtithi + ts + dttime;
                                }
                            }
                            // If vivhdate equals Lagna + 1 of the Alf entry just before
                            // CurrentIndex, that number is appended again. When the previous slot
                            // was flagged 1, it is followed by the run start time and the `to`
                            // marker.
                            if (vivhdate == muhurtaProcess.Alf[CurrentIndex - 1].Lagna + 1)
                            {
                                tx = vivhdate.ToString();

                                vivhfrm += tx;
                                if (timeBuffer[i] != 1 && timeBuffer[i - 1] == 1)
                                {
                                    ts = to;
                                    av = vivhfrm;
                                    vivhfrm = av + timeto + vivhtime + ts + dttime;
                                }
                            }
                        }
                        else
                        {
                            // A continuing slot moves the run's end time to this slot's end and
                            // records its nakshatra in tcn for the comparison that follows.
                            tx = timeTable.Rows[i][1].ToString().Replace(":", TimeSeparator);
                            vivhto = tx;
                            resdt = true;
                            tcn = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            // When the nakshatra changes, the group so far is flushed. mcn and vv
                            // still hold the previous slot's values here, because vv is updated
                            // only after this block, so the flushed name and rekha describe the
                            // segment before the change.
                            if (tcn != mcn)
                            {                                
                                arl.Add(NakshatraNames2[mcn]);    
                                arl1.Add(BuildRekhaString(vv));
                                arl4.Add(suvid);
                                nv = -1;
                                arl6.Add(suvid1);
                                // If the slot before was not flagged 1 either, the segment's lagna
                                // text and time span are closed at the previous Alf entry's ToTime
                                // and pushed. That time then becomes the start of the next
                                // segment.
                                if (timeBuffer[i] != 1 && timeBuffer[i - 1] != 1)
                                {
                                    ts = from;
                                    vivhtithi = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    av = vivhfrm;
                                    vivhfrm = av + timeto + vivhtithi + ts + dttime;
                                    arl3.Add(vivhfrm);
                                    vivhfrm = "";
                                    
                                    arl5.Add(vivhtime + Separator + vivhtithi);
                                    vivhtime = vivhtithi;
                                }
                                if (vivhdate == muhurtaProcess.Alf[CurrentIndex - 1].Lagna + 1)
                                {
                                    tx = vivhdate.ToString();

                                    vivhfrm += tx;
                                    if (timeBuffer[i] != 1 && timeBuffer[i - 1] != 1)
                                    {
                                        ts = to;
                                        av = vivhfrm;
                                        vivhfrm = av + timeto + vivhtime + ts + dttime;
                                    }
                                }
                                else
                                {
                                    // If no lagna continues across the split, the end time moves
                                    // to the boundary and the start time and vivhdate are cleared.
                                    // This way the next lagna number starts without a separator.
                                    vivhto = vivhtithi;
                                    vivhtime = "";
                                    vivhdate = -1;
                                }
                            }
                            // vv is replaced only now, so that a flush at the next nakshatra
                            // change or run close uses the rekha data of the latest slot in the
                            // group.
                            vv = muhurtaProcess.Alf[CurrentIndex].VivArr;    
                        
                            // A new Rasi[2] sign is appended to suvid only when it differs from
                            // the last one. For example, signs 3, 3, 4 yield two names joined by
                            // DateSeparator, while a fresh group (nv = -1) starts the list over.
                            if (nv != muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2])
                            {
                                if (nv >= 0)
                                {
                                    suvid = suvid + DateSeparator + SignNames[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                                }
                                else
                                {
                                    suvid = SignNames[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                                }
                            }
                            nv = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            suvid1 = SignNames[(int)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                            
                            if (vivhdate != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
                            {
                                ts = "";
                                vivhtithi = "";
                                if (i > 0)
                                {
                                    if (timeBuffer[i] != 1 && timeBuffer[i - 1] == 1)
                                    {
                                        ts = to;
                                        vivhtithi = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    }
                                    if (timeBuffer[i] != 1 && timeBuffer[i + 1] == 1)
                                    {
                                        ts = from;
                                        vivhtithi = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex].ToTime).Replace(":", TimeSeparator);
                                    }
                                }
                                if (vivhdate >= 0 && vivhfrm!="")
                                {
                                    vivhfrm = vivhfrm + separatorText + " ";
                                }
                                tmime = Convert.ToInt32(timeTable.Rows[i][3]) + 1;
                                tx = tmime.ToString();
                                
                                vivhfrm += tx;
                                if (ts.Length > 0)
                                {
                                    vivhfrm += timeto;
                                    vivhfrm = vivhfrm + vivhtithi + ts + dttime;
                                }
                            }
                        }
                    }
                    else if (timeBuffer[i] == 1)
                    {
                        if (restm)
                        {
                            if (resdt)
                            {
                                arl3.Add(vivhfrm);
                                vivhfrm = "";
                                arl5.Add(vivhtime + Separator + vivhto);
                                arl.Add(NakshatraNames2[tcn]);
                                arl1.Add(BuildRekhaString(vv));
                                arl4.Add(suvid);
                                nv = -1;
                                arl6.Add(suvid1);
                                restm = false;
                                resdt = false;
                            }
                        }
                    }
                    // A run still open at the last slot is flushed here. If the last slot was
                    // flagged 1, restm is already false, so the run is never pushed twice.
                    if (i == timeTable.Rows.Count - 1)
                    {
                        if (restm)
                        {
                            if (resdt)
                            {
                                arl3.Add(vivhfrm);
                                vivhfrm = "";
                                arl5.Add(vivhtime + Separator + vivhto);
                                arl.Add(NakshatraNames2[tcn]);
                                arl1.Add(BuildRekhaString(vv));
                                arl4.Add(suvid);
                                nv = -1;
                                arl6.Add(suvid1);
                                restm = false;
                                resdt = false;
                            }
                        }
                    }
                    // This slot's lagna and nakshatra are remembered for comparison with the next
                    // slot. This runs for every flag value.
                    vivhdate = muhurtaProcess.Alf[CurrentIndex].Lagna + 1;
                    mcn = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                }

                // Each group is drawn across columns 4 to 9 of row rc, reading the same index from
                // all six lists. If there are no groups, only columns 0 to 3 are filled for this
                // date.
                for (int I = 0; I < arl.Count; I++)
                {
                    txt = new TextBlock();
                    txt.FontSize = SmallFontSize2;
                    txt.FontFamily = Fonts.TableFont;
                    txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = arl[I].ToString();
                    brdr = new Border();
                    brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetRow(brdr, rc);
                    Grid.SetColumn(brdr, 4);
                    brdr.Child = txt;
                    brdr.Background = blnkbrsh;
                    grd.Children.Add(brdr);

                    txt = new TextBlock();
                    txt.FontSize = SmallFontSize2;
                    txt.FontFamily = Fonts.TableFont;
                    txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = arl4[I].ToString();
                    brdr = new Border();
                    brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetRow(brdr, rc);
                    Grid.SetColumn(brdr, 5);
                    brdr.Child = txt;
                    brdr.Background = blnkbrsh;
                    grd.Children.Add(brdr);
                    txt = new TextBlock();
                    txt.FontSize = SmallFontSize2;
                    txt.FontFamily = Fonts.TableFont;
                    txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = arl6[I].ToString();
                    brdr = new Border();
                    brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetRow(brdr, rc);
                    Grid.SetColumn(brdr, 6);
                    brdr.Child = txt;
                    brdr.Background = blnkbrsh;
                    grd.Children.Add(brdr);
                    txt = new TextBlock();
                    txt.Margin = new Thickness(6, 0, 0, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txt.Text = arl1[I].ToString();
                    txt.FontSize = SmallFontSize2;
                    txt.FontFamily = Fonts.TableFont;
                    txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    brdr = new Border();
                    brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetRow(brdr, rc);
                    Grid.SetColumn(brdr, 7);
                    brdr.Child = txt;
                    brdr.Background = blnkbrsh;
                    grd.Children.Add(brdr);
                    txt = new TextBlock();
                    txt.FontSize = SmallFontSize2;
                    txt.FontFamily = Fonts.TableFont;
                    txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txt.Text = arl5[I].ToString();
                    brdr = new Border();
                    brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetRow(brdr, rc);
                    Grid.SetColumn(brdr, 8);
                    brdr.Child = txt;
                    brdr.Background = blnkbrsh;
                    grd.Children.Add(brdr);
                    txt = new TextBlock();
                    txt.FontSize = SmallFontSize2;
                    txt.FontFamily = Fonts.TableFont;
                    txt.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    txt.Margin = new Thickness(3, 0, 0, 0);
                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    txt.VerticalAlignment=VerticalAlignment.Center;
                    txt.Text = arl3[I].ToString();
                    brdr = new Border();
                    brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    Grid.SetRow(brdr, rc);
                    Grid.SetColumn(brdr, 9);
                    brdr.Child = txt;
                    brdr.Background = blnkbrsh;
                    grd.Children.Add(brdr);
                    // Between groups, rc advances, and columns 0 to 3 of the new row get blank
                    // cells painted with the date's background. This makes a highlight cover the
                    // whole block. The blank text uses the same brush, so it does not show.
                    if ((I < arl.Count - 1))
                    {
                        rc++;

                        txt = new TextBlock();
                        txt.Text = "  ";
                        txt.Foreground = blnkbrsh;
                        brdr = new Border();
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        Grid.SetRow(brdr, rc);
                        Grid.SetColumn(brdr, 0);
                        brdr.Child = txt;
                        brdr.Background = blnkbrsh;
                        grd.Children.Add(brdr);

                        txt = new TextBlock();
                        txt.Text = "  ";
                        txt.Foreground = blnkbrsh;
                        brdr = new Border();
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        Grid.SetRow(brdr, rc);
                        Grid.SetColumn(brdr, 1);
                        brdr.Child = txt;
                        brdr.Background = blnkbrsh;
                        grd.Children.Add(brdr);

                        txt = new TextBlock();
                        txt.Text = "  ";
                        txt.Foreground = blnkbrsh;
                        brdr = new Border();
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        Grid.SetRow(brdr, rc);
                        Grid.SetColumn(brdr, 2);
                        brdr.Child = txt;
                        brdr.Background = blnkbrsh;
                        grd.Children.Add(brdr);

                        txt = new TextBlock();
                        txt.Text = "  ";
                        txt.Foreground = blnkbrsh;
                        brdr = new Border();
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        Grid.SetRow(brdr, rc);
                        Grid.SetColumn(brdr, 3);
                        brdr.Child = txt;
                        brdr.Background = blnkbrsh;
                        grd.Children.Add(brdr);
                    }
                }
                
                // This moves past the date's last row, so the next date, or the page-full check,
                // sees the following free row.
                rc++;

            }

            // After the last date, the open page is finished in the same way as a page break. The
            // year text is computed from the same two years.
            if (Kundliyear != lastyear)
            {
                sdt = Kundliyear + " " + Separator + " " + lastyear;
            }
            else
            {
                sdt = Kundliyear.ToString();
            }
            txt = new TextBlock();
            txt.FontSize = TitleFontSize;
            txt.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            txt.FontFamily = Fonts.TableFont;
            txt.FontWeight = FontWeights.Bold;
            Grid.SetRow(txt, 0);
            Grid.SetRowSpan(txt, 2);
            Grid.SetColumn(txt, 0);

            Grid.SetColumnSpan(txt,collen );
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txt.Text = SubTitle + separatorText + " " + sdt;
            grd.Children.Add(txt);
            brd = new Border();
            brd.BorderThickness = new Thickness(0, 0, 0, 1);
            brd.CornerRadius = new CornerRadius(BorderRadius);
            brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            brd.HorizontalAlignment = HorizontalAlignment.Stretch;
            brd.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(brd, 1);
            Grid.SetColumn(brd, 0);
            Grid.SetColumnSpan(brd,collen );
            grd.Children.Add(brd);
            for (int t = 0; t < collen; t++)
            {
                brd = new Border();
                brd.BorderThickness = new Thickness(0.5, 0, 0, 0);
                brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                brd.HorizontalAlignment = HorizontalAlignment.Right;
                brd.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(brd, rwfrmnt);
                Grid.SetColumn(brd, t);
                // On the final page, the vertical rules span rc - rwfrmnt rows, from the header
                // row to the last filled row. This is instead of the rc-based spans used at page
                // breaks.
                Grid.SetRowSpan(brd, rc - rwfrmnt);

                grd.Children.Add(brd);
            }
            brd = new Border();
            brd.BorderThickness = new Thickness(1, 0, 0, 0);
            brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            brd.HorizontalAlignment = HorizontalAlignment.Right;
            brd.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(brd, rwfrmnt);
            Grid.SetColumn(brd, collen - 1);
            Grid.SetRowSpan(brd, rc - rwfrmnt);

            grd.Children.Add(brd);
            brd = new Border();
            brd.BorderThickness = new Thickness(1, 0, 0, 0);
            brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            brd.HorizontalAlignment = HorizontalAlignment.Left;
            brd.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(brd, rwfrmnt);
            Grid.SetColumn(brd, 0);
            Grid.SetRowSpan(brd, rc - rwfrmnt);
            grd.Children.Add(brd);
            brd = new Border();
            brd.BorderThickness = new Thickness(0, 0, 0, 1);
            brd.CornerRadius = new CornerRadius(BorderRadius);
            brd.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            brd.HorizontalAlignment = HorizontalAlignment.Stretch;
            brd.VerticalAlignment = VerticalAlignment.Bottom;
            // The bottom rule goes on the last filled row, rc - 1, because rc already points past
            // it.
            Grid.SetRow(brd, rc - 1);
            Grid.SetColumn(brd, 0);
            Grid.SetColumnSpan(brd, collen );
            grd.Children.Add(brd);
            // The final page is attached to Page here. The method itself does not call
            // AddCurrentPage or add a label for it.
            vb.Child = grd;
            maingrid.Children.Add(vb);
            Page.Children.Add(maingrid);
            // The active set and the saved calendar mode are restored, matching the preview-limit
            // exit.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.OptCalanderMode = calMod;
        }
    }

}

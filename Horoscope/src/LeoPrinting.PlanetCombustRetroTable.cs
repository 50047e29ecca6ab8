/*
 * Builds one page table of planet combustion and retrogression events around the active chart's
 * date of birth. BuildPlanetTable3 sizes fonts and columns from the page size, then writes a
 * two-row title and a header row. It asks a Panchang instance for each planet's retrograde and
 * combust event tables and turns every event dated in the birth month or the following month into
 * a row of cells. Rule lines are drawn over the finished grid, which is wrapped in a Border and a
 * Viewbox and appended to the shared Page panel.
 */
using System;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>

    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the whole table and adds it to Page in one call. left and top go through
        /// ScaleHorizontal and ScaleVertical, while right and bottom are used as given for the
        /// outer margin. width and height set both the scale factors and the table size. Each call
        /// appends a new grid to Page, so calling it twice gives two tables. It reads shared state
        /// such as ChartType, GlobalFunction.ActiveSet.DOB and LanguageResources, and overwrites
        /// the font size fields and Latitudes, which other code on this control may read later.
        /// </summary>
        private void BuildPlanetTable3(double left, double right, double top, double bottom, double width, double height)
        {

            // The left offset is copied to a local so that only the scaled copy, leftMargin,
            // reaches the layout. The raw value is not used again after scaling.
            double leftPos;
            leftPos = left;

            double rightMargin;
            rightMargin = right;

            double bottomMargin;
            bottomMargin = bottom;

            // BaseOffset is shared with the rest of the control and is reset to zero at the start
            // of every build. Its earlier value therefore never carries into this table.
            BaseOffset = 0;

            // ComputeScale must run before ScaleHorizontal and ScaleVertical because it takes the page width and height that
            // those conversions appear to depend on.
            ComputeScale(width, height);

            double leftMargin;
            // Only the left and top offsets are converted into page units. The margin set on agrid
            // later mixes these converted values with the raw right and bottom values.
            leftMargin = ScaleHorizontal(leftPos);

            double topMargin;
            topMargin = ScaleVertical(top);

            // The smaller of the two scale factors ScaleX and ScaleY is used, so that fonts fit
            // whichever dimension is tighter.
            double scale;
            // Example: ScaleX 1.2 and ScaleY 0.9 give a scale of 0.9. Starting from ScaleX and
            // replacing it only when it is larger gives the minimum without a Math call.
            scale = ScaleX;
            if (ScaleX > ScaleY)
                scale = ScaleY;

            // Each size is computed as (base plus offset plus Padding) times scale and then cast
            // to int, which drops the fraction. Example: BaseSize 10, Padding 0 and scale 0.8 give
            // (10 + 1 + 0) × 0.8 = 8.8, stored as 8. These are shared fields, so each build
            // overwrites the previous values.
            SmallFontSize2 = (int)((double)(BaseSize + 1 + Padding) * scale);
            TitleFontSize = (int)((double)(TitleFontBase - 2 + Padding) * scale);
            HeaderFontSize = (int)((double)(HeaderFontBase + 1 + Padding) * scale);
            TitleFontSize2 = (int)((double)(TitleBaseSize - 1 + Padding) * scale);

            // CellFontSize is applied only to the time cells in column 2. It is four points below
            // BaseSize before scaling, which makes it the smallest size here.
            CellFontSize = (int)((double)(BaseSize - 4 + Padding) * scale);

            //to define the size of the grid
            Grid table;
            // table is the grid that holds every text cell and rule line. It is built completely
            // before being placed inside bd_main and the Viewbox.
            table = new Grid();
            // The table and its host agrid use the same width × WidthScale and height ×
            // HeightScale, so the Viewbox starts from a child that is already page-sized.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            // The table has four columns: planet, date, time and status. The first column is
            // narrower at 40 units against 50, and all widths scale by ScaleX.
            ColumnDefinition rc;

            rc = new ColumnDefinition();
            // The column widths are fixed pixel lengths scaled by ScaleX only. Example: ScaleX 1.5
            // gives widths of 60, 75, 75 and 75, for a total of 285.
            rc.Width = new GridLength(40 * ScaleX);
            table.ColumnDefinitions.Add(rc);

            rc = new ColumnDefinition();
            rc.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(rc);

            rc = new ColumnDefinition();
            rc.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(rc);

            rc = new ColumnDefinition();
            rc.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(rc);

            string tx;
            // tx is reused for every piece of cell text: the title, the position header, each time
            // string and each combust status.
            tx = "";

            TextBlock tb;

            int row;
            // row starts at -1 and every RowDefinitions.Add is followed by row += 1. This keeps
            // row equal to the index of the last row defined and row + 1 equal to the row count,
            // which the rule lines at the end rely on.
            row = -1;

            // agrid is a one-cell outer grid whose only child is the Viewbox. It carries the page
            // margin and size, so the table grid itself needs no margin.
            Grid agrid = new Grid();
            agrid.RowDefinitions.Add(new RowDefinition());
            agrid.ColumnDefinitions.Add(new ColumnDefinition());

            // The Viewbox scales its single child, bd_main holding the table, to fill the space
            // agrid gives it.
            Viewbox agrid_vb = new Viewbox();

            // The agrid margin uses leftMargin and topMargin converted through ScaleHorizontal and ScaleVertical, but
            // the raw right and bottom values passed in.
            agrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin); //Thickness(left,top,right,bottom)
            // agrid is given the same size as table. Because the Viewbox uses Stretch.Fill, any
            // later difference between the two would distort the table's proportions rather than
            // crop it.
            agrid.Width = width * WidthScale;
            agrid.Height = height * HeightScale;
            agrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // The Viewbox sits in the only cell of agrid, row 0 and column 0.
            Grid.SetRow(agrid_vb, 0);
            Grid.SetColumn(agrid_vb, 0);
            agrid_vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            agrid_vb.Stretch = System.Windows.Media.Stretch.Fill;//to enable font stretch to fill the space

            //column headings
            string[] heads;
            heads = new string[3];
            // nfs returns an array, and only its first element is used for the first column
            // heading. This assumes the resource yields at least one element.
            heads[0] = ChartData.nfs(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0];
            // Both remaining headings come from the same RetroTopHead resource: element 0 for
            // column 1 and element 1 for column 2. The resource must yield at least two elements,
            // or the index on the next line fails.
            heads[1] = ChartData.nfs(LanguageResources.GetString("RetroTopHead"), ref LanguageResources)[0];
            heads[2] = ChartData.nfs(LanguageResources.GetString("RetroTopHead"), ref LanguageResources)[1];
            // heads is stored in the shared Latitudes field, and the header loop below reads it
            // back from there. Its length of three is what limits that loop to columns 0 to 2.
            Latitudes = heads;

            //----------------
            //dg: new row
            table.RowDefinitions.Add(new RowDefinition());
            // Row 0 is the first of two title rows, each 18 × ScaleY high. Only these two rows and
            // the header row get fixed heights; the event rows keep the default star height and
            // share whatever table height is left.
            row += 1;
            table.RowDefinitions[row].Height = new GridLength(18 * ScaleY);

            // Row 1 is the second title row. The title text spans rows 0 and 1, and the separator
            // rule sits at the bottom of row 1.
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            table.RowDefinitions[row].Height = new GridLength(18 * ScaleY);

            //DG: title
            tx = "Planet Combustion and Retrogression";
            // The English title is kept only when ChartType is 0 or 11. Every other chart type
            // gets the alternate title string, which is rendered in the same Fonts.zch family.
            if (ChartType != 0 && ChartType != 11)
            {
                tx = "xzg¨a dk mn;&vLr\r\noØh&ekxhZ";
            }
            //dg: name
            tb = new TextBlock();
            tb.FontSize = (double)TitleFontSize;
            tb.FontFamily = Fonts.zch;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.CaptionForeground);
            // row is 1 at this point, so the title starts at row 0 and spans both title rows. Its
            // vertical centering therefore uses the full 36 × ScaleY height.
            Grid.SetRow(tb, row - 1);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 5);

            // Wrapping lets a long title break across the two title rows instead of running past
            // the table width.
            tb.TextWrapping = TextWrapping.Wrap;
            tb.TextAlignment = System.Windows.TextAlignment.Center;
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = tx;
            table.Children.Add(tb);

            Run rn;
            rn = new Run();


            //---------------------
            //separator
            Border bd;

            // This separator is a 1-unit top-only border, aligned to the bottom of row 1, so it
            // draws a line between the title and the header row.
            bd = new Border();
            bd.BorderThickness = new Thickness(0, 1, 0, 0);
            bd.CornerRadius = new CornerRadius(BorderRadius);
            bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bd, row);
            Grid.SetColumn(bd, 0);
            Grid.SetColumnSpan(bd, 14);
            table.Children.Add(bd);

            //DG: header start
            new DegreeFormatter();

            Panchang pg;
            // A new Panchang is created on every build. It is used only for the per-planet
            // retrograde and combust calls in the loop below.
            pg = new Panchang();

            // The shared Astronomy field is created only when it is null, so an existing instance
            // is kept across builds.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }

            //----------------
            //dg: new row
            table.RowDefinitions.Add(new RowDefinition());
            row += 1;
            // The header row is row 2. The vertical rules added after the event rows also start at
            // row 2, so they run from the headings down and never cross the title.
            table.RowDefinitions[row].Height = new GridLength(18 * ScaleY);

            // One heading is written for each of the three entries in Latitudes, going into
            // columns 0, 1 and 2 of the header row.
            for (int col = 0; col < Latitudes.Length; col++)
            {
                //dg: name
                tb = new TextBlock();
                tb.FontSize = (double)HeaderFontSize;
                tb.FontFamily = Fonts.zch;
                tb.FontWeight = FontWeights.Bold;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.CaptionForeground);
                Grid.SetRow(tb, row);
                Grid.SetColumn(tb, col);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Text = Latitudes[col];
                table.Children.Add(tb);
            }

            // The fourth heading is built here rather than taken from Latitudes. It follows the
            // same ChartType 0 or 11 test as the title to choose between English and the alternate
            // string.
            tx = "Position";
            if (ChartType != 0 && ChartType != 11)
            {
                tx = "fLFkfr";
            }

            //dg: name
            tb = new TextBlock();
            tb.FontSize = (double)HeaderFontSize;
            tb.FontFamily = Fonts.zch;
            tb.FontWeight = FontWeights.Bold;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.CaptionForeground);
            Grid.SetRow(tb, row);
            // Column 3 is the status column, where each event row later writes its direct,
            // retrograde, rise or set label.
            Grid.SetColumn(tb, 3);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = tx;
            table.Children.Add(tb);

            // Create border below row of column headers.
            bd = new Border();
            // This rule is 0.5 thick, thinner than the 1-unit title separator, and spans only the
            // four data columns.
            bd.BorderThickness = new Thickness(0, 0.5, 0, 0);
            bd.CornerRadius = new CornerRadius(BorderRadius);
            bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bd, row);
            Grid.SetColumn(bd, 0);
            Grid.SetColumnSpan(bd, 4);
            table.Children.Add(bd);

            //DG: header end

            //DG: middle
            //calulate retograde time
            DtType dt = default(DtType), dtk = default(DtType), dt2 = default(DtType); TmType ti2 = new TmType();

            // The date is rebuilt from year, month and day only, so any time of day in DOB plays
            // no part in the three offset dates.
            DateTime dta = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
            // AddMonths clamps the day to the end of a shorter month. Example: DOB 31 Dec 2020
            // gives dt = 31 Jan 2021. dt also sets the upper end of the display window: events are
            // shown only through the end of dt's calendar month.
            dta = dta.AddMonths(1);
            dt.Day = dta.Day;
            dt.Month = dta.Month;
            dt.Year = dta.Year;

            dta = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
            // dt2 is two months before DOB. Example: DOB 31 Dec 2020 gives 31 Oct 2020. It is
            // passed to both Panchang calls but is not used by the display filter.
            dta = dta.AddMonths(-2);
            dt2.Day = dta.Day;
            dt2.Month = dta.Month;
            dt2.Year = dta.Year;

            dta = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
            // dtk is two months after DOB, with clamping. Example: DOB 31 Dec 2020 gives 28 Feb
            // 2021, because 2021 is not a leap year. Like dt2, it only feeds the Panchang calls.
            dta = dta.AddMonths(2);
            dtk.Day = dta.Day;
            dtk.Month = dta.Month;
            dtk.Year = dta.Year;

            string[] directRetro;
            // directRetro holds the status labels for retrograde events. It is indexed by the
            // status value folded into 0 or 1, so it needs at least two elements.
            directRetro = ChartData.nfs(LanguageResources.GetString("RetroDirectStr"), ref LanguageResources);

            string[] riseSet;
            // riseSet keeps elements 1 and 2 of the PanchangRiseSet resource as indexes 0 and 1. A
            // combust event's planet-type value picks one of them, so that value must be 0 or 1.
            riseSet = new[] { ChartData.nfs(LanguageResources.GetString("PanchangRiseSet"), ref LanguageResources)[1], ChartData.nfs(LanguageResources.GetString("PanchangRiseSet"), ref LanguageResources)[2] };

            int retroCount, combustCount;
            // The counts are overwritten for each planet by the two Panchang calls. Their values
            // decide which of the three display branches runs.
            retroCount = 0;
            combustCount = 0;

            string openBracket, closeBracket, reto;
            openBracket = "(";
            closeBracket = ")";

            // The bracket pair changes whenever ChartType is non-zero. Unlike the title test, this
            // includes ChartType 11, which keeps the English title but gets the alternate bracket
            // characters.
            if (ChartType != 0)
            {
                openBracket = "¼";
                closeBracket = "½";
            }

            string[] retroNames;
            // Only element 0 of retroNames is used. It is appended in brackets to a combust status
            // when the sun-position value is 0.
            retroNames = ChartData.nfs(LanguageResources.GetString("RetroDirNm"), ref LanguageResources);

            Hashtable htb_retrograde, htb_retrograde_statnum, htb_retrograd_status;
            Hashtable htb_combust, htb_combust_planet_type, htb_combust_sun_position;

            // The six tables are out arguments, so each Panchang call replaces them. Setting them
            // to null here only gives the locals a value before the loop.
            htb_retrograde = null;
            htb_retrograde_statnum = null;
            htb_retrograd_status = null;

            htb_combust = null;
            htb_combust_planet_type = null;
            htb_combust_sun_position = null;

            DtType dtdd;
            // The loop visits planet numbers 3, 4, 5, 6 and 7, five planets in all. The same
            // number is passed to both calculations and used to index PlanetNames.
            for (byte planet = 3; planet <= 7; planet++)
            {
                // Retrograde events come back as three tables read by the same key k: the event's
                // date-time number, a stat number that is not read here, and a status value. The
                // return value is the count the loops below iterate over.
                retroCount = pg.CallPlanetRetro_FS(GlobalFunction.ActiveSet.DOB, dt, dt2, dtk, planet, true, 3, out htb_retrograde, out htb_retrograde_statnum, out htb_retrograd_status);
                // Combust events come back the same way: a date-time number, a sun-position value
                // and a planet-type value per key. Note that the out order here is combust, sun
                // position, then planet type.
                combustCount = pg.CallPlanetCombust_FS(GlobalFunction.ActiveSet.DOB, dt, dt2, dtk, planet, out htb_combust, out htb_combust_sun_position, out htb_combust_planet_type);

                // A planet with no events of either kind adds no rows and no closing rule, so it
                // disappears from the table entirely.
                if (retroCount != 0 || combustCount != 0)
                {
                    // firstRow is the index the next added row will get. The planet name is
                    // written only on a row with this index, which puts it beside the planet's
                    // first shown event.
                    int firstRow = row + 1;
                    // Only combust events exist for this planet. Each one is tested against the
                    // display window and, if it passes, gets a row of date, time and status cells.
                    if (retroCount == 0 && combustCount > 0)
                    {
                        for (int k = 0; k < combustCount; k++)
                        {
                            dtdd = new DtType();
                            // The same stored number is converted twice: here into a day, month
                            // and year, and below into the time cell.
                            dtdd.NumToDateType(Convert.ToDouble(htb_combust[k]));

                            // An event is shown only when it falls in or after the DOB month and no
                            // later than the month of dt. Example: DOB 15 Dec 2020 gives dt 15 Jan
                            // 2021; combust dates of 20 Dec 2020 and 5 Jan 2021 both pass.
                            if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                            {

                                //row for every new item
                                table.RowDefinitions.Add(new RowDefinition());
                                // A row is added only for an event that passes the window test, so
                                // filtered events leave no gap in the table.
                                row += 1;

                                //dg: name
                                if (row == firstRow)
                                {
                                    tb = new TextBlock();
                                    tb.FontSize = (double)SmallFontSize2;
                                    tb.FontFamily = Fonts.zch;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 0);
                                    tb.Margin = new Thickness(4, 0, 0, 0);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    // PlanetNames is indexed directly by the planet number, so it
                                    // must have an entry at every index from 3 to 7.
                                    tb.Text = PlanetNames[planet];
                                    table.Children.Add(tb);
                                }

                                //dg: date
                                tb = new TextBlock();
                                tb.FontSize = (double)SmallFontSize2;
                                tb.FontFamily = Fonts.zch;
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                Grid.SetRow(tb, row);
                                Grid.SetColumn(tb, 1);
                                tb.Margin = new Thickness(4, 0, 0, 0);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                // AlternateMonthNames is indexed by month minus 1, so it must hold twelve
                                // entries. The day is zero-padded to two digits, so day 5 prints
                                // as "05".
                                tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                table.Children.Add(tb);

                                // ti2 is shared across all planets and events. Each use calls
                                // NumToTimeType first, so no earlier time carries over.
                                ti2.NumToTimeType(Convert.ToDouble(htb_combust[k]));

                                // OptCalculationMode chooses between the short and the full time
                                // string for every time cell in the table.
                                if (!GlobalFunction.OptCalculationMode)
                                {
                                    tx = ti2.TimeToStr();  //"HH:mm"
                                }

                                else
                                {
                                    tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                }
                                //dg: time
                                tb = new TextBlock();
                                tb.FontSize = (double)CellFontSize;
                                // Time cells are the only cells drawn in Fonts.zdx at
                                // CellFontSize. Every other cell uses Fonts.zch.
                                tb.FontFamily = Fonts.zdx;
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                Grid.SetRow(tb, row);
                                Grid.SetColumn(tb, 2);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                tb.Text = tx;
                                table.Children.Add(tb);

                                //sun position calculation
                                if (Convert.ToInt32(htb_combust_sun_position[k]) == 0)
                                {
                                    // A sun-position value of 0 adds retroNames[0] in the chosen
                                    // brackets after the rise or set label. Example: planet type 1
                                    // and sun position 0 give riseSet[1] + openBracket +
                                    // retroNames[0] + closeBracket.
                                    tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])] + openBracket + retroNames[0] + closeBracket;
                                }

                                else
                                {
                                    // Any non-zero sun-position value gives the plain rise or set
                                    // label with no bracketed suffix.
                                    tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])];
                                }

                                //dg: status
                                tb = new TextBlock();
                                tb.FontSize = (double)SmallFontSize2;
                                tb.FontFamily = Fonts.zch;
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                Grid.SetRow(tb, row);
                                // The status text is centered in column 3, while the name and date
                                // cells are left-aligned with a 4-unit left margin.
                                Grid.SetColumn(tb, 3);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                tb.Text = tx;
                                table.Children.Add(tb);
                            }
                        }
                    }

                    else if (combustCount == 0 && retroCount > 0)
                    {
                        // Only retrograde events exist for this planet. Rows are built the same
                        // way as in the combust-only branch, but the status comes from the
                        // retrograde status table.
                        for (int k = 0; k < retroCount; k++)
                        {
                            dtdd = new DtType();
                            // The date-time number for key k comes from htb_retrograde. The same
                            // number supplies both the date cell here and the time cell further
                            // down.
                            dtdd.NumToDateType(Convert.ToDouble(htb_retrograde[k]));

                            // The same window is used as for combust events: the event's year × 12
                            // + month must lie between DOB's and dt's. Example: DOB Dec 2020 gives
                            // 24252 and dt Jan 2021 gives 24253, so a Feb 2021 event (24254) is
                            // dropped.
                            if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                            {
                                //row for every new item
                                table.RowDefinitions.Add(new RowDefinition());
                                row += 1;

                                //dg: name
                                if (row == firstRow)
                                {
                                    tb = new TextBlock();
                                    tb.FontSize = (double)SmallFontSize2;
                                    tb.FontFamily = Fonts.zch;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 0);
                                    tb.Margin = new Thickness(4, 0, 0, 0);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = PlanetNames[planet];
                                    table.Children.Add(tb);
                                }

                                //date

                                tb = new TextBlock();
                                tb.FontSize = (double)SmallFontSize2;
                                tb.FontFamily = Fonts.zch;
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                Grid.SetRow(tb, row);
                                Grid.SetColumn(tb, 1);
                                tb.Margin = new Thickness(4, 0, 0, 0);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                // The day is zero-padded and the month is looked up by Month - 1,
                                // exactly as in the combust rows, so both kinds of event line up
                                // in column 1.
                                tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                table.Children.Add(tb);

                                //time
                                ti2.NumToTimeType(Convert.ToDouble(htb_retrograde[k]));

                                if (!GlobalFunction.OptCalculationMode)
                                {
                                    tx = ti2.TimeToStr(); //"HH:mm"
                                }

                                else
                                {
                                    tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                }
 
                                //dg: time
                                tb = new TextBlock();
                                tb.FontSize = (double)CellFontSize;
                                tb.FontFamily = Fonts.zdx;
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                Grid.SetRow(tb, row);
                                Grid.SetColumn(tb, 2);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                tb.Text = tx;
                                table.Children.Add(tb);

                                // direct retro calculation
                                if (Convert.ToInt32(htb_retrograd_status[k]) < 2)
                                {
                                    // Status values 0 and 1 index directRetro directly, and any
                                    // larger value has 2 subtracted first. Example: 0 →
                                    // directRetro[0] and 1 → directRetro[1].
                                    reto = directRetro[Convert.ToInt32(htb_retrograd_status[k])];
                                }

                                else
                                {
                                    // Example: status 2 gives directRetro[0] and status 3 gives
                                    // directRetro[1]. Values of 4 or more would index past the two
                                    // labels.
                                    reto = directRetro[Convert.ToInt32(htb_retrograd_status[k]) - 2];
                                }

                                //dg: status
                                tb = new TextBlock();
                                tb.FontSize = (double)SmallFontSize2;
                                tb.FontFamily = Fonts.zch;
                                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                Grid.SetRow(tb, row);
                                Grid.SetColumn(tb, 3);
                                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                tb.Text = reto;
                                table.Children.Add(tb);
                            }
                        }
                    }

                    else
                    {
                        // Both kinds of event exist for this planet. The loop runs to the larger
                        // count and checks each table for key k, so a key held by only one table
                        // is still handled.
                        int maxCount;
                        maxCount = retroCount;
                        // Example: 2 retrograde and 3 combust events give maxCount 3. For k = 2,
                        // only the combust table has an entry, so the combust-only branch below
                        // handles it.
                        if (combustCount > maxCount) maxCount = combustCount;

                        // start date and date
                        bool firstShown = false;

                        // Within one k, the retrograde and combust events are written as separate
                        // rows. All of them share the planet's single name cell at firstRow.
                        for (int k = 0; k < maxCount; k++)
                        {
                            // Contains tests the Hashtable key k itself, so this branch runs only
                            // when both calculations produced an event with that index.
                            if (htb_retrograde.Contains(k) && htb_combust.Contains(k))
                            {
                                // firstShown records whether the first of the pair for this k was
                                // written. It is reset for each k so that one pair's result does
                                // not affect the next.
                                firstShown = false;

                                // The pair is printed in order of the stored numbers. When the
                                // retrograde number is larger, the combust event comes first.
                                // Example: combust 100.25 and retrograde 103.5 give the combust
                                // row, then the retrograde row.
                                if (Convert.ToDouble(htb_retrograde[k]) > Convert.ToDouble(htb_combust[k]))
                                {
                                    dtdd = new DtType();
                                    dtdd.NumToDateType(Convert.ToDouble(htb_combust[k]));

                                    if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                                    {
                                        // firstShown is set only when the combust row actually
                                        // passes the window. The retrograde row that follows uses
                                        // it to avoid writing a second name cell.
                                        firstShown = true;

                                        //row for every new item
                                        table.RowDefinitions.Add(new RowDefinition());
                                        row += 1;

                                        //symbol and name
                                        if (row == firstRow)
                                        {
                                            tb = new TextBlock();
                                            tb.FontSize = (double)SmallFontSize2;
                                            tb.FontFamily = Fonts.zch;
                                            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                            Grid.SetRow(tb, row);
                                            Grid.SetColumn(tb, 0);
                                            tb.Margin = new Thickness(4, 0, 0, 0);
                                            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            tb.Text = PlanetNames[planet];
                                            table.Children.Add(tb);
                                        }

                                        //dg: date
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 1);
                                        tb.Margin = new Thickness(4, 0, 0, 0);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                        table.Children.Add(tb);

                                        //dg: time
                                        ti2.NumToTimeType(Convert.ToDouble(htb_combust[k]));

                                        if (!GlobalFunction.OptCalculationMode)
                                        {
                                            tx = ti2.TimeToStr(); //"HH:mm"
                                        }

                                        else
                                        {
                                            tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                        }

                                        //dg: time
                                        tb = new TextBlock();
                                        tb.FontSize = (double)CellFontSize;
                                        tb.FontFamily = Fonts.zdx;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 2);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = tx;
                                        table.Children.Add(tb);

                                        // sun positioin
                                        if (Convert.ToInt32(htb_combust_sun_position[k]) == 0)
                                        {
                                            tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])] + openBracket + retroNames[0] + closeBracket;
                                        }

                                        else
                                        {
                                            tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])];
                                        }

                                        //dg: status
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 3);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = tx;
                                        table.Children.Add(tb);
                                    }
                                    // The retrograde half of the pair is filtered on its own date.
                                    // It can appear even when the combust half fell outside the
                                    // window, and the reverse is also true.
                                    dtdd = new DtType();
                                    dtdd.NumToDateType(Convert.ToDouble(htb_retrograde[k]));

                                    if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                                    {
                                        //row for every new item
                                        table.RowDefinitions.Add(new RowDefinition());
                                        // The name is written here only if the combust row was not
                                        // shown and this row is the planet's first. If the combust
                                        // row was shown, row has already moved past firstRow.
                                        row += 1;
                                        //dg: name
                                        if (firstShown == false && row == firstRow)
                                        {
                                            tb = new TextBlock();
                                            tb.FontSize = (double)SmallFontSize2;
                                            tb.FontFamily = Fonts.zch;
                                            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                            Grid.SetRow(tb, row);
                                            Grid.SetColumn(tb, 0);
                                            tb.Margin = new Thickness(4, 0, 0, 0);
                                            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            tb.Text = PlanetNames[planet];
                                            table.Children.Add(tb);
                                        }

                                        //date
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 1);
                                        tb.Margin = new Thickness(4, 0, 0, 0);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                        table.Children.Add(tb);

                                        //time
                                        ti2.NumToTimeType(Convert.ToDouble(htb_retrograde[k]));

                                        if (!GlobalFunction.OptCalculationMode)
                                        {
                                            tx = ti2.TimeToStr(); //"HH:mm"
                                        }

                                        else
                                        {
                                            tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                        }

                                        //dg: time
                                        tb = new TextBlock();
                                        tb.FontSize = (double)CellFontSize;
                                        tb.FontFamily = Fonts.zdx;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 2);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = tx;
                                        table.Children.Add(tb);

                                        // direct retro calculation
                                        if (Convert.ToInt32(htb_retrograd_status[k]) < 2)
                                        {
                                            reto = directRetro[Convert.ToInt32(htb_retrograd_status[k])];
                                        }

                                        else
                                        {
                                            reto = directRetro[Convert.ToInt32(htb_retrograd_status[k]) - 2];
                                        }

                                        //dg: status
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 3);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = reto;
                                        table.Children.Add(tb);
                                    }
                                }
                                else
                                {
                                    // This branch runs when the retrograde number is less than or
                                    // equal to the combust number, so the retrograde row comes
                                    // first. Equal numbers also put the retrograde row first.
                                    dtdd = new DtType();
                                    dtdd.NumToDateType(Convert.ToDouble(htb_retrograde[k]));

                                    if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                                    {
                                        // This marks that the retrograde row of this pair was
                                        // shown, so the combust row after it will not repeat the
                                        // planet name.
                                        firstShown = true;
                                        //row for every new item
                                        table.RowDefinitions.Add(new RowDefinition());
                                        row += 1;
                                        //dg: name
                                        if (row == firstRow)
                                        {
                                            tb = new TextBlock();
                                            tb.FontSize = (double)SmallFontSize2;
                                            tb.FontFamily = Fonts.zch;
                                            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                            Grid.SetRow(tb, row);
                                            Grid.SetColumn(tb, 0);
                                            tb.Margin = new Thickness(4, 0, 0, 0);
                                            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            tb.Text = PlanetNames[planet];
                                            table.Children.Add(tb);
                                        }

                                        //date
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 1);
                                        tb.Margin = new Thickness(4, 0, 0, 0);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                        table.Children.Add(tb);

                                        //time
                                        ti2.NumToTimeType(Convert.ToDouble(htb_retrograde[k]));
                                        if (!GlobalFunction.OptCalculationMode)
                                        {
                                            tx = ti2.TimeToStr(); //"HH:mm"
                                        }

                                        else
                                        {
                                            tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                        }
 
                                        //dg: time
                                        tb = new TextBlock();
                                        tb.FontSize = (double)CellFontSize;
                                        tb.FontFamily = Fonts.zdx;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 2);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = tx;
                                        table.Children.Add(tb);

                                        // direct retro calculation
                                        if (Convert.ToInt32(htb_retrograd_status[k]) < 2)
                                        {
                                            reto = directRetro[Convert.ToInt32(htb_retrograd_status[k])];
                                        }

                                        else
                                        {
                                            reto = directRetro[Convert.ToInt32(htb_retrograd_status[k]) - 2];
                                        }

                                        //dg: status
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 3);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = reto;
                                        table.Children.Add(tb);
                                    }
                                    // The combust half comes second in this order. It is converted
                                    // and filtered independently of the retrograde row above.
                                    dtdd = new DtType();
                                    dtdd.NumToDateType(Convert.ToDouble(htb_combust[k]));

                                    if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                                    {
                                        //row for every new item
                                        table.RowDefinitions.Add(new RowDefinition());
                                        // This is the second row for this k when both events pass
                                        // the window. The name check below uses firstShown for the
                                        // same reason as in the combust-first order.
                                        row += 1;

                                        //dg: name
                                        if (firstShown == false && row == firstRow)
                                        {
                                            tb = new TextBlock();
                                            tb.FontSize = (double)SmallFontSize2;
                                            tb.FontFamily = Fonts.zch;
                                            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                            Grid.SetRow(tb, row);
                                            Grid.SetColumn(tb, 0);
                                            tb.Margin = new Thickness(4, 0, 0, 0);
                                            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                            tb.Text = PlanetNames[planet];
                                            table.Children.Add(tb);
                                        }

                                        //date
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 1);
                                        tb.Margin = new Thickness(4, 0, 0, 0);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                        table.Children.Add(tb);

                                        //time
                                        ti2.NumToTimeType(Convert.ToDouble(htb_combust[k]));

                                        if (!GlobalFunction.OptCalculationMode)
                                        {
                                            tx = ti2.TimeToStr(); //"HH:mm"
                                        }

                                        else
                                        {
                                            tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                        }

                                        //dg: time
                                        tb = new TextBlock();
                                        tb.FontSize = (double)CellFontSize;
                                        tb.FontFamily = Fonts.zdx;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 2);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = tx;
                                        table.Children.Add(tb);

                                        // sun positioin
                                        if (Convert.ToInt32(htb_combust_sun_position[k]) == 0)
                                        {
                                            tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])] + openBracket + retroNames[0] + closeBracket;
                                        }

                                        else
                                        {
                                            tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])];
                                        }

                                        //dg: status
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 3);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = tx;
                                        table.Children.Add(tb);

                                    }
                                }
                            }
                            else if (htb_retrograde.Contains(k) && !htb_combust.Contains(k))
                            {
                                // Only the retrograde table has key k. Its row is built like the
                                // retrograde-only branch, including the 0/1 versus 2/3 status
                                // folding.
                                dtdd = new DtType();
                                dtdd.NumToDateType(Convert.ToDouble(htb_retrograde[k]));
                                if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                                {
                                    //row for every new item
                                    table.RowDefinitions.Add(new RowDefinition());
                                    row += 1;

                                    //dg: name
                                    if (row == firstRow)
                                    {
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 0);
                                        tb.Margin = new Thickness(4, 0, 0, 0);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = PlanetNames[planet];
                                        table.Children.Add(tb);
                                    }

                                    //date
                                    tb = new TextBlock();
                                    tb.FontSize = (double)SmallFontSize2;
                                    tb.FontFamily = Fonts.zch;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 1);
                                    tb.Margin = new Thickness(4, 0, 0, 0);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                    table.Children.Add(tb);

                                    //time
                                    ti2.NumToTimeType(Convert.ToDouble(htb_retrograde[k]));

                                    if (!GlobalFunction.OptCalculationMode)
                                    {
                                        tx = ti2.TimeToStr(); //"HH:mm"
                                    }

                                    else
                                    {
                                        tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                    }
 
                                    //dg: time
                                    tb = new TextBlock();
                                    tb.FontSize = (double)CellFontSize;
                                    tb.FontFamily = Fonts.zdx;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 2);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = tx;
                                    table.Children.Add(tb);

                                    // direct retro calculation
                                    if (Convert.ToInt32(htb_retrograd_status[k]) < 2)
                                    {
                                        reto = directRetro[Convert.ToInt32(htb_retrograd_status[k])];
                                    }

                                    else
                                    {
                                        reto = directRetro[Convert.ToInt32(htb_retrograd_status[k]) - 2];
                                    }

                                    //dg: status
                                    tb = new TextBlock();
                                    tb.FontSize = (double)SmallFontSize2;
                                    tb.FontFamily = Fonts.zch;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 3);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = reto;
                                    table.Children.Add(tb);
                                }
                            }
                            else if (!htb_retrograde.Contains(k) && htb_combust.Contains(k))
                            {
                                // Only the combust table has key k. Its row is built like the
                                // combust-only branch, with the rise or set label and the optional
                                // bracketed suffix.
                                dtdd = new DtType();
                                dtdd.NumToDateType(Convert.ToDouble(htb_combust[k]));

                                if (dtdd.Year * 12 + dtdd.Month >= GlobalFunction.ActiveSet.DOB.Year * 12 + GlobalFunction.ActiveSet.DOB.Month && dtdd.Year * 12 + dtdd.Month <= dt.Year * 12 + dt.Month)
                                {
                                    //row for every new item
                                    table.RowDefinitions.Add(new RowDefinition());
                                    row += 1;

                                    //dg: name
                                    if (row == firstRow)
                                    {
                                        tb = new TextBlock();
                                        tb.FontSize = (double)SmallFontSize2;
                                        tb.FontFamily = Fonts.zch;
                                        tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                        Grid.SetRow(tb, row);
                                        Grid.SetColumn(tb, 0);
                                        tb.Margin = new Thickness(4, 0, 0, 0);
                                        tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                        tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        tb.Text = PlanetNames[planet];
                                        table.Children.Add(tb);
                                    }

                                    //date
                                    tb = new TextBlock();
                                    tb.FontSize = (double)SmallFontSize2;
                                    tb.FontFamily = Fonts.zch;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 1);
                                    tb.Margin = new Thickness(4, 0, 0, 0);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = string.Format("{0:D2}", dtdd.Day) + " " + AlternateMonthNames[dtdd.Month - 1];
                                    table.Children.Add(tb);

                                    //time
                                    ti2.NumToTimeType(Convert.ToDouble(htb_combust[k]));

                                    if (!GlobalFunction.OptCalculationMode)
                                    {
                                        tx = ti2.TimeToStr(); //"HH:mm"
                                    }

                                    else
                                    {
                                        tx = ti2.TimeToStrFull(); //"HH:mm:ss"
                                    }

                                    //dg: time
                                    tb = new TextBlock();
                                    tb.FontSize = (double)CellFontSize;
                                    tb.FontFamily = Fonts.zdx;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 2);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = tx;
                                    table.Children.Add(tb);

                                    // sun positioin
                                    if (Convert.ToInt32(htb_combust_sun_position[k]) == 0)
                                    {
                                        tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])] + openBracket + retroNames[0] + closeBracket;
                                    }

                                    else
                                    {
                                        tx = riseSet[Convert.ToInt32(htb_combust_planet_type[k])];
                                    }

                                    //dg: status
                                    tb = new TextBlock();
                                    tb.FontSize = (double)SmallFontSize2;
                                    tb.FontFamily = Fonts.zch;
                                    tb.Foreground = new SolidColorBrush(ChartData.ChartColors.EntryForeground);
                                    Grid.SetRow(tb, row);
                                    Grid.SetColumn(tb, 3);
                                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    tb.Text = tx;
                                    table.Children.Add(tb);
                                }
                            }
                        }
                    }

                    // Create border below the rows of this planet.
                    bd = new Border();
                    // This 0.25-thick rule closes the planet's group at the bottom of the last row
                    // added. If no event passed the window, row has not moved, and the rule lands
                    // on the previous planet's last row or on the header row.
                    bd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                    bd.CornerRadius = new CornerRadius(BorderRadius);
                    bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                    bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    Grid.SetRow(bd, row);
                    Grid.SetColumn(bd, 0);
                    Grid.SetColumnSpan(bd, 4);
                    table.Children.Add(bd);
                }
            }
            //DG: middle end

            //DG: vertical and horizontal Divider
            for (int col = 0; col < 3; col++)
            {
                //vertical
                bd = new Border();
                // Right-edge rules on columns 0, 1 and 2 draw the three lines between the four
                // data columns. Column 3 gets no right rule from this loop.
                bd.BorderThickness = new Thickness(0.5, 0, 0, 0);
                bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                // These vertical rules start at the header row, row 2, so the title rows stay free
                // of column lines.
                Grid.SetRow(bd, 2);
                Grid.SetColumn(bd, col);
                // row + 1 is the total row count, which is more than the rows remaining below row
                // 2. The span reaches to the last row of the table.
                Grid.SetRowSpan(bd, row + 1);
                table.Children.Add(bd);
            }

            bd = new Border();
            // A 0.5-thick rule at the bottom of the final row closes the table. With no events at
            // all, that row is the header row.
            bd.BorderThickness = new Thickness(0, 0.5, 0, 0);
            bd.CornerRadius = new CornerRadius(BorderRadius);
            bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bd, row);
            Grid.SetColumn(bd, 0);
            Grid.SetColumnSpan(bd, 14);
            table.Children.Add(bd);

            //border left and right
            if (!BordersEnabled)
            {
                // The side rules on the table are drawn only when BordersEnabled is false. When it
                // is true, bd_main draws a full rectangle around the table instead.
                bd = new Border();
                bd.BorderThickness = new Thickness(1, 0, 0, 0);
                bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bd, 2);
                Grid.SetColumn(bd, 14);
                Grid.SetRowSpan(bd, row + 1);
                table.Children.Add(bd);

                bd = new Border();
                bd.BorderThickness = new Thickness(1, 0, 0, 0);
                bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bd, 2);
                Grid.SetColumn(bd, 0);
                Grid.SetRowSpan(bd, row + 1);
                table.Children.Add(bd);
            }

            //divider
            bd = new Border();
            // These two rules are added whether or not BordersEnabled is set. They start at the
            // final row index rather than at row 2.
            bd.BorderThickness = new Thickness(1, 0, 0, 0);
            bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(bd, row);
            Grid.SetColumn(bd, 14);
            Grid.SetRowSpan(bd, row + 1);
            table.Children.Add(bd);

            bd = new Border();
            bd.BorderThickness = new Thickness(1, 0, 0, 0);
            bd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
            bd.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            bd.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            Grid.SetRow(bd, row);
            Grid.SetColumn(bd, 0);
            Grid.SetRowSpan(bd, row + 1);
            table.Children.Add(bd);


            //-----------------------outer rectangular border--------------------
            Border bd_main;
            // bd_main always wraps the table. It gets a visible 1-unit outline and rounded corners
            // only when BordersEnabled is true.
            bd_main = new Border();
            if (BordersEnabled)
            {
                bd_main.BorderThickness = new Thickness(1, 1, 1, 1);
                bd_main.BorderBrush = new SolidColorBrush(ChartData.ChartColors.RuleLineColor);
                bd_main.CornerRadius = new CornerRadius(BorderRadius);
            }

            int ruleCount;
            // ruleCount is 3 here. It is passed twice to the vertical-rule helper, and ruleCount +
            // 1 (4) is passed twice to the row-rule helper.
            ruleCount = 3;

            // The helpers run only after every row exists and receive the table by ref. row + 1,
            // the final row count, is passed to the vertical-rule helper, and the last row index,
            // row, to the row-rule helper.
            AddVerticalRules(ref table, ruleCount, row + 1, ruleCount);
            AddRangeRowRules(ref table, ruleCount + 1, ruleCount + 1, row);

            // The finished elements are nested as follows: table inside bd_main, bd_main inside
            // the Viewbox, and the Viewbox inside agrid. Only agrid is added to Page.
            bd_main.Child = table;

            //------------------------------------------------
            agrid_vb.Child = bd_main;
            // Adding the Viewbox to agrid completes the tree. The next statement appends agrid to
            // the shared Page panel, so earlier content on Page stays and this table is added
            // after it.
            agrid.Children.Add(agrid_vb);
            //--------------------
            //display page.
            Page.Children.Add(agrid);
        }
    }
}

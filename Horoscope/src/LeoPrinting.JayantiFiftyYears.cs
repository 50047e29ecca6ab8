/*
 * Lays out, in WPF, a fifty-year table of dates split across five printed pages, twelve occasions
 * to a page. BuildPanchangLayout3 first gets the column names, heading labels, type flags and
 * packed values for the "Jayanti" group from two Panchang.PanchangMonthWise calls. It then builds
 * five grids in lockstep: titles, the place line, rotated headings, year labels, and finally one
 * database row per year that fills every grid's cells. Rules and borders are drawn next, and each
 * grid is placed on its own page through StartPage, PrintChartPage and the page counters. Font
 * sizes, ScaleX and ScaleY, BaseOffset and the page numbers are shared control state, so the order
 * of these calls matters.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;
using Microsoft.Win32;
using System.Windows.Documents;
namespace Horoscope
{    
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds five pages of a 50-year table, twelve occasions per page. Each page is a
        /// 13-column grid: column 0 holds the years and columns 1..12 hold one occasion each. Rows
        /// 0..1 hold the title, row 2 the place line, rows 3..9 the rotated headings and rows
        /// 10..59 one row per year. All five grids are filled side by side first and placed on
        /// pages one after another at the end. left and top are mapped through ScaleHorizontal and ScaleVertical, right
        /// and bottom become margins unchanged, and width and height size each grid through WidthScale
        /// and HeightScale.
        /// </summary>
        private void BuildPanchangLayout3(double left, double right, double top, double bottom, double width, double height)
        {
            // unscaledLeft is read only once, as the input to ScaleHorizontal. The scaled result,
            // scaledLeft, then serves as the left margin of all five page containers, so the
            // conversion happens once even though five pages are built from this single call.
            double unscaledLeft = left;
            // rightMargin holds the right parameter and bottomMargin the bottom one. They fill the third and fourth
            // slots of the Thickness used for each page's outer grid.
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage comes before anything is added to the page. The same StartPage, BaseOffset
            // and ComputeScale sequence is repeated for each later page with the same width and height.
            StartPage(); BaseOffset = 0; ComputeScale(width, height);
            // Only left and top pass through ScaleHorizontal and ScaleVertical; right and bottom go into the margin as
            // given.
            double scaledLeft = ScaleHorizontal(unscaledLeft); double scaledTop = ScaleVertical(top);
            // fontScale starts at ScaleX as it stands after ComputeScale(width, height), so the
            // font sizes below follow the current page size. For example, with ScaleX at 1.2 and
            // ScaleY at 0.9, fontScale ends at 0.9 while column 0 is still 40 × 1.2 = 48 units
            // wide.
            double fontScale = ScaleX;
            // fontScale is the smaller of ScaleX and ScaleY. Fonts stop growing once ScaleX
            // passes ScaleY, while the column widths keep using ScaleX itself.
            if (ScaleX > ScaleY) { fontScale = ScaleY; }
            // Chart types 0 and 11 take the else branch and its own base sizes; every other value,
            // including 1, comes here. The title layout later tests only for ChartType 1, so types
            // 0 and 11 differ from the rest in fonts and in the place word, but they share the
            // single-run title with all types other than 1.
            if (ChartType != 0 && ChartType != 11)
            {
                // The int casts truncate. With BaseSize + Padding at 11 and fontScale at 0.95,
                // SmallFontSize2 becomes 10, not 10.45.
                SmallFontSize2 = (int)((BaseSize + Padding) * fontScale); TitleFontSize = (int)((TitleFontBase + Padding) * fontScale);
                // In this branch Padding is added to the small, title and cell sizes but not to
                // TitleFontSize2. TitleFontSize2 is BaseSize - 1 scaled, so with BaseSize 10 and
                // fontScale 1.0 it becomes 9. It is used for the rotated headings and the
                // single-run title.
                TitleFontSize2 = (int)((BaseSize - 1) * fontScale); CellFontSize = (int)((BaseSize - 3 + Padding) * fontScale);
            }
            else
            {
                // Here Padding goes into SmallFontSize2 and CellFontSize only. The title size
                // comes from HeaderFontBase - 1 and the cell size from ValueBaseSize - 2 instead
                // of BaseSize. The same int truncation applies, so a product of 11.9 becomes 11.
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * fontScale); TitleFontSize = (int)((HeaderFontBase - 1) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1) * fontScale); CellFontSize = (int)((ValueBaseSize - 2 + Padding) * fontScale);
            }
            // listDate is parsed from a fixed literal, and that date is what both
            // PanchangMonthWise calls receive. StartYear is not among those inputs, so the heading
            // text and the column list are requested the same way whatever fifty years the table
            // covers. Only the titles, year labels and queries follow StartYear.
            DallaRa.DtType listDate = new DtType(); listDate.StrToDtType("01/01/2001"); DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType firstDay = new DtType();
            // StartYear is cast to int, and firstDay is always 1 January of that year. The titles show
            // firstDay.Year to firstDay.Year + 49, so a StartYear of 2001 gives 2001 to 2050.
            DateTime yearStart = new DateTime((int)StartYear, 1, 1); firstDay.Day = yearStart.Day; firstDay.Month = yearStart.Month; firstDay.Year = yearStart.Year;
            // festivalGroup picks the occasion group for both PanchangMonthWise calls. The names
            // that come back in columnNames are later used as column names of the table queried in
            // the date loop, so the group and that table have to describe the same occasions.
            string festivalGroup = "Jayanti";
            // Each of these is a Hashtable that the loops below look up by integer key, starting
            // at 0 for the first occasion. headingNames, columnNames, festivalTypes and
            // festivalEventValues must share one key order, or a heading would sit above another
            // occasion's dates.
            Hashtable festivalDates = null, headingNames = null, festivalVaar = null, columnNames = null, festivalTypes = null, festivalEventValues = null;
            // The two calls differ only in the last argument. columnNames comes from the call with 0 and
            // is read later as the list of database column names. headingNames comes from the call with
            // ChartType and supplies the heading text. festivalDates, festivalEventValues, festivalTypes and festivalVaar go to both
            // calls by ref, so the heading loops read whatever the second call leaves in them.
            panchang.PanchangMonthWise(listDate, festivalGroup, 2, out columnNames, out festivalDates, out festivalEventValues, out festivalTypes, out festivalVaar, 0);
            panchang.PanchangMonthWise(listDate, festivalGroup, 2, out headingNames, out festivalDates, out festivalEventValues, out festivalTypes, out festivalVaar, ChartType);
            
            // Each of the five grids has the same columns: column 0 at 40 units for the years,
            // then twelve columns at 50 units each. That makes 40 + 12 × 50 = 640 units times
            // ScaleX in all. This grid holds occasions 0..11.
            System.Windows.Controls.Grid grLeft = new Grid(); grLeft.Width = width * WidthScale; grLeft.Height = height * HeightScale;
            // cd11 is one variable reused for every column. A ColumnDefinition can belong to only
            // one grid and only once, so a fresh object is created before every Add. Adding the
            // same instance twice would make WPF throw.
            System.Windows.Controls.ColumnDefinition cd11 = new System.Windows.Controls.ColumnDefinition();
            // Column 0, at 40 units times ScaleX, holds the year labels and the rotated heading
            // from PrnPanchEkadashiRpt segment 3. Columns 1..12, at 50 units each, hold the
            // occasions.
            cd11.Width = new GridLength(40 * ScaleX); grLeft.ColumnDefinitions.Add(cd11);
            cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grLeft.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            // grLeft now has 13 columns, indexes 0..12. Every Grid.SetColumnSpan of 13 below
            // relies on that count, as do the thirteen vertical hairlines drawn near the end.
            grLeft.ColumnDefinitions.Add(cd11);
            // grRight1 copies grLeft's size and column layout and will hold occasions 12..23. All
            // five grids get width * WidthScale by height * HeightScale, so each printed page has
            // the same table size.
            System.Windows.Controls.Grid grRight1 = new Grid(); grRight1.Width = width * WidthScale; grRight1.Height = height * HeightScale;
            cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(40 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight1.ColumnDefinitions.Add(cd11);
            // grRight2, set up the same way, holds occasions 24..35.
            System.Windows.Controls.Grid grRight2 = new Grid(); grRight2.Width = width * WidthScale; grRight2.Height = height * HeightScale;
            cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(40 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight2.ColumnDefinitions.Add(cd11);
            // grRight3, set up the same way, holds occasions 36..47.
            System.Windows.Controls.Grid grRight3 = new Grid(); grRight3.Width = width * WidthScale; grRight3.Height = height * HeightScale;
            cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(40 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight3.ColumnDefinitions.Add(cd11);
            // grRight4 holds occasions from 48 to the end of the lists. With 60 entries that is
            // 48..59, which fills columns 1..12.
            System.Windows.Controls.Grid grRight4 = new Grid(); grRight4.Width = width * WidthScale; grRight4.Height = height * HeightScale;
            cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(40 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11); cd11 = new System.Windows.Controls.ColumnDefinition(); cd11.Width = new GridLength(50 * ScaleX);
            grRight4.ColumnDefinitions.Add(cd11);
            // tbCts is reused for every text element in the method. Each use starts with a new
            // TextBlock, because a UIElement can have only one parent and each grid needs its own
            // copy.
            System.Windows.Controls.TextBlock tbCts;
            // Each grid keeps its own row counter: leftRow for grLeft, and right1Row, right2Row, right3Row and right4Row
            // for the four others. All start at -1 and must move in step. Each reaches 9 at the
            // end of the header rows and then counts the same year rows.
            int leftRow = -1, right1Row = -1, right2Row = -1, right3Row = -1, right4Row = -1;


            // outerGrid carries only the page margin and size. The table goes into its Viewbox,
            // which keeps the margin separate from the scaling of the table.
            Grid outerGrid = new Grid();
            // A single default star row and column give the Viewbox the whole area inside the
            // margin.
            outerGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            outerGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            Viewbox outerViewbox = new Viewbox();
            // outerGrid is the outer container of the first page. The table grid goes inside a
            // Viewbox inside it, and Stretch.Fill scales the table to this size without keeping
            // its aspect ratio.
            outerGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin); outerGrid.Width = width * WidthScale; outerGrid.Height = height * HeightScale;
            // Width is set explicitly above. In WPF an explicit Width takes precedence over
            // Stretch, so the container keeps width * WidthScale.
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // Row and column 0 are the only cell of outerGrid. The Viewbox is added to outerGrid
            // only at the end of the method.
            Grid.SetRow(outerViewbox, 0); Grid.SetColumn(outerViewbox, 0);
            outerViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            outerViewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Two rows for the title. The title is set on row leftRow - 1 (0) and spans both rows.
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            
            // The title TextBlock is bold and centred both ways. BorderPadLeft and BorderPadRight
            // keep it off the side rules, and the span over all 13 columns lets it centre across
            // the full table width.
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tbCts, leftRow - 1); Grid.SetRowSpan(tbCts, 2);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            Run rnEle11;
            // sFrom is the place word that opens the row 2 line on all five pages. Chart types 0
            // and 11 keep this literal, and every other chart type gets the other literal set just
            // below.
            string sFrom = "Delhi";
            if (ChartType != 0 && ChartType != 11)
            { sFrom = "fnYyh"; }
            // Chart type 1 builds the title from five runs. The words use Fonts.zbp at
            // TitleFontSize, and the two years use Fonts.zdx three points smaller. Every other
            // chart type gets one Fonts.zbp run at TitleFontSize2 that holds the whole title.
            if (ChartType == 1)
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // The first run joins PrnPanchSankrantiRpt segment 21 and PrnPanchEkadashiRpt
                // segment 3 with Separator between them. Across the five titles only the 21
                // changes: 22, 23, 24 and 25 on the later pages.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[21] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // This is the start year run. With StartYear 2001 it reads "2001 ", followed by a
                // space so the next word does not touch it.
                rnEle11.Text = firstDay.Year.ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // PrnPanchEkadashiRpt segment 5 is the word placed between the start year and the
                // end year.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                // The end year run sets Bold on itself as well, although the enclosing TextBlock
                // is already bold, so the run stays bold even if the TextBlock's weight changes.
                rnEle11.FontWeight = System.Windows.FontWeights.Bold;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // firstDay.Year + 49 is written here as a literal offset. It is not derived from krd.
                rnEle11.Text = (firstDay.Year + 49).ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // PrnPanchEkadashiRpt segments 4 and 6 close the title after the end year, joined
                // by one space.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tbCts.Inlines.Add(rnEle11);
                // Each branch adds exactly one title TextBlock to its grid. The same holds for the
                // other four grids below.
                grLeft.Children.Add(tbCts);
            }
            else
            {
                // This single run reads, in order: PrnPanchSankrantiRpt segment 21, " - ",
                // tKPTable segment 8, PrnPanchEkadashiRpt segment 3, the start year, tKPTable
                // segment 9 and the end year. With StartYear 2001 the two years are 2001 and 2050.
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize2;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[21] + " - " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +
                    " " + firstDay.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] +
                    " " + (firstDay.Year + 49).ToString();
                tbCts.Inlines.Add(rnEle11);
                grLeft.Children.Add(tbCts);
            }

            // grRight1's title rows mirror grLeft's, so right1Row also becomes 1 and the title
            // spans rows 0 and 1.
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tbCts, right1Row - 1); Grid.SetRowSpan(tbCts, 2);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            if (ChartType == 1)
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // PrnPanchSankrantiRpt segment 22 is the only change from grLeft's five-run title.
                // The years, fonts and closing segments are the same.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[22] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = firstDay.Year.ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontWeight = System.Windows.FontWeights.Bold;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = (firstDay.Year + 49).ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tbCts.Inlines.Add(rnEle11);
                grRight1.Children.Add(tbCts);
            }
            else
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize2;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // This single-run title matches grLeft's except for PrnPanchSankrantiRpt segment
                // 22.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[22] + " - " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +
                    " " + firstDay.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] +
                    " " + (firstDay.Year + 49).ToString();
                tbCts.Inlines.Add(rnEle11);
                grRight1.Children.Add(tbCts);
            }





            // grRight2's title uses PrnPanchSankrantiRpt segment 23 and is otherwise the same as
            // the others.
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tbCts, right2Row - 1); Grid.SetRowSpan(tbCts, 2);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            if (ChartType == 1)
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // Segment 23 is the only change from grLeft's five-run title.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[23] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = firstDay.Year.ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontWeight = System.Windows.FontWeights.Bold;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = (firstDay.Year + 49).ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tbCts.Inlines.Add(rnEle11);
                grRight2.Children.Add(tbCts);
            }
            else
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize2;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[23] + " - " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +
                    " " + firstDay.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] +
                    " " + (firstDay.Year + 49).ToString();
                tbCts.Inlines.Add(rnEle11);
                grRight2.Children.Add(tbCts);
            }

            // grRight3's title uses PrnPanchSankrantiRpt segment 24.
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tbCts, right3Row - 1); Grid.SetRowSpan(tbCts, 2);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            if (ChartType == 1)
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // Segment 24 is the only change from grLeft's five-run title.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[24] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = firstDay.Year.ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontWeight = System.Windows.FontWeights.Bold;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = (firstDay.Year + 49).ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tbCts.Inlines.Add(rnEle11);
                grRight3.Children.Add(tbCts);
            }
            else
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize2;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[24] + " - " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +
                    " " + firstDay.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] +
                    " " + (firstDay.Year + 49).ToString();
                tbCts.Inlines.Add(rnEle11);
                grRight3.Children.Add(tbCts);
            }

            // grRight4's title uses PrnPanchSankrantiRpt segment 25. After these two rows every
            // grid's counter stands at 1.
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(tbCts, right4Row - 1); Grid.SetRowSpan(tbCts, 2);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            if (ChartType == 1)
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // Segment 25 is the only change from grLeft's five-run title.
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[25] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = firstDay.Year.ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize - 3;
                rnEle11.FontWeight = System.Windows.FontWeights.Bold;
                rnEle11.FontFamily = Fonts.zdx;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = (firstDay.Year + 49).ToString() + " ";
                tbCts.Inlines.Add(rnEle11);
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tbCts.Inlines.Add(rnEle11);
                grRight4.Children.Add(tbCts);
            }
            else
            {
                rnEle11 = new Run();
                rnEle11.FontSize = TitleFontSize2;
                rnEle11.FontFamily = Fonts.zbp;
                rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[25] + " - " +
                    GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] +
                    " " + firstDay.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] +
                    " " + (firstDay.Year + 49).ToString();
                tbCts.Inlines.Add(rnEle11);
                grRight4.Children.Add(tbCts);
            }




            // Row 2 holds the place line, and leftRow becomes 2. It is built from six runs that
            // alternate Fonts.zby words at SmallFontSize2 with Fonts.zdx literals at CellFontSize,
            // and it spans all 13 columns.
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tbCts, leftRow);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // separatorText follows sFrom with no space before it, then one space and
            // lBirthDetails segment 7.
            rnEle11.Text = sFrom + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // This literal is printed unchanged on every page and for every chart type. Nothing in
            // ActiveSet feeds it, unlike the direction word that follows.
            rnEle11.Text = " : 28:39 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // The direction word is found by casting DirectionLbl of ActiveSet.Latitude.Direction
            // to int and indexing DirectionLabels with it, so that result must fall inside the
            // segment list. lBirthDetails segment 8 follows after a space.
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // This second literal is also fixed text, printed the same way as the first.
            rnEle11.Text = " : 77:13 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // The last run indexes DirectionLabels with ActiveSet.Longitude.Direction in the same
            // way. Both direction words therefore follow the active settings while the literals
            // beside them do not.
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            tbCts.Inlines.Add(rnEle11);
            // Only grLeft gets this TextBlock. The blocks that follow build an identical one for
            // each of the other grids, because one element cannot be shared.
            grLeft.Children.Add(tbCts);



            // The place line for grRight1 is built run for run like grLeft's, and right1Row
            // becomes 2.
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tbCts, right1Row);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = sFrom + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 28:39 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 77:13 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            tbCts.Inlines.Add(rnEle11);
            grRight1.Children.Add(tbCts);


            // The place line for grRight2, and right2Row becomes 2.
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tbCts, right2Row);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = sFrom + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 28:39 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 77:13 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            tbCts.Inlines.Add(rnEle11);
            grRight2.Children.Add(tbCts);


            // The place line for grRight3, and right3Row becomes 2.
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tbCts, right3Row);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = sFrom + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 28:39 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 77:13 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            tbCts.Inlines.Add(rnEle11);
            grRight3.Children.Add(tbCts);


            // The place line for grRight4, and right4Row becomes 2. Every counter now stands at 2.
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tbCts, right4Row);
            Grid.SetColumn(tbCts, 0); Grid.SetColumnSpan(tbCts, 13);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = sFrom + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 28:39 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = CellFontSize;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zdx;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = " : 77:13 ";
            tbCts.Inlines.Add(rnEle11);
            rnEle11 = new Run();
            rnEle11.FontSize = SmallFontSize2;
            rnEle11.FontWeight = System.Windows.FontWeights.Bold;
            rnEle11.FontFamily = Fonts.zby;
            rnEle11.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            rnEle11.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            tbCts.Inlines.Add(rnEle11);
            grRight4.Children.Add(tbCts);





            // Six empty rows take leftRow from 2 to 8. With the row added later at 736 they make
            // rows 3..9, the band that the rotated headings span.
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;

            // grRight1 gets the same six rows, and right1Row reaches 8.
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;

            // grRight2 gets the same six rows, and right2Row reaches 8.
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;


            // grRight3 gets the same six rows, and right3Row reaches 8.
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;

            // grRight4 gets the same six rows, and right4Row reaches 8.
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;

            // This is the seventh heading row for grLeft, and leftRow becomes 9. Each of the other
            // grids adds its own seventh row just before its column 0 heading below.
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); leftRow = leftRow + 1;

            

            tbCts = new System.Windows.Controls.TextBlock();
            // Because RotateTransform(-90) is a LayoutTransform, the text reads bottom to top and
            // the grid measures it in its rotated shape. A long label is therefore fitted against
            // the height of the seven rows and not the column width.
            tbCts.LayoutTransform = new RotateTransform(-90);
            tbCts.FontSize = TitleFontSize2;
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.FontFamily = Fonts.zby;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // Row 3 with a span of 7 covers rows 3..9. That is the band between the rule drawn at
            // the top of row 3 and the rule under row 9.
            Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
            Grid.SetColumn(tbCts, 0);
            // Column 0's heading is PrnPanchEkadashiRpt segment 3, the same segment the titles
            // place before the start year.
            tbCts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grLeft.Children.Add(tbCts);

            // right1Row reaches 9, level with leftRow. The heading's row is fixed at 3, so placing
            // this Add before the heading does not change where the heading lands.
            grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right1Row = right1Row + 1;

            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.LayoutTransform = new RotateTransform(-90);
            tbCts.FontSize = TitleFontSize2;
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.FontFamily = Fonts.zby;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
            Grid.SetColumn(tbCts, 0);
            tbCts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grRight1.Children.Add(tbCts);

            // right2Row reaches 9.
            grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right2Row = right2Row + 1;

            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.LayoutTransform = new RotateTransform(-90);
            tbCts.FontSize = TitleFontSize2;
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.FontFamily = Fonts.zby;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
            Grid.SetColumn(tbCts, 0);
            tbCts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grRight2.Children.Add(tbCts);


            // right3Row reaches 9.
            grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right3Row = right3Row + 1;

            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.LayoutTransform = new RotateTransform(-90);
            tbCts.FontSize = TitleFontSize2;
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.FontFamily = Fonts.zby;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
            Grid.SetColumn(tbCts, 0);
            tbCts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grRight3.Children.Add(tbCts);

            // right4Row reaches 9. All five counters are now 9, the last heading row, and the year
            // rows start at 10.
            grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); right4Row = right4Row + 1;

            tbCts = new System.Windows.Controls.TextBlock();
            tbCts.LayoutTransform = new RotateTransform(-90);
            tbCts.FontSize = TitleFontSize2;
            tbCts.FontWeight = System.Windows.FontWeights.Bold;
            tbCts.FontFamily = Fonts.zby;
            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
            Grid.SetColumn(tbCts, 0);
            tbCts.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            // All five grids now have column 0's rotated heading. The occasion headings for
            // columns 1..12 come next.
            grRight4.Children.Add(tbCts);


            
            // sb, hu, gri and gpk are scratch variables shared by all five heading loops. sb is
            // reset at the start of every pass, so a suffix from one heading never carries over to
            // the next.
            string sb = "";
            int hu = 0, gri = 0, gpk = 0;
            // The first twelve entries fill grLeft's headings. Each heading's text is headingNames[i] plus
            // the optional second line built below.
            for (int i = 0; i < 12; i++)
            {
                sb = "";
                // Only entries flagged 2 in festivalTypes get the extra line. Convert.ToInt32 returns 0
                // for a null, so an index with no festivalTypes entry gets no suffix instead of failing.
                if (Convert.ToInt32(festivalTypes[i]) == 2)
                {
                    // festivalEventValues packs two numbers as hu * 100 + gri. hu is the hundreds part and gri
                    // is the last two digits. For 517, hu is 5 and gri is 17. For 1230, hu is 12
                    // and gri is 30. Math.Floor on the division keeps hu whole before the cast.
                    gpk = Convert.ToInt32(festivalEventValues[i]); hu = Convert.ToInt32(Math.Floor(gpk / 100.0));
                    // gri is the last two digits of the packed value, so it stays within 0..99 for
                    // a non-negative value. The cutoff of 15 below splits that range into two
                    // halves.
                    gri = Convert.ToInt32(gpk % 100);
                    // gpk is reused to hold gri reduced by 15s. If FloorRemainderFloat gives the
                    // usual remainder, gri 17 gives 2, and gri 30 or 15 gives 0. A result of 0
                    // picks a MuhuratPakshAmavasPurnima label with no number; any other result
                    // picks a PakshaNames entry followed by that number.
                    gpk = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(gri, 15)); if (gpk == 0)
                    {
                        // gri above 15 uses FestivalNames[hu reduced by 12]; otherwise it uses
                        // FestivalNames[hu - 1], so on that path hu must be at least 1. 1230 gives
                        // name 0 with segment 3, and 315 gives name 2 with segment 1. With a
                        // non-zero remainder, 517 gives name 5, PakshaNames[1] and " 2", and 307
                        // gives name 2, PakshaNames[0] and " 7".
                        if (gri > 15)
                        { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[3]; }
                        else { sb = "\r\n" + FestivalNames[hu - 1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[1]; }
                    }
                    else { if (gri > 15) { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + PakshaNames[1]; } else { sb = "\r\n" + FestivalNames[hu - 1] + " " + PakshaNames[0]; } sb = sb + " " + gpk; }
                }
                // Each occasion heading is a new TextBlock with the same rotation, font and colour
                // as the column 0 heading. It also wraps with centred alignment, so a two-line
                // heading keeps both lines centred.
                tbCts = new System.Windows.Controls.TextBlock();
                tbCts.LayoutTransform = new RotateTransform(-90);
                tbCts.FontSize = TitleFontSize2;
                tbCts.FontWeight = System.Windows.FontWeights.Bold;
                tbCts.FontFamily = Fonts.zby;
                tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                // The block is rotated, so its wrap length is the height of rows 3..9. Wrapped
                // lines stack side by side across the column's 50-unit width.
                tbCts.TextWrapping = TextWrapping.Wrap;
                tbCts.TextAlignment = TextAlignment.Center;
                tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
                // Column i + 1 keeps column 0 free for the years: occasion 0 lands in column 1 and
                // occasion 11 in column 12.
                Grid.SetColumn(tbCts, i + 1);
                // The text in sb starts with a line break, so the extra label becomes a second
                // line of the rotated heading. An index not flagged 2 in festivalTypes shows headingNames alone.
                tbCts.Text = headingNames[i].ToString() + sb;
                // The heading is added even when sb is empty, so every index 0..11 gets a heading.
                grLeft.Children.Add(tbCts);
            }
            // Occasions 12..23 go to grRight1. This block calls headingNames[i] without a Contains
            // check, just as the first block does.
            for (int i = 12; i < 24; i++)
            {
                sb = "";
                // The festivalTypes lookup works as in the first block: a missing key converts to
                // 0 and adds no suffix.
                if (Convert.ToInt32(festivalTypes[i]) == 2)
                {
                    gpk = Convert.ToInt32(festivalEventValues[i]); hu = Convert.ToInt32(Math.Floor(gpk / 100.0));
                    gri = Convert.ToInt32(gpk % 100);
                    // Unlike the other four blocks, this one picks the name and paksha by gri
                    // alone and always appends a number. So 1230 here gives FestivalNames[0],
                    // PakshaNames[1] and " 15", where the grLeft block would show segment 3 of
                    // MuhuratPakshAmavasPurnima with no number.
                    if (gri > 15)
                    { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + PakshaNames[1]; }
                    else { sb = "\r\n" + FestivalNames[hu - 1] + " " + PakshaNames[0]; }
                    // A remainder of 0 becomes 15, so the number appended in this block always
                    // falls within 1..15.
                    gpk = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(gri, 15)); if (gpk == 0) { gpk = 15; }
                    sb = sb + " " + gpk;
                }
                tbCts = new System.Windows.Controls.TextBlock();
                tbCts.LayoutTransform = new RotateTransform(-90);
                tbCts.FontSize = TitleFontSize2;
                tbCts.FontWeight = System.Windows.FontWeights.Bold;
                tbCts.FontFamily = Fonts.zby;
                tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCts.TextWrapping = TextWrapping.Wrap;
                tbCts.TextAlignment = TextAlignment.Center;
                tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
                // Column i - 11 maps occasion 12 to column 1 and occasion 23 to column 12.
                Grid.SetColumn(tbCts, i - 11);
                tbCts.Text = headingNames[i].ToString() + sb;
                grRight1.Children.Add(tbCts);
            }
            
            // This block decodes festivalEventValues exactly as the first block does, including the
            // MuhuratPakshAmavasPurnima labels for a remainder of 0.
            for (int i = 24; i < 36; i++)
            {
                sb = "";
                if (Convert.ToInt32(festivalTypes[i]) == 2)
                {
                    gpk = Convert.ToInt32(festivalEventValues[i]); hu = Convert.ToInt32(Math.Floor(gpk / 100.0));
                    gri = Convert.ToInt32(gpk % 100);
                    gpk = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(gri, 15)); if (gpk == 0)
                    {
                        if (gri > 15)
                        { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[3]; }
                        else { sb = "\r\n" + FestivalNames[hu - 1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[1]; }
                    }
                    else { if (gri > 15) { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + PakshaNames[1]; } else { sb = "\r\n" + FestivalNames[hu - 1] + " " + PakshaNames[0]; } sb = sb + " " + gpk; }
                }
                
                // From this block on, a heading is placed only when headingNames has that index, so a
                // shorter list leaves the trailing columns without a heading. The first two blocks
                // call headingNames[i].ToString() directly and need indexes 0..23 present.
                if (headingNames.Contains(i))
                { tbCts = new System.Windows.Controls.TextBlock(); tbCts.LayoutTransform = new RotateTransform(-90);
                    tbCts.FontSize = TitleFontSize2;
                    tbCts.FontWeight = System.Windows.FontWeights.Bold;
                    tbCts.FontFamily = Fonts.zby;
                    tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tbCts.TextWrapping = TextWrapping.Wrap;
                    tbCts.TextAlignment = TextAlignment.Center;
                    tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
                    // Column i - 23 maps occasion 24 to column 1 and occasion 35 to column 12.
                    Grid.SetColumn(tbCts, i - 23);
                    tbCts.Text = headingNames[i].ToString() + sb;
                    grRight2.Children.Add(tbCts);
                }
            }
            // Occasions 36..47 go to grRight3 and are decoded exactly as in the first block.
            for (int i = 36; i < 48; i++)
            {
                sb = "";
                if (Convert.ToInt32(festivalTypes[i]) == 2)
                {
                    gpk = Convert.ToInt32(festivalEventValues[i]); hu = Convert.ToInt32(Math.Floor(gpk / 100.0));
                    gri = Convert.ToInt32(gpk % 100);
                    gpk = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(gri, 15)); if (gpk == 0)
                    {
                        if (gri > 15)
                        { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[3]; }
                        else { sb = "\r\n" + FestivalNames[hu - 1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[1]; }
                    }
                    else { if (gri > 15) { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + PakshaNames[1]; } else { sb = "\r\n" + FestivalNames[hu - 1] + " " + PakshaNames[0]; } sb = sb + " " + gpk; }
                }
                // As in the block before, the heading is placed only if headingNames has key i. sb
                // is still built when the key is missing, and is then left unused.
                if (headingNames.Contains(i))
                {
                    tbCts = new System.Windows.Controls.TextBlock(); tbCts.LayoutTransform = new RotateTransform(-90);
                    tbCts.FontSize = TitleFontSize2;
                    tbCts.FontWeight = System.Windows.FontWeights.Bold;
                    tbCts.FontFamily = Fonts.zby;
                    tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tbCts.TextWrapping = TextWrapping.Wrap;
                    tbCts.TextAlignment = TextAlignment.Center;
                    tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
                    // Column i - 35 maps occasion 36 to column 1 and occasion 47 to column 12.
                    Grid.SetColumn(tbCts, i - 35);
                    tbCts.Text = headingNames[i].ToString() + sb;
                    grRight3.Children.Add(tbCts);
                }
            }
            // The last heading block runs to festivalTypes.Count instead of a fixed 60. It reads festivalEventValues at
            // the same indexes as festivalTypes, and headingNames.Contains skips any index that headingNames lacks.
            for (int i = 48; i < festivalTypes.Count; i++)
            {
                sb = "";
                if (Convert.ToInt32(festivalTypes[i]) == 2)
                {
                    gpk = Convert.ToInt32(festivalEventValues[i]); hu = Convert.ToInt32(Math.Floor(gpk / 100.0));
                    gri = Convert.ToInt32(gpk % 100);
                    gpk = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(gri, 15)); if (gpk == 0)
                    {
                        if (gri > 15)
                        { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[3]; }
                        else { sb = "\r\n" + FestivalNames[hu - 1] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuhuratPakshAmavasPurnima"), ref LanguageResources)[1]; }
                    }
                    else { if (gri > 15) { hu = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(hu, 12)); sb = "\r\n" + FestivalNames[hu] + " " + PakshaNames[1]; } else { sb = "\r\n" + FestivalNames[hu - 1] + " " + PakshaNames[0]; } sb = sb + " " + gpk; }
                }
                // As with the grids before, a missing key in headingNames leaves that column
                // without a heading, while its cells below are still filled from columnNames.
                if (headingNames.Contains(i))
                {
                    tbCts = new System.Windows.Controls.TextBlock(); tbCts.LayoutTransform = new RotateTransform(-90);
                    tbCts.FontSize = TitleFontSize2;
                    tbCts.FontWeight = System.Windows.FontWeights.Bold;
                    tbCts.FontFamily = Fonts.zby;
                    tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    tbCts.TextWrapping = TextWrapping.Wrap;
                    tbCts.TextAlignment = TextAlignment.Center;
                    tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(tbCts, 3); Grid.SetRowSpan(tbCts, 7);
                    // With festivalTypes.Count at 60, i runs 48..59 and i - 47 gives columns
                    // 1..12. A Grid clamps a column index past its last column to that last
                    // column.
                    Grid.SetColumn(tbCts, i - 47);
                    tbCts.Text = headingNames[i].ToString() + sb;
                    grRight4.Children.Add(tbCts);
                }
            }

            // krd is 50. It sets the number of rows added to each grid, the number of passes of
            // the year loop and the number of passes of the date loop, and therefore the number of
            // queries.
            int krd = 50;
            for (int i = 0; i < krd; i++)
            {
                // Every RowDefinition in this method uses the default star height. All 60 rows of
                // a grid therefore share its fixed height equally; with height * HeightScale at
                // 900, each row is 15 units.
                grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                grRight1.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                grRight2.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                grRight3.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                grRight4.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }

            // This starts one year early because the loop adds a year before printing, so the
            // first row shows StartYear. firstDay is always 1 January, so AddYears never has to move a
            // 29 February.
            DateTime dps = new DateTime(firstDay.Year-1, firstDay.Month, firstDay.Day);
            // koli records the last header row before any year row is used. The date loop below
            // returns to it, so it must be taken before the year loop moves leftRow.
            int koli = leftRow; int tcli = -1;
            // This loop writes only column 0 of each grid. All five counters move together from 9
            // to 59, one row per year.
            for (int gf = 0; gf < krd; gf++)
            {
                // AddYears(1) runs before use, so pass 0 shows StartYear and pass 49 shows
                // StartYear + 49.
                dps = dps.AddYears(1);
                leftRow++;
                tbCts = new System.Windows.Controls.TextBlock();
                tbCts.FontSize = CellFontSize;
                tbCts.FontFamily = Fonts.zdx;
                // Year labels use TextLabelForeground, while the date cells below use
                // EntryForeground, so the two can be coloured differently.
                tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.TextLabelForeground);
                Grid.SetRow(tbCts, leftRow);
                Grid.SetColumn(tbCts, 0);
                tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Only the year number is shown. dps stays at 1 January throughout.
                tbCts.Text = dps.Year.ToString();
                grLeft.Children.Add(tbCts);

                // right1Row moves in step with leftRow, so every grid labels the same year on the
                // same row.
                right1Row++;
                tbCts = new System.Windows.Controls.TextBlock();
                tbCts.FontSize = CellFontSize;
                tbCts.FontFamily = Fonts.zdx;
                tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.TextLabelForeground);
                Grid.SetRow(tbCts, right1Row);
                Grid.SetColumn(tbCts, 0);
                tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCts.Text = dps.Year.ToString();
                grRight1.Children.Add(tbCts);

                right2Row++;
                tbCts = new System.Windows.Controls.TextBlock();
                tbCts.FontSize = CellFontSize;
                tbCts.FontFamily = Fonts.zdx;
                tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.TextLabelForeground);
                Grid.SetRow(tbCts, right2Row);
                Grid.SetColumn(tbCts, 0);
                tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCts.Text = dps.Year.ToString();
                grRight2.Children.Add(tbCts);


                right3Row++;
                tbCts = new System.Windows.Controls.TextBlock();
                tbCts.FontSize = CellFontSize;
                tbCts.FontFamily = Fonts.zdx;
                tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.TextLabelForeground);
                Grid.SetRow(tbCts, right3Row);
                Grid.SetColumn(tbCts, 0);
                tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCts.Text = dps.Year.ToString();
                grRight3.Children.Add(tbCts);


                right4Row++;
                tbCts = new System.Windows.Controls.TextBlock();
                tbCts.FontSize = CellFontSize;
                tbCts.FontFamily = Fonts.zdx;
                tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.TextLabelForeground);
                Grid.SetRow(tbCts, right4Row);
                Grid.SetColumn(tbCts, 0);
                tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCts.Text = dps.Year.ToString();
                // After the fifth label the pass ends with all five counters on the same row.
                grRight4.Children.Add(tbCts);


            }

            
            // dps goes back to the year before StartYear, because the date loop also adds a year
            // before use. This way it reads exactly the years the year loop printed.
            dps = new DateTime(firstDay.Year - 1, firstDay.Month, firstDay.Day);
            int ert = koli;
            // All five counters return to 9. The first pass below then moves each to row 10,
            // beside its StartYear label.
            right4Row = ert; right3Row = ert; right2Row = ert; leftRow = ert; right1Row = ert;
            
            // ON, twBl and vPoVi are reused across cells. Each cell assigns new objects before
            // adding any of them, so no Run or element is placed in two parents.
            Run ON = new Run();
            TextBlock twBl = new TextBlock(); Viewbox vPoVi;
            // Each pass handles one year: it runs one query, then fills five blocks of cells, one
            // block per grid, all from the same result.
            for (int wp = 0; wp < krd; wp++)
            {
                // leftRow moves to this year's row before the query. The other counters move just
                // before their own blocks.
                leftRow++;
                // tcli counts columns within the current grid. Starting it at 0 lets the first
                // increment place the first cell in column 1.
                tcli = 0; dps = dps.AddYears(1);
                // The year is joined into the query text as an integer. GetDataTable is then
                // called once per year, fifty times in all, with "LeoMaster" and true as its other
                // arguments.
                string qSl = "Select * from Festival_Jayanti_Delhi where year=" + dps.Year;
                System.Data.DataTable dt11 = new System.Data.DataTable();
                // dt11 holds whatever rows the query returns. An empty table makes every cell of
                // that year a dash line, on all five pages.
                dt11 = DallaRa.DBModule.GetDataTable(qSl, "LeoMaster", true);

                // columnNames entries 0..11 go to this grid, 12..23 to grRight1, and so on. This matches
                // the heading blocks, so each date sits under its own heading.
                for (int to = 0; to < 12; to++)
                { 
                    // Each columnNames entry names a database column once its spaces become underscores,
                    // so an entry "A B" reads column A_B. Every entry needs such a column, or the
                    // DataRow indexer throws. Only the first row is used when there are several;
                    // a year without a row, like a DBNull value, turns into an empty string here.
                    string ty = dt11.Rows.Count > 0 ? dt11.Rows[0][columnNames[to].ToString().Replace(' ', '_')].ToString() : "";
                    // Values of five characters or fewer show a centred dash line instead of
                    // dates. That includes the empty string from a missing row or a DBNull.
                    if (ty.Length > 5)
                    {
                        // The last character is dropped before splitting, so a value ending in a
                        // comma does not produce an empty last piece. A value of the form "A,B,"
                        // becomes "A,B" and splits into two pieces.
                        ty = ty.Substring(0, ty.Length - 1);
                        string[] dts = ty.Split(',');
                        // A fresh TextBlock collects the runs for every date in this cell. The new
                        // Viewbox is used only when the cell has two or more dates.
                        twBl = new TextBlock(); vPoVi = new Viewbox(); vPoVi.Stretch = Stretch.Fill;
                        for (int i = 0; i < dts.Length; i++)
                        {
                            ty = "";
                            // Every date after the first is prefixed with "/", so several dates
                            // read as one line: day and month, a slash, then the next day and
                            // month.
                            if (i > 0) { ty = "/"; }
                            // Each piece must split on single spaces into day, month word and
                            // year. ht[0] becomes the day, IndexOfMonth(ht[1]) + 1 the month and
                            // ht[2] the year. A leading space empties ht[0] and makes
                            // Convert.ToInt32 throw, and an IndexOfMonth result outside 0..11
                            // makes the DateTime constructor throw.
                            string[] ht = dts[i].Split(' '); DateTime dp = new DateTime(Convert.ToInt32(ht[2]), IndexOfMonth(ht[1]) + 1, Convert.ToInt32(ht[0]));
                            ON = new Run();
                            ON.FontSize = CellFontSize;
                            ON.FontFamily = Fonts.zdx;
                            // D2 pads the day to two digits, so 5 prints as "05 ". The year in the
                            // piece only helps build a valid DateTime and is never shown.
                            ON.Text = ty + String.Format("{0:D2}", dp.Day) + " "; twBl.Inlines.Add(ON);
                            ON = new Run();
                            ON.FontSize = SmallFontSize2;
                            ON.FontFamily = Fonts.zbp;
                            // AlternateMonthNames is indexed by month 1..12 minus one, so it needs at least
                            // twelve entries.
                            ON.Text = AlternateMonthNames[dp.Month - 1]; twBl.Inlines.Add(ON);
                        }
                        // With two or more dates, twBl gets a 1-unit top and bottom margin and is
                        // placed inside the Stretch.Fill Viewbox. A single date skips the Viewbox.
                        if (dts.Length > 1)
                        {
                            twBl.Margin = new Thickness(0, 1, 0, 1);  //Left, Top, Right, Bottom
                            vPoVi.Child = twBl;
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            // Adding a UIElement to Inlines wraps it in an InlineUIContainer, so
                            // the Viewbox sits inside the cell TextBlock the way a run of text
                            // would.
                            tbCts.Inlines.Add(vPoVi);
                        }
                        else
                        {
                            // A single date is inlined as twBl itself, with no Viewbox. Both the
                            // single and the multiple case align right with a 2-unit right margin,
                            // keeping dates close to the column's right rule.
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(twBl);
                        }
                    }
                    else
                    {
                        // The dash placeholder is centred and has no right margin, unlike real
                        // dates, which are right-aligned.
                        tbCts = new System.Windows.Controls.TextBlock();
                        tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                        tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        ON = new Run();
                        ON.FontSize = CellFontSize;
                        ON.FontFamily = Fonts.zdx;
                        ON.Text = "-----"; tbCts.Inlines.Add(ON);
                    }


                    // tcli goes up before placement, so the twelve cells of this block fill
                    // columns 1..12 of grLeft on the current year's row.
                    tcli++;
                    Grid.SetRow(tbCts, leftRow);
                    Grid.SetColumn(tbCts, tcli);
                    grLeft.Children.Add(tbCts);
                }

                // The next grid's row counter advances once per year, in step with leftRow.
                right1Row++;
                tcli = 0;
                // columnNames entries 12..23 map to grRight1's columns 1..12 through tcli, which is reset
                // just above.
                for (int to = 12; to < 24; to++)
                {
                    // This reads the same first row of dt11 with columnNames entries 12..23, so
                    // the single query per year serves all five grids.
                    string ty = dt11.Rows.Count > 0 ? dt11.Rows[0][columnNames[to].ToString().Replace(' ', '_')].ToString() : "";
                    if (ty.Length > 5)
                    {
                        ty = ty.Substring(0, ty.Length - 1);
                        string[] dts = ty.Split(',');
                        twBl = new TextBlock(); vPoVi = new Viewbox(); vPoVi.Stretch = Stretch.Fill;
                        for (int i = 0; i < dts.Length; i++)
                        {
                            ty = "";
                            if (i > 0) { ty = "/"; }
                            string[] ht = dts[i].Split(' '); DateTime dp = new DateTime(Convert.ToInt32(ht[2]), IndexOfMonth(ht[1]) + 1, Convert.ToInt32(ht[0]));
                            ON = new Run();
                            ON.FontSize = CellFontSize;
                            ON.FontFamily = Fonts.zdx;
                            ON.Text = ty + String.Format("{0:D2}", dp.Day) + " "; twBl.Inlines.Add(ON);
                            ON = new Run();
                            ON.FontSize = SmallFontSize2;
                            ON.FontFamily = Fonts.zbp;
                            ON.Text = AlternateMonthNames[dp.Month - 1]; twBl.Inlines.Add(ON);
                        }
                        // The one-or-many split works as in the grLeft block, including the
                        // Viewbox for two or more dates.
                        if (dts.Length > 1)
                        {
                            twBl.Margin = new Thickness(0, 1, 0, 1);  //Left, Top, Right, Bottom
                            vPoVi.Child = twBl;
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(vPoVi);
                        }
                        else
                        {
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(twBl);
                        }

                    }
                    else
                    {
                        tbCts = new System.Windows.Controls.TextBlock();
                        tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                        tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        ON = new Run();
                        ON.FontSize = CellFontSize;
                        ON.FontFamily = Fonts.zdx;
                        ON.Text = "-----"; tbCts.Inlines.Add(ON);
                    }


                    tcli++;
                    Grid.SetRow(tbCts, right1Row);
                    Grid.SetColumn(tbCts, tcli);
                    // Cells for columnNames entries 12..23 land in grRight1 columns 1..12.
                    grRight1.Children.Add(tbCts);
                }
                
                
                // Same pattern for grRight2, reading columnNames entries 24..35.
                right2Row++;
                tcli = 0;
                // to runs 24..35, so this block always has twelve cells and needs all twelve
                // columns to exist in dt11.
                for (int to = 24; to < 36; to++)
                {
                    // This is the same lookup rule as before: spaces become underscores, and only
                    // the first row is read.
                    string ty = dt11.Rows.Count > 0 ? dt11.Rows[0][columnNames[to].ToString().Replace(' ', '_')].ToString() : "";
                    if (ty.Length > 5)
                    {
                        ty = ty.Substring(0, ty.Length - 1);
                        string[] dts = ty.Split(',');
                        twBl = new TextBlock(); vPoVi = new Viewbox(); vPoVi.Stretch = Stretch.Fill;
                        for (int i = 0; i < dts.Length; i++)
                        {
                            ty = "";
                            if (i > 0) { ty = "/"; }
                            string[] ht = dts[i].Split(' '); DateTime dp = new DateTime(Convert.ToInt32(ht[2]), IndexOfMonth(ht[1]) + 1, Convert.ToInt32(ht[0]));
                            ON = new Run();
                            ON.FontSize = CellFontSize;
                            ON.FontFamily = Fonts.zdx;
                            ON.Text = ty + String.Format("{0:D2}", dp.Day) + " "; twBl.Inlines.Add(ON);
                            ON = new Run();
                            ON.FontSize = SmallFontSize2;
                            ON.FontFamily = Fonts.zbp;
                            ON.Text = AlternateMonthNames[dp.Month - 1]; twBl.Inlines.Add(ON);
                        }
                        if (dts.Length > 1)
                        {
                            twBl.Margin = new Thickness(0, 1, 0, 1);  //Left, Top, Right, Bottom
                            vPoVi.Child = twBl;
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(vPoVi);
                        }
                        else
                        {
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(twBl);
                        }

                    }
                    else
                    {
                        tbCts = new System.Windows.Controls.TextBlock();
                        tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                        tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        ON = new Run();
                        ON.FontSize = CellFontSize;
                        ON.FontFamily = Fonts.zdx;
                        ON.Text = "-----"; tbCts.Inlines.Add(ON);
                    }


                    tcli++;
                    Grid.SetRow(tbCts, right2Row);
                    Grid.SetColumn(tbCts, tcli);
                    grRight2.Children.Add(tbCts);
                }

                // Same pattern for grRight3, reading columnNames entries 36..47.
                right3Row++;
                tcli = 0;
                // to runs 36..47 for grRight3's twelve columns.
                for (int to = 36; to < 48; to++)
                {
                    // The same first-row lookup, here for columnNames entries 36..47.
                    string ty = dt11.Rows.Count > 0 ? dt11.Rows[0][columnNames[to].ToString().Replace(' ', '_')].ToString() : "";
                    if (ty.Length > 5)
                    {
                        ty = ty.Substring(0, ty.Length - 1);
                        string[] dts = ty.Split(',');
                        twBl = new TextBlock(); vPoVi = new Viewbox(); vPoVi.Stretch = Stretch.Fill;
                        for (int i = 0; i < dts.Length; i++)
                        {
                            ty = "";
                            if (i > 0) { ty = "/"; }
                            string[] ht = dts[i].Split(' '); DateTime dp = new DateTime(Convert.ToInt32(ht[2]), IndexOfMonth(ht[1]) + 1, Convert.ToInt32(ht[0]));
                            ON = new Run();
                            ON.FontSize = CellFontSize;
                            ON.FontFamily = Fonts.zdx;
                            ON.Text = ty + String.Format("{0:D2}", dp.Day) + " "; twBl.Inlines.Add(ON);
                            ON = new Run();
                            ON.FontSize = SmallFontSize2;
                            ON.FontFamily = Fonts.zbp;
                            ON.Text = AlternateMonthNames[dp.Month - 1]; twBl.Inlines.Add(ON);
                        }
                        if (dts.Length > 1)
                        {
                            twBl.Margin = new Thickness(0, 1, 0, 1);  //Left, Top, Right, Bottom
                            vPoVi.Child = twBl;
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(vPoVi);
                        }
                        else
                        {
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(twBl);
                        }

                    }
                    else
                    {
                        tbCts = new System.Windows.Controls.TextBlock();
                        tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                        tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        ON = new Run();
                        ON.FontSize = CellFontSize;
                        ON.FontFamily = Fonts.zdx;
                        ON.Text = "-----"; tbCts.Inlines.Add(ON);
                    }


                    tcli++;
                    Grid.SetRow(tbCts, right3Row);
                    Grid.SetColumn(tbCts, tcli);
                    grRight3.Children.Add(tbCts);
                }

                right4Row++;
                // right4Row has already moved to this year's row, even when columnNames has no
                // entries past 47, so all five counters end the pass level.
                tcli = 0;
                // The last block runs to columnNames.Count, so it takes however many entries follow index
                // 48. tcli keeps counting from 1, one column per entry.
                for (int to = 48; to < columnNames.Count; to++)
                {
                    // The same first-row lookup, here for columnNames entries 48 and up.
                    string ty = dt11.Rows.Count > 0 ? dt11.Rows[0][columnNames[to].ToString().Replace(' ', '_')].ToString() : "";
                    if (ty.Length > 5)
                    {
                        ty = ty.Substring(0, ty.Length - 1);
                        string[] dts = ty.Split(',');
                        twBl = new TextBlock(); vPoVi = new Viewbox(); vPoVi.Stretch = Stretch.Fill;
                        for (int i = 0; i < dts.Length; i++)
                        {
                            ty = "";
                            // This block separates dates with a spaced " / ", while the first four
                            // blocks use a bare "/". grRight4's multi-date cells therefore print
                            // slightly wider.
                            if (i > 0) { ty = " / "; }
                            string[] ht = dts[i].Split(' '); DateTime dp = new DateTime(Convert.ToInt32(ht[2]), IndexOfMonth(ht[1]) + 1, Convert.ToInt32(ht[0]));
                            ON = new Run();
                            ON.FontSize = CellFontSize;
                            ON.FontFamily = Fonts.zdx;
                            ON.Text = ty + String.Format("{0:D2}", dp.Day) + " "; twBl.Inlines.Add(ON);
                            ON = new Run();
                            ON.FontSize = SmallFontSize2;
                            ON.FontFamily = Fonts.zbp;
                            ON.Text = AlternateMonthNames[dp.Month - 1]; twBl.Inlines.Add(ON);
                        }
                        if (dts.Length > 1)
                        {
                            twBl.Margin = new Thickness(0, 1, 0, 1);  //Left, Top, Right, Bottom
                            vPoVi.Child = twBl;
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(vPoVi);
                        }
                        else
                        {
                            tbCts = new System.Windows.Controls.TextBlock();
                            tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tbCts.Margin = new Thickness(0, 0, 2, 0);
                            tbCts.Inlines.Add(twBl);
                        }

                    }
                    else
                    {
                        tbCts = new System.Windows.Controls.TextBlock();
                        tbCts.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                        tbCts.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tbCts.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        ON = new Run();
                        ON.FontSize = CellFontSize;
                        ON.FontFamily = Fonts.zdx;
                        ON.Text = "-----"; tbCts.Inlines.Add(ON);
                    }


                    tcli++;
                    Grid.SetRow(tbCts, right4Row);
                    Grid.SetColumn(tbCts, tcli);
                    // Cells for columnNames entries 48 and up land in grRight4 from column 1
                    // onward.
                    grRight4.Children.Add(tbCts);
                }

            }
            






            // Once the data is in, each grid gets its rules. A line runs at the top of row 3 and
            // another under row 9 around the headings, a thinner Palette.zab line falls every five
            // years, and a hairline runs at the right of each column. When BordersEnabled is off,
            // left, right and bottom frame lines are added as well.
            Border brdr = new Border();
            // Thickness(0, 0, 0, 1) draws only a bottom edge. With Top alignment and no content,
            // the Border shrinks to that 1-unit line at the top of row 3.
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(brdr, 3);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grLeft.Children.Add(brdr);
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // This rule aligns to the bottom of row 9 and closes the heading band from below.
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, 9);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grLeft.Children.Add(brdr);
            // This draws one thinner line every five years. With leftRow at 59, leftRow / 5 is 11, so i runs
            // 1..10. The lines fall below rows 14, 19 and so on up to 59, the last year row.
            for (int i = 1; i < leftRow / 5; i++)
            {
                brdr = new Border();
                // At 0.5 units these five-year lines are half as thick as the heading rules, and
                // they take their colour from Palette.zab.
                brdr.BorderThickness = new Thickness(0, 0, 0, 0.5);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.zab);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                // For i = 1 the row is 14, the fifth year row counted from row 10. For i = 10 it
                // is 59.
                Grid.SetRow(brdr, (i * 5) + 9);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grLeft.Children.Add(brdr);
            }
            // Thirteen hairlines are drawn, one per column 0..12, each at its column's right edge
            // from row 3 down. They separate every pair of columns and close column 12 on the
            // right.
            for (int i = 0; i < 13; i++)
            {
                brdr = new Border();
                // Only a left thickness of 0.25 is set, and Right alignment shrinks the Border to
                // that width at the column's right side.
                brdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                // A span of leftRow + 1, which is 60, is larger than the 57 rows from row 3 on.
                // The grid limits the span, so each line runs down to the last year row.
                Grid.SetColumn(brdr, i); Grid.SetRowSpan(brdr, (leftRow + 1));
                grLeft.Children.Add(brdr);
            }
            // Without BordersEnabled, the outer frame is drawn from separate lines: a right line, a left
            // line and a bottom line on the last year row. With BordersEnabled, brMain draws one rounded
            // frame instead, so exactly one of the two frames appears. The top line on row 3 is
            // drawn either way.
            if (!BordersEnabled)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                // Column 13 is one past the last index, 12. The grid places the line in column 12,
                // and Right alignment puts it on the table's right edge.
                Grid.SetColumn(brdr, 13); Grid.SetRowSpan(brdr, (leftRow + 1));
                grLeft.Children.Add(brdr);
                // This is the matching left frame line, on the left side of column 0 from row 3
                // down.
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 0); Grid.SetRowSpan(brdr, (leftRow + 1));
                grLeft.Children.Add(brdr);
                // This is the bottom frame line, under the last year row, leftRow, which is 59
                // here.
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 1);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, leftRow);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grLeft.Children.Add(brdr);
            }
            // The same rule set is drawn for grRight1, using right1Row, which is also 59 here, as the
            // last row.
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(brdr, 3);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight1.Children.Add(brdr);
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, 9);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight1.Children.Add(brdr);
            // right1Row is 59, so this loop also draws ten lines, at rows 14 through 59.
            for (int i = 1; i < right1Row / 5; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 0.5);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.zab);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, (i * 5) + 9);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight1.Children.Add(brdr);
            }
            // grRight1 gets the same thirteen column hairlines, spanning from row 3 to its last
            // row.
            for (int i = 0; i < 13; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, i); Grid.SetRowSpan(brdr, right1Row + 1);
                grRight1.Children.Add(brdr);
            }
            // grRight1's frame lines follow the same BordersEnabled rule as grLeft's.
            if (!BordersEnabled)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 13); Grid.SetRowSpan(brdr, (right1Row + 1));
                grRight1.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 0); Grid.SetRowSpan(brdr, (right1Row + 1));
                grRight1.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 1);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, right1Row);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight1.Children.Add(brdr);
            }

            // grRight2 gets the same rule set, with right2Row, which is 59, as its last row.
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(brdr, 3);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight2.Children.Add(brdr);
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, 9);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight2.Children.Add(brdr);
            // The same ten five-year lines are drawn for grRight2.
            for (int i = 1; i < right2Row / 5; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 0.5);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.zab);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, (i * 5) + 9);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight2.Children.Add(brdr);
            }
            // The same thirteen column hairlines are drawn for grRight2.
            for (int i = 0; i < 13; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, i); Grid.SetRowSpan(brdr, right2Row + 1);
                grRight2.Children.Add(brdr);
            }
            // grRight2's frame lines appear only when BordersEnabled is off.
            if (!BordersEnabled)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 13); Grid.SetRowSpan(brdr, (right2Row + 1));
                grRight2.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 0); Grid.SetRowSpan(brdr, (right2Row + 1));
                grRight2.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 1);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, right2Row);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight2.Children.Add(brdr);
            }
            // grRight3 gets the same rule set, with right3Row, which is 59, as its last row.
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(brdr, 3);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight3.Children.Add(brdr);
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, 9);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight3.Children.Add(brdr);
            // The same ten five-year lines are drawn for grRight3.
            for (int i = 1; i < right3Row / 5; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 0.5);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.zab);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, (i * 5) + 9);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight3.Children.Add(brdr);
            }
            for (int i = 0; i < 13; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, i); Grid.SetRowSpan(brdr, right3Row + 1);
                grRight3.Children.Add(brdr);
            }
            // grRight3's frame lines appear only when BordersEnabled is off.
            if (!BordersEnabled)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 13); Grid.SetRowSpan(brdr, (right3Row + 1));
                grRight3.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 0); Grid.SetRowSpan(brdr, (right3Row + 1));
                grRight3.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 1);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, right3Row);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight3.Children.Add(brdr);
            }

            // grRight4 gets the same rule set, with right4Row, which is 59, as its last row.
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(brdr, 3);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight4.Children.Add(brdr);
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 0, 0, 1);
            brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, 9);
            Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
            grRight4.Children.Add(brdr);
            // The same ten five-year lines are drawn for grRight4.
            for (int i = 1; i < right4Row / 5; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 0.5);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.zab);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, (i * 5) + 9);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight4.Children.Add(brdr);
            }
            for (int i = 0; i < 13; i++)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, i); Grid.SetRowSpan(brdr, right4Row + 1);
                grRight4.Children.Add(brdr);
            }
            // grRight4's frame lines appear only when BordersEnabled is off.
            if (!BordersEnabled)
            {
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 13); Grid.SetRowSpan(brdr, (right4Row + 1));
                grRight4.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(1, 0, 0, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 3);
                Grid.SetColumn(brdr, 0); Grid.SetRowSpan(brdr, (right4Row + 1));
                grRight4.Children.Add(brdr);
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 0, 0, 1);
                brdr.CornerRadius = new CornerRadius(BorderRadius); brdr.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, right4Row);
                Grid.SetColumn(brdr, 0); Grid.SetColumnSpan(brdr, 13);
                grRight4.Children.Add(brdr);
            }



            // brMain gets a visible rounded edge only when BordersEnabled is set. Otherwise it wraps the
            // grid with no border, and the separate outer lines drawn earlier act as the frame.
            Border brMain = new Border();
            // With BordersEnabled, brMain draws a 1-unit rounded frame on all four sides, using
            // BorderRadius, the same radius the horizontal rules use.
            if (BordersEnabled)
            {
                brMain.BorderThickness = new Thickness(1, 1, 1, 1);
                brMain.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brMain.CornerRadius = new CornerRadius(BorderRadius);
            }

            // a1 and a2 are fixed at 5 and 2, so AddRangeRowRules always receives 2, 6 and the
            // grid's last row, 59, on every page.
            int a1 = 5; int a2 = 2;
            AddRangeRowRules(ref grLeft, a2, a1 + 1, leftRow);
            // AddVerticalRulesAt receives 1, the column list {0, 2, 4} and the last row. The later
            // pages pass the same values for their own grids.
            int[] row11 = new Int32[] { 0, 2, 4 }; int r11 = 1; AddVerticalRulesAt(ref grLeft, r11, row11, leftRow);
            // The nesting runs outerGrid, then outerViewbox, then brMain, then grLeft. brMain must
            // hold the finished table before the Viewbox takes brMain as its single child.
            brMain.Child = grLeft; outerViewbox.Child = brMain; outerGrid.Children.Add(outerViewbox);
            // The page container is added to Page only after the table and all its rules are
            // complete. PrintChartPage then runs with it already on Page.
            Page.Children.Add(outerGrid);
            // The same four literal arguments are passed for each page this method prints.
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // With alcy set, the method returns right after this page if PageNumber2 already
            // equals MaxPages, so the remaining grids are never placed. Otherwise only PageNumber2
            // is counted.
            if (alcy)
            {
                if (MaxPages == PageNumber2)
                { return; }
                else { PageNumber2++; }
            }
            else
            {
                // Without alcy, PageNumber moves, AddCurrentPage is called, and PageNumber2 moves.
                // A label is then stored under the new PageNumber; with PageNumber2 at 3 it reads
                // PageLabelPrefix followed by "-[3]".
                PageNumber++; AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // The second page repeats the start sequence with the same width and height, so ScaleX
            // and ScaleY match page one. scaledLeft and scaledTop are reused as computed at the
            // start.
            StartPage(); BaseOffset = 0; ComputeScale(width, height); 
            // From here on grLeft names the one-cell page container, as outerGrid did on page one.
            // The first table grid is already held by page one's Border.
            grLeft = new Grid();
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grLeft.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // A fresh Viewbox and Border are created because page one's own already hold a child
            // and cannot take grRight1.
            outerViewbox = new Viewbox();
            // The container gets the same margin and size that outerGrid had, so every page places
            // its table identically.
            grLeft.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin); grLeft.Width = width * WidthScale; grLeft.Height = height * HeightScale;
            grLeft.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(outerViewbox, 0); Grid.SetColumn(outerViewbox, 0);
            outerViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            outerViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // brMain is a new Border for this page. It gets a visible frame only when
            // BordersEnabled is set.
            brMain = new Border();
            if (BordersEnabled)
            {
                brMain.BorderThickness = new Thickness(1, 1, 1, 1);
                brMain.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brMain.CornerRadius = new CornerRadius(BorderRadius);
            }
            // a1 is set back to 5, and right1Row, which is 59, is passed as grRight1's last row.
            a1 = 5; AddRangeRowRules(ref grRight1, a2, a1 + 1, right1Row);
            row11 = new Int32[] { 0, 2, 4 }; r11 = 1; AddVerticalRulesAt(ref grRight1, r11, row11, right1Row);
            // grRight1 goes into this page's Border, the Border into the Viewbox, and the Viewbox
            // into the container.
            brMain.Child = grRight1; outerViewbox.Child = brMain; grLeft.Children.Add(outerViewbox);
            // The container joins Page after StartPage has begun this second page.
            Page.Children.Add(grLeft);
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // The same MaxPages check and counter steps follow each printed page.
            if (alcy)
            {
                if (MaxPages == PageNumber2)
                { return; }
                else { PageNumber2++; }
            }
            else
            {
                PageNumber++; AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // The third page, for grRight2, starts the same way.
            StartPage(); BaseOffset = 0; ComputeScale(width, height);
            grLeft = new Grid();
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grLeft.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            outerViewbox = new Viewbox();
            grLeft.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin); grLeft.Width = width * WidthScale; grLeft.Height = height * HeightScale;
            grLeft.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(outerViewbox, 0); Grid.SetColumn(outerViewbox, 0);
            outerViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            outerViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            brMain = new Border();
            if (BordersEnabled)
            {
                brMain.BorderThickness = new Thickness(1, 1, 1, 1);
                brMain.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brMain.CornerRadius = new CornerRadius(BorderRadius);
            }
            // right2Row, which is 59, is grRight2's last row for both rule calls.
            a1 = 5; AddRangeRowRules(ref grRight2, a2, a1 + 1, right2Row);
            row11 = new Int32[] { 0, 2, 4 }; r11 = 1; AddVerticalRulesAt(ref grRight2, r11, row11, right2Row);
            // grRight2 is wrapped and placed like grRight1.
            brMain.Child = grRight2; outerViewbox.Child = brMain; grLeft.Children.Add(outerViewbox);
            Page.Children.Add(grLeft);
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            if (alcy)
            {
                if (MaxPages == PageNumber2)
                { return; }
                else { PageNumber2++; }
            }
            else
            {
                PageNumber++; AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // The fourth page, for grRight3, starts the same way.
            StartPage(); BaseOffset = 0; ComputeScale(width, height);
            grLeft = new Grid();
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grLeft.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            outerViewbox = new Viewbox();
            grLeft.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin); grLeft.Width = width * WidthScale; grLeft.Height = height * HeightScale;
            grLeft.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(outerViewbox, 0); Grid.SetColumn(outerViewbox, 0);
            outerViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            outerViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            brMain = new Border();
            if (BordersEnabled)
            {
                brMain.BorderThickness = new Thickness(1, 1, 1, 1);
                brMain.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brMain.CornerRadius = new CornerRadius(BorderRadius);
            }
            // right3Row, which is 59, is grRight3's last row for both rule calls.
            a1 = 5; AddRangeRowRules(ref grRight3, a2, a1 + 1, right3Row);
            row11 = new Int32[] { 0, 2, 4 }; r11 = 1; AddVerticalRulesAt(ref grRight3, r11, row11, right3Row);
            // grRight3 is wrapped and placed like the grids before it.
            brMain.Child = grRight3; outerViewbox.Child = brMain; grLeft.Children.Add(outerViewbox);
            Page.Children.Add(grLeft);
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            if (alcy)
            {
                if (MaxPages == PageNumber2)
                { return; }
                else { PageNumber2++; }
            }
            else
            {
                PageNumber++; AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // The fifth page, for grRight4, starts the same way.
            StartPage(); BaseOffset = 0; ComputeScale(width, height);
            grLeft = new Grid();
            grLeft.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grLeft.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            outerViewbox = new Viewbox();
            grLeft.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin); grLeft.Width = width * WidthScale; grLeft.Height = height * HeightScale;
            grLeft.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(outerViewbox, 0); Grid.SetColumn(outerViewbox, 0);
            outerViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            outerViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            brMain = new Border();
            if (BordersEnabled)
            {
                brMain.BorderThickness = new Thickness(1, 1, 1, 1);
                brMain.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                brMain.CornerRadius = new CornerRadius(BorderRadius);
            }
            // right4Row, which is 59, is grRight4's last row for both rule calls.
            a1 = 5; AddRangeRowRules(ref grRight4, a2, a1 + 1, right4Row);
            row11 = new Int32[] { 0, 2, 4 }; r11 = 1; AddVerticalRulesAt(ref grRight4, r11, row11, right4Row);
            // grRight4 is wrapped and placed like the grids before it.
            brMain.Child = grRight4; outerViewbox.Child = brMain; grLeft.Children.Add(outerViewbox);
            // The fifth page's container is added to Page, and the method ends there. Unlike the
            // first four pages, no PrintChartPage call or page-counter step follows it in this
            // method.
            Page.Children.Add(grLeft);

        }
    }
}

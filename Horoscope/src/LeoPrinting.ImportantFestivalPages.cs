/*
 * Gathers the festivals of four categories between StartDate and EndDate into one DataTable, then
 * lays that table out as WPF Grid pages added to Page. Each category comes from one
 * PanchangYearlyFestivalReport_FP call with its own report key. Its results are flattened into
 * rows numbered by a shared SNo, with a month marker row before each new month and one row per
 * festival. The row total, plus one heading per non-empty category, is split over a fixed number
 * of column slots. The render loop then fills those slots in order, closes a page when its last
 * column fills and opens the next through StartPage, ComputeScale and the page counters. The
 * layout fields, font sizes and margins set once at the start are shared by every later page.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        #region FP

        /// <summary>
        /// Builds the printable festival pages between StartDate and EndDate. As the layout below
        /// treats them, rowCount is the number of pages, colCount the columns per page, maxRows the
        /// columns on the first page and maxCols the columns on the last page. Left and top margins
        /// go through ScaleHorizontal and ScaleVertical; right and bottom are applied as passed in.
        /// </summary>
        private void LayoutFestivalPages(byte rowCount, byte colCount, byte maxRows, byte maxCols, double marginLeft,
            double marginRight, double marginTop, double marginBottom,
            double pageWidth, double pageHeight)
        {
            // With these defaults the report is a single page of four columns. RowCount 1 makes
            // the slot total MaxRows = 4, the first page starts at column ColCount - MaxRows = 0,
            // and the last-page limit MaxCols = 4 closes that page at its fourth column.
            RowCount = 1;
            ColCount = 4;
            MaxRows = 4;
            MaxCols = 4;
            // Caller values replace the defaults only as a complete set. A zero in any of the four
            // keeps all four defaults, so (3, 4, 0, 2) still gives one page of four columns. A
            // zero MaxRows with RowCount 1 would make the slot total zero, and the division that
            // sizes the slots would throw.
            if (rowCount > 0)
            {
                if (colCount > 0 && maxRows > 0 && maxCols > 0)
                {
                    RowCount = rowCount;
                    ColCount = colCount;
                    MaxRows = maxRows;
                    MaxCols = maxCols;
                }
            }
            int tblCount = 0;
            LoadDtTypes();

            // The report calls below refill these tables and read them by the integer keys 0 to
            // tblCount - 1. dayNo holds each date as text in day/month/year order split on '/',
            // festival holds the name, and addValue holds the weekday number that becomes Vaar.
            Hashtable festival = null;
            Hashtable dayNo = null;
            Hashtable completeTurnType = null;
            Hashtable addValue = null;
            Hashtable subEventCategory = null;

            // The report range is passed as separate day, month and year parts of StartDate and
            // EndDate. The two years also form the page title, where 2024 and 2025 print as 2024
            // and 25.
            DallaRa.DtType p1 = default(DallaRa.DtType);
            p1.Day = StartDate.Day;
            p1.Month = StartDate.Month;
            p1.Year = StartDate.Year;
            DallaRa.DtType p2 = default(DallaRa.DtType);
            p2.Day = EndDate.Day;
            p2.Month = EndDate.Month;
            p2.Year = EndDate.Year;

            string scriptX = "";

            var panchang = new DallaRa.Panchang();

            // FestivalTable holds all four categories in one list. FestivalType is 1 to 4 in query
            // order, SNo is a running number across all of them, and a row with Date 0 and an
            // empty FestivalValue marks the start of a month. FestivalValue and Vaar are string
            // columns, so the weekday number is stored as its text and parsed back with
            // Convert.ToInt32 when the cell is drawn.
            DataTable FestivalTable = new DataTable();
            DataColumnCollection columns = FestivalTable.Columns;
            columns.AddRange(new[]
            {
                new DataColumn("SNo", typeof(int)),
                new DataColumn("FestivalType", typeof(int)),
                new DataColumn("Date", typeof(int)),
                new DataColumn("MonthNo", typeof(int)),
                new DataColumn("Year", typeof(int)),
                new DataColumn("FestivalValue", typeof(string)),
                new DataColumn("Vaar", typeof(string))
            });

            new DegreeFormatter();

            string headingText = "";
            // datacounter supplies SNo and is only ever incremented, across all four categories,
            // so sorting by SNo later gives back the exact order in which rows were added, markers
            // included.
            int datacounter = 0;
            // currentMM is the month of the last row added. Starting it at 0 makes the first
            // festival of the first category get its own marker row, as long as its month part
            // does not parse as 0.
            int currentMM = 0;
            DataRow dr = null;
            int festivalType = 0;
            int headingRow = 0;

            // The same sequence runs for each category: clear FillSubEventFlag, set the report
            // key, query, then flatten. Only the key and the festivalType value differ between the
            // four blocks.
            panchang.FillSubEventFlag = false;
            scriptX = "FP-Jain-Imp Parv";
            // tblCount receives the number of festivals found for this key. The out tables are
            // indexed from 0 to tblCount - 1, and zero skips the flattening loop entirely.
            tblCount = panchang.PanchangYearlyFestivalReport_FP(p1, p2, scriptX,
                out festival, out dayNo, out completeTurnType, out subEventCategory, out addValue, ChartType);
            headingRow = 0;
            // festivalType is both the value written to each row and the number the render loop
            // uses to pick the category heading, so the block order fixes which heading a category
            // gets.
            festivalType = 1;
            // headingRow counts the festival types that returned entries. Each one adds a heading
            // slot, and the render loop visits each festival type in turn.
            if (tblCount > 0)
                headingRow++;
            // Each festival adds one or two rows: a month marker when the month changes, then the
            // festival row itself. Both count toward the rows the layout has to place.
            for (int rowNo = 0; rowNo < tblCount; rowNo++)
            {
                // Only the month number is compared with the previous row, not the year. For dayNo
                // entries 03/1, 14/1 and 02/2, the rows come out as marker 1, 3, 14, marker 2, 2,
                // which is five rows. If a later entry returns to an earlier month, it gets a
                // fresh marker.
                if (currentMM != Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]))
                {
                    currentMM = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                    datacounter++;
                    // A marker row has Date 0, Vaar 0 and an empty name. The render loop does not
                    // read those fields on a marker; it only uses MonthNo and Year to draw the
                    // month header.
                    dr = FestivalTable.NewRow();
                    dr["SNo"] = datacounter;
                    dr["FestivalType"] = festivalType;
                    dr["Date"] = 0;
                    dr["MonthNo"] = currentMM;
                    // The marker takes its year from the festival that opened the month. The month
                    // header prints that year next to the month name.
                    dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                    dr["Vaar"] = 0;
                    dr["FestivalValue"] = "";
                    FestivalTable.Rows.Add(dr);
                }

                // The festival row repeats the day, month and year parts of the same dayNo text.
                // Its SNo is one past the marker's, so it always sorts directly after it.
                datacounter++;
                dr = FestivalTable.NewRow();
                dr["SNo"] = datacounter;
                dr["FestivalType"] = festivalType;
                dr["Date"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[0]);
                dr["MonthNo"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                // addValue is converted to a number here and stored as text in the string Vaar
                // column. When rendered, it is used directly as an index into WeekdayNames.
                dr["Vaar"] = Convert.ToInt32(addValue[rowNo]);
                dr["FestivalValue"] = festival[rowNo].ToString();
                FestivalTable.Rows.Add(dr);
            }

            // This block repeats the first one with FestivalType 2.
            panchang.FillSubEventFlag = false;
            scriptX = "FJP-Muslim";
            tblCount = panchang.PanchangYearlyFestivalReport_FP(p1, p2, scriptX,
                out festival, out dayNo, out completeTurnType, out subEventCategory, out addValue, ChartType);

            // currentMM is cleared so the category starts with its own month marker, even when its
            // first festival falls in the month the previous category ended on. The render loop
            // relies on this: it clears its month at each category heading and expects a marker
            // next.
            currentMM = 0;
            festivalType = 2;
            if (tblCount > 0)
                headingRow++;
            // Entries are appended after all of the first category's rows, so SNo keeps rising and
            // the categories stay in separate runs.
            for (int rowNo = 0; rowNo < tblCount; rowNo++)
            {
                if (currentMM != Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]))
                {
                    currentMM = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                    datacounter++;
                    dr = FestivalTable.NewRow();
                    dr["SNo"] = datacounter;
                    dr["FestivalType"] = festivalType;
                    dr["Date"] = 0;
                    dr["MonthNo"] = currentMM;
                    dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                    dr["Vaar"] = 0;
                    dr["FestivalValue"] = "";
                    FestivalTable.Rows.Add(dr);
                }

                datacounter++;
                dr = FestivalTable.NewRow();
                dr["SNo"] = datacounter;
                dr["FestivalType"] = festivalType;
                dr["Date"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[0]);
                dr["MonthNo"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                dr["Vaar"] = Convert.ToInt32(addValue[rowNo]);
                dr["FestivalValue"] = festival[rowNo].ToString();
                FestivalTable.Rows.Add(dr);
            }

            // This block repeats the pattern with FestivalType 3. A category with no entries adds
            // no rows and no heading slot.
            panchang.FillSubEventFlag = false;
            scriptX = "FJP-Sikkha";
            tblCount = panchang.PanchangYearlyFestivalReport_FP(p1, p2, scriptX,
                out festival, out dayNo, out completeTurnType, out subEventCategory, out addValue, ChartType);

            // As with the second category, clearing the month here forces a marker before this
            // category's first festival.
            currentMM = 0;
            festivalType = 3;
            if (tblCount > 0)
                headingRow++;
            for (int rowNo = 0; rowNo < tblCount; rowNo++)
            {
                if (currentMM != Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]))
                {
                    currentMM = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                    datacounter++;
                    dr = FestivalTable.NewRow();
                    dr["SNo"] = datacounter;
                    dr["FestivalType"] = festivalType;
                    dr["Date"] = 0;
                    dr["MonthNo"] = currentMM;
                    dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                    dr["Vaar"] = 0;
                    dr["FestivalValue"] = "";
                    FestivalTable.Rows.Add(dr);
                }

                datacounter++;
                dr = FestivalTable.NewRow();
                dr["SNo"] = datacounter;
                dr["FestivalType"] = festivalType;
                dr["Date"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[0]);
                dr["MonthNo"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                dr["Vaar"] = Convert.ToInt32(addValue[rowNo]);
                dr["FestivalValue"] = festival[rowNo].ToString();
                FestivalTable.Rows.Add(dr);
            }

            // This block repeats the pattern with FestivalType 4, the last category, and matches
            // the fourth entry of each heading array.
            panchang.FillSubEventFlag = false;
            scriptX = "FJP-Christian";
            tblCount = panchang.PanchangYearlyFestivalReport_FP(p1, p2, scriptX,
                out festival, out dayNo, out completeTurnType, out subEventCategory, out addValue, ChartType);

            // After this block FestivalTable is complete. headingRow holds the number of
            // categories that returned at least one festival, from 0 to 4.
            currentMM = 0;
            festivalType = 4;
            if (tblCount > 0)
                headingRow++;
            for (int rowNo = 0; rowNo < tblCount; rowNo++)
            {
                if (currentMM != Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]))
                {
                    currentMM = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                    datacounter++;
                    dr = FestivalTable.NewRow();
                    dr["SNo"] = datacounter;
                    dr["FestivalType"] = festivalType;
                    dr["Date"] = 0;
                    dr["MonthNo"] = currentMM;
                    dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                    dr["Vaar"] = 0;
                    dr["FestivalValue"] = "";
                    FestivalTable.Rows.Add(dr);
                }

                datacounter++;
                dr = FestivalTable.NewRow();
                dr["SNo"] = datacounter;
                dr["FestivalType"] = festivalType;
                dr["Date"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[0]);
                dr["MonthNo"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[1]);
                dr["Year"] = Convert.ToInt32(dayNo[rowNo].ToString().Split('/')[2]);
                dr["Vaar"] = Convert.ToInt32(addValue[rowNo]);
                dr["FestivalValue"] = festival[rowNo].ToString();
                FestivalTable.Rows.Add(dr);
            }

            // Calc Page setup
            tblCount = FestivalTable.Rows.Count + headingRow;
            // columnCount is the number of page columns on every page. It sizes the ui grids and
            // is the right-edge limit that closes a page.
            int columnCount = ColCount;
            // totalFitForPage is the number of column slots across all pages: MaxRows on the first
            // page, ColCount on each of the RowCount - 2 middle pages and MaxCols on the last.
            // With RowCount 3, ColCount 4, MaxRows 3 and MaxCols 2, that is 4 + 3 + 2 = 9 slots,
            // and the render loop closes pages at exactly these column counts.
            int totalFitForPage = (RowCount - 2) * ColCount + MaxRows + MaxCols;
            // With one page, the first page is also the last, so the formula above does not apply
            // and the slot total is just MaxRows.
            if (RowCount == 1)
            {
                totalFitForPage = MaxRows;
            }
            // rowPerColumn is the integer share of rows per slot. tblCount counts every table row
            // plus one heading per non-empty category, which are the same units the render loop
            // consumes one slot row at a time, so the slot sizes add up to exactly the rows drawn.
            var rowPerColumn = Convert.ToInt32(tblCount / totalFitForPage);
            // columnRowPerColumn maps slot index 0 to totalFitForPage - 1 to that slot's row
            // count. rowTotalIndex in the render loop walks these keys in order across all pages.
            Hashtable columnRowPerColumn = new Hashtable();
            int spliterRow = rowPerColumn;
            for (int cd = 0; cd < totalFitForPage; cd++)
            {
                columnRowPerColumn.Add(cd, spliterRow);
            }

            // The remainder is handed out one extra row each to the leading slots. With 30 rows
            // and 4 slots, rowPerColumn is 7 and 28 rows are placed; slots 0 and 1 pass the test
            // (30 - 28 = 2 and 30 - 29 = 1), become 8, and slots 2 and 3 stay at 7.
            if (tblCount != rowPerColumn * totalFitForPage)
            {
                for (int cd = 0; cd < totalFitForPage; cd++)
                {
                    // When tblCount is below totalFitForPage, rowPerColumn is 0 and only the first
                    // tblCount slots receive a row. For example, 3 rows over 4 slots gives counts
                    // of 1, 1, 1 and 0.
                    if (tblCount - (rowPerColumn * totalFitForPage + cd) > 0)
                    {
                        columnRowPerColumn[cd] = Convert.ToInt32(columnRowPerColumn[cd]) + 1;
                    }
                }
            }

            // The unscaled margins are kept before any scaling. Only left and top pass through
            // ScaleHorizontal and ScaleVertical; right and bottom go onto every pageGrid as given.
            double originalPrintMarginLeft = marginLeft;
            double originalPrintMarginRight = marginRight;
            double originalPrintMarginBottom = marginBottom;
            // StartPage, the BaseOffset reset and ComputeScale open the first page in this order,
            // and the same three steps open each following page. ScaleX, ScaleY and the scaled
            // margins are read only after ComputeScale.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            // pageMarginLeft and pageMarginTop are computed once from the first page's scale and
            // reused for every later page's margin.
            double pageMarginLeft = ScaleHorizontal(originalPrintMarginLeft);
            double pageMarginTop = ScaleVertical(marginTop);
            double fontFactor = ScaleX;
            // Fonts scale by the smaller of ScaleX and ScaleY; 1.5 and 1.2 give 1.2.
            if (ScaleX > ScaleY)
            {
                fontFactor = ScaleY;
            }

            // There are two font sets. ChartType values other than 0 and 11 take their sizes from
            // BaseSize and TitleFontBase with the offsets shown; 0 and 11 use smaller offsets and
            // ValueBaseSize for cells. The int cast truncates: with BaseSize 12, Padding 0 and
            // fontFactor 1.2, CellFontSize is (12 - 6) * 1.2 = 7.2, stored as 7. The sizes are set
            // here only and stay the same on later pages.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * fontFactor);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontFactor);
                TitleFontSize2 = (int)((BaseSize + Padding) * fontFactor);
                CellFontSize = (int)((BaseSize - 6 + Padding) * fontFactor);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 1 + Padding) * fontFactor);
                TitleFontSize = (int)((TitleFontBase - 1 + Padding) * fontFactor);
                TitleFontSize2 = (int)((BaseSize - 1 + Padding) * fontFactor);
                CellFontSize = (int)((ValueBaseSize - 1 + Padding) * fontFactor);
            }

            var ui = new Grid();
            // columnRowCount is the page width per column, rounded by Convert.ToInt32 to the
            // nearest whole number, with exact halves going to the even number. For pageWidth 794
            // and 4 columns, 198.5 becomes 198.
            var columnRowCount = Convert.ToInt32(pageWidth / columnCount);
            var columnRowPerColumn1 = new Hashtable();
            for (int cd = 0; cd < columnCount; cd++)
            {
                columnRowPerColumn1.Add(cd, columnRowCount);
            }

            // Leftover width goes one unit at a time to the leading columns. For 794 - 792 = 2,
            // columns 0 and 1 become 199 and columns 2 and 3 stay at 198, which totals 794. When
            // the rounding went up, as with 795 / 4 = 198.75 rounded to 199, no column passes the
            // test and the widths sum to 796.
            for (int cd = 0; cd < columnCount; cd++)
            {
                if (pageWidth - (columnRowCount * columnCount + cd) > 0)
                {
                    columnRowPerColumn1[cd] = Convert.ToInt32(columnRowPerColumn1[cd]) + 1;
                }
            }

            ui = new Grid();
            // ui holds one page's content at pageWidth times WidthScale by pageHeight times
            // HeightScale. Rows 0 and 1 carry the title and row 2 carries the column grids, each
            // placed in one page column.
            ui.Width = pageWidth * WidthScale;
            ui.Height = pageHeight * HeightScale;

            ColumnDefinition c1;
            for (int cd = 0; cd < columnCount; cd++)
            {
                c1 = new ColumnDefinition();
                // Page column widths are scaled by ScaleX, the same factor used for the fixed
                // cells in each column grid.
                c1.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[cd])) * ScaleX);
                ui.ColumnDefinitions.Add(c1);
            }

            // rowIndex tracks the last ui row added. After the title rows and the content row, it
            // is 2 on every page, and the rules drawn at page close rely on that value.
            int rowIndex = -1;
            int pageNo = 1;

            // pageGrid is the page-level container that receives the margins. It holds the
            // Viewbox, which in turn holds the framed ui, and each page gets a new one.
            var pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox scales ui uniformly to fit pageGrid and keeps it left-aligned, so page
            // content that is larger or smaller than the area is resized as a whole instead of
            // being clipped.
            System.Windows.Controls.Viewbox viewBox = new System.Windows.Controls.Viewbox();
            pageGrid.Margin = new Thickness(pageMarginLeft, pageMarginTop,
                originalPrintMarginRight, originalPrintMarginBottom);
            pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewBox.Stretch = Stretch.Uniform;
            // The first page's two title rows are 14 * ScaleY high each; later pages use 12. The
            // title TextBlock spans both rows and all columns, so its vertical centring is over
            // the pair.
            ui.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            ui.RowDefinitions[rowIndex].Height = new GridLength(14 * ScaleY);
            ui.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            ui.RowDefinitions[rowIndex].Height = new GridLength(14 * ScaleY);
            // The heading text is picked once for the page. ChartType 0 and 11 keep the English
            // text; every other chart type uses the alternative string as written.
            headingText = "Important Festivals";
            if (ChartType != 0 && ChartType != 11)
            {
                headingText = "Áeq[k ioZ";
            }

            TextBlock txt;
            if (ChartType != 0 && ChartType != 11)
            {
                // This title is built from four Runs: the heading and the year range in Fonts.zch
                // at TitleFontSize, and the two brackets in Fonts.zdx at TitleFontSize - 4, all
                // bold in the header colour.
                txt = new TextBlock();
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(txt, (rowIndex - 1));
                Grid.SetRowSpan(txt, 2);
                Grid.SetColumn(txt, 0);
                Grid.SetColumnSpan(txt, columnCount);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run headertxt = new Run();
                headertxt.FontSize = TitleFontSize;
                headertxt.FontFamily = Fonts.zch;
                headertxt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                headertxt.FontWeight = System.Windows.FontWeights.Bold;
                headertxt.Text = headingText;
                txt.Inlines.Add(headertxt);
                headertxt = new Run();
                headertxt.FontSize = TitleFontSize - 4;
                headertxt.FontFamily = Fonts.zdx;
                headertxt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                headertxt.FontWeight = System.Windows.FontWeights.Bold;
                headertxt.Text = " (";
                txt.Inlines.Add(headertxt);
                headertxt = new Run();
                headertxt.FontSize = TitleFontSize;
                headertxt.FontFamily = Fonts.zch;
                headertxt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                headertxt.FontWeight = System.Windows.FontWeights.Bold;
                // The second year is printed as p2.Year - 2000, so 2025 gives 25, joined to the
                // first year by Separator. A year such as 2005 gives 5, with no padding.
                headertxt.Text = string.Concat(p1.Year, Separator, p2.Year - 2000);
                txt.Inlines.Add(headertxt);
                headertxt = new Run();
                headertxt.FontSize = TitleFontSize - 4;
                headertxt.FontFamily = Fonts.zdx;
                headertxt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                headertxt.FontWeight = System.Windows.FontWeights.Bold;
                headertxt.Text = ")";
                txt.Inlines.Add(headertxt);
                ui.Children.Add(txt);
            }
            else
            {
                // For ChartType 0 and 11, the title is one plain TextBlock in Fonts.zdx.
                txt = new TextBlock();
                txt.FontSize = TitleFontSize;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txt.FontFamily = Fonts.zdx;
                txt.FontWeight = System.Windows.FontWeights.Bold;
                Grid.SetRow(txt, (rowIndex - 1));
                Grid.SetRowSpan(txt, 2);
                Grid.SetColumn(txt, 0);
                Grid.SetColumnSpan(txt, columnCount);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // For example, a StartDate in 2024 and an EndDate in 2025 give the text Important
                // Festivals (2024-25).
                txt.Text = headingText + " (" + p1.Year + "-" + (p2.Year - 2000) + ")";
                ui.Children.Add(txt);
            }

            // Row 2 keeps its default star height, so it takes the whole page height left after
            // the title rows. Every slot grid is placed in it, and the rules at page close address
            // it by the literal index 2.
            ui.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            int headingIndex = rowIndex;
            int rowTotalIndex = 0;
            int rowColumnIndex = 0;
            int rowColumnStart = 0;

            // The first page fills its rightmost MaxRows columns. With ColCount 4 and MaxRows 3,
            // the slot grids start at column 1 and the page closes when rowColumnIndex reaches 4.
            // rowColumnStart records the starting column so that the page's rules begin there.
            rowColumnIndex = ColCount - MaxRows;
            rowColumnStart = rowColumnIndex;
            // tdGrid is one column slot with three cells: a 20-unit date cell, a 25-unit weekday
            // cell, and the page column's width less those 45 units for the festival name, all
            // times ScaleX. For a 199-unit column, the name cell is 154 * ScaleX.
            var tdGrid = new Grid();
            var c2 = new ColumnDefinition();
            c2.Width = new GridLength(20 * ScaleX);
            tdGrid.ColumnDefinitions.Add(c2);
            c2 = new ColumnDefinition();
            c2.Width = new GridLength(25 * ScaleX);
            tdGrid.ColumnDefinitions.Add(c2);
            c2 = new ColumnDefinition();
            c2.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[rowColumnIndex]) - 45) * ScaleX);
            tdGrid.ColumnDefinitions.Add(c2);
            // The slot gets exactly as many rows as columnRowPerColumn assigned to it.
            // headingIndex walks those rows, and the slot closes when headingIndex reaches tdRow.
            var tdRow = Convert.ToInt32(columnRowPerColumn[rowTotalIndex]);
            for (int cd = 0; cd < tdRow; cd++)
            {
                tdGrid.RowDefinitions.Add(new RowDefinition());
            }

            // The slot grid sits in the content row and in the current page column. It is added to
            // ui only when it is full, so an unfinished slot is not shown.
            Grid.SetRow(tdGrid, rowIndex);
            Grid.SetColumn(tdGrid, rowColumnIndex);
            // The headings are indexed by FestivalType - 1, so their order must match the four
            // query blocks above.
            var festivalHeadings1 = new[] { "Jain", "Muslim", "Sikkha", "Christian" };
            var festivalHeadings = festivalHeadings1;
            // The second heading set applies to any ChartType other than 0. ChartType 11 therefore
            // gets these headings even though its title stays in English.
            if (ChartType != 0)
            {
                festivalHeadings1 = new[] { "tSu", "eqfLye", "flD[k", "fØf'p;u" };
                festivalHeadings = festivalHeadings1;
            }

            // previousDate is the day number of the last festival drawn in the current month. It
            // is compared with each entry's Date to decide whether the date and weekday cells are
            // drawn.
            int previousDate = 0;
            currentMM = 0;
            headingIndex = 0;
            currentMM = 0;
            // doeVaarLoop sets the first FestivalType visited to 1, and the loop runs up to the
            // number of headings, so types 1 to 4 are visited in order.
            var doeVaarLoop = 1;

            ChartData.SplitResourceText(LanguageResources.GetString("DayNm2"), ref LanguageResources);
            // festivalType 0 matches no category, so the first row drawn always opens with a
            // category heading.
            festivalType = 0;
            // Festival types are visited in query order, one for each festival heading. Each
            // Select returns one type's rows ordered by SNo, which is insertion order, so every
            // month marker comes directly before its entries.
            for (int rowNo = doeVaarLoop; rowNo <= festivalHeadings.Length; rowNo++)
            {
                // DataTable.Select takes a filter expression and a sort order. Here it returns one
                // category's rows, and an empty result skips that category entirely.
                var dr1 = FestivalTable.Select("FestivalType=" + rowNo, "SNo ASC");
                for (int xrow = 0; xrow < dr1.Length; xrow++)
                {
                    Border td1;
                    // A category heading is drawn on the first row of each Select result, because
                    // every row in one result has the same type. It takes one slot row, as
                    // headingRow counted, and it resets currentMM so the marker row that follows
                    // is recognised as a month change.
                    if (festivalType != Convert.ToInt32(dr1[xrow]["FestivalType"]))
                    {
                        currentMM = 0;
                        festivalType = Convert.ToInt32(dr1[xrow]["FestivalType"]);
                        td1 = new Border();
                        // The heading cell has thin top and bottom rules and a filled background,
                        // and spans all three cells of the slot.
                        td1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                        td1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        td1.Background =
                            new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.zaa);
                        td1.HorizontalAlignment =
                            System.Windows.HorizontalAlignment.Stretch;
                        txt = new TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        txt.FontFamily = Fonts.zch;
                        txt.FontWeight = System.Windows.FontWeights.Bold;
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // festivalType counts from 1, so types 1 to 4 read heading entries 0 to 3.
                        txt.Text = festivalHeadings[festivalType - 1];
                        td1.Child = txt;
                        Grid.SetColumn(td1, 0);
                        Grid.SetRow(td1, headingIndex);
                        Grid.SetColumnSpan(td1, 3);
                        // This slot gets a fixed height of 16 * ScaleY. The other rows keep the
                        // default star height and share the rest of the column.
                        tdGrid.RowDefinitions[headingIndex].Height = new GridLength(16 * ScaleY);
                        tdGrid.Children.Add(td1);
                        headingIndex++;
                        // A heading can fill the last row of a slot on its own. Roll-over then
                        // runs as for entries: the slot is added to ui, rowColumnIndex moves to
                        // the next page column, and rowTotalIndex moves to the next slot's row
                        // count.
                        if (headingIndex >= tdRow)
                        {
                            headingIndex = 0;
                            rowColumnIndex = rowColumnIndex + 1;
                            rowTotalIndex = rowTotalIndex + 1;
                            ui.Children.Add(tdGrid);
                            // A new slot grid is built only while the page has columns left. At
                            // the right edge the page closes below, and the next page builds its
                            // own first slot.
                            if (rowColumnIndex < columnCount)
                            {
                                tdGrid = new Grid();
                                var c11 = new ColumnDefinition();
                                c11.Width = new GridLength(20 * ScaleX);
                                tdGrid.ColumnDefinitions.Add(c11);
                                c11 = new ColumnDefinition();
                                c11.Width = new GridLength(25 * ScaleX);
                                tdGrid.ColumnDefinitions.Add(c11);
                                c11 = new ColumnDefinition();
                                c11.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[rowColumnIndex]) - 45) * ScaleX);
                                tdGrid.ColumnDefinitions.Add(c11);
                                // When the last slot is passed, the Hashtable indexer returns null
                                // and Convert.ToInt32(null) is 0, so tdRow becomes 0 instead of
                                // failing.
                                tdRow = Convert.ToInt32(columnRowPerColumn[rowTotalIndex]);
                                for (int cd = 0; cd < tdRow; cd++)
                                {
                                    tdGrid.RowDefinitions.Add(new RowDefinition());
                                }

                                Grid.SetRow(tdGrid, rowIndex);
                                Grid.SetColumn(tdGrid, rowColumnIndex);
                            }

                            // A page closes when its last column fills. RowCount is the page
                            // count, so on the last page the limit is MaxCols instead; with
                            // MaxCols 2, the last page closes after its second column.
                            if (rowColumnIndex == columnCount || (pageNo == RowCount &&
                                                                  rowColumnIndex == MaxCols))
                            {
                                // At page close, three horizontal rules are drawn on the content
                                // row across the used columns: one at its top and two at its
                                // bottom, because rowIndex is 2 here as well. Vertical rules then
                                // follow for the column separators and, without BordersEnabled,
                                // for the outer edges.
                                Border pqrs = new Border();

                                pqrs = new Border();
                                pqrs.BorderThickness = new Thickness(0, 0, 0, 1);
                                pqrs.CornerRadius =
                                    new CornerRadius(BorderRadius);
                                pqrs.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                pqrs.HorizontalAlignment =
                                    System.Windows.HorizontalAlignment.Stretch;
                                pqrs.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                                // A Border with only a bottom thickness of 1, aligned to the top
                                // of row 2, draws a one-unit line along the row's top edge.
                                Grid.SetRow(pqrs, 2);
                                Grid.SetColumn(pqrs, rowColumnStart);
                                Grid.SetColumnSpan(pqrs, rowColumnIndex);
                                ui.Children.Add(pqrs);

                                pqrs = new Border();
                                pqrs.BorderThickness = new Thickness(0, 0, 0, 1);
                                pqrs.CornerRadius =
                                    new CornerRadius(BorderRadius);
                                pqrs.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                pqrs.HorizontalAlignment =
                                    System.Windows.HorizontalAlignment.Stretch;
                                pqrs.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(pqrs, 2);
                                Grid.SetColumn(pqrs, rowColumnStart);
                                Grid.SetColumnSpan(pqrs, rowColumnIndex);
                                ui.Children.Add(pqrs);

                                pqrs = new Border();
                                pqrs.BorderThickness = new Thickness(0, 0, 0, 1);
                                pqrs.CornerRadius =
                                    new CornerRadius(BorderRadius);
                                pqrs.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                pqrs.HorizontalAlignment =
                                    System.Windows.HorizontalAlignment.Stretch;
                                pqrs.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                                Grid.SetRow(pqrs, rowIndex);
                                Grid.SetColumn(pqrs, rowColumnStart);
                                Grid.SetColumnSpan(pqrs, rowColumnIndex);
                                ui.Children.Add(pqrs);

                                // Each column except the last gets a line on its right edge. With
                                // rowColumnStart 1 and rowColumnIndex 4, columns 1 and 2 get one,
                                // and the right edge of column 3 is left to the outer rule or
                                // frame.
                                for (int col = rowColumnStart;
                                    col < rowColumnIndex - 1;
                                    col++)
                                {
                                    pqrs = new Border();
                                    pqrs.BorderThickness =
                                        new Thickness(1, 0, 0, 0);
                                    pqrs.BorderBrush =
                                        new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    pqrs.HorizontalAlignment =
                                        System.Windows.HorizontalAlignment.Right;
                                    pqrs.VerticalAlignment =
                                        System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(pqrs, 2);
                                    Grid.SetColumn(pqrs, col);
                                    Grid.SetRowSpan(pqrs, rowIndex - 1);
                                    ui.Children.Add(pqrs);
                                }

                                // Without BordersEnabled, the outer left and right edges get explicit rules.
                                // With BordersEnabled, the whole page is framed instead by one rounded
                                // border of radius BorderRadius.
                                if (!BordersEnabled)
                                {
                                    // The outer rules use a RowSpan of rowIndex + 1 from row 2. A
                                    // Grid clamps the span to the rows that exist, so they cover
                                    // the content row only.
                                    pqrs = new Border();
                                    pqrs.BorderThickness = new Thickness(1, 0, 0, 0);
                                    pqrs.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    pqrs.HorizontalAlignment =
                                        System.Windows.HorizontalAlignment.Right;
                                    pqrs.VerticalAlignment =
                                        System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(pqrs, 2);
                                    Grid.SetColumn(pqrs, rowColumnIndex - 1);
                                    Grid.SetRowSpan(pqrs, rowIndex + 1);
                                    ui.Children.Add(pqrs);

                                    pqrs = new Border();
                                    pqrs.BorderThickness = new Thickness(1, 0, 0, 0);
                                    pqrs.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    pqrs.HorizontalAlignment =
                                        System.Windows.HorizontalAlignment.Left;
                                    pqrs.VerticalAlignment =
                                        System.Windows.VerticalAlignment.Stretch;
                                    Grid.SetRow(pqrs, 2);
                                    Grid.SetColumn(pqrs, rowColumnStart);
                                    Grid.SetRowSpan(pqrs, rowIndex + 1);
                                    ui.Children.Add(pqrs);
                                }

                                // The page is assembled from the inside out: ui goes in a Border,
                                // the Border in the Viewbox, the Viewbox in pageGrid, and pageGrid
                                // in Page. Without BordersEnabled, the Border has no thickness and
                                // only carries ui.
                                var violtBorder = new Border();
                                if (BordersEnabled)
                                {
                                    violtBorder.BorderThickness =
                                        new Thickness(1, 1, 1, 1);
                                    violtBorder.BorderBrush =
                                        new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                    violtBorder.CornerRadius =
                                        new CornerRadius(BorderRadius);
                                }

                                violtBorder.Child = ui;
                                viewBox.Child = violtBorder;
                                pageGrid.Children.Add(viewBox);
                                Page.Children.Add(pageGrid);

                                // A following page is started only while slots remain
                                // (rowTotalIndex < totalFitForPage).
                                if (rowTotalIndex < totalFitForPage)
                                {
                                    // When alcy is set, MaxPages caps PageNumber2. Reaching the
                                    // cap returns from the whole method at once, which also skips
                                    // the ActiveSet reset at its end. Below the cap, only
                                    // PageNumber2 advances, and AddCurrentPage and the label are
                                    // not used.
                                    if (alcy)
                                    {
                                        if (MaxPages == PageNumber2)
                                        {
                                            return;
                                        }

                                        PageNumber2 = PageNumber2 + 1;
                                    }
                                    else
                                    {
                                        // Without alcy, PageNumber advances, AddCurrentPage runs,
                                        // and the page is labelled with PageLabelPrefix and the
                                        // PageNumber2 count in brackets; a prefix P and a count of
                                        // 2 give P-[2].
                                        PageNumber = PageNumber + 1;
                                        AddCurrentPage();
                                        PageNumber2 = PageNumber2 + 1;
                                        PageLabels.Add(PageNumber,
                                            PageLabelPrefix + "-[" + PageNumber2 + "]");
                                    }

                                    // The new page repeats the first page's setup, except that its
                                    // title rows are 12 * ScaleY high instead of 14 and its column
                                    // grids start at column 0.
                                    pageNo = pageNo + 1;
                                    // StartPage, the BaseOffset reset and ComputeScale repeat for
                                    // the new page, and ScaleX and ScaleY are read again for its
                                    // widths. The font sizes chosen for the first page are not
                                    // recomputed.
                                    StartPage();
                                    BaseOffset = 0;
                                    ComputeScale(pageWidth, pageHeight);
                                    ui = new Grid();
                                    ui.Width = pageWidth * WidthScale;
                                    ui.Height = pageHeight * HeightScale;
                                    for (int cd = 0; cd < columnCount; cd++)
                                    {
                                        c1 = new ColumnDefinition();
                                        c1.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[cd])) * ScaleX);
                                        ui.ColumnDefinitions.Add(c1);
                                    }

                                    pageGrid = new Grid();
                                    pageGrid.RowDefinitions.Add(new RowDefinition());
                                    pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                                    viewBox = new System.Windows.Controls.Viewbox();
                                    pageGrid.Margin = new Thickness(pageMarginLeft, pageMarginTop,
                                        originalPrintMarginRight, originalPrintMarginBottom);
                                    pageGrid.Width = pageWidth * WidthScale;
                                    pageGrid.Height = pageHeight * HeightScale;
                                    pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                    Grid.SetRow(viewBox, 0);
                                    Grid.SetColumn(viewBox, 0);
                                    viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                    viewBox.Stretch = Stretch.Uniform;
                                    // rowIndex restarts at -1, so the two title rows land at 0 and
                                    // 1 and the content row at 2, matching the fixed row 2 used by
                                    // the rules.
                                    rowIndex = -1;
                                    ui.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;
                                    // Later pages use 12 * ScaleY title rows instead of the first
                                    // page's 14. The title text itself is rebuilt exactly as on
                                    // the first page.
                                    ui.RowDefinitions[rowIndex].Height = new GridLength(12 * ScaleY);
                                    ui.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;
                                    ui.RowDefinitions[rowIndex].Height = new GridLength(12 * ScaleY);
                                    headingText = "Important Festivals";
                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        headingText = "Áeq[k ioZ";
                                    }

                                    if (ChartType != 0 && ChartType != 11)
                                    {
                                        txt = new TextBlock();
                                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        Grid.SetRow(txt, (rowIndex - 1));
                                        Grid.SetRowSpan(txt, 2);
                                        Grid.SetColumn(txt, 0);
                                        Grid.SetColumnSpan(txt, columnCount);
                                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        Run headertxt = new Run();
                                        headertxt.FontSize = TitleFontSize;
                                        headertxt.FontFamily = Fonts.zch;
                                        headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                        headertxt.Text = headingText;
                                        txt.Inlines.Add(headertxt);
                                        headertxt = new Run();
                                        headertxt.FontSize = TitleFontSize - 4;
                                        headertxt.FontFamily = Fonts.zdx;
                                        headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                        headertxt.Text = " (";
                                        txt.Inlines.Add(headertxt);
                                        headertxt = new Run();
                                        headertxt.FontSize = TitleFontSize;
                                        headertxt.FontFamily = Fonts.zch;
                                        headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                        headertxt.Text = string.Concat(p1.Year, Separator, p2.Year - 2000);
                                        txt.Inlines.Add(headertxt);
                                        headertxt = new Run();
                                        headertxt.FontSize = TitleFontSize - 4;
                                        headertxt.FontFamily = Fonts.zdx;
                                        headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                        headertxt.Text = ")";
                                        txt.Inlines.Add(headertxt);
                                        ui.Children.Add(txt);
                                    }
                                    else
                                    {
                                        txt = new TextBlock();
                                        txt.FontSize = TitleFontSize;
                                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                        txt.FontFamily = Fonts.zdx;
                                        txt.FontWeight = System.Windows.FontWeights.Bold;
                                        Grid.SetRow(txt, (rowIndex - 1));
                                        Grid.SetRowSpan(txt, 2);
                                        Grid.SetColumn(txt, 0);
                                        Grid.SetColumnSpan(txt, columnCount);
                                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                        txt.Text = headingText + " (" + p1.Year + "-" + (p2.Year - 2000) + ")";
                                        ui.Children.Add(txt);
                                    }

                                    ui.RowDefinitions.Add(new RowDefinition());
                                    rowIndex++;

                                    // Later pages split the fixed cells as 15 units for the date
                                    // and 30 for the weekday. The sum is still 45, so the name
                                    // cell keeps the same width.
                                    tdGrid = new Grid();
                                    c2 = new ColumnDefinition();
                                    c2.Width = new GridLength(15 * ScaleX);
                                    tdGrid.ColumnDefinitions.Add(c2);
                                    c2 = new ColumnDefinition();
                                    c2.Width = new GridLength(30 * ScaleX);
                                    tdGrid.ColumnDefinitions.Add(c2);
                                    c2 = new ColumnDefinition();
                                    c2.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[0]) - 45) * ScaleX);
                                    tdGrid.ColumnDefinitions.Add(c2);
                                    // The first slot of the new page takes its row count from the
                                    // slot index reached so far, so the slot sequence continues
                                    // across the page break.
                                    tdRow = Convert.ToInt32(columnRowPerColumn[rowTotalIndex]);
                                    for (int cd = 0; cd < tdRow; cd++)
                                    {
                                        tdGrid.RowDefinitions.Add(new RowDefinition());
                                    }

                                    Grid.SetRow(tdGrid, rowIndex);
                                    Grid.SetColumn(tdGrid, 0);
                                    // Later pages start at column 0, so they close at columnCount
                                    // or, on the last page, at MaxCols. rowColumnStart moves with
                                    // them so the new page's rules begin at column 0.
                                    rowColumnIndex = 0;
                                    rowColumnStart = rowColumnIndex;
                                }
                            }
                        }
                    }

                    // Month header rows are recognised by a change of MonthNo. The table build
                    // used the same test to insert them, and currentMM is cleared at each type
                    // heading. So this branch fires exactly on the Date 0 marker rows, and the
                    // entry branch never sees one. currentMM must be 1 to 12 to index MonthNames.
                    if (currentMM != Convert.ToInt32(dr1[xrow]["MonthNo"]))
                    {
                        currentMM = Convert.ToInt32(dr1[xrow]["MonthNo"]);
                        previousDate = 0;
                        // The month header cell is built here but added to tdGrid after the
                        // if/else, where it also takes its slot row. The entry branch adds its own
                        // cells and always ends in continue, so it never reaches that shared code.
                        td1 = new Border();
                        td1.BorderThickness = new Thickness(0, 0.25, 0, 0.25);
                        td1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        td1.HorizontalAlignment =
                            System.Windows.HorizontalAlignment.Stretch;
                        txt = new TextBlock();
                        txt.FontSize = SmallFontSize2;
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        txt.FontFamily = Fonts.zch;
                        txt.FontWeight = System.Windows.FontWeights.Bold;
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The month header is the MonthNames entry for the month plus the year stored on
                        // the marker row. That year comes from the first festival of the month.
                        txt.Text = MonthNames[currentMM - 1] + " " +
                                   Convert.ToInt32(dr1[xrow]["Year"]);
                        td1.Child = txt;
                        Grid.SetColumn(td1, 0);
                        Grid.SetRow(td1, headingIndex);
                        Grid.SetColumnSpan(td1, 3);
                        // Month headers are 16 * ScaleY high, the same as category headings.
                        // Festival rows keep star height and divide the slot's remaining height
                        // equally.
                        tdGrid.RowDefinitions[headingIndex].Height = new GridLength(16 * ScaleY);
                    }
                    else
                    {
                        // Several festivals on one date show the date and weekday only once. The
                        // first entry draws them, and later entries with the same day number in
                        // the same month leave those cells empty. Each month header clears the
                        // day number used for the comparison.
                        if (previousDate != Convert.ToInt32(dr1[xrow]["Date"]))
                        {
                            // The date and weekday cells are drawn only for the first festival of
                            // a date. A repeated date leaves columns 0 and 1 of that row empty.
                            td1 = new Border();
                            td1.HorizontalAlignment =
                                System.Windows.HorizontalAlignment.Stretch;
                            txt = new TextBlock();
                            txt.FontSize = CellFontSize;
                            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                            txt.FontFamily = Fonts.zdx;
                            txt.Margin = new Thickness(2, 0, 0, 0);
                            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            // D2 pads the day to two digits, so 5 prints as 05.
                            txt.Text = String.Format("{0:D2}", Convert.ToInt32(dr1[xrow]["Date"]));
                            td1.Child = txt;
                            Grid.SetColumn(td1, 0);
                            Grid.SetRow(td1, headingIndex);
                            tdGrid.Children.Add(td1);
                            td1 = new Border();
                            td1.HorizontalAlignment =
                                System.Windows.HorizontalAlignment.Stretch;
                            txt = new TextBlock();
                            txt.FontSize = SmallFontSize2;
                            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                            txt.FontFamily = Fonts.zch;
                            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            // Vaar is used directly as an index into WeekdayNames, so addValue has
                            // to hold a number within that array's range.
                            txt.Text = WeekdayNames[Convert.ToInt32(dr1[xrow]["Vaar"])];
                            td1.Child = txt;
                            Grid.SetColumn(td1, 1);
                            Grid.SetRow(td1, headingIndex);
                            tdGrid.Children.Add(td1);
                        }

                        // previousDate is updated on every entry, repeats included, so three
                        // festivals on the 14th show 14 and its weekday once, followed by three
                        // names.
                        previousDate = Convert.ToInt32(dr1[xrow]["Date"]);
                        td1 = new Border();
                        td1.HorizontalAlignment =
                            System.Windows.HorizontalAlignment.Stretch;
                        txt = new TextBlock();
                        txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                        txt.Margin = new Thickness(2, 0, 0, 0);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The festival name is a single Run in Fonts.zch at SmallFontSize2, placed
                        // in the third cell with a small left margin.
                        Run headertxt1 = new Run();
                        headertxt1.Text = dr1[xrow]["FestivalValue"].ToString();
                        headertxt1.FontFamily = Fonts.zch;
                        headertxt1.FontSize = SmallFontSize2;
                        txt.Inlines.Add(headertxt1);
                        td1.Child = txt;
                        Grid.SetColumn(td1, 2);
                        Grid.SetRow(td1, headingIndex);
                        tdGrid.Children.Add(td1);

                        // Each festival takes one slot row. Until the slot is full, the loop goes
                        // on to the next row.
                        headingIndex++;
                        if (headingIndex < tdRow)
                        {
                            continue;
                        }

                        // The slot is full: it is added to ui, and the page column and slot
                        // counters advance together.
                        headingIndex = 0;
                        rowColumnIndex = rowColumnIndex + 1;
                        rowTotalIndex = rowTotalIndex + 1;
                        ui.Children.Add(tdGrid);
                        // The slot grid for the next column is built only if the page still has a
                        // column to the right.
                        if (rowColumnIndex < columnCount)
                        {
                            tdGrid = new Grid();
                            c2 = new ColumnDefinition();
                            c2.Width = new GridLength(20 * ScaleX);
                            tdGrid.ColumnDefinitions.Add(c2);
                            c2 = new ColumnDefinition();
                            c2.Width = new GridLength(25 * ScaleX);
                            tdGrid.ColumnDefinitions.Add(c2);
                            c2 = new ColumnDefinition();
                            c2.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[0]) - 45) * ScaleX);
                            tdGrid.ColumnDefinitions.Add(c2);
                            tdRow = Convert.ToInt32(columnRowPerColumn[rowTotalIndex]);
                            for (int cd = 0; cd < tdRow; cd++)
                            {
                                tdGrid.RowDefinitions.Add(new RowDefinition());
                            }

                            Grid.SetRow(tdGrid, rowIndex);
                            Grid.SetColumn(tdGrid, rowColumnIndex);
                        }

                        // Unless this slot ended the page, at the right edge or at MaxCols on the
                        // last page, the loop continues with the next row.
                        if (rowColumnIndex != columnCount && (pageNo != RowCount ||
                                                              rowColumnIndex != MaxCols))
                        {
                            continue;
                        }

                        // This page close runs for a slot filled by a festival entry. The drawing
                        // is the same as in the category heading and month header paths, so a
                        // change to page borders has to be made in all three.
                        Border pqrs1 = new Border();

                        pqrs1 = new Border();
                        pqrs1.BorderThickness = new Thickness(0, 0, 0, 1);
                        pqrs1.CornerRadius =
                            new CornerRadius(BorderRadius);
                        pqrs1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        pqrs1.HorizontalAlignment =
                            System.Windows.HorizontalAlignment.Stretch;
                        pqrs1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(pqrs1, 2);
                        Grid.SetColumn(pqrs1, rowColumnStart);
                        Grid.SetColumnSpan(pqrs1, rowColumnIndex);
                        ui.Children.Add(pqrs1);

                        pqrs1 = new Border();
                        pqrs1.BorderThickness = new Thickness(0, 0, 0, 1);
                        pqrs1.CornerRadius =
                            new CornerRadius(BorderRadius);
                        pqrs1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        pqrs1.HorizontalAlignment =
                            System.Windows.HorizontalAlignment.Stretch;
                        pqrs1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(pqrs1, 2);
                        Grid.SetColumn(pqrs1, rowColumnStart);
                        Grid.SetColumnSpan(pqrs1, rowColumnIndex);
                        ui.Children.Add(pqrs1);

                        pqrs1 = new Border();
                        pqrs1.BorderThickness = new Thickness(0, 0, 0, 1);
                        pqrs1.CornerRadius =
                            new CornerRadius(BorderRadius);
                        pqrs1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        pqrs1.HorizontalAlignment =
                            System.Windows.HorizontalAlignment.Stretch;
                        pqrs1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(pqrs1, rowIndex);
                        Grid.SetColumn(pqrs1, rowColumnStart);
                        Grid.SetColumnSpan(pqrs1, rowColumnIndex);
                        ui.Children.Add(pqrs1);

                        // Here the loop variable pqrs is a column index, and pqrs1 is the rule
                        // being drawn for that column.
                        for (int pqrs = rowColumnStart; pqrs < rowColumnIndex - 1;
                            pqrs++)
                        {
                            pqrs1 = new Border();
                            pqrs1.BorderThickness = new Thickness(1, 0, 0, 0);
                            pqrs1.BorderBrush =
                                new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            pqrs1.HorizontalAlignment =
                                System.Windows.HorizontalAlignment.Right;
                            pqrs1.VerticalAlignment =
                                System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(pqrs1, 2);
                            Grid.SetColumn(pqrs1, pqrs);
                            Grid.SetRowSpan(pqrs1, (rowIndex - 1));
                            ui.Children.Add(pqrs1);
                        }

                        // Without BordersEnabled, lines are drawn on the right edge of the last
                        // used column and the left edge of the first; with it, the frame below
                        // supplies the outer edges.
                        if (!BordersEnabled)
                        {
                            pqrs1 = new Border();
                            pqrs1.BorderThickness = new Thickness(1, 0, 0, 0);
                            pqrs1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            pqrs1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            pqrs1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(pqrs1, 2);
                            Grid.SetColumn(pqrs1, (rowColumnIndex - 1));
                            Grid.SetRowSpan(pqrs1, rowIndex + 1);
                            ui.Children.Add(pqrs1);

                            pqrs1 = new Border();
                            pqrs1.BorderThickness = new Thickness(1, 0, 0, 0);
                            pqrs1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            pqrs1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            pqrs1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(pqrs1, 2);
                            Grid.SetColumn(pqrs1, rowColumnStart);
                            Grid.SetRowSpan(pqrs1, rowIndex + 1);
                            ui.Children.Add(pqrs1);
                        }

                        // The frame Border gets a thickness, colour and rounded corners only when
                        // BordersEnabled is set.
                        var ppqrs = new Border();
                        if (BordersEnabled)
                        {
                            ppqrs.BorderThickness =
                                new Thickness(1, 1, 1, 1);
                            ppqrs.BorderBrush =
                                new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            ppqrs.CornerRadius =
                                new CornerRadius(BorderRadius);
                        }

                        ppqrs.Child = ui;
                        viewBox.Child = ppqrs;
                        pageGrid.Children.Add(viewBox);
                        Page.Children.Add(pageGrid);

                        // Once every slot is used, no following page is started here.
                        if (rowTotalIndex >= totalFitForPage)
                        {
                            // The slot counts add up to the rows drawn, so the last row fills the
                            // final slot and the loop simply runs out after this page.
                            continue;
                        }

                        // Page advance for the entry path, the same as in the heading path. Under
                        // alcy only PageNumber2 moves and MaxPages can end the layout; otherwise
                        // PageNumber moves as well, AddCurrentPage runs and a label is stored.
                        if (alcy)
                        {
                            if (MaxPages == PageNumber2)
                            {
                                return;
                            }

                            PageNumber2 = PageNumber2 + 1;
                        }
                        else
                        {
                            // AddCurrentPage runs before StartPage opens the next page, and
                            // PageNumber is advanced first so the label is stored under the new
                            // number.
                            PageNumber = PageNumber + 1;
                            AddCurrentPage();
                            PageNumber2 = PageNumber2 + 1;
                            PageLabels.Add(PageNumber,
                                PageLabelPrefix + "-[" + PageNumber2 + "]");
                        }

                        // pageNo counts the pages laid out. It is compared with RowCount to decide
                        // when the last-page limit MaxCols applies.
                        pageNo = pageNo + 1;
                        // The new page is opened with the same three steps as the first page,
                        // before any width or height is read from ScaleX, ScaleY, WidthScale or
                        // HeightScale.
                        StartPage();
                        BaseOffset = 0;
                        ComputeScale(pageWidth, pageHeight);
                        ui = new Grid();
                        ui.Width = pageWidth * WidthScale;
                        ui.Height = pageHeight * HeightScale;
                        for (int pqrs = 0; pqrs < columnCount; pqrs++)
                        {
                            c1 = new ColumnDefinition();
                            c1.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[pqrs])) * ScaleX);
                            ui.ColumnDefinitions.Add(c1);
                        }

                        pageGrid = new Grid();
                        pageGrid.RowDefinitions.Add(new RowDefinition());
                        pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                        viewBox = new System.Windows.Controls.Viewbox();
                        pageGrid.Margin = new Thickness(pageMarginLeft, pageMarginTop,
                            originalPrintMarginRight, originalPrintMarginBottom);
                        pageGrid.Width = pageWidth * WidthScale;
                        pageGrid.Height = pageHeight * HeightScale;
                        pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        Grid.SetRow(viewBox, 0);
                        Grid.SetColumn(viewBox, 0);
                        viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        viewBox.Stretch = Stretch.Uniform;
                        // rowIndex restarts so that the title rows are 0 and 1 and the content row
                        // is 2, the row index the closing rules assume.
                        rowIndex = -1;
                        ui.RowDefinitions.Add(new RowDefinition());
                        rowIndex++;
                        ui.RowDefinitions[rowIndex].Height = new GridLength(12 * ScaleY);
                        ui.RowDefinitions.Add(new RowDefinition());
                        rowIndex++;
                        ui.RowDefinitions[rowIndex].Height = new GridLength(12 * ScaleY);
                        headingText = "Important Festivals";
                        if (ChartType != 0 && ChartType != 11)
                        {
                            headingText = "Áeq[k ioZ";
                        }

                        if (ChartType != 0 && ChartType != 11)
                        {
                            txt = new TextBlock();
                            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(txt, (rowIndex - 1));
                            Grid.SetRowSpan(txt, 2);
                            Grid.SetColumn(txt, 0);
                            Grid.SetColumnSpan(txt, columnCount);
                            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            Run headertxt = new Run();
                            headertxt.FontSize = TitleFontSize;
                            headertxt.FontFamily = Fonts.zch;
                            headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            headertxt.FontWeight = System.Windows.FontWeights.Bold;
                            headertxt.Text = headingText;
                            txt.Inlines.Add(headertxt);
                            headertxt = new Run();
                            headertxt.FontSize = TitleFontSize - 4;
                            headertxt.FontFamily = Fonts.zdx;
                            headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            headertxt.FontWeight = System.Windows.FontWeights.Bold;
                            headertxt.Text = " (";
                            txt.Inlines.Add(headertxt);
                            headertxt = new Run();
                            headertxt.FontSize = TitleFontSize;
                            headertxt.FontFamily = Fonts.zch;
                            headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            headertxt.FontWeight = System.Windows.FontWeights.Bold;
                            headertxt.Text = string.Concat(p1.Year, Separator, p2.Year - 2000);
                            txt.Inlines.Add(headertxt);
                            headertxt = new Run();
                            headertxt.FontSize = TitleFontSize - 4;
                            headertxt.FontFamily = Fonts.zdx;
                            headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            headertxt.FontWeight = System.Windows.FontWeights.Bold;
                            headertxt.Text = ")";
                            txt.Inlines.Add(headertxt);
                            ui.Children.Add(txt);
                        }
                        else
                        {
                            txt = new TextBlock();
                            txt.FontSize = TitleFontSize;
                            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            txt.FontFamily = Fonts.zdx;
                            txt.FontWeight = System.Windows.FontWeights.Bold;
                            Grid.SetRow(txt, (rowIndex - 1));
                            Grid.SetRowSpan(txt, 2);
                            Grid.SetColumn(txt, 0);
                            Grid.SetColumnSpan(txt, columnCount);
                            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            txt.Text = headingText + " (" + p1.Year + "-" + (p2.Year - 2000) + ")";
                            ui.Children.Add(txt);
                        }

                        ui.RowDefinitions.Add(new RowDefinition());
                        rowIndex++;

                        // This is the first slot of the new page, with cells of 15 and 30 units
                        // plus the name cell. Its row count comes from the next entry of
                        // columnRowPerColumn.
                        tdGrid = new Grid();
                        c2 = new ColumnDefinition();
                        c2.Width = new GridLength(15 * ScaleX);
                        tdGrid.ColumnDefinitions.Add(c2);
                        c2 = new ColumnDefinition();
                        c2.Width = new GridLength(30 * ScaleX);
                        tdGrid.ColumnDefinitions.Add(c2);
                        c2 = new ColumnDefinition();
                        c2.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[0]) - 45) * ScaleX);
                        tdGrid.ColumnDefinitions.Add(c2);
                        // rowTotalIndex was advanced before the page closed, so this reads the
                        // slot that follows the one just finished.
                        tdRow = Convert.ToInt32(columnRowPerColumn[rowTotalIndex]);
                        for (int pqrs = 0; pqrs < tdRow; pqrs++)
                        {
                            tdGrid.RowDefinitions.Add(new RowDefinition());
                        }

                        Grid.SetRow(tdGrid, rowIndex);
                        Grid.SetColumn(tdGrid, 0);
                        // Resetting the column to 0 puts every slot of the new page from the left
                        // edge onward, unlike the first page's offset start.
                        rowColumnIndex = 0;
                        rowColumnStart = rowColumnIndex;
                        // The entry path ends here in every case. Only the month header path goes
                        // on to the shared add below.
                        continue;
                    }

                    // This is reached only after a month header. The header cell is added at
                    // headingIndex and uses one slot row, matching the marker row it was counted
                    // as in tblCount.
                    tdGrid.Children.Add(td1);
                    headingIndex++;
                    // A month header that fills the last row of a slot triggers the same roll-over
                    // and page-close sequence as the other two paths.
                    if (headingIndex >= tdRow)
                    {
                        headingIndex = 0;
                        rowColumnIndex = rowColumnIndex + 1;
                        rowTotalIndex = rowTotalIndex + 1;
                        ui.Children.Add(tdGrid);
                        // The next slot is prepared only while the page has columns left;
                        // otherwise the page close and next page below provide it.
                        if (rowColumnIndex < columnCount)
                        {
                            tdGrid = new Grid();
                            c2 = new ColumnDefinition();
                            c2.Width = new GridLength(20 * ScaleX);
                            tdGrid.ColumnDefinitions.Add(c2);
                            c2 = new ColumnDefinition();
                            c2.Width = new GridLength(25 * ScaleX);
                            tdGrid.ColumnDefinitions.Add(c2);
                            c2 = new ColumnDefinition();
                            c2.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[0]) - 45) * ScaleX);
                            tdGrid.ColumnDefinitions.Add(c2);
                            tdRow = Convert.ToInt32(columnRowPerColumn[rowTotalIndex]);
                            for (int cd = 0; cd < tdRow; cd++)
                            {
                                tdGrid.RowDefinitions.Add(new RowDefinition());
                            }

                            Grid.SetRow(tdGrid, rowIndex);
                            Grid.SetColumn(tdGrid, rowColumnIndex);
                        }

                        // This page close follows a month header. It uses the same test as the
                        // other paths, with the right edge or MaxCols on the last page.
                        if (rowColumnIndex == columnCount || (pageNo == RowCount &&
                                                              rowColumnIndex == MaxCols))
                        {
                            Border pqrs2 = new Border();

                            pqrs2 = new Border();
                            pqrs2.BorderThickness = new Thickness(0, 0, 0, 1);
                            pqrs2.CornerRadius =
                                new CornerRadius(BorderRadius);
                            pqrs2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            pqrs2.HorizontalAlignment =
                                System.Windows.HorizontalAlignment.Stretch;
                            pqrs2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                            Grid.SetRow(pqrs2, 2);
                            Grid.SetColumn(pqrs2, rowColumnStart);
                            Grid.SetColumnSpan(pqrs2, rowColumnIndex);
                            ui.Children.Add(pqrs2);

                            pqrs2 = new Border();
                            pqrs2.BorderThickness = new Thickness(0, 0, 0, 1);
                            pqrs2.CornerRadius =
                                new CornerRadius(BorderRadius);
                            pqrs2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            pqrs2.HorizontalAlignment =
                                System.Windows.HorizontalAlignment.Stretch;
                            pqrs2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            Grid.SetRow(pqrs2, 2);
                            Grid.SetColumn(pqrs2, rowColumnStart);
                            Grid.SetColumnSpan(pqrs2, rowColumnIndex);
                            ui.Children.Add(pqrs2);

                            pqrs2 = new Border();
                            pqrs2.BorderThickness = new Thickness(0, 0, 0, 1);
                            pqrs2.CornerRadius =
                                new CornerRadius(BorderRadius);
                            pqrs2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            pqrs2.HorizontalAlignment =
                                System.Windows.HorizontalAlignment.Stretch;
                            pqrs2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            Grid.SetRow(pqrs2, rowIndex);
                            Grid.SetColumn(pqrs2, rowColumnStart);
                            Grid.SetColumnSpan(pqrs2, rowColumnIndex);
                            ui.Children.Add(pqrs2);

                            // The same column separators as in the other closing paths: right-edge
                            // lines for every used column except the last.
                            for (int col = rowColumnStart; col < rowColumnIndex - 1; col++)
                            {
                                pqrs2 = new Border();
                                pqrs2.BorderThickness = new Thickness(1, 0, 0, 0);
                                pqrs2.BorderBrush =
                                    new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                pqrs2.HorizontalAlignment =
                                    System.Windows.HorizontalAlignment.Right;
                                pqrs2.VerticalAlignment =
                                    System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(pqrs2, 2);
                                Grid.SetColumn(pqrs2, col);
                                Grid.SetRowSpan(pqrs2, rowIndex - 1);
                                ui.Children.Add(pqrs2);
                            }

                            // The outer edge lines are drawn only when the page frame is off, so
                            // the edges are never drawn twice.
                            if (!BordersEnabled)
                            {
                                pqrs2 = new Border();
                                pqrs2.BorderThickness = new Thickness(1, 0, 0, 0);
                                pqrs2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                pqrs2.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                pqrs2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(pqrs2, 2);
                                Grid.SetColumn(pqrs2, rowColumnIndex - 1);
                                Grid.SetRowSpan(pqrs2, rowIndex + 1);
                                ui.Children.Add(pqrs2);

                                pqrs2 = new Border();
                                pqrs2.BorderThickness = new Thickness(1, 0, 0, 0);
                                pqrs2.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                pqrs2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                pqrs2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                                Grid.SetRow(pqrs2, 2);
                                Grid.SetColumn(pqrs2, rowColumnStart);
                                Grid.SetRowSpan(pqrs2, rowIndex + 1);
                                ui.Children.Add(pqrs2);
                            }

                            // The same framing and nesting as the other two closing paths.
                            var pageBorder = new Border();
                            if (BordersEnabled)
                            {
                                pageBorder.BorderThickness =
                                    new Thickness(1, 1, 1, 1);
                                pageBorder.BorderBrush =
                                    new SolidColorBrush(ChartData.ChartColors.BorderColor);
                                pageBorder.CornerRadius =
                                    new CornerRadius(BorderRadius);
                            }

                            pageBorder.Child = ui;
                            viewBox.Child = pageBorder;
                            pageGrid.Children.Add(viewBox);
                            Page.Children.Add(pageGrid);

                            // Because the slot counts add up to the rows drawn, this test keeps an
                            // empty page from being started after the final slot.
                            if (rowTotalIndex < totalFitForPage)
                            {
                                // The same page-limit rule as in the other paths: under alcy,
                                // reaching MaxPages returns from the method.
                                if (alcy)
                                {
                                    if (MaxPages == PageNumber2)
                                    {
                                        return;
                                    }

                                    PageNumber2 = PageNumber2 + 1;
                                }
                                else
                                {
                                    PageNumber = PageNumber + 1;
                                    AddCurrentPage();
                                    PageNumber2 = PageNumber2 + 1;
                                    PageLabels.Add(PageNumber,
                                        PageLabelPrefix + "-[" + PageNumber2 + "]");
                                }

                                // The next page follows the same setup as in the other two paths:
                                // a new ui with 12 * ScaleY title rows, the title, the content
                                // row, and a first slot at column 0.
                                pageNo = pageNo + 1;
                                StartPage();
                                BaseOffset = 0;
                                ComputeScale(pageWidth, pageHeight);
                                ui = new Grid();
                                ui.Width = pageWidth * WidthScale;
                                ui.Height = pageHeight * HeightScale;
                                for (int cd = 0; cd < columnCount; cd++)
                                {
                                    c1 = new ColumnDefinition();
                                    c1.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[cd])) * ScaleX);
                                    ui.ColumnDefinitions.Add(c1);
                                }

                                pageGrid = new Grid();
                                pageGrid.RowDefinitions.Add(new RowDefinition());
                                pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                                viewBox = new System.Windows.Controls.Viewbox();
                                pageGrid.Margin = new Thickness(pageMarginLeft, pageMarginTop,
                                    originalPrintMarginRight, originalPrintMarginBottom);
                                pageGrid.Width = pageWidth * WidthScale;
                                pageGrid.Height = pageHeight * HeightScale;
                                pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                                Grid.SetRow(viewBox, 0);
                                Grid.SetColumn(viewBox, 0);
                                viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                viewBox.Stretch = Stretch.Uniform;
                                // rowIndex returns to 2 by the end of this setup, the content row
                                // that the slot grids and rules use.
                                rowIndex = -1;
                                ui.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;
                                ui.RowDefinitions[rowIndex].Height = new GridLength(12 * ScaleY);
                                ui.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;
                                ui.RowDefinitions[rowIndex].Height = new GridLength(12 * ScaleY);
                                headingText = "Important Festivals";
                                if (ChartType != 0 && ChartType != 11)
                                {
                                    headingText = "Áeq[k ioZ";
                                }

                                if (ChartType != 0 && ChartType != 11)
                                {
                                    txt = new TextBlock();
                                    txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    Grid.SetRow(txt, (rowIndex - 1));
                                    Grid.SetRowSpan(txt, 2);
                                    Grid.SetColumn(txt, 0);
                                    Grid.SetColumnSpan(txt, columnCount);
                                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    Run headertxt = new Run();
                                    headertxt.FontSize = TitleFontSize;
                                    headertxt.FontFamily = Fonts.zch;
                                    headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                    headertxt.Text = headingText;
                                    txt.Inlines.Add(headertxt);
                                    headertxt = new Run();
                                    headertxt.FontSize = TitleFontSize - 4;
                                    headertxt.FontFamily = Fonts.zdx;
                                    headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                    headertxt.Text = " (";
                                    txt.Inlines.Add(headertxt);
                                    headertxt = new Run();
                                    headertxt.FontSize = TitleFontSize;
                                    headertxt.FontFamily = Fonts.zch;
                                    headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                    headertxt.Text = string.Concat(p1.Year, Separator, p2.Year - 2000);
                                    txt.Inlines.Add(headertxt);
                                    headertxt = new Run();
                                    headertxt.FontSize = TitleFontSize - 4;
                                    headertxt.FontFamily = Fonts.zdx;
                                    headertxt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    headertxt.FontWeight = System.Windows.FontWeights.Bold;
                                    headertxt.Text = ")";
                                    txt.Inlines.Add(headertxt);
                                    ui.Children.Add(txt);
                                }
                                else
                                {
                                    txt = new TextBlock();
                                    txt.FontSize = TitleFontSize;
                                    txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                                    txt.FontFamily = Fonts.zdx;
                                    txt.FontWeight = System.Windows.FontWeights.Bold;
                                    Grid.SetRow(txt, (rowIndex - 1));
                                    Grid.SetRowSpan(txt, 2);
                                    Grid.SetColumn(txt, 0);
                                    Grid.SetColumnSpan(txt, columnCount);
                                    txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                    txt.Text = headingText + " (" + p1.Year + "-" + (p2.Year - 2000) + ")";
                                    ui.Children.Add(txt);
                                }

                                ui.RowDefinitions.Add(new RowDefinition());
                                rowIndex++;

                                // The new page's first slot uses the 15 and 30 unit fixed cells,
                                // like the later pages opened from the other paths.
                                tdGrid = new Grid();
                                c2 = new ColumnDefinition();
                                c2.Width = new GridLength(15 * ScaleX);
                                tdGrid.ColumnDefinitions.Add(c2);
                                c2 = new ColumnDefinition();
                                c2.Width = new GridLength(30 * ScaleX);
                                tdGrid.ColumnDefinitions.Add(c2);
                                c2 = new ColumnDefinition();
                                c2.Width = new GridLength((Convert.ToInt32(columnRowPerColumn1[0]) - 45) * ScaleX);
                                tdGrid.ColumnDefinitions.Add(c2);
                                tdRow = Convert.ToInt32(columnRowPerColumn[rowTotalIndex]);
                                for (int cd = 0; cd < tdRow; cd++)
                                {
                                    tdGrid.RowDefinitions.Add(new RowDefinition());
                                }

                                Grid.SetRow(tdGrid, rowIndex);
                                Grid.SetColumn(tdGrid, 0);
                                // Like the other paths, the new page starts at column 0, and
                                // rowColumnStart follows it for the rules.
                                rowColumnIndex = 0;
                                rowColumnStart = rowColumnIndex;
                            }
                        }
                    }
                }
            }

            // Calc Page setup End
            DallaRa.GlobalFunction.ActiveSet = null;
        }

        #endregion
    }
}

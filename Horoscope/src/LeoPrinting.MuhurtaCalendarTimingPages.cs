/*
 * Builds paged WPF timing tables for one muhurta subcategory, fixed here at category 20, subindex
 * 1. BuildCalendarPage looks up that subcategory's stored from/to codes, turns them into array
 * indexes and passes them, with the place and the StartDate–EndDate range, to ParseInputSet as one
 * comma-joined string. It then walks dateTable one date at a time, takes that day's time slots and
 * records from muhurtaProcess, and writes one row per date across ten columns. A day that crosses
 * a nakshatra boundary gets a second row, written on the next pass or after the loop. Each grid
 * takes 48 rows; a full one is titled, ruled and added to Page before a fresh grid starts.
 * OptCalanderMode is held at 1 while rows are built and put back before any return that follows
 * that change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections;
using System.Data;
using Microsoft.Win32;
using System.IO.Ports;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Printing;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using DallaRa;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws every page of the table. left and top go through ScaleLeftMargin and
        /// ScaleTopMargin, while right and bottom are used as given. pageWidth and pageHeight,
        /// multiplied by WidthScale and HeightScale, size both the outer frame and the inner table
        /// grid. Nothing is returned: each filled grid is added to Page, and full pages also go
        /// through AddCurrentPage, PageNumber and PageLabels unless LimitPages is set.
        /// </summary>
        private void BuildCalendarPage(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // These receive the outputs of CallAfterCalanderChange for each date. Only calendarDay
            // and calendarMonth are drawn; the other parts are written by that call and then left
            // alone.
            int calendarDay = default, calendarPart1 = default, calendarPart2 = default, calendarMonth = default, calendarPart3 = default;
            // left, right and bottom are copied once because the same margins are applied again
            // each time a new page grid is built inside the loop.
            double leftEdge = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // This return comes before OptCalanderMode or any page state is touched, so there is
            // nothing to put back on this path.
            if (IsDisabled)
            {
                return;
            }
            // Each page starts with the same three steps: StartPage, a zero BaseOffset, then
            // SetPageScale. The margin, font and column values below read ColumnScale, RowScale,
            // WidthScale and HeightScale only after these steps, and the same order is repeated
            // for every new page.
            StartPage();
            BaseOffset = 0;
            SetPageScale(pageWidth, pageHeight);
            double leftMargin = ScaleLeftMargin(leftEdge);
            double topMargin = ScaleTopMargin(top);
            // The smaller of the two scales is used so text still fits whichever way the page is
            // squeezed. For example, ColumnScale 1.2 and RowScale 0.9 give fontScale 0.9.
            double fontScale = ColumnScale;
            if (ColumnScale > RowScale)
            {
                fontScale = RowScale;
            }
            // Each size is cut to a whole number by the int cast. With BaseSize 10, Padding 0 and
            // fontScale 0.9, SmallFontSize2 is (int)(11 × 0.9) = 9 and CellFontSize is (int)(9 ×
            // 0.9) = 8. The smaller CellFontSize is used later for the bracket and comma runs in
            // the lagna column.
            SmallFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
            TitleFontSize = (int)((HeaderSize + 1 + Padding) * fontScale);
            TitleFontSize2 = (int)((SubHeaderSize + Padding) * fontScale);
            CellFontSize = (int)((BaseSize - 1 + Padding) * fontScale);
            TextBlock textBlock; int row = -1;
            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Vertical;
            stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
            // pageGrid is the outer frame that carries the page margins. Its single cell holds a
            // Viewbox with Uniform stretch, which scales contentGrid to fit without changing its
            // aspect ratio.
            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The left and top margins are the scaled values, while the right and bottom margins
            // are the raw arguments.
            Viewbox viewbox = new Viewbox(); pageGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin); pageGrid.Width = pageWidth * WidthScale;
            pageGrid.Height = pageHeight * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Uniform;
            // fromIndex and toIndex stay 0 when the stored code matches no entry in its array.
            byte category = 0; byte subCategory = 0; byte fromIndex = 0; byte toIndex = 0;

            // These are lookup lists. The position of the stored ToTime code in this array becomes
            // toIndex; for example, "SS" is at position 8 and "SR" is at 25. There are 26 entries,
            // so every index fits in a byte.
            string[] toTimeCodes = { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", 
                "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8",
                "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR"};
            // This array has its own order, so the same code can give different indexes in the two
            // lists. "SR+2" gives fromIndex 2, and "SS-8" gives 9 here but 0 in toTimeCodes.
            string[] fromTimeCodes = { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8",
                "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS",
                "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };

            // The birth-set latitude, longitude and zone are each formatted by LatLongToStrMuhurat
            // and joined with commas. category and subCategory are fixed here, and the same values
            // drive the access query and the subcategory lookup below.
            string location = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() +
                "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat(); string inputSet; category = 20; subCategory = 1;
            // The input string starts as "0,<category>,<subCategory>,<lat>,<long>,<zone>,0,<start
            // date>,<end date>," and ends with a comma, so the indexes appended below become
            // fields of their own.
            inputSet = "0," + category + "," + subCategory + "," + location + ",0," + StartDate.DateToStr() + "," + EndDate.DateToStr() + ",";
            // Only the first returned row is read. At least one MuhurthaAccess row must exist for
            // this category and subindex; otherwise Rows[0] throws.
            System.Data.DataTable table = DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + category + " and SubIndex=" + subCategory, "LeoMaster", true);

            // The first matching code wins and the search stops there, so a code listed twice in
            // an array always maps to its earlier position.
            for (int i = 0; i < fromTimeCodes.Length; i++)
            {
                if (table.Rows[0]["FromTime"].ToString() == fromTimeCodes[i])
                {
                    fromIndex = (byte)i;
                    break;
                }
            }

            // The same first-match lookup is done for ToTime against toTimeCodes.
            for (int j = 0; j < toTimeCodes.Length; j++)
            {
                if (table.Rows[0]["ToTime"].ToString() == toTimeCodes[j])
                {
                    toIndex = (byte)j;
                    break;
                }
            }
            // This gives, for example, "...,2,8," when FromTime is "SR+2" and ToTime is "SS".
            inputSet = inputSet + fromIndex + "," + toIndex + ",";
            // A fixed run of fields follows, ending with the birth-set City between "##" markers
            // and a final "S". ParseInputSet receives the finished string once, and nothing later
            // in this method rebuilds it.
            inputSet = inputSet + ("-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S"); ParseInputSet(inputSet);
            // table is reused: it now holds the subcategory list for ChartType and this category.
            // The name of the first row whose SubIndex equals subCategory appears in every page
            // title, and at least one such row must exist.
            table = new System.Data.DataTable();
            DallaRa.GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref table, category);
            DataRow[] rows = table.Select("SubIndex=" + subCategory); string subCategoryName = rows[0]["SubCategory"].ToString();
            // Both lookups return arrays. pakshaNames is read at indexes 0 and 1, and tithiNames
            // at 14 and 15, in the month/tithi text below.
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("TablesPakshaNm"), ref LanguageManager);
            string[] tithiNames = GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PanchKaranTithiNm3"), ref LanguageManager);
            // The ten column widths add up to 640 units multiplied by ColumnScale. In order, the
            // columns hold: date, weekday, month and tithi, calendar date, nakshatra, moon sign,
            // sun sign, rekha text, time range, and lagna list.
            Grid contentGrid = new Grid(); contentGrid.Width = pageWidth * WidthScale; contentGrid.Height = pageHeight * HeightScale;
            ColumnDefinition column = new ColumnDefinition(); column.Width = new GridLength(40d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(25d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(50d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(40d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(30d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(38d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(38d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(79d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(50d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(250d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
            // columnCount must stay equal to the number of column definitions and the number of
            // header labels. With 48 rows, rows 0–1 hold the title, row 2 the header, and rows
            // 3–47 give 45 data rows per page.
            int columnCount = 10; int rowCount = 48;
            // A plain RowDefinition is one star high, so all rows except row 2 share whatever
            // height remains in the grid equally.
            for (int r = 0; r < rowCount; r++)
            {
                contentGrid.RowDefinitions.Add(new RowDefinition());
            }
            // yearText is replaced before any title is drawn, so this starting value is never
            // shown on its own.
            string yearText = StartDate.Year.ToString();
            Border border = new Border();
            // Only the header row gets a fixed height; the data rows stay proportional.
            contentGrid.RowDefinitions[2].Height = new GridLength(20d * RowScale);
            // Latitudes holds the ten header labels in column order, each taken from a language
            // string. The label for column 2 joins two strings with Separator, and the labels for
            // columns 5 and 6 each join two strings directly.
            Latitudes = new string[] {GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PrnPanchRpt4"), ref LanguageManager)[0], GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Day1"), ref LanguageManager)[0],
            GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Mah"), ref LanguageManager)[0]+Separator+GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Tithi"), ref LanguageManager)[0], GlobalState.ExpandTemplateSegments(LanguageManager.GetString("PanchRpt3OptNm"), ref LanguageManager)[2],GlobalState.ExpandTemplateSegments(LanguageManager.GetString("tPlanetDegree"), ref LanguageManager)[5],
            GlobalState.ExpandTemplateSegments(LanguageManager.GetString("AstroPlanetNm3"), ref LanguageManager)[2]+GlobalState.ExpandTemplateSegments(LanguageManager.GetString("tPlanetDegree"), ref LanguageManager)[3], GlobalState.ExpandTemplateSegments(LanguageManager.GetString("AstroPlanetNm3"), ref LanguageManager)[1]+GlobalState.ExpandTemplateSegments(LanguageManager.GetString("tPlanetDegree"), ref LanguageManager)[3], GlobalState.ExpandTemplateSegments(LanguageManager.GetString("MuOptSpecialChk"), ref LanguageManager)[0],
            GlobalState.ExpandTemplateSegments(LanguageManager.GetString("Time"), ref LanguageManager)[0],GlobalState.ExpandTemplateSegments(LanguageManager.GetString("AstroChartTypeNm"), ref LanguageManager)[1] };
            // Each label goes into row 2 of its own column, in bold and in the primary colour.
            for (byte headerIndex = 0; headerIndex < Latitudes.Length; headerIndex++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 2);
                Grid.SetColumn(textBlock, headerIndex);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = Latitudes[headerIndex];
                contentGrid.Children.Add(textBlock);
            }
            // A 1-unit rule along the bottom of the header row spans all ten columns.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, columnCount);
            contentGrid.Children.Add(border);
            // date is one DtType that is refilled from each dateTable row with StrToDtType, rather
            // than a new object per row.
            string text = ""; DtType date = new DtType();
            int tithiNumber = 0; int lastNakshatra = 0; int lastLagna = 0;
            _VivahArray vivahArray = new _VivahArray();
            Panchang panchang = new Panchang();
            // The current OptCalanderMode is saved so it can be put back, and it is set to 1 for
            // the CallAfterCalanderChange calls on every date.
            byte savedCalendarMode = DallaRa.GlobalFunction.OptCalanderMode; int calendarMode = 0;
            DallaRa.GlobalFunction.OptCalanderMode = 1;
            // firstRow is where the vertical column rules start (the header row), and row is the
            // next free data row, beginning at 3.
            int firstRow = 2; row = 3;
            // The five lists filled for each day run in parallel: entry i of nakshatraList,
            // rekhaList, moonSigns, sunSigns and timeRanges all describe the i-th nakshatra span
            // of that day.
            ArrayList nakshatraList = new ArrayList(); ArrayList rekhaList = new ArrayList(); ArrayList extraList1 = new ArrayList(); ArrayList extraList2 = new ArrayList();
            ArrayList moonSigns = new ArrayList(); ArrayList sunSigns = new ArrayList(); ArrayList timeRanges = new ArrayList();
            // These suffixes follow a time in the lagna column. ChartType 0 gives "From" and
            // "Upto"; any other ChartType keeps the other pair of literals.
            string fromText = "ckn"; string uptoText = "rd"; string suffix = ""; string timeText = "";
            if (ChartType == 0)
            {
                fromText = "From"; uptoText = "Upto";
            }
            else
            {
                fromText = "ckn"; uptoText = "rd";
            }
            // lagnaBlock outlives a single loop pass. When a day splits into two spans, the block
            // for the second span is kept here unplaced until the continuation row positions it.
            TextBlock lagnaBlock = new TextBlock();
            // startYear and endYear make up the title's year text. startYear comes from the first
            // date on the page and endYear from the most recent date written.
            string endTime = ""; string startTime = ""; int startYear = 0; int endYear = 0; startYear = StartDate.Year;
            int lastMoonSign = -1; string moonSignText = ""; int borderColumn; int newRow; byte headerColumn; int timeRow; int lagnaBlockCount;
            int rowIndex; int lagnaRow; int borderColumn2; int newRow2; byte headerColumn2; int borderColumn3;
            Run run;
            // rowIndex is also changed inside the body: a continuation row steps it back by one so
            // the next date is not skipped.
            for (rowIndex = 0; rowIndex < dateTable.Rows.Count; rowIndex++)
            {
                // A thin guide line goes on top of every fifth data row, at rows 3, 8, 13 and so
                // on up to 43. For row 8, (8 − 3) % 5 is 0, so the line is drawn; row 48 is left
                // out because it is past the grid.
                if ((row - 3) % 5 == 0 && row > 0 && row < rowCount)
                {
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 0.5);
                    border.CornerRadius = new CornerRadius(BorderRadius);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.GuideLineColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(border, row);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, columnCount);
                    contentGrid.Children.Add(border);
                }
                // The grid is full (row reached 48). It is finished with its title and rules and
                // sent out before the current date, or the pending continuation row, is written
                // onto a new grid.
                if (row >= rowCount)
                {
                    // When the page covers two years the title shows both, for example "2023
                    // <Separator> 2024"; otherwise it shows one year.
                    if (startYear != endYear)
                    {
                        yearText = startYear + " " + Separator + " " + endYear.ToString();
                    }
                    else
                    {
                        yearText = startYear.ToString();
                    }
                    textBlock = new TextBlock();
                    textBlock.FontSize = TitleFontSize;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    textBlock.FontFamily = Fonts.MainFont;
                    textBlock.FontWeight = FontWeights.Bold;
                    // The title spans rows 0–1 and all ten columns, and combines the subcategory
                    // name, TitleSuffix and the year text.
                    Grid.SetRow(textBlock, 0);
                    Grid.SetRowSpan(textBlock, 2);
                    Grid.SetColumn(textBlock, 0);
                    Grid.SetColumnSpan(textBlock, columnCount);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Text = subCategoryName + TitleSuffix + " " + yearText;
                    contentGrid.Children.Add(textBlock);
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.CornerRadius = new CornerRadius(BorderRadius);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border, 1);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, columnCount);
                    contentGrid.Children.Add(border);
                    // Each column gets a thin rule on its right edge, running from the header row
                    // down through the data rows.
                    for (borderColumn = 0; borderColumn < columnCount; borderColumn++)
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(0.5, 0, 0, 0);
                        border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        border.HorizontalAlignment = HorizontalAlignment.Right;
                        border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(border, firstRow);
                        Grid.SetColumn(border, borderColumn);
                        Grid.SetRowSpan(border, row);
                        contentGrid.Children.Add(border);
                    }
                    // Heavier 1-unit rules are drawn on the right edge of the last column and the
                    // left edge of the first.
                    border = new Border();
                    border.BorderThickness = new Thickness(1, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Right;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstRow);
                    Grid.SetColumn(border, columnCount - 1);
                    Grid.SetRowSpan(border, row + 1);
                    contentGrid.Children.Add(border);
                    border = new Border();
                    border.BorderThickness = new Thickness(1, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Left;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstRow);
                    Grid.SetColumn(border, 0);
                    Grid.SetRowSpan(border, row + 1);
                    contentGrid.Children.Add(border);
                    // A closing rule is drawn under the bottom row.
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border, row);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, columnCount);
                    contentGrid.Children.Add(border);
                    // The finished table goes into the Viewbox, the Viewbox into the frame, and
                    // the frame into Page.
                    viewbox.Child = contentGrid;
                    pageGrid.Children.Add(viewbox);
                    Page.Children.Add(pageGrid);
                    // With LimitPages set, pages are counted only in PageNumber2, and no page is
                    // passed to AddCurrentPage or labelled.
                    if (LimitPages)
                    {
                        // Once MaxPages pages have been counted, ActiveSet is cleared and the
                        // calendar mode put back before returning. The grid just added to Page is
                        // the last one produced.
                        if (MaxPages == PageNumber2)
                        {
                            GlobalFunction.ActiveSet = null;
                            DallaRa.GlobalFunction.OptCalanderMode = savedCalendarMode;
                            return;
                        }
                        // PageNumber2 advances only when the limit is not yet reached, so with
                        // MaxPages 3 the fourth full page ends the run.
                        PageNumber2++;
                    }
                    else
                    {
                        // Without a page limit, the page is handed to AddCurrentPage under a new
                        // PageNumber.
                        PageNumber++;
                        AddCurrentPage();
                        PageNumber2++;
                        // The label pairs the new PageNumber with PageLabelPrefix and the running
                        // PageNumber2 in "-[n]" form; for example, the third page gets
                        // "<prefix>-[3]".
                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                    }
                    // The new page repeats the setup from the top of the method: scale, margins,
                    // font sizes, a ten-column 48-row grid, the frame with its Viewbox, the header
                    // row and the header rule.
                    StartPage();
                    BaseOffset = 0;
                    SetPageScale(pageWidth, pageHeight);
                    leftMargin = ScaleLeftMargin(leftEdge);
                    topMargin = ScaleTopMargin(top);
                    fontScale = ColumnScale;
                    if (ColumnScale > RowScale)
                    {
                        fontScale = RowScale;
                    }
                    SmallFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                    TitleFontSize = (int)((HeaderSize + 1 + Padding) * fontScale);
                    TitleFontSize2 = (int)((SubHeaderSize + Padding) * fontScale);
                    CellFontSize = (int)((BaseSize - 1 + Padding) * fontScale);
                    contentGrid = new Grid(); contentGrid.Width = pageWidth * WidthScale; contentGrid.Height = pageHeight * HeightScale;
                    column = new ColumnDefinition(); column.Width = new GridLength(40d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(25d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(50d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(40d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(30d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(38d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(38d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(79d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(50d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(250d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    for (newRow = 0; newRow < rowCount; newRow++)
                    {
                        contentGrid.RowDefinitions.Add(new RowDefinition());
                    }
                    stackPanel = new StackPanel();
                    stackPanel.Orientation = Orientation.Vertical;
                    stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
                    pageGrid = new Grid();
                    pageGrid.RowDefinitions.Add(new RowDefinition());
                    pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    viewbox = new Viewbox(); pageGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin); pageGrid.Width = pageWidth * WidthScale;
                    pageGrid.Height = pageHeight * HeightScale;
                    pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                    Grid.SetRow(viewbox, 0);
                    Grid.SetColumn(viewbox, 0);
                    viewbox.HorizontalAlignment = HorizontalAlignment.Left;
                    viewbox.Stretch = Stretch.Uniform;
                    contentGrid.RowDefinitions[2].Height = new GridLength(20d * RowScale);
                    for (headerColumn = 0; headerColumn < Latitudes.Length; headerColumn++)
                    {
                        textBlock = new TextBlock();
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        textBlock.FontFamily = Fonts.MainFont;
                        textBlock.FontWeight = FontWeights.Bold;
                        Grid.SetRow(textBlock, 2);
                        Grid.SetColumn(textBlock, headerColumn);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Text = Latitudes[headerColumn];
                        contentGrid.Children.Add(textBlock);
                    }
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.CornerRadius = new CornerRadius(BorderRadius);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border, 2);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, columnCount);
                    contentGrid.Children.Add(border);
                    // Row numbering restarts under the header. startYear is taken from the date at
                    // rowIndex, which is the date about to be written.
                    firstRow = 2; row = 3;
                    date.StrToDtType(dateTable.Rows[rowIndex][0].ToString());
                    startYear = date.Year;
                }

                // A split day from the previous pass still has its second span to write. That span
                // gets its own row, using entry 1 of each parallel list and the kept lagnaBlock.
                // Columns 0–3 are left blank, and any entries past index 1 are not drawn.
                if (nakshatraList.Count > 1)
                {
                    // lagnaBlock was built during the previous date's lagna pass and is only
                    // placed now that its row is known.
                    Grid.SetRow(lagnaBlock, row);
                    Grid.SetColumn(lagnaBlock, 9);
                    contentGrid.Children.Add(lagnaBlock);
                    textBlock = new TextBlock(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 4);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = nakshatraList[1].ToString();
                    contentGrid.Children.Add(textBlock);
                    textBlock = new TextBlock(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 5);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = moonSigns[1].ToString();
                    contentGrid.Children.Add(textBlock);
                    textBlock = new TextBlock(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 6);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = sunSigns[1].ToString();
                    contentGrid.Children.Add(textBlock);
                    textBlock = new TextBlock(); Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 7); textBlock.Margin = new Thickness(6, 0, 0, 0);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                    textBlock.Text = rekhaList[1].ToString(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    contentGrid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.FontSize = SmallFontSize2;
                    textBlock.FontFamily = Fonts.MainFont; textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 8);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.Text = timeRanges[1].ToString();
                    contentGrid.Children.Add(textBlock);
                    // Clearing nakshatraList stops this branch from running again. Stepping
                    // rowIndex back cancels the loop's increment. For example, after date 4
                    // splits, the next pass (rowIndex 5) writes the continuation row, sets
                    // rowIndex to 4, and the increment brings date 5 up on the following pass.
                    row++; nakshatraList.Clear();
                    rowIndex--;
                    continue;
                }

                // Column 0 of dateTable is the date text and column 1 the weekday index. Columns 2
                // and 3, read further down, hold the day's start and end times.
                date.StrToDtType(dateTable.Rows[rowIndex][0].ToString());
                endYear = date.Year;
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                textBlock.Margin = new Thickness(0, 0, 4, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                // The day number is followed by the month name from MonthNames, which is
                // zero-based, so month 1 uses index 0.
                textBlock.Text = date.Day + " " + MonthNames[date.Month - 1] + " "; contentGrid.Children.Add(textBlock); textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 1);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                // The weekday index in column 1 is used directly as an index into WeekdayNames.
                textBlock.Text = WeekdayNames[System.Convert.ToInt32(dateTable.Rows[rowIndex][1])];
                contentGrid.Children.Add(textBlock);
                // For this date's index, CallFillTime returns the slot table along with timeBuffer
                // (a flag per slot) and timeIndexes. SetRecForMuArr returns the record index whose
                // Tithi and Mah fill columns 2 and 3. dayIndex is passed again to every
                // ShowTimesKundli call below.
                bestTimeIndex = 0; dayIndex = rowIndex; timeTable = muhurtaProcess.CallFillTime(dayIndex, out timeBuffer, out timeIndexes); recordResult = muhurtaProcess.SetRecForMuArr(2, dayIndex, 0);
                text = "";
                // tithiNumber is Tithi reduced against 15 by FloorRemainderFloat, then cast to
                // byte. It is shown after the paksha name in every case except the two named days.
                tithiNumber = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Tithi, 15);
                // Tithi 30 shows tithiNames[15] and Tithi 15 shows tithiNames[14]. Any other value
                // above 15 gets pakshaNames[1] plus the reduced number, and the rest get
                // pakshaNames[0] plus the number; for example, Tithi 7 gives "<pakshaNames[0]> 7".
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 30)
                    {
                        text = tithiNames[15];
                    }
                    else
                    {
                        text = pakshaNames[1];
                        text = text + " " + tithiNumber.ToString();
                    }
                }
                else if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 15)
                {
                    text = tithiNames[14];
                }
                else
                {
                    text = pakshaNames[0];
                    text = text + " " + tithiNumber.ToString();
                }

                // For Tithi above 15, the month name is taken one place further along SignNames3,
                // with Mah + 1 passed through FloorRemainderFloat against 12 so the index stays
                // within the 12 names. Otherwise Mah is used as it is.
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Mah + 1, 12)] + " " + text;
                }
                else
                {
                    text = SignNames3[(int)muhurtaProcess.MuhurtaArray[recordResult].Mah] + " " + text;
                }
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 2);
                textBlock.Margin = new Thickness(5, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = text;
                contentGrid.Children.Add(textBlock);
                // The conversion runs while OptCalanderMode is 1. The month it returns is
                // one-based, so it is shifted down by one to index SignNames3.
                panchang.CallAfterCalanderChange(date, out calendarMode, out calendarDay, out calendarPart1, out calendarPart2, out calendarMonth, out calendarPart3);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 3);
                textBlock.Margin = new Thickness(5, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = SignNames3[calendarMonth - 1] + " " + calendarDay;
                contentGrid.Children.Add(textBlock);
                // All per-day trackers are reset here. A value of -1 for lastNakshatra,
                // lastMoonSign and lastLagna marks "nothing seen yet", so the first kept slot
                // always counts as a change.
                text = ""; lastNakshatra = -1; lastMoonSign = -1; nakshatraList.Clear(); moonSigns.Clear(); sunSigns.Clear();
                rekhaList.Clear(); timeRanges.Clear(); extraList1.Clear(); extraList2.Clear(); lastLagna = -1;
                // Times are shown with TimeSeparator in place of ":". startTime opens the first
                // span and endTime closes the last one.
                startTime = dateTable.Rows[rowIndex][2].ToString().Replace(":", TimeSeparator);
                endTime = dateTable.Rows[rowIndex][3].ToString().Replace(":", TimeSeparator);
                moonSignText = "";
                // This first pass over the slots only gathers text into the parallel lists; no
                // cells are created until the pass is finished.
                for (timeRow = 0; timeRow < timeTable.Rows.Count; timeRow++)
                {
                    // Slots flagged 1 in timeBuffer are skipped completely. The checks below use
                    // flag 0 on both sides of a boundary to mean two adjacent plain slots.
                    if (timeBuffer[timeRow] != 1)
                    {
                        bestTimeIndex = timeRow;
                        // ShowTimesKundli sets CurrentIndex to the Alf entry for this slot.
                        // Alf[CurrentIndex − 1] is then read as the slot before it.
                        muhurtaProcess.ShowTimesKundli(dayIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                        // Each change of Rasi[2] adds a name to moonSignText, so signs A then B
                        // give "A<DateSeparator>B".
                        if (lastMoonSign != (int)muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2])
                        {
                            if (lastMoonSign >= 0)
                            {
                                moonSignText = moonSignText + DateSeparator + SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                            }
                            else
                            {
                                moonSignText = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                            }
                        }
                        // lastMoonSign takes the current sign even when it is unchanged, so
                        // repeated slots add nothing.
                        lastMoonSign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                        // A new Nakshatra[2] value opens a new span. Its name, its rekha text from
                        // this slot's VivArr, and its sun sign from Rasi[1] are each added at the
                        // same list index.
                        if (lastNakshatra != System.Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]))
                        {
                            nakshatraList.Add(NakshatraNames2[muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]]);
                            vivahArray = muhurtaProcess.Alf[CurrentIndex].VivArr;
                            rekhaList.Add(BuildRekhaString(vivahArray));
                            // The moon text gathered so far is closed for the previous span, and a
                            // new one starts with the current sign. A sign that changes on the
                            // same slot as the nakshatra therefore appears at the end of the old
                            // text and the start of the new one.
                            if (lastNakshatra >= 0)
                            {
                                moonSigns.Add(moonSignText);
                                lastMoonSign = -1; moonSignText = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                            }
                            sunSigns.Add(SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]]);
                            // The span of the previous mansion is closed here. lastNakshatra >= 0
                            // means at least one earlier slot was kept, so timeRow − 1 is a valid
                            // index. When this slot and the one before are both plain (flag 0),
                            // the span ends at the end of the previous slot. The next span
                            // then starts from that same time.
                            if (lastNakshatra >= 0)
                            {
                                if (timeBuffer[timeRow] == 0 && timeBuffer[timeRow - 1] == 0)
                                {
                                    timeText = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    timeRanges.Add(startTime + Separator + timeText);
                                    startTime = timeText;
                                }
                                else
                                {
                                    // Otherwise the span closes with whatever timeText the last
                                    // lagna change left, which may be empty. startTime is cleared
                                    // so the next lagna change after a skipped slot can fill it
                                    // from the previous Alf entry.
                                    timeRanges.Add(startTime + Separator + timeText);
                                    startTime = "";
                                }
                            }
                        }

                        // In this pass a lagna change only updates timeText and possibly
                        // startTime, which the next span closing reads. Nothing is drawn here.
                        if (lastLagna != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
                        {
                            suffix = "";
                            timeText = "";
                            if (timeRow > 0)
                            {
                                // After a skipped slot, timeText becomes this slot's ToTime. If
                                // startTime was cleared, it is restored from the ToTime of the Alf
                                // entry before this one.
                                if (timeBuffer[timeRow] != 1 && timeBuffer[timeRow - 1] == 1)
                                {
                                    timeText = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex].ToTime).Replace(":", TimeSeparator);
                                    if (startTime == "")
                                    {
                                        startTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    }
                                }
                                if (timeBuffer[timeRow] != 1 && timeBuffer[timeRow + 1] == 1)
                                {
                                    timeText = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex].ToTime).Replace(":", TimeSeparator);
                                }
                            }
                        }
                        // Both trackers are stored after the checks, so the comparisons above
                        // always see the previous kept slot.
                        lastLagna = muhurtaProcess.Alf[CurrentIndex].Lagna + 1;
                        lastNakshatra = System.Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                    }
                }
                // The last span always ends at the day's end time from dateTable. For example,
                // with two spans, entry 0 was closed at the boundary and entry 1 is closed here.
                timeRanges.Add(startTime + Separator + endTime);
                // The final moon text is added so moonSigns has the same count as nakshatraList.
                // Index 0 of each list exists only when at least one slot was kept.
                moonSigns.Add(moonSignText);
                // Columns 4–8 of this row show entry 0 of each list; any second span is written on
                // the continuation row.
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = nakshatraList[0].ToString();
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 5);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = moonSigns[0].ToString();
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 6);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = sunSigns[0].ToString();
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 7);
                textBlock.Margin = new Thickness(6, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = rekhaList[0].ToString(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 8);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = timeRanges[0].ToString();
                // The trackers are reset because the second pass walks the same slots again from
                // the start.
                contentGrid.Children.Add(textBlock); lastLagna = -1; lastNakshatra = -1;
                // The lagna column is a TextBlock made of Runs: lagna numbers separated by commas,
                // each optionally followed by a bracketed time and suffix.
                lagnaBlock = new TextBlock();
                Grid.SetRow(lagnaBlock, row);
                Grid.SetColumn(lagnaBlock, 9); lagnaBlock.Margin = new Thickness(3, 0, 0, 0);
                lagnaBlock.HorizontalAlignment = HorizontalAlignment.Left;
                lagnaBlock.VerticalAlignment = VerticalAlignment.Center;
                // lagnaBlockCount goes up each time a nakshatra boundary closes a block, which
                // tells the code after this pass whether the last block still has to be placed.
                lagnaBlockCount = 1;
                run = new Run();
                // The second pass over the same slots builds only the lagna text; the flag tests
                // match those in the first pass.
                for (lagnaRow = 0; lagnaRow < timeTable.Rows.Count; lagnaRow++)
                {
                    if (timeBuffer[lagnaRow] != 1)
                    {
                        bestTimeIndex = lagnaRow;
                        muhurtaProcess.ShowTimesKundli(dayIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                        // At a nakshatra boundary (not the first kept slot), the current block is
                        // finished. When both slots are plain, it gets a closing "(time +
                        // uptoText)" using the previous slot's ToTime.
                        if (lastNakshatra != System.Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]) && lastNakshatra >= 0)
                        {
                            if (timeBuffer[lagnaRow] == 0 && timeBuffer[lagnaRow - 1] == 0)
                            {
                                suffix = uptoText;
                                timeText = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                run = new Run();
                                run.Text = "(";
                                run.FontSize = CellFontSize;
                                run.FontFamily = Fonts.BracketFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                                run = new Run();
                                run.Text = timeText + suffix;
                                run.FontSize = SmallFontSize2;
                                run.FontFamily = Fonts.MainFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                                run = new Run();
                                run.Text = ")";
                                run.FontSize = CellFontSize;
                                run.FontFamily = Fonts.BracketFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                            }
                            // The finished block is added to the grid at this row and column 9,
                            // where it was placed when created. The new block has no row yet.
                            lagnaBlockCount++; contentGrid.Children.Add(lagnaBlock);
                            lagnaBlock = new TextBlock(); lagnaBlock.Margin = new Thickness(3, 0, 0, 0);
                            lagnaBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            lagnaBlock.VerticalAlignment = VerticalAlignment.Center;
                            // If the lagna from before the boundary is still the one just before
                            // this slot, the new block starts by repeating that number. With plain
                            // slots on both sides it also gets "(time + fromText)" at the same
                            // boundary time.
                            if (lastLagna == muhurtaProcess.Alf[CurrentIndex - 1].Lagna + 1)
                            {
                                text = lastLagna.ToString();
                                run = new Run();
                                run.Text = text;
                                run.FontSize = SmallFontSize2;
                                run.FontFamily = Fonts.MainFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                                if (timeBuffer[lagnaRow] == 0 && timeBuffer[lagnaRow - 1] == 0)
                                {
                                    suffix = fromText;
                                    timeText = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    run = new Run();
                                    run.Text = "(";
                                    run.FontSize = CellFontSize;
                                    run.FontFamily = Fonts.BracketFont;
                                    run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                    lagnaBlock.Inlines.Add(run);
                                    run = new Run();
                                    run.Text = timeText + suffix;
                                    run.FontSize = SmallFontSize2;
                                    run.FontFamily = Fonts.MainFont;
                                    run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                    lagnaBlock.Inlines.Add(run);
                                    run = new Run();
                                    run.Text = ")";
                                    run.FontSize = CellFontSize;
                                    run.FontFamily = Fonts.BracketFont;
                                    run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                    lagnaBlock.Inlines.Add(run);
                                }
                            }
                            else
                            {
                                // Otherwise the tracker is cleared, so the next number starts the
                                // new block without a leading comma.
                                lastLagna = -1;
                            }
                        }

                        // Each new lagna adds its number and possibly a bracketed time. For a
                        // block carried over from a boundary, the same lagna is not written twice
                        // because lastLagna already matches.
                        if (lastLagna != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
                        {
                            suffix = "";
                            timeText = "";
                            if (lagnaRow > 0)
                            {
                                suffix = ""; timeText = "";
                                // After a skipped slot the time is the slot start (timeTable
                                // column 0) with fromText. Before a skipped slot it is the slot
                                // end (column 1) with uptoText; when both apply, the upto form
                                // wins because it is assigned second.
                                if (timeBuffer[lagnaRow] != 1 && timeBuffer[lagnaRow - 1] == 1)
                                {
                                    suffix = fromText;
                                    timeText = timeTable.Rows[lagnaRow][0].ToString().Replace(":", TimeSeparator);
                                }
                                if (timeBuffer[lagnaRow] != 1 && timeBuffer[lagnaRow + 1] == 1)
                                {
                                    suffix = uptoText;
                                    timeText = timeTable.Rows[lagnaRow][1].ToString().Replace(":", TimeSeparator);
                                }
                            }
                            // The number shown comes from timeTable column 3 plus one. The change
                            // test uses Alf[CurrentIndex].Lagna + 1, so the two sources need to
                            // agree.
                            text = (System.Convert.ToInt32(timeTable.Rows[lagnaRow][3]) + 1).ToString();
                            // A comma run is written before every lagna except the first in a
                            // block. lastLagna is -1 only at the start of a block.
                            if (lastLagna >= 0)
                            {
                                run = new Run();
                                run.Text = ", ";
                                run.FontSize = CellFontSize;
                                run.FontFamily = Fonts.CommaFont; run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                            }
                            run = new Run();
                            run.Text = text;
                            run.FontSize = SmallFontSize2;
                            run.FontFamily = Fonts.MainFont;
                            run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                            lagnaBlock.Inlines.Add(run);
                            // The time and suffix appear in brackets only when one of the
                            // skipped-slot cases above set a suffix.
                            if (suffix.Length > 0)
                            {
                                run = new Run();
                                run.Text = "(";
                                run.FontSize = CellFontSize;
                                run.FontFamily = Fonts.BracketFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                                run = new Run();
                                run.Text = timeText + suffix;
                                run.FontSize = SmallFontSize2;
                                run.FontFamily = Fonts.MainFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                                run = new Run();
                                run.Text = ")";
                                run.FontSize = CellFontSize;
                                run.FontFamily = Fonts.BracketFont;
                                run.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                                lagnaBlock.Inlines.Add(run);
                            }
                        }
                        lastLagna = muhurtaProcess.Alf[CurrentIndex].Lagna + 1;
                        lastNakshatra = System.Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                    }
                }
                // With a single span, the block is placed now. With more, the last block waits in
                // lagnaBlock for the continuation row, written on the next pass or after the loop.
                if (lagnaBlockCount == 1)
                {
                    contentGrid.Children.Add(lagnaBlock);
                }
                // Only the date's first row is counted here; a continuation row does its own
                // increment.
                row++;
            }

            // The last date in dateTable can still have a pending second span, which needs the
            // same handling, including a possible page break, as inside the loop.
            if (nakshatraList.Count > 1)
            {
                // This break repeats the in-loop page finishing, page limit check and new page
                // setup.
                if (row >= rowCount)
                {
                    if (startYear != endYear)
                    {
                        yearText = startYear + " " + Separator + " " + endYear.ToString();
                    }
                    else
                    {
                        yearText = startYear.ToString();
                    }
                    textBlock = new TextBlock();
                    textBlock.FontSize = TitleFontSize;
                    textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    textBlock.FontFamily = Fonts.MainFont;
                    textBlock.FontWeight = FontWeights.Bold;
                    Grid.SetRow(textBlock, 0);
                    Grid.SetRowSpan(textBlock, 2);
                    Grid.SetColumn(textBlock, 0);
                    Grid.SetColumnSpan(textBlock, columnCount);
                    textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    textBlock.Text = subCategoryName + TitleSuffix + " " + yearText;
                    contentGrid.Children.Add(textBlock);
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.CornerRadius = new CornerRadius(BorderRadius);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border, 1);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, columnCount);
                    contentGrid.Children.Add(border);
                    for (borderColumn2 = 0; borderColumn2 < columnCount; borderColumn2++)
                    {
                        border = new Border();
                        border.BorderThickness = new Thickness(0.5, 0, 0, 0);
                        border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                        border.HorizontalAlignment = HorizontalAlignment.Right;
                        border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(border, firstRow);
                        Grid.SetColumn(border, borderColumn2);
                        Grid.SetRowSpan(border, row);
                        contentGrid.Children.Add(border);
                    }
                    border = new Border();
                    border.BorderThickness = new Thickness(1, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Right;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstRow);
                    Grid.SetColumn(border, columnCount - 1);
                    Grid.SetRowSpan(border, row + 1);
                    contentGrid.Children.Add(border);
                    border = new Border();
                    border.BorderThickness = new Thickness(1, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Left;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, firstRow);
                    Grid.SetColumn(border, 0);
                    Grid.SetRowSpan(border, row + 1);
                    contentGrid.Children.Add(border);
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border, row);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, columnCount);
                    contentGrid.Children.Add(border);
                    viewbox.Child = contentGrid;
                    pageGrid.Children.Add(viewbox);
                    Page.Children.Add(pageGrid);
                    if (LimitPages)
                    {
                        if (MaxPages == PageNumber2)
                        {
                            GlobalFunction.ActiveSet = null;
                            DallaRa.GlobalFunction.OptCalanderMode = savedCalendarMode;
                            return;
                        }
                        PageNumber2++;
                    }
                    else
                    {
                        PageNumber++;
                        AddCurrentPage();
                        PageNumber2++;
                        PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
                    }
                    StartPage();
                    BaseOffset = 0;
                    SetPageScale(pageWidth, pageHeight);
                    leftMargin = ScaleLeftMargin(leftEdge);
                    topMargin = ScaleTopMargin(top);
                    fontScale = ColumnScale;
                    if (ColumnScale > RowScale)
                    {
                        fontScale = RowScale;
                    }
                    SmallFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                    TitleFontSize = (int)((HeaderSize + 1 + Padding) * fontScale);
                    TitleFontSize2 = (int)((SubHeaderSize + Padding) * fontScale);
                    CellFontSize = (int)((BaseSize - 1 + Padding) * fontScale);
                    contentGrid = new Grid();
                    contentGrid.Width = pageWidth * WidthScale; contentGrid.Height = pageHeight * HeightScale;
                    column = new ColumnDefinition(); column.Width = new GridLength(40d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(25d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(50d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(40d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(30d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(38d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(38d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(79d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(50d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    column = new ColumnDefinition(); column.Width = new GridLength(250d * ColumnScale); contentGrid.ColumnDefinitions.Add(column);
                    for (newRow2 = 0; newRow2 < rowCount; newRow2++)
                    {
                        contentGrid.RowDefinitions.Add(new RowDefinition());
                    }
                    stackPanel = new StackPanel();
                    stackPanel.Orientation = Orientation.Vertical;
                    stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
                    pageGrid = new Grid();
                    pageGrid.RowDefinitions.Add(new RowDefinition());
                    pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    viewbox = new Viewbox(); pageGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin); pageGrid.Width = pageWidth * WidthScale;
                    pageGrid.Height = pageHeight * HeightScale;
                    pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                    Grid.SetRow(viewbox, 0);
                    Grid.SetColumn(viewbox, 0);
                    viewbox.HorizontalAlignment = HorizontalAlignment.Left;
                    viewbox.Stretch = Stretch.Uniform;
                    contentGrid.RowDefinitions[2].Height = new GridLength(20d * RowScale);
                    for (headerColumn2 = 0; headerColumn2 < Latitudes.Length; headerColumn2++)
                    {
                        textBlock = new TextBlock();
                        textBlock.FontSize = SmallFontSize2;
                        textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                        textBlock.FontFamily = Fonts.MainFont;
                        textBlock.FontWeight = FontWeights.Bold;
                        Grid.SetRow(textBlock, 2);
                        Grid.SetColumn(textBlock, headerColumn2);
                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;
                        textBlock.Text = Latitudes[headerColumn2];
                        contentGrid.Children.Add(textBlock);
                    }
                    border = new Border();
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.CornerRadius = new CornerRadius(BorderRadius);
                    border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Bottom;
                    Grid.SetRow(border, 2);
                    Grid.SetColumn(border, 0);
                    Grid.SetColumnSpan(border, columnCount);
                    contentGrid.Children.Add(border);
                    firstRow = 2; row = 3;
                    // The loop has finished, so rowIndex equals the row count, and the last date
                    // is at rowIndex − 1.
                    date.StrToDtType(dateTable.Rows[rowIndex - 1][0].ToString());
                    startYear = date.Year;
                }
                // The continuation row uses entry 1 of each list and the kept lagnaBlock, as the
                // in-loop branch does.
                Grid.SetRow(lagnaBlock, row);
                Grid.SetColumn(lagnaBlock, 9);
                contentGrid.Children.Add(lagnaBlock);
                textBlock = new TextBlock(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 4);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = nakshatraList[1].ToString();
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 5);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = moonSigns[1].ToString();
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 6);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = sunSigns[1].ToString();
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock(); Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 7); textBlock.Margin = new Thickness(6, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.Text = rekhaList[1].ToString(); textBlock.FontSize = SmallFontSize2; textBlock.FontFamily = Fonts.MainFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                contentGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.MainFont; textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 8);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.Text = timeRanges[1].ToString();
                contentGrid.Children.Add(textBlock);
                row++; nakshatraList.Clear();
            }

            // The guide line check is repeated for the row after the last written row.
            if ((row - 3) % 5 == 0 && row > 0 && row < rowCount)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.GuideLineColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, columnCount);
                contentGrid.Children.Add(border);
            }

            // The last page gets its title from the same start and end years.
            if (startYear != endYear)
            {
                yearText = startYear + " " + Separator + " " + endYear.ToString();
            }
            else
            {
                yearText = startYear.ToString();
            }
            textBlock = new TextBlock();
            textBlock.FontSize = TitleFontSize;
            textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textBlock.FontFamily = Fonts.MainFont;
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, 0);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, columnCount);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Text = subCategoryName + TitleSuffix + " " + yearText;
            contentGrid.Children.Add(textBlock);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, columnCount);
            contentGrid.Children.Add(border);
            // On this page the column rules run from the header row down through the last written
            // row (row − firstRow rows).
            for (borderColumn3 = 0; borderColumn3 < columnCount; borderColumn3++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, firstRow);
                Grid.SetColumn(border, borderColumn3);
                Grid.SetRowSpan(border, row - firstRow);
                contentGrid.Children.Add(border);
            }
            border = new Border();
            border.BorderThickness = new Thickness(1, 0, 0, 0);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Right;
            border.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(border, firstRow);
            Grid.SetColumn(border, columnCount - 1);
            Grid.SetRowSpan(border, row - firstRow);
            contentGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(1, 0, 0, 0);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Left;
            border.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(border, firstRow);
            Grid.SetColumn(border, 0);
            Grid.SetRowSpan(border, row - firstRow);
            contentGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            // row points one past the last data row, so the bottom rule sits on row − 1.
            Grid.SetRow(border, row - 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, columnCount);
            contentGrid.Children.Add(border);
            // The last grid is added to Page here. It is not passed to AddCurrentPage, and
            // PageNumber and PageLabels are not advanced for it.
            viewbox.Child = contentGrid;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            // ActiveSet is cleared and the calendar mode restored here, as on the early return
            // for the page limit.
            GlobalFunction.ActiveSet = null;
            DallaRa.GlobalFunction.OptCalanderMode = savedCalendarMode;
        }
    }
}

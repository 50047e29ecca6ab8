/*
 * Lays out a whole year of marriage muhurta days as two WPF grid pages for print or preview.
 * Settings are read from the MuhurthaAccess table and passed to ParseInputSet. Each row of
 * dateTable is then run through muhurtaProcess to find windows of accepted time slots, and these
 * are grouped by nakshatra into rows of an in-memory DataTable. That table is split between
 * leftGrid and rightGrid so that each page holds three header rows plus about half the data. The
 * method works through shared fields that it sets before each muhurtaProcess call, such as
 * SelectedDateIndex, bestTimeIndex, CurrentIndex, timeTable and timeBuffer, and through the page
 * counters that decide whether the second page is built.
 */
namespace Horoscope
{
    using DallaRa;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Resources;

    public partial class LeoPrinting
    {
        /// <summary>
        /// Builds the yearly marriage muhurta report as two printed pages. The day rows go into
        /// leftGrid and rightGrid, and the split between them is worked out only after every row is
        /// known. Nothing is built when IsDisabled is set. GlobalFunction.OptCalanderMode is
        /// switched to 1 while the rows are computed and is put back at the end, and on the early
        /// preview return.
        /// </summary>
        private void AddMuhurtaReport(
            double left,
            double right,
            double top,
            double bottom,
            double width,
            double height
        )
        {
            // The margins are copied before the IsDisabled check. Left and top later pass through
            // ConvertX and ConvertY, while right and bottom go into the page Thickness exactly as
            // they were passed in.
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            if (IsDisabled) return;
            // StartPage and ComputeScale run before any layout because every font size and column
            // width below reads ScaleX or ScaleY right after ComputeScale(width, height).
            // BaseOffset is reset to 0 for this report.
            StartPage();
            ComputeScale(width, height);
            BaseOffset = 0;
            double marginLeft = ConvertX(leftMargin);
            double marginTop = ConvertY(top);
            double scale = ScaleX;
            // The scale is capped at ScaleY for fonts only. The column widths use the
            // uncapped ScaleX.
            if (ScaleX > ScaleY) scale = ScaleY;
            // Each size is a base plus Padding, multiplied by the capped scale and then truncated
            // by the int cast. With BaseSize 10, Padding 1 and scale 1.5, SmallFontSize2 is
            // (int)(12 * 1.5) = 18 and CellFontSize is (int)(8 * 1.5) = 12. In this method
            // CellFontSize is used only for the Time cells and FooterFontSize only for the
            // highlight note.
            SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
            TitleFontSize = (int)((TitleBaseSize - 1 + Padding) * scale);
            TitleFontSize2 = (int)((SubtitleBaseSize + Padding) * scale);
            CellFontSize = (int)((BaseSize - 4 + Padding) * scale);
            FooterFontSize = (int)((BaseSize - 1 + Padding) * scale);
            TextBlock textBlock;
            int leftRow = -1;
            int rightRow = -1;
            // The page is a one-cell grid that holds a Viewbox. The Viewbox scales the finished
            // table to the page, and with Stretch.Uniform the table keeps its proportions on the
            // first page.
            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Uniform;
            // The search range covers the whole calendar year of StartYear. Its first and last
            // days are converted to DtType and joined as "from,to" through DateToStr, and that
            // pair is placed in inputSet. The page titles take their year from StartDate instead.
            DateTime yearStart = new DateTime((int)StartYear, 1, 1);
            DateTime yearEnd = new DateTime((int)StartYear, 12, 31);
            DtType fromDate = new DtType();
            DtType toDate = new DtType();
            string dateRange = "";
            fromDate.Day = yearStart.Day;
            fromDate.Month = yearStart.Month;
            fromDate.Year = yearStart.Year;
            toDate.Day = yearEnd.Day;
            toDate.Month = yearEnd.Month;
            toDate.Year = yearEnd.Year;
            dateRange = fromDate.DateToStr() + "," + toDate.DateToStr();
            // categoryIndex and subCategory choose the MuhurthaAccess row and are also written
            // into inputSet. subCategory starts at 0 here and is set to 1 before either use.
            // fromTimeIndex and toTimeIndex stay 0 unless the lookups below find a match.
            byte categoryIndex = 20;
            byte subCategory = 0;
            byte fromTimeIndex = 0;
            byte toTimeIndex = 0;

            // Only the position of a code is sent on, never its text, so the order of this array
            // matters. The two arrays are ordered differently, so the same code gives different
            // indexes: "SS" is 8 here and 17 in fromTimeCodes, and "SR" is 25 here and 0 in
            // fromTimeCodes.
            string[] toTimeCodes = new[] {
                "SS-8",
                "SS-7",
                "SS-6",
                "SS-5",
                "SS-4",
                "SS-3",
                "SS-2",
                "SS-1",
                "SS",
                "SS+1",
                "SS+2",
                "SS+3",
                "SS+4",
                "SS+5",
                "SS+6",
                "SS+7",
                "SS+8",
                "SR-8",
                "SR-7",
                "SR-6",
                "SR-5",
                "SR-4",
                "SR-3",
                "SR-2",
                "SR-1",
                "SR"
            };

            // Both arrays hold 26 codes, so any matched position fits in the byte it is stored in.
            string[] fromTimeCodes = new[] {
                "SR",
                "SR+1",
                "SR+2",
                "SR+3",
                "SR+4",
                "SR+5",
                "SR+6",
                "SR+7",
                "SR+8",
                "SS-8",
                "SS-7",
                "SS-6",
                "SS-5",
                "SS-4",
                "SS-3",
                "SS-2",
                "SS-1",
                "SS",
                "SS+1",
                "SS+2",
                "SS+3",
                "SS+4",
                "SS+5",
                "SS+6",
                "SS+7",
                "SS+8"
            };

            // The location is built from the latitude, longitude and zone of
            // GlobalFunction.MaleSet. Each value is formatted by LatLongToStrMuhurat and they are
            // joined by commas, so the location takes up three comma-separated fields of inputSet.
            string location = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            subCategory = 1;
            // At this point inputSet reads "0,20,1," followed by latitude, longitude and zone,
            // then ",0,", the from and to dates, and a trailing comma. The time indexes and the
            // fixed fields are appended once the access row has been matched.
            string inputSet = "0," + categoryIndex + "," + subCategory + "," + location + ",0," + dateRange + ",";
            // Only the first returned row is read, and it is read through Rows[0] with no count
            // check. At least one MuhurthaAccess row must therefore exist for CategoryIndex 20 and
            // SubIndex 1.
            DataTable accessTable = DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + categoryIndex + " and SubIndex=" + subCategory, "LeoMaster", true);
            // The first exact, case-sensitive match sets the index and ends the loop. If the
            // stored FromTime text matches no code, fromTimeIndex stays 0. The ToTime loop below
            // follows the same rule against toTimeCodes.
            for (int fromIndex = 0; fromIndex < fromTimeCodes.Length; fromIndex++)
            {
                if (accessTable.Rows[0]["FromTime"].ToString() == fromTimeCodes[fromIndex])
                {
                    fromTimeIndex = (byte)fromIndex;
                    break;
                }
            }

            for (int toIndex = 0; toIndex < toTimeCodes.Length; toIndex++)
            {
                if (accessTable.Rows[0]["ToTime"].ToString() == toTimeCodes[toIndex])
                {
                    toTimeIndex = (byte)toIndex;
                    break;
                }
            }

            // The two indexes are followed by a fixed run of fields and then the city between "##"
            // markers. For example, FromTime "SR+2" and ToTime "SS" add
            // "2,8,-1,-1,0,-1,-1,1,0,0,Ind.##" + city + "##S". The whole string is handed to
            // ParseInputSet at once.
            inputSet += fromTimeIndex.ToString() + "," + toTimeIndex.ToString() + ",-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City + "##S";
            ParseInputSet(inputSet);
            // The expanded resource arrays are indexed directly later. pakshaNames[0] and [1]
            // label the two halves of the lunar month, and tithiNames[14] and [15] are used for
            // Tithi values 15 and 30.
            string[] pakshaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TablesPakshaNm"), ref LanguageResources);
            string[] tithiNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchKaranTithiNm3"), ref LanguageResources);
            // The nine column widths are 55, 35, 73, 60, 42, 70, 40, 135 and 130, which add up to
            // 640 units before scaling. They use the uncapped ScaleX, so on a wide page the
            // columns grow more than the fonts do.
            Grid leftGrid = new Grid();
            leftGrid.Width = width * WidthScale;
            leftGrid.Height = height * HeightScale;
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(55 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(73 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(42 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(135 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(130 * ScaleX);
            leftGrid.ColumnDefinitions.Add(column);
            // rightGrid gets exactly the same widths so that the second page lines up column for
            // column with the first. A ColumnDefinition belongs to one grid only, so each grid
            // needs its own set.
            Grid rightGrid = new Grid();
            rightGrid.Width = width * WidthScale;
            rightGrid.Height = height * HeightScale;
            column = new ColumnDefinition();
            column.Width = new GridLength(55 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(35 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(73 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(42 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(40 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(135 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(130 * ScaleX);
            rightGrid.ColumnDefinitions.Add(column);
            // columnCount 9 matches both the nine column definitions and the nine header strings.
            // It is used as the span of titles and lines. The starting value of totalRows is
            // replaced once reportTable has been filled.
            int columnCount = 9;
            int totalRows = 50;
            int leftHeaderRow;
            int rightHeaderRow;

            // Each grid starts with three rows. Rows 0 and 1 carry the title, and row 1 also
            // carries the highlight note and a rule. Row 2 holds the column headings. A new
            // RowDefinition is star-sized by default, so these rows and the data rows added later
            // share whatever height remains.
            for (leftHeaderRow = 0; leftHeaderRow < 3; leftHeaderRow++)
            {
                leftGrid.RowDefinitions.Add(new RowDefinition());
            }

            for (rightHeaderRow = 0; rightHeaderRow < 3; rightHeaderRow++)
            {
                rightGrid.RowDefinitions.Add(new RowDefinition());
            }

            Border line = new Border();
            accessTable = new DataTable();
            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref accessTable, (byte)CategoryIndex);
            string text = "";

            // When ChartType is neither 0 nor 11, the title is assembled from HindiFont and
            // EnglishFont runs and spans rows 0 and 1. When ChartType is 0 or 11, it is a single
            // English line in row 0 only.
            if (ChartType != 0 && ChartType != 11)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                Run run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = "fookg eqgwrZ";
                textBlock.Inlines.Add(run);
                run = new Run();
                // The year run uses EnglishFont four points smaller than the title, with a
                // separator before it and a comma after it.
                run.FontSize = (TitleFontSize - 4);
                run.FontFamily = Fonts.EnglishFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = " - " + StartDate.Year + ", ";
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);

                // Only an exact, case-sensitive match on "Delhi" or "Ujjain" swaps in a fixed
                // HindiFont run at full title size. Any other city is printed under its stored
                // name in EnglishFont, four points smaller.
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh";
                    textBlock.Inlines.Add(run);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu";
                    textBlock.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = (TitleFontSize - 4);
                    run.FontFamily = Fonts.EnglishFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.Text = GlobalFunction.MaleSet.City;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                }

                // The title goes only into leftGrid. The block below builds a separate but
                // identical title for rightGrid, because a WPF element can have only one parent
                // panel.
                leftGrid.Children.Add(textBlock);
            }
            else
            {
                textBlock = new TextBlock();
                textBlock.FontSize = TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.EnglishFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 0);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text =
                    "Marriage Muhurat - " + StartDate.Year + ", " +
                    GlobalFunction.MaleSet.City;
                leftGrid.Children.Add(textBlock);
            }

            // The heading row gets a fixed height of 14 * ScaleY. Every other row stays
            // star-sized, so with few data rows each row becomes tall and with many rows each row
            // shrinks.
            leftGrid.RowDefinitions[2].Height = new System.Windows.GridLength(14 * ScaleY);

            // The same title logic is repeated for the second page so that both pages carry the
            // same heading.
            if (ChartType != 0 && ChartType != 11)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                Run run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = "fookg eqgwrZ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = (TitleFontSize - 4);
                run.FontFamily = Fonts.EnglishFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = " - " + StartDate.Year + ", ";
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);

                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh";
                    textBlock.Inlines.Add(run);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = TitleFontSize;
                    run.FontFamily = Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu";
                    textBlock.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = (TitleFontSize - 4);
                    run.FontFamily = Fonts.EnglishFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.Text = GlobalFunction.MaleSet.City;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                }

                rightGrid.Children.Add(textBlock);
            }
            else
            {
                textBlock = new TextBlock();
                textBlock.FontSize = TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.EnglishFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 0);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text =
                    "Marriage Muhurat - " + StartDate.Year + ", " +
                    GlobalFunction.MaleSet.City;
                rightGrid.Children.Add(textBlock);
            }

            rightGrid.RowDefinitions[2].Height = new System.Windows.GridLength(14 * ScaleY);

            // Latitudes holds the nine column headings in column order. Each heading is one
            // segment of a resource string, and the third joins two resources with Separator.
            // Heading 7 is the Time resource and heading 8 is MuOptSpecialChk, matching the data
            // columns 7 (Time) and 8 (Rekha) used below.
            Latitudes = new[] {
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchRpt4"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0] + Separator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Tithi"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[2],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[2],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm3"), ref LanguageResources)[1],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("MuOptSpecialChk"), ref LanguageResources)[0]
            };
            int rowIndex = 0;
            byte headerIndex;

            // headerIndex is used directly as the column number. Each heading is created twice and
            // placed in row 2 of both grids.
            for (headerIndex = 0; headerIndex < Latitudes.Length; headerIndex++)
            {
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 2);
                Grid.SetColumn(textBlock, headerIndex);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = Latitudes[headerIndex];
                leftGrid.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 2);
                Grid.SetColumn(textBlock, headerIndex);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = Latitudes[headerIndex];
                rightGrid.Children.Add(textBlock);
            }

            // A one-unit rule along the bottom of heading row 2 separates the headings from the
            // data, in both grids.
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(CornerRadiusValue);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            leftGrid.Children.Add(line);
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(CornerRadiusValue);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 2);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            rightGrid.Children.Add(line);
            text = "";
            DtType date = new DtType();
            int tithiNumber = 0;
            int previousNakshatra = 0;
            int previousLagna = 0;
            int currentNakshatra = 0;
            // vivahArray holds the VivArr captured when the current window opened.
            // BuildRekhaString reads it every time a segment is recorded, so the Rekha text
            // reflects the slot that opened the window.
            _VivahArray vivahArray = new _VivahArray();
            Panchang panchang = new Panchang();
            // The mode is saved before it is switched to 1, because CallAfterCalanderChange below
            // runs while the switch is in effect.
            byte savedCalendarMode = GlobalFunction.OptCalanderMode;
            int solarYear = 0;
            GlobalFunction.OptCalanderMode = 1;
            int solarDay = 0;
            int solarValue3 = 0;
            int solarValue4 = 0;
            int solarMonth = 0;
            int solarValue6 = 0;
            // headerRow marks where the vertical column lines begin. leftRow and rightRow point at
            // the first data row, and both are reset to 3 again just before the grids are filled.
            int headerRow = 2;
            leftRow = 3;
            rightRow = 3;
            // The five lists describe the segments of one day and are read by the same index when
            // rows are emitted. The close branches append to all five at once. A nakshatra change
            // inside a window appends to timeList only when neither this slot nor the previous one
            // is marked 1.
            ArrayList nakshatraList = new ArrayList();
            ArrayList rekhaList = new ArrayList();
            ArrayList moonSignList = new ArrayList();
            ArrayList sunSignList = new ArrayList();
            ArrayList timeList = new ArrayList();
            // boundaryTime holds the cut time between two nakshatra segments. startTime and
            // endTime hold the current window. inWindow says whether a window is open, and hasEnd
            // says whether an end time has been recorded for it.
            string boundaryTime = "";
            string endTime = "";
            bool inWindow = false;
            bool hasEnd = false;
            string startTime = "";
            int previousMoonSign = -1;
            string moonSigns = "";
            string sunSign = "";
            Border cell = new Border();
            Panchang festivalPanchang = new Panchang();
            DtType reportDate = new DtType();
            reportDate.Day = StartDate.Day;
            reportDate.Month = StartDate.Month;
            reportDate.Year = StartDate.Year;
            // The yearly festival report runs from StartDate. Of its outputs, only entries 0 and 1
            // of devShayanDates are read here, and they are taken as the first and last day of the
            // highlighted period.
            string festivalName = "For Important Muhurta";
            DateTime devShayanStart = new DateTime();
            DateTime devShayanEnd = new DateTime();
            DateTime currentDate = new DateTime();
            DtType parsedDate = new DtType();
            Hashtable festivalTable1, devShayanDates, festivalTable3, festivalTable4, festivalTable5;
            festivalPanchang.PanchangYearlyFestivalReport(reportDate, festivalName, 2, out festivalTable1, out devShayanDates, out festivalTable3, out festivalTable4, out festivalTable5, 0);
            // Each string is parsed into a DtType and then turned into a DateTime, so the day
            // check below can use DateTime.CompareTo.
            parsedDate.StrToDtType(devShayanDates[0].ToString());
            devShayanStart = new DateTime(Convert.ToInt32(parsedDate.Year), Convert.ToInt32(parsedDate.Month), Convert.ToInt32(parsedDate.Day));
            parsedDate.StrToDtType(devShayanDates[1].ToString());
            devShayanEnd = new DateTime(Convert.ToInt32(parsedDate.Year), Convert.ToInt32(parsedDate.Month), Convert.ToInt32(parsedDate.Day));
            Brush background = Brushes.White;
            DataTable reportTable = new DataTable();
            DataColumnCollection reportColumns = reportTable.Columns;
            // reportTable is built day by day and placed on the grids only afterwards. DevShayan
            // stores 0 or 1 so that continuation rows can repeat the highlight of their day.
            DataColumn[] columns = new DataColumn[10] { new DataColumn("Date", typeof(string)), new DataColumn("Vaar", typeof(string)), new DataColumn("Tithi", typeof(string)), new DataColumn("Pravishte", typeof(string)), new DataColumn("Nak", typeof(string)), new DataColumn("MoonSign", typeof(string)), new DataColumn("SunSign", typeof(string)), new DataColumn("Time", typeof(string)), new DataColumn("Rekha", typeof(string)), new DataColumn("DevShayan", typeof(int)) };
            reportColumns.AddRange(columns);
            byte isDevShayan = 0;
            rowIndex = 0;

            // dateTable supplies one row per candidate day. Column 0 is the date string, column 1
            // the weekday index, and columns 2 and 3 the day's start and end times.
            for (; rowIndex < dateTable.Rows.Count; rowIndex++)
            {
                DataRow row = reportTable.NewRow();
                date.StrToDtType(dateTable.Rows[rowIndex][0].ToString());
                // solarMonth and solarDay from this call fill the Pravishte column. The other
                // outputs are not read.
                panchang.CallAfterCalanderChange(date, out solarYear, out solarDay, out solarValue3, out solarValue4, out solarMonth, out solarValue6);
                isDevShayan = 0;
                currentDate = new DateTime(Convert.ToInt32(date.Year), date.Month, date.Day);

                // Both ends are inclusive, so a day equal to either stored date is also flagged
                // and shaded.
                if (devShayanStart.CompareTo(currentDate) <= 0 && devShayanEnd.CompareTo(currentDate) >= 0)
                {
                    isDevShayan = 1;
                }

                // MonthNames is zero-based, so month 3 prints MonthNames[2]. The cell text ends
                // with a trailing space.
                row["Date"] = date.Day + " " + MonthNames[date.Month - 1] + " ";
                row["Vaar"] = WeekdayNames[Convert.ToInt32(dateTable.Rows[rowIndex][1])];
                row["DevShayan"] = isDevShayan;
                // bestTimeIndex and SelectedDateIndex are set first because CallFillTime and
                // SetRecForMuArr take them as arguments. CallFillTime returns the day's time table
                // along with timeBuffer, and recordResult picks the MuhurtaArray entry that
                // supplies Tithi and Mah.
                bestTimeIndex = 0;
                SelectedDateIndex = rowIndex;
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                recordResult = muhurtaProcess.SetRecForMuArr(2, SelectedDateIndex, bestTimeIndex);
                text = "";
                // Taking FloorRemainderFloat as the remainder on division by 15, Tithi 18 gives 3
                // and Tithi 7 gives 7. Values 15 and 30 give 0, so the branches below replace them
                // with named entries.
                tithiNumber = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Tithi, 15.0F);

                // Tithi above 15 uses the second paksha name, so Tithi 18 prints pakshaNames[1] +
                // " 3". Exactly 30 prints tithiNames[15]. Up to 15 the first paksha name is used,
                // and exactly 15 prints tithiNames[14].
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 30)
                    {
                        text = tithiNames[15];
                    }
                    else
                    {
                        text = pakshaNames[1];
                        text += " " + tithiNumber.ToString();
                    }
                }
                else
                {
                    if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 15)
                    {
                        text = tithiNames[14];
                    }
                    else
                    {
                        text = pakshaNames[0];
                        text += " " + tithiNumber.ToString();
                    }
                }

                // For the second half, the month index moves forward by one, wrapping at 12. Mah
                // 11 with Tithi 20 prints SignNames3[0], while Mah 11 with Tithi 5 prints
                // SignNames3[11].
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat((muhurtaProcess.MuhurtaArray[recordResult].Mah + 1), 12)] + " " + text;
                }
                else
                {
                    text = SignNames3[(int)muhurtaProcess.MuhurtaArray[recordResult].Mah] + " " + text;
                }

                row["Tithi"] = text;
                // solarMonth is taken as 1-based, so month 1 prints SignNames3[0], followed by the
                // solar day number.
                row["Pravishte"] = SignNames3[solarMonth - 1] + " " + solarDay;
                text = "";
                // All per-day tracking is reset here so that segments never carry over from one
                // day to the next. The value -1 means "none seen yet" for nakshatra, moon sign and
                // lagna.
                previousNakshatra = -1;
                currentNakshatra = -1;
                previousMoonSign = -1;
                nakshatraList.Clear();
                moonSignList.Clear();
                sunSignList.Clear();
                rekhaList.Clear();
                timeList.Clear();
                previousLagna = -1;
                // Columns 2 and 3 only seed startTime and endTime. They are replaced as soon as a
                // window opens.
                startTime = dateTable.Rows[rowIndex][2].ToString();
                endTime = dateTable.Rows[rowIndex][3].ToString();
                moonSigns = "";
                inWindow = false;
                hasEnd = false;
                int timeIndex;

                // Each pass calls ShowTimesKundli, which sets CurrentIndex. Every Alf lookup in
                // the body uses that index, so the call must stay first in the loop.
                for (timeIndex = 0; timeIndex < timeTable.Rows.Count; timeIndex++)
                {
                    bestTimeIndex = timeIndex;
                    muhurtaProcess.ShowTimesKundli(SelectedDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                    text = timeTable.Rows[timeIndex][0].ToString();

                    // A slot with timeBuffer 0 opens or extends a window, and a slot marked 1
                    // closes an open window. A slot with any other value only takes part in the
                    // final-slot flush and the tracking updates at the end of the pass.
                    if (timeBuffer[timeIndex] == 0)
                    {
                        // Opening a window records the start and end of this slot and the slot's
                        // nakshatra, moon sign and sun sign. Rasi[2] feeds the MoonSign column and
                        // Rasi[1] the SunSign column.
                        if (!inWindow)
                        {
                            startTime = text;
                            inWindow = true;
                            text = timeTable.Rows[timeIndex][1].ToString();
                            endTime = text;
                            hasEnd = true;
                            previousNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            currentNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            previousMoonSign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            moonSigns = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                            sunSign = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                            vivahArray = muhurtaProcess.Alf[CurrentIndex].VivArr;
                        }
                        else
                        {
                            text = timeTable.Rows[timeIndex][1].ToString();
                            endTime = text;
                            hasEnd = true;
                            currentNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);

                            // The nakshatra changed inside the open window. The part up to the
                            // boundary is recorded against the old nakshatra. The boundary is the
                            // ToTime of the entry one place before CurrentIndex. After that,
                            // startTime moves to the boundary so the remainder begins there.
                            if (currentNakshatra != previousNakshatra)
                            {
                                if (nakshatraList.Count > 0 && nakshatraList[nakshatraList.Count - 1].ToString() == NakshatraNames2[previousNakshatra])
                                {
                                    if (timeBuffer[timeIndex] != 1 && timeBuffer[timeIndex - 1] != 1)
                                    {
                                        boundaryTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                                        timeList[timeList.Count - 1] = timeList[timeList.Count - 1] + "|" + startTime + "-" + boundaryTime;
                                        startTime = boundaryTime;
                                    }
                                }
                                else
                                {
                                    nakshatraList.Add(NakshatraNames2[previousNakshatra]);
                                    rekhaList.Add(BuildRekhaString(vivahArray));
                                    moonSignList.Add(moonSigns);
                                    previousMoonSign = -1;
                                    sunSignList.Add(sunSign);

                                    if (timeBuffer[timeIndex] != 1 && timeBuffer[timeIndex - 1] != 1)
                                    {
                                        boundaryTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                                        timeList.Add(startTime + "-" + boundaryTime);
                                        startTime = boundaryTime;
                                    }
                                }

                                // When the lagna of the slot before CurrentIndex differs from
                                // previousLagna, endTime is pulled back to boundaryTime, startTime
                                // is cleared, and previousLagna is set to -1.
                                if (previousLagna != muhurtaProcess.Alf[CurrentIndex - 1].Lagna + 1)
                                {
                                    endTime = boundaryTime;
                                    startTime = "";
                                    previousLagna = -1;
                                }
                            }

                            // A change of moon sign within a segment is appended to the text, for
                            // example A + DateSeparator + B. Because every recorded segment sets
                            // previousMoonSign to -1, the next segment starts its text afresh.
                            if (previousMoonSign != muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2])
                            {
                                if (previousMoonSign >= 0)
                                {
                                    moonSigns += DateSeparator + SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                                }
                                else
                                {
                                    moonSigns = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                                }
                            }

                            previousMoonSign = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            sunSign = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];

                            // On a lagna change boundaryTime is cleared. It takes the end of the
                            // previous slot when that slot is marked 1, and then the end of this
                            // slot when the next slot is marked 1, the later check taking
                            // priority.
                            if (previousLagna != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
                            {
                                boundaryTime = "";

                                if (timeIndex > 0)
                                {
                                    if (timeBuffer[timeIndex] != 1 && timeBuffer[timeIndex - 1] == 1)
                                    {
                                        boundaryTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime);
                                    }

                                    if (timeBuffer[timeIndex] != 1 && timeBuffer[timeIndex + 1] == 1)
                                    {
                                        boundaryTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex].ToTime);
                                    }
                                }
                            }
                        }
                    }
                    else if (timeBuffer[timeIndex] == 1)
                    {
                        // Closing needs both an open window and a recorded end. A slot marked 1
                        // with no window open changes nothing.
                        if (inWindow)
                        {
                            if (hasEnd)
                            {
                                // If the nakshatra has not changed and the last recorded segment
                                // has the same name, the new range is added to that segment's time
                                // text with "|". For example "10:05-11:20" becomes
                                // "10:05-11:20|13:40-14:10", and no new row is created.
                                if (currentNakshatra == previousNakshatra)
                                {
                                    if (nakshatraList.Count > 0)
                                    {
                                        if (nakshatraList[nakshatraList.Count - 1].ToString() == NakshatraNames2[currentNakshatra])
                                        {
                                            timeList[timeList.Count - 1] = timeList[timeList.Count - 1] + "|" + startTime + "-" + endTime;
                                        }
                                        else
                                        {
                                            timeList.Add(startTime + "-" + endTime);
                                            nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                            rekhaList.Add(BuildRekhaString(vivahArray));
                                            moonSignList.Add(moonSigns);
                                            previousMoonSign = -1;
                                            sunSignList.Add(sunSign);
                                        }
                                    }
                                    else
                                    {
                                        timeList.Add(startTime + "-" + endTime);
                                        nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                        rekhaList.Add(BuildRekhaString(vivahArray));
                                        moonSignList.Add(moonSigns);
                                        previousMoonSign = -1;
                                        sunSignList.Add(sunSign);
                                    }
                                }
                                else
                                {
                                    timeList.Add(startTime + "-" + endTime);
                                    nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                    rekhaList.Add(BuildRekhaString(vivahArray));
                                    moonSignList.Add(moonSigns);
                                    previousMoonSign = -1;
                                    sunSignList.Add(sunSign);
                                }

                                // Clearing both flags lets the next slot with timeBuffer 0 open a
                                // fresh window with new start data.
                                inWindow = false;
                                hasEnd = false;
                            }
                        }
                    }

                    // On the last slot, a window that is still open is recorded with the same
                    // rules as a normal close. If this slot has just closed the window, inWindow
                    // is already false, so nothing is recorded twice.
                    if (timeIndex == timeTable.Rows.Count - 1)
                    {
                        if (inWindow)
                        {
                            if (hasEnd)
                            {
                                if (currentNakshatra == previousNakshatra)
                                {
                                    if (nakshatraList.Count > 0)
                                    {
                                        if (nakshatraList[nakshatraList.Count - 1].ToString() == NakshatraNames2[currentNakshatra])
                                        {
                                            timeList[timeList.Count - 1] = timeList[timeList.Count - 1] + "|" + startTime + "-" + endTime;
                                        }
                                        else
                                        {
                                            timeList.Add(startTime + "-" + endTime);
                                            nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                            rekhaList.Add(BuildRekhaString(vivahArray));
                                            moonSignList.Add(moonSigns);
                                            previousMoonSign = -1;
                                            sunSignList.Add(sunSign);
                                        }
                                    }
                                    else
                                    {
                                        timeList.Add(startTime + "-" + endTime);
                                        nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                        rekhaList.Add(BuildRekhaString(vivahArray));
                                        moonSignList.Add(moonSigns);
                                        previousMoonSign = -1;
                                        sunSignList.Add(sunSign);
                                    }
                                }
                                else
                                {
                                    timeList.Add(startTime + "-" + endTime);
                                    nakshatraList.Add(NakshatraNames2[currentNakshatra]);
                                    rekhaList.Add(BuildRekhaString(vivahArray));
                                    moonSignList.Add(moonSigns);
                                    previousMoonSign = -1;
                                    sunSignList.Add(sunSign);
                                }

                                inWindow = false;
                                hasEnd = false;
                            }
                        }
                    }

                    // These values are updated after every slot, whatever its state, so each
                    // comparison on the next slot is made against the one before it. previousLagna
                    // stores Lagna plus one, and the comparisons above add the same one.
                    previousLagna = muhurtaProcess.Alf[CurrentIndex].Lagna + 1;
                    previousNakshatra = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                }

                // Each segment becomes one report row. Only the first row of a day shows Date,
                // Vaar, Tithi and Pravishte. Continuation rows blank those cells but copy the
                // DevShayan flag, so the whole day is shaded.
                for (int entryIndex = 0; entryIndex < nakshatraList.Count; entryIndex++)
                {
                    row["Nak"] = nakshatraList[entryIndex].ToString();
                    row["MoonSign"] = moonSignList[entryIndex].ToString();
                    row["SunSign"] = sunSignList[entryIndex].ToString();
                    row["Rekha"] = rekhaList[entryIndex].ToString();
                    row["Time"] = timeList[entryIndex].ToString();

                    if (entryIndex < (nakshatraList.Count - 1))
                    {
                        reportTable.Rows.Add(row);
                        row = reportTable.NewRow();
                        row["Date"] = "";
                        row["Vaar"] = "";
                        row["Tithi"] = "";
                        row["Pravishte"] = "";
                        row["DevShayan"] = isDevShayan;
                    }
                }

                // The last row, or the only one, is added even when no segment was found. Such a
                // day still appears, and its unset cells print as empty text, because DBNull
                // converts to an empty string.
                reportTable.Rows.Add(row);
            }

            // The extra 6 covers the three header rows on each page. With 45 data rows, totalRows
            // is 51 and half is 25, so the left page gets 26 and the right page 25. After the
            // headers are taken off, that leaves 23 and 22 data rows, which add back up to 45. An
            // even total splits exactly in half.
            totalRows = reportTable.Rows.Count + 6;
            int half = (int)(totalRows / 2);
            int leftCount = 0;
            int rightCount = 0;

            if (totalRows == (half * 2))
            {
                leftCount = rightCount = half;
            }
            else
            {
                leftCount = rightCount = half;

                if (totalRows - (half * 2) > 0)
                {
                    leftCount++;
                }

                if (totalRows - ((half * 2) + 1) > 0)
                {
                    rightCount++;
                }
            }

            // The counts now refer to data rows only, and leftCount + rightCount equals
            // reportTable.Rows.Count. Rows 0 to leftCount - 1 go to the first page and the rest to
            // the second.
            leftCount -= 3;
            rightCount -= 3;
            leftRow = 3;
            rightRow = 3;
            int leftRowDefinition;
            int rightRowDefinition;

            // One star-sized row is added per data row, so the rows share the space below the
            // fixed heading row equally.
            for (leftRowDefinition = 0; leftRowDefinition < leftCount; leftRowDefinition++)
            {
                leftGrid.RowDefinitions.Add(new RowDefinition());
            }

            for (rightRowDefinition = 0; rightRowDefinition < rightCount; rightRowDefinition++)
            {
                rightGrid.RowDefinitions.Add(new RowDefinition());
            }

            // With more than 60 rows on the left page, the data font drops by one base unit. The
            // heading cells were already created at the earlier size and keep it.
            if (leftCount > 60)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            }

            bool hasDevShayan = false;
            rowIndex = 0;

            // Data row i of this page goes to grid row 3 + i. Every cell sits in a Border so that
            // the background fills the whole cell.
            for (; rowIndex < leftCount; rowIndex++)
            {
                background = Brushes.White;

                // A new brush is made for each flagged row. The hasDevShayan flag decides whether
                // the explanatory note is placed in this page's row 1.
                if (Convert.ToInt32(reportTable.Rows[rowIndex]["DevShayan"]) == 1)
                {
                    background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                    hasDevShayan = true;
                }

                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Date"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 0);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Vaar"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 1);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(2, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Tithi"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 2);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(2, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Pravishte"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 3);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Nak"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 4);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["MoonSign"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 5);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["SunSign"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 6);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                // The Rekha cell goes in column 8 and the Time cell in column 7, matching the
                // heading order. Time alone uses EnglishFont at CellFontSize, because its text can
                // hold several ranges joined by "|".
                textBlock = new TextBlock();
                textBlock.Margin = new Thickness(3, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Rekha"].ToString();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 8);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.EnglishFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Time"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, leftRow);
                Grid.SetColumn(cell, 7);
                cell.Child = textBlock;
                cell.Background = background;
                leftGrid.Children.Add(cell);
                leftRow++;
            }

            // The note is right-aligned in row 1 across all columns, so it shares that row with
            // the lower part of a two-row title.
            if (hasDevShayan)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.FontSize = FooterFontSize;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Margin = new Thickness(0, 0, 2, 0);
                Grid.SetRow(textBlock, 1);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                leftGrid.Children.Add(textBlock);
            }

            // The flag is reset so that the second page shows the note only when one of its own
            // rows is shaded.
            hasDevShayan = false;
            rowIndex = leftCount;

            // The right page starts at reportTable row leftCount and runs to the end, which is
            // exactly rightCount rows. Its cells repeat the left page layout.
            for (; rowIndex < reportTable.Rows.Count; rowIndex++)
            {
                background = Brushes.White;

                if (Convert.ToInt32(reportTable.Rows[rowIndex]["DevShayan"]) == 1)
                {
                    background = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                    hasDevShayan = true;
                }

                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Date"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 0);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Vaar"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 1);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(2, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Tithi"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 2);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(2, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Pravishte"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 3);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Nak"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 4);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["MoonSign"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 5);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["SunSign"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 6);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.Margin = new Thickness(3, 0, 0, 0);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Rekha"].ToString();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 8);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.EnglishFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = reportTable.Rows[rowIndex]["Time"].ToString();
                cell = new Border();
                cell.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(cell, rightRow);
                Grid.SetColumn(cell, 7);
                cell.Child = textBlock;
                cell.Background = background;
                rightGrid.Children.Add(cell);
                rightRow++;
            }

            if (hasDevShayan)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = Fonts.HindiFont;
                textBlock.FontSize = FooterFontSize;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Margin = new Thickness(0, 0, 2, 0);
                Grid.SetRow(textBlock, 1);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnMuhurtaRptNote"), ref LanguageResources)[0];
                rightGrid.Children.Add(textBlock);
            }

            // This rule runs along the bottom of row 1, under the title and note area, on the
            // first page.
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(CornerRadiusValue);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 1);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            leftGrid.Children.Add(line);
            int leftSeparator;

            // A thin rule is drawn at the top of every fifth data row after the first. For
            // example, data row 5 sits in grid row 8.
            for (leftSeparator = 0; leftSeparator < leftCount; leftSeparator++)
            {
                if (leftSeparator % 5 == 0 && leftSeparator > 0)
                {
                    line = new Border();
                    line.BorderThickness = new Thickness(0, 0, 0, 0.25);
                    line.CornerRadius = new CornerRadius(CornerRadiusValue);
                    line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
                    line.HorizontalAlignment = HorizontalAlignment.Stretch;
                    line.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(line, leftSeparator + 3);
                    Grid.SetColumn(line, 0);
                    Grid.SetColumnSpan(line, columnCount);
                    leftGrid.Children.Add(line);
                }
            }

            int leftColumn;

            // The half-unit right edge of each column runs from the heading row to the last data
            // row. With leftCount 23, leftRow ends at 26 and each line spans 24 rows.
            for (leftColumn = 0; leftColumn < columnCount; leftColumn++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0.5, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, headerRow);
                Grid.SetColumn(line, leftColumn);
                Grid.SetRowSpan(line, leftRow - headerRow);
                leftGrid.Children.Add(line);
            }

            // A heavier right edge on the last column and a left edge on column 0 close the
            // table's outer frame, and the bottom rule in row leftRow - 1 finishes it.
            line = new Border();
            line.BorderThickness = new Thickness(1, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Right;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, headerRow);
            Grid.SetColumn(line, columnCount - 1);
            Grid.SetRowSpan(line, leftRow - headerRow);
            leftGrid.Children.Add(line);
            line = new Border();
            line.BorderThickness = new Thickness(1, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Left;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, headerRow);
            Grid.SetColumn(line, 0);
            Grid.SetRowSpan(line, leftRow - headerRow);
            leftGrid.Children.Add(line);
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(CornerRadiusValue);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, leftRow - 1);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            leftGrid.Children.Add(line);
            // The second page gets the same set of rules, using rightCount and rightRow in place
            // of the left values.
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(CornerRadiusValue);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, 1);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            rightGrid.Children.Add(line);
            int rightSeparator;

            for (rightSeparator = 0; rightSeparator < rightCount; rightSeparator++)
            {
                if (rightSeparator % 5 == 0 && rightSeparator > 0)
                {
                    line = new Border();
                    line.BorderThickness = new Thickness(0, 0, 0, 0.25);
                    line.CornerRadius = new CornerRadius(CornerRadiusValue);
                    line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
                    line.HorizontalAlignment = HorizontalAlignment.Stretch;
                    line.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(line, rightSeparator + 3);
                    Grid.SetColumn(line, 0);
                    Grid.SetColumnSpan(line, columnCount);
                    rightGrid.Children.Add(line);
                }
            }

            int rightColumn;

            for (rightColumn = 0; rightColumn < columnCount; rightColumn++)
            {
                line = new Border();
                line.BorderThickness = new Thickness(0.5, 0, 0, 0);
                line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, headerRow);
                Grid.SetColumn(line, rightColumn);
                Grid.SetRowSpan(line, rightRow - headerRow);
                rightGrid.Children.Add(line);
            }

            line = new Border();
            line.BorderThickness = new Thickness(1, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Right;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, headerRow);
            Grid.SetColumn(line, columnCount - 1);
            Grid.SetRowSpan(line, rightRow - headerRow);
            rightGrid.Children.Add(line);
            line = new Border();
            line.BorderThickness = new Thickness(1, 0, 0, 0);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Left;
            line.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(line, headerRow);
            Grid.SetColumn(line, 0);
            Grid.SetRowSpan(line, rightRow - headerRow);
            rightGrid.Children.Add(line);
            line = new Border();
            line.BorderThickness = new Thickness(0, 0, 0, 1);
            line.CornerRadius = new CornerRadius(CornerRadiusValue);
            line.BorderBrush = new SolidColorBrush(GlobalState.Palette.LineColor);
            line.HorizontalAlignment = HorizontalAlignment.Stretch;
            line.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(line, rightRow - 1);
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, columnCount);
            rightGrid.Children.Add(line);
            // The first page is complete only now. PrintChartPage is called once, for this page,
            // before the page counters move.
            viewbox.Child = leftGrid;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");

            // In preview, the method stops after the first page when PageNumber2 has reached
            // MaxPages, and restores the shared state before returning. Otherwise it only advances
            // PageNumber2.
            if (IsPreview)
            {
                if (MaxPages == PageNumber2)
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.OptCalanderMode = savedCalendarMode;
                    return;
                }

                PageNumber2++;
            }
            else
            {
                // When printing, the finished page is added and labelled as the prefix followed by
                // "-[n]", where n is the new PageNumber2, under the new PageNumber.
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // The second page repeats the page setup with fresh scales. Its Viewbox uses
            // Stretch.Fill, so rightGrid is stretched to the page on both axes instead of keeping
            // its proportions.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            pageGrid.Margin = new Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            viewbox.Child = rightGrid;
            pageGrid.Children.Add(viewbox);
            Page.Children.Add(pageGrid);
            // ActiveSet is cleared and the saved calendar mode is restored on this normal exit,
            // just as on the early preview return.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.OptCalanderMode = savedCalendarMode;
        }

    }

}

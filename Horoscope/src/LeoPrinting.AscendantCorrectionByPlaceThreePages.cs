/*
 * Lays out a three-page printed table inside the LeoPrinting control. One fixed reference place
 * and 120 cities read from CityLatLongForPanchang each go through
 * Panchang.CallAscEnding1ReportForCity, which gives twelve per-sign values. Each city's values are
 * turned into whole minutes and shown as differences from the reference. BuildReportGrids builds
 * three fifteen-column WPF grids, puts 40 cities in each and draws their rules, then wraps each
 * grid in a Border, a Viewbox and a page grid and adds it to Page. Each place is installed in the
 * shared DallaRa.GlobalFunction.ActiveSet just before SetAstroData and the report call. Paging
 * runs through StartPage, AddCurrentPage, PageNumber, PageNumber2 and the CountingPages flag.
 */
#pragma warning disable 1591

namespace Horoscope {
    
    
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #region ArithematicFunctions
        /// <summary>
        /// Builds the three pages of the ascendant-ending table: cities with SNo 1–40, 41–80 and
        /// 81–120. Each row shows name, latitude, longitude and twelve per-sign minute differences
        /// against the fixed reference place. All 120 cities are computed and all three grids
        /// filled before the first page is emitted, so an early return while counting pages still
        /// pays for the full calculation. On return, DallaRa.GlobalFunction.ActiveSet is left on
        /// the last city processed.
        /// </summary>
        private void BuildReportGrids(double left, double right, double top, double bottom, double width, double height) {
            // Copies of the margin arguments. left is converted by ToLeftMargin below, while right
            // and bottom go into the page margin unconverted.
            double leftInput = left; double rightEdge = right; double bottomEdge = bottom;

            // Opens the first page and resets BaseOffset. ComputeScale then sets the ScaleX and
            // ScaleY used by every column width, font size and header height below, so it must run
            // before any of them is computed. All three grids are sized from this first call.
            StartPage(); BaseOffset = 0; ComputeScale(width, height);
            // Only the left and top margins pass through the conversion helpers. The right and
            // bottom values stay as the caller gave them.
            double leftEdge = ToLeftMargin(leftInput); double topEdge = ToTopMargin(top);
            // Fonts scale by ScaleX capped at ScaleY, while column widths use ScaleX
            // uncapped. With ScaleX 2 and ScaleY 1.5, fonts scale by 1.5 but a sign
            // column is 76 wide.
            double scale = ScaleX; if (ScaleX > ScaleY) scale = ScaleY;
            // Every chart type other than 0 and 11 gets a header font one point larger and a cell
            // font three points smaller than the base. With BaseSize 12, Padding 0 and scale 1.5,
            // the header is (int)19.5 = 19 and the cell is (int)13.5 = 13. The int cast truncates
            // rather than rounds.
            if (ChartType != 0 && ChartType != 11) {
            SmallFontSize2 = (int)((BaseSize + 1 + Padding) * scale); TitleFontSize = (int)((TitleFontBase + Padding) * scale);
            TitleFontSize2 = (int)((SubtitleBaseSize + Padding) * scale); CellFontSize = (int)((BaseSize - 3 + Padding) * scale);
            } else {
            // Chart types 0 and 11 use BaseSize for both header and cells. With the same numbers
            // as above, both come to (int)18.0 = 18. The title sizes are the same in both
            // branches.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale); TitleFontSize = (int)((TitleFontBase + Padding) * scale);
            TitleFontSize2 = (int)((SubtitleBaseSize + Padding) * scale); CellFontSize = (int)((BaseSize + Padding) * scale);}
            // One formatter is shared by all 120 cities and twelve signs. It only converts the
            // per-sign values to whole minutes.
            DegreeFormatter formatter = new DegreeFormatter();
            // The first page's table holds cities with SNo 1 to 40. Its size is the page size
            // times WidthScale and HeightScale, but the Viewbox later stretches it to fill the
            // page grid anyway.
            System.Windows.Controls.Grid firstGrid = new System.Windows.Controls.Grid();
            firstGrid.Width = width * WidthScale; firstGrid.Height = height * HeightScale;
            // Fifteen columns: city, latitude, longitude, then one per sign. The widths add to 108
            // + 14 × 38 = 640 units of ScaleX. The count must match the fifteen headers in
            // Latitudes and the 15 used for the title and rule spans.
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(108 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); firstGrid.ColumnDefinitions.Add(column);

            // The second grid repeats the first grid's fifteen columns and size exactly. It holds
            // cities 41 to 80, so any width change must be made in all three grids to keep the
            // pages aligned.
            System.Windows.Controls.Grid secondGrid = new System.Windows.Controls.Grid();
            secondGrid.Width = width * WidthScale; secondGrid.Height = height * HeightScale;
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(108 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); secondGrid.ColumnDefinitions.Add(column);

            // The third grid is the same again and holds cities 81 to 120.
            System.Windows.Controls.Grid thirdGrid = new System.Windows.Controls.Grid();
            thirdGrid.Width = width * WidthScale; thirdGrid.Height = height * HeightScale;
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(108 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition(); column.Width = new System.Windows.GridLength(38 * ScaleX); thirdGrid.ColumnDefinitions.Add(column);

            // Each row counter starts at -1 and is raised right after each RowDefinitions.Add, so
            // it always holds the index of the grid's last row. After two title rows it is 1,
            // after the header row it is 2, and after 40 city rows it is 42.
            System.Windows.Controls.TextBlock text; int firstRow = -1, secondRow = -1, thirdRow = -1;
            // The page grid has one row and one column and only hosts the Viewbox. It is rebuilt
            // for each later page because a WPF element can have only one parent.
            System.Windows.Controls.Grid pageGrid = new System.Windows.Controls.Grid();
            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // The Viewbox scales the finished table to the page grid's size.
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Places the table on the page with the converted left and top margins and the raw
            // right and bottom values.
            pageGrid.Margin = new System.Windows.Thickness(leftEdge, topEdge, rightEdge, bottomEdge);
            pageGrid.Width = width*WidthScale; pageGrid.Height = height*HeightScale; pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0); System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            // Stretch.Fill scales width and height independently. The table therefore fills the
            // page even when its aspect ratio differs, and text may be stretched unevenly.
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Builds the fifteen header labels. Three come from resource text and twelve are the
            // sign names in SignNames order, which must match the order of the per-sign values
            // placed in columns 3 to 14. For chart types other than 0 and 11, the three label
            // texts are items 6, 7 and 8 of the split lBirthDetails string.
            if (ChartType != 0 && ChartType != 11) {
            Latitudes = new string[] { ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[6],
                ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[7],
                ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[8],
                SignNames[0], SignNames[1], SignNames[2], SignNames[3], SignNames[4], SignNames[5],
                SignNames[6], SignNames[7], SignNames[8], SignNames[9], SignNames[10], SignNames[11] };
            } else {
            // Chart types 0 and 11 keep item 6 of lBirthDetails for the first column. The latitude
            // and longitude headings come from items 1 and 2 of tAngularDistance instead.
            Latitudes = new string[] { ChartData.SplitResourceText(LanguageStrings.GetString("lBirthDetails"), ref LanguageStrings)[6],
                ChartData.SplitResourceText(LanguageStrings.GetString("tAngularDistance"), ref LanguageStrings)[1],
                ChartData.SplitResourceText(LanguageStrings.GetString("tAngularDistance"), ref LanguageStrings)[2],
                SignNames[0], SignNames[1], SignNames[2], SignNames[3], SignNames[4], SignNames[5],
                SignNames[6], SignNames[7], SignNames[8], SignNames[9], SignNames[10], SignNames[11] };}

            // columnCount (15) sets the span of the title and of every horizontal rule. It is set
            // to 13 before the helper calls at the end of the method.
            string title = ""; int columnCount = 15;
            // Only ChartType 0 gets this English title. Every other type, including 11, gets the
            // second string.
            if (ChartType == 0) title = "Ascendent Ending Correction- Based on Place";
            else title = "LFkkukuqlkj yXu la'k®/ku lkj.kh";
            
            // Two title rows are added before the header, so the title spans rows 0 and 1 and the
            // header falls on row 2. The rules drawn later hard-code rows 2 and 3 on that basis.
            firstGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); firstRow++;
            firstGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); firstRow++;
            text = new System.Windows.Controls.TextBlock(); text.FontSize = TitleFontSize; text.FontFamily = Fonts.TitleFont;
            text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // firstRow is 1 here, so firstRow - 1 puts the title at row 0, spanning both title
            // rows and all fifteen columns.
            System.Windows.Controls.Grid.SetRow(text, firstRow - 1); System.Windows.Controls.Grid.SetRowSpan(text, 2);
            System.Windows.Controls.Grid.SetColumn(text, 0); System.Windows.Controls.Grid.SetColumnSpan(text, columnCount);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = title; firstGrid.Children.Add(text);

            // Same title block for the second grid. Its own counter also ends at 1.
            secondGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); secondRow++;
            secondGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); secondRow++;
            text = new System.Windows.Controls.TextBlock(); text.FontSize = TitleFontSize; text.FontFamily = Fonts.TitleFont;
            text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, secondRow - 1); System.Windows.Controls.Grid.SetRowSpan(text, 2);
            System.Windows.Controls.Grid.SetColumn(text, 0); System.Windows.Controls.Grid.SetColumnSpan(text, columnCount);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = title; secondGrid.Children.Add(text);

            // Same title block for the third grid.
            thirdGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); thirdRow++;
            thirdGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); thirdRow++;
            text = new System.Windows.Controls.TextBlock(); text.FontSize = TitleFontSize; text.FontFamily = Fonts.TitleFont;
            text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, thirdRow - 1); System.Windows.Controls.Grid.SetRowSpan(text, 2);
            System.Windows.Controls.Grid.SetColumn(text, 0); System.Windows.Controls.Grid.SetColumnSpan(text, columnCount);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = title; thirdGrid.Children.Add(text);

            // These arrays only give the out parameters a value beforehand.
            // CallAscEnding1ReportForCity replaces them through out, and the code reads twelve
            // entries, one per sign.
            double[] referenceTimes = new double[12]; double[] cityTimes = new double[12];
            // One Panchang and one DtType serve the reference and all 120 cities. date is refilled
            // from each set's DOB before every report call.
            DallaRa.Panchang panchang = new DallaRa.Panchang(); DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.SetClass citySet = new DallaRa.SetClass();
            DallaRa.SetClass referenceSet = new DallaRa.SetClass();
            // The Astronomy instance is created only when the field is still null. Later runs
            // reuse it.
            if (Astronomy == null) Astronomy = new DallaRa.Astronomy();
            
            //Ujjain
            referenceSet = new DallaRa.SetClass(); referenceSet.DOB.StrToDtType("01/07/2001"); referenceSet.TOB.StrToTmType("12:00:00");
            // Reference place. Zone gets the same string as the longitude, and every city below
            // gets this same Zone value.
            referenceSet.Latitude.StrToLatLongType("23:00N"); referenceSet.Longitude.StrToLatLongType("82:30E"); referenceSet.Zone.StrToLatLongType("82:30E");
            // TCor is 0 for the reference and for every city. ActiveSet is cleared and then
            // assigned, the same order used in each city loop.
            referenceSet.City = "Ujjain"; referenceSet.Country = "India"; referenceSet.TCor = 0; DallaRa.GlobalFunction.ActiveSet = null;
            // The set goes into the shared ActiveSet before SetAstroData, which takes no set
            // argument. Calling it before the assignment would work on whatever set was active
            // before.
            DallaRa.GlobalFunction.ActiveSet = referenceSet; Astronomy.SetAstroData(); date.StrToDtType(referenceSet.DOB.DateToStr());
            // referenceTimes is filled once and used unchanged for the difference in all 120 rows.
            panchang.CallAscEnding1ReportForCity(date, out referenceTimes);
                    
            firstGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); firstRow++;
            // Row 2 is the header row and the only row with a fixed height: 18 × ScaleY, which
            // is 27 with ScaleY 1.5. All other rows keep WPF's default 1* height and share the
            // remaining height equally. The fixed height uses ScaleY, not the capped scale, so
            // it does not follow ScaleX.
            firstGrid.RowDefinitions[firstRow].Height = new System.Windows.GridLength(18 * ScaleY);
            // Header row for the second grid, with the same fixed height of 18 × ScaleY.
            secondGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); secondRow++;
            secondGrid.RowDefinitions[secondRow].Height = new System.Windows.GridLength(18 * ScaleY);
            // Header row for the third grid. thirdRow reaches 2 here, the same value secondRow
            // holds at this point.
            thirdGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); thirdRow++;
            thirdGrid.RowDefinitions[secondRow].Height = new System.Windows.GridLength(18 * ScaleY);

            // Latitudes has fifteen entries, so each grid gets one bold header per column in row
            // 2. The same label objects cannot be shared, so three TextBlocks are created per
            // column.
            for (int index = 0; index < Latitudes.Length; index++) {
            text = new System.Windows.Controls.TextBlock(); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.HeaderFont;
            text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, firstRow); System.Windows.Controls.Grid.SetColumn(text, index);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = Latitudes[index]; firstGrid.Children.Add(text);
            text = new System.Windows.Controls.TextBlock(); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.HeaderFont;
            text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, secondRow); System.Windows.Controls.Grid.SetColumn(text, index);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = Latitudes[index]; secondGrid.Children.Add(text);
            text = new System.Windows.Controls.TextBlock(); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.HeaderFont;
            text.FontWeight = System.Windows.FontWeights.Bold; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(text, thirdRow); System.Windows.Controls.Grid.SetColumn(text, index);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Text = Latitudes[index]; thirdGrid.Children.Add(text); }

            // One query loads all cities, ordered by SNo. Each page loop then picks its rows by
            // SNo rather than by position in the table.
            System.Data.DataTable cities = DallaRa.DBModule.GetDataTable("Select * from CityLatLongForPanchang order by SNo", "LeoMaster", true);
            // referenceMinutes, cityMinutes and difference are reused for every cell and hold only
            // the current sign's values.
            int referenceMinutes = 0, cityMinutes = 0, difference = 0;
            // First page: loop indices 0 to 39 look up SNo 1 to 40.
            for (int city = 0; city < 40; city++) {
                // Every SNo from 1 to 120 must exist in the table. If a SNo is missing, Select
                // returns an empty array and rows[0] throws. If a SNo appears twice, only the
                // first match is used.
                System.Data.DataRow[] rows = cities.Select("SNo=" + (city + 1)); citySet = new DallaRa.SetClass();
                // Each city uses the same date and time strings as the reference, the same Zone
                // and TCor 0. Apart from the name, latitude and longitude are the only inputs that
                // differ from the reference set.
                citySet.DOB.StrToDtType("01/07/2001"); citySet.TOB.StrToTmType("12:00:00"); citySet.Latitude.StrToLatLongType(rows[0]["Latitude"].ToString());
                citySet.Longitude.StrToLatLongType(rows[0]["Longitude"].ToString()); citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = rows[0]["City"].ToString(); citySet.Country = "India"; citySet.TCor = 0; DallaRa.GlobalFunction.ActiveSet = null;
                // The city set replaces the previous one in ActiveSet before SetAstroData,
                // mirroring the reference sequence. After the third loop the last city stays
                // active.
                DallaRa.GlobalFunction.ActiveSet = citySet; Astronomy.SetAstroData(); date.StrToDtType(citySet.DOB.DateToStr());
                // cityTimes is overwritten for each city, so it only holds the current row's
                // values.
                panchang.CallAscEnding1ReportForCity(date, out cityTimes);

                // One new row per city. For the first city, firstRow becomes 3, the row directly
                // under the header.
                firstGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); firstRow++;
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, firstRow);
                // The city name is left-aligned, with a 3-unit left margin so it does not touch
                // the cell edge.
                System.Windows.Controls.Grid.SetColumn(text, 0); text.Margin = new System.Windows.Thickness(3, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                // The name, latitude and longitude are read back from ActiveSet, which at this
                // point is the citySet just installed.
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = DallaRa.GlobalFunction.ActiveSet.City; firstGrid.Children.Add(text);
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, firstRow);
                System.Windows.Controls.Grid.SetColumn(text, 1);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // LatLongToStr1 formats the parsed latitude. The cell shows that formatted value,
                // not the raw table string.
                text.Text = DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStr1(); firstGrid.Children.Add(text);
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, firstRow);
                System.Windows.Controls.Grid.SetColumn(text, 2);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStr1(); firstGrid.Children.Add(text);

                // Sign index 0 to 11 pairs referenceTimes[sign] with cityTimes[sign] and writes to
                // column sign + 3, after the name, latitude and longitude columns.
                for (int sign = 0; sign < 12; sign++) {
                    // Both values are converted to whole minutes before subtracting, so the table
                    // shows integer minute differences.
                    formatter.ToTotalMinutes(referenceTimes[sign], out referenceMinutes);
                    formatter.ToTotalMinutes(cityTimes[sign], out cityMinutes);
                    difference = cityMinutes - referenceMinutes;
                    // 360 × 4 is 1440. A difference below -720 or above 720 is shifted by one 1440
                    // step, bringing it back into the range -720 to 720. For example, 5 - 1435 =
                    // -1430 becomes 10, and 1430 - 5 = 1425 becomes -15. Exactly ±720 is left
                    // unchanged.
                    if (difference < -720) difference += 360 * 4; else if (difference > 720) difference -= 360 * 4;
                    text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                    text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(text, firstRow);
                    System.Windows.Controls.Grid.SetColumn(text, sign + 3);
                    // Difference cells are right-aligned with a 3-unit right margin, so the digits
                    // line up against each column's right rule.
                    text.Margin = new System.Windows.Thickness(0, 0, 3, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    // The difference is printed as a plain signed integer. Negative values carry a
                    // minus sign.
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = System.Convert.ToString(difference);
                    firstGrid.Children.Add(text); }

            }

            // Second page: indices 40 to 79 look up SNo 41 to 80, with the same per-city steps as
            // the first loop.
            for (int city = 40; city < 80; city++) {
                System.Data.DataRow[] rows = cities.Select("SNo=" + (city + 1)); citySet = new DallaRa.SetClass();
                citySet.DOB.StrToDtType("01/07/2001"); citySet.TOB.StrToTmType("12:00:00"); citySet.Latitude.StrToLatLongType(rows[0]["Latitude"].ToString());
                citySet.Longitude.StrToLatLongType(rows[0]["Longitude"].ToString()); citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = rows[0]["City"].ToString(); citySet.Country = "India"; citySet.TCor = 0; DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = citySet; Astronomy.SetAstroData(); date.StrToDtType(citySet.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(date, out cityTimes);

                // secondRow starts at 2 here, so the 40 rows become rows 3 to 42 of the second
                // grid.
                secondGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); secondRow++;
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, secondRow);
                System.Windows.Controls.Grid.SetColumn(text, 0); text.Margin = new System.Windows.Thickness(3, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = DallaRa.GlobalFunction.ActiveSet.City; secondGrid.Children.Add(text);
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, secondRow);
                System.Windows.Controls.Grid.SetColumn(text, 1);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStr1(); secondGrid.Children.Add(text);
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, secondRow);
                System.Windows.Controls.Grid.SetColumn(text, 2);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStr1(); secondGrid.Children.Add(text);

                // Same per-sign minute difference and ±720 fold as on the first page.
                for (int sign = 0; sign < 12; sign++) {
                    formatter.ToTotalMinutes(referenceTimes[sign], out referenceMinutes);
                    formatter.ToTotalMinutes(cityTimes[sign], out cityMinutes);
                    difference = cityMinutes - referenceMinutes;
                    if (difference < -720) difference += 360 * 4; else if (difference > 720) difference -= 360 * 4;
                    text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize;
                    text.FontFamily = Fonts.CellFont; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(text, secondRow);
                    System.Windows.Controls.Grid.SetColumn(text, sign + 3);
                    text.Margin = new System.Windows.Thickness(0, 0, 3, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = System.Convert.ToString(difference);
                    secondGrid.Children.Add(text); }

            }

            // Third page: indices 80 to 119 look up SNo 81 to 120.
            for (int city = 80; city < 120; city++) {
                System.Data.DataRow[] rows = cities.Select("SNo=" + (city + 1)); citySet = new DallaRa.SetClass();
                citySet.DOB.StrToDtType("01/07/2001"); citySet.TOB.StrToTmType("12:00:00"); citySet.Latitude.StrToLatLongType(rows[0]["Latitude"].ToString());
                citySet.Longitude.StrToLatLongType(rows[0]["Longitude"].ToString()); citySet.Zone.StrToLatLongType("82:30E");
                citySet.City = rows[0]["City"].ToString(); citySet.Country = "India"; citySet.TCor = 0; DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = citySet; Astronomy.SetAstroData(); date.StrToDtType(citySet.DOB.DateToStr());
                panchang.CallAscEnding1ReportForCity(date, out cityTimes);

                // thirdRow goes from 2 to 42 across these 40 rows.
                thirdGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); thirdRow++;
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, thirdRow);
                System.Windows.Controls.Grid.SetColumn(text, 0); text.Margin = new System.Windows.Thickness(3, 0, 0, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = DallaRa.GlobalFunction.ActiveSet.City;
                thirdGrid.Children.Add(text); text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize;
                text.FontFamily = Fonts.CellFont; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, thirdRow);
                System.Windows.Controls.Grid.SetColumn(text, 1);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = DallaRa.GlobalFunction.ActiveSet.Latitude.LatLongToStr1(); thirdGrid.Children.Add(text);
                text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize; text.FontFamily = Fonts.CellFont;
                text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                System.Windows.Controls.Grid.SetRow(text, thirdRow);
                System.Windows.Controls.Grid.SetColumn(text, 2);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text.Text = DallaRa.GlobalFunction.ActiveSet.Longitude.LatLongToStr1(); thirdGrid.Children.Add(text);

                // Same per-sign difference and fold for the third page.
                for (int sign = 0; sign < 12; sign++) {
                    formatter.ToTotalMinutes(referenceTimes[sign], out referenceMinutes);
                    formatter.ToTotalMinutes(cityTimes[sign], out cityMinutes);
                    difference = cityMinutes - referenceMinutes;
                    if (difference < -720) difference += 360 * 4; else if (difference > 720) difference -= 360 * 4;
                    text = new System.Windows.Controls.TextBlock(); text.FontSize = CellFontSize;
                    text.FontFamily = Fonts.CellFont; text.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                    System.Windows.Controls.Grid.SetRow(text, thirdRow);
                    System.Windows.Controls.Grid.SetColumn(text, sign + 3);
                    text.Margin = new System.Windows.Thickness(0, 0, 3, 0);
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Center; text.Text = System.Convert.ToString(difference);
                    thirdGrid.Children.Add(text); }

            }

            // Thickness(0, 0, 0, 1) sets only the bottom edge, and VerticalAlignment.Top shrinks
            // the border to that one-unit edge at the top of its row. In row 2 this draws a line
            // above the header.
            System.Windows.Controls.Border rule = new System.Windows.Controls.Border();
            rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1); rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); firstGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1); 
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // The same kind of border at the top of row 3 draws the line between the header and
            // the first city.
            System.Windows.Controls.Grid.SetRow(rule, 3); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); firstGrid.Children.Add(rule);

            // A thin GridLineColor line below every fifth city row. With firstRow 42, 42 / 5 is 8,
            // so groups 1 to 7 land on rows 7, 12, …, 37, after cities 5, 10, …, 35. Row 42, the
            // last city, gets no group line.
            for (int group = 1; group < (firstRow/5); group++) {
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0.5); 
                rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.GridLineColor); 
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rule, (group * 5) + 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
                System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); firstGrid.Children.Add(rule); }

            // One half-unit line per column, right-aligned, so it sits on the column's right edge.
            // Each line starts at the header row 2 and spans firstRow rows. The last one, in
            // column 14, forms the table's right edge.
            for (int index = 0; index < (columnCount - 0); index++) {
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, index); 
                System.Windows.Controls.Grid.SetRowSpan(rule, firstRow); firstGrid.Children.Add(rule); }

            // When BoxedLayout is off, the grid draws its own outer lines. When it is on, the
            // Border frame below draws the box instead.
            if (!BoxedLayout) {
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0); 
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; 
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // A one-unit right edge on column 14, drawn over the half-unit column rule.
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 14); 
            System.Windows.Controls.Grid.SetRowSpan(rule, firstRow + 1); firstGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0); 
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            // A one-unit left edge on column 0, starting at the header row.
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetRowSpan(rule, firstRow + 1); firstGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // A bottom line under the last city row, firstRow (42 when all 40 rows are present).
            System.Windows.Controls.Grid.SetRow(rule, firstRow); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); firstGrid.Children.Add(rule); }

            // The same header rules at rows 2 and 3 for the second grid.
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1); 
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); secondGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1); 
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(rule, 3); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); secondGrid.Children.Add(rule);

            // Fifth-row group lines for the second grid. secondRow is also 42, so these rows match
            // the first page.
            for (int group = 1; group < (secondRow / 5); group++) {
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0.5);
                rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); 
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.GridLineColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; 
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rule, (group * 5) + 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
                System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); secondGrid.Children.Add(rule); }

            // Column rules for the second grid, spanning secondRow rows from the header.
            for (int index = 0; index < (columnCount - 0); index++) {
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, index); 
                System.Windows.Controls.Grid.SetRowSpan(rule, secondRow); secondGrid.Children.Add(rule); }

            // Outer lines for the second grid when BoxedLayout is off.
            if (!BoxedLayout) {
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0); 
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 14); 
            System.Windows.Controls.Grid.SetRowSpan(rule, secondRow + 1); secondGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0); 
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 0);
            System.Windows.Controls.Grid.SetRowSpan(rule, secondRow + 1); secondGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(rule, secondRow); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); secondGrid.Children.Add(rule); }

            // Header rules for the third grid.
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); thirdGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(rule, 3); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); thirdGrid.Children.Add(rule);

            // Fifth-row group lines for the third grid, driven by thirdRow.
            for (int group = 1; group < (thirdRow / 5); group++) {
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0.5);
                rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); 
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.GridLineColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; 
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(rule, (group * 5) + 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
                System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); thirdGrid.Children.Add(rule); }

            // Column rules for the third grid, spanning thirdRow rows.
            for (int index = 0; index < (columnCount - 0); index++) {
                rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, index); 
                System.Windows.Controls.Grid.SetRowSpan(rule, thirdRow); thirdGrid.Children.Add(rule); }

            // Outer lines for the third grid when BoxedLayout is off.
            if (!BoxedLayout) {
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0); 
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; 
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 14); 
            System.Windows.Controls.Grid.SetRowSpan(rule, thirdRow + 1); thirdGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0); 
            rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(rule, 2); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetRowSpan(rule, thirdRow + 1); thirdGrid.Children.Add(rule);
            rule = new System.Windows.Controls.Border(); rule.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            rule.CornerRadius = new System.Windows.CornerRadius(BorderRadius); rule.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); 
            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(rule, thirdRow); System.Windows.Controls.Grid.SetColumn(rule, 0); 
            System.Windows.Controls.Grid.SetColumnSpan(rule, columnCount); thirdGrid.Children.Add(rule); }



            #region PrintChartNo1
            // The frame has no border unless BoxedLayout is on. Then it draws a one-unit box
            // around the whole grid with BorderRadius corners.
            System.Windows.Controls.Border frame = new System.Windows.Controls.Border();
            if (BoxedLayout) {
            frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            frame.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius); }
            // columnCount is set to 13 here and passed as 14 to AddRangeRowRules, with start row 2
            // and the last row index. AddVerticalRulesAt gets start 1, the column list 0, 2, 4 and
            // the same last row.
            columnCount = 13; AddRangeRowRules(ref firstGrid, 2, columnCount + 1, firstRow); int firstRuleStart = 1; AddVerticalRulesAt(ref firstGrid, firstRuleStart, new int[] { 0, 2, 4 }, firstRow);
            // Nesting order: grid inside frame, frame inside Viewbox, Viewbox inside the page
            // grid, which goes onto Page.
            frame.Child = firstGrid; viewbox.Child = frame;
            pageGrid.Children.Add(viewbox); Page.Children.Add(pageGrid);
            // During page counting, nothing is emitted. PageNumber2 counts pages, and once it
            // equals MaxPages the method returns before building further pages. Otherwise
            // PageNumber goes up, AddCurrentPage is called and a label of the form prefix-[n] is
            // stored under the new PageNumber.
            if (CountingPages) {
                if (MaxPages == PageNumber2) { return; } PageNumber2++; }
            else { PageNumber++; AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]"); }
            #endregion

            #region PrintChartNo2
            // The second page starts over: StartPage and ComputeScale run again and a fresh page
            // grid and Viewbox are built. secondGrid keeps the column widths computed from the
            // first ComputeScale call.
            StartPage(); BaseOffset = 0; ComputeScale(width, height); pageGrid = new System.Windows.Controls.Grid();
            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition()); viewbox = new System.Windows.Controls.Viewbox();
            pageGrid.Margin = new System.Windows.Thickness(leftEdge, topEdge, rightEdge, bottomEdge);
            pageGrid.Width = width*WidthScale; pageGrid.Height = height*HeightScale; pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0); System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // A new frame is needed because the first one already belongs to the first page.
            frame = new System.Windows.Controls.Border();
            if (BoxedLayout) {
            frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            frame.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius); }
            // Same helper calls as the first page, here on secondGrid, passing firstRow as the
            // last row. Both counters are 42 when every city row is present.
            columnCount = 13; AddRangeRowRules(ref secondGrid, 2, columnCount + 1, firstRow); int secondRuleStart = 1; AddVerticalRulesAt(ref secondGrid, secondRuleStart, new int[] { 0, 2, 4 }, firstRow);
            frame.Child = secondGrid; viewbox.Child = frame;
            // Places the second page's table on Page, after which the same counting or emitting
            // step runs.
            pageGrid.Children.Add(viewbox); Page.Children.Add(pageGrid);
            // Same page handling as the first page. In counting mode, a second return point lies
            // here when MaxPages is reached.
            if (CountingPages) {
                if (MaxPages == PageNumber2) { return; } PageNumber2++; }
            else { PageNumber++; AddCurrentPage(); PageNumber2++; PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]"); }
            #endregion

            #region PrintChartNo3
            // The third page is rebuilt the same way: StartPage, ComputeScale and fresh page grid
            // and Viewbox.
            StartPage(); BaseOffset = 0; ComputeScale(width, height); pageGrid = new System.Windows.Controls.Grid();
            pageGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            pageGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition()); viewbox = new System.Windows.Controls.Viewbox();
            pageGrid.Margin = new System.Windows.Thickness(leftEdge, topEdge, rightEdge, bottomEdge);
            pageGrid.Width = width*WidthScale; pageGrid.Height = height*HeightScale; pageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0); System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            frame = new System.Windows.Controls.Border();
            if (BoxedLayout) {
            frame.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            frame.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor); frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius); }
            // Same helper calls on thirdGrid, again passing firstRow as the last row.
            columnCount = 13; AddRangeRowRules(ref thirdGrid, 2, columnCount + 1, firstRow); int thirdRuleStart = 1; AddVerticalRulesAt(ref thirdGrid, thirdRuleStart, new int[] { 0, 2, 4 }, firstRow);
            frame.Child = thirdGrid; viewbox.Child = frame;
            // The third table is added to Page, and the method ends here with no counting or
            // emitting step after this page.
            pageGrid.Children.Add(viewbox); Page.Children.Add(pageGrid);
            #endregion
		}
        #endregion
    }
}

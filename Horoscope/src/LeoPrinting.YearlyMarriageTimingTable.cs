/*
 * Lays out one year of time windows as a table split across two printed pages. BuildMuhurtaPanel3
 * builds a comma-separated input string and hands it to ParseInputSet. That string holds the year,
 * the location in GlobalFunction.MaleSet and a time range read from the MuhurthaAccess table. The
 * method then walks dateTable and, for each date, the slots that muhurtaProcess reports, merging
 * consecutive slots into segments that also break where the nakshatra number changes. Segments
 * become rows of a DataTable, which is split roughly in half between two grids that have the same
 * header and border layout; the first grid goes on the current page through PrintChartPage and the
 * second on a fresh page. GlobalFunction.OptCalanderMode is forced to 1 during the computation and
 * restored on every path that gets past the IsDisabled check.
 */
namespace Horoscope
{
    using DallaRa;
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;

    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// StartX and StartY pass through ToPageX and ToPageY to give the left and top margin,
        /// while EndX and EndY become the right and bottom margin unchanged. The width of the outer
        /// grid and both tables is ElHeight * WidthScale and their height is ElWidth * HeightScale,
        /// used as the names stand. When IsDisabled is set the method returns before any page, font
        /// or global state is touched. The fields dateTable, muhurtaProcess, timeTable and
        /// timeBuffer are read only after ParseInputSet has run.
        /// </summary>
        private void BuildMuhurtaPanel3(double StartX, double EndX, double StartY, double EndY, double ElHeight, double ElWidth)
        {
            double marginLeft = StartX;
            double outY = EndX;
            double outZ = EndY;
            if (IsDisabled)
            {
                return;
            }
            // A new page is begun and ComputeScale is run before ScaleX, ScaleY, ToPageX and
            // ToPageY are read below. BaseOffset is zeroed before either conversion, and the same
            // three steps repeat for the second page.
            StartPage();
            ComputeScale(ElHeight, ElWidth);
            BaseOffset = 0;
            double left = ToPageX(marginLeft);
            double top = ToPageY(StartY);
            // The font scale is the smaller of ScaleX and ScaleY, so text fits the tighter axis.
            // For ScaleX 1.2 and ScaleY 0.9 it is 0.9. With BaseSize 10 and Padding 2,
            // SmallFontSize2 is then (int)(12 * 0.9) = 10, because the cast truncates rather than
            // rounds.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // SmallFontSize2 serves the column labels and every data cell. It is computed again
            // from BaseSize - 1 when the first page holds more than 55 data rows, but only after
            // the labels have been created. TitleFontSize drives the Hindi-font title runs, and
            // the English title runs use it less 4.
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * fontScale);
            this.TitleFontSize = (int)(((this.TitleBaseSize - 1) + this.Padding) * fontScale);
            this.TitleFontSize2 = (int)((this.TitleBaseSize2 + this.Padding) * fontScale);
            this.CellFontSize = (int)(((this.BaseSize - 1) + this.Padding) * fontScale);
            TextBlock textBlock;
            int titleRow = 0;
            StackPanel stackpanel = new StackPanel();
            stackpanel.Orientation = Orientation.Vertical;
            stackpanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            // TabPrint is a one-cell outer grid that carries the page margins and size. The
            // Viewbox inside it scales the whole table grid to that box, so the table's own unit
            // sizes only set proportions.
            Grid TabPrint = new Grid();
            TabPrint.RowDefinitions.Add(new RowDefinition());
            TabPrint.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();
            TabPrint.Margin = new System.Windows.Thickness(left, top, outY, outZ);
            TabPrint.Width = ElHeight * WidthScale;
            TabPrint.Height = ElWidth * HeightScale;
            TabPrint.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Uniform keeps the first table's aspect ratio when scaling; the second page uses Fill
            // instead.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // The range runs from 1 January to 31 December (0x1f) of StartYear, which is truncated
            // to int by the cast. Both ends are copied field by field into DtType so DateToStr can
            // format them.
            DateTime StYear = new DateTime((int)this.StartYear, 1, 1);
            DateTime EndYear = new DateTime((int)this.StartYear, 12, 0x1f);
            DtType YearStart = new DtType();
            DtType YearEnd = new DtType();
            string dateRange = "";
            YearStart.Day = StYear.Day;
            YearStart.Month = StYear.Month;
            YearStart.Year = StYear.Year;
            YearEnd.Day = EndYear.Day;
            YearEnd.Month = EndYear.Month;
            YearEnd.Year = EndYear.Year;
            // The two formatted dates are joined with a comma and later take two consecutive
            // fields of the input string.
            dateRange = YearStart.DateToStr() + "," + YearEnd.DateToStr();
            // index and subCategory feed both the MuhurthaAccess query and the input string, so
            // changing one without the other makes the two disagree.
            byte index = 20;
            // The stored FromTime is looked up in cStart and the stored ToTime in cEnd, and their
            // positions become fromIndex and toIndex. The lists are offset from each other:
            // cEnd[0] equals cStart[9], so the label "SS-8" gives 9 as a from index but 0 as a to
            // index.
            string[] cStart = new string[] { "SR", "SR+1", "SR+2", "SR+3", "SR+4", "SR+5", "SR+6", "SR+7", "SR+8", "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8" };
            string[] cEnd = new string[] { "SS-8", "SS-7", "SS-6", "SS-5", "SS-4", "SS-3", "SS-2", "SS-1", "SS", "SS+1", "SS+2", "SS+3", "SS+4", "SS+5", "SS+6", "SS+7", "SS+8", "SR-8", "SR-7", "SR-6", "SR-5", "SR-4", "SR-3", "SR-2", "SR-1", "SR" };
            // Latitude, longitude and zone of MaleSet are each formatted by LatLongToStrMuhurat
            // and joined with commas into three consecutive fields.
            string latlng = GlobalFunction.MaleSet.Latitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Longitude.LatLongToStrMuhurat() + "," + GlobalFunction.MaleSet.Zone.LatLongToStrMuhurat();
            byte subCategory = 1;
            // After this line the string has the shape
            // "0,20,1,<lat>,<long>,<zone>,0,<start>,<end>," and the two time indexes are appended
            // further down.
            string inputSet = "0," + index + "," + subCategory + "," + latlng + ",0," + dateRange + ",";
            byte fromIndex = 0;
            byte toIndex = 0;

            // Only the first row of the result is read below. DataTable.Rows[0] throws when the
            // query returns no row for CategoryIndex 20 and SubIndex 1. The final true argument is
            // passed through to GetDataTable as is.
            DataTable accessTable = DBModule.GetDataTable("Select FromTime,ToTime from MuhurthaAccess where CategoryIndex=" + index + " and SubIndex=" + subCategory, "LeoMaster", true);

            // The first matching label wins. When FromTime matches no entry, fromIndex keeps its
            // initial 0, which prints the same as a match on "SR". For a stored FromTime of
            // "SR+2", fromIndex becomes 2.
            for (int i = 0; i < cStart.Length; i++)
            {
                if (accessTable.Rows[0]["FromTime"].ToString() == cStart[i])
                {
                    fromIndex = (byte)i;
                    break;
                }
            }

            // The same search runs against cEnd for ToTime; a stored "SS" gives toIndex 8, and no
            // match leaves 0.
            for (int i = 0; i < cEnd.Length; i++)
            {
                if (accessTable.Rows[0]["ToTime"].ToString() == cEnd[i])
                {
                    toIndex = (byte)i;
                    break;
                }
            }

            // Both indexes are written as decimal numbers, each followed by a comma, so the fixed
            // tail below starts on a new field.
            inputSet = inputSet + fromIndex.ToString() + "," + toIndex.ToString() + ",";
            // The tail is a fixed run of flag fields, then the city name between ## markers and a
            // closing "S". ParseInputSet receives the finished string in one piece.
            inputSet = inputSet + "-1,-1,0,-1,-1,1,0,0,Ind.##" + GlobalFunction.MaleSet.City;
            inputSet = inputSet + "##S";
            ParseInputSet(inputSet);
            // These localized segment arrays supply the Tithi column text: aTblPaksha at indexes 0
            // and 1, and aTblTithiPK at indexes 14 and 15.
            string[] aTblPaksha = GlobalState.ExpandTemplateSegments(languageStrings.GetString("TablesPakshaNm"), ref languageStrings);
            string[] aTblTithiPK = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PanchKaranTithiNm3"), ref languageStrings);
            // Two grids are built with the same nine columns of 60, 40, 70, 60, 60, 70, 60, 80 and
            // 140 units times ScaleX, 640 units in all. A WPF element can have only one parent, so
            // every title, label, cell and border below is created once for each grid rather than
            // shared.
            Grid gridPanchReport = new Grid();
            gridPanchReport.Width = ElHeight * WidthScale;
            gridPanchReport.Height = ElWidth * HeightScale;
            ColumnDefinition columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(40.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(70.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(70.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(80.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(140.0 * ScaleX);
            gridPanchReport.ColumnDefinitions.Add(columndefinition);
            Grid gridPanchReport1 = new Grid();
            gridPanchReport1.Width = ElHeight * WidthScale;
            gridPanchReport1.Height = ElWidth * HeightScale;
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(40.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(70.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(70.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(60.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(80.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            columndefinition = new ColumnDefinition();
            columndefinition.Width = new GridLength(140.0 * ScaleX);
            gridPanchReport1.ColumnDefinitions.Add(columndefinition);
            // columnCount must stay equal to the nine column definitions and to the nine labels in
            // Col. The title, the label underline, the row separators and the column borders all
            // span this many columns.
            int columnCount = 9;

            // Rows 0 to 2 of each grid are header rows, and data rows start at row 3. The title
            // uses rows 0 and 1, the highlight note row 1, and the column labels row 2.
            for (int r = 0; r < 3; r++)
            {
                gridPanchReport.RowDefinitions.Add(new RowDefinition());
            }

            for (int r = 0; r < 3; r++)
            {
                gridPanchReport1.RowDefinitions.Add(new RowDefinition());
            }
            Border AutoBody = new Border();
            DataTable dt = new DataTable();
            GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dt, (byte)CategoryIndex);
            DataRow[] rows = dt.Select("SubIndex=" + subIndex);

            // For ChartType other than 0 and 0xb, the title is a TextBlock of runs spanning rows 0
            // and 1. It starts with a fixed Hindi-font string, then " - ", the year and ", " in
            // the English font, then the city.
            if ((ChartType != 0) && (ChartType != 0xb))
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run run = new Run();
                run.FontSize = this.TitleFontSize;
                run.FontFamily = this.Fonts.HindiFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.FontWeight = FontWeights.Bold;
                run.Text = "fookg eqgwrZ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = this.TitleFontSize - 4;
                run.FontFamily = this.Fonts.EnglishFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = " - " + this.StartDate.Year + ", ";
                run.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run);
                // The city test is an exact, case-sensitive string comparison. "Delhi" and
                // "Ujjain" get fixed Hindi-font strings in place of the name, and any other value,
                // including "delhi", is printed as stored in MaleSet.City.
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    run = new Run();
                    run.FontSize = this.TitleFontSize;
                    run.FontFamily = this.Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "fnYyh";
                    textBlock.Inlines.Add(run);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run = new Run();
                    run.FontSize = this.TitleFontSize;
                    run.FontFamily = this.Fonts.HindiFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.FontWeight = FontWeights.Bold;
                    run.Text = "mTtSu";
                    textBlock.Inlines.Add(run);
                }
                else
                {
                    run = new Run();
                    run.FontSize = this.TitleFontSize - 4;
                    run.FontFamily = this.Fonts.EnglishFont;
                    run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run.Text = GlobalFunction.MaleSet.City;
                    run.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run);
                }
                gridPanchReport.Children.Add(textBlock);
            }
            else
            {
                // For ChartType 0 or 0xb, the title is one English line placed only in titleRow
                // (row 0), which leaves row 1 free for the note.
                textBlock = new TextBlock();
                textBlock.FontSize = this.TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = this.Fonts.EnglishFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, titleRow);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = "Marriage Muhurat - " + this.StartDate.Year + ", " + GlobalFunction.MaleSet.City;
                gridPanchReport.Children.Add(textBlock);
            }

            // The label row gets a fixed height of 14 units times ScaleY. Rows 0 and 1 keep the
            // default star height and share the remaining space with the data rows added later.
            gridPanchReport.RowDefinitions[2].Height = new GridLength(14.0 * ScaleY);

            // The same title is built again with the same branches for the second grid, because
            // the TextBlock above already belongs to gridPanchReport.
            if ((ChartType != 0) && (ChartType != 0xb))
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(textBlock, 0);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Run run2 = new Run();
                run2.FontSize = this.TitleFontSize;
                run2.FontFamily = this.Fonts.HindiFont;
                run2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run2.FontWeight = FontWeights.Bold;
                run2.Text = "fookg eqgwrZ";
                textBlock.Inlines.Add(run2);
                run2 = new Run();
                run2.FontSize = this.TitleFontSize - 4;
                run2.FontFamily = this.Fonts.EnglishFont;
                run2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run2.Text = " - " + this.StartDate.Year + ", ";
                run2.FontWeight = FontWeights.Bold;
                textBlock.Inlines.Add(run2);
                if (GlobalFunction.MaleSet.City == "Delhi")
                {
                    run2 = new Run();
                    run2.FontSize = this.TitleFontSize;
                    run2.FontFamily = this.Fonts.HindiFont;
                    run2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run2.FontWeight = FontWeights.Bold;
                    run2.Text = "fnYyh";
                    textBlock.Inlines.Add(run2);
                }
                else if (GlobalFunction.MaleSet.City == "Ujjain")
                {
                    run2 = new Run();
                    run2.FontSize = this.TitleFontSize;
                    run2.FontFamily = this.Fonts.HindiFont;
                    run2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run2.FontWeight = FontWeights.Bold;
                    run2.Text = "mTtSu";
                    textBlock.Inlines.Add(run2);
                }
                else
                {
                    run2 = new Run();
                    run2.FontSize = this.TitleFontSize - 4;
                    run2.FontFamily = this.Fonts.EnglishFont;
                    run2.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    run2.Text = GlobalFunction.MaleSet.City;
                    run2.FontWeight = FontWeights.Bold;
                    textBlock.Inlines.Add(run2);
                }
                gridPanchReport1.Children.Add(textBlock);
            }
            else
            {
                textBlock = new TextBlock();
                textBlock.FontSize = this.TitleFontSize;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = this.Fonts.EnglishFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, titleRow);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = "Marriage Muhurat - " + this.StartDate.Year + ", " + GlobalFunction.MaleSet.City;
                gridPanchReport1.Children.Add(textBlock);
            }
            gridPanchReport1.RowDefinitions[2].Height = new GridLength(14.0 * ScaleY);
            // The nine labels are listed in column order, each taken from a chosen segment of a
            // localized template. The third label joins two segments with Separator, while the
            // sixth and seventh concatenate two segments with nothing between them. Labels 7 and 8
            // head the columns where the Time and Rekha cells are placed.
            string[] Col = new string[] { GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchRpt4"), ref languageStrings)[0], GlobalState.ExpandTemplateSegments(languageStrings.GetString("Day1"), ref languageStrings)[0],
                GlobalState.ExpandTemplateSegments(languageStrings.GetString("Mah"), ref languageStrings)[0]+Separator+GlobalState.ExpandTemplateSegments(languageStrings.GetString("Tithi"), ref languageStrings)[0],GlobalState.ExpandTemplateSegments(languageStrings.GetString("PanchRpt3OptNm"), ref languageStrings)[2]
            , GlobalState.ExpandTemplateSegments(languageStrings.GetString("tPlanetDegree"), ref languageStrings)[5] , GlobalState.ExpandTemplateSegments(languageStrings.GetString("AstroPlanetNm3"), ref languageStrings)[2]+GlobalState.ExpandTemplateSegments(languageStrings.GetString("tPlanetDegree"), ref languageStrings)[3]
            ,GlobalState.ExpandTemplateSegments(languageStrings.GetString("AstroPlanetNm3"), ref languageStrings)[1]+GlobalState.ExpandTemplateSegments(languageStrings.GetString("tPlanetDegree"), ref languageStrings)[3],GlobalState.ExpandTemplateSegments(languageStrings.GetString("Time"), ref languageStrings)[0]
            ,GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuOptSpecialChk"), ref languageStrings)[0]};
            // The labels go into the Latitudes field, and the header loop takes its length from
            // that field rather than from columnCount.
            this.Latitudes = Col;

            // Column headers for both tables
            for (byte col = 0; col < Latitudes.Length; col++)
            {
                // Each label is created twice, once per grid, all in row 2 and in column col. They
                // are sized with SmallFontSize2 as it stands now, before any shrink for a long
                // first page.
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 2);
                Grid.SetColumn(textBlock, col);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = Latitudes[col];
                gridPanchReport.Children.Add(textBlock);
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.FontWeight = FontWeights.Bold;
                Grid.SetRow(textBlock, 2);
                Grid.SetColumn(textBlock, col);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = Latitudes[col];
                gridPanchReport1.Children.Add(textBlock);
            }
            // A 1-unit line along the bottom of row 2 underlines the labels across all columns,
            // one Border per grid.
            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(0, 0, 0, 1);
            AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(AutoBody, 2);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetColumnSpan(AutoBody, columnCount);
            gridPanchReport.Children.Add(AutoBody);
            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(0, 0, 0, 1);
            AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(AutoBody, 2);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetColumnSpan(AutoBody, columnCount);
            gridPanchReport1.Children.Add(AutoBody);
            // Per-slot tracking state follows. Div is a scratch string reused for tithi text and
            // slot times. prevNak and curNak hold nakshatra numbers. prevLagna holds Lagna + 1 of
            // the last slot, or -1 after a reset. lastRasi holds the last moon rasi, or -1 when
            // the next rasi must start a fresh list.
            string Div = "";
            DtType rowDate = new DtType();
            int tithiNo = 0;
            int prevNak = 0;
            int prevLagna = 0;
            int curNak = 0;
            _VivahArray vivah = new _VivahArray();
            Panchang panchang = new Panchang();
            // The current calendar mode is saved here and forced to 1 for all calendar work below.
            // The preview early return and the normal end both write the saved value back.
            byte savedCalendarMode = GlobalFunction.OptCalanderMode;
            int calFirst = 0;
            int pravishteDay = 0;
            int calThird = 0;
            int calFourth = 0;
            int solarMonth = 0;
            int calSixth = 0;
            GlobalFunction.OptCalanderMode = 1;
            int headerRow = 2;
            int rowIndex1 = 3;
            int rowIndex2 = 3;
            // Five lists collect one entry per segment of the current date: al1 the nakshatra
            // name, ts1 the time span, ts2 the sun sign, ts3 the moon signs and puja the
            // BuildRekhaString text. The row-writing loop reads all five at the same index and
            // takes its count from al1.
            ArrayList puja = new ArrayList();
            ArrayList al1 = new ArrayList();
            ArrayList ts1 = new ArrayList();
            ArrayList ts2 = new ArrayList();
            ArrayList ts3 = new ArrayList();
            string midTime = "";
            string fromTime = "";
            string toTime = "";
            string moonSigns = "";
            // DevshaynTime is true while a run of slots marked 0 in timeBuffer is open.
            // DevshaynTimeY is set and cleared together with it everywhere in this method.
            bool DevshaynTime = false;
            bool DevshaynTimeY = false;
            int lastRasi = -1;
            string sunSign = "";
            Border borderCol = new Border();

            Panchang festivalPanchang = new Panchang();
            DtType StartDate2 = new DtType();
            StartDate2.Day = StartDate.Day;
            StartDate2.Month = StartDate.Month;
            StartDate2.Year = StartDate.Year;
            // Talk and the mode byte 2 go unchanged into the yearly festival report. Of its five
            // result tables, only festivalDates entries 0 and 1 are used here.
            string Talk = "For Important Muhurta";
            DateTime devShayanStart = new DateTime();
            DateTime devShayanEnd = new DateTime();
            DateTime rowDay = new DateTime();
            DtType tempDtType = new DtType();
            TmType tempStartTime = new TmType();
            tempStartTime.StrToTmType("12:00:00");
            Hashtable festivalNames;
            Hashtable festivalDates;
            Hashtable festivalTimes;
            Hashtable festivalDetails;
            Hashtable festivalExtra;
            // festivalDates must hold the keys 0 and 1. A Hashtable returns null for a missing
            // key, so ToString on it would throw. Each value is parsed with StrToDtType and turned
            // into a DateTime that bounds the highlighted period.
            festivalPanchang.PanchangYearlyFestivalReport(StartDate2, Talk, (byte)2, out festivalNames, out festivalDates, out festivalTimes, out festivalDetails, out festivalExtra, (byte)0);
            tempDtType.StrToDtType(festivalDates[0].ToString());
            devShayanStart = new DateTime(Convert.ToInt32(tempDtType.Year), Convert.ToInt32(tempDtType.Month), Convert.ToInt32(tempDtType.Day));
            tempDtType.StrToDtType(festivalDates[1].ToString());
            devShayanEnd = new DateTime(Convert.ToInt32(tempDtType.Year), Convert.ToInt32(tempDtType.Month), Convert.ToInt32(tempDtType.Day));
            // White is the default cell background; rows inside the festival period switch to the
            // palette's HighlightColor.
            SolidColorBrush color = System.Windows.Media.Brushes.White;
            DataTable actPrintDataTblPrint = new DataTable();
            // Each DataTable row is one printed line. Date, Vaar, Tithi and Pravishte are filled
            // only on the first line of a date. Nak, MoonSign, SunSign, Time and Rekha hold one
            // segment each. DevShayan is 0 or 1 and drives the highlight.
            actPrintDataTblPrint.Columns.AddRange(new DataColumn[] { new DataColumn("Date", typeof(string)), new DataColumn("Vaar", typeof(string)), new DataColumn("Tithi", typeof(string)), new DataColumn("Pravishte", typeof(string)), new DataColumn("Nak", typeof(string)), new DataColumn("MoonSign", typeof(string)), new DataColumn("SunSign", typeof(string)), new DataColumn("Time", typeof(string)),
            new DataColumn("Rekha",typeof(string)),new DataColumn("DevShayan",typeof(int))});
            DataRow drPrint;
            byte devshayan = 0;

            // Columns of dateTable used here: 0 is the date string, 1 the weekday index into
            // WeekdayNames, and 2 and 3 initial from and to times.
            for (int z = 0; z < dateTable.Rows.Count; z++)
            {
                drPrint = actPrintDataTblPrint.NewRow();
                rowDate.StrToDtType(dateTable.Rows[z][0].ToString());
                // Of the six outputs, only pravishteDay and solarMonth are used, for the Pravishte
                // column. solarMonth is 1-based, hence solarMonth - 1 into SignNames3.
                panchang.CallAfterCalanderChange(rowDate, out calFirst, out pravishteDay, out calThird, out calFourth, out solarMonth, out calSixth);
                devshayan = 0;
                rowDay = new DateTime(Convert.ToInt32(rowDate.Year), rowDate.Month, rowDate.Day);
                // The test is inclusive at both ends, so a date equal to devShayanStart or
                // devShayanEnd is highlighted too.
                if ((devShayanStart.CompareTo(rowDay) <= 0) && (devShayanEnd.CompareTo(rowDay) >= 0))
                {
                    devshayan = 1;
                }

                // The date cell reads day, a space, the month name from MonthNames[Month - 1], and
                // a trailing space.
                drPrint["Date"] = rowDate.Day + " " + MonthNames[rowDate.Month - 1] + " ";
                drPrint["Vaar"] = WeekdayNames[System.Convert.ToInt32(dateTable.Rows[z][1])];
                drPrint["DevShayan"] = devshayan;
                // bestTimeIndex and CurrentDateIndex are fields passed into muhurtaProcess.
                // CallFillTime returns the slot table for this date and fills timeBuffer and
                // timeIndexes. SetRecForMuArr, called with bestTimeIndex 0, gives the record whose
                // Tithi and Mah label the date.
                bestTimeIndex = 0;
                CurrentDateIndex = z;
                timeTable = muhurtaProcess.CallFillTime(CurrentDateIndex, out timeBuffer, out timeIndexes);
                recordResult = muhurtaProcess.SetRecForMuArr((byte)2, CurrentDateIndex, bestTimeIndex);
                Div = "";
                // A Tithi of 30 or 15 selects fixed entries aTblTithiPK[15] or aTblTithiPK[14].
                // Other values above 15 use aTblPaksha[1] and values below 15 use aTblPaksha[0],
                // each followed by a space and tithiNo. Tithi 18, for example, takes the
                // aTblPaksha[1] branch.
                tithiNo = (byte)CalculationHelpers.FloorRemainderFloat(muhurtaProcess.MuhurtaArray[recordResult].Tithi, 15f);
                if (muhurtaProcess.MuhurtaArray[recordResult].Tithi > 15)
                {
                    if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 30)
                        Div = aTblTithiPK[15];
                    else
                    {
                        Div = aTblPaksha[1];
                        Div += " " + tithiNo.ToString();
                    }
                }
                else if (muhurtaProcess.MuhurtaArray[recordResult].Tithi == 15)
                    Div = aTblTithiPK[14];
                else
                {
                    Div = aTblPaksha[0];
                    Div += " " + tithiNo.ToString();
                }
                // The tithi text is prefixed by SignNames3[Mah]; Mah is used as a 0-based index
                // here, unlike solarMonth below.
                drPrint["Tithi"] = SignNames3[muhurtaProcess.MuhurtaArray[recordResult].Mah] + " " + Div;
                drPrint["Pravishte"] = SignNames3[solarMonth - 1] + " " + pravishteDay;
                // All segment state is reset for each date so nothing carries over from the
                // previous date's last run.
                Div = "";
                prevNak = -1;
                curNak = -1;
                lastRasi = -1;
                puja.Clear();
                ts2.Clear();
                ts3.Clear();
                al1.Clear();
                ts1.Clear();
                prevLagna = -1;

                // These values from columns 2 and 3 are replaced when a run opens, before any
                // segment is written from them.
                fromTime = dateTable.Rows[z][2].ToString().Replace(":", TimeSeparator);
                toTime = dateTable.Rows[z][3].ToString().Replace(":", TimeSeparator);
                moonSigns = "";
                DevshaynTime = false;
                DevshaynTimeY = false;
                // The slots are walked in order. A timeBuffer value of 0 opens or extends a run, 1
                // closes an open run, and any other value leaves the run as it is. An open run is
                // also closed at the last slot. Each close, and each nakshatra change inside a
                // run, adds one segment to the five lists.
                for (int i = 0; i < timeTable.Rows.Count; i++)
                {
                    bestTimeIndex = i;

                    // ShowTimesKundli sets CurrentIndex into Alf for this slot. The reads of Alf
                    // at CurrentIndex - 1 below (the previous slot, which ends where this one
                    // starts) rely on an earlier entry being present.
                    muhurtaProcess.ShowTimesKundli(CurrentDateIndex, bestTimeIndex, out kundliBuffer, out CurrentIndex);
                    // Div takes the slot's start time with ':' replaced by TimeSeparator, and it
                    // becomes fromTime only when this slot opens a run.
                    Div = timeTable.Rows[i][0].ToString().Replace(":", TimeSeparator);
                    if (timeBuffer[i] == 0)
                    {
                        // The first 0 slot opens a run. fromTime and toTime become this slot's
                        // start and end. prevNak, curNak, lastRasi and moonSigns are seeded from
                        // this slot's entry, with nakshatra and moon rasi taken from index 2 and
                        // the sun rasi from Rasi[1].
                        if (!DevshaynTime)
                        {
                            fromTime = Div;
                            DevshaynTime = true;
                            Div = timeTable.Rows[i][1].ToString().Replace(":", TimeSeparator);
                            toTime = Div;
                            DevshaynTimeY = true;
                            prevNak = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            curNak = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                            lastRasi = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            moonSigns = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                            sunSign = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];
                        }
                        else
                        {
                            // A later 0 slot extends the run, so toTime moves to this slot's end
                            // time.
                            Div = timeTable.Rows[i][1].ToString().Replace(":", TimeSeparator);
                            toTime = Div;
                            DevshaynTimeY = true;

                            curNak = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);

                            // When the nakshatra differs from the previous slot's, a segment is
                            // emitted for the previous nakshatra. vivah still holds the previous
                            // slot's VivArr at this point, because it is reassigned only after
                            // this block. For slots with nakshatra 5, 5, 6, the third slot emits
                            // NakshatraNames2[5] with the second slot's rekha text.
                            if (curNak != prevNak)
                            {
                                al1.Add(NakshatraNames2[prevNak]);
                                puja.Add(BuildRekhaString(vivah));

                                ts2.Add(sunSign);
                                // Setting lastRasi to -1 makes the rasi check below start a new
                                // moonSigns string instead of appending to the one just emitted.
                                lastRasi = -1;

                                ts3.Add(moonSigns);
                                // When neither this slot nor the previous one is marked 1, the
                                // segment is cut at the end time of Alf entry CurrentIndex - 1.
                                // For a run opened at 10:00 whose previous slot ends at 11:30, ts1
                                // gets 10:00, Separator, 11:30 (with TimeSeparator in the times),
                                // and the next segment starts at 11:30. This is the only place in
                                // this branch where ts1 grows, while the other four lists grow
                                // unconditionally.
                                if ((timeBuffer[i] != 1) && (timeBuffer[i - 1] != 1))
                                {
                                    midTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    ts1.Add(fromTime + Separator + midTime);
                                    fromTime = midTime;
                                }
                                // If prevLagna, taken from the previous iteration, differs from
                                // Lagna + 1 of entry CurrentIndex - 1, then toTime becomes
                                // midTime, fromTime is blanked and prevLagna is reset to -1. When
                                // the cut above did not run, midTime still holds whatever an
                                // earlier slot left in it.
                                if (prevLagna != muhurtaProcess.Alf[CurrentIndex - 1].Lagna + 1)
                                {
                                    toTime = midTime;
                                    fromTime = "";
                                    prevLagna = -1;
                                }
                            }

                            // vivah is refreshed on every 0 slot of an open run, so when the run
                            // closes it holds the last slot's VivArr.
                            vivah = muhurtaProcess.Alf[CurrentIndex].VivArr;
                            // Moon signs build up per segment. For rasi 3 followed by rasi 4,
                            // moonSigns becomes SignNames[3] + DateSeparator + SignNames[4]. After
                            // a reset to -1, the next rasi replaces the string instead.
                            if (lastRasi != muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2])
                            {
                                if (lastRasi >= 0)
                                {
                                    moonSigns += DateSeparator + SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];
                                }
                                else
                                    moonSigns = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2]];

                            }
                            lastRasi = muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[2];
                            sunSign = SignNames[muhurtaProcess.Alf[CurrentIndex].MuArr.Rasi[1]];

                            // On a lagna change midTime is recomputed. This branch only handles 0
                            // slots, so the timeBuffer[i] != 1 tests always hold and only the
                            // neighbour tests decide. A previous slot marked 1 gives the end of
                            // entry CurrentIndex - 1. A next slot marked 1 gives this entry's own
                            // end time, which wins when both hold.
                            if (prevLagna != muhurtaProcess.Alf[CurrentIndex].Lagna + 1)
                            {
                                midTime = "";
                                if (i > 0)
                                {
                                    if ((timeBuffer[i] != 1) && (timeBuffer[i - 1] == 1))
                                    {
                                        midTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex - 1].ToTime).Replace(":", TimeSeparator);
                                    }
                                    if ((timeBuffer[i] != 1) && (timeBuffer[i + 1] == 1))
                                    {

                                        midTime = muhurtaProcess.MyDegStr(muhurtaProcess.Alf[CurrentIndex].ToTime).Replace(":", TimeSeparator);
                                    }
                                }
                            }
                        }
                    }
                    else if (timeBuffer[i] == 1)
                    {
                        // A slot marked 1 closes an open run. The segment spans fromTime to toTime
                        // and takes the current nakshatra, rasi state and vivah.
                        if (DevshaynTime)
                        {
                            if (DevshaynTimeY)
                            {
                                ts1.Add(fromTime + Separator + toTime);
                                al1.Add(NakshatraNames2[curNak]);
                                puja.Add(BuildRekhaString(vivah));
                                ts2.Add(sunSign);
                                lastRasi = -1;
                                ts3.Add(moonSigns);
                                DevshaynTime = false;
                                DevshaynTimeY = false;

                            }
                        }

                    }

                    // On the last slot an open run is written as well, so a run that reaches the
                    // end of the slot table is not lost.
                    if (i == timeTable.Rows.Count - 1)
                    {
                        if (DevshaynTime)
                        {
                            if (DevshaynTimeY)
                            {
                                ts1.Add(fromTime + Separator + toTime);
                                al1.Add(NakshatraNames2[curNak]);
                                puja.Add(BuildRekhaString(vivah));
                                ts2.Add(sunSign);
                                lastRasi = -1;
                                ts3.Add(moonSigns);
                                DevshaynTime = false;
                                DevshaynTimeY = false;

                            }
                        }

                    }

                    // prevLagna and prevNak are updated after every slot, whatever its timeBuffer
                    // value, so the next slot always compares against this one.
                    prevLagna = muhurtaProcess.Alf[CurrentIndex].Lagna + 1;
                    prevNak = Convert.ToInt32(muhurtaProcess.Alf[CurrentIndex].MuArr.Nakshatra[2]);
                }
                // Each segment fills one line. Every segment but the last is added at once and
                // followed by a continuation row with blank date columns and the same DevShayan
                // value. A date with three segments prints three lines, only the first showing
                // date, weekday, tithi and pravishte.
                for (int i = 0; i < al1.Count; i++)
                {
                    drPrint["Nak"] = (string)al1[i];
                    drPrint["MoonSign"] = (string)ts3[i];
                    drPrint["SunSign"] = (string)ts2[i];
                    drPrint["Rekha"] = (string)puja[i];
                    drPrint["Time"] = (string)ts1[i];
                    if (i < (al1.Count - 1))
                    {

                        actPrintDataTblPrint.Rows.Add(drPrint);
                        drPrint = actPrintDataTblPrint.NewRow();
                        drPrint["Date"] = "";
                        drPrint["Vaar"] = "";
                        drPrint["Tithi"] = "";
                        drPrint["Pravishte"] = "";
                        drPrint["DevShayan"] = devshayan;
                    }
                }
                // The last segment's row, or the bare date row when no segment was found, is added
                // here. A date with no segment therefore still prints one line, with empty segment
                // cells.
                actPrintDataTblPrint.Rows.Add(drPrint);
            }

            // The split counts three header rows per page inside the total. For 47 data rows,
            // totalRows is 53 and halfRows 26, so the first page gets 27 and the second 26. After
            // the header rows are removed, the first page gets 24 data rows and the second 23,
            // which is exactly 47.
            int totalRows = actPrintDataTblPrint.Rows.Count + 6;
            int halfRows = totalRows / 2;
            int firstPageRows = 0;
            int secondPageRows = 0;

            // The branch only matters for an odd total, where the extra row goes to the first
            // page. The second test in the else branch is never positive for an odd total, since
            // totalRows - (2 * halfRows + 1) is then 0.
            if (totalRows == (halfRows * 2))
            {
                secondPageRows = firstPageRows = halfRows;
            }
            else
            {
                secondPageRows = firstPageRows = halfRows;
                if ((totalRows - (halfRows * 2)) > 0)
                {
                    firstPageRows++;
                }
                if ((totalRows - ((halfRows * 2) + 1)) > 0)
                {
                    secondPageRows++;
                }
            }

            // With no data rows, totalRows is 6, both halves are 3, and both pages end up with 0
            // data rows and only their header rows.
            firstPageRows -= 3;
            secondPageRows -= 3;
            rowIndex1 = rowIndex2 = 3;
            // One star-height row is added per data line, so data rows share the height left after
            // the fixed 14-unit label row.
            for (int r = 0; r < firstPageRows; r++)
            {
                gridPanchReport.RowDefinitions.Add(new RowDefinition());
            }

            for (int r = 0; r < secondPageRows; r++)
            {
                gridPanchReport1.RowDefinitions.Add(new RowDefinition());
            }

            // A first page with more than 55 data rows gets cells one point smaller, because
            // BaseSize - 1 is used. The second page uses the same size, while the labels keep the
            // larger size.
            if (firstPageRows > 55)
                this.SmallFontSize2 = (int)((this.BaseSize - 1 + this.Padding) * fontScale);
            bool DevshaynRow = false;
            // Each cell is a Border holding a TextBlock, so the row colour fills the whole cell
            // rather than just the text. rowIndex1 starts at 3 and moves down one grid row per
            // data row.
            for (int i = 0; i < firstPageRows; i++)
            {
                color = System.Windows.Media.Brushes.White;
                // Any highlighted row on this page sets DevshaynRow, which later adds the note to
                // row 1.
                if (Convert.ToInt32(actPrintDataTblPrint.Rows[i]["DevShayan"]) == 1)
                {
                    color = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                    DevshaynRow = true;
                }
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(0, 0, 4, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Date"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 0);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);

                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Vaar"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 1);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);

                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(5, 0, 0, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Tithi"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 2);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(5, 0, 0, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Pravishte"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;

                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 3);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);

                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Nak"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 4);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["MoonSign"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 5);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["SunSign"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 6);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);
                // The Rekha cell is created before the Time cell but placed in column 8, and Time
                // in column 7. The position in the grid comes from Grid.SetColumn, not from the
                // order of addition.
                textBlock = new TextBlock();
                textBlock.Margin = new Thickness(6, 0, 0, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Rekha"].ToString();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 8);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);


                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Time"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex1);
                Grid.SetColumn(borderCol, 7);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport.Children.Add(borderCol);
                // After the loop rowIndex1 equals 3 + firstPageRows. The row spans and the bottom
                // line below are computed from it.
                rowIndex1++;

            }
            // The note is the first segment of the localized PrnMuhurtaRptNote. It is
            // right-aligned in row 1 at SmallFontSize2 - 1 and appears only when this page holds a
            // highlighted row.
            if (DevshaynRow)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.FontSize = this.SmallFontSize2 - 1;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Margin = new Thickness(0, 0, 2, 0);
                Grid.SetRow(textBlock, 1);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnMuhurtaRptNote"), ref languageStrings)[0];
                gridPanchReport.Children.Add(textBlock);
            }

            // The flag is cleared so the second page shows the note only for its own highlighted
            // rows.
            DevshaynRow = false;
            // The second page takes every remaining row. By the split arithmetic that count equals
            // secondPageRows, so each row lands in a row definition added above.
            for (int i = firstPageRows; i < actPrintDataTblPrint.Rows.Count; i++)
            {
                color = System.Windows.Media.Brushes.White;
                if (Convert.ToInt32(actPrintDataTblPrint.Rows[i]["DevShayan"]) == 1)
                {
                    color = new SolidColorBrush(GlobalState.Palette.HighlightColor);
                    DevshaynRow = true;
                }

                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(0, 0, 4, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Date"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 0);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);

                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Vaar"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 1);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);

                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(5, 0, 0, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Tithi"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 2);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.Margin = new Thickness(5, 0, 0, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Pravishte"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;

                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 3);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);

                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Nak"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 4);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["MoonSign"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 5);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);
                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["SunSign"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 6);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);
                textBlock = new TextBlock();
                textBlock.Margin = new Thickness(6, 0, 0, 0);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Rekha"].ToString();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 8);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);


                textBlock = new TextBlock();
                textBlock.FontSize = this.SmallFontSize2;
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.Text = actPrintDataTblPrint.Rows[i]["Time"].ToString();
                borderCol = new Border();
                borderCol.HorizontalAlignment = HorizontalAlignment.Stretch;
                Grid.SetRow(borderCol, rowIndex2);
                Grid.SetColumn(borderCol, 7);
                borderCol.Child = textBlock;
                borderCol.Background = color;
                gridPanchReport1.Children.Add(borderCol);
                rowIndex2++;

            }
            if (DevshaynRow)
            {
                textBlock = new TextBlock();
                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                textBlock.FontFamily = this.Fonts.HindiFont;
                textBlock.FontSize = this.SmallFontSize2 - 1;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.Margin = new Thickness(0, 0, 2, 0);
                Grid.SetRow(textBlock, 1);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, columnCount);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnMuhurtaRptNote"), ref languageStrings)[0];
                gridPanchReport1.Children.Add(textBlock);
            }
            // A 1-unit line along the bottom of row 1 separates the title and note area from the
            // labels on the first page.
            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(0, 0, 0, 1);
            AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(AutoBody, 1);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetColumnSpan(AutoBody, columnCount);
            gridPanchReport.Children.Add(AutoBody);

            // Row separators and column borders.
            for (int i = 0; i < firstPageRows; i++)
            {
                // Separator line above every fifth row.
                if ((i%5== 0) && (i > 0))
                {
                    // A 0.25-unit line is drawn at the top of every fifth data row after the
                    // first. For i = 5 it sits at the top of grid row 8, the sixth data row,
                    // closing off the first group of five.
                    AutoBody = new Border();
                    AutoBody.BorderThickness = new Thickness(0, 0, 0, .25);
                    AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
                    AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    Grid.SetRow(AutoBody, i + 3);
                    Grid.SetColumn(AutoBody, 0);
                    Grid.SetColumnSpan(AutoBody, columnCount);
                    gridPanchReport.Children.Add(AutoBody);
                }
            }

            // Each column gets a 0.5-unit line on its right edge. The line spans from the label
            // row down through the last data row. With 24 data rows, rowIndex1 is 27 and the span
            // is 25 rows: the label row plus 24.
            for (int i = 0; i < columnCount; i++)
            {
                AutoBody = new Border();
                AutoBody.BorderThickness = new Thickness(0.5, 0, 0, 0);
                AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                AutoBody.HorizontalAlignment = HorizontalAlignment.Right;
                AutoBody.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(AutoBody, headerRow);
                Grid.SetColumn(AutoBody, i);
                Grid.SetRowSpan(AutoBody, rowIndex1 - headerRow);
                gridPanchReport.Children.Add(AutoBody);
            }


            // The last column's right edge gets a 1-unit line on top of its 0.5-unit one, and the
            // next Border draws the matching 1-unit left edge of column 0.
            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(1, 0, 0, 0);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = HorizontalAlignment.Right;
            AutoBody.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(AutoBody, headerRow);
            Grid.SetColumn(AutoBody, columnCount - 1);
            Grid.SetRowSpan(AutoBody, rowIndex1 - headerRow);
            gridPanchReport.Children.Add(AutoBody);

            // draw left border.

            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(1, 0, 0, 0);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = HorizontalAlignment.Left;
            AutoBody.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(AutoBody, headerRow);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetRowSpan(AutoBody, rowIndex1 - headerRow);
            gridPanchReport.Children.Add(AutoBody);


            // draw bottom border.

            AutoBody = new Border();
            // The bottom line sits under grid row rowIndex1 - 1. With no data rows that is row 2,
            // so it coincides with the label underline.
            AutoBody.BorderThickness = new Thickness(0, 0, 0, 1);
            AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(AutoBody, rowIndex1 - 1);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetColumnSpan(AutoBody, columnCount);
            gridPanchReport.Children.Add(AutoBody);

            // The second grid gets the same layout of lines, driven by rowIndex2 and
            // secondPageRows.
            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(0, 0, 0, 1);
            AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(AutoBody, 1);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetColumnSpan(AutoBody, columnCount);
            gridPanchReport1.Children.Add(AutoBody);
            for (int i = 0; i < secondPageRows; i++)
            {
                // Separator line above every fifth row.
                if ((i%5== 0) && (i > 0))
                {
                    AutoBody = new Border();
                    AutoBody.BorderThickness = new Thickness(0, 0, 0, .25);
                    AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
                    AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    Grid.SetRow(AutoBody, i + 3);
                    Grid.SetColumn(AutoBody, 0);
                    Grid.SetColumnSpan(AutoBody, columnCount);
                    gridPanchReport1.Children.Add(AutoBody);
                }
            }

            for (int i = 0; i < columnCount; i++)
            {
                AutoBody = new Border();
                AutoBody.BorderThickness = new Thickness(0.5, 0, 0, 0);
                AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                AutoBody.HorizontalAlignment = HorizontalAlignment.Right;
                AutoBody.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(AutoBody, headerRow);
                Grid.SetColumn(AutoBody, i);
                Grid.SetRowSpan(AutoBody, rowIndex2 - headerRow);
                gridPanchReport1.Children.Add(AutoBody);
            }


            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(1, 0, 0, 0);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = HorizontalAlignment.Right;
            AutoBody.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(AutoBody, headerRow);
            Grid.SetColumn(AutoBody, columnCount - 1);
            Grid.SetRowSpan(AutoBody, rowIndex2 - headerRow);
            gridPanchReport1.Children.Add(AutoBody);

            // draw left border.

            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(1, 0, 0, 0);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = HorizontalAlignment.Left;
            AutoBody.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetRow(AutoBody, headerRow);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetRowSpan(AutoBody, rowIndex2 - headerRow);
            gridPanchReport1.Children.Add(AutoBody);


            // draw bottom border.

            AutoBody = new Border();
            AutoBody.BorderThickness = new Thickness(0, 0, 0, 1);
            AutoBody.CornerRadius = new CornerRadius(this.BorderCornerRadius);
            AutoBody.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            AutoBody.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            AutoBody.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(AutoBody, rowIndex2 - 1);
            Grid.SetColumn(AutoBody, 0);
            Grid.SetColumnSpan(AutoBody, columnCount);
            gridPanchReport1.Children.Add(AutoBody);

            // The first grid is placed in the Viewbox and added to Page, then PrintChartPage is
            // called with fixed layout strings before the page counters move.
            viewbox.Child = gridPanchReport;
            TabPrint.Children.Add(viewbox);
            Page.Children.Add(TabPrint);
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // In preview mode, when PageNumber2 has reached MaxPages, the second page is skipped.
            // GlobalFunction.ActiveSet and the calendar mode are reset before the early return.
            if (IsPagePreview)
            {
                if (MaxPages == this.PageNumber2)
                {
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.OptCalanderMode = savedCalendarMode;
                    return;
                }
                this.PageNumber2++;
            }
            else
            {
                // For printing, the finished page is committed with AddCurrentPage. PageLabels
                // maps the new PageNumber to PageLabelPrefix followed by "-[n]", where n is the
                // incremented PageNumber2, for example "-[2]".
                this.PageNumber++;
                AddCurrentPage();
                this.PageNumber2++;
                this.PageLabels.Add(this.PageNumber, this.PageLabelPrefix + "-[" + this.PageNumber2 + "]");
            }
            // The second page repeats the first page's setup. It reuses left and top as converted
            // earlier instead of converting StartX and StartY again.
            StartPage();
            this.BaseOffset = 0;
            ComputeScale(ElHeight, ElWidth);
            TabPrint = new Grid();
            TabPrint.RowDefinitions.Add(new RowDefinition());
            TabPrint.ColumnDefinitions.Add(new ColumnDefinition());

            viewbox = new Viewbox();
            TabPrint.Margin = new System.Windows.Thickness(left, top, outY, outZ);
            TabPrint.Width = ElHeight * WidthScale;
            TabPrint.Height = ElWidth * HeightScale;
            TabPrint.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches width and height independently, so unlike the Uniform first page the
            // second table fills its box exactly even if its proportions change.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            viewbox.Child = gridPanchReport1;

            TabPrint.Children.Add(viewbox);

            Page.Children.Add(TabPrint);
            // Page is left holding the second page's TabPrint. The shared globals are reset
            // exactly as on the preview exit.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.OptCalanderMode = savedCalendarMode;
        }
    }
}

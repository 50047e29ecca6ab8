/*
 * Builds one printed page holding a fifty-year table with a date for each of twelve month columns,
 * for one of two locations chosen from the city in DallaRa.GlobalFunction.MaleSet.
 * BuildPanchangGrid12 first sets font sizes from the region scale and lays out a fourteen-column
 * WPF Grid. It then writes a title, a location line and month headers. Next it queries a
 * location-specific database table once per year and adds one grid row for each record returned.
 * Rule lines and an optional rounded outer box are added only after every row exists, because
 * their positions and spans depend on the final row index. The finished table is wrapped in a
 * Border and a Viewbox inside a margin-bearing outer Grid, which is appended to Page.
 */
using System;
using System.Data;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {

        /// <summary>
        /// Draws the whole table into the region given by the arguments. Width and height,
        /// multiplied by WidthScale and HeightScale, size both the outer grid and the table grid.
        /// The method reads StartYear, ChartType, the font bases and the current city. As side
        /// effects it writes SmallFontSize2, TitleFontSize, TitleFontSize2, CellFontSize,
        /// BaseOffset and ComparisonSymbols on the instance, so later code on the same object sees
        /// the values left by the last call.
        /// </summary>
        private void BuildPanchangGrid12(double left, double right, double top, double bottom, double width, double height)
        {
            // isDelhi drives three later choices: the order of ComparisonSymbols, the label and
            // value texts in the location line, and which database table is queried. The
            // comparison is an ordinal, case-sensitive string match, so any other spelling of the
            // city takes the non-Delhi branch.
            bool isDelhi = false;
            if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                // The two branches hold the same two symbols in opposite order, so code reading
                // ComparisonSymbols[0] gets "*" for Delhi and "+" otherwise.
                this.ComparisonSymbols = new string[] { "*", "+" };
            }
            else
            {
                this.ComparisonSymbols = new string[] { "+", "*" };
            }
            double leftValue = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage runs, and BaseOffset is reset to zero, before any scaling or layout. The
            // outer grid built here is added to Page only on the last line.
            this.StartPage();
            this.BaseOffset = 0;
            // ScaleX set here also multiplies every column width below, so all later layout
            // depends on this call having run with the current region size.
            this.ComputeScale(width, height);
            // Only left and top are converted, and only after ComputeScale has received the region size.
            // The right and bottom margins are applied as passed.
            double leftMargin = this.ScaleHorizontal(leftValue);
            double topMargin = this.ScaleVertical(top);
            // The font scale is the smaller of ScaleX and ScaleY.
            double scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            // Chart types 0 and 11 use the else branch; all other values use this one. Each size
            // adds Padding to a base size, multiplies by the smaller scale and truncates to an
            // int. For example, BaseSize 10, Padding 1 and scale 0.8 give SmallFontSize2 = (11 +
            // 1) × 0.8 = 9.6, stored as 9.
            if (this.ChartType != 0 && this.ChartType != 11)
            {
                this.SmallFontSize2 = (int)(((double)(this.BaseSize + 1) + this.Padding) * scale);
                this.TitleFontSize = (int)(((double)this.TitleFontBase + this.Padding) * scale);
                this.TitleFontSize2 = (int)(((double)(this.BaseSize + 1)) * scale);
                this.CellFontSize = (int)(((double)(this.BaseSize - 2) + this.Padding) * scale);
            }
            else
            {
                // This branch uses smaller offsets, takes the title size from HeaderFontBase
                // without Padding, and takes the cell size from ValueBaseSize instead of BaseSize.
                this.SmallFontSize2 = (int)(((double)(this.BaseSize - 3) + this.Padding) * scale);
                this.TitleFontSize = (int)(((double)(this.HeaderFontBase - 1)) * scale);
                this.TitleFontSize2 = (int)(((double)(this.BaseSize + 1)) * scale);
                this.CellFontSize = (int)(((double)(this.ValueBaseSize - 3) + this.Padding) * scale);
            }
            var referenceDate = new DallaRa.DtType();
            referenceDate.StrToDtType("01/01/2002");
            new DallaRa.Panchang();
            // startDate is January 1 of StartYear, truncated to an int. Only its Year is read
            // afterwards, both for the title and for the start of the year loop.
            var startDate = new DallaRa.DtType();
            DateTime dateTime = new DateTime((int)this.StartYear, 1, 1);
            startDate.Day = dateTime.Day;
            startDate.Month = dateTime.Month;
            startDate.Year = dateTime.Year;
            // tableGrid gets the same scaled size as outerGrid. The Viewbox below stretches it
            // again to fill that cell.
            Grid tableGrid = new Grid();
            tableGrid.Width = width * this.WidthScale;
            tableGrid.Height = height * this.HeightScale;
            // Fourteen columns: 60 for the year range, 40 for the Hijri year, then twelve month
            // columns of 45. That totals 640 units, scaled by ScaleX. The spans of 14 and the
            // header and border row numbers below depend on this layout.
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(60.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(45.0 * this.ScaleX);
            tableGrid.ColumnDefinitions.Add(columnDefinition);
            // rowIndex always holds the index of the last row added, so it starts at -1 and
            // becomes 0 on the first increment. Rows 0–1 hold the title, row 2 the location line,
            // rows 3–4 the column headers, and data starts at row 5.
            int rowIndex = -1;
            TextBlock textBlock = new TextBlock();
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // Stretch.Fill scales the bordered table to the outer cell in both directions
            // independently, so the aspect ratio is not kept.
            Viewbox viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            outerGrid.Width = width * this.WidthScale;
            outerGrid.Height = height * this.HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // Two rows are added before the title is placed. The title TextBlock then starts at
            // rowIndex - 1 and spans both rows and all 14 columns.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(BorderPadLeft, 0.0, BorderPadRight, 0.0);
            Grid.SetRow(textBlock, rowIndex - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 14);
            Run run;
            // For chart type 1 the title is assembled from five runs. This lets the two years
            // render in TextFamily25 at TitleFontSize - 3, the second one bold, while the text
            // fragments use TextFamily05. Every other chart type gets a single run at
            // TitleFontSize2.
            if (this.ChartType == 1)
            {
                run = new Run();
                run.FontSize = (double)this.TitleFontSize;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // ExpandTemplateSegments returns an array and each call picks one element by
                // index. The resource string for every active language must therefore have at
                // least that many segments, or the index throws.
                run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchSankrantiRpt"), ref this.LanguageResources)[19] + " " + this.Separator + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[3] + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = (double)(this.TitleFontSize - 3);
                run.FontFamily = this.Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = startDate.Year.ToString() + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = (double)this.TitleFontSize;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[5] + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = (double)(this.TitleFontSize - 3);
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily25;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The end year is startDate.Year + 49, so the title spans fifty years inclusive;
                // StartYear 2000 shows 2000 and 2049.
                run.Text = (startDate.Year + 49).ToString() + " ";
                textBlock.Inlines.Add(run);
                run = new Run();
                run.FontSize = (double)this.TitleFontSize;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[6];
                textBlock.Inlines.Add(run);
                tableGrid.Children.Add(textBlock);
                
            }
            else
            {
                run = new Run();
                run.FontSize = (double)this.TitleFontSize2;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // Single-run title for all chart types other than 1. It joins the same start and
                // end years with segments from three resources, all in one font and size.
                run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchSankrantiRpt"), ref this.LanguageResources)[17] + " - " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tKPTable"), ref this.LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[3] + " " + startDate.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tKPTable"), ref this.LanguageResources)[9] + " " + (startDate.Year + 49).ToString();
                textBlock.Inlines.Add(run);
                tableGrid.Children.Add(textBlock);
            }
            string cellText = "";
            string latitudeText = "";
            string longitudeText = "";
          
            // Chooses the label and the two value texts for the location line. Chart types other
            // than 0 and 11 replace the label with a different string, following the same type
            // split used for font sizes.
            if (!isDelhi)
            {
                cellText = "Ujjain";
                if (this.ChartType != 0 && this.ChartType != 11)
                {
                    cellText = "mTtSu";
                }
                latitudeText = " : 23:11 ";
                longitudeText = " : 82:30 ";
                string compareLabel = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchCompareRpt"), ref this.LanguageResources)[1];
            }
            else
            {
                cellText = "Delhi";
                if (this.ChartType != 0 && this.ChartType != 11)
                {
                    cellText = "fnYyh";
                }
                latitudeText = " : 28:39 ";
                longitudeText = " : 77:13 ";
            }
            // Row 2 holds one centred TextBlock across all 14 columns. It contains five runs that
            // alternate between label text in TextFamily08 at SmallFontSize2 and value text in
            // TextFamily25 at CellFontSize.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(textBlock, rowIndex);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 14);
            run = new Run();
            run.FontSize = (double)this.SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // The label is joined with separatorText and a resource segment; this run and the next
            // one put the first value text after it.
            run.Text = cellText + this.separatorText + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[7];
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = (double)this.CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = latitudeText;
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = (double)this.SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DirectionLabels"), ref this.LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[8];
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = (double)this.CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily25;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = longitudeText;
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = (double)this.SmallFontSize2;
            run.FontWeight = FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily08;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            run.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("DirectionLabels"), ref this.LanguageResources)[2];
            textBlock.Inlines.Add(run);
            tableGrid.Children.Add(textBlock);
            // Rows 3 and 4 form the header band. Each header TextBlock spans both rows, is
            // top-aligned and wraps, so a header of one or two lines fits in the same band.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            tableGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            textBlock = new TextBlock();
            textBlock.FontSize = (double)this.SmallFontSize2;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.FontFamily = this.Fonts.TextFamily08;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Top;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.Margin = new Thickness(0.0, 2.0, 0.0, 0.0);
            Grid.SetRow(textBlock, rowIndex - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[3];
            tableGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = (double)this.SmallFontSize2;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.FontFamily = this.Fonts.TextFamily08;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Top;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.TextAlignment = TextAlignment.Center;
            textBlock.Margin = new Thickness(0.0, 2.0, 0.0, 0.0);
            Grid.SetRow(textBlock, rowIndex - 1);
            Grid.SetRowSpan(textBlock, 2);
            Grid.SetColumn(textBlock, 1);
            // The column 1 header joins two resource segments with a CR LF pair, so it always
            // prints on two lines.
            textBlock.Text = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuslimSamvat"), ref this.LanguageResources)[0] + "\r\n" + GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnPanchEkadashiRpt"), ref this.LanguageResources)[3];
            tableGrid.Children.Add(textBlock);
            // Two month-name lists are loaded. The English list supplies the database column
            // names, with spaces turned into underscores. The list for the current language
            // supplies the printed headers. Both lists must be in the same month order for headers
            // and data to line up.
            ResourceManager englishResources = GlobalState.GetLanguageResourceManager("English");
            string[] englishMonths = GlobalState.ExpandTemplateSegments(englishResources.GetString("PrnMuslimMonthNm"), ref englishResources);
            string[] localMonths = GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("PrnMuslimMonthNm"), ref this.LanguageResources);
            cellText = "";
            // Header i goes to column i + 2, so twelve names fill columns 2–13. The header count
            // follows the length of the current-language list, while the data loop below always
            // writes exactly twelve cells.
            for (int i = 0; i < localMonths.Length; i++)
            {
                cellText = "";
                textBlock = new TextBlock();
                textBlock.FontSize = (double)this.SmallFontSize2;
                textBlock.FontWeight = FontWeights.Bold;
                textBlock.FontFamily = this.Fonts.TextFamily08;
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Top;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.TextWrapping = TextWrapping.Wrap;
                textBlock.TextAlignment = TextAlignment.Center;
                textBlock.Margin = new Thickness(0.0, 2.0, 0.0, 0.0);
                Grid.SetRow(textBlock, rowIndex - 1);
                Grid.SetRowSpan(textBlock, 2);
                Grid.SetColumn(textBlock, i + 2);
                textBlock.Text = localMonths[i];
                tableGrid.Children.Add(textBlock);
            }
            // One database query is made per year, fifty in all.
            int yearCount = 50;
            DateTime currentDate = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            int columnIndex = -1;
            // currentDate starts two years before StartYear, and AddYears(1) runs at the top of
            // each pass. The queried years therefore run from StartYear - 1 to StartYear + 48;
            // StartYear 2000 queries 1999 through 2048.
            currentDate = new DateTime(startDate.Year - 2, startDate.Month, startDate.Day);
            Run run2 = new Run();
            TextBlock textBlock3 = new TextBlock();
            latitudeText = "";
            // The table name depends only on isDelhi and is joined into the query text directly.
            string tableName = "Festival_MuslimMonth_Ujjain";
            if (isDelhi)
            {
                tableName = "Festival_MuslimMonth_Delhi";
            }
            for (int j = 0; j < yearCount; j++)
            {
                currentDate = currentDate.AddYears(1);

                // Each query may return zero, one or several records. A year with zero records
                // adds no grid row, and several records add several consecutive rows.
                DataTable dataTable = DallaRa.DBModule.GetDataTable("Select * from " + tableName + " where year=" + currentDate.Year, "LeoMaster", true);
                for (int k = 0; k < dataTable.Rows.Count; k++)
                {
                    // Each record gets its own new row. columnIndex is reset to 1 because the
                    // month loop increments it before placing a cell, which puts the twelve month
                    // cells in columns 2–13.
                    tableGrid.RowDefinitions.Add(new RowDefinition());
                    rowIndex++;
                    columnIndex = 1;
                    // Stored cell values are expected to be space-separated as day, month name and
                    // year, so token [2] is the year. A value with fewer than three tokens throws
                    // here.
                    cellText = dataTable.Rows[k][englishMonths[0].ToString().Replace(' ', '_')].ToString().Split(new char[]
                    {
                        ' '
                    })[2];
                    string[] dateParts = cellText.Split(new char[]
                    {
                        ' '
                    });
                    // The column 0 label joins the year of the first month with the last two
                    // digits of the twelfth month's year. For example, "12 Mar 2024" and "1 Feb
                    // 2025" give "2024-25".
                    latitudeText = dataTable.Rows[k][englishMonths[0].ToString().Replace(' ', '_')].ToString().Split(new char[]
                    {
                        ' '
                    })[2] + "-" + dataTable.Rows[k][englishMonths[11].ToString().Replace(' ', '_')].ToString().Split(new char[]
                    {
                        ' '
                    })[2].Substring(2);
                    textBlock3 = new TextBlock();
                    textBlock3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock3.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock3.VerticalAlignment = VerticalAlignment.Center;
                    textBlock3.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
                    run2 = new Run();
                    run2.FontSize = (double)this.CellFontSize;
                    run2.FontFamily = this.Fonts.TextFamily25;
                    run2.Text = latitudeText;
                    textBlock3.Inlines.Add(run2);
                    Grid.SetRow(textBlock3, rowIndex);
                    Grid.SetColumn(textBlock3, 0);
                    tableGrid.Children.Add(textBlock3);
                    textBlock3 = new TextBlock();
                    textBlock3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock3.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock3.VerticalAlignment = VerticalAlignment.Center;
                    textBlock3.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
                    run2 = new Run();
                    run2.FontSize = (double)this.CellFontSize;
                    run2.FontFamily = this.Fonts.TextFamily25;
                    // Column 1 shows the record's "Hijri" field unchanged, in the cell font.
                    run2.Text = dataTable.Rows[k]["Hijri"].ToString();
                    textBlock3.Inlines.Add(run2);
                    Grid.SetRow(textBlock3, rowIndex);
                    Grid.SetColumn(textBlock3, columnIndex);
                    tableGrid.Children.Add(textBlock3);
                    // Twelve month cells are written per record, each looked up by English month
                    // name with underscores in place of spaces.
                    for (int l = 0; l < 12; l++)
                    {
                        textBlock3 = new TextBlock();
                        textBlock3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        textBlock3.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock3.VerticalAlignment = VerticalAlignment.Center;
                        textBlock3.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
                        cellText = dataTable.Rows[k][englishMonths[l].ToString().Replace(' ', '_')].ToString();
                        // A value longer than five characters is treated as a date. Anything
                        // shorter, including the empty string produced by a DBNull field, prints
                        // as "-----".
                        if (cellText.Length > 5)
                        {
                            dateParts = cellText.Split(new char[]
                            {
                                ' '
                            });
                            // The parse assumes IndexOfMonth returns a zero-based month index,
                            // hence the + 1. The DateTime constructor throws if the day, month or
                            // year are out of range.
                            DateTime monthDate = new DateTime(Convert.ToInt32(dateParts[2]), this.IndexOfMonth(dateParts[1]) + 1, Convert.ToInt32(dateParts[0]));
                            run2 = new Run();
                            run2.FontSize = (double)this.CellFontSize;
                            run2.FontFamily = this.Fonts.TextFamily25;
                            // The day is zero-padded to two digits (5 becomes "05") and followed
                            // by a space. The month name then comes from AlternateMonthNames in a
                            // smaller TextFamily05 run.
                            run2.Text = string.Format("{0:D2}", monthDate.Day) + " ";
                            textBlock3.Inlines.Add(run2);
                            run2 = new Run();
                            run2.FontSize = (double)this.SmallFontSize2;
                            run2.FontFamily = this.Fonts.TextFamily05;
                            // AlternateMonthNames is indexed by month - 1, so it needs at least 12 entries.
                            run2.Text = this.AlternateMonthNames[monthDate.Month - 1];
                            textBlock3.Inlines.Add(run2);
                        }
                        else
                        {
                            run2 = new Run();
                            run2.FontSize = (double)this.CellFontSize;
                            run2.FontFamily = this.Fonts.TextFamily25;
                            run2.Text = "-----";
                            textBlock3.Inlines.Add(run2);
                        }
                        // columnIndex is advanced before placement, so the first month (l = 0)
                        // lands in column 2.
                        columnIndex++;
                        Grid.SetRow(textBlock3, rowIndex);
                        Grid.SetColumn(textBlock3, columnIndex);
                        tableGrid.Children.Add(textBlock3);
                    }
                }
            }
            // Two header rules are added. The first is top-aligned in row 3, so its one-unit line
            // sits at the top of the header band. The second is bottom-aligned in row 4, closing
            // the band from below.
            Border border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            tableGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 4);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            tableGrid.Children.Add(border);
            // A thinner rule in ThemeColor34 is placed under every fifth data row. With one record
            // per year, rowIndex ends at 54, rowIndex / 5 is 10, and current runs from 1 to 9.
            // That places rules at rows 9, 14, … 49, below data rows 5, 10, … 45. The final row is
            // closed by the bottom edge or the outer box instead.
            for (int current = 1; current < rowIndex / 5; current++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, current * 5 + 4);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                tableGrid.Children.Add(border);
            }
            // A 0.25-unit vertical rule is drawn at the right side of each column index 0–14,
            // starting at the header band (row 3) and spanning rowIndex + 1 rows downward.
            for (int current2 = 0; current2 < 15; current2++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, current2);
                Grid.SetRowSpan(border, rowIndex + 1);
                tableGrid.Children.Add(border);
            }
            // When BordersEnabled is set, a single outer box with rounded corners replaces the separate
            // left, right and bottom edge lines.
            if (!LeoPrinting.BordersEnabled)
            {
                // Right, left and bottom edge lines drawn at full thickness. The bottom rule sits
                // on rowIndex, the last row added, so it follows however many records the queries
                // returned.
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 15);
                Grid.SetRowSpan(border, rowIndex + 1);
                tableGrid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, rowIndex + 1);
                tableGrid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, rowIndex);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                tableGrid.Children.Add(border);
            }
            // border2 always wraps tableGrid. It gets a visible one-unit outline with rounded
            // corners only when BordersEnabled is set.
            Border border2 = new Border();
            if (LeoPrinting.BordersEnabled)
            {
                border2.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border2.CornerRadius = new CornerRadius(BorderRadius);
            }
            // lastColumn is the index of the rightmost column (13). AddRangeRowRules receives the
            // header start row 3, lastColumn + 1 and the final rowIndex, so it must run after
            // every row has been added.
            int lastColumn = 13;
            this.AddRangeRowRules(ref tableGrid, 3, lastColumn + 1, rowIndex);
            // The nesting is tableGrid inside border2, border2 inside the Viewbox, and the Viewbox
            // in the single cell of outerGrid, whose margin places it on the page.
            border2.Child = tableGrid;
            viewbox.Child = border2;
            outerGrid.Children.Add(viewbox);
            this.Page.Children.Add(outerGrid);
            
        }
    }
}

/*
 * Builds one printable page as a WPF Grid that compares, for fifty consecutive years starting at
 * StartYear, twelve monthly dates read per year from two database tables, one per city. The city
 * in DallaRa.GlobalFunction.MaleSet.City decides which table is the primary one and in what order
 * ComparisonSymbols are stored. RenderCalendarGrid first derives a scale and font sizes from the
 * page size. It then lays out the title, header rows, year labels and date cells, each marked by
 * comparing the two cities' dates, and draws the rules. Finally it nests the grid in a Border, a
 * Viewbox and a frame Grid that is added to Page. Along the way it writes instance fields
 * (ComparisonSymbols, BaseOffset and the four font sizes) as well as adding to Page.
 */
#pragma warning disable 1591

namespace Horoscope
{
    
    
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Margins are in page units. Left and top go through the scaling helpers and right and
        /// bottom are used as given, while pageWidth and pageHeight feed both ComputeScale and the
        /// frame and table sizes through WidthScale and HeightScale.
        /// </summary>
        void RenderCalendarGrid(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth, double pageHeight)
        {
            // Set only by the city check below, it selects the primary table, the header strings
            // and the order of ComparisonSymbols.
            bool useDelhi = false;
            
            // Exact, case-sensitive string equality. Any other value, including null, leaves
            // Ujjain as the primary city.
            if (DallaRa.GlobalFunction.MaleSet.City == "Delhi") 
            {
                useDelhi = true;
                // Because the order of the two symbols swaps with the primary city, "*" always
                // ends up on a cell whose Ujjain date is later than its Delhi date. Trace: with
                // Delhi primary, a Delhi date earlier than Ujjain gets ComparisonSymbols[0] = "*".
                // With Ujjain primary, an Ujjain date later than Delhi gets ComparisonSymbols[1] =
                // "*". "+" marks the opposite case.
                this.ComparisonSymbols = new string[2] {
                        "*",
                        "+"};
            }
            else
            {
                this.ComparisonSymbols = new string[2] { "+", "*" };
            }
            double leftMargin = marginLeft;
            double rightMargin = marginRight;
            double bottomMargin = marginBottom;
            // StartPage is called and BaseOffset reset to zero before any layout value is computed
            // for this page.
            this.StartPage();
            this.BaseOffset = 0;
            
            // ComputeScale is called with the page size before ScaleHorizontal, ScaleVertical,
            // ScaleX or ScaleY are used below, so everything scaled on this page follows that
            // call.
            this.ComputeScale(pageWidth, pageHeight);
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(marginTop);
            // The scale is the smaller of ScaleX and ScaleY.
            double scale = ScaleX;
            if ((ScaleX > ScaleY)) {
                scale = ScaleY;
            }
            // Font sizes are the base values times the smaller scale, truncated to int by the
            // cast. Example: BaseSize 10, Padding 1 and scale 0.8 give SmallFontSize2 = (10 + 1 +
            // 1) * 0.8 = 9.6, stored as 9. The same chart-type test later chooses the header city
            // strings.
            if (((this.ChartType != 0) 
                        && (this.ChartType != 11))) {
                this.SmallFontSize2 = ((int)(((this.BaseSize + 1 + this.Padding) * scale)));
                this.TitleFontSize = ((int)(((this.TitleFontBase + this.Padding) * scale)));
                this.TitleFontSize2 = ((int)(((this.BaseSize - 1) * scale)));
                this.CellFontSize = ((int)(((this.BaseSize - 2 + this.Padding) * scale)));
            }
            else
            {
                // Chart types 0 and 11 take their title and cell sizes from HeaderFontBase,
                // TitleBaseSize and ValueBaseSize instead of deriving all four from BaseSize.
                this.SmallFontSize2 = ((int)(((this.BaseSize - 2 + this.Padding) * scale)));
                this.TitleFontSize = ((int)(((this.HeaderFontBase - 1) * scale)));
                this.TitleFontSize2 = ((int)(((this.TitleBaseSize - 1) * scale)));
                this.CellFontSize = ((int)(((this.ValueBaseSize - 2 + this.Padding) * scale)));
            }
            DallaRa.Panchang panchang = new DallaRa.Panchang();

            // The range always starts on 1 April of StartYear. The cast truncates StartYear, and a
            // year outside 1 to 9999 makes the DateTime constructor throw before any layout is
            // built.
            DallaRa.DtType startDate = new DallaRa.DtType();
            startDate.Day = (new System.DateTime(((int)(this.StartYear)), 4, 1).Day);
            startDate.Month = (new System.DateTime(((int)(this.StartYear)), 4, 1).Month);
            startDate.Year = (new System.DateTime(((int)(this.StartYear)), 4, 1).Year);

            // The table is sized to the same WidthScale and HeightScale fraction of the page as
            // the frame below. The Viewbox then stretches it to fill that frame.
            System.Windows.Controls.Grid table = new System.Windows.Controls.Grid();
            table.Width = (pageWidth * this.WidthScale);
            table.Height = (pageHeight * this.HeightScale);
            
            // Thirteen columns: column 0, 76 * ScaleX wide, holds the year labels, and columns 1
            // to 12, each 47 * ScaleX, hold one month each. With ScaleX 1 the total is 76 + 12 *
            // 47 = 640. Widths use ScaleX alone, not the smaller scale used for fonts.
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((76 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((47 * this.ScaleX));
            table.ColumnDefinitions.Add(column);
            System.Windows.Controls.TextBlock cell;
            // Starts at -1 and is incremented after each RowDefinition is added, so it holds the
            // index of the last row added. The year-label loop and the rules further down depend
            // on this.
            int row = -1;
            // A one-cell Grid that positions the Viewbox on the page through its margin and fixed
            // size.
            System.Windows.Controls.Grid frame = new System.Windows.Controls.Grid();
            frame.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            frame.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Left and top pass through ScaleHorizontal and ScaleVertical, while right and bottom are used as given.
            frame.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            frame.Width = ((pageWidth * this.WidthScale));
            frame.Height = ((pageHeight * this.HeightScale));
            frame.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the content to both frame dimensions independently, so the table's
            // aspect ratio is not kept.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // Two rows are added before the title cell, leaving row at 1. The title is then placed
            // at row - 1 = 0 with a row span of 2.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row = ((int)((row + 1)));
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row = ((int)((row + 1)));
            cell = new System.Windows.Controls.TextBlock();
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new System.Windows.Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            System.Windows.Controls.Grid.SetRow(cell, ((int)((row - 1))));
            System.Windows.Controls.Grid.SetRowSpan(cell, 2);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 14);
            System.Windows.Documents.Run run;
            // For chart type 1 the title is built from several runs, so the two years can use
            // TextFamily25 at TitleFontSize - 3 while the words use TextFamily05. Other chart
            // types get a single run.
            if ((this.ChartType == 1)) {
                run = new System.Windows.Documents.Run();
                run.FontSize = ((double)(this.TitleFontSize));
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                // Each ExpandTemplateSegments call returns an array that is indexed directly. A
                // resource with fewer segments than the index used here makes the lookup throw.
                run.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[0]);
                cell.Inlines.Add(run);
                run = new System.Windows.Documents.Run();
                run.FontSize = ((double)(this.TitleFontSize));
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                run.Text = (" " 
                            + (this.Separator + (" " 
                            + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " "))));
                cell.Inlines.Add(run);
                
                run = new System.Windows.Documents.Run();
                run.FontSize = ((double)((this.TitleFontSize - 3)));
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily25;
                run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                run.Text = (startDate.Year + " ");
                cell.Inlines.Add(run);
                run = new System.Windows.Documents.Run();
                run.FontSize = ((double)(this.TitleFontSize));
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                run.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ");
                cell.Inlines.Add(run);
                
                run = new System.Windows.Documents.Run();
                run.FontSize = ((double)((this.TitleFontSize - 3)));
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily25;
                run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                // The end year is the start year plus 49 because fifty year rows are drawn.
                // Example: StartYear 2020 shows 2020 and 2069.
                run.Text = ((startDate.Year + 49) + " ");
                cell.Inlines.Add(run);
                run = new System.Windows.Documents.Run();
                run.FontSize = ((double)(this.TitleFontSize));
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                run.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + (" " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6]));
                cell.Inlines.Add(run);
                table.Children.Add(cell);
            }
            else {
                // A single run holds the whole title, with both years inline at TitleFontSize2.
                run = new System.Windows.Documents.Run();
                run.FontSize = ((double)(this.TitleFontSize2));
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = this.Fonts.TextFamily05;
                run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                run.Text = (
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[0]
                            + (" - " 
                            + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8]
                            + (" " 
                            + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]
                            + (" " 
                            + (startDate.Year + (" " 
                                        + (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9]
                                        + (" " 
                                + (startDate.Year + 49)))))))))));
                cell.Inlines.Add(run);
                table.Children.Add(cell);
            }
            System.String cityName = "";
            System.String latitudeText = "";
            System.String noteText = "";
            System.String longitudeText = "";
            // The header shows the primary city. Its name, its two coordinate strings and the note
            // beside the legend symbol change together with useDelhi.
            if ((useDelhi == false)) {
                cityName = "Ujjain";
                // This is the same chart-type test as the font sizes, so chart types other than 0
                // and 11 show a fixed alternative string in place of the plain city name.
                if (((this.ChartType != 0) 
                            && (this.ChartType != 11))) {
                    cityName = "mTtSu";
                }
                latitudeText = " : 23:11 ";
                longitudeText = " : 82:30 ";
                noteText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else {
                cityName = "Delhi";
                if (((this.ChartType != 0) 
                            && (this.ChartType != 11))) {
                    cityName = "fnYyh";
                }
                latitudeText = " : 28:39 ";
                longitudeText = " : 77:13 ";
                // In the Delhi case the note is a fixed string. In the Ujjain case it comes from a
                // language resource segment.
                noteText = "mTtSu esa ioZ ,d fnu ckn";
            }
            // Row 2 is the header row. A left-aligned cell spanning columns 0 to 7 holds the city
            // name and the two coordinate strings with their labels, and a right-aligned cell from
            // column 8 holds the legend.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row = ((int)((row + 1)));
            cell = new System.Windows.Controls.TextBlock();
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new System.Windows.Thickness(4, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 8);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily08;
            run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            // The city name is followed by separatorText and a resource label, and the coordinate
            // values go in separate runs so they can use TextFamily25 at CellFontSize.
            run.Text = (cityName + (this.separatorText + (" " 
                            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7])));
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.CellFontSize));
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily25;
            run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            run.Text = (latitudeText);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily08;
            run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            run.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + (" " 
                            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8]));
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.CellFontSize));
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily25;
            run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            run.Text = (longitudeText);
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily08;
            run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            run.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2]);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            cell = new System.Windows.Controls.TextBlock();
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Margin = new System.Windows.Thickness(0, 0, 4, 0);
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 8);
            System.Windows.Controls.Grid.SetColumnSpan(cell, 14);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)((this.SmallFontSize2 - 3)));
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily20;
            run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            // The legend sign uses TextFamily20 at SmallFontSize2 - 3, the same family and size as
            // the marker runs in the date cells, so it matches them visually.
            run.Text = "* ";
            cell.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = this.Fonts.TextFamily08;
            run.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            run.Text = (noteText);
            cell.Inlines.Add(run);
            table.Children.Add(cell);
            
            // Row 3 is the column-heading row. Column 0 gets a label built from two resource
            // segments, and wrapping lets it fit the narrow year column.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            row = ((int)((row + 1)));
            cell = new System.Windows.Controls.TextBlock();
            cell.FontSize = ((double)(this.SmallFontSize2));
            cell.FontWeight = System.Windows.FontWeights.Bold;
            cell.FontFamily = this.Fonts.TextFamily08;
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
            cell.TextWrapping = System.Windows.TextWrapping.Wrap;
            System.Windows.Controls.Grid.SetRow(cell, row);
            System.Windows.Controls.Grid.SetColumn(cell, 0);
            cell.Text = (GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + (" " 
                            + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]));
            table.Children.Add(cell);
            int sign;
            // Headings go into columns 1 to 12, so RasiNames should have at most twelve entries. For
            // chart type 0, SignNames needs at least as many entries as RasiNames.
            for (sign = 0; (sign < this.RasiNames.Length); sign = ((int)((sign + 1)))) {
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = ((double)(this.SmallFontSize2));
                cell.FontWeight = System.Windows.FontWeights.Bold;
                cell.FontFamily = this.Fonts.TextFamily08;
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                cell.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03));
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, ((int)((sign + 1))));
                // Chart type 0 reads SignNames and every other type reads RasiNames, but the loop
                // count always comes from RasiNames.Length.
                if ((this.ChartType == 0)) {
                    cell.Text = this.SignNames[sign];
                } 
                else {
                    cell.Text = this.RasiNames[sign];
                }
                table.Children.Add(cell);
            }
            // All fifty data rows are added up front. They become rows 4 to 53, after the title (0
            // and 1), the header (2) and the column headings (3).
            int yearCount = 50;
            int rowIndex;
            for (rowIndex = 0; (rowIndex < yearCount); rowIndex = ((int)((rowIndex + 1)))) {
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }
            // Starts one year early because each loop pass calls AddYears(1) first, so the first
            // label is for StartYear.
            System.DateTime yearDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            DallaRa.DtType yearDt = new DallaRa.DtType();
            // Saved as 3, the column-heading row, so the date loop below can start again from the
            // same point and fill the rows the label loop used.
            int firstDataRow = row;
            int monthColumn = -1;
            int labelIndex;

            for (labelIndex = 0; (labelIndex < yearCount); labelIndex = ((int)((labelIndex + 1)))) {
                yearDate = yearDate.AddYears(1);
                row++;
                cell = new System.Windows.Controls.TextBlock();
                cell.FontSize = ((double)(this.CellFontSize));
                cell.FontFamily = this.Fonts.TextFamily25;
                cell.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05));
                System.Windows.Controls.Grid.SetRow(cell, row);
                System.Windows.Controls.Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The label joins the year with the last two digits of the next year. Example:
                // 2020 gives "2020-" + "2021".Substring(2) = "2020-21".
                cell.Text = (yearDate.Year + ("-" + (yearDate.Year + 1).ToString().Substring(2))); 
                table.Children.Add(cell);
            }

            // Both the date and the row counter are reset so the second pass visits exactly the
            // rows the labels went into.
            yearDate = new System.DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            row = firstDataRow;
            // This initial instance is never added to a cell. Each date cell creates its own runs.
            System.Windows.Documents.Run markRun = new System.Windows.Documents.Run();
            System.String columnName = "_0_K";
            System.String marker = "";
            int yearIndex;

            for (yearIndex = 0; (yearIndex < yearCount); yearIndex = ((int)((yearIndex + 1)))) {
                row = ((int)((row + 1)));
                monthColumn = 0;
                yearDate = yearDate.AddYears(1);
                yearDt.Day = (yearDate.Day);
                yearDt.Month = (yearDate.Month);
                yearDt.Year = (yearDate.Year);
                System.Data.DataTable primaryTable, compareTable;
                // The primary table always belongs to the selected city and the compare table to
                // the other one. The dates shown come from the primary table, while the compare
                // table only decides the marker.
                if ((useDelhi == false)) {
                    // This makes two lookups per year, 100 per page. Only the first row is read,
                    // and a year that either table lacks gets no dates.
                    primaryTable = DallaRa.DBModule.GetDataTable((
                                    "Select * from Festival_Sankranti_Ujjain where year=" 
                                    + yearDate.Year), "LeoMaster", true);
                    compareTable = DallaRa.DBModule.GetDataTable((
                                    "Select * from Festival_Sankranti_Delhi where year=" 
                                    + yearDate.Year), "LeoMaster", true);
                }
                else {
                    compareTable = DallaRa.DBModule.GetDataTable((
                                    "Select * from Festival_Sankranti_Ujjain where year=" 
                                    + yearDate.Year), "LeoMaster", true);
                    primaryTable = DallaRa.DBModule.GetDataTable((
                                    "Select * from Festival_Sankranti_Delhi where year=" 
                                    + yearDate.Year), "LeoMaster", true);
                }
                
                System.String[] primaryParts;
                System.String[] compareParts;
                int month;

                // When either table returned no rows, the condition fails on the first check and
                // the whole year row stays empty apart from its label.
                for (month = 0; (System.Math.Min(primaryTable.Rows.Count, compareTable.Rows.Count) > 0) && (month < 12); month = ((int)((month + 1)))) {
                    monthColumn = ((int)((monthColumn + 1)));
                    // MonthColumnKeys must supply twelve column names that exist in both tables. The "_0_K"
                    // default is always overwritten before use.
                    columnName = this.MonthColumnKeys[month];
                    // Both tables read the same column of their first row. The value is converted
                    // to text and split on single spaces, so a stored value such as "14 Jan" gives
                    // ["14", "Jan"].
                    primaryParts = primaryTable.Rows[0][columnName].ToString().Split(' ');
                    compareParts = compareTable.Rows[0][columnName].ToString().Split(' ');
                    System.DateTime primaryDate;
                    primaryDate = new System.DateTime();
                    System.DateTime compareDate;
                    compareDate = new System.DateTime();
                    marker = "";
                    // A cell is drawn only when the primary value splits into exactly two parts.
                    // If the compare value does not split into two parts, no comparison is made
                    // and the cell gets ComparisonSymbols[1].
                    if ((2 == primaryParts.Length)) {
                        if ((2 == compareParts.Length)) {
                            // The month is one more than what IndexOfMonth returns for the month
                            // token. Both dates use the row's year, so the comparison depends only
                            // on month and day. A non-numeric day makes Convert.ToInt32 throw, and
                            // an impossible day or month makes the DateTime constructor throw.
                            primaryDate = new System.DateTime(System.Convert.ToInt32(yearDate.Year), (this.IndexOfMonth(primaryParts[1]) + 1), System.Convert.ToInt32(primaryParts[0]), 0, 0, 0);
                            compareDate = new System.DateTime(System.Convert.ToInt32(yearDate.Year), (this.IndexOfMonth(compareParts[1]) + 1), System.Convert.ToInt32(compareParts[0]), 0, 0, 0);
                            marker = "";
                            // Earlier primary date gets symbol 0, later gets symbol 1, and equal
                            // dates leave the marker empty. Example with Ujjain primary: Ujjain
                            // "14 Jan" against Delhi "15 Jan" compares below zero, so the cell
                            // shows "+".
                            if ((primaryDate.CompareTo(compareDate) < 0)) {
                                marker = this.ComparisonSymbols[0];
                            }
                            else {
                                if ((primaryDate.CompareTo(compareDate) > 0)) {
                                    marker = this.ComparisonSymbols[1];
                                }
                            }
                        }
                        else {
                            marker = this.ComparisonSymbols[1];
                        }
                        {
                            // Each date cell holds up to three runs: the marker in TextFamily20,
                            // the day number in TextFamily25 at CellFontSize, and the month in
                            // TextFamily11. All three use ThemeColor10.
                            cell = new System.Windows.Controls.TextBlock();
                            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            markRun = new System.Windows.Documents.Run();
                            markRun.FontFamily = this.Fonts.TextFamily20;
                            markRun.Text = marker;
                            markRun.FontSize = ((double)((this.SmallFontSize2 - 3)));
                            markRun.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10));
                            cell.Inlines.Add(markRun);
                            
                            markRun = new System.Windows.Documents.Run();
                            markRun.FontFamily = this.Fonts.TextFamily25;
                            markRun.Text = primaryParts[0] + " ";
                            markRun.FontSize = ((double)(this.CellFontSize));
                            markRun.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10));
                            cell.Inlines.Add(markRun);
                            markRun = new System.Windows.Documents.Run();
                            markRun.FontFamily = this.Fonts.TextFamily11;
                            // The raw month token from the table is passed to LookupMonthName, and
                            // whatever it returns is shown in place of the stored text.
                            markRun.Text = this.LookupMonthName(primaryParts[1]);
                            markRun.FontSize = ((double)(this.SmallFontSize2));
                            markRun.Foreground = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10));
                            cell.Inlines.Add(markRun);
                            // monthColumn is reset to 0 each year and incremented before use, so
                            // month 0 goes to column 1 and month 11 to column 12, matching the
                            // headings.
                            System.Windows.Controls.Grid.SetColumn(cell, monthColumn);
                            System.Windows.Controls.Grid.SetRow(cell, row);
                            table.Children.Add(cell);
                        }
                    }
                }
            }
            // A rule along the bottom of row 2 separates the header row from the column headings.
            System.Windows.Controls.Border line = new System.Windows.Controls.Border();
            line.BorderThickness = (new System.Windows.Thickness(0, 0.5, 0, 0.5));
            line.CornerRadius = (new System.Windows.CornerRadius(BorderRadius));
            line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
            line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(line, 2);
            System.Windows.Controls.Grid.SetColumn(line, 0);
            System.Windows.Controls.Grid.SetColumnSpan(line, 14);
            table.Children.Add(line);
            // A second rule under row 3 separates the column headings from the first year row.
            line = new System.Windows.Controls.Border();
            line.BorderThickness = (new System.Windows.Thickness(0, 0.5, 0, 0.5));
            line.CornerRadius = (new System.Windows.CornerRadius(BorderRadius));
            line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
            line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(line, 3);
            System.Windows.Controls.Grid.SetColumn(line, 0);
            System.Windows.Controls.Grid.SetColumnSpan(line, 14);
            table.Children.Add(line);
            int band;
            // After the date loop, row is 53, so band runs from 1 to 9 (53 / 5 = 10) and the rules
            // sit at the top of rows 9, 14 and so on up to 49. Each rule comes after five year
            // rows, because the first year is row 4.
            for (band = 1; (band < (row / 5)); band = ((int)((band + 1)))) {
                line = new System.Windows.Controls.Border();
                line.BorderThickness = (new System.Windows.Thickness(0, 0, 0, 0.5));
                line.CornerRadius = (new System.Windows.CornerRadius(BorderRadius));
                line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor34));
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                System.Windows.Controls.Grid.SetRow(line, ((int)(((band * 5) + 4))));
                System.Windows.Controls.Grid.SetColumn(line, 0);
                System.Windows.Controls.Grid.SetColumnSpan(line, 14);
                table.Children.Add(line);
            }
            int[] ruleColumns;
            int ruleIndex;
            // A single thicker rule on the right edge of column 0 separates the year labels from
            // the month columns, starting at row 3.
            for (ruleColumns = new int[1] {
                                0,
                        }, ruleIndex = 0; (ruleIndex < ruleColumns.Length); ruleIndex = ((int)((ruleIndex + 1)))) {
                line = new System.Windows.Controls.Border();
                line.BorderThickness = (new System.Windows.Thickness(1, 0, 0, 0));
                line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(line, 3);
                System.Windows.Controls.Grid.SetColumn(line, ruleColumns[ruleIndex]);
                System.Windows.Controls.Grid.SetRowSpan(line, ((int)((row + 1))));
                table.Children.Add(line);
            }
            ruleColumns = new int[] {
                        1,
                        2,
                        3,
                        4,
                        5,
                        6,
                        7,
                        8,
                        9,
                        10,
                        11,
                        12,
                    };
            // Thinner rules on the right edge of each month column run from row 3 down through the
            // data rows.
            for (ruleIndex = 0; (ruleIndex < ruleColumns.Length); ruleIndex = ((int)((ruleIndex + 1)))) {
                line = new System.Windows.Controls.Border();
                line.BorderThickness = (new System.Windows.Thickness(0.5, 0, 0, 0));
                line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(line, 3);
                System.Windows.Controls.Grid.SetColumn(line, ruleColumns[ruleIndex]);
                System.Windows.Controls.Grid.SetRowSpan(line, row);
                table.Children.Add(line);
            }
            // When BordersEnabled is false, the right, left and bottom edges are drawn as separate rules.
            // When BordersEnabled is true, the outer Border frames the table instead, so only one of the two
            // frames is drawn.
            if ((BordersEnabled == false)) {
                // These edge rules start at row 3, so the title and header rows have no side edges
                // of their own.
                line = new System.Windows.Controls.Border();
                line.BorderThickness = (new System.Windows.Thickness(1, 0, 0, 0));
                line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(line, 3);
                System.Windows.Controls.Grid.SetColumn(line, 13);
                System.Windows.Controls.Grid.SetRowSpan(line, ((int)((row + 1))));
                table.Children.Add(line);
                line = new System.Windows.Controls.Border();
                line.BorderThickness = (new System.Windows.Thickness(1, 0, 0, 0));
                line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(line, 3);
                System.Windows.Controls.Grid.SetColumn(line, 0);
                System.Windows.Controls.Grid.SetRowSpan(line, ((int)((row + 1))));
                table.Children.Add(line);
                // A rule at the bottom of the last data row closes the table.
                line = new System.Windows.Controls.Border();
                line.BorderThickness = (new System.Windows.Thickness(0, 0.5, 0, 0.5));
                line.CornerRadius = (new System.Windows.CornerRadius(BorderRadius));
                line.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(line, row);
                System.Windows.Controls.Grid.SetColumn(line, 0);
                System.Windows.Controls.Grid.SetColumnSpan(line, 14);
                table.Children.Add(line);
            }
            System.Windows.Controls.Border outerBorder = new System.Windows.Controls.Border();
            // The border is styled only when BordersEnabled is true. Otherwise it keeps zero thickness and
            // only hosts the table.
            if ((BordersEnabled == true)) {
                outerBorder.BorderThickness = (new System.Windows.Thickness(1, 1, 1, 1));
                outerBorder.BorderBrush = (new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31));
                outerBorder.CornerRadius = (new System.Windows.CornerRadius(BorderRadius));
            }
            // The count is passed to AddRangeRowRules plus one, and the final row index goes to
            // both helpers. Both are called after all cells and rules above are added, and each
            // receives the grid by reference.
            int columnCount = 14;
            this.AddRangeRowRules(ref table, 2, (columnCount + 1), row);
            this.AddVerticalRulesAt(ref table, 1, new int[3] {
                            0,
                            2,
                            4,
                        }, row);
            // The nesting order is table inside outerBorder, inside viewbox, inside frame, inside
            // Page. The grid is attached only after all of its children are added.
            outerBorder.Child = table;
            viewbox.Child = outerBorder;
            frame.Children.Add(viewbox);
            // The frame is added to the Page started by StartPage at the top of this method.
            this.Page.Children.Add(frame);
        }
    }
}

/*
 * Builds two tables by clearing the control's ChartGrid and filling it with TextBlock cells.
 * ShowPanchang2 reads eclipse rows from the TransitMasterEclipse table for the active chart's
 * birth year and shows two header rows plus one row per eclipse. FillShodashVarga fills a fixed
 * 17-column by 11-row grid of sign names read from ActiveSet.ChartMatrix. Both methods rebuild the
 * same grid and overwrite the shared HeaderLabels and reducedFontSize fields, so whichever runs
 * last owns their contents. Each draws its separators only after all cells are placed, because the
 * separator calls take the final row index.
 */
namespace Horoscope {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// LeoPlanetDegree
    /// </summary>
    public sealed partial class LeoPlanetDegree : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        /// <summary>
        /// Column layout: row 0 has two headers spanning columns 0-1 and 2-3, then single headers
        /// in columns 4 and 5. Row 1 has Date and Time under each pair and one more label in column
        /// 5. Each eclipse row then fills all six columns. If no eclipse is found, a single message
        /// row spans the table instead.
        /// </summary>
        private void ShowPanchang2() {
            try {
                // Starts at -1 and is raised each time a RowDefinition is added, so it always
                // holds the index of the last row. Its final value plus one is the row count
                // passed to the separator helpers.
                int intRow = -1;
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
                System.Windows.Controls.Viewbox viewbox = new Viewbox();
                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // Index map: 0-2 are segments 3-5 of the PrnPanchEclipseRpt template, 3 is Date, 4
                // is Time, 5 is segment 9 of PanchangOptNm, and 6 is the literal. The cell code
                // below picks labels by these fixed indexes, so reordering this array changes
                // which header lands in which column.
                this.HeaderLabels = new string[] {
                        GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnPanchEclipseRpt"), ref this.resources)[3],
                        GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnPanchEclipseRpt"), ref this.resources)[4],
                        GlobalState.ExpandTemplateSegments(this.resources.GetString("PrnPanchEclipseRpt"), ref this.resources)[5],
                        GlobalState.ExpandTemplateSegments(this.resources.GetString("Date"), ref this.resources)[0],
                        GlobalState.ExpandTemplateSegments(this.resources.GetString("Time"), ref this.resources)[0],
                        GlobalState.ExpandTemplateSegments(this.resources.GetString("PanchangOptNm"), ref this.resources)[9],
                        "India"};
                // Body text is three points smaller unless SignIndex is 0 or 11. Example: a
                // TextSize23 of 14.5 gives (int)11.5 = 11 for SignIndex 4, but 14 for SignIndex 0
                // or 11.
                if ((this.SignIndex != 0)) {
                    if ((this.SignIndex != 11)) {
                        this.reducedFontSize = ((int)(this.fontSettings.TextSize23 - 3));
                    }
                    else {
                        this.reducedFontSize = ((int)(this.fontSettings.TextSize23));
                    }
                }
                else {
                    this.reducedFontSize = ((int)(this.fontSettings.TextSize23));
                }
                string strVisibility;
                TextBlock lblT;
                // Holds the query bounds first. Later, each eclipse row overwrites it through
                // NumToDateType.
                DallaRa.DtType TmpDate = new DallaRa.DtType();
                TmpDate.Day = 1;
                TmpDate.Month = 1;
                TmpDate.Year = DallaRa.GlobalFunction.ActiveSet.DOB.Year;
                if ((this.calculator == null)) {
                    this.calculator = new DallaRa.Astronomy();
                }
                // Both bounds use the same date shape (1 January) and the same TOB, then move to
                // that day's sunrise. The window therefore runs from sunrise on 1 January of the
                // birth year to sunrise on 1 January of the next year.
                double dblFirstDay = this.calculator.Days(TmpDate, DallaRa.GlobalFunction.ActiveSet.TOB);
                dblFirstDay = this.calculator.SunRise(dblFirstDay);
                TmpDate.Day = 1;
                TmpDate.Month = 1;
                TmpDate.Year = (DallaRa.GlobalFunction.ActiveSet.DOB.Year + 1);
                double dblLastDay = this.calculator.Days(TmpDate, DallaRa.GlobalFunction.ActiveSet.TOB);
                dblLastDay = this.calculator.SunRise(dblLastDay);
                // Invariant culture keeps the decimal separator a period in the SQL text whatever
                // the user's locale. An eclipse must both start and end inside the window, so one
                // that crosses either bound is not listed. Rows come back in SNo order.
                string strSQL = ("Select * from TransitMasterEclipse where StartDate>=" + (dblFirstDay.ToString(System.Globalization.CultureInfo.InvariantCulture) + (" and EndDate<=" + (dblLastDay.ToString(System.Globalization.CultureInfo.InvariantCulture) + " order by SNo"))));
                // Columns read from this table are StartDate, EndDate, Eclipse and VisibleInIndia.
                System.Data.DataTable dtbTemp = DallaRa.DBModule.GetDataTable(strSQL, "LeoMaster", true);
                DallaRa.TmType TmpTime = new DallaRa.TmType();
                // With zero rows, the else branch adds only the message row, and intRow ends at 0.
                if ((dtbTemp.Rows.Count > 0)) {
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                    intRow = (intRow + 1);
                    // headerIndex 0 goes to column 0 and 1 to column 2, each spanning two columns.
                    // Labels 0 and 1 therefore sit over the Date/Time pairs added in the next row.
                    for (byte headerIndex = 0; headerIndex <= 1; headerIndex++) {
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        lblT.FontSize = this.fontSettings.TextSize21;
                        lblT.FontFamily = this.fontSettings.TextFamily21;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, (headerIndex * 2));
                        Grid.SetColumnSpan(lblT, 2);
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = this.HeaderLabels[headerIndex];
                        this.ChartGrid.Children.Add(lblT);
                    }
                    // Column 4 header uses label 5.
                    lblT = new TextBlock();
                    lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    lblT.FontSize = this.fontSettings.TextSize21;
                    lblT.FontFamily = this.fontSettings.TextFamily21;
                    Grid.SetRow(lblT, intRow);
                    Grid.SetColumn(lblT, 4);
                    lblT.HorizontalAlignment = HorizontalAlignment.Center;
                    lblT.VerticalAlignment = VerticalAlignment.Center;
                    lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    lblT.Text = this.HeaderLabels[5];
                    this.ChartGrid.Children.Add(lblT);
                    // Column 5 header uses label 2. Its second-row subheader is label 6, added
                    // below.
                    lblT = new TextBlock();
                    lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    lblT.FontSize = this.fontSettings.TextSize21;
                    lblT.FontFamily = this.fontSettings.TextFamily21;
                    Grid.SetRow(lblT, intRow);
                    Grid.SetColumn(lblT, 5);
                    lblT.HorizontalAlignment = HorizontalAlignment.Center;
                    lblT.VerticalAlignment = VerticalAlignment.Center;
                    lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    lblT.Text = this.HeaderLabels[2];
                    this.ChartGrid.Children.Add(lblT);
                    // The second header row repeats Date and Time once per pair. headerIndex 0
                    // fills columns 0 and 1, and headerIndex 1 fills columns 2 and 3.
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                    intRow = (intRow + 1);
                    for (byte headerIndex = 0; headerIndex <= 1; headerIndex++) {
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        lblT.FontSize = this.fontSettings.TextSize21;
                        lblT.FontFamily = this.fontSettings.TextFamily21;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, (headerIndex * 2));
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = this.HeaderLabels[3];
                        this.ChartGrid.Children.Add(lblT);
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                        lblT.FontSize = this.fontSettings.TextSize21;
                        lblT.FontFamily = this.fontSettings.TextFamily21;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, ((headerIndex * 2) 
                                        + 1));
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = this.HeaderLabels[4];
                        this.ChartGrid.Children.Add(lblT);
                    }
                    // Column 4 gets no subheader, so only column 5 receives label 6 in this row.
                    lblT = new TextBlock();
                    lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    lblT.FontSize = ((double)(this.reducedFontSize));
                    lblT.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(lblT, intRow);
                    Grid.SetColumn(lblT, 5);
                    lblT.HorizontalAlignment = HorizontalAlignment.Center;
                    lblT.VerticalAlignment = VerticalAlignment.Center;
                    lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    lblT.Text = this.HeaderLabels[6];
                    this.ChartGrid.Children.Add(lblT);
                    // intCol indexes rows of the result table. Each one appends a grid row, so
                    // with three eclipses intRow ends at 1 + 3 = 4.
                    for (int intCol = 0; intCol <= (dtbTemp.Rows.Count - 1); intCol++) {
                        this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                        intRow = (intRow + 1);
                        // The same StartDate number is converted twice: into TmpDate for column 0
                        // and into TmpTime for column 1.
                        TmpDate.NumToDateType(System.Convert.ToDouble(dtbTemp.Rows[intCol]["StartDate"]));
                        TmpTime.NumToTimeType(System.Convert.ToDouble(dtbTemp.Rows[intCol]["StartDate"]));
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        lblT.FontSize = ((double)(this.reducedFontSize));
                        lblT.FontFamily = this.fontSettings.TextFamily25;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, 0);
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = TmpDate.DateToStr();
                        this.ChartGrid.Children.Add(lblT);
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        lblT.FontSize = ((double)(this.reducedFontSize));
                        lblT.FontFamily = this.fontSettings.TextFamily25;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, 1);
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = TmpTime.TimeToStrFull();
                        this.ChartGrid.Children.Add(lblT);
                        // The EndDate values overwrite the same TmpDate and TmpTime objects. The
                        // start cells must already hold their text before this step, which they do
                        // because Text is a string copied at assignment.
                        TmpDate.NumToDateType(System.Convert.ToDouble(dtbTemp.Rows[intCol]["EndDate"]));
                        TmpTime.NumToTimeType(System.Convert.ToDouble(dtbTemp.Rows[intCol]["EndDate"]));
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        lblT.FontSize = ((double)(this.reducedFontSize));
                        lblT.FontFamily = this.fontSettings.TextFamily25;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, 2);
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = TmpDate.DateToStr();
                        this.ChartGrid.Children.Add(lblT);
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        lblT.FontSize = ((double)(this.reducedFontSize));
                        lblT.FontFamily = this.fontSettings.TextFamily25;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, 3);
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = TmpTime.TimeToStrFull();
                        this.ChartGrid.Children.Add(lblT);
                        // An exact, case-sensitive match on "Sun" picks PlanetNames[1]. Any other
                        // value picks PlanetNames[2].
                        if ((dtbTemp.Rows[intCol]["Eclipse"].ToString() == "Sun")) {
                            strVisibility = this.PlanetNames[1];
                        }
                        else {
                            strVisibility = this.PlanetNames[2];
                        }
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        // Columns 4 and 5 use TextSize23 rather than reducedFontSize, so SignIndex
                        // does not shrink them.
                        lblT.FontSize = this.fontSettings.TextSize23;
                        lblT.FontFamily = this.fontSettings.TextFamily23;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, 4);
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = strVisibility;
                        this.ChartGrid.Children.Add(lblT);
                        // Only the integer 1 maps to YesNoLabels[0]. Every other number maps to
                        // YesNoLabels[1].
                        if ((System.Convert.ToInt32(dtbTemp.Rows[intCol]["VisibleInIndia"]) == 1)) {
                            strVisibility = this.YesNoLabels[0];
                        }
                        else {
                            strVisibility = this.YesNoLabels[1];
                        }
                        lblT = new TextBlock();
                        lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        lblT.FontSize = this.fontSettings.TextSize23;
                        lblT.FontFamily = this.fontSettings.TextFamily23;
                        Grid.SetRow(lblT, intRow);
                        Grid.SetColumn(lblT, 5);
                        lblT.HorizontalAlignment = HorizontalAlignment.Center;
                        lblT.VerticalAlignment = VerticalAlignment.Center;
                        lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        lblT.Text = strVisibility;
                        this.ChartGrid.Children.Add(lblT);
                    }
                }
                else {
                    // The message row starts at column 0 and spans all six columns, aligned left
                    // rather than centred.
                    this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                    intRow = (intRow + 1);
                    lblT = new TextBlock();
                    lblT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                    lblT.FontSize = ((double)(this.reducedFontSize));
                    lblT.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(lblT, intRow);
                    Grid.SetColumn(lblT, 0);
                    Grid.SetColumnSpan(lblT, 6);
                    lblT.HorizontalAlignment = HorizontalAlignment.Left;
                    lblT.VerticalAlignment = VerticalAlignment.Center;
                    lblT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    lblT.Text = "No eclipse for this year";
                    this.ChartGrid.Children.Add(lblT);
                }
                // The value 5 is the last column index, so intTblColUpp + 1 passes the column
                // count 6.
                int intTblColUpp = 5;
                // Both calls receive the row count intRow + 1. Columns 0 and 2 are where the
                // two-column header cells start, and the second call covers the other columns
                // except 5.
                AddVerticalSeparatorsAtColumns(ref this.ChartGrid, 1, new int[] {
                            0,
                            2}, (intRow 
                            + 1));
                AddVerticalSeparatorsAtColumns(ref this.ChartGrid, 0, new int[] {
                            1,
                            3,
                            4}, (intRow 
                            + 1));
                // Passes the column count 6 and the last row index intRow.
                AddHorizontalSeparatorsFrom(ref this.ChartGrid, 0, (intTblColUpp 
                            + 1), intRow);
            }
            catch (System.Exception ex) {
                // Any failure in the query, a conversion or the layout ends here. Cells already
                // added stay in the grid.
                System.Windows.MessageBox.Show((ex.Message + " ShowPanchang()"));
            }
        }
        
        /// <summary>
        /// Produces a header row of 16 divisional labels over a first column of 10 planet short
        /// names. Each of the 16 by 10 body cells shows the name of the sign stored for that
        /// division and planet. ActiveSet.ChartMatrix must have at least 16 entries of at least 10
        /// values each. Every value must be at least 1 and, reduced by one, a valid SignNames
        /// index.
        /// </summary>
        public void FillShodashVarga() {
            try {
                this.ChartGrid.Children.Clear();
                this.ChartGrid.RowDefinitions.Clear();
                this.ChartGrid.ColumnDefinitions.Clear();
                System.Windows.Controls.Viewbox viewbox = new Viewbox();
                viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                this.ChartGrid.ColumnDefinitions.Add(new ColumnDefinition());
                // The header row is row 0.
                int intRow = -1;
                intRow = (intRow + 1);
                // Eleven rows: the header row plus one for each of the ten planets.
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                this.ChartGrid.RowDefinitions.Add(new RowDefinition());
                // Seventeen labels: a title for column 0 and one label for each of columns 1-16.
                // The header loop runs to HeaderLabels.Length - 1, so the array length decides how
                // many header cells appear.
                this.HeaderLabels = new string[] {
                        GlobalState.ExpandTemplateSegments(this.resources.GetString("tSaptavarga&ShodashvargaTable"), ref this.resources)[0],
                        "01",
                        "02",
                        "03",
                        "4",
                        "07",
                        "09",
                        "10",
                        "12",
                        "16",
                        "20",
                        "24",
                        "27",
                        "30",
                        "40",
                        "45",
                        "60"};
                // Same rule as in ShowPanchang2, but based on TextSize22. Header labels shrink by
                // three points unless SignIndex is 0 or 11.
                if ((this.SignIndex != 0)) {
                    if ((this.SignIndex != 11)) {
                        this.reducedFontSize = ((int)(this.fontSettings.TextSize22 - 3));
                    }
                    else {
                        this.reducedFontSize = ((int)(this.fontSettings.TextSize22));
                    }
                }
                else {
                    this.reducedFontSize = ((int)(this.fontSettings.TextSize22));
                }
                // The corner cell at row 0, column 0 always uses the full TextSize22.
                System.Windows.Controls.TextBlock lblSVT = new TextBlock();
                lblSVT.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                lblSVT.FontSize = this.fontSettings.TextSize22;
                lblSVT.FontFamily = this.fontSettings.TextFamily22;
                Grid.SetRow(lblSVT, intRow);
                Grid.SetColumn(lblSVT, 0);
                lblSVT.HorizontalAlignment = HorizontalAlignment.Center;
                lblSVT.VerticalAlignment = VerticalAlignment.Center;
                lblSVT.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                lblSVT.Text = this.HeaderLabels[0];
                this.ChartGrid.Children.Add(lblSVT);
                System.Windows.Controls.TextBlock lblZodi;
                // Places label n in column n, so labels 1-16 fill columns 1-16 of row 0.
                for (byte headerIndex = 1; (headerIndex 
                            <= (this.HeaderLabels.Length - 1)); headerIndex++) {
                    lblZodi = new TextBlock();
                    lblZodi.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor03);
                    lblZodi.FontSize = ((double)(this.reducedFontSize));
                    lblZodi.FontFamily = this.fontSettings.TextFamily25;
                    Grid.SetRow(lblZodi, intRow);
                    Grid.SetColumn(lblZodi, headerIndex);
                    lblZodi.HorizontalAlignment = HorizontalAlignment.Center;
                    lblZodi.VerticalAlignment = VerticalAlignment.Center;
                    lblZodi.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    lblZodi.Text = this.HeaderLabels[headerIndex];
                    this.ChartGrid.Children.Add(lblZodi);
                }
                // Puts PlanetShortNames[0..9] in column 0 of rows 1-10. After this loop intRow is
                // 10.
                for (byte headerIndex = 0; (headerIndex <= 9); headerIndex++) {
                    intRow = (intRow + 1);
                    lblZodi = new TextBlock();
                    lblZodi.FontSize = this.fontSettings.TextSize21;
                    lblZodi.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor05);
                    lblZodi.FontFamily = this.fontSettings.TextFamily21;
                    Grid.SetRow(lblZodi, intRow);
                    Grid.SetColumn(lblZodi, 0);
                    lblZodi.HorizontalAlignment = HorizontalAlignment.Center;
                    lblZodi.VerticalAlignment = VerticalAlignment.Center;
                    lblZodi.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                    lblZodi.Text = this.PlanetShortNames[headerIndex];
                    this.ChartGrid.Children.Add(lblZodi);
                }
                // The outer loop walks the 16 divisions (grid columns 1-16) and the inner loop the
                // 10 planets. intRow is reset to 0 for every column, so each column fills rows
                // 1-10, and intRow again ends at 10 for the separator calls.
                for (byte headerIndex = 0; (headerIndex <= 15); headerIndex++) {
                    intRow = 0;
                    for (byte bteRow = 0; (bteRow <= 9); bteRow++) {
                        intRow = (intRow + 1);
                        lblZodi = new TextBlock();
                        lblZodi.Foreground = new SolidColorBrush(GlobalState.FontScheme.ThemeColor10);
                        lblZodi.FontSize = this.fontSettings.TextSize23;
                        lblZodi.FontFamily = this.fontSettings.TextFamily23;
                        Grid.SetRow(lblZodi, intRow);
                        Grid.SetColumn(lblZodi, (headerIndex + 1));
                        lblZodi.HorizontalAlignment = HorizontalAlignment.Center;
                        lblZodi.VerticalAlignment = VerticalAlignment.Center;
                        lblZodi.Margin = new Thickness(this.marginLeft, 0, this.marginRight, 0);
                        // ChartMatrix is indexed [division][planet] and holds 1-based sign
                        // numbers. Example: ChartMatrix[0][2] = 5 shows SignNames[4] at row 3,
                        // column 1.
                        lblZodi.Text = this.SignNames[(DallaRa.GlobalFunction.ActiveSet.ChartMatrix[headerIndex][bteRow] - 1)];
                        this.ChartGrid.Children.Add(lblZodi);
                    }
                }
                // The value 16 is the last column index, so the separator calls get a count of 17
                // columns.
                int intTblColUpp = 16;
                // Uses the row count intRow + 1 = 11, so the separators cover the header and all
                // ten planet rows.
                AddVerticalSeparators(ref this.ChartGrid, 0, (intRow + 1), intTblColUpp);
                // Draws a line for row 0 across all 17 columns. The next call adds the lines from
                // row 1 through the last row, 10.
                AddHorizontalSeparators(ref this.ChartGrid, new int[] {
                                0}, (intTblColUpp + 1), 1);
                AddHorizontalSeparatorsFrom(ref this.ChartGrid, 1, (intTblColUpp + 1), intRow);
            }
            catch (System.Exception ex) {
                // A bad ChartMatrix value, for example 0, which would give index -1, throws and
                // ends here. The cells added so far stay visible.
                System.Windows.MessageBox.Show((ex.Message 
                                + "Disp_FillShodashVarga()"));
            }
        }
    }
}

/*
 * Builds one printed page that lists, for fifty years in a row from StartYear, the Somvati dates
 * and three groups of Pradosh dates for one of two cities. The city is chosen from
 * GlobalFunction.MaleSet.City, and it picks the symbols, the header text and the database table
 * that is read. The page scale and font sizes come first. Next comes a five-column grid with
 * header rows 0 to 4 and one row per year (rows 5 to 54). For each year the method queries the
 * table, parses and sorts the dates and writes them as runs. Last it adds rule borders, wraps the
 * grid in a Border, a Viewbox and an outer Grid, and adds that to Page. It reads and writes shared
 * fields of the partial class, among them ScaleX, ScaleY, the font-size fields, ComparisonSymbols
 * and PrintLabels, so ComputeScale has to run before any of them is read.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using System.Data;
using System.Windows.Markup;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Media.Effects;
using System.Reflection.Emit;
using System.Windows.Xps.Serialization;
using br = System.Windows.Controls;

using ct = System.Windows.Controls.TreeView;
using Microsoft.Win32;

using CityDB;
using DallaRa;
using gog= System.Windows;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        
        #region General_Functions
        /// <summary>
        /// Places the report at left/top in scaled page units inside a box of widthMM × heightMM.
        /// The size argument is used as the bottom margin of the outer grid. It returns nothing;
        /// the only output is the grid it adds to Page.Children.
        /// </summary>
        private void BuildPanchangGrid6(double left, double right, double top, double size, double widthMM, double heightMM)
        {
            bool isDelhi = false;
            // The match is exact and case-sensitive. Any other value, null included, takes the
            // non-Delhi branch, which uses the Ujjain table and labels.
            if (GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                // The two symbols are stored in opposite order for the two cities. This method
                // does not read ComparisonSymbols again after setting it.
                ComparisonSymbols = new string[] { "*", "+" };
            }
            else
            {
                ComparisonSymbols = new string[] { "+", "*" };
            }
            double l_left = left;
            double l_right = right;
            double bottom = size;

            // StartPage runs first. ComputeScale runs before ScaleHorizontal, ScaleVertical,
            // ScaleX and ScaleY are read below, so the sizes in this method depend on that order.
            StartPage();

            BaseOffset = 0;
            ComputeScale(widthMM, heightMM);
            double x_left = ScaleHorizontal(l_left);
            double y_top = ScaleVertical(top);
            // Font sizes use the smaller of ScaleX and ScaleY, while the column widths
            // below use ScaleX alone. So fonts are never scaled by more than ScaleY.
            double scale1 = ScaleX;
            if (ScaleX > ScaleY)
                scale1 = ScaleY;
            // Chart types 0 and 11 get smaller body and cell fonts (base minus 3) and take the
            // title size from HeaderFontBase. Every other type uses TitleFontBase + 1 for the
            // title. The int cast truncates; for example, (10 + 2) × 0.95 = 11.4 gives 11.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale1);
                TitleFontSize = (int)((TitleFontBase + 1 + Padding) * scale1);
                TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale1);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding) * scale1);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 3 + Padding) * scale1);
                TitleFontSize = (int)((HeaderFontBase + Padding) * scale1);
                TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale1);
                CellFontSize = (int)((ValueBaseSize - 3 + Padding) * scale1);
            }
            Panchang pnchg = new Panchang();
            DtType dt;
            dt = new DtType();
            // The cast truncates StartYear, and DateTime throws if the year falls outside 1 to
            // 9999. Only the year of January 1 matters below.
            DateTime dt1 = new DateTime((int)StartYear, 1, 1);
            dt.Day = dt1.Day;
            dt.Month = dt1.Month;
            dt.Year = dt1.Year;
            Grid myGrid = new Grid();
            // The grid's own size is fixed here. The Viewbox later stretches it to the outer grid,
            // so text and column widths scale together.
            myGrid.Width = widthMM * WidthScale;
            myGrid.Height = heightMM * HeightScale;
            ColumnDefinition cold = new ColumnDefinition();
            // Column widths add up to 640 × ScaleX: 40 for the year, 105 for Somvati and 165
            // for each Pradosh column.
            cold.Width = new GridLength(40 * ScaleX);
            myGrid.ColumnDefinitions.Add(cold);
            cold = new ColumnDefinition();
            cold.Width = new GridLength(105 * ScaleX);
            myGrid.ColumnDefinitions.Add(cold);
            cold = new ColumnDefinition();
            cold.Width = new GridLength(165 * ScaleX);
            myGrid.ColumnDefinitions.Add(cold);
            cold = new ColumnDefinition();
            cold.Width = new GridLength(165 * ScaleX);
            myGrid.ColumnDefinitions.Add(cold);
            cold = new ColumnDefinition();
            cold.Width = new GridLength(165 * ScaleX);
            myGrid.ColumnDefinitions.Add(cold);
            TextBlock txt;
            // Row cursor. It starts at -1 so that each "add row, then i++" pair leaves i on the
            // row just added.
            int i = -1;
           

            Grid superGrid = new Grid();
            superGrid.RowDefinitions.Add(new RowDefinition());
            superGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();
            // Only left and top go through the scale helpers. Right and bottom are applied as
            // given.
            superGrid.Margin = new Thickness(x_left, y_top, l_right, bottom);
            superGrid.Width = widthMM * WidthScale;
            superGrid.Height = heightMM * HeightScale;
            superGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its child to fill the cell without keeping the
            // aspect ratio.
            vb.Stretch = Stretch.Fill;
            string colorstr = string.Empty;
            #region PrintSomavatiDataHead
            //***********SOMVATI DATA******************
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;

            // The report title spans rows 0 and 1 and all five columns, using the first segment of
            // the Somvati label template.
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(txt, i - 1);
            Grid.SetRowSpan(txt, 2);
            Grid.SetColumn(txt, 0);
            Grid.SetColumnSpan(txt, 5);
            Run r = new Run();
            r.FontSize = TitleFontSize;
            r.FontWeight = FontWeights.Bold;
            r.FontFamily = Fonts.FName_Panch;
            r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            r.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchSomvatiRpt"), ref PrintLabels)[0];
            txt.Inlines.Add(r);
            myGrid.Children.Add(txt);

            // Row 2 holds two blocks at once: the year range aligned right and the city details
            // aligned left.
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            //***********YEAR DATE RANGE*****************
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 0);
            Grid.SetColumnSpan(txt, 5);
            // Chart type 1 builds the range from separate runs so that the years can use the
            // number font. Every other type puts labels and years into one run with the label
            // font.
            if (ChartType == 1)
            {
                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.FName_Panch;
                r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchEkadashiRpt"), ref PrintLabels)[3] + " ";
                txt.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.FName_Panch_Num;
                r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = dt.Year.ToString() + " ";
                txt.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.FName_Panch;
                r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchEkadashiRpt"), ref PrintLabels)[5] + " ";
                txt.Inlines.Add(r);

                r = new Run();
                r.FontSize = CellFontSize;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.FName_Panch_Num;
                r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The last year is StartYear + 49. With StartYear 2000 the range reads 2000 to
                // 2049, which matches the fifty rows built below.
                r.Text = (dt.Year + 49).ToString() + " ";
                txt.Inlines.Add(r);

                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.FName_Panch;
                r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchEkadashiRpt"), ref PrintLabels)[4] + " " + GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchEkadashiRpt"), ref PrintLabels)[6];
                txt.Inlines.Add(r);
                myGrid.Children.Add(txt);
            }
            else
            {
                // The year range is joined into one string, with segments 8 and 9 of the tKPTable
                // template around the years.
                r = new Run();
                r.FontSize = SmallFontSize2;
                r.FontWeight = FontWeights.Bold;
                r.FontFamily = Fonts.FName_Panch;
                r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                r.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("tKPTable"), ref PrintLabels)[8] + " "
                    + GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchEkadashiRpt"), ref PrintLabels)[3] + " "
                    + dt.Year.ToString() + " "
                    + GlobalState.ExpandTemplateSegments(PrintLabels.GetString("tKPTable"), ref PrintLabels)[9] + " "
                    + (dt.Year + 49).ToString();
                txt.Inlines.Add(r);
                myGrid.Children.Add(txt);
            }
            #endregion
            //*************----BIRTH DATA-----*******************
            string strCity = "";
            string strTime = "";
            string strDegrees = "";
            // Each branch sets a city label and two fixed value strings. Chart types 0 and 11 get
            // the plain city name; all other types get a different literal.
            if (isDelhi == false)
            {
                strCity = "Ujjain";
                if (ChartType != 0 && ChartType != 11)
                {
                    strCity = "mTtSu";
                }
                strTime = " : 23:11 "; strDegrees = " : 82:30 ";
                // This value is computed only in the non-Delhi branch, and nothing below reads it.
                string strCompare = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchCompareRpt"), ref PrintLabels)[1];
            }
            else
            {
                strCity = "Delhi";
                if (ChartType != 0 && ChartType != 11)
                {
                    strCity = "fnYyh";
                }
                strTime = " : 28:39 "; strDegrees = " : 77:13 ";
            }
            // This block shares row 2 with the year range. Left alignment keeps the two from
            // overlapping as long as both fit the row width.
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 0);
            Grid.SetColumnSpan(txt, 5);
            r = new Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = FontWeights.Bold;
            r.FontFamily = Fonts.FName_Panch2;
            r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // CityState is appended directly to the city label, with no separator.
            r.Text = strCity + CityState + " " + GlobalState.ExpandTemplateSegments(PrintLabels.GetString("lBirthDetails"), ref PrintLabels)[7];
            txt.Inlines.Add(r);
            r = new Run();
            r.FontSize = CellFontSize;
            r.FontWeight = FontWeights.Bold;
            r.FontFamily = Fonts.FName_Panch_Num;
            r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            r.Text = strTime;
            txt.Inlines.Add(r);
            r = new Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = FontWeights.Bold;
            r.FontFamily = Fonts.FName_Panch2;
            r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            r.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("DirectionLabels"), ref PrintLabels)[0] + " " + GlobalState.ExpandTemplateSegments(PrintLabels.GetString("lBirthDetails"), ref PrintLabels)[8];
            txt.Inlines.Add(r);
            r = new Run();
            r.FontSize = CellFontSize;
            r.FontWeight = FontWeights.Bold;
            r.FontFamily = Fonts.FName_Panch_Num;
            r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            r.Text = strDegrees;
            txt.Inlines.Add(r);
            r = new Run();
            r.FontSize = SmallFontSize2;
            r.FontWeight = FontWeights.Bold;
            r.FontFamily = Fonts.FName_Panch2;
            r.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            r.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("DirectionLabels"), ref PrintLabels)[2];
            txt.Inlines.Add(r);
            myGrid.Children.Add(txt);

            // Rows 3 and 4 are the two-row column heading. After the i++ the cursor is on row 3.
            myGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            myGrid.RowDefinitions.Add(new RowDefinition());
            #region Heading of Somvati Data
            // Column 0 takes two stacked labels, segment 3 in row 3 and segment 4 in row 4,
            // instead of one label spanning both rows.
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.FName_Panch2;
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txt.TextWrapping = TextWrapping.Wrap;
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 0);
            txt.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchEkadashiRpt"), ref PrintLabels)[3];
            myGrid.Children.Add(txt);
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.FName_Panch2;
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txt.TextWrapping = TextWrapping.Wrap;
            Grid.SetRow(txt, i + 1);
            Grid.SetColumn(txt, 0);
            txt.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchEkadashiRpt"), ref PrintLabels)[4];
            myGrid.Children.Add(txt);
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            // A width of 90 × ScaleX sits inside the 105 × ScaleX column. Together with wrapping
            // and centring, this lets the Somvati heading break over the two heading rows it
            // spans.
            txt.Width = 90 * ScaleX;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.FName_Panch2;
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.TextWrapping = TextWrapping.Wrap;
            txt.TextAlignment = TextAlignment.Center;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 1);
            Grid.SetRowSpan(txt, 2);
            txt.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchSomvatiRpt"), ref PrintLabels)[5];
            myGrid.Children.Add(txt);
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.FName_Panch2;
            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The shared Pradosh heading spans columns 2 to 4 in row 3. The loop below places one
            // sub-heading per column in row 4.
            Grid.SetRow(txt, i);
            Grid.SetColumn(txt, 2);
            Grid.SetColumnSpan(txt, 3);
            txt.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchSomvatiRpt"), ref PrintLabels)[1];
            myGrid.Children.Add(txt);
            i++;
            for (int k = 0; k < 3; k++)
            {
                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontWeight = FontWeights.Bold;
                txt.FontFamily = Fonts.FName_Panch2;
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, k + 2);
                // Each sub-heading is segment k + 2 followed by segment 1, so columns 2, 3 and 4
                // use segments 2, 3 and 4.
                txt.Text = GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchSomvatiRpt"), ref PrintLabels)[k + 2] + " " + GlobalState.ExpandTemplateSegments(PrintLabels.GetString("PrnPanchSomvatiRpt"), ref PrintLabels)[1];
                myGrid.Children.Add(txt);
            }
            #endregion
            #region PrintSomavatiData
            //***********Som Pradosh Data*****
            int N = 50;
            // Adds one row per year, rows 5 to 54. The grid ends up with 55 rows.
            for (int m = 0; m < N; m++)
            {

                myGrid.RowDefinitions.Add(new RowDefinition());
            }
            int icount = 0;

            // This starts one year early because each loop adds a year before using the date. The
            // first data row therefore shows StartYear itself.
            DateTime dt1dt2 = new DateTime(dt.Year - 1, dt.Month, dt.Day);
            DtType dtpp = new DtType();
            // tempi saves the cursor (row 4) so the data loop can walk the same fifty rows again
            // after this year-label loop.
            int tempi = i;
            int markingColumn = -1;
            // The first pass writes only the year numbers into column 0, rows 5 to 54.
            for (int k = 0; k < N; k++)
            {
                dt1dt2 = dt1dt2.AddYears(1);
                i++;
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.FName_Panch_Num;
                txt.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(txt, i);
                Grid.SetColumn(txt, 0);
                txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Text = dt1dt2.Year.ToString();
                myGrid.Children.Add(txt);
            }
            // Resets the date and the cursor so the second pass lines up row by row with the year
            // labels.
            dt1dt2 = new DateTime(dt.Year - 1, dt.Month, dt.Day);
            i = tempi;
            Run rtemp = new Run();
            TextBlock txtMarkings = new TextBlock();

            ArrayList alList = new ArrayList();
            DateTime sDtIndex = new DateTime(), snDtIndex = new DateTime();
            string sDttemp;
            // Each city reads its own table, and the same name is used for the schema lookup
            // below.
            string resname = "Festival_SomPradosh_Ujjain";
            if (isDelhi)
            {
                resname = "Festival_SomPradosh_Delhi";
            }
            for (int k = 0; k < N; k++)
            {
                i++;
                markingColumn = 0;

                dt1dt2 = dt1dt2.AddYears(1);
                dtpp.Day = dt1dt2.Day;
                dtpp.Month = dt1dt2.Month;
                dtpp.Year = dt1dt2.Year;
                // Fetches all rows of the table for one year. The year is an int, so the query
                // text holds only digits.
                DataTable dtMarkings = DBModule.GetDataTable("Select * from " + resname + " where year=" + dt1dt2.Year, "LeoMaster", true);

                icount = dtMarkings.Rows.Count;
                // A year without a row leaves its four date cells empty. The year number in
                // column 0 is still printed.
                if (icount > 0)
                {
                    // Reads the column list of the database and keeps the entries for this table.
                    // Every column is scanned, not just known ones.
                    DataTable dtSchema = DBModule.GetDataTableSchema("Columns", "LeoMaster", true);
                    DataRow[] drShemaRows = dtSchema.Select("TABLE_NAME='" + resname+"'");
                    // Each j builds one cell. j 0 to 3 map to the Somvati, Som_Pradosh,
                    // Bhaum_Pradosh and Shani_Pradosh column prefixes, which go to grid columns 1
                    // to 4.
                    for (int j = 0; j < 4; j++)
                    {
                        alList = new ArrayList();
                        txtMarkings = new TextBlock();
                        txtMarkings.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        txtMarkings.VerticalAlignment = VerticalAlignment.Center;
                        txtMarkings.Margin = new Thickness(1, 0, 1, 0);
                        // Every column is scanned for each j. Dates from every column whose name
                        // starts with the j-th prefix are merged into one cell.
                        for (int y = 0; y < drShemaRows.Length; y++)
                        {
                            // Only the first row of the result is read. The table is expected to
                            // hold one row per year.
                            string strTmp = dtMarkings.Rows[0][drShemaRows[y]["COLUMN_NAME"].ToString()].ToString();
                            // A stored value is a comma-separated list of dates. Each piece is
                            // split again on single spaces.
                            string[] str_ary_ul = strTmp.Split(new Char[] { ',' });
                            for (int z = 0; z < str_ary_ul.Length; z++)
                            {
                                string strTmp1 = str_ary_ul[z];
                                string[] ar_table_ul = strTmp1.Split(new Char[] { ' ' });
                                
                                // Only pieces with exactly three tokens are kept; they are read
                                // later as day, month token and year. Single-number values, such
                                // as a year column, and empty values are skipped.
                                if (ar_table_ul.Length == 3)
                                {
                                    // The prefix tests are exclusive, so a "Som_Pradosh" column
                                    // does not match the "Somvati" prefix. Each j accepts only its
                                    // own prefix.
                                    if (drShemaRows[y]["COLUMN_NAME"].ToString().StartsWith("Somvati") && j == 0)
                                    {
                                        markingColumn = 1;
                                        alList.Add(str_ary_ul[z]);
                                    }
                                    if (drShemaRows[y]["COLUMN_NAME"].ToString().StartsWith("Som_Pradosh") && j == 1)
                                    {
                                        markingColumn = 2;
                                        alList.Add(str_ary_ul[z]);
                                    }
                                    if (drShemaRows[y]["COLUMN_NAME"].ToString().StartsWith("Bhaum_Pradosh") && j == 2)
                                    {
                                        markingColumn = 3;
                                        alList.Add(str_ary_ul[z]);
                                    }
                                    if (drShemaRows[y]["COLUMN_NAME"].ToString().StartsWith("Shani_Pradosh") && j == 3)
                                    {
                                        markingColumn = 4;
                                        alList.Add(str_ary_ul[z]);
                                    }
                                }
                            }
                        }
                        // Sorts the collected entries in place by date, ascending. Month tokens go
                        // through LookupMonthNumber. A non-numeric day or year, or a date that
                        // does not exist, makes Convert or DateTime throw, which ends the whole
                        // page build.
                        for (int index = 0; index < alList.Count; index++)
                        {
                            string strtmp = alList[index].ToString();
                            string[] ar_table_ul = strtmp.Split(new Char[] { ' ' });
                            sDtIndex = new DateTime(Convert.ToInt32(ar_table_ul[2]), Convert.ToInt32(LookupMonthNumber(ar_table_ul[1])), Convert.ToInt32(ar_table_ul[0]));
                            
                            for (int increIndex = index + 1; increIndex < alList.Count; increIndex++)
                            {
                                string strtmp1 = alList[increIndex].ToString();
                                string[] ar_table_ul_obf1 = strtmp1.Split(new Char[] { ' ' });
                                snDtIndex = new DateTime(Convert.ToInt32(ar_table_ul_obf1[2]), Convert.ToInt32(LookupMonthNumber(ar_table_ul_obf1[1])), Convert.ToInt32(ar_table_ul_obf1[0]));
                                // Any later entry that is on or before the current minimum swaps
                                // into position index, and the minimum is then recomputed from the
                                // new occupant. After the inner loop, index holds the earliest
                                // remaining date.
                                if (snDtIndex.CompareTo(sDtIndex) <= 0)
                                {
                                    sDttemp = alList[increIndex].ToString();
                                    alList[increIndex] = alList[index];
                                    alList[index] = sDttemp;

                                    string strtmp12 = alList[index].ToString();
                                    string[] ar_table_ul_obf12 = strtmp12.Split(new Char[] { ' ' });
                                    sDtIndex = new DateTime(Convert.ToInt32(ar_table_ul_obf12[2]), Convert.ToInt32(LookupMonthNumber(ar_table_ul_obf12[1])), Convert.ToInt32(ar_table_ul_obf12[0]));
                                }
                            }
                        }
                        // Writes the sorted dates into one cell. For example, days 3 and 17 of one
                        // month followed by day 2 of the next give "3,17 ⟨month⟩,2 ⟨month⟩,",
                        // ending with a comma.
                        for (int reverse = 0; reverse < alList.Count; reverse++)
                        {
                            string strtmp = alList[reverse].ToString();
                            string[] ar_table_ul = strtmp.Split(new Char[] { ' ' });
                            
                            rtemp = new Run();
                            rtemp.FontFamily = Fonts.FName_Panch_Num;
                            // D1 sets a minimum of one digit, so a stored day of "05" prints as 5.
                            rtemp.Text = string.Format("{0:D1}", Convert.ToInt32(ar_table_ul[0]));
                            rtemp.FontSize = CellFontSize;
                            rtemp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                            txtMarkings.Inlines.Add(rtemp);
                            // A month name follows a day only when the next entry's month token
                            // differs, so runs of days in the same month share one name.
                            if (reverse < alList.Count - 1)
                            {
                                if (ar_table_ul[1] != alList[reverse + 1].ToString().Split(new Char[] { ' ' })[1])
                                {
                                    rtemp = new Run();
                                    rtemp.FontFamily = Fonts.FName_Panch_Num;
                                    rtemp.Text = " ";
                                    rtemp.FontSize = CellFontSize;
                                    rtemp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                                    txtMarkings.Inlines.Add(rtemp);

                                    rtemp = new Run();
                                    rtemp.FontFamily = Fonts.FName_Panch3;
                                    rtemp.Text = LookupPanchangMonthName(ar_table_ul[1]);
                                    rtemp.FontSize = SmallFontSize2;
                                    rtemp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                                    txtMarkings.Inlines.Add(rtemp);
                                }
                            }
                            else
                            {
                                // The last entry always gets its month name.
                                rtemp = new Run();
                                rtemp.FontFamily = Fonts.FName_Panch_Num;
                                rtemp.Text = " ";
                                rtemp.FontSize = CellFontSize;
                                rtemp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                                txtMarkings.Inlines.Add(rtemp);

                                rtemp = new Run();
                                rtemp.FontFamily = Fonts.FName_Panch3;
                                rtemp.Text = LookupPanchangMonthName(ar_table_ul[1]);
                                rtemp.FontSize = SmallFontSize2;
                                rtemp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                                txtMarkings.Inlines.Add(rtemp);
                            }
                            // A comma follows every day, including the last one.
                            rtemp = new Run();
                            rtemp.FontFamily = Fonts.FName_Panch_Num;
                            rtemp.Text = ",";
                            rtemp.FontSize = CellFontSize;
                            rtemp.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                            txtMarkings.Inlines.Add(rtemp);
                        }
                        // The cell goes in the column set by the last prefix match for this j, in
                        // the current year row.
                        Grid.SetColumn(txtMarkings, markingColumn);
                        Grid.SetRow(txtMarkings, i);
                        myGrid.Children.Add(txtMarkings);
                    }
                }
            }

            #endregion
            // A horizontal rule across all five columns at the bottom of row 2, under the year
            // range and city line.
            Border br = new Border();
            br.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(br, 2);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, 5);
            myGrid.Children.Add(br);
            
            // A rule under the shared Pradosh heading, across columns 2 to 4 only, so the column 0
            // and column 1 headings stay open across rows 3 and 4.
            br = new Border();
            br.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(br, 3);
            Grid.SetColumn(br, 2);
            Grid.SetColumnSpan(br, 3);
            myGrid.Children.Add(br);
            
            // A rule under row 4, which closes the heading block across the full width.
            br = new Border();
            br.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            br.CornerRadius = new CornerRadius(BorderRadius);
            br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            br.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(br, 4);
            Grid.SetColumn(br, 0);
            Grid.SetColumnSpan(br, 5);
            myGrid.Children.Add(br);
            // Here i is 54, so rw runs from 1 to 9 and draws thin grid lines under rows 10, 15,
            // ..., 50. These are the rows for StartYear + 5, + 10, ..., + 45.
            for (int rw = 1; rw < (i + 0) / 5; rw++)
            {
                br = new Border();
                br.BorderThickness = new Thickness(0, 0, 0, 0.25);
                br.CornerRadius = new CornerRadius(BorderRadius);
                br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.GridLineColor);
                br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(br, rw * 5 + 5);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, 5);
                myGrid.Children.Add(br);
                
            }
            
            // The items are 0 and 1, so arr1[item] equals item. These are full-thickness lines on
            // the right edges of columns 0 and 1, from row 3 down.
            int[] arr1 = new int[] { 0, 1 };
            foreach (int item in arr1)
            {
                br = new Border();
                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                br.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                br.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(br, 3);
                Grid.SetColumn(br, arr1[item]);
                Grid.SetRowSpan(br, i + 1);
                myGrid.Children.Add(br);
                

            }
            
            // Half-thickness separators on the right edges of columns 2 and 3, starting at row 4
            // because row 3 carries the shared Pradosh heading.
            int[] arr = new int[] { 2, 3 };
            foreach (int item in arr)
            {
                br = new Border();
                br.BorderThickness = new Thickness(0.5, 0, 0, 0);
                br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                br.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                br.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(br, 4);
                Grid.SetColumn(br, item);
                Grid.SetRowSpan(br, i);
                myGrid.Children.Add(br);
                

            }
            // When outer lines are not limited to horizontal rules, extra vertical lines go on the
            // left and right sides, plus a rule under the last year row i.
            if (!IsBorderOnlyForHorizontalLines)
            {
                br = new Border();
                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                br.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                br.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(br, 3);
                Grid.SetColumn(br, 13);
                Grid.SetRowSpan(br, i + 1);
                myGrid.Children.Add(br);
                br = new Border();
                br.BorderThickness = new Thickness(1, 0, 0, 0);
                br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                br.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                br.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(br, 3);
                Grid.SetColumn(br, 0);
                Grid.SetRowSpan(br, i + 1);
                myGrid.Children.Add(br);
                br = new Border();
                br.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                br.CornerRadius = new CornerRadius(BorderRadius);
                br.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                br.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                br.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(br, i);
                Grid.SetColumn(br, 0);
                Grid.SetColumnSpan(br, 5 * 3 - 1);
                myGrid.Children.Add(br);
            }
            // A frame of thickness 1 with rounded corners is added only when
            // IsBorderOnlyForHorizontalLines is set. Otherwise the wrapping Border keeps its
            // default thickness.
            Border bor = new Border();
            if (IsBorderOnlyForHorizontalLines)
            {
                bor.BorderThickness = new Thickness(1, 1, 1, 1);
                bor.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.CornerRadius = new CornerRadius(BorderRadius);
            }
            int colsToFill = 14;

            // Passes the grid, start values and the final row index i to the shared rule helpers.
            // Their results depend on i being the last year row, 54.
            AddRangeRowRules(ref myGrid, 2, colsToFill + 1, i);
            AddVerticalRulesAt(ref myGrid, 1, new int[] { 0, 2, 4 }, i);
            // The nesting is grid, then Border, then Viewbox, then outer grid, then Page. The
            // Viewbox scales the border together with the table.
            bor.Child = myGrid;
            vb.Child = bor;
            superGrid.Children.Add(vb);
            Page.Children.Add(superGrid);
        }
        #endregion
    }
}

/*
 * Builds one printed page holding a fifty-year table: column 0 lists the years from StartYear on,
 * and thirteen further columns each show one or two day-and-month values read from that year's row
 * in the Festival_Amavasya tables. Each value from the table of the chosen city (dt1) is compared
 * with the same field in the other city's table (dt2), and a symbol from ComparisonSymbols marks
 * which date comes first. Font sizes come from the ScaleX/ScaleY pair set up after StartPage and
 * ComputeScale, and differ by ChartType. The table grid is wrapped in a Border, then a Viewbox,
 * then an outer Grid that is finally added to Page.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using DallaRa;

namespace Horoscope
{
	/// <summary>
	/// Interaction logic for LeoPrinting.xaml
	/// </summary>  

	public partial class LeoPrinting : UserControl
	{
        /// <summary>
        /// Lays out the table for the year range starting at StartYear. left and top are passed
        /// through ScaleLeftMargin and ScaleTopMargin, while right and bottom go into the outer
        /// margin as given; pageWidth and pageHeight size both grids after multiplying by
        /// WidthScale and HeightScale.
        /// </summary>
        private void BuildPanchangGrid10(double left, double right, double top, double bottom, double pageWidth, double pageHeight)
        {
            // isDelhi decides two things together: which table becomes dt1 in the data loop, and
            // the order of the two comparison symbols.
            bool isDelhi = false;
            // Swapping the symbols along with the tables keeps their meaning fixed. Outside Delhi,
            // dt1 is the Ujjain table and an earlier dt1 date gets "+"; in Delhi, dt1 is the Delhi
            // table and a later dt1 date gets "+". Either way "+" marks an Ujjain date earlier
            // than the Delhi one, and "*" marks it later. The test is an exact string match on
            // "Delhi".
            if (GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                this.ComparisonSymbols = new string[] { "*", "+" };
            }
            else
                this.ComparisonSymbols = new string[] { "+", "*" };

            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.StartPage();

            this.BaseOffset = 0;

            // Called before ScaleX and ScaleY are read below, and after StartPage.
            this.ComputeScale(pageWidth, pageHeight);


            double scaledLeft = this.ScaleLeftMargin(leftMargin);
            double scaledTop = this.ScaleTopMargin(top);
            // Only the font sizes use the clamped scale. Column widths below use ScaleX
            // unclamped, and the Viewbox stretches the result to the page.
            double scale = this.ScaleX;
            // Picks the smaller of the two factors. For example, ScaleX 1.2 and ScaleY 0.9 give a
            // scale of 0.9, so the text still fits the tighter direction.
            if (this.ScaleX > this.ScaleY)
                scale = this.ScaleY;

            // ChartType 0 and 11 take the second set of bases. Each size is cast to int, which
            // truncates: BaseSize 12, Padding 1 and scale 0.9 give SmallFontSize2 = (int)(13 *
            // 0.9) = 11.
            if ((this.ChartType != 0) && (this.ChartType != 11))
            {
                this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
                this.TitleFontSize = (int)((this.TitleFontBase + this.Padding) * scale);
                this.TitleFontSize2 = (int)((this.BaseSize - 1) * scale);
                this.CellFontSize = (int)((this.BaseSize - 3 + this.Padding) * scale);
            }
            else
            {
                this.SmallFontSize2 = (int)((this.BaseSize - 2 + this.Padding) * scale);
                this.TitleFontSize = (int)((this.HeaderFontBase - 1 + this.Padding) * scale);
                this.TitleFontSize2 = (int)((this.SubHeaderFontBase - 1 + this.Padding) * scale);
                this.CellFontSize = (int)((this.ValueBaseSize - 2 + this.Padding) * scale);

            }
            Panchang obPan = new Panchang();
            DtType dat = new DtType();
            // Only the year of this date is used later. It is January 1 of StartYear, so the
            // AddYears steps in the loops never land on a leap day. DateTime throws if the year is
            // outside 1 to 9999.
            DateTime objEkad = new DateTime((int)this.StartYear, 1, 1);
            dat.Day = objEkad.Day;
            dat.Month = objEkad.Month;
            dat.Year = objEkad.Year;

            //Start_Panchang 
            Grid PanchGrid = new Grid();
            // The inner table is given the same size as the outer grid; the Viewbox then stretches
            // it to fit.
            PanchGrid.Width = pageWidth * this.WidthScale;
            PanchGrid.Height = pageHeight * this.HeightScale;

            //Start of Grid definition - Start of column definition
            ColumnDefinition objColDef1 = new ColumnDefinition();
            // There are fourteen columns: the year column is 42 units wide and the thirteen month
            // columns are 46 each, so the table totals 42 + 13 × 46 = 640 units before ScaleX is
            // applied.
            objColDef1.Width = new GridLength(42.0 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef1);

            ColumnDefinition objColDef2 = new ColumnDefinition();
            objColDef2.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef2);

            ColumnDefinition objColDef3 = new ColumnDefinition();
            objColDef3.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef3);

            ColumnDefinition objColDef4 = new ColumnDefinition();
            objColDef4.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef4);

            ColumnDefinition objColDef5 = new ColumnDefinition();
            objColDef5.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef5);

            ColumnDefinition objColDef6 = new ColumnDefinition();
            objColDef6.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef6);

            ColumnDefinition objColDef7 = new ColumnDefinition();
            objColDef7.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef7);

            ColumnDefinition objColDef8 = new ColumnDefinition();
            objColDef8.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef8);

            ColumnDefinition objColDef9 = new ColumnDefinition();
            objColDef9.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef9);

            ColumnDefinition objColDef10 = new ColumnDefinition();
            objColDef10.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef10);

            ColumnDefinition objColDef11 = new ColumnDefinition();
            objColDef11.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef11);

            ColumnDefinition objColDef12 = new ColumnDefinition();
            objColDef12.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef12);

            ColumnDefinition objColDef13 = new ColumnDefinition();
            objColDef13.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef13);

            ColumnDefinition objColDef14 = new ColumnDefinition();
            objColDef14.Width = new GridLength(46 * this.ScaleX);
            PanchGrid.ColumnDefinitions.Add(objColDef14);
            //End of Grid definition - End of column definition

            //Adding Grid in main stackpanel
            int Rownum = -1;

            //START - Creating Viewbox
            Grid objRFGrid = new Grid();
            // The outer grid has a single cell, and the Viewbox is placed in it.
            objRFGrid.RowDefinitions.Add(new RowDefinition());
            objRFGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox objRFBox = new Viewbox();

            // Only the left and top margins are scaled; right and bottom are used as passed.
            objRFGrid.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            objRFGrid.Width = pageWidth * this.WidthScale;
            objRFGrid.Height = pageHeight * this.HeightScale;
            objRFGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(objRFBox, 0);
            Grid.SetColumn(objRFBox, 0);

            objRFBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches the table on each axis separately, so the 640-unit layout takes up
            // the whole outer grid even if its proportions differ from the page's.
            objRFBox.Stretch = System.Windows.Media.Stretch.Fill;
            // Two rows are added for the title. Rownum goes from -1 to 1, and the title is placed
            // at Rownum - 1 = 0 with a row span of 2, so it covers rows 0 and 1.
            PanchGrid.RowDefinitions.Add(new RowDefinition());
            Rownum = Rownum + 1;
            PanchGrid.RowDefinitions.Add(new RowDefinition());
            Rownum = Rownum + 1;


            TextBlock tbPanchHeader = new TextBlock();
            tbPanchHeader.HorizontalAlignment = HorizontalAlignment.Center;
            tbPanchHeader.VerticalAlignment = VerticalAlignment.Center;
            tbPanchHeader.Margin = new Thickness(this.HeaderMarginLeft, 0, this.HeaderMarginRight, 0);

            Grid.SetRow(tbPanchHeader, Rownum - 1);
            Grid.SetRowSpan(tbPanchHeader, 2);
            Grid.SetColumn(tbPanchHeader, 0);
            // A span of 14 covers every column, so the title centres across the full table.
            Grid.SetColumnSpan(tbPanchHeader, 14);
            Run run1;
            // ChartType 1 builds the title from several runs, so the years can use NumberFont at a
            // smaller size. Every other type puts the same pieces into one run at TitleFontSize2.
            if (this.ChartType == 1)
            {
                //Table Header "Sankranti Panchang"
                run1 = new Run();
                run1.FontSize = this.TitleFontSize;
                run1.FontWeight = FontWeights.Bold;
                run1.FontFamily = this.Fonts.TitleFont;
                run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // SplitResourceText splits a localized resource string into parts. Each title
                // piece is one indexed part, so changing a resource's layout shifts these indexes.
                run1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[3];
                tbPanchHeader.Inlines.Add(run1);

                //Table Header for Ekadashi Panchang
                run1 = new Run();
                run1.FontSize = this.TitleFontSize;
                run1.FontWeight = FontWeights.Bold;
                run1.FontFamily = this.Fonts.TitleFont;
                run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Separator sits between the two report titles, with a space on each side.
                run1.Text = " " + this.Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tbPanchHeader.Inlines.Add(run1);

                //Table Header - Year
                run1 = new Run();
                // The year runs are three points smaller than the title text and use NumberFont.
                run1.FontSize = this.TitleFontSize - 3;
                run1.FontWeight = FontWeights.Bold;
                run1.FontFamily = this.Fonts.NumberFont;
                run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run1.Text = objEkad.Year.ToString() + " ";
                tbPanchHeader.Inlines.Add(run1);

                //Table Header - For Ekadashi Panchang
                run1 = new Run();
                run1.FontSize = this.TitleFontSize;
                run1.FontWeight = FontWeights.Bold;
                run1.FontFamily = this.Fonts.TitleFont;
                run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tbPanchHeader.Inlines.Add(run1);

                //Table Header - Year for Ekadashi panchang
                run1 = new Run();
                run1.FontSize = this.TitleFontSize - 3;
                run1.FontWeight = FontWeights.Bold;
                run1.FontFamily = this.Fonts.NumberFont;
                run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Year + 49 is the last of the fifty rows. For StartYear 2000, the title reads
                // 2000 and 2049, matching the rows generated below.
                run1.Text = (objEkad.Year + 49).ToString() + " ";
                tbPanchHeader.Inlines.Add(run1);

                //Table Header - For Ekadashi Panchang
                run1 = new Run();
                run1.FontSize = this.TitleFontSize;
                run1.FontWeight = FontWeights.Bold;
                run1.FontFamily = this.Fonts.TitleFont;
                run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tbPanchHeader.Inlines.Add(run1);

                //End Of Table header

                PanchGrid.Children.Add(tbPanchHeader);

            }
            else
            {
                //Start of Table header
                run1 = new Run();
                run1.FontSize = this.TitleFontSize2;
                run1.FontWeight = FontWeights.Bold;
                run1.FontFamily = this.Fonts.TitleFont;
                run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // This single run holds both titles, both years and two connecting parts from the
                // tKPTable resource, all in TitleFont.
                run1.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[3] + " - " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + objEkad.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (objEkad.Year + 49).ToString();
                tbPanchHeader.Inlines.Add(run1);

                PanchGrid.Children.Add(tbPanchHeader);
                //End of Table header


            }


            //Table Header
            String cityName = "";
            String latitudeText = "";
            String longitudeText = "";
            String compareNote = "";
            // Chooses the city label, the literal latitude and longitude texts and the comparison
            // note for the header line. When ChartType is neither 0 nor 11, the city label is a
            // different literal, under the same condition that picked the font sizes above.
            if (!isDelhi) //Generic
            {
                cityName = "Ujjain";
                if ((ChartType != 0) && (ChartType != 11))
                    cityName = "mTtSu";
                latitudeText = " : 23:11 ";
                longitudeText = " : 82:30 ";
                compareNote = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else //Delhi
            {
                cityName = "Delhi";
                if ((ChartType != 0) && (ChartType != 11))
                    cityName = "fnYyh";
                latitudeText = " : 28:39 ";
                longitudeText = " : 77:13 ";
                compareNote = "mTtSu esa ioZ ,d fnu ckn";
            }

            // Row 2 holds the location line on the left, over columns 0 to 7, and the comparison
            // note on the right, starting at column 8. Rownum is now 2.
            PanchGrid.RowDefinitions.Add(new RowDefinition());
            Rownum = Rownum + 1;

            TextBlock tbPanchTimeHd = new TextBlock();
            tbPanchTimeHd.HorizontalAlignment = HorizontalAlignment.Left;
            tbPanchTimeHd.VerticalAlignment = VerticalAlignment.Center;
            tbPanchTimeHd.Margin = new Thickness(4, 0, 0, 0);

            Grid.SetRow(tbPanchTimeHd, Rownum);
            Grid.SetColumn(tbPanchTimeHd, 0);
            Grid.SetColumnSpan(tbPanchTimeHd, 8);

            //Table Header 
            run1 = new Run();
            // The location line alternates label runs (LabelFont at SmallFontSize2) with number
            // runs (NumberFont at CellFontSize) for the coordinate texts.
            run1.FontSize = this.SmallFontSize2;
            run1.FontWeight = FontWeights.Bold;
            run1.FontFamily = this.Fonts.LabelFont;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The city name is followed by separatorText and then a part of the lBirthDetails
            // resource.
            run1.Text = cityName + this.separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            tbPanchTimeHd.Inlines.Add(run1);

            run1 = new Run();
            run1.FontSize = this.CellFontSize;
            run1.FontWeight = FontWeights.Bold;
            run1.FontFamily = this.Fonts.NumberFont;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run1.Text = latitudeText;
            tbPanchTimeHd.Inlines.Add(run1);

            run1 = new Run();
            run1.FontSize = this.SmallFontSize2;
            run1.FontWeight = FontWeights.Bold;
            run1.FontFamily = this.Fonts.LabelFont;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // A direction label and another lBirthDetails part sit between the latitude and
            // longitude values.
            run1.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            tbPanchTimeHd.Inlines.Add(run1);

            run1 = new Run();
            run1.FontSize = this.CellFontSize;
            run1.FontWeight = FontWeights.Bold;
            run1.FontFamily = this.Fonts.NumberFont;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run1.Text = longitudeText;
            tbPanchTimeHd.Inlines.Add(run1);

            run1 = new Run();
            run1.FontSize = this.SmallFontSize2;
            run1.FontWeight = FontWeights.Bold;
            run1.FontFamily = this.Fonts.LabelFont;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run1.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            tbPanchTimeHd.Inlines.Add(run1);

            PanchGrid.Children.Add(tbPanchTimeHd);

            TextBlock tbYearHd = new TextBlock();
            tbYearHd.HorizontalAlignment = HorizontalAlignment.Right;
            tbYearHd.VerticalAlignment = VerticalAlignment.Center;
            tbYearHd.Margin = new Thickness(0, 0, 4, 0);
            Grid.SetRow(tbYearHd, Rownum);
            Grid.SetColumn(tbYearHd, 8);
            Grid.SetColumnSpan(tbYearHd, 14);

            run1 = new Run();
            run1.FontSize = this.SmallFontSize2 - 3;
            run1.FontWeight = FontWeights.Bold;
            run1.FontFamily = this.Fonts.SymbolFont;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // This "*" uses the same SymbolFont and the same SmallFontSize2 - 3 size as the
            // markers in the data cells, so the note's key looks like the cells it explains.
            run1.Text = "* ";
            tbYearHd.Inlines.Add(run1);

            run1 = new Run();
            run1.FontSize = this.SmallFontSize2;
            run1.FontWeight = FontWeights.Bold;
            run1.FontFamily = this.Fonts.LabelFont;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run1.Text = compareNote;
            tbYearHd.Inlines.Add(run1);
            PanchGrid.Children.Add(tbYearHd);
            //End of Table Header

            //Start of Sub Header
            PanchGrid.RowDefinitions.Add(new RowDefinition());
            // Row 3 is the column header: a label over the year column, then one name per month
            // column.
            Rownum = Rownum + 1;
            TextBlock tbMonthHd = new TextBlock();
            tbMonthHd.FontSize = this.SmallFontSize2;
            tbMonthHd.FontWeight = FontWeights.Bold;
            tbMonthHd.FontFamily = this.Fonts.LabelFont;
            tbMonthHd.HorizontalAlignment = HorizontalAlignment.Center;
            tbMonthHd.VerticalAlignment = VerticalAlignment.Center;
            tbMonthHd.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tbMonthHd.TextWrapping = TextWrapping.Wrap;

            Grid.SetRow(tbMonthHd, Rownum);
            Grid.SetColumn(tbMonthHd, 0);
            // The year-column label joins two parts of PrnPanchEkadashiRpt.
            tbMonthHd.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            PanchGrid.Children.Add(tbMonthHd);

            // Thirteen headers, one for each of columns 1 to 13.
            for (int i = 0; i < 13; i++)
            {
                tbMonthHd = new TextBlock();
                tbMonthHd.FontSize = this.SmallFontSize2;
                tbMonthHd.FontWeight = FontWeights.Bold;
                tbMonthHd.FontFamily = this.Fonts.LabelFont;
                tbMonthHd.HorizontalAlignment = HorizontalAlignment.Center;
                tbMonthHd.VerticalAlignment = VerticalAlignment.Center;
                tbMonthHd.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tbMonthHd, Rownum);
                Grid.SetColumn(tbMonthHd, i + 1);

                // The argument runs from 9 to 21. If FloorRemainderFloat returns the plain
                // remainder by 12, the names follow the indexes 9, 10, 11, 0, …, 8, 9, so the
                // first and last month columns share a name. The data loop walks the same index
                // sequence.
                tbMonthHd.Text = this.SignNames3[(int)CalculationHelpers.FloorRemainderFloat((9 + i), 12)];
                PanchGrid.Children.Add(tbMonthHd);
            }
            //End of Sub Header


            //Start of main Data for Ekadashi Panchang
            int yearCount = 50;
            // All fifty data rows are added at once. With the header ending at row 3, the data
            // occupies rows 4 to 53.
            for (int rowIdx = 0; rowIdx < yearCount; rowIdx++)
            {
                PanchGrid.RowDefinitions.Add(new RowDefinition());
            }
            int fieldCount = 0;

            // Starting one year before StartYear lets the AddYears(1) at the top of each pass give
            // StartYear on the first pass.
            DateTime objData = new DateTime(dat.Year - 1, dat.Month, dat.Day);
            DtType objIn = new DtType();
            TextBlock objBlock;
            // headerRow remembers row 3, so the second pass can restart Rownum at the same place
            // and fill the same fifty rows.
            int headerRow = Rownum;
            int colIndex = -1;
            // The first pass writes only the year labels into column 0.
            for (int yearRow = 0; yearRow < yearCount; yearRow++)  //for RowNum
            {

                objData = objData.AddYears(1);
                Rownum = Rownum + 1;
                objBlock = new TextBlock();
                objBlock.FontSize = this.CellFontSize;
                objBlock.FontFamily = this.Fonts.NumberFont;
                objBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                objBlock.VerticalAlignment = VerticalAlignment.Center;
                objBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                objBlock.Text = objData.Year.ToString();

                Grid.SetRow(objBlock, Rownum);
                Grid.SetColumn(objBlock, 0);
                PanchGrid.Children.Add(objBlock);
            }
            DateTime objIn1;
            int prefixIndex = 0;
            // This resets the date and row counters, so the second pass walks the same years and
            // rows as the first.
            objData = new DateTime(dat.Year - 1, dat.Month, dat.Day);
            Rownum = headerRow;
            Run objRun;
            TextBlock objTBlock = new TextBlock();
            DataTable dt1;
            DataTable dt2;
            String Msg1 = "_0_K";
            String Msg0 = "_0_S";
            String marker = "";
            int monthIndex = 9;
            for (int rowIdx = 0; rowIdx < yearCount; rowIdx++)
            {
                // monthIndex returns to 9 for every year, so each row starts from the same month
                // key as the header.
                monthIndex = 9;
                Rownum = Rownum + 1;
                colIndex = 0;


                objData = objData.AddYears(1);
                objIn.Day = objData.Day;
                objIn.Month = objData.Month;
                objIn.Year = objData.Year;
                // dt1 is always the chosen city's table and the one whose values are displayed;
                // dt2 is read only for comparison. Both are filtered to this row's year.
                if (!isDelhi) //Generic
                {
                    dt1 = DBModule.GetDataTable("Select * from Festival_Amavasya_Ujjain where year=" + objData.Year, "LeoMaster", true);
                    dt2 = DBModule.GetDataTable("Select * from Festival_Amavasya_Delhi where year=" + objData.Year, "LeoMaster", true);
                }
                else //Delhi
                {
                    dt2 = DBModule.GetDataTable("Select * from Festival_Amavasya_Ujjain where year=" + objData.Year, "LeoMaster", true);
                    dt1 = DBModule.GetDataTable("Select * from Festival_Amavasya_Delhi where year=" + objData.Year, "LeoMaster", true);
                }
                // Only Rows[0] of each table is read. If either table has no row for this year,
                // fieldCount is 0, both cell loops are skipped, colIndex stays 0, and the fill
                // loop at the end puts dashes in columns 1 to 13.
                fieldCount = Math.Min(dt1.Rows.Count, dt2.Rows.Count);
                if (fieldCount > 0)
                {
                    prefixIndex = monthIndex;
                    // The first month column reads the field named by MonthColumnPrefixes[9] plus
                    // "_0".
                    Msg1 = this.MonthColumnPrefixes[prefixIndex] + "_0";
                    // A stored value is expected to split on a space into a day and a month token.
                    // IndexOfMonth(token) + 1 turns the token into a month number for a DateTime
                    // in this row's year. Convert.ToInt32 throws on a non-numeric day, and
                    // DateTime throws on an impossible date.
                    String[] MSg1Value1 = dt1.Rows[0][Msg1].ToString().Split(' ');
                    String[] Msg1Value2 = dt2.Rows[0][Msg1].ToString().Split(' ');
                    // The cell is filled only if dt1's value has both parts. If dt2's value lacks
                    // them, there is nothing to compare, and the marker falls back to
                    // ComparisonSymbols[1].
                    if (MSg1Value1.Length == 2)
                    {
                        if (Msg1Value2.Length == 2)
                        {
                            objIn1 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(MSg1Value1[1]) + 1), Convert.ToInt32(MSg1Value1[0]));
                            DateTime objIn2 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(Msg1Value2[1]) + 1), Convert.ToInt32(Msg1Value2[0]));
                            marker = "";
                            // For example, if dt1 has day 5 and dt2 has day 6 of the same month,
                            // objIn1 is earlier, and the marker becomes ComparisonSymbols[0].
                            // Equal dates leave the marker empty.
                            if (objIn1.CompareTo(objIn2) < 0)
                            {
                                marker = this.ComparisonSymbols[0];
                            }
                            else if (objIn1.CompareTo(objIn2) > 0)
                            {
                                marker = this.ComparisonSymbols[1];
                            }
                        }
                        else
                            marker = this.ComparisonSymbols[1];

                        // colIndex moves from 0 to 1 whichever branch runs, so the month loop
                        // always continues from column 1.
                        colIndex = colIndex + 1;
                        TextBlock tbDataBlock = new TextBlock();
                        // A single date is right-aligned with a 1-unit gap, so the numbers line up
                        // at the right edge of each column.
                        tbDataBlock.HorizontalAlignment = HorizontalAlignment.Right;
                        tbDataBlock.VerticalAlignment = VerticalAlignment.Center;
                        tbDataBlock.Margin = new Thickness(0, 0, 1, 0);
                        objRun = new Run();
                        objRun.FontFamily = this.Fonts.SymbolFont;
                        objRun.Text = marker;
                        objRun.FontSize = this.SmallFontSize2 - 3;
                        objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tbDataBlock.Inlines.Add(objRun);

                        objRun = new Run();
                        objRun.FontFamily = this.Fonts.NumberFont;
                        objRun.Text = MSg1Value1[0] + " ";
                        objRun.FontSize = this.CellFontSize;
                        objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tbDataBlock.Inlines.Add(objRun);

                        objRun = new Run();
                        objRun.FontFamily = this.Fonts.MonthFont;
                        // LookupMonthName turns the stored month token into the text shown, in
                        // MonthFont.
                        objRun.Text = this.LookupMonthName(MSg1Value1[1]);
                        objRun.FontSize = this.SmallFontSize2;
                        objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tbDataBlock.Inlines.Add(objRun);

                        Grid.SetColumn(tbDataBlock, colIndex);
                        Grid.SetRow(tbDataBlock, Rownum);
                        PanchGrid.Children.Add(tbDataBlock);
                    }
                    else
                    {
                        // A missing first entry still takes column 1 with a dash, so colIndex
                        // reaches 1 either way.
                        colIndex = colIndex + 1;
                        TextBlock tbDataBlock = new TextBlock();
                        tbDataBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        tbDataBlock.VerticalAlignment = VerticalAlignment.Center;
                        objRun = new Run();
                        objRun.FontFamily = this.Fonts.NumberFont;
                        objRun.Text = "----";
                        objRun.FontSize = this.CellFontSize;
                        objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tbDataBlock.Inlines.Add(objRun);
                        Grid.SetColumn(tbDataBlock, colIndex);
                        Grid.SetRow(tbDataBlock, Rownum);
                        PanchGrid.Children.Add(tbDataBlock);
                    }
                }
                // Each pass that does not break adds exactly one cell. With the remainder
                // sequence, col 1 to 12 give monthIndex 10, 11, 0, …, 8, 9, and at col 13
                // monthIndex is 10 with col > 10, so the loop breaks. That makes twelve more
                // cells, and colIndex ends at 13, the last column.
                for (int col = 1; fieldCount > 0 && col < 14; col++)  // for Col num
                {
                    monthIndex = (int)CalculationHelpers.FloorRemainderFloat((monthIndex + 1), 12);
                    prefixIndex = monthIndex;
                    // The col > 10 condition keeps the first step, where monthIndex is also 10 at
                    // col 1, from breaking.
                    if ((monthIndex == 10) && (col > 10))
                    { break; }
                    // monthIndex returns to 9 at col 12. Its field names take the "1_0" and "1_1"
                    // suffixes, so the last column reads different fields from the first column,
                    // which used plain "_0" under the same prefix.
                    if (monthIndex == 9)
                    {
                        Msg1 = this.MonthColumnPrefixes[prefixIndex] + "1_0";
                        Msg0 = this.MonthColumnPrefixes[prefixIndex] + "1_1";
                    }
                    else
                    {
                        // "_0" holds a month's first date and "_1" its second, shown after a slash
                        // when present.
                        Msg1 = this.MonthColumnPrefixes[prefixIndex] + "_0";
                        Msg0 = this.MonthColumnPrefixes[prefixIndex] + "_1";
                    }

                    String[] MSg1Value1 = dt1.Rows[0][Msg1].ToString().Split(' ');
                    String[] Msg1Value2 = dt2.Rows[0][Msg1].ToString().Split(' ');
                    // A month whose value does not split into exactly two parts still takes its
                    // column, with a dash.
                    if (MSg1Value1.Length == 2)
                    {
                        // An empty second field in dt1 means this month has only one date, laid
                        // out like the first column. Otherwise both dates are shown in the same
                        // cell.
                        if (dt1.Rows[0][Msg0].ToString() == "")
                        {
                            if (Msg1Value2.Length == 2)
                            {
                                objIn1 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(MSg1Value1[1]) + 1), Convert.ToInt32(MSg1Value1[0]));
                                DateTime objIn2 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(Msg1Value2[1]) + 1), Convert.ToInt32(Msg1Value2[0]));
                                marker = "";
                                if (objIn1.CompareTo(objIn2) < 0)
                                {
                                    marker = this.ComparisonSymbols[0];
                                }
                                else if (objIn1.CompareTo(objIn2) > 0)
                                {
                                    marker = this.ComparisonSymbols[1];
                                }
                            }
                            else
                                marker = this.ComparisonSymbols[1];

                            colIndex = colIndex + 1;
                            TextBlock tbDataBlock = new TextBlock();
                            tbDataBlock.HorizontalAlignment = HorizontalAlignment.Right;
                            tbDataBlock.VerticalAlignment = VerticalAlignment.Center;
                            tbDataBlock.Margin = new Thickness(0, 0, 1, 0);
                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.SymbolFont;
                            objRun.Text = marker;
                            objRun.FontSize = this.SmallFontSize2 - 3;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tbDataBlock.Inlines.Add(objRun);

                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.NumberFont;
                            objRun.Text = MSg1Value1[0] + " ";
                            objRun.FontSize = this.CellFontSize;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tbDataBlock.Inlines.Add(objRun);

                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.MonthFont;
                            objRun.Text = this.LookupMonthName(MSg1Value1[1]);
                            objRun.FontSize = this.SmallFontSize2;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tbDataBlock.Inlines.Add(objRun);

                            Grid.SetColumn(tbDataBlock, colIndex);
                            Grid.SetRow(tbDataBlock, Rownum);
                            PanchGrid.Children.Add(tbDataBlock);
                        }
                        else
                        {
                            // The first of the two dates gets its own marker, computed from the
                            // "_0" fields exactly as in the single-date case.
                            if (Msg1Value2.Length == 2)
                            {
                                objIn1 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(MSg1Value1[1]) + 1), Convert.ToInt32(MSg1Value1[0]));
                                DateTime objIn2 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(Msg1Value2[1]) + 1), Convert.ToInt32(Msg1Value2[0]));
                                marker = "";
                                if (objIn1.CompareTo(objIn2) < 0)
                                {
                                    marker = this.ComparisonSymbols[0];
                                }
                                else if (objIn1.CompareTo(objIn2) > 0)
                                {
                                    marker = this.ComparisonSymbols[1];
                                }
                            }
                            else
                                marker = this.ComparisonSymbols[1];

                            // objTBlock gathers both dates on one line (marker, day, month, "/",
                            // marker, day, month) before it is placed in a Viewbox.
                            colIndex = colIndex + 1;
                            objTBlock = new TextBlock();
                            objTBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            objTBlock.VerticalAlignment = VerticalAlignment.Center;
                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.SymbolFont;
                            objRun.Text = marker;
                            objRun.FontSize = this.SmallFontSize2 - 3;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            objTBlock.Inlines.Add(objRun);

                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.NumberFont;
                            // Unlike the single-date cell, no space follows the day, which keeps
                            // the two-date line shorter.
                            objRun.Text = MSg1Value1[0];
                            objRun.FontSize = this.CellFontSize;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            objTBlock.Inlines.Add(objRun);

                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.MonthFont;
                            objRun.Text = this.LookupMonthName(MSg1Value1[1]);
                            objRun.FontSize = this.SmallFontSize2;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            objTBlock.Inlines.Add(objRun);


                            // The second date's marker compares the "_1" fields of dt1 and dt2 in
                            // the same way. A dt2 value without two parts again gives
                            // ComparisonSymbols[1].
                            String[] Msg0Value1 = dt1.Rows[0][Msg0].ToString().Split(' ');
                            String[] Msg0Value2 = dt2.Rows[0][Msg0].ToString().Split(' ');
                            if (Msg0Value2.Length == 2)
                            {
                                objIn1 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(Msg0Value1[1]) + 1), Convert.ToInt32(Msg0Value1[0]));
                                DateTime objIn2 = new DateTime(Convert.ToInt32(objData.Year), (IndexOfMonth(Msg0Value2[1]) + 1), Convert.ToInt32(Msg0Value2[0]));
                                marker = "";
                                if (objIn1.CompareTo(objIn2) < 0)
                                {
                                    marker = this.ComparisonSymbols[0];
                                }
                                else if (objIn1.CompareTo(objIn2) > 0)
                                {
                                    marker = this.ComparisonSymbols[1];
                                }
                            }
                            else
                                marker = this.ComparisonSymbols[1];
                            // Fill squeezes the two-date line into the cell's fixed width, so the
                            // line does not widen the 46-unit column. ChartType 0 also gets 2
                            // units of space above and below.
                            Viewbox objBox = new Viewbox();
                            objBox.Stretch = Stretch.Fill;
                            if (ChartType == 0)
                            {
                                objBox.Margin = new Thickness(0, 2, 0, 2);
                            }


                            // tbDataBlock is the element placed in the grid. The Viewbox goes into
                            // it as an inline element, which right-aligns the two-date line like
                            // the single dates.
                            TextBlock tbDataBlock = new TextBlock();
                            tbDataBlock.HorizontalAlignment = HorizontalAlignment.Right;
                            tbDataBlock.VerticalAlignment = VerticalAlignment.Center;
                            tbDataBlock.Margin = new Thickness(1, 0, 1, 0);
                            tbDataBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);

                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.NumberFont; 
                            objRun.Text = "/";
                            objRun.FontSize = this.CellFontSize;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            objTBlock.Inlines.Add(objRun);


                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.SymbolFont;
                            objRun.Text = marker;
                            objRun.FontSize = this.SmallFontSize2 - 3;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            objTBlock.Inlines.Add(objRun);

                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.NumberFont;
                            objRun.Text = Msg0Value1[0];
                            objRun.FontSize = this.CellFontSize;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            objTBlock.Inlines.Add(objRun);

                            objRun = new Run();
                            objRun.FontFamily = this.Fonts.MonthFont;
                            objRun.Text = this.LookupMonthName(Msg0Value1[1]);
                            objRun.FontSize = this.SmallFontSize2;
                            objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            objTBlock.Inlines.Add(objRun);

                            objBox.Child = objTBlock;
                            Grid.SetColumn(objBox, colIndex);
                            Grid.SetRow(objBox, Rownum);
                            tbDataBlock.Inlines.Add(objBox);

                            Grid.SetColumn(tbDataBlock, colIndex);
                            Grid.SetRow(tbDataBlock, Rownum);
                            PanchGrid.Children.Add(tbDataBlock);
                        }
                    }
                    else
                    {
                        // A month whose dt1 value does not have two parts still takes its column,
                        // with a dash, so later months stay under their headers.
                        colIndex = colIndex + 1;
                        TextBlock tbDataBlock = new TextBlock();
                        tbDataBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        tbDataBlock.VerticalAlignment = VerticalAlignment.Center;
                        objRun = new Run();
                        objRun.FontFamily = this.Fonts.NumberFont;
                        objRun.Text = "----";
                        objRun.FontSize = this.CellFontSize;
                        objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tbDataBlock.Inlines.Add(objRun);
                        Grid.SetColumn(tbDataBlock, colIndex);
                        Grid.SetRow(tbDataBlock, Rownum);
                        PanchGrid.Children.Add(tbDataBlock);
                    }

                }
                // This pads the row with dashes after the last filled column. If both loops ran
                // fully, colIndex is already 13, and nothing is added; if fieldCount was 0,
                // columns 1 to 13 all get dashes.
                for (int p = colIndex + 1; p < 14; p++)
                {
                    TextBlock tbDataBlock = new TextBlock();
                    tbDataBlock.HorizontalAlignment = HorizontalAlignment.Center;
                    tbDataBlock.VerticalAlignment = VerticalAlignment.Center;
                    objRun = new Run();
                    objRun.FontFamily = this.Fonts.NumberFont;
                    objRun.Text = "----";
                    objRun.FontSize = this.CellFontSize;
                    objRun.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    tbDataBlock.Inlines.Add(objRun);
                    Grid.SetColumn(tbDataBlock, p);
                    Grid.SetRow(tbDataBlock, Rownum);
                    PanchGrid.Children.Add(tbDataBlock);
                }
            }

            Border objBorder;

            //Top Line1
            objBorder = new Border();
            // An empty Border with bottom alignment is only as tall as its 0.5 + 0.5 thickness, so
            // this draws a rule at the foot of row 2, under the location line.
            objBorder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            objBorder.CornerRadius = new CornerRadius(BorderRadius);
            objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            objBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            objBorder.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(objBorder, 2);
            Grid.SetColumn(objBorder, 0);
            Grid.SetColumnSpan(objBorder, 14);
            PanchGrid.Children.Add(objBorder);

            //Top Line2
            objBorder = new Border();
            objBorder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            objBorder.CornerRadius = new CornerRadius(BorderRadius);
            objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            objBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            objBorder.VerticalAlignment = VerticalAlignment.Bottom;
            // The second rule sits at the foot of row 3, separating the column header from the
            // data.
            Grid.SetRow(objBorder, 3);
            Grid.SetColumn(objBorder, 0);
            Grid.SetColumnSpan(objBorder, 14);
            PanchGrid.Children.Add(objBorder);

            //AA Horizontal row line
            for (int xn = 1; xn < Rownum / 5; xn++)
            {
                objBorder = new Border();
                objBorder.BorderThickness = new Thickness(0, 0, 0, 0.5);
                objBorder.CornerRadius = new CornerRadius(BorderRadius);
                objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
                objBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                objBorder.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(objBorder, (xn * 5) + 3);
                Grid.SetColumn(objBorder, 0);
                Grid.SetColumnSpan(objBorder, 14);
                PanchGrid.Children.Add(objBorder);
            }

            // AA Vertical Columns Border
            var columnRules = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            // This puts a rule on the right edge of columns 0 to 12, from row 3 down through the
            // data rows. The right edge of column 13 comes from the frame below instead.
            for (int xn = 0; xn < columnRules.Length; xn++)
            {
                objBorder = new Border();
                objBorder.BorderThickness = new Thickness(0.5, 0, 0, 0);
                objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                objBorder.HorizontalAlignment = HorizontalAlignment.Right;
                objBorder.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(objBorder, 3);
                Grid.SetColumn(objBorder, columnRules[xn]);
                Grid.SetRowSpan(objBorder, Rownum);
                PanchGrid.Children.Add(objBorder);
            }

            //AA out rectangle border
            if (!this.RoundedFrame)
            {
                // Without a rounded frame, three separate borders close the table: the right edge
                // of column 13, the left edge of column 0, and a rule at the foot of the last data
                // row.
                objBorder = new Border();
                objBorder.BorderThickness = new Thickness(1, 0, 0, 0);
                objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                objBorder.HorizontalAlignment = HorizontalAlignment.Right;
                objBorder.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(objBorder, 3);
                Grid.SetColumn(objBorder, 13);
                Grid.SetRowSpan(objBorder, Rownum + 1);
                PanchGrid.Children.Add(objBorder);

                objBorder = new Border();
                objBorder.BorderThickness = new Thickness(1, 0, 0, 0);
                objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                objBorder.HorizontalAlignment = HorizontalAlignment.Left;
                objBorder.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(objBorder, 3);
                Grid.SetColumn(objBorder, 0);
                Grid.SetRowSpan(objBorder, Rownum + 1);
                PanchGrid.Children.Add(objBorder);

                objBorder = new Border();
                objBorder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                objBorder.CornerRadius = new CornerRadius(BorderRadius);
                objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                objBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                objBorder.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(objBorder, Rownum);
                Grid.SetColumn(objBorder, 0);
                Grid.SetColumnSpan(objBorder, 14);
                PanchGrid.Children.Add(objBorder);
            }

            // This Border always wraps the table, but it gets a visible 1-unit outline with
            // rounded corners only when RoundedFrame is set; otherwise no thickness is given.
            objBorder = new Border();
            if (this.RoundedFrame)
            {
                objBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                objBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                objBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            int lastColumn = 14;
            // This passes start row 2, column count lastColumn + 1 = 15 and the final row 53 to
            // AddRangeRowRules.
            this.AddRangeRowRules(ref PanchGrid, 2, lastColumn + 1, Rownum);

            //Start of middle line
            int ruleStep = 1;
            // With ruleStep 1, the columns passed to AddVerticalRulesAt are 0, 2 and 4.
            int[] ruleColumns = { 0, (2 * ruleStep), (4 * ruleStep) };

            this.AddVerticalRulesAt(ref PanchGrid, ruleStep, ruleColumns, Rownum);
            //End of middle line
            objBorder.Child = PanchGrid;

            // The nesting is table grid, then frame Border, then Viewbox, then outer grid. Only
            // the outer grid is added to Page, and it carries the page margins.
            objRFBox.Child = objBorder;
            objRFGrid.Children.Add(objRFBox);
            this.Page.Children.Add(objRFGrid);
            //END
        }
	}
}

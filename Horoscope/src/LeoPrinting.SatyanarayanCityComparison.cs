/*
 * Builds one printed page that tables fifty years of dates from the Festival_Satyanarayan_Ujjain
 * and Festival_Satyanarayan_Delhi tables. It shows the dates of the city chosen by
 * GlobalFunction.MaleSet.City and marks each date against the other city's date.
 * BuildCalendarGrid5 does the work in one pass: start a page and set the scale, derive font sizes,
 * lay out a 14-column grid (title, city line, sign-name header, fifty year rows), fill each year
 * row from one query per city, then draw rules and borders. The finished grid is wrapped in a
 * Border, a filling Viewbox and a margin grid, which is appended to Page. It reads shared members
 * of the partial LeoPrinting class such as ScaleX, ScaleY, ChartType, frameOnly and monthKeys, and
 * overwrites ComparisonSymbols and the font-size fields on every call.
 */
using System;






using System.Windows;


using System.Windows.Controls;




using System.Windows.Documents;




using System.Windows.Media;




using System.Data;






using CityDB;


using System.Text;







using DallaRa;





namespace Horoscope


{
    /// <summary>


    /// Interaction logic for LeoPrinting.xaml


    /// </summary>


    public partial class LeoPrinting : UserControl


    {


        /// <summary>
        /// Builds the whole comparison page. lMargin and tMargin pass through
        /// ScaleMarginX/ScaleMarginY, while rMargin and bMargin are used as given. B_width and
        /// B_height go to SetPageScale and also size both grids through WidthScale and HeightScale.
        /// </summary>
        void BuildCalendarGrid5(double lMargin, double rMargin, double tMargin, double bMargin, double B_width, double B_height)


        {

            // The symbol pair is swapped by city so that the meaning stays fixed. With Ujjain
            // chosen, a later Ujjain date gets "*". With Delhi chosen, an earlier Delhi date gets
            // "*". Either way "*" marks a month where the Ujjain date falls after the Delhi date,
            // and "+" marks the reverse. This matches the single "* " legend placed on the city
            // line.
            bool isDelhi = false;
            if (GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                ComparisonSymbols = new string[2] { "*", "+" };
            }
            else
                ComparisonSymbols = new string[2] { "+", "*" };

            // Only the left and top margins are rescaled below. The right and bottom values go
            // into the Thickness unchanged.
            double x_Margin = lMargin;
            double x_RMargin = rMargin;
            double y_Margin = tMargin;
            double y_BMargin = bMargin;
            
            

            // StartPage and SetPageScale run before any size is computed, because ScaleX, ScaleY
            // and the margin helpers below read the scale they set. BaseOffset is reset to 0 for
            // this page.
            StartPage();
            BaseOffset = 0;
            SetPageScale(B_width, B_height);


            double x_CMargin = ScaleMarginX(x_Margin);
            double y_CMargin = ScaleMarginY(y_Margin);


            // Font sizes scale by ScaleX capped at ScaleY. Column widths use
            // ScaleX uncapped, so above the cap the columns keep widening while the text
            // stops growing.
            double Psize = ScaleX;
            // Example: with ScaleX 1.5 and ScaleY 1.2, Psize is 1.2, while a data column is still
            // 46 * 1.5 = 69 wide.
            if (ScaleX > ScaleY) { Psize = ScaleY; }
            // Chart types 0 and 11 take their font sizes from separate base values. Every other
            // type derives them from BaseSize and TitleFontBase. The (int) cast truncates, so a
            // product of 13.9 gives 13.
            if (ChartType !=0 && ChartType!=11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * Psize);
                TitleFontSize = (int)((TitleFontBase + Padding) * Psize);
                TitleFontSize2 = (int)((BaseSize - 1) * Psize);
                CellFontSize = (int)((BaseSize-3 + Padding) * Psize);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * Psize);
                TitleFontSize = (int)((HeaderFontBase - 1) * Psize);
                TitleFontSize2 = (int)((SubHeaderFontBase - 1) * Psize);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding) * Psize);
            }


            Panchang pp = new Panchang();
            DtType dtPanch = new DtType();


            // The table starts on 1 January of StartYear. A StartYear outside 1 to 9999 makes this
            // DateTime constructor throw ArgumentOutOfRangeException. dtPanch copies that date,
            // and its Year feeds both the title range and the seed of the row loops.
            DateTime dtGregorian = new DateTime((int)StartYear, 1, 1);
            dtPanch.Day = dtGregorian.Day;
            dtPanch.Month = dtGregorian.Month;
            dtPanch.Year = dtGregorian.Year;



            // tbRow is the table itself. Its columns add up to 42 + 13 * 46 = 640 times ScaleX,
            // which need not equal this Width. The outer Viewbox stretches whatever results to the
            // page box.
            Grid tbRow = new Grid();
            tbRow.Width = B_width * WidthScale;
            tbRow.Height = B_height * HeightScale;


            ColumnDefinition tbCol = new ColumnDefinition();
            // Column 0 is the narrower year column holding the year labels.
            tbCol.Width = new GridLength(42 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            // Columns 1 through 13 each hold one month's date and line up with the 13 sign-name
            // header cells built below. Their widths must stay equal, or the header and data cells
            // drift apart.
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            tbCol = new ColumnDefinition();
            tbCol.Width = new GridLength(46 * ScaleX);
            tbRow.ColumnDefinitions.Add(tbCol);


            // JJ is the row cursor. It starts at -1 and is incremented after every RowDefinition
            // is added, so it always names the last row added. Headers and data are placed at JJ.
            int JJ = -1;


            // tbRowPB is the outer one-cell container that is appended to Page. It carries the
            // page margins, and its only child is the Viewbox holding the table.
            Grid tbRowPB = new Grid();
            tbRowPB.RowDefinitions.Add(new RowDefinition());
            tbRowPB.ColumnDefinitions.Add(new ColumnDefinition());


            Viewbox viewPB = new Viewbox();


            tbRowPB.Margin = new Thickness(x_CMargin, y_CMargin, x_RMargin, y_BMargin);
            tbRowPB.Width = B_width * WidthScale;
            tbRowPB.Height = B_height * HeightScale;
            tbRowPB.HorizontalAlignment = HorizontalAlignment.Stretch;





            Grid.SetRow(viewPB, 0);


            Grid.SetColumn(viewPB, 0);


            viewPB.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the table on each axis independently to fill the box, so the
            // aspect ratio is not kept. Changing column widths or row counts changes the stretch
            // rather than the page size.
            viewPB.Stretch = Stretch.Fill;





            // Two rows are added for the title, leaving JJ at 1. The title is set at row JJ - 1 =
            // 0 and spans both rows.
            tbRow.RowDefinitions.Add(new RowDefinition());
            JJ++;
            tbRow.RowDefinitions.Add(new RowDefinition());
            JJ++;
            TextBlock tb;

            tb = new TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;


            tb.Margin = new Thickness(leftInset, 0.0, rightInset, 0.0);
            Grid.SetRow(tb, JJ - 1);
            Grid.SetRowSpan(tb, 2);


            Grid.SetColumn(tb, 0);
            // A span of 14 covers every column, so the title is centred over the full table width.
            Grid.SetColumnSpan(tb, 14);


            Run tr;

            // ChartType 1 builds the title from separate runs so the two years can use DigitFont
            // at three points below TitleFontSize. Each piece of text is an indexed element of a
            // resource string split by SplitResourceText.
            if (ChartType == 1)
            {
                tr = new Run();
                tr.FontSize = TitleFontSize;
                tr.FontWeight = FontWeights.Bold;
                tr.FontFamily = Fonts.HeadingFont;
                tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tr.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[2];
                tb.Inlines.Add(tr);

                tr = new Run();
                tr.FontSize = TitleFontSize;
                tr.FontWeight = FontWeights.Bold;
                tr.FontFamily = Fonts.HeadingFont;
                tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tr.Text = " "+ Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                tb.Inlines.Add(tr);

                tr = new Run();
                tr.FontSize = TitleFontSize-3;
                tr.FontWeight = FontWeights.Bold;
                tr.FontFamily = Fonts.DigitFont;
                tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The first year shown is StartYear, the same year that labels the first data row.
                tr.Text = dtPanch.Year.ToString() + " ";
                tb.Inlines.Add(tr);

                tr = new Run();
                tr.FontSize = TitleFontSize;
                tr.FontWeight = FontWeights.Bold;
                tr.FontFamily = Fonts.HeadingFont;
                tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tr.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                tb.Inlines.Add(tr);

                tr = new Run();
                tr.FontSize = TitleFontSize-3;
                tr.FontWeight = FontWeights.Bold;
                tr.FontFamily = Fonts.DigitFont;
                tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The end year is StartYear + 49 because the table has exactly fifty year rows.
                // Example: StartYear 2000 gives a range ending at 2049.
                tr.Text = (dtPanch.Year+49).ToString() + " ";
                tb.Inlines.Add(tr);

                tr = new Run();
                tr.FontSize = TitleFontSize;
                tr.FontWeight = FontWeights.Bold;
                tr.FontFamily = Fonts.HeadingFont;
                tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tr.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " "+ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                tb.Inlines.Add(tr);

                tbRow.Children.Add(tb);
            }
            else
            {
                // Every other chart type puts the whole title in one run at TitleFontSize2, with
                // the year range inside parentheses.
                tr = new Run();
                tr.FontSize = TitleFontSize2;
                tr.FontWeight = FontWeights.Bold;
                tr.FontFamily = Fonts.HeadingFont;
                tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                tr.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[2] + " - " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] 
                + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]  + " " + dtPanch.Year.ToString() + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] 
                + " " + (dtPanch.Year + 49).ToString()+")";
                tb.Inlines.Add(tr);

                tbRow.Children.Add(tb);
            }
            // These four strings hold the city-specific text of the city line and legend. They
            // depend on the isDelhi choice made at the top.
            string sMyCity = "";
            string sDateOne = "";
            string sDatetwo = "";
            string tstr = "";
            if (!isDelhi)
            {
                sMyCity = "Ujjain";
                // For chart types other than 0 and 11, the city name is replaced by the literal
                // given here.
                if (ChartType != 0 && ChartType != 11) { sMyCity = "mTtSu"; }
                // sDateOne and sDatetwo are fixed texts, printed in DigitFont after the two labels
                // on the city line.
                sDateOne = " : 23:11 "; sDatetwo = " : 82:30 ";
                // In the Ujjain case the legend text comes from a resource. In the Delhi case it
                // is the literal assigned below.
                tstr = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else
            {
                sMyCity = "Delhi";
                if (ChartType != 0 && ChartType != 11) { sMyCity = "fnYyh";}
                sDateOne = " : 28:39 "; sDatetwo = " : 77:13 ";
                tstr = "mTtSu esa ioZ ,d fnu ckn";
            }


            // Row 2 is the city line. The left text block spans columns 0 to 7, and the legend
            // block starts at column 8.
            tbRow.RowDefinitions.Add(new RowDefinition());
            JJ++;
            tb = new TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Left;
            tb.VerticalAlignment = VerticalAlignment.Center;


            tb.Margin = new Thickness(4, 0, 0, 0);
            Grid.SetRow(tb, JJ);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 8);

            tr = new Run();
            tr.FontSize = SmallFontSize2;
            tr.FontWeight = FontWeights.Bold;
            tr.FontFamily = Fonts.LabelFont;
            tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The city name is followed by separatorText and a label taken from the lBirthDetails
            // resource.
            tr.Text = sMyCity + separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            tb.Inlines.Add(tr);

            tr = new Run();
            tr.FontSize = CellFontSize;
            tr.FontWeight = FontWeights.Bold;
            tr.FontFamily = Fonts.DigitFont;
            tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tr.Text = sDateOne;
            tb.Inlines.Add(tr);

            tr = new Run();
            tr.FontSize = SmallFontSize2;
            tr.FontWeight = FontWeights.Bold;
            tr.FontFamily = Fonts.LabelFont;
            tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tr.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            tb.Inlines.Add(tr);

            tr = new Run();
            tr.FontSize = CellFontSize;
            tr.FontWeight = FontWeights.Bold;
            tr.FontFamily = Fonts.DigitFont;
            tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tr.Text = sDatetwo;
            tb.Inlines.Add(tr);

            tr = new Run();
            tr.FontSize = SmallFontSize2;
            tr.FontWeight = FontWeights.Bold;
            tr.FontFamily = Fonts.LabelFont;
            tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tr.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            tb.Inlines.Add(tr);

            tbRow.Children.Add(tb);
            // The legend block is right-aligned. Its "* " uses SymbolFont at SmallFontSize2 - 3,
            // the same font and size as the symbols in the date cells.
            tb = new TextBlock();
            tb.HorizontalAlignment = HorizontalAlignment.Right;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Margin = new Thickness(0, 0, 4, 0);
            Grid.SetRow(tb, JJ);
            Grid.SetColumn(tb, 8);
            Grid.SetColumnSpan(tb, 14);

            tr = new Run();
            tr.FontSize = SmallFontSize2 - 3;
            tr.FontWeight = FontWeights.Bold;
            tr.FontFamily = Fonts.SymbolFont;
            tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tr.Text = "* ";
            tb.Inlines.Add(tr);

            tr = new Run();
            tr.FontSize = SmallFontSize2;
            tr.FontWeight = FontWeights.Bold;
            tr.FontFamily = Fonts.LabelFont;
            tr.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tr.Text =  tstr;
            tb.Inlines.Add(tr);

            tbRow.Children.Add(tb);




            // Row 3 is the column header. The column 0 label wraps because that column is the
            // narrowest.
            tbRow.RowDefinitions.Add(new RowDefinition());
            JJ++;
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontWeight = FontWeights.Bold;
            tb.FontFamily = Fonts.LabelFont;
            tb.HorizontalAlignment = HorizontalAlignment.Center;
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            tb.TextWrapping = TextWrapping.Wrap;
            Grid.SetRow(tb, JJ);
            Grid.SetColumn(tb, 0);
            tb.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];  
            tbRow.Children.Add(tb);


            // Thirteen header cells take sign index (9 + y) mod 12 for y from 0 to 12, giving 9,
            // 10, 11, 0, 1, ... 8, 9. Index 9 appears at both ends. The data loop below walks
            // months in this same order.
            for (int y = 0; y < 13; y++)
            {
                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontWeight = FontWeights.Bold;
                tb.FontFamily = Fonts.LabelFont;
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, JJ);
                Grid.SetColumn(tb, y + 1);
                tb.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat(9 + y, 12)];
                tbRow.Children.Add(tb);
            }



            // Fifty year rows are added at once, at indices 4 through 53. The year-label loop and
            // the date loop then both place cells into these rows.
            int y1 = 50;
            for (int i = 0; i < y1; i++)
            {
                tbRow.RowDefinitions.Add(new RowDefinition());
            }

            int yr = 0;

            // Calculate the new Date


            DateTime dtTemp = new DateTime(dtPanch.Year - 1, dtPanch.Month, dtPanch.Day);
            // tpE is filled with each row's date below.
            DtType tpE = new DtType();

            // jk keeps the header row index (3) so the second pass can walk the same fifty rows
            // again.
            int jk = JJ;
            int e = -1;
            // First pass writes only the year labels into column 0. dtTemp starts a year before
            // StartYear, so the first AddYears gives StartYear at row 4 and the last gives
            // StartYear + 49 at row 53.
            for (int i = 0; i < y1; i++)
            {
                dtTemp = dtTemp.AddYears(1);
                JJ++;
                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.DigitFont;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, JJ);
                Grid.SetColumn(tb, 0);
                tb.HorizontalAlignment = HorizontalAlignment.Center;
                tb.VerticalAlignment = VerticalAlignment.Center;
                tb.Text = dtTemp.Year.ToString();
                tbRow.Children.Add(tb);

            }
            // dtTemp and JJ are rewound to the same starting point as the first pass, so each row
            // of dates matches its year label.
            e = 0;
            dtTemp = new DateTime(dtPanch.Year - 1, dtPanch.Month, dtPanch.Day);
            JJ = jk;

            Run tb1 = new Run();
            TextBlock tb2 = new TextBlock();
            // These initial keys are overwritten before any read, because each cell builds its own
            // column name from monthKeys.
            string key1 = "_0_K";
            string key2 = "_0_S";
           
            string[] x,x1;
            string MY = "";

            e = 9;
            for (int i = 0; i < y1; i++)
            {
                

                // Each year restarts at month index 9, the first header column. yr, the column
                // cursor, restarts at 0.
                e = 9;
                JJ++;
                yr = 0;
                dtTemp = dtTemp.AddYears(1);
                tpE.Day = dtTemp.Day;
                tpE.Month = dtTemp.Month;
                tpE.Year = dtTemp.Year;

                // rt and rt1 are fetched again for every year, giving two queries per row and one
                // hundred for the page.
                DataTable rt1, rt;


                // Whichever way isDelhi goes, rt holds the chosen city, whose dates are shown, and
                // rt1 the other city, used only for comparison. Only Rows[0] of each table is
                // read, and a year that either table lacks gets no dates.
                if (isDelhi == false)
                {
                    rt = DBModule.GetDataTable("Select * from Festival_Satyanarayan_Ujjain where year=" + dtTemp.Year, "LeoMaster", true);
                    rt1 = DBModule.GetDataTable("Select * from Festival_Satyanarayan_Delhi where year=" + dtTemp.Year, "LeoMaster", true);
                }
                else
                {
                    rt1 = DBModule.GetDataTable("Select * from Festival_Satyanarayan_Ujjain where year=" + dtTemp.Year, "LeoMaster", true);
                    rt = DBModule.GetDataTable("Select * from Festival_Satyanarayan_Delhi where year=" + dtTemp.Year, "LeoMaster", true);
                }

                // g is positive only when both cities have a row for this year. When g is 0,
                // neither the first cell nor the month loop runs, and every date column of the row
                // gets dashes from the fill loop below.
                int g = Math.Min(rt.Rows.Count, rt1.Rows.Count);
                int k = 9;
                if (g > 0)
                {
                    k = e;


                    // The first date column reads the column named monthKeys[9] + "_0". Unlike the
                    // month loop, this cell never looks for a second date.
                    key1 = monthKeys[k] + "_0";
                    x = rt.Rows[0][key1].ToString().Split(' ');
                    x1 = rt1.Rows[0][key1].ToString().Split(' ');


                    // A value counts as a date only when splitting on a space gives exactly two
                    // parts, a day number and a month word.
                    if (x.Length == 2)
                    {
                        if (x1.Length == 2)
                        {
                            // The day comes from Convert.ToInt32 and the month number from
                            // IndexOfMonth plus one, both in the row's year. A day that is not
                            // numeric, or not valid for that month, makes these calls throw.
                            DateTime Dt1 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x[1]) + 1, Convert.ToInt32(x[0]));
                            DateTime Dt2 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x1[1]) + 1, Convert.ToInt32(x1[0]));
                            MY = "";
                            // Dt1 is the chosen city's date and Dt2 the other's. Earlier gives
                            // ComparisonSymbols[0], later gives [1], and equal leaves MY empty. If
                            // the other city has no two-part date, MY is [1]. Example: Ujjain
                            // chosen, Ujjain 5 and Delhi 6 of the same month gives "+".
                            if (Dt1.CompareTo(Dt2) < 0) { MY = ComparisonSymbols[0]; }
                            else if (Dt1.CompareTo(Dt2) > 0) { MY = ComparisonSymbols[1]; }
                        }
                        else { MY = ComparisonSymbols[1]; }
                        yr++;
                        tb = new TextBlock();
                        // A cell is right-aligned with a one-unit right margin so the day and
                        // month sit against the column's right rule.
                        tb.HorizontalAlignment = HorizontalAlignment.Right;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        tb.Margin = new Thickness(0, 0, 1, 0);

                        tb1 = new Run();
                        tb1.FontFamily = Fonts.SymbolFont;
                        tb1.Text = MY;
                        // The symbol is three points smaller than SmallFontSize2, in SymbolFont,
                        // and goes before the day.
                        tb1.FontSize = SmallFontSize2 - 3;
                        tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(tb1);

                        tb1 = new Run();
                        tb1.FontFamily = Fonts.DigitFont;
                        tb1.Text = x[0] + " ";
                        tb1.FontSize = CellFontSize;
                        tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(tb1);

                        tb1 = new Run();
                        tb1.FontFamily = Fonts.MonthFont;
                        // The month word is shown through LookupMonthName rather than as stored,
                        // in MonthFont.
                        tb1.Text = LookupMonthName(x[1]);
                        tb1.FontSize = SmallFontSize2;
                        tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(tb1);


                        Grid.SetColumn(tb, yr);
                        Grid.SetRow(tb, JJ);

                        tbRow.Children.Add(tb);
                    }
                    else {
                        // A value that does not split into two parts still advances yr. The dashes
                        // keep the next months in their own columns.
                        yr++;
                        tb = new TextBlock();
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;

                        tb1 = new Run();
                        tb1.FontFamily = Fonts.DigitFont;
                        tb1.Text = "----";
                        tb1.FontSize = CellFontSize;
                        tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(tb1);

                        Grid.SetColumn(tb, yr);
                        Grid.SetRow(tb, JJ);

                        tbRow.Children.Add(tb);
                    }
                }

                // The month loop runs only when g > 0. e steps through 10, 11, 0, 1 ... 9 for j =
                // 1 to 12, matching header columns 2 to 13.
                for (int j = 1; g > 0 && j < 14; j++)
                {
                    // FloorRemainderFloat wraps the month index, so 11 + 1 becomes 0 and the walk
                    // continues into the next cycle.
                    e = (int)CalculationHelpers.FloorRemainderFloat(e + 1, 12);
                    k = e;
                    

                    // At j = 13, e is back at 10, so the loop stops there. Twelve cells plus the
                    // first make thirteen date columns.
                    if (e == 10 && j > 10) { break; }
                    // The second visit to index 9 (j = 12) reads the "1_0" and "1_1" columns. This
                    // keeps it apart from the "_0" column read for the first date cell.
                    if (e == 9) {
                        key1 = monthKeys[k]+ "1_0";
                        key2 = monthKeys[k] + "1_1"; }
                    else
                    {
                        key1 = monthKeys[k] + "_0";
                        key2 = monthKeys[k] + "_1";
                    }
                    x = rt.Rows[0][key1].ToString().Split(' ');
                    x1 = rt1.Rows[0][key1].ToString().Split(' ');

                    // A value is used only when it splits on a space into exactly two parts, the
                    // day and the month word. When it doesn't, its column shows dashes, so the
                    // later months keep their columns.
                    if (x.Length == 2)
                    {
                        // An empty key2 value means the month has one date, which is drawn exactly
                        // like the first cell. A non-empty value means the month has two dates,
                        // handled in the else branch.
                        if (rt.Rows[0][key2].ToString() == "")
                        {


                            if (x1.Length == 2)
                            {
                                DateTime Dt1 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x[1]) + 1, Convert.ToInt32(x[0]));
                                DateTime Dt2 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x1[1]) + 1, Convert.ToInt32(x1[0]));
                                MY = "";
                                if (Dt1.CompareTo(Dt2) < 0) { MY = ComparisonSymbols[0]; }
                                else if (Dt1.CompareTo(Dt2) > 0) { MY = ComparisonSymbols[1]; }
                            }
                            else { MY = ComparisonSymbols[1]; }

                            yr++;
                            tb = new TextBlock();
                            tb.HorizontalAlignment = HorizontalAlignment.Right;
                            tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Margin = new Thickness(0, 0, 1, 0);

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.SymbolFont;
                            tb1.Text = MY;
                            tb1.FontSize = SmallFontSize2 - 3;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb.Inlines.Add(tb1);

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.DigitFont;
                            tb1.Text = x[0] + " ";
                            tb1.FontSize = CellFontSize;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb.Inlines.Add(tb1);

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.MonthFont;
                            tb1.Text = LookupMonthName(x[1]);
                            tb1.FontSize = SmallFontSize2;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb.Inlines.Add(tb1);


                            Grid.SetColumn(tb, yr);
                            Grid.SetRow(tb, JJ);

                            tbRow.Children.Add(tb);


                        }
                        else
                        {
                            // With two dates, the key2 value is drawn first and the key1 value
                            // after a slash, each with its own comparison symbol from the matching
                            // column of the other city.
                            x = rt.Rows[0][key2].ToString().Split(' ');
                            x1 = rt1.Rows[0][key2].ToString().Split(' ');

                            if (x1.Length == 2)
                            {
                                DateTime Dt1 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x[1]) + 1, Convert.ToInt32(x[0]));
                                DateTime Dt2 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x1[1]) + 1, Convert.ToInt32(x1[0]));
                                MY = "";
                                if (Dt1.CompareTo(Dt2) < 0) { MY = ComparisonSymbols[0]; }
                                else if (Dt1.CompareTo(Dt2) > 0) { MY = ComparisonSymbols[1]; }
                            }
                            else { MY = ComparisonSymbols[1]; }









                            yr++;
                            // tb2 collects both dates on one line: symbol, day, month, then "/",
                            // symbol, day, month.
                            tb2= new TextBlock();
                            tb2.HorizontalAlignment = HorizontalAlignment.Left;
                            tb2.VerticalAlignment = VerticalAlignment.Center;

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.SymbolFont;
                            tb1.Text = MY;
                            tb1.FontSize = SmallFontSize2 - 3;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb2.Inlines.Add(tb1);

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.DigitFont;
                            tb1.Text = x[0];
                            tb1.FontSize = CellFontSize;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb2.Inlines.Add(tb1);

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.MonthFont;
                            tb1.Text = LookupMonthName(x[1]);
                            tb1.FontSize = SmallFontSize2;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb2.Inlines.Add(tb1);






                            // The key1 value is read again here because x and x1 were overwritten
                            // with the key2 values above.
                            x = rt.Rows[0][key1].ToString().Split(' ');
                            x1 = rt1.Rows[0][key1].ToString().Split(' ');

                            if (x1.Length == 2)
                            {
                                DateTime Dt1 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x[1]) + 1, Convert.ToInt32(x[0]));
                                DateTime Dt2 = new DateTime(Convert.ToInt32(dtTemp.Year), IndexOfMonth(x1[1]) + 1, Convert.ToInt32(x1[0]));
                                MY = "";
                                if (Dt1.CompareTo(Dt2) < 0) { MY = ComparisonSymbols[0]; }
                                else if (Dt1.CompareTo(Dt2) > 0) { MY = ComparisonSymbols[1]; }
                            }
                            else { MY = ComparisonSymbols[1]; }










                            // The two-date text is placed in a filling Viewbox so it is scaled
                            // into a single cell instead of widening the column. ChartType 0 adds
                            // 2 units above and below.
                            Viewbox viewbox1 = new Viewbox();
                            viewbox1.Stretch = Stretch.Fill;
                            if (ChartType == 0)
                            {
                                viewbox1.Margin = new Thickness(0, 2, 0, 2);
                            }

                            tb = new TextBlock();
                            tb.HorizontalAlignment = HorizontalAlignment.Right;
                            tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Margin = new Thickness(1, 0, 1, 0);
                            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);


                            tb1 = new Run();
                            tb1.FontFamily = Fonts.DigitFont;
                            tb1.Text = "/";
                            tb1.FontSize = CellFontSize;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            // The slash separates the key2 date from the key1 date in the same
                            // cell.
                            tb2.Inlines.Add(tb1);

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.SymbolFont;
                            tb1.Text = MY;
                            tb1.FontSize = SmallFontSize2 - 3;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb2.Inlines.Add(tb1);


                            tb1 = new Run();
                            tb1.FontFamily = Fonts.DigitFont;
                            tb1.Text = x[0];
                            tb1.FontSize = CellFontSize;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb2.Inlines.Add(tb1);

                            tb1 = new Run();
                            tb1.FontFamily = Fonts.MonthFont;
                            tb1.Text = LookupMonthName(x[1]);
                            tb1.FontSize = SmallFontSize2;
                            tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            tb2.Inlines.Add(tb1);



                            // The Viewbox owns tb2. It is then added as an inline of tb, which
                            // wraps it in an InlineUIContainer. tb is the element actually placed
                            // in the grid cell.
                            viewbox1.Child = tb2;

                            Grid.SetColumn(viewbox1, yr);
                            Grid.SetRow(viewbox1, JJ);

                            tb.Inlines.Add(viewbox1);

                            Grid.SetColumn(tb, yr);
                            Grid.SetRow(tb, JJ);




                            tbRow.Children.Add(tb);
                        }



                    }
                    else
                    {
                        // A key1 value that is not a two-part date gives dashes but still takes a
                        // column, so later months stay aligned under their headers.
                        yr++;
                        tb = new TextBlock();
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;

                        tb1 = new Run();
                        tb1.FontFamily = Fonts.DigitFont;
                        tb1.Text = "----";
                        tb1.FontSize = CellFontSize;
                        tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        tb.Inlines.Add(tb1);

                        Grid.SetColumn(tb, yr);
                        Grid.SetRow(tb, JJ);

                        tbRow.Children.Add(tb);
                    }
                }
                // This fills every column after yr up to 13 with dashes. When g > 0 the loops
                // above already reach column 13, so it matters for rows where either city had no
                // data, and there yr is 0 and all thirteen are filled.
                for (int j = yr + 1; j < 14; j++)
                {

                    tb = new TextBlock();
                    tb.HorizontalAlignment = HorizontalAlignment.Center;
                    tb.VerticalAlignment = VerticalAlignment.Center;

                    tb1 = new Run();
                    tb1.FontFamily = Fonts.DigitFont;
                    tb1.Text = "----";
                    tb1.FontSize = CellFontSize;
                    tb1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    tb.Inlines.Add(tb1);

                    Grid.SetColumn(tb, j);
                    Grid.SetRow(tb, JJ);

                    tbRow.Children.Add(tb);


                }


            }


            if (true)
            {

                // Rule under the city line (row 2), across all 14 columns.
                Border TableBorder = new Border();
                TableBorder.BorderThickness = new Thickness(0, 0, 0, 1.0);
                TableBorder.CornerRadius = new CornerRadius(cornerRadius);
                TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                TableBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                TableBorder.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(TableBorder, 2);


                Grid.SetColumn(TableBorder, 0);
                Grid.SetColumnSpan(TableBorder, 14);
                tbRow.Children.Add(TableBorder);


                // Rule under the header row (row 3), separating the sign names from the year rows.
                TableBorder = new Border();
                TableBorder.BorderThickness = new Thickness(0, 0, 0, 1.0);
                TableBorder.CornerRadius = new CornerRadius(cornerRadius);
                TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                TableBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                TableBorder.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(TableBorder, 3);


                Grid.SetColumn(TableBorder, 0);
                Grid.SetColumnSpan(TableBorder, 14);
                tbRow.Children.Add(TableBorder);
                // After the date loop, JJ is 53, so JJ / 5 is 10 and xRow runs 1 to 9. The thin
                // lines land at the top of rows 9, 14 ... 49, splitting the fifty years into
                // groups of five.
                for (int xRow = 1; xRow < (JJ / 5); xRow++)
                {
                    TableBorder = new Border();
                    TableBorder.BorderThickness = new Thickness(0, 0, 0, 0.5);
                    TableBorder.CornerRadius = new CornerRadius(cornerRadius);
                    TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
                    TableBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                    TableBorder.VerticalAlignment = VerticalAlignment.Top;

                    Grid.SetRow(TableBorder, xRow * 5 + 4);
                    Grid.SetColumn(TableBorder, 0);
                    Grid.SetColumnSpan(TableBorder, 14);

                    tbRow.Children.Add(TableBorder);
                }
                int[] Colx;
                //********************* Border Column ********************

                Colx = new int[] { 0 };


                // Column 0 gets a full-weight right edge separating the year labels from the
                // dates. Like the other vertical rules, it starts at the header row, leaving the
                // title and city line without rules.
                foreach (int Xi in Colx)
                {
                    TableBorder = new Border();
                    TableBorder.BorderThickness = new Thickness(1, 0, 0, 0);
                    TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    TableBorder.HorizontalAlignment = HorizontalAlignment.Right;
                    TableBorder.VerticalAlignment = VerticalAlignment.Stretch;

                    Grid.SetRow(TableBorder, 3);
                    Grid.SetColumn(TableBorder, Xi);
                    Grid.SetRowSpan(TableBorder, JJ+1);
                    tbRow.Children.Add(TableBorder);
                }


                // Columns 1 to 12 get half-weight right edges. The right edge of column 13 is the
                // table's outer edge and is drawn only when frameOnly is false.
                Colx = new int[] { 1,2,3,4,5,6,7,8,9,10,11,12 };


                foreach (int Xi in Colx)
                {
                    TableBorder = new Border();
                    TableBorder.BorderThickness = new Thickness(0.5, 0, 0, 0);
                    TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    TableBorder.HorizontalAlignment = HorizontalAlignment.Right;
                    TableBorder.VerticalAlignment = VerticalAlignment.Stretch;

                    Grid.SetRow(TableBorder, 3);
                    Grid.SetColumn(TableBorder, Xi);
                    Grid.SetRowSpan(TableBorder, JJ);
                    tbRow.Children.Add(TableBorder);
                }
                // Without frameOnly, the outer right, left and bottom edges are drawn as grid
                // borders. With frameOnly, the surrounding Border draws a full frame instead.
                if (!frameOnly)
                {

                    TableBorder = new Border();
                    TableBorder.BorderThickness = new Thickness(1, 0, 0, 0);
                    TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    TableBorder.HorizontalAlignment = HorizontalAlignment.Right;
                    TableBorder.VerticalAlignment = VerticalAlignment.Stretch;

                    Grid.SetRow(TableBorder, 3);
                    Grid.SetColumn(TableBorder, 13);
                    Grid.SetRowSpan(TableBorder, JJ + 1);
                    tbRow.Children.Add(TableBorder);



                    TableBorder = new Border();
                    TableBorder.BorderThickness = new Thickness(1, 0, 0, 0);
                    TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    TableBorder.HorizontalAlignment = HorizontalAlignment.Left;
                    TableBorder.VerticalAlignment = VerticalAlignment.Stretch;

                    Grid.SetRow(TableBorder, 3);
                    Grid.SetColumn(TableBorder, 0);
                    Grid.SetRowSpan(TableBorder, JJ + 1);
                    tbRow.Children.Add(TableBorder);

                    TableBorder = new Border();
                    TableBorder.BorderThickness = new Thickness(0, 0, 0, 1.0);
                    TableBorder.CornerRadius = new CornerRadius(cornerRadius);
                    TableBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                    TableBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                    TableBorder.VerticalAlignment = VerticalAlignment.Bottom;
                    // Closing rule under the last year row, at index JJ (53).
                    Grid.SetRow(TableBorder, JJ);


                    Grid.SetColumn(TableBorder, 0);
                    Grid.SetColumnSpan(TableBorder, 14);
                    tbRow.Children.Add(TableBorder);


                }
            }
            Border border = new Border();


            // The frame is set only when frameOnly is true. Otherwise the Border keeps its default
            // of no thickness.
            if (frameOnly)
            {
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.CornerRadius = new CornerRadius(cornerRadius);
            }


            int columnCount = 14;


            // AddRangeRowRules receives the grid, start row 2, columnCount + 1 and the last row
            // index JJ.
            AddRangeRowRules(ref tbRow, 2, columnCount + 1, JJ);


            int ruleRow = 1;


            // AddVerticalRulesAt receives the grid, row 1 and columns 0, 2 and 4, again bounded by
            // JJ.
            AddVerticalRulesAt(ref tbRow, ruleRow, new int[] { 0, 2, 4 }, JJ);


            // Nesting order matters: the grid sits inside the Border, the Border inside the
            // filling Viewbox, and the Viewbox inside the margin grid. Scaling therefore applies
            // to the table and its frame together.
            border.Child = tbRow;


            viewPB.Child = border;


            tbRowPB.Children.Add(viewPB);


            // Adding tbRowPB to Page is what puts the finished table on the page started by
            // StartPage.
            Page.Children.Add(tbRowPB);


        }
        

    }

}

/*
 * Builds one printed page holding an ascendant table for a single latitude. BuildTablePage3 sizes
 * fonts from the page scale and lays out a seven-column WPF Grid with a title and a subtitle. It
 * asks DallaRa.Panchang for two value arrays and fills columns 1 to 6 with 24 blocks of eight rows
 * each. While it runs it swaps in a temporary ayanamsa option and a temporary global ActiveSet,
 * and on exit it restores only the ayanamsa. The grid is wrapped in a Border, a Viewbox and a
 * margin grid, and is then appended to Page.Children.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Renders the table page into Page. X and Y are converted through ScaleHorizontal and
        /// ScaleVertical, while RightMargin and BottomMargin go straight into the outer margin.
        /// MyPageWidth and MyPageHeight set both the scale and the grid size.
        /// </summary>
        void BuildTablePage3(double X, double RightMargin, double Y, double BottomMargin, double MyPageWidth, double MyPageHeight)
        {
            // These copies keep the caller's margins under separate names for the Thickness built
            // further down.
            double OriX, OriRight, OriBottom;
            OriX = X;
            OriRight = RightMargin;
            OriBottom = BottomMargin;
            // StartPage and ComputeScale run before ScaleHorizontal, ScaleVertical, ScaleX or
            // ScaleY are read, so every size below is based on this page's dimensions.
            StartPage();
            BaseOffset = 0;
            ComputeScale(MyPageWidth, MyPageHeight);
            double X1 = ScaleHorizontal(OriX);
            double Y1 = ScaleVertical(Y);
            // The zoom used for fonts is capped at ScaleY, but the column widths below still scale
            // by the uncapped ScaleX.
            double dblZoom = ScaleX;
            if (dblZoom > ScaleY)
                dblZoom = ScaleY;
            // Chart types 0 and 11 share one set of size offsets, and every other type gets larger
            // offsets. The (int) cast truncates, so with BaseSize 10, Padding 0 and dblZoom 1.5,
            // SmallFontSize2 is (int)(15 × 1.5) = 22 on the first branch and (int)(13 × 1.5) = 19
            // on the else branch.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * dblZoom);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * dblZoom);
                // On this branch TitleFontSize2 is derived from TitleBaseSize, while the else
                // branch derives it from BaseSize.
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * dblZoom);
                CellFontSize = (int)((BaseSize + 1 + Padding) * dblZoom);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * dblZoom);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * dblZoom);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * dblZoom);
                CellFontSize = (int)((BaseSize + 3 + Padding) * dblZoom);
            }
            CalculationHelpers widthFormat = new CalculationHelpers();
            Grid grPrintT = new Grid();
            // The table grid and the outer grid use the same WidthScale and HeightScale product,
            // and the Viewbox then stretches the table to fit.
            grPrintT.Width = MyPageWidth * WidthScale;
            grPrintT.Height = MyPageHeight * HeightScale;
            // Column 0 is the narrow label column (40 units), and columns 1 to 6 each hold one
            // vertical run of the table (100 units each). The total is 640 × ScaleX, and every
            // ColumnSpan of 7 below relies on this count.
            ColumnDefinition blankColumn = new ColumnDefinition();
            blankColumn.Width = new GridLength(40 * ScaleX);
            grPrintT.ColumnDefinitions.Add(blankColumn);
            blankColumn = new ColumnDefinition();
            blankColumn.Width = new GridLength(100 * ScaleX);
            grPrintT.ColumnDefinitions.Add(blankColumn);
            blankColumn = new ColumnDefinition();
            blankColumn.Width = new GridLength(100 * ScaleX);
            grPrintT.ColumnDefinitions.Add(blankColumn);
            blankColumn = new ColumnDefinition();
            blankColumn.Width = new GridLength(100 * ScaleX);
            grPrintT.ColumnDefinitions.Add(blankColumn);
            blankColumn = new ColumnDefinition();
            blankColumn.Width = new GridLength(100 * ScaleX);
            grPrintT.ColumnDefinitions.Add(blankColumn);
            blankColumn = new ColumnDefinition();
            blankColumn.Width = new GridLength(100 * ScaleX);
            grPrintT.ColumnDefinitions.Add(blankColumn);
            blankColumn = new ColumnDefinition();
            blankColumn.Width = new GridLength(100 * ScaleX);
            grPrintT.ColumnDefinitions.Add(blankColumn);
            TextBlock txbTitle;
            // intRow starts at -1 so that the first increment lands on row 0. From then on it
            // always names the last row that has been added or used.
            int intRow = -1;
            Grid gridvb1 = new Grid();
            gridvb1.RowDefinitions.Add(new RowDefinition());
            gridvb1.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vbox1 = new Viewbox();
            // Left and top go through ScaleHorizontal/ScaleVertical, while the right and bottom margins are used
            // exactly as passed in.
            gridvb1.Margin = new Thickness(X1, Y1, OriRight, OriBottom);
            // Setting Stretch.Fill on the Viewbox scales width and height independently, so the
            // table fills this box even if that changes its aspect ratio.
            gridvb1.Width = MyPageWidth * WidthScale;
            gridvb1.Height = MyPageHeight * HeightScale;
            gridvb1.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbox1, 0);
            Grid.SetColumn(vbox1, 0);
            vbox1.HorizontalAlignment = HorizontalAlignment.Left;
            vbox1.Stretch = Stretch.Fill;
            string[] strChartName;
            string[] strGender;
            string strLbl = "";
            // Latitudes, strChartName, strLabel and strGender are one-element arrays, and the i
            // loop below runs exactly once over them. The title run shows strChartName, and the
            // latitude actually used for the calculation comes from Latitudes.
            Latitudes = new string[1];
            Latitudes[0] = "26:27N";
            strChartName = new string[1];
            strChartName[0] = "26:27";
            string[] strLabel = new string[1];
            strLabel[0] = "";
            strGender = new string[1];
            strGender[0] = "";
            strLbl = "";
            // Only ChartType 0 gets these English strings. Every other type, 11 included, gets the
            // else-branch strings, which are written for one of the special text font families.
            if (ChartType == 0)
            {
                strLbl = "Ascendent Table- Based on Sidereal Time";
                strLabel[0] = "(Gwalior 26:14, Muzaffarpur 26:07, Rae Bareli 26:16)";
                strGender[0] = "Kanpur, Ajmer";
            }
            else
            {
                strLbl = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                strLabel[0] = "¼Xokfy;j 26%14] eqt¶Qjiqj 26%07] jk;cjsyh 26%16½";
                strGender[0] = "dkuiqj] vtesj";
            }

            // Two star-sized rows (rows 0 and 1) are added for the main title, which spans both of
            // them and all seven columns.
            grPrintT.RowDefinitions.Add(new RowDefinition());
            intRow++;
            grPrintT.RowDefinitions.Add(new RowDefinition());
            intRow++;

            txbTitle = new TextBlock();
            txbTitle.FontSize = TitleFontSize;
            txbTitle.FontFamily = Fonts.TextFamily08;
            txbTitle.FontWeight = FontWeights.Bold;
            txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Grid.SetRow(txbTitle, intRow - 1);
            Grid.SetRowSpan(txbTitle, 2);
            Grid.SetColumn(txbTitle, 0);
            Grid.SetColumnSpan(txbTitle, 7);
            txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
            txbTitle.VerticalAlignment = VerticalAlignment.Center;
            txbTitle.Text = strLbl;

            grPrintT.Children.Add(txbTitle);

            int intIT = 0;
            int intRowStart = 0;
            // Astronomy is a field that is created lazily and then reused by later calls. The
            // other DallaRa objects are local to this page.
            DallaRa.Panchang objLeoPanchang = new DallaRa.Panchang();
            DallaRa.DtType objDt = new DallaRa.DtType();
            DallaRa.SetClass objSet = new DallaRa.SetClass();
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            DallaRa.TmType objTime = new DallaRa.TmType();
            // The current ayanamsa index is saved and index 7 is forced for the calculations on
            // this page. The saved value is written back as the method's last statement.
            byte bytOptAyaOld = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            for (int i = 0; i < 1; i++)
            {
                // Rows 2 and 3 get a fixed height of 16 × ScaleY for the subtitle. Every other row
                // keeps the default star height, so rows 0, 1 and the 32 table rows share whatever
                // height is left equally.
                grPrintT.RowDefinitions.Add(new RowDefinition());
                intRow++;
                grPrintT.RowDefinitions[intRow].Height = new GridLength(16 * ScaleY);
                grPrintT.RowDefinitions.Add(new RowDefinition());
                intRow++;
                grPrintT.RowDefinitions[intRow].Height = new GridLength(16 * ScaleY);

                txbTitle = new TextBlock();
                txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                Grid.SetRow(txbTitle, intRow - 1);
                Grid.SetRowSpan(txbTitle, 2);
                Grid.SetColumn(txbTitle, 0);
                Grid.SetColumnSpan(txbTitle, 7);
                txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
                txbTitle.VerticalAlignment = VerticalAlignment.Center;
                Run myrun1 = new Run();
                // The subtitle is assembled from Runs: segment 7 of the lBirthDetails resource,
                // then the chart name, then the direction word, then the optional strGender and
                // strLabel parts.
                myrun1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                myrun1.FontFamily = Fonts.TextFamily11;
                myrun1.FontSize = TitleFontSize2;
                myrun1.FontWeight = FontWeights.Bold;
                txbTitle.Inlines.Add(myrun1);
                myrun1 = new Run();
                myrun1.Text = " " + strChartName[i] + " ";
                myrun1.FontFamily = Fonts.TextFamily25;
                // Chart types 0 and 11 show the chart-name run at full TitleFontSize2, and all
                // other types show it 4 points smaller.
                if (ChartType == 0 || ChartType == 11)
                    myrun1.FontSize = TitleFontSize2;
                else
                    myrun1.FontSize = TitleFontSize2 - 4;
                myrun1.FontWeight = FontWeights.Bold;
                txbTitle.Inlines.Add(myrun1);
                myrun1 = new Run();
                // The direction is read from the table's own latitude.
                objSet.Latitude.StrToLatLongType(Latitudes[i]);
                myrun1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(objSet.Latitude.Direction)];
                myrun1.FontFamily = Fonts.TextFamily11;
                myrun1.FontSize = TitleFontSize2;
                myrun1.FontWeight = FontWeights.Bold;
                txbTitle.Inlines.Add(myrun1);
                // Empty entries are skipped entirely, so neither the separator nor the leading
                // space appears on its own.
                if (strGender[i] != "")
                {
                    myrun1 = new Run();
                    myrun1.Text = separatorText + " " + strGender[i];
                    myrun1.FontFamily = Fonts.TextFamily11;
                    myrun1.FontSize = TitleFontSize2;
                    myrun1.FontWeight = FontWeights.Bold;
                    txbTitle.Inlines.Add(myrun1);
                }
                if (strLabel[i] != "")
                {
                    myrun1 = new Run();
                    myrun1.Text = " " + strLabel[i];
                    myrun1.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                        myrun1.FontSize = SmallFontSize2 - 1;
                    else
                        myrun1.FontSize = SmallFontSize2 + 1;
                    txbTitle.Inlines.Add(myrun1);
                }
                
                grPrintT.Children.Add(txbTitle);

                Border objBorder1 = new Border();
                // A childless Border with only a top thickness and bottom alignment collapses to a
                // 0.25-thick hairline. Here that line runs along the bottom of row 3, under the
                // subtitle.
                objBorder1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                objBorder1.CornerRadius = new CornerRadius(BorderRadius);
                objBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                objBorder1.HorizontalAlignment = HorizontalAlignment.Stretch;
                objBorder1.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(objBorder1, intRow);
                Grid.SetColumn(objBorder1, 0);
                Grid.SetColumnSpan(objBorder1, 7);
                grPrintT.Children.Add(objBorder1);

                // strRow supplies the three unit labels for the unit row in the non-zero ChartType
                // branch.
                string[] strRow = { "jk", "d", "fo" };
                // The 32 rows cover four blocks of eight rows each (one hour row, one unit row and
                // six value rows), filling rows 4 to 35.
                for (int i2 = 0; i2 < 32; i2++)
                    grPrintT.RowDefinitions.Add(new RowDefinition());

                #region Header Row Drawing
                intRow++;
                // intRowStart (4) is the top of the table body. Each column restarts from it, and
                // the vertical rules span from it.
                intRowStart = intRow;

                txbTitle = new TextBlock();
                txbTitle.FontSize = SmallFontSize2;
                txbTitle.FontFamily = Fonts.TextFamily06;
                txbTitle.FontWeight = FontWeights.Bold;
                txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                Grid.SetRow(txbTitle, intRow);
                Grid.SetColumn(txbTitle, 0);
                txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
                txbTitle.VerticalAlignment = VerticalAlignment.Center;
                // Row 4 of column 0 holds a heading taken from segment 1 of the PanchHMS resource,
                // level with the first hour cell of each column.
                txbTitle.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grPrintT.Children.Add(txbTitle);
                #endregion Header Row Drawing

                // tmpSC is a throwaway chart set. Its latitude is first parsed from a fixed string
                // and then overwritten by Latitudes[i] at the end, so the table latitude is the
                // one that counts.
                DallaRa.SetClass tmpSC = new DallaRa.SetClass();
                tmpSC.DOB.StrToDtType("01/01/2001");
                tmpSC.TOB.StrToTmType("00:00:00");
                tmpSC.Latitude.StrToLatLongType("00:00N");
                tmpSC.Longitude.StrToLatLongType("82:30E");
                tmpSC.Zone.StrToLatLongType("82:30E");
                tmpSC.City = "Delhi";
                tmpSC.Country = "India";
                tmpSC.TCor = 0;
                tmpSC.Latitude.StrToLatLongType(Latitudes[i]);

                // The global ActiveSet is replaced by tmpSC before SetAstroData and the table
                // call, so both run with it in place. This method does not put the previous set
                // back.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = tmpSC;
                Astronomy.SetAstroData();
                // objDt receives the date by a string round trip through DateToStr and
                // StrToDtType, not by sharing tmpSC.DOB.
                objDt.StrToDtType(tmpSC.DOB.DateToStr());

                double[] arrAscTime = null, arrAscArc = null;
                // The code reads arrAscTime at indices 0, 6, …, 138 and arrAscArc at indices 0 to
                // 143. Both arrays therefore need at least 139 and 144 entries for the 24 blocks.
                objLeoPanchang.CallAscTableReportForPrint(objDt, out arrAscTime, out arrAscArc);
                // intIT is one running index over both arrays. It advances only inside the
                // six-value loop, so the hour cell of each block reads arrAscTime at the block's
                // first index.
                intIT = 0;
                // Values fill down a column before moving right. In column ii, block ii2 starts at
                // intIT = ((ii − 1) × 4 + ii2) × 6, so ii = 2 and ii2 = 1 read arrAscTime[30] and
                // arrAscArc[30..35].
                for (int ii = 1; ii < 7; ii++)
                {
                    // Each column restarts at row 4, so its four blocks sit on rows 4, 12, 20 and
                    // 28.
                    intRow = intRowStart;
                    for (int ii2 = 0; ii2 < 4; ii2++)
                    {
                        txbTitle = new TextBlock();
                        txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        Grid.SetRow(txbTitle, intRow);
                        Grid.SetColumn(txbTitle, ii);
                        txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
                        txbTitle.VerticalAlignment = VerticalAlignment.Center;
                        // The time is formatted, parsed back into objTime, and only its Hour is
                        // shown. The minutes and seconds of the formatted string never reach the
                        // cell.
                        strLbl = widthFormat.FormatMinuteSecondRounded(arrAscTime[intIT]);
                        objTime.StrToTmType(strLbl);
                        myrun1 = new Run(objTime.Hour.ToString() + " ");
                        myrun1.FontSize = CellFontSize;
                        myrun1.FontWeight = FontWeights.Bold;
                        myrun1.FontFamily = Fonts.TextFamily25;
                        txbTitle.Inlines.Add(myrun1);
                        myrun1 = new Run();
                        myrun1.Text = TimeUnitLabels[0];
                        myrun1.FontSize = SmallFontSize2;
                        myrun1.FontWeight = FontWeights.Bold;
                        myrun1.FontFamily = Fonts.TextFamily05;
                        txbTitle.Inlines.Add(myrun1);

                        grPrintT.Children.Add(txbTitle);

                        // Two hairlines frame each hour row, one along its top and one along its
                        // bottom, and both span all seven columns.
                        Border objBorder2 = new Border();
                        objBorder2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        objBorder2.CornerRadius = new CornerRadius(BorderRadius);
                        objBorder2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        objBorder2.HorizontalAlignment = HorizontalAlignment.Stretch;
                        objBorder2.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(objBorder2, intRow);
                        Grid.SetColumn(objBorder2, 0);
                        Grid.SetColumnSpan(objBorder2, 7);
                        grPrintT.Children.Add(objBorder2);

                        Border objBorder3 = new Border();
                        objBorder3.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        objBorder3.CornerRadius = new CornerRadius(BorderRadius);
                        objBorder3.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        objBorder3.HorizontalAlignment = HorizontalAlignment.Stretch;
                        objBorder3.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(objBorder3, intRow);
                        Grid.SetColumn(objBorder3, 0);
                        Grid.SetColumnSpan(objBorder3, 7);
                        grPrintT.Children.Add(objBorder3);

                        // The row after the hour row holds the unit labels for the six values
                        // beneath it. Only ChartType 0 takes the first branch, so type 11 gets the
                        // strRow labels.
                        intRow++;
                        if (ChartType == 0)
                        {
                            #region Mean Table Row 1
                            txbTitle = new TextBlock();
                            txbTitle.FontSize = CellFontSize;
                            txbTitle.FontFamily = Fonts.TextFamily25;
                            txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                            Grid.SetRow(txbTitle, intRow);
                            Grid.SetColumn(txbTitle, ii);
                            txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
                            txbTitle.VerticalAlignment = VerticalAlignment.Center;
                            myrun1 = new Run("s  :  ");
                            myrun1.BaselineAlignment = BaselineAlignment.Center;
                            myrun1.FontSize = CellFontSize;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily25;
                            txbTitle.Inlines.Add(myrun1);
                            // These marks are drawn as superscripts at half of CellFontSize,
                            // between the baseline-centred separators.
                            myrun1 = new Run("o");
                            myrun1.BaselineAlignment = BaselineAlignment.Superscript;
                            myrun1.FontSize = CellFontSize * 0.5;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily25;
                            txbTitle.Inlines.Add(myrun1);
                            myrun1 = new Run("  :  ");
                            myrun1.BaselineAlignment = BaselineAlignment.Center;
                            myrun1.FontSize = CellFontSize;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily25;
                            txbTitle.Inlines.Add(myrun1);
                            myrun1 = new Run("'");
                            myrun1.BaselineAlignment = BaselineAlignment.Superscript;
                            myrun1.FontSize = CellFontSize * 0.5;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily25;
                            txbTitle.Inlines.Add(myrun1);

                            grPrintT.Children.Add(txbTitle);
                            #endregion Mean Table Row 1
                        }
                        else
                        {
                            #region Sidereal Table Row 1
                            txbTitle = new TextBlock();
                            txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                            Grid.SetRow(txbTitle, intRow);
                            Grid.SetColumn(txbTitle, ii);
                            txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
                            txbTitle.VerticalAlignment = VerticalAlignment.Center;
                            myrun1 = new Run();
                            myrun1.Text = strRow[0];
                            myrun1.FontSize = SmallFontSize2 - 1;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily06;
                            txbTitle.Inlines.Add(myrun1);
                            myrun1 = new Run(" : ");
                            myrun1.FontSize = CellFontSize - 1;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily25;
                            txbTitle.Inlines.Add(myrun1);
                            myrun1 = new Run();
                            myrun1.Text = strRow[1];
                            myrun1.FontSize = SmallFontSize2 - 1;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily06;
                            txbTitle.Inlines.Add(myrun1);
                            myrun1 = new Run(" : ");
                            myrun1.FontSize = CellFontSize - 1;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily25;
                            txbTitle.Inlines.Add(myrun1);
                            myrun1 = new Run();
                            myrun1.Text = strRow[2];
                            myrun1.FontSize = SmallFontSize2 - 1;
                            myrun1.FontWeight = FontWeights.Bold;
                            myrun1.FontFamily = Fonts.TextFamily06;
                            txbTitle.Inlines.Add(myrun1);
                            grPrintT.Children.Add(txbTitle);
                            #endregion Sidereal Table Row 1
                        }
                        // Six value rows follow the unit row. The row index moves forward before
                        // each value, so for the first block the values land on rows 6 to 11.
                        for (int i3 = 0; i3 < 6; i3++)
                        {
                            intRow++;
                            // The minute labels in column 0 are written only while column 1 is
                            // being filled, so they appear once per block rather than six times.
                            if (ii == 1)
                            {
                                #region Mean Table Minute Row
                                txbTitle = new TextBlock();
                                txbTitle.FontSize = CellFontSize;
                                txbTitle.FontFamily = Fonts.TextFamily25;
                                txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

                                Grid.SetRow(txbTitle, intRow);
                                Grid.SetColumn(txbTitle, 0);
                                txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
                                txbTitle.VerticalAlignment = VerticalAlignment.Center;
                                // The D2 format pads the step to two digits: i3 = 0 gives "00",
                                // and i3 = 5 gives "50".
                                txbTitle.Text = string.Format("{0:D2}", i3 * 10);

                                grPrintT.Children.Add(txbTitle);
                                #endregion Mean Table Minute Row
                            }
                            // Each value cell consumes one arrAscArc entry and advances intIT.
                            // Across six columns × four blocks × six rows, that is 144 values.
                            strLbl = widthFormat.FormatZodiacPosition(arrAscArc[intIT]);
                            intIT++;

                            txbTitle = new TextBlock();
                            txbTitle.FontSize = CellFontSize;
                            txbTitle.FontFamily = Fonts.TextFamily25;
                            txbTitle.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                            Grid.SetRow(txbTitle, intRow);
                            Grid.SetColumn(txbTitle, ii);
                            txbTitle.HorizontalAlignment = HorizontalAlignment.Center;
                            txbTitle.VerticalAlignment = VerticalAlignment.Center;
                            txbTitle.Text = strLbl;

                            grPrintT.Children.Add(txbTitle);
                        }
                        // This skips past the last value row so that the next block's hour row
                        // begins on a fresh row: 4 → 12 → 20 → 28, and 36 after the final block.
                        intRow++;
                    }
                    // The rule on the right edge of column 0 is added once, during the first
                    // column, with the same span as the column rules.
                    if (ii == 1)
                    {
                        Border objBorder4 = new Border();
                        objBorder4.BorderThickness = new Thickness(0.25, 0.00, 0, 0);
                        objBorder4.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        objBorder4.HorizontalAlignment = HorizontalAlignment.Right;
                        objBorder4.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(objBorder4, intRowStart);
                        Grid.SetColumn(objBorder4, 0);
                        // By this point intRow is 36 and intRowStart is 4, so the span is 32 rows
                        // and covers the whole table body.
                        Grid.SetRowSpan(objBorder4, intRow - intRowStart);
                        grPrintT.Children.Add(objBorder4);
                    }
                    // Each column from 1 to 6 gets a rule along its right edge, which produces the
                    // vertical dividers between the runs of values.
                    Border objBorder = new Border();
                    objBorder.BorderThickness = new Thickness(0.25, 0.00, 0, 0);
                    objBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    objBorder.HorizontalAlignment = HorizontalAlignment.Right;
                    objBorder.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(objBorder, intRowStart);
                    Grid.SetColumn(objBorder, ii);
                    Grid.SetRowSpan(objBorder, intRow - intRowStart);
                    grPrintT.Children.Add(objBorder);
                }
            }
            // A 0.5-thick rule goes along the top of row 2, above the subtitle, spanning all
            // columns.
            Border obBorder = new Border();
            obBorder.BorderThickness = new Thickness(0, 0.5, 0, 0);
            obBorder.CornerRadius = new CornerRadius(BorderRadius);
            obBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            obBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            obBorder.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(obBorder, 2);
            Grid.SetColumn(obBorder, 0);
            Grid.SetColumnSpan(obBorder, 7);
            grPrintT.Children.Add(obBorder);

            Border objBorder5 = new Border();
            objBorder5.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            objBorder5.CornerRadius = new CornerRadius(BorderRadius);
            objBorder5.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            objBorder5.HorizontalAlignment = HorizontalAlignment.Stretch;
            objBorder5.VerticalAlignment = VerticalAlignment.Bottom;
            // Its row index is taken from the final intRow plus one (37 after the trace above). It
            // draws a top and a bottom line across all seven columns.
            Grid.SetRow(objBorder5, intRow + 1);
            Grid.SetColumn(objBorder5, 0);
            Grid.SetColumnSpan(objBorder5, 7);
            grPrintT.Children.Add(objBorder5);


            // When BordersEnabled is true, the outer Border draws the full box. Otherwise only these side
            // rules frame the table.
            if (!BordersEnabled)
            {
                // A left and a right rule start at row 2 and reach down through the table using
                // the final row count. Their position comes from their alignment within the
                // assigned column.
                Border obBorder6 = new Border();
                obBorder6.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                obBorder6.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                obBorder6.HorizontalAlignment = HorizontalAlignment.Left;
                obBorder6.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(obBorder6, 2);
                Grid.SetColumn(obBorder6, 0);
                Grid.SetRowSpan(obBorder6, intRow + 1);
                grPrintT.Children.Add(obBorder6);

                Border objBorder7 = new Border();
                objBorder7.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                objBorder7.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                objBorder7.HorizontalAlignment = HorizontalAlignment.Right;
                objBorder7.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(objBorder7, 2);
                Grid.SetColumn(objBorder7, 14);
                Grid.SetRowSpan(objBorder7, intRow + 1);
                grPrintT.Children.Add(objBorder7);
            }

            // The Border always wraps the grid. It only gets thickness and corners when BordersEnabled is
            // true.
            Border objBorder0 = new Border();
            if (BordersEnabled)
            {
                objBorder0.BorderThickness = new Thickness(1, 1, 1, 1);
                objBorder0.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                objBorder0.CornerRadius = new CornerRadius(BorderRadius);
            }
            // intHeadRow1 is fixed at 9 rather than derived from intRowStart, and the helper
            // arguments are literal, so these rules will not follow the table if its rows are
            // moved.
            int intHeadRow1 = 9;
            AddVerticalRules(ref grPrintT, 4, intRow + 1, intHeadRow1);
            AddRowRules(ref grPrintT, new int[] { 1, 2, 3 }, intHeadRow1 + 1, 3);
            AddRangeRowRules(ref grPrintT, 5, intHeadRow1 + 1, intRow);
            AddVerticalRulesAt(ref grPrintT, 3, new int[] { 17, 20, 23 }, 1);

            // The tree is nested here: the table grid sits in the outer Border, the Border in the
            // Viewbox, the Viewbox in the margin grid, and the margin grid on Page.
            objBorder0.Child = grPrintT;
            vbox1.Child = objBorder0;
            gridvb1.Children.Add(vbox1);
            Page.Children.Add(gridvb1);

            // The saved ayanamsa index goes back only on this normal path out of the method, after
            // all calculations that needed index 7 have finished.
            GlobalFunction.OptAyanamsaIndex = bytOptAyaOld;
        }
    }
}

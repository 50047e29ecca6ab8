/*
 * Builds one printed page holding an ascendant table for two fixed latitudes, as a WPF Grid placed
 * inside a Border, a Viewbox and an outer margin grid. DrawTable starts the page and derives the
 * scale and font sizes. For each latitude it then writes a heading, a column-header row and 28
 * data rows, filled from the GMST and LMST arrays that Panchang.CallAscTableReportForPrint
 * returns. Before each computation it replaces GlobalFunction.ActiveSet and calls
 * Astronomy.SetAstroData. It sets GlobalFunction.OptAyanamsaIndex for the whole run and puts it
 * back at the end. Rules and borders are added last, and the finished grid is added to Page.
 */
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using DallaRa;
using System.Resources;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Draws the whole table in one call. xShiftInches and yShiftInches go through
        /// ScaleHorizontal and ScaleVertical, while rightMargin and bottomMargin are used as given
        /// in the outer margin. chartWidth and chartHeight are passed to ComputeScale and,
        /// multiplied by WidthScale and HeightScale, set the size of both grids.
        /// </summary>
        private void DrawTable(double xShiftInches, double rightMargin, double yShiftInches,
            double bottomMargin, double chartWidth, double chartHeight)
        {
            double hLeft;
            double vTop;
            double dividend;
            int firstRow;
            int column;
            int sRow;
            string tStr;

            // ComputeScale is called before ScaleHorizontal, ScaleVertical, ScaleX or ScaleY is
            // used, and each of these is read only after this point.
            StartPage();
            BaseOffset = 0;
            ComputeScale(chartWidth, chartHeight);

            hLeft = ScaleHorizontal(xShiftInches);
            vTop = ScaleVertical(yShiftInches);

            // The fonts scale by the smaller of ScaleX and ScaleY, so text never grows past the
            // tighter of the two factors. Column widths below use ScaleX alone.
            dividend = ScaleX;
            // Example: with ScaleX 1.2 and ScaleY 0.9, dividend ends as 0.9. With equal scales it
            // keeps ScaleX.
            if (ScaleX > ScaleY)
            {
                dividend = ScaleY;
            }

            // ChartType 0 and 11 share the else branch, and every other type takes this one. The
            // (int) cast truncates. For example, a base of 12 times a dividend of 0.9 gives 10.8,
            // which becomes font size 10.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * dividend);
                TitleFontSize = (int)((TitleFontBase + Padding) * dividend);
                TitleFontSize2 = (int)((TitleBaseSize - 2 + Padding) * dividend);
                CellFontSize = (int)((ValueBaseSize + Padding) * dividend);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * dividend);
                TitleFontSize = (int)((HeaderFontBase + Padding) * dividend);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * dividend);
                CellFontSize = (int)((ValueBaseSize + Padding) * dividend);
            }

            // This one formatter turns both the GMST hour values and the LMST cell values into the
            // strings shown below.
            CalculationHelpers formatter = new CalculationHelpers();

            System.Windows.Controls.Grid grdTable = new System.Windows.Controls.Grid();
            grdTable.Width = chartWidth * WidthScale;
            grdTable.Height = chartHeight * HeightScale;

            // There is one narrow label column of 40 units and six value columns of 100 units
            // each, all scaled by ScaleX. Every span of 7 below covers exactly these seven columns.
            grdTable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(40 * ScaleX) });
            // Example: with ScaleX 1.2 the label column is 48 units and each value column is 120,
            // so the seven columns total 768 units.
            grdTable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(100 * ScaleX) });
            grdTable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(100 * ScaleX) });
            grdTable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(100 * ScaleX) });
            grdTable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(100 * ScaleX) });
            grdTable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(100 * ScaleX) });
            grdTable.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(100 * ScaleX) });

            string hdLine;
            // ic holds the index of the last row added so far. It starts at -1, so the first ic++
            // points at row 0.
            int ic = -1;

            // This is a one-cell host grid. Its margin places the table on the page, and its
            // single cell holds the Viewbox.
            System.Windows.Controls.Grid grd = new System.Windows.Controls.Grid();
            grd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { });
            grd.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { });
            Viewbox vbTable = new Viewbox();
            grd.Margin = new Thickness(hLeft, vTop, rightMargin, bottomMargin);
            grd.Width = chartWidth * WidthScale;
            grd.Height = chartHeight * HeightScale;
            grd.HorizontalAlignment = HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(vbTable, 0);
            System.Windows.Controls.Grid.SetColumn(vbTable, 0);
            vbTable.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill scales the table grid separately in width and height to fill the host cell, so
            // the columns and rows stretch to the chart size whatever the text measures.
            vbTable.Stretch = System.Windows.Media.Stretch.Fill;

            Latitudes = new string[] { "45:00N", "50:00N" };
            string[] latitudeLabels = { "45:00", "50:00" };
            column = 0;

            // Only ChartType 0 gets this heading. Type 11, which shares the font branch with 0,
            // takes the other string.
            if (ChartType == 0)
            {
                hdLine = "Ascendent Table- Based on Sidereal Time";
            }
            else
            {
                hdLine = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
            }

            // Rows 0 and 1 hold the title. After the two increments ic is 1, so SetRow(ic - 1)
            // with a span of 2 covers both rows.
            grdTable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { });
            ic++;
            grdTable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { });
            ic++;

            TextBlock tbRH1 = new TextBlock
            {
                Text = hdLine,
                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                FontSize = TitleFontSize,
                FontFamily = Fonts.TextFamily08,
                FontWeight = FontWeights.Bold,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            System.Windows.Controls.Grid.SetRow(tbRH1, ic - 1);
            System.Windows.Controls.Grid.SetRowSpan(tbRH1, 2);
            System.Windows.Controls.Grid.SetColumn(tbRH1, 0);
            System.Windows.Controls.Grid.SetColumnSpan(tbRH1, 7);
            grdTable.Children.Add(tbRH1);

            firstRow = 0;
            // These objects are created once and reused for both latitude passes.
            Panchang New_Panchang = new Panchang();
            DtType ThisDate = new DtType();
            // The Astronomy instance is created only when none exists, so an existing instance is
            // kept and reused.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            TmType SetTOBForSlogan = new TmType();
            double[] GMST = null;
            double[] LMST = null;
            // The current ayanamsa option is saved here and restored on the last line. Every
            // computation in the loop runs with index 7.
            byte savedAyanamsaIndex = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            for (int i = 0; i <= 1; i++)
            {
                // This brings ic back to the last existing row, because the previous pass leaves
                // ic one past it. On the first pass there are 2 rows, so ic is 1. On the second
                // there are 33, so ic is 32.
                ic = grdTable.RowDefinitions.Count - 1;

                // These are two rows for the latitude heading: rows 2 and 3 on the first pass, and
                // rows 33 and 34 on the second.
                grdTable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { });
                ic++;
                grdTable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { });
                ic++;

                TextBlock tbStnDetails = new TextBlock
                {
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                };
                System.Windows.Controls.Grid.SetRow(tbStnDetails, ic - 1);
                System.Windows.Controls.Grid.SetRowSpan(tbStnDetails, 2);
                System.Windows.Controls.Grid.SetColumn(tbStnDetails, 0);
                System.Windows.Controls.Grid.SetColumnSpan(tbStnDetails, 7);

                // The heading has three runs: segment 7 of the lBirthDetails template, the
                // latitude label, and the full direction name.
                Run rDisp3 = new Run() { Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7], FontFamily = Fonts.TextFamily11, FontSize = TitleFontSize2, FontWeight = FontWeights.Bold };
                tbStnDetails.Inlines.Add(rDisp3);
                Run rDisp4 = new Run() { Text = " " + latitudeLabels[i] + " ", FontFamily = Fonts.TextFamily25, FontSize = TitleFontSize2 - 4, FontWeight = FontWeights.Bold };
                tbStnDetails.Inlines.Add(rDisp4);
                // This reads the direction from the latitude this table is computed for.
                SetClass hdrSet = new SetClass();
                // The latitude string is parsed only to get its direction.
                // GlobalFunction.DirectionLbl maps that direction to an index into the
                // DirectionLabelsFullNm segments.
                hdrSet.Latitude.StrToLatLongType(Latitudes[i]);
                Run rDisp5 = new Run() { Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(hdrSet.Latitude.Direction)], FontFamily = Fonts.TextFamily11, FontSize = TitleFontSize2, FontWeight = FontWeights.Bold };
                tbStnDetails.Inlines.Add(rDisp5);

                grdTable.Children.Add(tbStnDetails);

                // This rule sits at the bottom of the second heading row, which puts it directly
                // above the column-header row.
                Border objBrdrLineBelowRows = new Border();
                objBrdrLineBelowRows.BorderThickness = new Thickness(0, 0.25, 0, 0);
                objBrdrLineBelowRows.CornerRadius = new CornerRadius(BorderRadius);
                objBrdrLineBelowRows.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                objBrdrLineBelowRows.HorizontalAlignment = HorizontalAlignment.Stretch;
                objBrdrLineBelowRows.VerticalAlignment = VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(objBrdrLineBelowRows, ic);
                System.Windows.Controls.Grid.SetColumn(objBrdrLineBelowRows, 0);
                System.Windows.Controls.Grid.SetRowSpan(objBrdrLineBelowRows, 1);
                System.Windows.Controls.Grid.SetColumnSpan(objBrdrLineBelowRows, 7);
                grdTable.Children.Add(objBrdrLineBelowRows);

                // This is the column-header row: row 4 on the first pass and row 35 on the second.
                grdTable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { });
                ic++;

                string[] ArrPHM = { "jk", "d", "fo" };
                // Header cells go into columns 1 to 6, the same columns the PHix loop fills with
                // values. ChartType 0 builds each cell from symbol runs, two of them superscript
                // at half the cell font size. Other types use the three ArrPHM strings joined by "
                // : ".
                for (int PHIdx = 1; PHIdx <= 6; PHIdx++)
                {
                    if (ChartType == 0)
                    {
                        tbStnDetails = new TextBlock
                        {
                            Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                            FontSize = CellFontSize,
                            FontFamily = Fonts.TextFamily25,
                            HorizontalAlignment = HorizontalAlignment.Center,
                            VerticalAlignment = VerticalAlignment.Center
                        };
                        System.Windows.Controls.Grid.SetRow(tbStnDetails, ic);
                        System.Windows.Controls.Grid.SetColumn(tbStnDetails, PHIdx);

                        rDisp3 = new Run("s : ") { BaselineAlignment = BaselineAlignment.Center, FontSize = CellFontSize, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily25 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        rDisp3 = new Run("o") { BaselineAlignment = BaselineAlignment.Superscript, FontSize = CellFontSize * 0.5, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily25 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        rDisp3 = new Run(" : ") { BaselineAlignment = BaselineAlignment.Center, FontSize = CellFontSize, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily25 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        rDisp3 = new Run("'") { BaselineAlignment = BaselineAlignment.Superscript, FontSize = CellFontSize * 0.5, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily25 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        grdTable.Children.Add(tbStnDetails);
                    }
                    else
                    {
                        tbStnDetails = new TextBlock
                        {
                            Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                            HorizontalAlignment = HorizontalAlignment.Center,
                            VerticalAlignment = VerticalAlignment.Center
                        };
                        System.Windows.Controls.Grid.SetRow(tbStnDetails, ic);
                        System.Windows.Controls.Grid.SetColumn(tbStnDetails, PHIdx);
                        rDisp3 = new Run() { Text = ArrPHM[0], FontSize = SmallFontSize2, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily06 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        rDisp3 = new Run() { Text = " : ", FontSize = CellFontSize, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily25 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        rDisp3 = new Run() { Text = ArrPHM[1], FontSize = SmallFontSize2, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily06 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        rDisp3 = new Run() { Text = " : ", FontSize = CellFontSize, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily25 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        rDisp3 = new Run() { Text = ArrPHM[2], FontSize = SmallFontSize2, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily06 };
                        tbStnDetails.Inlines.Add(rDisp3);
                        grdTable.Children.Add(tbStnDetails);
                    }
                }

                // The 28 data rows are 4 blocks, each made of one hour row and six ten-minute
                // rows. This count must match the hL and gLp loops below, since the rows are only
                // placed, not added, there.
                for (int j = 0; j <= 27; j++)
                {
                    grdTable.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { });
                }
                // ic moves to the first data row, and firstRow keeps that index so each column
                // pass can start from it: 5 on the first pass and 36 on the second.
                ic++;
                firstRow = ic;

                // This label goes in column 0 of the first data row, which is also the first hour
                // row.
                tbStnDetails = new TextBlock
                {
                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03),
                    FontSize = SmallFontSize2,
                    FontFamily = Fonts.TextFamily06,
                    FontWeight = FontWeights.Bold,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                };
                System.Windows.Controls.Grid.SetRow(tbStnDetails, ic);
                System.Windows.Controls.Grid.SetColumn(tbStnDetails, 0);
                hdLine = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                tbStnDetails.Text = hdLine;
                grdTable.Children.Add(tbStnDetails);

                SetClass SetOther = new SetClass();
                SetOther.DOB.StrToDtType("01/01/2001");
                SetOther.TOB.StrToTmType("00:00:00");
                SetOther.Latitude.StrToLatLongType("00:00N");
                SetOther.Longitude.StrToLatLongType("82:30E");
                SetOther.Zone.StrToLatLongType("82:30E");
                SetOther.City = "Delhi"; SetOther.Country = "India";
                SetOther.TCor = 0;
                SetOther.Latitude.StrToLatLongType(Latitudes[i]);
                // The global active set is replaced before SetAstroData and the table call for
                // this pass run.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = SetOther;
                Astronomy.SetAstroData();

                // ThisDate is filled from the same fixed DOB through its string form.
                ThisDate.StrToDtType(SetOther.DOB.DateToStr());

                // Through bm, the loops below read GMST at indices 0, 6, 12 and so on up to 138,
                // and LMST at 0 to 143. Both arrays must be at least that long.
                New_Panchang.CallAscTableReportForPrint(ThisDate, out GMST, out LMST);

                // bm is one running index across all columns and blocks of this latitude. Because
                // it is declared inside the outer loop, it starts at 0 again for the second
                // latitude.
                int bm = 0;
                // Values are filled column by column, top to bottom. For each column, ic restarts
                // at firstRow and column matches the header cell placed above it.
                for (int PHix = 1; PHix <= 6; PHix++)
                {
                    ic = firstRow;
                    column = PHix;
                    // Trace for PHix 2 and hL 1: bm starts at 24 + 6 = 30. The hour row is
                    // firstRow + 7 and shows GMST[30]. LMST[30] to LMST[35] fill rows firstRow + 8
                    // to firstRow + 13.
                    for (byte hL = 0; hL <= 3; hL++)
                    {
                        TextBlock tbPandC = new TextBlock { Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
                        System.Windows.Controls.Grid.SetRow(tbPandC, ic);
                        System.Windows.Controls.Grid.SetColumn(tbPandC, column);
                        System.Windows.Controls.Grid.SetColumnSpan(tbPandC, 1);

                        // GMST[bm] is read without advancing bm, so the hour value shares its
                        // index with the first LMST value of the same block.
                        tStr = formatter.FormatMinuteSecondRounded(GMST[bm]);
                        SetTOBForSlogan.StrToTmType(tStr);
                        // Only the Hour part of the parsed time is shown, followed by
                        // TimeUnitLabels[0] in the smaller font.
                        rDisp3 = new Run(SetTOBForSlogan.Hour.ToString() + " ") { FontSize = CellFontSize, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily25 };
                        tbPandC.Inlines.Add(rDisp3);
                        rDisp3 = new Run() { Text = TimeUnitLabels[0], FontSize = SmallFontSize2, FontWeight = FontWeights.Bold, FontFamily = Fonts.TextFamily05 };
                        tbPandC.Inlines.Add(rDisp3);

                        grdTable.Children.Add(tbPandC);

                        // line between rows

                        Border objBrdrLineBetweenRows = new Border();
                        objBrdrLineBetweenRows.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        objBrdrLineBetweenRows.CornerRadius = new CornerRadius(BorderRadius);
                        objBrdrLineBetweenRows.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        objBrdrLineBetweenRows.HorizontalAlignment = HorizontalAlignment.Stretch;
                        objBrdrLineBetweenRows.VerticalAlignment = VerticalAlignment.Top;
                        System.Windows.Controls.Grid.SetRow(objBrdrLineBetweenRows, ic);
                        System.Windows.Controls.Grid.SetColumn(objBrdrLineBetweenRows, 0);
                        System.Windows.Controls.Grid.SetRowSpan(objBrdrLineBetweenRows, 1);
                        System.Windows.Controls.Grid.SetColumnSpan(objBrdrLineBetweenRows, 7);
                        grdTable.Children.Add(objBrdrLineBetweenRows);

                        Border objBrdrLineBetweenRows1 = new Border();
                        objBrdrLineBetweenRows1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        objBrdrLineBetweenRows1.CornerRadius = new CornerRadius(BorderRadius);
                        objBrdrLineBetweenRows1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        objBrdrLineBetweenRows1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        objBrdrLineBetweenRows1.VerticalAlignment = VerticalAlignment.Bottom;
                        System.Windows.Controls.Grid.SetRow(objBrdrLineBetweenRows1, ic);
                        System.Windows.Controls.Grid.SetColumn(objBrdrLineBetweenRows1, 0);
                        System.Windows.Controls.Grid.SetRowSpan(objBrdrLineBetweenRows1, 1);
                        System.Windows.Controls.Grid.SetColumnSpan(objBrdrLineBetweenRows1, 7);
                        grdTable.Children.Add(objBrdrLineBetweenRows1);

                        for (int gLp = 0; gLp <= 5; gLp++)
                        {
                            // ic moves forward before each minute row, so the six rows fall
                            // directly below the hour row.
                            ic++;
                            // The left labels are written only while filling column 1, so each row
                            // gets its label once. gLp from 0 to 5 gives "00", "10" and so on up
                            // to "50".
                            if (column == 1)
                            {
                                TextBlock tbPandC1 = new TextBlock
                                {
                                    Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05),
                                    FontSize = CellFontSize,
                                    FontFamily = Fonts.TextFamily25,
                                    HorizontalAlignment = HorizontalAlignment.Center,
                                    VerticalAlignment = VerticalAlignment.Center,
                                    Text = (gLp * 10).ToString("D2")
                                };
                                System.Windows.Controls.Grid.SetRow(tbPandC1, ic);
                                System.Windows.Controls.Grid.SetColumn(tbPandC1, 0);
                                grdTable.Children.Add(tbPandC1);
                            }
                            // bm advances after every LMST read: 6 per block and 24 per column,
                            // which makes 144 per latitude.
                            tStr = formatter.FormatZodiacPosition(LMST[bm]);
                            bm++;
                            TextBlock tbPandC2 = new TextBlock
                            {
                                Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10),
                                FontSize = CellFontSize,
                                FontFamily = Fonts.TextFamily25,
                                HorizontalAlignment = HorizontalAlignment.Center,
                                VerticalAlignment = VerticalAlignment.Center,
                                Text = tStr
                            };
                            System.Windows.Controls.Grid.SetRow(tbPandC2, ic);
                            System.Windows.Controls.Grid.SetColumn(tbPandC2, column);
                            grdTable.Children.Add(tbPandC2);

                        }
                        // ic steps past the last minute row to the next block's hour row. After
                        // four blocks ic equals firstRow + 28.
                        ic++;
                    }
                    if (column == 1) //At lft side vertical line below PH row
                    {
                        // This draws the right edge of the label column. It spans ic - firstRow,
                        // which is 28 rows, all the data rows of this latitude.
                        Border brdVertLeftLine = new Border();
                        brdVertLeftLine.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        brdVertLeftLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brdVertLeftLine.HorizontalAlignment = HorizontalAlignment.Right;
                        brdVertLeftLine.VerticalAlignment = VerticalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(brdVertLeftLine, firstRow);
                        System.Windows.Controls.Grid.SetColumn(brdVertLeftLine, 0);
                        System.Windows.Controls.Grid.SetRowSpan(brdVertLeftLine, ic - firstRow);
                        grdTable.Children.Add(brdVertLeftLine);
                    }
                    // Vertcl lines after PH
                    Border brdVrtl = new Border();
                    // This draws a rule on the right edge of the current column. The one for
                    // column 6 forms the right edge of the table's data area.
                    brdVrtl.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    brdVrtl.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    brdVrtl.HorizontalAlignment = HorizontalAlignment.Right;
                    brdVrtl.VerticalAlignment = VerticalAlignment.Stretch;
                    System.Windows.Controls.Grid.SetRow(brdVrtl, firstRow);
                    System.Windows.Controls.Grid.SetColumn(brdVrtl, column);
                    System.Windows.Controls.Grid.SetRowSpan(brdVrtl, ic - firstRow);
                    grdTable.Children.Add(brdVrtl);

                }

                // After the first pass ic is 33. The second pass adds row 33 as its first heading
                // row, so this heavier top rule separates the two latitude halves.
                if (i == 0) //Line ending row 0
                {
                    Border objBrdrLineEndingTableTop = new Border();
                    objBrdrLineEndingTableTop.BorderThickness = new Thickness(0, 0.5, 0, 0);
                    objBrdrLineEndingTableTop.CornerRadius = new CornerRadius(BorderRadius);
                    objBrdrLineEndingTableTop.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    objBrdrLineEndingTableTop.HorizontalAlignment = HorizontalAlignment.Stretch;
                    objBrdrLineEndingTableTop.VerticalAlignment = VerticalAlignment.Top;
                    System.Windows.Controls.Grid.SetRow(objBrdrLineEndingTableTop, ic);
                    System.Windows.Controls.Grid.SetColumn(objBrdrLineEndingTableTop, 0);
                    System.Windows.Controls.Grid.SetRowSpan(objBrdrLineEndingTableTop, 1);
                    System.Windows.Controls.Grid.SetColumnSpan(objBrdrLineEndingTableTop, 7);
                    grdTable.Children.Add(objBrdrLineEndingTableTop);
                }
            }

            // Row 2 is the first heading row of the first latitude, so this rule runs just below
            // the title rows.
            Border objBrdrLineEnding = new Border();
            objBrdrLineEnding.BorderThickness = new Thickness(0, 0.5, 0, 0);
            objBrdrLineEnding.CornerRadius = new CornerRadius(BorderRadius);
            objBrdrLineEnding.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            objBrdrLineEnding.HorizontalAlignment = HorizontalAlignment.Stretch;
            objBrdrLineEnding.VerticalAlignment = VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(objBrdrLineEnding, 2);
            System.Windows.Controls.Grid.SetColumn(objBrdrLineEnding, 0);
            System.Windows.Controls.Grid.SetRowSpan(objBrdrLineEnding, 1);
            System.Windows.Controls.Grid.SetColumnSpan(objBrdrLineEnding, 7);
            grdTable.Children.Add(objBrdrLineEnding);

            // This rule is placed at row ic as the last column pass left it, with both its top and
            // bottom edges drawn.
            Border objBrdrLineEnding1 = new Border();
            objBrdrLineEnding1.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            objBrdrLineEnding1.CornerRadius = new CornerRadius(BorderRadius);
            objBrdrLineEnding1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            objBrdrLineEnding1.HorizontalAlignment = HorizontalAlignment.Stretch;
            objBrdrLineEnding1.VerticalAlignment = VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(objBrdrLineEnding1, ic);
            System.Windows.Controls.Grid.SetColumn(objBrdrLineEnding1, 0);
            System.Windows.Controls.Grid.SetRowSpan(objBrdrLineEnding1, 1);
            System.Windows.Controls.Grid.SetColumnSpan(objBrdrLineEnding1, 7);
            grdTable.Children.Add(objBrdrLineEnding1);

            // Without the outer border, the left and right edges are drawn as separate vertical
            // rules starting at row 2. With BordersEnabled set, the border around the whole grid draws the
            // edges instead.
            if (!BordersEnabled)
            {
                Border objBrdrLineVertical = new Border();
                objBrdrLineVertical.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                objBrdrLineVertical.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                objBrdrLineVertical.HorizontalAlignment = HorizontalAlignment.Left;
                objBrdrLineVertical.VerticalAlignment = VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(objBrdrLineVertical, 2);
                System.Windows.Controls.Grid.SetColumn(objBrdrLineVertical, 0);
                System.Windows.Controls.Grid.SetRowSpan(objBrdrLineVertical, ic + 1);
                grdTable.Children.Add(objBrdrLineVertical);

                Border objBrdrLineVertical1 = new Border();
                objBrdrLineVertical1.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                objBrdrLineVertical1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                objBrdrLineVertical1.HorizontalAlignment = HorizontalAlignment.Right;
                objBrdrLineVertical1.VerticalAlignment = VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(objBrdrLineVertical1, 2);
                System.Windows.Controls.Grid.SetColumn(objBrdrLineVertical1, 14);
                System.Windows.Controls.Grid.SetRowSpan(objBrdrLineVertical1, ic + 1);
                grdTable.Children.Add(objBrdrLineVertical1);
            }
            // This border gets a thickness, brush and corner radius only when BordersEnabled is
            // set. Otherwise it is created with default settings.
            Border objBrdrPnC2 = new Border();
            if (BordersEnabled)
            {
                objBrdrPnC2.BorderThickness = new Thickness(1, 1, 1, 1);
                objBrdrPnC2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                objBrdrPnC2.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The helper calls below take grdTable by ref and add more rules. Apart from ic, their
            // row and column arguments are fixed numbers and are not taken from the layout built
            // above.
            sRow = 9;
            AddVerticalRules(ref grdTable, 4, ic + 1, sRow);
            AddRowRules(ref grdTable, new int[] { 1, 2, 3 }, sRow + 1, 3);
            AddRangeRowRules(ref grdTable, 5, sRow + 1, ic);
            AddVerticalRulesAt(ref grdTable, 3, new int[] { 17, 20, 23 }, 1);

            // The elements are nested from the inside out: table grid, then border, then Viewbox,
            // then host grid, and finally the page.
            objBrdrPnC2.Child = grdTable;
            vbTable.Child = objBrdrPnC2;
            grd.Children.Add(vbTable);
            Page.Children.Add(grd);
            // This restores the ayanamsa option saved before the loop, so the global holds the
            // same value as before the call.
            GlobalFunction.OptAyanamsaIndex = savedAyanamsaIndex;
        }

    }

}

/*
 * Builds a one-year ephemeris table as a WPF grid and adds it to this.Page. It first derives a
 * scale and font sizes from the target size, then fetches the year's data through
 * Panchang.CallForSamvat and Panchang.CallEphemeriesReportPunjabi. An eleven-column grid gets a
 * title row, a time row, two header rows and 38 data rows. Each data row is filled from a pair of
 * consecutive entries in the returned tables. Rules are drawn in one of two styles, chosen by
 * UseOuterBorder. The grid is then wrapped in a Border, a Viewbox and a margin grid. Along the way
 * the method writes shared fields of the partial class, such as the font sizes, BaseOffset and
 * Latitudes.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;


namespace Horoscope
{
    sealed public partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// AX becomes the scaled left margin and AX1 the scaled top margin. aWidth and aHeight,
        /// multiplied by WidthScale and HeightScale, size both grids. Each call appends a new table
        /// to Page and removes nothing, so calling it twice leaves two tables.
        /// </summary>
        private void RenderPanchangPanel(double AX, double AY, double AX1, double AY1, double aWidth, double aHeight)
        {
            double X = AX;
            double Y = AY;
            double Y1 = AY1;
            // Called before the first read of ScaleX and ScaleY below, and before the
            // ScaleHorizontal and ScaleVertical margin calls.
            ComputeScale(aWidth, aHeight);
            BaseOffset = 0;

            double hMargin = ScaleHorizontal(X);
            double vMargin = ScaleVertical(AX1);
            // The font scale is the smaller of ScaleX and ScaleY. This keeps text from
            // outgrowing the row heights, which scale by ScaleY. For example, ScaleX 1.2 and
            // ScaleY 1.0 give vF 1.0.
            double vF = ScaleX;
            if (ScaleX > ScaleY)
            {
                vF = ScaleY;
            }
            // The (int) cast truncates. For example, a base plus Padding of 10 with vF 0.95 gives
            // 9.5, which becomes size 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * vF);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * vF);
            LabelFontSize = (int)((LabelFontBase + Padding) * vF);
            TitleFontSize2 = (int)((TitleFontBase2 + Padding) * vF);
            CellFontSize = (int)((ValueBaseSize + Padding) * vF);
            // Unlike the five sizes above, TitleFontSize gets no Padding before scaling.
            TitleFontSize = (int)(TitleFontBase * vF);
            Panchang FProcs = new Panchang();
            DallaRa.DtType lDate;
            // Day and Month always come out as 1, so lDate is 1 January of StartYear. The (int)
            // cast drops any fraction. DateTime throws ArgumentOutOfRangeException for a year
            // outside 1 to 9999.
            lDate = new DallaRa.DtType();
            lDate.Day = new DateTime((int)StartYear, 1, 1).Day;
            lDate.Month = new DateTime((int)StartYear, 1, 1).Month;
            lDate.Year = new DateTime((int)StartYear, 1, 1).Year;
            Hashtable AstDateTimeStrDic = null;
            Hashtable AstDateVinStrDic = null;
            Hashtable AstEpoTimeTriDic = null;
            Hashtable AstTitiTriDic = null;
            string[] AstVinStr = null;
            string[] AstVinStrEn = null;
            string[] AstPAEngStr = null;
            DateTime[] AstEpoTimeDtDic = null;
            double result = 0;
            int Samvat = 0;
            FProcs.CallForSamvat(lDate, out Samvat);
            // The loop below reads keys or indexes 0 through 75 of AstDateTimeStrDic,
            // AstEpoTimeTriDic, AstTitiTriDic, AstVinStrEn, AstPAEngStr and AstEpoTimeDtDic, so
            // all of them must cover that range. A missing Hashtable key yields null.
            FProcs.CallEphemeriesReportPunjabi(lDate, out AstDateTimeStrDic, out AstDateVinStrDic, out AstEpoTimeTriDic, out AstTitiTriDic, out result, out AstVinStr, out AstVinStrEn, out AstPAEngStr, out AstEpoTimeDtDic);
            CalculationHelpers.UpdateFebruaryDays(lDate.Year);
            // 76 entries, read two per row, give 38 data rows.
            int rCount = 2 * 38;
            CalculationHelpers AstroCalc = new CalculationHelpers();

            Grid RptHdGridMain = new Grid();
            RptHdGridMain.Width = (double)(aWidth) * WidthScale;
            RptHdGridMain.Height = (double)(aHeight) * HeightScale;
            // Eleven columns: month, date, lunar month, its value, six planet columns and one
            // final column. They total 639 units before the ScaleX scale.
            double[] colWidths = { 41, 30, 41, 30, 71, 71, 71, 71, 71, 71, 71 };
            foreach (double colWidth in colWidths)
            {
                ColumnDefinition colDef = new ColumnDefinition();
                colDef.Width = new GridLength(colWidth * ScaleX);
                RptHdGridMain.ColumnDefinitions.Add(colDef);
            }

            String StrWork = "";

            TextBlock tbCell;
            int lRow = -1;

            // A one-cell host whose margins position the whole table on the page.
            Grid RptGrid = new Grid();
            RptGrid.RowDefinitions.Add(new RowDefinition());
            RptGrid.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox scales its content to fill its space, and the width
            // and height may scale by different factors.
            Viewbox vRptGrid = new Viewbox();

            // Left and top margins are scaled by ScaleHorizontal and ScaleVertical. Right and bottom come
            // straight from the AY and AY1 arguments.
            RptGrid.Margin = new Thickness(hMargin, vMargin, Y, Y1);
            RptGrid.Width = (double)(aWidth) * WidthScale;
            RptGrid.Height = (double)(aHeight) * HeightScale; ;
            RptGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(vRptGrid, 0);
            Grid.SetColumn(vRptGrid, 0);
            vRptGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            vRptGrid.Stretch = System.Windows.Media.Stretch.Fill;

            // Row 0 holds the title, which spans all 11 columns.
            RptHdGridMain.RowDefinitions.Add(new RowDefinition());
            lRow = lRow + 1;
            int HdFontSize1 = TitleFontSize;
            // Only ChartType 0 and 11 keep the full size. Every other chart type gets 3 points
            // less for the Latin parentheses.
            if (ChartType != (int)(0) && ChartType != (int)(11))
            {
                HdFontSize1 = TitleFontSize - (int)(3);
            }

            // Only this row gets a fixed height. Every other row keeps the default star height, so
            // they share the rest of the grid height equally.
            RptHdGridMain.RowDefinitions[lRow].Height = new GridLength((double)(20.0) * ScaleY);

            tbCell = new TextBlock();
            tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCell, lRow);
            Grid.SetColumn(tbCell, 0);
            Grid.SetColumnSpan(tbCell, 11);

            tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
            Run Rn = new Run();

            Rn.FontSize = (double)(TitleFontSize);
            Rn.FontFamily = Fonts.TitleFont;
            Rn.FontWeight = System.Windows.FontWeights.Bold;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // Segment 0 of one template and segment 3 of another are joined by Separator and
            // followed by the report year.
            Rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[0] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + lDate.Year;
            tbCell.Inlines.Add(Rn);

            // The parentheses use the Latin font at HdFontSize1, while the text between them stays
            // at TitleFontSize in the title font.
            Rn = new Run();
            Rn.FontSize = (double)(HdFontSize1);
            Rn.FontFamily = Fonts.LatinFont;
            Rn.FontWeight = System.Windows.FontWeights.Bold;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Rn.Text = " (";
            tbCell.Inlines.Add(Rn);

            Rn = new Run();
            Rn.FontSize = (double)(TitleFontSize);
            Rn.FontFamily = Fonts.TitleFont;
            Rn.FontWeight = System.Windows.FontWeights.Bold;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // Keeps the characters after the first two of Samvat + 1. For example, Samvat 2080
            // gives "2080", Separator, then "81". The string must have at least two characters, or
            // Substring throws.
            Rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0] + " " + Samvat + Separator + Convert.ToString(Samvat + 1).Substring(2);
            tbCell.Inlines.Add(Rn);

            Rn = new Run();
            Rn.FontSize = (double)(HdFontSize1);
            Rn.FontFamily = Fonts.LatinFont;
            Rn.FontWeight = System.Windows.FontWeights.Bold;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Rn.Text = ")";
            tbCell.Inlines.Add(Rn);

            RptHdGridMain.Children.Add(tbCell);

            // Row 1 holds the time line.
            RptHdGridMain.RowDefinitions.Add(new RowDefinition());
            lRow = lRow + 1;
            string TTstr;
            // Dividing by 15 scales the zone value. For example, dZone 82.5 gives 5.5.
            result = DallaRa.GlobalFunction.ActiveSet.dZone / (double)(15.0);
            AstroCalc.FormatDegreeMinuteSecond(result, out StrWork);
            // The time in decimal hours, less dZone / 15, plus TCor. For example, TOB 10:30:00,
            // dZone 82.5 and TCor 0 give 10.5 - 5.5 = 5.0. The formatted value fills StrWork for
            // the first run of the row.
            double TTT = DallaRa.GlobalFunction.ActiveSet.TOB.Hour + (double)(DallaRa.GlobalFunction.ActiveSet.TOB.Minute) / (double)(60.0) +
                         (double)(DallaRa.GlobalFunction.ActiveSet.TOB.Second) / (double)(60.0 * 60.0) - (double)(DallaRa.GlobalFunction.ActiveSet.dZone / (15.0)) + DallaRa.GlobalFunction.ActiveSet.TCor;
            AstroCalc.FormatMinuteSecondOffset(TTT, out StrWork);
            TTstr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[1];

            // Segment 1 of the template is used before noon, and segment 2 from 12:00 onward.
            if (DallaRa.GlobalFunction.ActiveSet.TOB.Hour >= (int)(12))
            {
                TTstr = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEphMoonRpt"), ref LanguageResources)[2];
            }


            // Only the Latin runs shrink for other chart types. The label runs stay at
            // HeaderFontSize.
            int TextBlockSize1 = HeaderFontSize;
            if (ChartType != (int)(0) && ChartType != (int)(11))
            {
                TextBlockSize1 = HeaderFontSize - (int)(3);
            }

            tbCell = new TextBlock();
            tbCell.FontWeight = System.Windows.FontWeights.Bold;
            Grid.SetRow(tbCell, lRow);
            Grid.SetColumn(tbCell, 0);
            Grid.SetColumnSpan(tbCell, 11);

            tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Rn = new Run();
            Rn.FontSize = (double)( TextBlockSize1);
            Rn.FontFamily = Fonts.LatinFont;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Rn.Text = StrWork + " ";
            tbCell.Inlines.Add(Rn);

            Rn = new Run();
            Rn.FontSize = (double)( HeaderFontSize);
            Rn.FontFamily = Fonts.LabelFont;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Rn.Text = TimeUnitLabels[0];
            tbCell.Inlines.Add(Rn);

            Rn = new Run();
            Rn.FontSize = (double)(TextBlockSize1);
            Rn.FontFamily = Fonts.LatinFont;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Rn.Text = " U.T., " + DallaRa.GlobalFunction.ActiveSet.TOB.TimeToStr();
            tbCell.Inlines.Add(Rn);

            Rn = new Run();
            Rn.FontSize = (double)(HeaderFontSize);
            Rn.FontFamily = Fonts.LabelFont;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Rn.Text = " " + TTstr;
            tbCell.Inlines.Add(Rn);

            Rn = new Run();
            Rn.FontSize = (double)(TextBlockSize1);
            Rn.FontFamily = Fonts.LatinFont;
            Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Rn.Text = " IST";
            tbCell.Inlines.Add(Rn);

            RptHdGridMain.Children.Add(tbCell);

            // Row 2 holds the column headings.
            RptHdGridMain.RowDefinitions.Add(new RowDefinition());
            lRow = lRow + 1;
            // With top and bottom thickness 0.5 and bottom alignment, this childless Border is one
            // unit tall, so it draws a rule along the bottom of row 1.
            if (UseOuterBorder == false)
            {
                Border borderCell = new Border();
                borderCell.BorderThickness = new Thickness((double)0, .5, (double)0, .5);
                borderCell.CornerRadius = new CornerRadius(BorderRadius);
                borderCell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                borderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                borderCell.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                Grid.SetRow(borderCell, lRow - (int)(1));
                Grid.SetColumn(borderCell, 0);
                Grid.SetColumnSpan(borderCell, 11);

                RptHdGridMain.Children.Add(borderCell);
            }

            string[] hdrLabels = new string[2];
            hdrLabels[0] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroGraph"), ref LanguageResources)[0];
            hdrLabels[1] = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[1];
            // The headings are also stored in the Latitudes field, which other members of the
            // class can see. The two cells below read them back from there.
            this.Latitudes = hdrLabels;

            tbCell = new TextBlock();
            tbCell.FontSize = (double)(HeaderFontSize);
            tbCell.FontFamily = Fonts.HeaderFont;
            tbCell.FontWeight = System.Windows.FontWeights.Bold;
            tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCell, lRow);
            Grid.SetColumn(tbCell, 0);
            Grid.SetColumnSpan(tbCell, 2);

            tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
            tbCell.Text = Latitudes[0];
            RptHdGridMain.Children.Add(tbCell);
            tbCell = new TextBlock();
            tbCell.FontSize = (double)(HeaderFontSize);
            tbCell.FontFamily = Fonts.HeaderFont;
            tbCell.FontWeight = System.Windows.FontWeights.Bold;
            tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCell, lRow);
            Grid.SetColumn(tbCell, 2);
            Grid.SetColumnSpan(tbCell, 2);

            tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
            tbCell.Text = Latitudes[1];
            RptHdGridMain.Children.Add(tbCell);
            // These PlanetNames2 indexes head columns 4 through 9. They are in the same order as
            // the array indexes (1, 3, 5, 6, 7, 4) that the data loop prints into those columns,
            // so change both together.
            int[] intPanchSequence = { 1, 3, 5, 6, 7, 4 };
            // lJLK runs from 1 to 6, which places the headings in columns 4 through 9.
            for (int lJLK = 1; lJLK <= intPanchSequence.Length; lJLK++)
            {
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(HeaderFontSize);
                tbCell.FontFamily = Fonts.HeaderFont;
                tbCell.FontWeight = System.Windows.FontWeights.Bold;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, lJLK + 3);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = PlanetNames2[intPanchSequence[lJLK - (int)(1)]];
                RptHdGridMain.Children.Add(tbCell);
            }

            tbCell = new TextBlock();
            tbCell.FontSize = (double)(HeaderFontSize);
            tbCell.FontFamily = Fonts.HeaderFont;
            tbCell.FontWeight = System.Windows.FontWeights.Bold;
            tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCell, lRow);
            Grid.SetColumn(tbCell, 10);
            tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
            // Column 10 gets its own heading, taken from segment 4.
            tbCell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[4];
            RptHdGridMain.Children.Add(tbCell);

            // Row 3 holds the unit line under the headings.
            RptHdGridMain.RowDefinitions.Add(new RowDefinition());
            lRow = lRow + 1;

            tbCell = new TextBlock();
            tbCell.FontSize = (double)(HeaderFontSize);
            tbCell.FontFamily = Fonts.HeaderFont;
            tbCell.FontWeight = System.Windows.FontWeights.Bold;
            tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(tbCell, lRow);
            Grid.SetColumn(tbCell, 2);
            Grid.SetColumnSpan(tbCell, 2);

            tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
            // The unit heading spans columns 2 and 3, leaving columns 0 and 1 of this row empty.
            tbCell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1];
            RptHdGridMain.Children.Add(tbCell);

            // lIHJ runs from 1 to 7, so columns 4 through 10 all get the same unit label.
            for (int lIHJ = 1; lIHJ < (int)(8); lIHJ++)
            {
                tbCell = new TextBlock();
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, lIHJ + 3);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                // This first Run sets no font of its own, so it takes the size, family and weight
                // set on tbCell. Only the second Run switches to the Latin font.
                Rn = new Run();
                tbCell.FontSize = (double)(HeaderFontSize);
                tbCell.FontFamily = Fonts.HeaderFont;
                tbCell.FontWeight = System.Windows.FontWeights.Bold;
                Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPunchEphPlanetRpt"), ref LanguageResources)[5];
                tbCell.Inlines.Add(Rn);

                Rn = new Run();
                Rn.FontSize = (double)(HeaderFontSize);
                Rn.FontFamily = Fonts.LatinFont;
                Rn.FontWeight = System.Windows.FontWeights.Bold;
                Rn.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Rn.Text = "  ˚    '";
                tbCell.Inlines.Add(Rn);

                RptHdGridMain.Children.Add(tbCell);
            }
            // Drawn whatever UseOuterBorder is, so rows 0 through 3 are always set off from the
            // data.
            Border borderCell1 = new Border();
            borderCell1.BorderThickness = new Thickness((double)0, .5, (double)0, .5);
            borderCell1.CornerRadius = new CornerRadius(BorderRadius);
            borderCell1.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            borderCell1.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            borderCell1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            Grid.SetRow(borderCell1, lRow);
            Grid.SetColumn(borderCell1, 0);
            Grid.SetColumnSpan(borderCell1, 11);

            RptHdGridMain.Children.Add(borderCell1);
            // iPT + 1 is 11, the same as the column count. It is passed to AddRangeRowRules and
            // AddRowRules.
            int iPT = 10;
            // Mstr holds the last month labelled and prev1 the last sign labelled. Both start
            // empty, so the first data row always gets both labels.
            string Mstr = "";
            string Mstrn = "";
            string prev1 = "";
            string prev2 = "";
            // lIH takes the values 0, 2, …, 74, which fills grid rows 4 through 41. Columns 1 to 9
            // read entry lIH and column 10 reads entry lIH + 1.
            for (int lIH = 0; lIH < rCount; lIH = lIH + 2)
            {
                RptHdGridMain.RowDefinitions.Add(new RowDefinition());
                lRow = lRow + 1;

                // Months are 1-based, and MonthNames is indexed from 0.
                Mstrn = MonthNames[AstEpoTimeDtDic[lIH].Month - 1].ToString();
                // AstPAEngStr holds 1-based numbers as strings. For example, "3" picks
                // SignNames3[2]. Non-numeric text throws FormatException, and "0" gives index -1,
                // which throws.
                prev2 = SignNames3[Convert.ToInt32(AstPAEngStr[lIH]) - 1].ToString();


                // The month label is printed only on the first row of each month. Mstr is not
                // updated until the month-change check after the cells, so both checks compare the
                // same pair.
                if (Mstr != Mstrn)
                {
                    tbCell = new TextBlock();
                    tbCell.FontSize = (double)(SmallFontSize2);
                    tbCell.FontFamily = Fonts.RowLabelFont;
                    tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    Grid.SetRow(tbCell, lRow);
                    Grid.SetColumn(tbCell, 0);

                    tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                    tbCell.Text = Mstrn + "  ";
                    RptHdGridMain.Children.Add(tbCell);

                }
                // prev1 is updated at once, because nothing later in the iteration reads it.
                if (prev1 != prev2)
                {
                    prev1 = prev2;
                    tbCell = new TextBlock();
                    tbCell.FontSize = (double)(SmallFontSize2);
                    tbCell.FontFamily = Fonts.RowLabelFont;
                    tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                    Grid.SetRow(tbCell, lRow);
                    Grid.SetColumn(tbCell, 2);

                    tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                    tbCell.Text = prev2 + "  ";
                    RptHdGridMain.Children.Add(tbCell);
                }

                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 1);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                // A missing key returns null from the Hashtable, and ToString on it then throws.
                tbCell.Text = AstDateTimeStrDic[lIH].ToString();
                RptHdGridMain.Children.Add(tbCell);

                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 3);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = AstVinStrEn[lIH].ToString();
                RptHdGridMain.Children.Add(tbCell);

                // Each entry must be a double[] and an int[] with at least 8 elements, or the cast
                // or the indexing below throws.
                double[] dblPanch = (double[])AstEpoTimeTriDic[lIH];
                int[] intPanch = (int[])AstTitiTriDic[lIH];

                AstroCalc.FormatDegreeMinuteSecond(dblPanch[1], out StrWork);
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 4);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                // D2 pads to two digits: 7 becomes "07", while 123 stays "123". The formatted
                // double follows the colon.
                tbCell.Text = String.Format("{0:D2}", Convert.ToInt32(intPanch[1]))+ ":" + StrWork ;
                RptHdGridMain.Children.Add(tbCell);

                // Columns 5 to 9 repeat this pattern with indexes 3, 5, 6, 7 and 4, the order of
                // intPanchSequence.
                AstroCalc.FormatDegreeMinuteSecond(dblPanch[3], out StrWork);
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 5);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = String.Format("{0:D2}", Convert.ToInt32(intPanch[3]))+":" + StrWork ;
                RptHdGridMain.Children.Add(tbCell);

                AstroCalc.FormatDegreeMinuteSecond(dblPanch[5], out StrWork);
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 6);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = String.Format("{0:D2}", Convert.ToInt32(intPanch[5]))+ ":" + StrWork ;
                RptHdGridMain.Children.Add(tbCell);

                AstroCalc.FormatDegreeMinuteSecond(dblPanch[6], out StrWork);
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 7);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = String.Format("{0:D2}", Convert.ToInt32(intPanch[6]))+ ":" + StrWork ;
                RptHdGridMain.Children.Add(tbCell);

                AstroCalc.FormatDegreeMinuteSecond(dblPanch[7], out StrWork);
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 8);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = String.Format("{0:D2}", Convert.ToInt32(intPanch[7]))+ ":" + StrWork ;
                RptHdGridMain.Children.Add(tbCell);

                AstroCalc.FormatDegreeMinuteSecond(dblPanch[4], out StrWork);
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 9);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = String.Format("{0:D2}", Convert.ToInt32(intPanch[4]))+ ":" + StrWork ;
                RptHdGridMain.Children.Add(tbCell);

                // The odd-numbered entry of the pair supplies only index 4, for column 10.
                dblPanch = (double[])AstEpoTimeTriDic[lIH + (int)(1)];
                intPanch = (int[])AstTitiTriDic[lIH + (int)(1)];

                AstroCalc.FormatDegreeMinuteSecond(dblPanch[4], out StrWork);
                tbCell = new TextBlock();
                tbCell.FontSize = (double)(CellFontSize);
                tbCell.FontFamily = Fonts.LatinFont;
                tbCell.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                Grid.SetRow(tbCell, lRow);
                Grid.SetColumn(tbCell, 10);

                tbCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbCell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbCell.Margin = new Thickness((double)(CellMarginLeft), (double)(0), (double)(CellMarginRight), (double)(0));
                tbCell.Text = String.Format("{0:D2}", Convert.ToInt32(intPanch[4]))+ ":" + StrWork ;
                RptHdGridMain.Children.Add(tbCell);

                // On a month change the row above gets a thin rule along its bottom, which
                // separates the months. On the first data row that row is row 3.
                if (Mstr != Mstrn)
                {
                    Mstr = Mstrn;
                    Border borderCell = new Border();
                    borderCell.BorderThickness = new Thickness((double)0, .25, (double)0, (double)0);
                    borderCell.CornerRadius = new CornerRadius(BorderRadius);
                    borderCell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    borderCell.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                    Grid.SetRow(borderCell, lRow - (int)(1));
                    Grid.SetColumn(borderCell, 0);
                    Grid.SetColumnSpan(borderCell, 11);

                    RptHdGridMain.Children.Add(borderCell);
                }
                else
                {
                    // Rows that continue the same month pass the previous row, 11 and the current
                    // row to AddRangeRowRules instead.
                    AddRangeRowRules(ref RptHdGridMain, lRow - (int)(1), iPT + (int)(1) , lRow);
                }
            }

            // Without an outer frame, explicit rules draw the column dividers and the bottom edge.
            if (UseOuterBorder == false)
            {
                // Rules run down the right edge of columns 1, 3, 8 and 10.
                int[] iCol = { 1, 3, 8, 10 };
                for (int iC = 0; iC < iCol.Length; iC++)
                {
                    Border borderCell3 = new Border();
                    borderCell3.BorderThickness = new Thickness(1, 0, (double)(0), (double)(0));
                    borderCell3.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                    borderCell3.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    borderCell3.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                    Grid.SetRow(borderCell3, 2);
                    Grid.SetColumn(borderCell3, iCol[iC]);
                    // Starting at row 2 with span lRow (41) would reach past the last row, 41. WPF
                    // clamps the span, so the rule ends at the last data row.
                    Grid.SetRowSpan(borderCell3, lRow);

                    RptHdGridMain.Children.Add(borderCell3);
                }
                // A rule runs down the left edge of column 0 to close the table on that side.
                Border borderCell2 = new Border();
                borderCell2.BorderThickness = new Thickness(1, 0, (double)(0), (double)(0));
                borderCell2.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                borderCell2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                borderCell2.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                Grid.SetRow(borderCell2, 2);
                Grid.SetColumn(borderCell2, 0);
                Grid.SetRowSpan(borderCell2, lRow);

                RptHdGridMain.Children.Add(borderCell2);

                // Draws the closing rule under the last data row.
                Border borderCell = new Border();
                borderCell.BorderThickness = new Thickness((double)0, .5, (double)0, .5);
                borderCell.CornerRadius = new CornerRadius(BorderRadius);
                borderCell.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                borderCell.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                borderCell.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                Grid.SetRow(borderCell, lRow);
                Grid.SetColumn(borderCell, 0);
                Grid.SetColumnSpan(borderCell, 11);

                RptHdGridMain.Children.Add(borderCell);
            }


            // BorderRow always wraps the grid, but it gets a visible frame only when
            // UseOuterBorder is true.
            Border BorderRow = new Border();
            if (UseOuterBorder == true)
            {
                BorderRow.BorderThickness = new Thickness((double)(1), (double)(1), (double)(1), (double)(1));
                BorderRow.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                BorderRow.CornerRadius = new CornerRadius(BorderRadius);
            }

            int[] Row4 = { 1, 2 };
            // Runs for both border settings, for rows 1 and 2 across the 11 columns.
            AddRowRules(ref RptHdGridMain, Row4, iPT + (int)(1), 2);
            int[] Col4 = { 1, 3, 4, 5, 6, 7, 8, 9 };
            // Also runs for both settings. It takes start row 3, the columns in Col4 and the final
            // row index.
            AddVerticalRulesAt(ref RptHdGridMain, 3, Col4, lRow);

            // Nesting from inside out: data grid, then BorderRow, then the Viewbox, then the
            // margin grid RptGrid, then Page.
            BorderRow.Child = RptHdGridMain;
            vRptGrid.Child = BorderRow;
            RptGrid.Children.Add(vRptGrid);

            this.Page.Children.Add(RptGrid);
        }
    }
}

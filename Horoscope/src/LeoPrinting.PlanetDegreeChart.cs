/*
 * Builds the printable planet degree table for the LeoPrinting control and adds it to Page. The
 * method first derives scale factors and font sizes. It then gets per-planet results from Teva,
 * Astronomy and Jamini through out parameters, and reads more per-planet values from
 * GlobalFunction.ActiveSet. These fill a fourteen-column Grid with one localized header row and
 * ten planet rows, and helper methods draw the rule lines. The grid is nested in a Border, a
 * Viewbox and an outer Grid placed by the page margins. Font sizes and column widths follow ScaleX
 * and ScaleY, and the Viewbox then stretches the finished table to the outer grid's size.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using DallaRa;
using System.Windows.Ink;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Adds the planet table to Page. The table has a header row and ten planet rows in a
        /// fourteen-column grid, wrapped in an optional border and a Viewbox. The Viewbox fills a
        /// gridRaw of chartWidth * WidthScale by chartHeight * HeightScale.
        /// </summary>
        private void BuildPlanetDegreeChart(double leftMargin, double rightMargin, double topMargin, double bottomMargin, double chartWidth, double chartHeight)
        {
            // Only the left, right and bottom margins get local aliases. The top margin goes
            // straight to PageTop, and the right and bottom margins reach gridRaw's Margin
            // unchanged.
            double bMargin = leftMargin;
            double eMargin = rightMargin;
            double sMargin = bottomMargin;

            // BaseOffset is set to zero ahead of the scale and page position calls that follow.
            BaseOffset = 0;
            // ComputeScale runs before ScaleX and ScaleY are read for the font sizes and column
            // widths. The results of PageLeft and PageTop become the left and top of gridRaw's
            // Margin.
            ComputeScale(chartWidth, chartHeight);
            double lLeft = PageLeft(bMargin);
            double lTop = PageTop(topMargin);
            double vK;
            // The fonts scale by the smaller of ScaleX and ScaleY, so text fits the tighter of the two
            // factors. With ScaleX = 1.2 and ScaleY = 0.9, vK is 0.9. A base of 10 plus a Padding of 2
            // then gives (int)(12 * 0.9) = 10, because the cast drops the fraction.
            if (ScaleX > ScaleY)
            {
                vK = ScaleY;
            }
            else
            {
                vK = ScaleX;
            }
            // Each of the five sizes adds Padding to its own base and scales it by the same vK, so
            // all text in the table grows or shrinks together.
            SmallFontSize2 = (int)((BaseSize + Padding) * vK);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * vK);
            LabelFontSize = (int)((LabelBaseSize + Padding) * vK);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * vK);
            CellFontSize = (int)((ValueBaseSize + Padding) * vK);
            CalculationHelpers calcHelper = new CalculationHelpers();
            // GlobalFunction.gPackageType is assigned before the Teva, Astronomy and Jamini
            // calculation calls below.
            GlobalFunction.gPackageType = 12;
            double[] aktIs;
            byte[] aktE;
            byte[] aktL;
            byte[] aktBh;
            int[] aktJ; int aktD; double aktO;
           
            Teva aktK = new Teva();
            // Fills the per-planet arrays read in the row loop. aktIs becomes the column 3 text,
            // aktE indexes SignNames in column 4, aktL indexes NakshatraNames3 in column 5, aktJ
            // prints in column 6, and aktBh indexes NakshatraNames in column 9. The loop reads
            // indexes 0 to 9, so each of these arrays needs at least ten entries.
            aktK.CallPlanetDegreeCalc(out aktIs, out aktE, out aktL, out aktBh, out aktJ, out aktD, out aktO);
            Grid imgMrNorth = new Grid();
            TextBlock ctrPeF;
            int imgRow = -1;
            string bN;
            ColumnDefinition colDef;
            byte[] aktD1;
            double[][] aktSBH;
            short[] aktK4;
            Jamini aktJam;
            // Builds the fourteen header captions from entries of four localized resources, each
            // picked by position from ExpandTemplateSegments. The pieces are joined with
            // SegmentSeparator and passed through ExpandTemplateSegments again to give the
            // Latitudes array. The header loop places entry k in column k, so the order here must
            // match the column contents set up below.
            Latitudes = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[2] + GlobalState.SegmentSeparator + new string(' ', 2) +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[4] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[5] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[3] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[4] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPlanetDegStr"), ref LanguageResources)[6] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[2] + new string(' ', 2) + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKarak"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstrologyOptNm"), ref LanguageResources)[4], ref LanguageResources);
            StackPanel panelPrinting = new StackPanel();
            panelPrinting.Orientation = Orientation.Vertical;
            // gridRaw is a one-cell grid whose only child is the Viewbox. Its Margin places the
            // table on the page using the offset left and top and the raw right and bottom
            // margins.
            Grid gridRaw = new Grid();
            gridRaw.RowDefinitions.Add(new RowDefinition());
            gridRaw.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb = new Viewbox();

            gridRaw.Margin = new Thickness(lLeft, lTop, eMargin, sMargin);
            gridRaw.Width = chartWidth * WidthScale;
            gridRaw.Height = chartHeight * HeightScale;
            gridRaw.HorizontalAlignment = HorizontalAlignment.Left;
            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            // Stretch.Fill lets the Viewbox scale width and height separately, so the table fills
            // gridRaw exactly even when its own aspect ratio differs.
            vb.Stretch = Stretch.Fill;
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.VerticalAlignment = VerticalAlignment.Center;

            // The table grid gets the same nominal size as gridRaw, but its column widths can add
            // up to more or less than that, and the Viewbox rescales the result either way.
            imgMrNorth.VerticalAlignment = VerticalAlignment.Top;
            imgMrNorth.Width = chartWidth * WidthScale;
            imgMrNorth.Height = chartHeight * HeightScale;
            bN = "";
            colDef = new ColumnDefinition();
            // There are fourteen columns, indexes 0 to 13, and their widths sum to 640 units times
            // ScaleX. At ScaleX = 1.5 the table is 960 units wide before the Viewbox rescales it.
            // Every Grid.SetColumn in the loops below depends on this order.
            colDef.Width = new GridLength(35 * ScaleX);
            // Columns hold, in order: planet name, retrograde mark, combust mark, degree text,
            // sign, nakshatra, the aktJ number, nakshatra lord, sub lord, the aktBh nakshatra, the
            // CallShadBalCalc value, the KarakNames entry, the PlanetNames4 entry and the aktB
            // number.
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(17 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(18 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(60 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(45 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(65 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(50 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(50 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
            colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70 * ScaleX);
            imgMrNorth.ColumnDefinitions.Add(colDef);
           
            aktK.CallGrahTaraCalc(out aktD1);
            // Astronomy is created only while it is still null, so later builds reuse the same
            // instance and its state.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            // Only row 9 of aktSBH is read, at indexes 0 to 6, for planet rows 1 to 7.
            Astronomy.CallShadBalCalc(out aktSBH);
            aktJam = new Jamini();
            // aktK4 is read for planet rows 1 to 9. Each value minus one indexes KarakNames, so
            // those values must start at 1.
            aktJam.CallKarakCalc(out aktK4);
            // These fixed numbers appear in column 13 for planet rows 0 to 7. The array has eight
            // entries, and the i < 8 test in the loop keeps the index inside it.
            int[] aktB = { 49, 48, 49, 39, 54, 56, 52, 39 };
            // imgRow starts at -1, so this first increment makes the header row 0. Every later row
            // adds a RowDefinition and increments imgRow, which keeps the two in step.
            imgMrNorth.RowDefinitions.Add(new RowDefinition());
            imgRow++;
            for (int i = 0; i < Latitudes.Length; i++)
            {
                // Header cells use TextFamily08 with TextStyle08 and ThemeColor03, and each cell
                // gets its own TextBlock and brush.
                ctrPeF = new TextBlock(); ctrPeF.FontSize = HeaderFontSize; ctrPeF.FontFamily = Fonts.TextFamily08; ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle08); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(ctrPeF, imgRow);
                // With fourteen captions, entries 0 to 12 go in their own columns, left-aligned
                // except entry 3, which is centered over the degree column. The last entry goes in
                // column 12 with a span of two and right alignment, so it sits over column 13
                // while sharing column 12 with entry 12.
                if (i < Latitudes.Length - 1)
                {
                    if (i == 3)
                    {
                        Grid.SetColumn(ctrPeF, i);
                        ctrPeF.HorizontalAlignment = HorizontalAlignment.Center;
                    }
                    else
                    {
                        Grid.SetColumn(ctrPeF, i);
                        ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                    }
                }
                else
                {
                    Grid.SetColumn(ctrPeF, i - 1);
                    Grid.SetColumnSpan(ctrPeF, 2);
                    ctrPeF.HorizontalAlignment = HorizontalAlignment.Right;
                }
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0); ctrPeF.VerticalAlignment = VerticalAlignment.Center;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                ctrPeF.Text = Latitudes[i].Trim();
                imgMrNorth.Children.Add(ctrPeF);
            }

            // Ten planet rows, i from 0 to 9. Planet i lands in grid row i + 1 because the header
            // holds row 0, and any column a row does not fill stays empty.
            for (int i = 0; i <= 9; i++)
            {
                imgMrNorth.RowDefinitions.Add(new RowDefinition());
                imgRow++;
                // Column 0 holds the planet name from PlanetNames2[i], in the label font and
                // ThemeColor05, which sets it apart from the data cells in ThemeColor10.
                ctrPeF = new TextBlock(); ctrPeF.FontSize = LabelFontSize; ctrPeF.FontFamily = Fonts.TextFamily03;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle03); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 0);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                ctrPeF.Text = PlanetNames2[i];
                imgMrNorth.Children.Add(ctrPeF);
                // Text columns use SmallFontSize2 with TextFamily05. The numeric columns 3, 6, 10
                // and 13 use CellFontSize with TextFamily25, and all data cells take their weight
                // and style from TextStyle05.
                ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 1);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Center;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                // The retrograde value is cast and used as an index into RetroNames, so it must fall
                // inside that array. The combust value below is used the same way for CombustNames.
                ctrPeF.Text = RetroNames[(int)GlobalFunction.ActiveSet.Retro[i]];
                imgMrNorth.Children.Add(ctrPeF);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 2);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Center;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                ctrPeF.Text = CombustNames[(int)GlobalFunction.ActiveSet.Combust[i]];
                imgMrNorth.Children.Add(ctrPeF);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 4);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                // aktE[i] is a byte used directly as the index into SignNames, so it must fall
                // inside that array.
                ctrPeF.Text = SignNames[aktE[i]];
                imgMrNorth.Children.Add(ctrPeF);
                // The degree value aktIs[i] is formatted into bN, which becomes the column 3 text.
                // bN is overwritten on every row.
                calcHelper.FormatHourMinuteSecondRound(aktIs[i], out bN);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = CellFontSize; ctrPeF.FontFamily = Fonts.TextFamily25;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 3);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Center;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                ctrPeF.Text = bN;
                imgMrNorth.Children.Add(ctrPeF);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 5);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                ctrPeF.Text = NakshatraNames3[aktL[i]];
                imgMrNorth.Children.Add(ctrPeF);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = CellFontSize; ctrPeF.FontFamily = Fonts.TextFamily25;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 6);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                ctrPeF.Text = aktJ[i].ToString();
                imgMrNorth.Children.Add(ctrPeF);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 7);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                // The NakshatraLord and SubLord values from ActiveSet are cast to int and used as
                // indexes into PlanetNames2, the same list that names the rows.
                ctrPeF.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.NakshatraLord[i]];
                imgMrNorth.Children.Add(ctrPeF);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 8);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                ctrPeF.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.SubLord[i]];
                imgMrNorth.Children.Add(ctrPeF);
                ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(ctrPeF, imgRow);
                Grid.SetColumn(ctrPeF, 9);
                ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                ctrPeF.VerticalAlignment = VerticalAlignment.Center;
                // Column 9 shows the NakshatraNames entry picked by aktBh[i], whose value must lie
                // inside that array.
                if (i < 10)
                    ctrPeF.Text = NakshatraNames[(int)aktBh[i]];
                else
                    ctrPeF.Text = NakshatraNames[0];
                imgMrNorth.Children.Add(ctrPeF);
                // Column 10 depends on the row. Rows 1 to 7 show aktSBH[9][i - 1] with two
                // decimals, so a value of 5.678 prints as 5.68. Row 0 gets the fixed text 0:00,
                // and rows 8 and 9 leave the cell empty.
                if (i > 0 && i < 8)
                {
                    ctrPeF = new TextBlock(); ctrPeF.FontSize = CellFontSize; ctrPeF.FontFamily = Fonts.TextFamily25;
                    ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(ctrPeF, imgRow);
                    Grid.SetColumn(ctrPeF, 10);
                    ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                    ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                    ctrPeF.Text = string.Format("{0:F2}", aktSBH[9][i - 1]);
                    imgMrNorth.Children.Add(ctrPeF);
                }
                else if (i == 0)
                {
                    ctrPeF = new TextBlock(); ctrPeF.FontSize = CellFontSize; ctrPeF.FontFamily = Fonts.TextFamily25;
                    ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(ctrPeF, imgRow);
                    Grid.SetColumn(ctrPeF, 10);
                    ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                    ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                    ctrPeF.Text = "0:00";
                    imgMrNorth.Children.Add(ctrPeF);
                }

                // Rows 1 to 9 get two more cells: column 12 and column 11. Row 0 gets neither,
                // which matches aktK4 and PlanetNames4 being read only from index 1 and index 0
                // respectively.
                if (i > 0 && i < 10)
                {
                    ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                    ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(ctrPeF, imgRow);
                    Grid.SetColumn(ctrPeF, 12);
                    ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                    ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    ctrPeF.VerticalAlignment = VerticalAlignment.Center;

                   
                    // PlanetNames4 is shifted by one against the row, so row 1 shows
                    // PlanetNames4[0] and row 9 shows PlanetNames4[8].
                    ctrPeF.Text = PlanetNames4[i - 1];
               
                    imgMrNorth.Children.Add(ctrPeF);
                    ctrPeF = new TextBlock(); ctrPeF.FontSize = SmallFontSize2; ctrPeF.FontFamily = Fonts.TextFamily05;
                    ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(ctrPeF, imgRow);
                    Grid.SetColumn(ctrPeF, 11);
                    ctrPeF.HorizontalAlignment = HorizontalAlignment.Left;
                    ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    ctrPeF.VerticalAlignment = VerticalAlignment.Center;
                
                    // For i = 4 with aktK4[4] = 2, this cell shows KarakNames[1].
                    ctrPeF.Text = KarakNames[aktK4[i] - 1];
                    imgMrNorth.Children.Add(ctrPeF);
                }

               
                // Rows 8 and 9 skip column 13, since aktB holds only eight values.
                if (i < 8)
                {
                    ctrPeF = new TextBlock(); ctrPeF.FontSize = CellFontSize; ctrPeF.FontFamily = Fonts.TextFamily25;
                    ctrPeF.FontWeight = GetFontWeight(Fonts.TextStyle05); ctrPeF.FontStyle = GetFontStyle(Fonts.TextStyle05);

                    Grid.SetRow(ctrPeF, imgRow);
                    Grid.SetColumn(ctrPeF, 13);
                    ctrPeF.HorizontalAlignment = HorizontalAlignment.Center;
                    ctrPeF.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    ctrPeF.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                    ctrPeF.VerticalAlignment = VerticalAlignment.Center;
              
                    ctrPeF.Text = aktB[i].ToString();
                    imgMrNorth.Children.Add(ctrPeF);
                }
            }
            Border rectt = new Border();
            // Without BordersEnabled the Border keeps its default zero thickness and only wraps the table.
            if (BordersEnabled)
            {
                rectt.BorderThickness = new Thickness(1, 1, 1, 1);
                rectt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rectt.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The rules are added to the table grid before it goes into the Border. After the loop
            // imgRow is 10, so imgRow + 1 passes 11, the header row plus ten planet rows.
            AddVerticalRules(ref imgMrNorth, 0, imgRow + 1, 13);
            int[] ro = new int[1];
            // ro holds a single entry, zero, which is the index of the header row.
            AddRowRules(ref imgMrNorth, ro, 15, 1);
            // imgRow, now 10, is passed as the index of the last planet row.
            AddRangeRowRules(ref imgMrNorth, 1, 14, imgRow);
          
            // The nesting is table in Border, Border in Viewbox, Viewbox in gridRaw. Only gridRaw
            // is added to Page, and that is the last step.
            rectt.Child = imgMrNorth;
            vb.Child = rectt;
            gridRaw.Children.Add(vb);
            Page.Children.Add(gridRaw);
        }
    }
}

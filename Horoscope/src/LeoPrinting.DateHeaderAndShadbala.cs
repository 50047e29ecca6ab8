/*
 * Builds one printed page: a single header line with the birth date, time, city, an entry from
 * SignNames with a formatted value, and the ayanamsa name and value, then a table of shadbala
 * figures for seven planets. BuildPrintLayout first resets BaseOffset and calls ComputeScale,
 * whose ScaleX and ScaleY then set the font sizes and column widths. The header values come from
 * WorkingSet and a Teva calculation. The table values come from Astronomy.CallShadBalCalc and
 * DallaRa.GlobalFunction.ActiveSet.SHAD. Both parts are placed in an outer grid gT, header in row
 * 0 and table in row 1, and gT is appended to Page.Children.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Resources;
using System.Drawing;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl 
    {
        // 设置当前印刷页面起点
        // 
        private void BuildPrintLayout(double b, double e, double p, double s, double 
            D, double Dep)
        {
            // B, E and S are plain copies of the parameters. B feeds GetLeftOffset, while E and S
            // become the right and bottom margins of gT. p goes to GetTopOffset.
            double B = b;
            double E = e;
            double S = s;

            // BaseOffset is reset to zero before ComputeScale runs, so each page starts from the
            // same origin.
            BaseOffset = 0;

            // ComputeScale has to run here, before ScaleX and ScaleY are read below for the font
            // sizes and column widths.
            ComputeScale(D, Dep);
                    
            // 当前印刷页面设置
            // 
            double l = GetLeftOffset(B);
            // l and t become the left and top margins of gT, so they position everything this
            // method draws on the page.
            double t = GetTopOffset(p);
            // 
            // 檢測印刷比率是否超值，
            // 如果超值，修改其值，
            // 
            double scale = ScaleX;
            // The font scale is the smaller of ScaleX and ScaleY, so text never grows past either
            // ratio. Column widths below still use ScaleX directly, so text and columns can scale by
            // different amounts.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            //
            // 以螢幕設計爲標準，在印刷頁面時實行
            // 
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            // Each size adds Padding to its base before scaling, and the int cast truncates rather
            // than rounds. With a base of 10, Padding of 2 and a scale of 0.85, the size is
            // (int)(12 * 0.85) = (int)10.2 = 10.
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            // mG is the table grid. It gets the same width and height as gT, and it is later
            // placed inside a Viewbox in gT's second row.
            Grid mG = new Grid { Width = D * WidthScale, Height = Dep * HeightScale };

            ColumnDefinition mC;
            // Column 0 holds the row labels at 164 units. Columns 1 to 7 hold one planet each at
            // 68 units. The full width is 164 + 7 * 68 = 640 units, times ScaleX.
            mC = new ColumnDefinition(); mC.Width = new GridLength(164 * ScaleX);
            // With ScaleX at 1.5, column 0 is 246 units and each planet column is 102 units, so
            // the table is 960 units wide.
            mG.ColumnDefinitions.Add(mC);
            mC = new ColumnDefinition(); mC.Width = new GridLength( 68 * ScaleX);
            mG.ColumnDefinitions.Add(mC);
            mC = new ColumnDefinition(); mC.Width = new GridLength( 68 * ScaleX);
            mG.ColumnDefinitions.Add(mC);
            mC = new ColumnDefinition(); mC.Width = new GridLength( 68 * ScaleX);
            mG.ColumnDefinitions.Add(mC);
            mC = new ColumnDefinition(); mC.Width = new GridLength( 68 * ScaleX);
            mG.ColumnDefinitions.Add(mC);
            mC = new ColumnDefinition(); mC.Width = new GridLength( 68 * ScaleX);
            mG.ColumnDefinitions.Add(mC);
            mC = new ColumnDefinition(); mC.Width = new GridLength( 68 * ScaleX);
            mG.ColumnDefinitions.Add(mC);
            mC = new ColumnDefinition(); mC.Width = new GridLength( 68 * ScaleX);
            mG.ColumnDefinitions.Add(mC);

            TextBlock mT; 
            
            // Starting at -1 and incrementing right after each RowDefinition is added keeps mRow
            // equal to the index of the newest row, so the first row is row 0.
            int mRow = -1;
            mG.RowDefinitions.Add(new RowDefinition());
            mRow++;


            // 標題列 || Title Written
            Grid gT = new Grid();
            RowDefinition row;
            // Row 0 of gT has a fixed height of 18 * HeightScale for the header line. Row 1 takes
            // the remaining star height for the table.
            row = new RowDefinition(); row.Height = new GridLength(18 * HeightScale);
            gT.RowDefinitions.Add(row);
            gT.RowDefinitions.Add(new RowDefinition());
            gT.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox vb = new Viewbox();
            // The margin positions gT on the page: l and t come from the offset helpers, and E and
            // S are taken directly from the parameters.
            gT.Margin = new Thickness(l, t, E, S);
            gT.Width = D * WidthScale; gT.Height = Dep * HeightScale;

            gT.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0); Grid.SetColumn(vb, 0);

            vb.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its content non-uniformly, so the header line
            // is stretched to the box's size in both directions instead of keeping its aspect
            // ratio.
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            // Each label takes one element from the segment array that ExpandTemplateSegments
            // returns, at indexes 0, 0, 2 and 1. Each resource string must yield at least that
            // many segments, or the indexing throws.
            string s1 = (string)GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0]; //"日期";
            string s2 = (string)GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0]; //"時間";
            string s4 = (string)GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[2]; //"拉胡卡";
            string s5 = (string)GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroChartTypeNm"), ref LanguageResources)[1]; //"大運";
            
            // The four labels are joined with commas and split again. HeaderTexts[0] to [3] line
            // up with the four labels only as long as none of them contains a comma itself.
            HeaderTexts = (s1 + "," + s2 + "," + s4 + "," + s5).Split(',');
            
            //StackPanel
            StackPanel sP = new StackPanel(), sP_img = new StackPanel();
            // The header is built as label/value pairs in one horizontal StackPanel. Labels use
            // ThemeColor05 in bold at LabelFontSize, and values use ThemeColor10 at CellFontSize
            // with TextStyle05.
            sP_img.Orientation = System.Windows.Controls.Orientation.Horizontal;
            sP_img.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

            mT = new TextBlock();	// 日期标题
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            mT.FontSize = LabelFontSize; 
            mT.FontFamily = Fonts.TextFamily03;
            mT.FontWeight = FontWeights.Bold;
            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = HeaderTexts[0];
            sP_img.Children.Add(mT);

            mT = new TextBlock();
            mT.FontSize = CellFontSize;
            mT.FontFamily = Fonts.TextFamily25;
            mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            mT.Margin = new Thickness(0, 0, 5, 0);
            // DOB supplies the date text through DateToStr. The next pair does the same with TOB
            // and TimeToStrFull.
            mT.Text = WorkingSet.DOB.DateToStr();
            sP_img.Children.Add(mT);

            mT = new TextBlock();	// 時間标题
            mT.FontSize = LabelFontSize;
            mT.FontFamily = Fonts.TextFamily03;
            mT.FontWeight = FontWeights.Bold;
            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = HeaderTexts[1];
            sP_img.Children.Add(mT);

            mT = new TextBlock();
            mT.FontSize = CellFontSize;
            mT.FontFamily = Fonts.TextFamily25;
            mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = WorkingSet.TOB.TimeToStrFull();
            sP_img.Children.Add(mT);

            mT = new TextBlock();	// 出生地标题
            mT.FontSize = LabelFontSize;
            mT.FontFamily = Fonts.TextFamily03;
            mT.FontWeight = FontWeights.Bold;
            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;

            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            mT.Margin = new Thickness(0, 0, 5, 0);
            // HeaderTexts[2], taken from segment 2 of the lRahuKaal resource, is the label placed
            // before WorkingSet.City.
            mT.Text = HeaderTexts[2];
            sP_img.Children.Add(mT);

            mT = new TextBlock();
            mT.FontSize = CellFontSize;
            mT.FontFamily = Fonts.TextFamily25;

            mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = WorkingSet.City;
            sP_img.Children.Add(mT);

            // Sets the shared static DallaRa.GlobalFunction.gPackageType to 12 before Teva is
            // created and run. Nothing in this method restores it afterwards, so the value stays
            // in place after the method returns.
            DallaRa.GlobalFunction.gPackageType = 12;
            Teva tM_teva = new Teva();

            double[] degrees;
            byte[] flagsA, flagsB, flagsC;
            int[] positions;
            int ayanamsaIndex;
            double ayanamsaValue;
            // CallPlanetDegreeCalc fills seven out values. Only degrees, ayanamsaIndex and
            // ayanamsaValue are read in this method.
            tM_teva.CallPlanetDegreeCalc(out degrees, out flagsA, out flagsB,
                out flagsC, out positions, out ayanamsaIndex, out ayanamsaValue);

            string sm = "";

            // 星座
            mT = new TextBlock();	// 星座
            mT.FontSize = LabelFontSize;
            mT.FontFamily = Fonts.TextFamily03;
            mT.FontWeight = FontWeights.Bold;
            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = HeaderTexts[3];
            sP_img.Children.Add(mT);

            mT = new TextBlock();
            // Unlike the other value cells, the sign name uses LabelFontSize and TextFamily03,
            // while keeping the value colour and TextStyle05.
            mT.FontSize = LabelFontSize;
            mT.FontFamily = Fonts.TextFamily03;
            mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            mT.Margin = new Thickness(0, 0, 5, 0);
            // Rasi values are treated as 1-based here, so a Rasi[0] of 1 selects SignNames[0]. A
            // value of 0 would index -1 and throw.
            mT.Text = SignNames[WorkingSet.Rasi[0] - 1];
            sP_img.Children.Add(mT);

            CalculationHelpers aM_common = new CalculationHelpers();
            // degrees[0] is formatted into sm by FormatHourMinuteSecondRound and shown after a ":
            // " prefix.
            aM_common.FormatHourMinuteSecondRound(degrees[0], out sm);

            mT = new TextBlock();
            mT.FontSize = CellFontSize;
            mT.FontFamily = Fonts.TextFamily25;
            mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = ": " + sm;
            sP_img.Children.Add(mT);

            sm = "";
            // Indexes 0 to 9 each have their own name. Any higher index reuses AyanamsaNames[10]
            // with the remainder appended, so an index of 12 shows AyanamsaNames[10] followed by
            // "2".
            if (ayanamsaIndex < 10)
            {
                sm = AyanamsaNames[ayanamsaIndex];
            }
            else
            {
                sm = AyanamsaNames[10] + (ayanamsaIndex - 10);
            }

            mT = new TextBlock();
            mT.FontSize = LabelFontSize;
            mT.FontFamily = Fonts.TextFamily03;
            mT.FontWeight = FontWeights.Bold;
            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = sm;
            sP_img.Children.Add(mT);

            // s1 is reused for the ayanamsa value. Its earlier Date label was already copied into
            // HeaderTexts, so overwriting it does not change any text already shown.
            aM_common.FormatSignedHms(ayanamsaValue, out s1);

            mT = new TextBlock();
            mT.FontSize = CellFontSize;
            mT.FontFamily = Fonts.TextFamily25;
            mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            mT.Margin = new Thickness(0, 0, 5, 0);
            mT.Text = ": " + s1;
            sP_img.Children.Add(mT);
            
            sP.Children.Add(sP_img);
            // The header panel is nested in sP, sP goes into the first Viewbox, and that Viewbox
            // sits in row 0 of gT.
            vb.Child = sP;
            gT.Children.Add(vb);
                      
            // A second Viewbox is created for row 1 of gT. It will hold the table, with or without
            // a border.
            vb = new Viewbox();
            Grid.SetRow(vb, 1); Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = HorizontalAlignment.Left;
            vb.Stretch = System.Windows.Media.Stretch.Fill;
            
            Astronomy aSS = new Astronomy();

            double[][] shadbala;
            // shadbala is a jagged array read below as shadbala[figure][planet - 1]. Rows 6 to 10
            // each need at least seven entries.
            aSS.CallShadBalCalc(out shadbala);

            // mRow becomes 1, so the title below can span rows 0 and 1.
            mG.RowDefinitions.Add(new RowDefinition());
            mRow++;

            // 說明：highlight爲標題列顏色
            //
            mT = new TextBlock();	// ShadBalaHighlight
            mT.FontSize = TitleFontSize2;
            mT.FontFamily = Fonts.TextFamily06;
            mT.FontWeight = GetFontWeight(Fonts.TextStyle06);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle06);	

            mT.HorizontalAlignment = HorizontalAlignment.Center;
            mT.VerticalAlignment = VerticalAlignment.Center;
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);			// highlight
            // The title covers rows 0 and 1 and all eight columns, so it is centred over the whole
            // table.
            Grid.SetRow(mT, mRow - 1); Grid.SetRowSpan(mT, 2);
            Grid.SetColumn(mT, 0); Grid.SetColumnSpan(mT, 8);
            mT.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("ShadbalOptNm"), ref LanguageResources)[0];
            mG.Children.Add(mT);
	    
            mG.RowDefinitions.Add(new RowDefinition());
            mRow++;
            
            // HeaderTexts is replaced with the segments of PrnShadBalaStr. Only index 1 and
            // indexes 21 to 25 are read, so the array needs at least 26 entries.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnShadBalaStr"), ref LanguageResources);
            

            int i;
            // Row 2 gets one planet name per column. Planet i goes into column i, matching the
            // seven 68-unit columns.
            for (i = 1; i <= 7; i++)
            {
                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                mT.FontSize = HeaderFontSize; mT.FontFamily = Fonts.TextFamily08;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle08);	
                mT.FontStyle = GetFontStyle(Fonts.TextStyle08);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, i);
                mT.HorizontalAlignment = HorizontalAlignment.Right;
                mT.Margin = new Thickness(0, 0, BorderPadRight, 0);

                mT.VerticalAlignment = VerticalAlignment.Center;
                // PlanetNames2 is read from index 1 to 7 here, so index 0 is not shown in this
                // row.
                mT.Text = PlanetNames2[i];
                mG.Children.Add(mT);
            }
            mG.RowDefinitions.Add(new RowDefinition());
            mRow++;

            mT = new TextBlock();
            mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            mT.FontSize = LabelFontSize; mT.FontFamily = Fonts.TextFamily03;
            mT.FontWeight = GetFontWeight(Fonts.TextStyle03);	
            mT.FontStyle = GetFontStyle(Fonts.TextStyle03);	

            Grid.SetRow(mT, mRow); Grid.SetColumn(mT, 0);
            mT.HorizontalAlignment = HorizontalAlignment.Left;

            mT.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            mT.VerticalAlignment = VerticalAlignment.Center;
            // Row 3 is labelled with HeaderTexts[1]. Its values come from ActiveSet.SHAD rather
            // than from the shadbala array.
            mT.Text = HeaderTexts[1];
            mG.Children.Add(mT);

            // The loop variable i runs from 20 to 24, which adds rows 4 to 8 and labels them with
            // HeaderTexts[21] to [25]. When the loop ends, mRow is 8.
            for (i = 20; i < 25; i++)
            {
                mG.RowDefinitions.Add(new RowDefinition());
                mRow++;

                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                mT.FontSize = LabelFontSize; mT.FontFamily = Fonts.TextFamily03;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle03);	
                mT.FontStyle = GetFontStyle(Fonts.TextStyle03);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, 0);
                mT.HorizontalAlignment = HorizontalAlignment.Left;

                mT.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                mT.VerticalAlignment = VerticalAlignment.Center;
                mT.Text = HeaderTexts[i + 1];
                mG.Children.Add(mT);
            }

            for (i = 1; i <= 7; i++)
            {
                // mRow is reset to 3 for every planet, so each pass writes one column from row 3
                // down to row 8. It is left at 8 after the last pass.
                mRow = 3;
                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mT.FontSize = CellFontSize; mT.FontFamily = Fonts.TextFamily25;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle05);
                mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, i);
                mT.HorizontalAlignment = HorizontalAlignment.Right;
                mT.VerticalAlignment = VerticalAlignment.Center;
                mT.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // ActiveSet.SHAD[0] is indexed by i directly (1 to 7), while the shadbala rows
                // below use i - 1. For the first planet, SHAD[0][1] pairs with shadbala[6][0].
                mT.Text = String.Format("{0:F0}", DallaRa.GlobalFunction.ActiveSet.SHAD[0][i]);
                mG.Children.Add(mT);

                mRow++;
                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mT.FontSize = CellFontSize; mT.FontFamily = Fonts.TextFamily25;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
                mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, i);
                mT.HorizontalAlignment = HorizontalAlignment.Right;
                mT.VerticalAlignment = VerticalAlignment.Center;
                mT.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // F0 rounds to a whole number, so a value of 412.6 prints as 413.
                mT.Text = String.Format("{0:F0}", shadbala[6][i - 1]);
                mG.Children.Add(mT);

                mRow++;
                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mT.FontSize = CellFontSize; mT.FontFamily = Fonts.TextFamily25;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
                mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, i);
                mT.HorizontalAlignment = HorizontalAlignment.Right;
                mT.VerticalAlignment = VerticalAlignment.Center;
                mT.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // Rows 5 and 7 use F1, one decimal place, so 3.46 prints as 3.5. Rows 4, 6 and 8
                // use F0.
                mT.Text = String.Format("{0:F1}", shadbala[7][i - 1]);
                mG.Children.Add(mT);

                mRow++;
                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mT.FontSize = CellFontSize; mT.FontFamily = Fonts.TextFamily25;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
                mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, i);
                mT.HorizontalAlignment = HorizontalAlignment.Right;
                mT.VerticalAlignment = VerticalAlignment.Center;
                mT.Margin = new Thickness(0, 0, BorderPadRight, 0);
                mT.Text = String.Format("{0:F0}", shadbala[8][i - 1]);
                mG.Children.Add(mT);

                mRow++;
                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mT.FontSize = CellFontSize; mT.FontFamily = Fonts.TextFamily25;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
                mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, i);
                mT.HorizontalAlignment = HorizontalAlignment.Right;
                mT.VerticalAlignment = VerticalAlignment.Center;
                mT.Margin = new Thickness(0, 0, BorderPadRight, 0);
                mT.Text = String.Format("{0:F1}", shadbala[9][i - 1]);
                mG.Children.Add(mT);

                mRow++;
                mT = new TextBlock();
                mT.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                mT.FontSize = CellFontSize; mT.FontFamily = Fonts.TextFamily25;
                mT.FontWeight = GetFontWeight(Fonts.TextStyle05);	
                mT.FontStyle = GetFontStyle(Fonts.TextStyle05);	

                Grid.SetRow(mT, mRow); Grid.SetColumn(mT, i);
                mT.HorizontalAlignment = HorizontalAlignment.Right;
                mT.VerticalAlignment = VerticalAlignment.Center;
                mT.Margin = new Thickness(0, 0, BorderPadRight, 0);
                mT.Text = String.Format("{0:F0}", shadbala[10][i - 1]);
                mG.Children.Add(mT);           
            }

            // BordersEnabled chooses between a grid with a border and rule lines, or the bare grid.
            if (BordersEnabled)
            {
                Border mB = new Border();
                mB.BorderThickness = new Thickness(1, 1, 1, 1);
                mB.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);	// border color
                mB.CornerRadius = new CornerRadius(BorderRadius);

                int High = 7;
                        
                // mRow is 8 here, so mRow + 1 passes 9, the number of rows in mG. High + 1 passes
                // 8, the number of columns.
                AddVerticalRules(ref mG, 2, mRow + 1, High);
                AddRowRules(ref mG, new int[] { 1, 2 }, High + 1, 2);
                AddRangeRowRules(ref mG, 3, High + 1, mRow);

                // mG was passed by ref to the rule helpers, so the border wraps whatever grid mG
                // holds after those calls.
                mB.Child = mG;
                vb.Child = mB;
            }
            else
            {
                // Without BordersEnabled the grid goes straight into the Viewbox, with no border and no
                // rules.
                vb.Child = mG;  // 這代表不要畫線                              
            }

            gT.Children.Add(vb);
            // Adding gT to Page.Children is the last step. By then both Viewboxes are filled and
            // gT carries its final margins and size.
            Page.Children.Add(gT);
        }
    }
}

/*
 * Builds the blocks of a pocket-size horoscope print page and adds each to Page.Children. Seven
 * short methods each expand one localized template with GlobalState.ExpandTemplateSegments, take
 * one segment by a fixed index and pass it to AddStretchedTitle. The three longer methods follow
 * one pattern: reset BaseOffset, call ComputeScale(width, height), take the smaller of ScaleX and
 * ScaleY as the font ratio, and write shared font-size fields that the later lines read. Each then
 * builds an outer Grid whose margin pairs the scaled left and top with the raw right and bottom,
 * nests its content inside and adds that Grid to the page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Windows.Xps.Packaging;
using System.Resources;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws the pocket-size heading from segment 0 of PrnPocketSizeHeaders. If the template
        /// expands to fewer segments than the index needs, the array access throws.
        /// </summary>
        private void PrintPocketSizeHeaders(double left, double right, double top, double bottom, double width, double height)
        {
            string[] tmpPkt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPocketSizeHeaders"), ref LanguageResources);
            AddStretchedTitle(tmpPkt[0], left, right, top, bottom, width, height);
        }
        
        /// <summary>
        /// Uses segment 12, so PrnBirthDetailStr must expand to at least 13 segments.
        /// </summary>
        private void PrintBirthDetail(double left, double right, double top, double bottom, double width, double height)
        {
            string[] tmpPkt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources);
            AddStretchedTitle(tmpPkt[12], left, right, top, bottom, width, height);
        }
        
        /// <summary>
        /// Takes segment 7 of PrnAstroHeader. PrintAstroSubHeader and PrintAstroTitle read segments
        /// 8 and 2 of the same template, and each call expands it again.
        /// </summary>
        private void PrintAstroHeader3(double left, double right, double top, double bottom, double width, double height)
        {
            string[] tmpPkt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources);
            AddStretchedTitle(tmpPkt[7], left, right, top, bottom, width, height);
        }
        
        /// <summary>
        /// Segment 7 of TevaAvakhadaOptNm. PrintAvakhadaTitle reads segment 5 of the same template.
        /// </summary>
        private void PrintAvakhadaOption(double left, double right, double top, double bottom, double width, double height)
        {
            string[] tmpPkt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources);
            AddStretchedTitle(tmpPkt[7], left, right, top, bottom, width, height);
        }
        
        /// <summary>
        /// Segment 8 of PrnAstroHeader, the entry after the one PrintAstroHeader3 uses.
        /// </summary>
        private void PrintAstroSubHeader(double left, double right, double top, double bottom, double width, double height)
        {
            string[] tmpPkt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources);
            AddStretchedTitle(tmpPkt[8], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// Segment 2 of PrnAstroHeader.
        /// </summary>
        private void PrintAstroTitle(double left, double right, double top, double bottom, double width, double height)
        {
            string[] tmpPkt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources);
            AddStretchedTitle(tmpPkt[2], left, right, top, bottom, width, height);
        }
        
        /// <summary>
        /// Segment 5 of TevaAvakhadaOptNm.
        /// </summary>
        private void PrintAvakhadaTitle(double left, double right, double top, double bottom, double width, double height)
        {
            string[] tmpPkt = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TevaAvakhadaOptNm"), ref LanguageResources);
            AddStretchedTitle(tmpPkt[5], left, right, top, bottom, width, height);
        }
        
        /// <summary>
        /// Prints one centred line: an ayanamsa label chosen from the id that Teva returns, a
        /// colon, and the jd value formatted by FormatSignedHms.
        /// </summary>
        private void PrintPlanetPosition(double left, double right, double top, double bottom, double width, double height)
        {
            // Right and bottom go into the margin unscaled, and only left and top pass through
            // ScaleHorizontal and ScaleVertical.
            double unscaledLeft = left, rightMargin = right, bottomMargin = bottom;
            // BaseOffset is set to zero before ComputeScale runs, so this block starts from no
            // offset whatever the previous block left behind.
            BaseOffset = 0;
            ComputeScale(width, height);
            // The smaller scale factor keeps text inside both dimensions. For example, with ScaleX
            // 1.2 and ScaleY 0.9 the ratio is 0.9. With BaseSize + Padding = 12 that gives 10.8,
            // which the int cast truncates to 10.
            double cal_Ratio = ScaleX;
            if (ScaleX > ScaleY)
                cal_Ratio = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * cal_Ratio);
            // Chart types other than 0 and 11 get a value font 4 points smaller before scaling.
            // For example, with BaseSize 10, Padding 2 and ratio 1, the size is 8 instead of 12.
            if ((ChartType != 0) && (ChartType != 11))
            {
                CellFontSize = (int)((BaseSize - 4 + Padding) * cal_Ratio);
            }
            else
            {
                CellFontSize = (int)((BaseSize + Padding) * cal_Ratio);
            }
            double scaledLeft = ScaleHorizontal(unscaledLeft), scaledTop = ScaleVertical(top);

            Grid g_Rah_Ret_Sts = new Grid();
            g_Rah_Ret_Sts.RowDefinitions.Add(new RowDefinition());
            g_Rah_Ret_Sts.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox v_Rah_Ret_Sts = new Viewbox();

            // The width and height below are scaled by WidthScale and HeightScale, while the right
            // and bottom margins here are not.
            g_Rah_Ret_Sts.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            g_Rah_Ret_Sts.Width = width * WidthScale;
            g_Rah_Ret_Sts.Height = height * HeightScale;
            g_Rah_Ret_Sts.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // The Viewbox sits in the grid's only cell and scales the stack panel to the grid's
            // size.
            Grid.SetRow(v_Rah_Ret_Sts, 0);
            Grid.SetColumn(v_Rah_Ret_Sts, 0);
            

            CalculationHelpers leoMeanRah = new CalculationHelpers();
            // gPackageType is a global and is set before Teva is created and queried. It keeps the
            // value 12 after this method returns.
            GlobalFunction.gPackageType = 12;
            Teva t = new Teva();
            double[] the;
            byte[] clr, fnt, tx;
            int[] img; 
            int id; double jd;
            // Of the values this call returns, only id and jd are read below.
            t.CallPlanetDegreeCalc(out the, out clr, out fnt, out tx, out img, out id, out jd);
            string s2 = "";
            // An id below 10 indexes AyanamsaNames directly. An id of 10 or more uses
            // AyanamsaNames[10] followed by the offset, so id 13 gives AyanamsaNames[10] + "3" + "
            // " + MiscStrings[1]. A negative id would throw.
            if (id < 10)
                s2 = AyanamsaNames[id] + " " + MiscStrings[1];
            else
                s2 = AyanamsaNames[10] +
                                    (id - 10).ToString() + " " + MiscStrings[1];
            new Astronomy();
            string strTransDeg;
            
            // Formats jd as signed text into strTransDeg, which becomes the value after the colon.
            leoMeanRah.FormatSignedHms(jd, out strTransDeg);
            StackPanel s_Rah_Retro_Status = new StackPanel();

            s_Rah_Retro_Status.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            TextBlock t_Rah_Retro_Status = new TextBlock();
            t_Rah_Retro_Status.FontWeight = GetFontWeight(Fonts.TextStyle01);
            t_Rah_Retro_Status.FontStyle = GetFontStyle(Fonts.TextStyle01);
            t_Rah_Retro_Status.HorizontalAlignment = HorizontalAlignment.Center;
            // One TextBlock holds two runs in the same colour: the label in TextFamily01 at
            // SmallFontSize2, and the value in TextFamily25 at CellFontSize. For chart types other
            // than 0 and 11, CellFontSize is the smaller of the two.
            Run Rhu_Retorg_1 = new Run();
            Rhu_Retorg_1.FontFamily = Fonts.TextFamily01;
            Rhu_Retorg_1.Text = s2;
            Rhu_Retorg_1.FontSize = SmallFontSize2;
            Rhu_Retorg_1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            t_Rah_Retro_Status.Inlines.Add(Rhu_Retorg_1);

            Run Rhu_Retorg_2 = new Run();
            Rhu_Retorg_2.FontFamily = Fonts.TextFamily25;
            Rhu_Retorg_2.Text = " : " + strTransDeg;
            Rhu_Retorg_2.FontSize = CellFontSize;
            Rhu_Retorg_2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            t_Rah_Retro_Status.Inlines.Add(Rhu_Retorg_2);
            s_Rah_Retro_Status.Children.Add(t_Rah_Retro_Status);


            // The nesting order is StackPanel, then Viewbox, then Grid, then Page. The outer grid
            // only fixes position and size.
            v_Rah_Ret_Sts.Child = s_Rah_Retro_Status;

            g_Rah_Ret_Sts.Children.Add(v_Rah_Ret_Sts);
            Page.Children.Add(g_Rah_Ret_Sts);
        }

        /// <summary>
        /// Prints a three-line block: two header pairs from PrnRetroCombustRahuStr and a line
        /// naming the Rahu variant.
        /// </summary>
        private void PrintRetroCombustRahu(double left, double right, double top, double bottom, double width, double height)
        {
            double ml = left, mr = right, mb = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double cal_Ratio = ScaleX;
            if (ScaleX > ScaleY)
                cal_Ratio = ScaleY;
            SmallFontSize2 = (int)((BaseSize + Padding) * cal_Ratio);
            double mx = ScaleHorizontal(ml), my = ScaleVertical(top);
            // HeaderTexts is a shared field and is overwritten here. Segments 0 to 3 are read, so
            // the template must expand to at least four.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnRetroCombustRahuStr"), ref LanguageResources);

            // gRetroRahu holds the text rows and gets rows inside the loop. The outer g_RetroRahu
            // carries the margin and centring.
            Grid gRetroRahu = new Grid();
            gRetroRahu.Width = width * WidthScale;
            gRetroRahu.Height = height * HeightScale;

            Grid g_RetroRahu = new Grid();
            g_RetroRahu.RowDefinitions.Add(new RowDefinition());
            g_RetroRahu.ColumnDefinitions.Add(new ColumnDefinition());
            g_RetroRahu.Margin = new Thickness(mx, my, mr, mb);
            g_RetroRahu.Width = width * WidthScale;
            g_RetroRahu.Height = height * HeightScale;
            g_RetroRahu.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            g_RetroRahu.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            // Places the inner grid in the outer grid's single cell.
            Grid.SetRow(gRetroRahu, 0);
            Grid.SetColumn(gRetroRahu, 0);

            // The OptRahu flag chooses which name appears after PlanetNames[8] on the third line.
            string rahuName = GlobalFunction.OptRahu ? RahuNames[0] : RahuNames[1];
            string[] statusLines = new string[] {
                HeaderTexts[0] + "  " + HeaderTexts[1],
                HeaderTexts[2] + "  " + HeaderTexts[3],
                PlanetNames[8] + " " + Colon + " " + rahuName
            };

            // A row is added before each TextBlock, so Grid.SetRow(rownum) always targets a row
            // that exists. The inner grid ends with three rows.
            for (int rownum = 0; rownum < statusLines.Length; rownum++)
            {
                gRetroRahu.RowDefinitions.Add(new RowDefinition());
                TextBlock txtblck = new TextBlock();
                txtblck.FontSize = SmallFontSize2;
                txtblck.FontFamily = Fonts.TextFamily01;
                txtblck.FontWeight = GetFontWeight(Fonts.TextStyle01);
                txtblck.FontStyle = GetFontStyle(Fonts.TextStyle01);
                txtblck.HorizontalAlignment = HorizontalAlignment.Center;
                // Only the two header lines are centred vertically. The Rahu line keeps the
                // TextBlock default alignment.
                if (rownum < 2)
                    txtblck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);

                Grid.SetRow(txtblck, rownum);
                Grid.SetColumn(txtblck, 0);
                txtblck.Text = statusLines[rownum];
                gRetroRahu.Children.Add(txtblck);
            }

            g_RetroRahu.Children.Add(gRetroRahu);
            Page.Children.Add(g_RetroRahu);
        }
        
        /// <summary>
        /// Builds a five-column table with a title spanning rows 0 and 1, a header row at row 2,
        /// and twelve house rows at rows 3 to 14. Each house row has its number, its chalit sign
        /// and degree, and its cusp sign and degree.
        /// </summary>
        private void PrintBhavaChalitTable(double left, double right, double top, double bottom, double width, double height)
        {
            double ml = left, mr = right, mb = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double mx = ScaleHorizontal(ml), my = ScaleVertical(top);
            double cal_Ratio = ScaleX;

            if (ScaleX > ScaleY)
                cal_Ratio = ScaleY;

            SmallFontSize2 = (int)((BaseSize + Padding) * cal_Ratio);
            // All five font sizes share the same min-scale ratio, so they stay in proportion when
            // the block is resized.
            HeaderFontSize = (int)((HeaderFontBase + Padding) * cal_Ratio);
            LabelFontSize = (int)((LabelBaseSize + Padding) * cal_Ratio);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * cal_Ratio);
            CellFontSize = (int)((ValueBaseSize + Padding) * cal_Ratio);

            CalculationHelpers mVaastu = new CalculationHelpers();
            // Joins segment 3 of PrnAstroHeader with tBhavaChalitDegree using SegmentSeparator and
            // expands the result again. HeaderTexts[0] becomes the title and [1] to [3] the column
            // headers, so at least four segments must result.
            HeaderTexts = GlobalState.ExpandTemplateSegments(string.Concat(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[3], GlobalState.SegmentSeparator, LanguageResources.GetString("tBhavaChalitDegree")), ref LanguageResources);
            Grid gBChalit = new Grid();

            gBChalit.Width = width * WidthScale;
            gBChalit.Height = height * HeightScale;

            // The fixed base widths are 50, 70, 65, 70 and 65, times ScaleX. At ScaleX 1.5 they
            // total 480 instead of 320.
            ColumnDefinition col_Httl = new ColumnDefinition();
            col_Httl.Width = new GridLength(50 * ScaleX);
            gBChalit.ColumnDefinitions.Add(col_Httl);
            col_Httl = new ColumnDefinition();
            col_Httl.Width = new GridLength(70 * ScaleX);
            gBChalit.ColumnDefinitions.Add(col_Httl);
            col_Httl = new ColumnDefinition();
            col_Httl.Width = new GridLength(65 * ScaleX);
            gBChalit.ColumnDefinitions.Add(col_Httl);
            col_Httl = new ColumnDefinition();
            col_Httl.Width = new GridLength(70 * ScaleX);
            gBChalit.ColumnDefinitions.Add(col_Httl);
            col_Httl = new ColumnDefinition();
            col_Httl.Width = new GridLength(65 * ScaleX);
            gBChalit.ColumnDefinitions.Add(col_Httl);

            TextBlock txtblck;
            // rownum starts at -1 and is incremented each time a row is added, so it always holds
            // the index of the last row added.
            int rownum = -1;

            gBChalit.RowDefinitions.Add(new RowDefinition());
            rownum++;
            StackPanel sp_BCH_Chalit = new StackPanel();
            sp_BCH_Chalit.Orientation = Orientation.Vertical;
            sp_BCH_Chalit.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid g_BChalit = new Grid();
            g_BChalit.RowDefinitions.Add(new RowDefinition());
            g_BChalit.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox v_BChalit = new Viewbox();
            // Fill stretches the table to the grid's width and height independently, so the
            // table's aspect ratio can change.
            v_BChalit.Stretch = Stretch.Fill;
            g_BChalit.Margin = new Thickness(mx, my, mr, mb);

            g_BChalit.Width = width * WidthScale;
            g_BChalit.Height = height * HeightScale;
            g_BChalit.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(v_BChalit, 0);
            Grid.SetColumn(v_BChalit, 0);
            v_BChalit.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            v_BChalit.Stretch = System.Windows.Media.Stretch.Fill;
            // New Data used to calculate the all houses Cusps 
            House_KP House_KP = new House_KP();
            double[] HouseCusps = null, ChalitDeg = null;
            byte[] HouseNum = null, ChalitSign = null;

            // Fills four arrays. The loop below reads indices 1 to 12 only, so each array needs at
            // least 13 elements, and index 0 is never read.
            House_KP.CallChalitDegreesCalc(out HouseCusps, out ChalitDeg, out HouseNum, out ChalitSign);
           
            // Row 1 exists only so the title can span two rows.
            gBChalit.RowDefinitions.Add(new RowDefinition());
            rownum++;
 
            txtblck = new TextBlock();
            txtblck.FontSize = TitleFontSize2;
            txtblck.FontFamily = Fonts.TextFamily06;
            txtblck.FontWeight = GetFontWeight(Fonts.TextStyle06);
            txtblck.FontStyle = GetFontStyle(Fonts.TextStyle06);
            txtblck.HorizontalAlignment = HorizontalAlignment.Center;
            txtblck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            // The title is placed at row 0 across all five columns and both title rows.
            Grid.SetRow(txtblck, 0);
            Grid.SetColumn(txtblck, 0);
            Grid.SetColumnSpan(txtblck, 5);
            Grid.SetRowSpan(txtblck, 2);

            txtblck.Text = HeaderTexts[0];
            gBChalit.Children.Add(txtblck);

            // Row 2 is the header row. Header 0 takes column 0, header 1 spans columns 1 and 2,
            // and header 2 spans columns 3 and 4.
            gBChalit.RowDefinitions.Add(new RowDefinition());
            rownum++;
            for (int i = 0; i < 3; i++)
            {
                txtblck = new TextBlock();
                txtblck.FontSize = HeaderFontSize;
                txtblck.FontFamily = Fonts.TextFamily08;
                txtblck.FontWeight = GetFontWeight(Fonts.TextStyle08);
                txtblck.FontStyle = GetFontStyle(Fonts.TextStyle08);

                Grid.SetRow(txtblck, rownum);
                Grid.SetColumn(txtblck, i);
                if (i == 1) Grid.SetColumnSpan(txtblck, 2);
                if (i == 2)
                {
                    // Overrides the column i set above, because the second pair of data columns
                    // starts at column 3, not column 2.
                    Grid.SetColumn(txtblck, 3);
                    Grid.SetColumnSpan(txtblck, 2);
                }
                txtblck.HorizontalAlignment = HorizontalAlignment.Center;
                txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                txtblck.Text = HeaderTexts[i + 1];
                gBChalit.Children.Add(txtblck);
            }
            // Each pass adds one row, rows 3 to 14, and fills all five cells from house index i.
            for (int i = 1; i <= 12; i++)
            {
                gBChalit.RowDefinitions.Add(new RowDefinition());
                rownum++;
                txtblck = new TextBlock();
                // The house number uses the value font and ThemeColor05. The other four cells use
                // ThemeColor10.
                txtblck.FontSize = CellFontSize;
                txtblck.FontFamily = Fonts.TextFamily25;
                txtblck.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtblck.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txtblck, rownum);
                Grid.SetColumn(txtblck, 0);
                txtblck.HorizontalAlignment = HorizontalAlignment.Center;
                txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                txtblck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtblck.Text = i.ToString();
                gBChalit.Children.Add(txtblck);

                // Chalit Bhava Sign
                txtblck = new TextBlock();
                // Sign names use TextFamily05 at SmallFontSize2. The degree cells use TextFamily25
                // at CellFontSize.
                txtblck.FontSize = SmallFontSize2;
                txtblck.FontFamily = Fonts.TextFamily05;
                txtblck.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtblck.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txtblck, rownum);
                Grid.SetColumn(txtblck, 1);
                // Data cells are right-aligned and inset by BorderPadRight so the text does not
                // touch the rule lines.
                txtblck.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtblck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtblck.Margin = new Thickness(0, 0, BorderPadRight, 0);
                // HouseNum[i] is used as an index into RasiNames, so each value must be a valid index
                // into that array.
                txtblck.Text = RasiNames[(HouseNum[i])];
                gBChalit.Children.Add(txtblck);
                
                // Chalit Bhava Degree
                string s_deg;
                // FormatHourMinuteSecondRound writes its text to s_deg. The same variable is
                // reused for the cusp degree further down.
                mVaastu.FormatHourMinuteSecondRound(ChalitDeg[i], out s_deg);

                txtblck = new TextBlock();
                txtblck.FontSize = CellFontSize;
                txtblck.FontFamily = Fonts.TextFamily25;
                txtblck.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtblck.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txtblck, rownum);
                Grid.SetColumn(txtblck, 2);
                txtblck.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtblck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtblck.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtblck.Text = s_deg;
                gBChalit.Children.Add(txtblck);
                // Bhava Cusps Sign
                txtblck = new TextBlock();
                txtblck.FontSize = SmallFontSize2;
                txtblck.FontFamily = Fonts.TextFamily05;
                txtblck.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtblck.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txtblck, rownum);
                Grid.SetColumn(txtblck, 3);
                txtblck.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtblck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtblck.Margin = new Thickness(0, 0, BorderPadRight, 0);

                // ChalitSign[i] indexes RasiNames in the same way and must stay within its bounds.
                txtblck.Text = RasiNames[(ChalitSign[i])];
                gBChalit.Children.Add(txtblck);

                //   Bhava Cusps  Degree
                mVaastu.FormatHourMinuteSecondRound(HouseCusps[i], out s_deg);

                txtblck = new TextBlock();
                txtblck.FontSize = CellFontSize;
                txtblck.FontFamily = Fonts.TextFamily25;
                txtblck.FontWeight = GetFontWeight(Fonts.TextStyle05);
                txtblck.FontStyle = GetFontStyle(Fonts.TextStyle05);

                Grid.SetRow(txtblck, rownum);
                Grid.SetColumn(txtblck, 4);
                txtblck.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                txtblck.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                txtblck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                txtblck.Margin = new Thickness(0, 0, BorderPadRight, 0);
                txtblck.Text = s_deg;
                gBChalit.Children.Add(txtblck);
            }

            // The border and rule lines are drawn only when BordersEnabled is set. Otherwise the bare grid
            // goes straight into the Viewbox.
            if (BordersEnabled)
            {
                Border bor_chalit_grid = new Border();
                bor_chalit_grid.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                bor_chalit_grid.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bor_chalit_grid.CornerRadius = new CornerRadius(BorderRadius);
                // Five columns have four inner boundaries, and cnt_of_col + 1 gives the column
                // count back.
                int cnt_of_col = 4;
                // rownum + 1 is the total row count, 15. The grid is passed by ref, so the helpers
                // add their rules to it.
                AddStaggeredVerticalRules(ref gBChalit, new int[] {2,3,2,3}, rownum + 1, cnt_of_col);
                int[] mcolSpan = new int[2] { 1, 2 };
                // Rules for the header rows, with column spans 1 and 2 matching the header layout.
                AddRowRules(ref gBChalit, mcolSpan, cnt_of_col + 1, 2);
                // Rules across the house rows, from row 3 to the last row, rownum, which is 14.
                AddRangeRowRules(ref gBChalit, 3, cnt_of_col + 1, rownum);
                // The grid goes inside the rounded border, and the border becomes the Viewbox's
                // child.
                bor_chalit_grid.Child = gBChalit;
                v_BChalit.Child = bor_chalit_grid;
            }
            else
                v_BChalit.Child = gBChalit;

            // The Viewbox sits in the outer grid's single cell, and that grid places the table on
            // the page.
            g_BChalit.Children.Add(v_BChalit);
            Page.Children.Add(g_BChalit);
        }
    }
}

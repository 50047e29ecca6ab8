/*
 * Builds one printed page with two ascendant tables, one for each of two fixed latitudes, and adds
 * it to Page inside a scaled Viewbox. Sizes come first: the paper values are scaled, then four
 * font sizes are derived from a capped scale factor. Everything is laid out on a single
 * seven-column Grid whose row count grows as each table is added. For each latitude a SetClass is
 * made the global active set, astronomy data is refreshed, and the Panchang report fills two
 * arrays that are read in step to fill the cells. The global ayanamsa option is switched for the
 * duration and restored just before the method ends.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using DallaRa;
namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the page in order: scale, fonts, title row, then one header row, one
        /// column-heading row and 28 data rows for each of the two latitudes, then the outer rules.
        /// Each table starts one row after the last row of the one above it, so the rows themselves
        /// carry the layout. Besides adding to Page, it rewrites the font-size fields, Latitudes,
        /// Astronomy when null, and GlobalFunction.ActiveSet.
        /// </summary>
        private void BuildAscendantPage(double APaperHeight, double APaperWidth, 
              double APaperVerticalMargin, double APaperHorizontalMargin, double AssignedPgW, double AssignedPgH)
        {
            // The four paper values are kept under these local names. Later only the left and top
            // values are scaled; right and bottom go into the margin as passed.
            double unscaledLeft = APaperHeight; double unscaledRight = APaperWidth; double unscaledTop = APaperVerticalMargin;
            double unscaledBottom = APaperHorizontalMargin;
            
            // StartPage runs first and BaseOffset is reset to zero. ComputeScale then runs with
            // the assigned page size, and all the scale values read below are read after that
            // call.
            StartPage();
            BaseOffset = 0;
            ComputeScale((double)AssignedPgW, (double)AssignedPgH);
            double m_Left = ScaleHorizontal(unscaledLeft);
            double m_Right = unscaledRight;
            double m_Top = ScaleVertical(unscaledTop); 
            double m_Bottom = unscaledBottom;
            // The grid's usable size is the assigned page size times WidthScale and HeightScale.
            // grid70 is later given the same size.
            double m_usefulwidth = (AssignedPgW * WidthScale);
            double m_usefulheight = (AssignedPgH * HeightScale);
            // Fonts use the smaller of ScaleX and ScaleY. For example, ScaleX 1.2 and ScaleY 1.0
            // give 1.0, so text stays at its base size even when the page is wider.
            double fontScale = ScaleX;

            // The scale factor is capped at ScaleY so fonts do not grow past that multiple of their
            // base sizes.
            if (fontScale > ScaleY) { fontScale = ScaleY; }
            // Any ChartType other than 0 and 11 takes the landscape bases. The (int) casts drop
            // fractions: with BaseSize 10, Padding 0 and fontScale 1.25, SmallFontSize2 becomes
            // (int)13.75 = 13. CellFontSize uses the same formula in both branches.
            if (ChartType != 0 && ChartType != 11) { SmallFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                TitleFontSize = (int)((LandscapeHeaderFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((LandscapeBaseSize - 2 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale); } 
            else { SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            }
            // One CalculationHelpers instance does all the formatting below: hour values from fd
            // and zodiac positions from hr.
            CalculationHelpers mAstroConverter = new CalculationHelpers();
            Grid mainGrid = new Grid();

            // mainGrid gets a fixed size, but the Viewbox around it stretches it to fill grid70's
            // single star cell.
            mainGrid.Width = m_usefulwidth; mainGrid.Height = m_usefulheight;
            ColumnDefinition wa = new ColumnDefinition();
            // Seven columns: a narrow label column and six data columns, all scaled by ScaleX. The
            // column spans of 7 used below depend on this count.
            wa.Width = new GridLength(40 * ScaleX); mainGrid.ColumnDefinitions.Add(wa);
            wa = new ColumnDefinition(); wa.Width = new GridLength(100 * ScaleX); mainGrid.ColumnDefinitions.Add(wa);
            wa = new ColumnDefinition(); wa.Width = new GridLength(100 * ScaleX); mainGrid.ColumnDefinitions.Add(wa);
            wa = new ColumnDefinition(); wa.Width = new GridLength(100 * ScaleX); mainGrid.ColumnDefinitions.Add(wa);
            wa = new ColumnDefinition(); wa.Width = new GridLength(100 * ScaleX); mainGrid.ColumnDefinitions.Add(wa);
            wa = new ColumnDefinition(); wa.Width = new GridLength(100 * ScaleX); mainGrid.ColumnDefinitions.Add(wa);
            wa = new ColumnDefinition();
            wa.Width = new GridLength(100 * ScaleX); mainGrid.ColumnDefinitions.Add(wa);

            // mrow holds the index of the row being filled. It starts at -1, so after the two
            // title rows are added it is 1, and the title is placed at row mrow - 1 = 0 with a
            // span of 2.
            TextBlock src; int mrow = -1;

            // grid70 is the outer container added to Page. Its one star row and column hold the
            // Viewbox, and its margin carries the paper offsets.
            Grid grid70 = new Grid();
            RowDefinition rc1 = new RowDefinition(); rc1.Height = new GridLength(100 , GridUnitType.Star);
            grid70.RowDefinitions.Add(rc1);
            ColumnDefinition rc = new ColumnDefinition(); rc.Width = new GridLength(100 , GridUnitType.Star);
            grid70.ColumnDefinitions.Add(rc); 
            Viewbox 
            viewbox1 = new Viewbox();

            grid70.Margin = new Thickness(m_Left, m_Top, m_Right, m_Bottom);
            grid70.Width = AssignedPgW * WidthScale; grid70.Height = AssignedPgH * HeightScale;
            grid70.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox1, 0); Grid.SetColumn(viewbox1, 0); 
            viewbox1.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales width and height separately, so the table fills
            // the area even if that changes its proportions.
            viewbox1.Stretch = Stretch.Fill;
            LeoPrinting lb = this;
            string[] pvt, cLon, img;int i;

            string mText = ""; 
            var hhh = 7;
            // Latitudes feeds both the header direction word and the SetClass for each table. cLon
            // holds the same two values without the hemisphere letter, for display.
            lb.Latitudes = new string[2];
            lb.Latitudes[0] = "26:53N"; lb.Latitudes[1] = "28:39N";
            cLon = new string[2]; cLon[0] = "26:53"; cLon[1] = "28:39";

            // ChartType 0 selects the English title, city names and nearby-city lists. Every other
            // value, including 11, selects the second set of strings. pvt and img are indexed by
            // the table counter l, so each needs one entry per table.
            if (ChartType == 0)
            {
                mText = "Ascendent Table- Based on Sidereal Time"; 
                pvt = new string[2];
                pvt[0] = "(Agra 27:11, Darjiling 27:03, Lucknow 26:51, Gorakhpur 26:45)";
                pvt[1] = "(Meerut 29:01, Barelli 28:21, Muradabad 28:51, Bikaner 28:01)";

                img = new string[2];
                img[0] = "Jaipur";
                img[1] = "Delhi";
            }
            else {
                // These strings are shown as they are in the fonts set on their runs below; they
                // are not translated here.
                mText = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij"; pvt = new string[2];
                pvt[0] = "¼vkxjk 27%11] nkftZfyax 27%03] y[kuÅ 26%51] xksj[kiqj 26%45½";
                pvt[1] = "¼esjB 29%01] cjsyh 28%21] eqjknkckn 28%51] chdkusj 28%01½";

                img = new string[2];
                img[0] = "t;iqj";
                img[1] = "fnYyh";
            }

            // Two rows are added for the title. The title TextBlock spans both rows and all seven
            // columns.
            RowDefinition m_rc = new RowDefinition();
            mainGrid.RowDefinitions.Add(m_rc);
            mrow++; m_rc = new RowDefinition(); 
            mainGrid.RowDefinitions.Add(m_rc); mrow++;
            src = new TextBlock(); 
            src.FontSize = TitleFontSize; src.FontFamily = Fonts.TextFamily08;
            src.FontWeight = FontWeights.Bold;
            src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(src, mrow - 1); Grid.SetRowSpan(src, 2);
            Grid.SetColumn(src, 0); Grid.SetColumnSpan(src, 7);
            src.HorizontalAlignment = HorizontalAlignment.Center;
            src.VerticalAlignment = VerticalAlignment.Center;
            src.Text = mText; mainGrid.Children.Add(src);
            // orw holds the first data row of the table being built, so the vertical rules can
            // span from it to mrow.
            int orw = 0;
            Panchang uy = new Panchang();
            DtType ku = new DtType();
            
            SetClass ew;

            TmType v;
            double[] fd = null, hr = null;
            Border hdr;
            // Astronomy is created only when it is still null; an existing instance is reused.
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            v = new TmType();

            // The current OptAyanamsaIndex is kept in xp and replaced with 7 for both tables. It
            // is put back as the last step of the method.
            byte xp = GlobalFunction.OptAyanamsaIndex; GlobalFunction.OptAyanamsaIndex = 7;
            for (int l = 0; l < 2; l++)
            {
                // Each table starts right after the last existing row. For l = 0 that is row 2
                // after the title. For l = 1 there are 33 rows by then, so the header goes on rows
                // 33 and 34.
                mrow = mainGrid.RowDefinitions.Count - 1;
                RowDefinition rc2 = new RowDefinition();
                mainGrid.RowDefinitions.Add(rc2); mrow++;
                rc2 = new RowDefinition(); 
                mainGrid.RowDefinitions.Add(rc2);mrow++;
                src = new TextBlock();
                src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(src, mrow - 1); Grid.SetRowSpan(src, 2);
                Grid.SetColumn(src, 0); Grid.SetColumnSpan(src, 7);
                src.HorizontalAlignment = HorizontalAlignment.Center;
                src.VerticalAlignment = VerticalAlignment.Center;
                // The header is built from runs: a segment of the birth-details template, the
                // latitude digits, the direction word, then the city and nearby-city list when
                // they are not empty.
                Run inline = new Run();
                inline.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[hhh];
                inline.FontFamily = Fonts.TextFamily11; inline.FontSize = TitleFontSize2; inline.FontWeight = FontWeights.Bold;
                src.Inlines.Add(inline);
                inline = new Run();
                // The latitude number uses TextFamily25 and a font 4 points smaller than the runs
                // around it.
                inline.Text = " " + cLon[l]+" ";
                inline.FontFamily = Fonts.TextFamily25; inline.FontSize = TitleFontSize2 - 4;
                inline.FontWeight = FontWeights.Bold;
                src.Inlines.Add(inline);
                inline = new Run();
                // The direction word comes from the latitude this table is computed for.
                SetClass hdrSet = new SetClass();
                // Only the Direction part of the parsed latitude is used, as an index into the
                // direction label segments.
                hdrSet.Latitude.StrToLatLongType(Latitudes[l]);
                inline.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(hdrSet.Latitude.Direction)];
                inline.FontFamily = Fonts.TextFamily11; inline.FontSize = TitleFontSize2; inline.FontWeight = FontWeights.Bold;
                src.Inlines.Add(inline);
                // Empty city or list strings skip their run, so the header ends with the direction
                // word.
                if (img[l] != "")
                {
                    inline = new Run();
                    inline.Text = ImportantNotes +" "+ img[l];
                    inline.FontFamily = Fonts.TextFamily11; inline.FontSize = TitleFontSize2; inline.FontWeight = FontWeights.Bold;
                    src.Inlines.Add(inline);
                }
                if (pvt[l] != "")
                {
                    inline = new Run();
                    inline.Text = " " + pvt[l];
                    inline.FontFamily = Fonts.TextFamily11; inline.FontSize = SmallFontSize2 + 1;
                    src.Inlines.Add(inline);
                }
                mainGrid.Children.Add(src);
                // A thin top-only border on the header's second row, aligned to the bottom, draws
                // a line under the header text.
                hdr = new Border();
                hdr.BorderThickness = new Thickness(0 , 0.25 , 0, 0); hdr.CornerRadius = new CornerRadius(BorderRadius);
                hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                hdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(hdr, mrow); Grid.SetColumn(hdr, 0); Grid.SetColumnSpan(hdr, 7); mainGrid.Children.Add(hdr);

                // One more row holds the column headings for the six data columns, 1 to 6.
                m_rc = new RowDefinition(); 
                mainGrid.RowDefinitions.Add(m_rc);
                mrow++;
                string[] mvh = new string[3];
                mvh[0] = "jk"; mvh[1] = "d"; mvh[2] = "fo";
               
                for (int n = 1; n < 7; n++)
                {
                    // ChartType 0 builds each heading from four runs, with two of them raised as
                    // superscripts at half the cell font size. Other types use the three mvh
                    // strings in TextFamily06, joined by " : " separators.
                    if (ChartType == 0)
                    {
                        src = new TextBlock();
                        src.FontSize = CellFontSize;
                        src.FontFamily = Fonts.TextFamily25; 
                        src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        
                        Grid.SetRow(src, mrow); Grid.SetColumn(src, n);
                        src.HorizontalAlignment = HorizontalAlignment.Center;
                        src.VerticalAlignment = VerticalAlignment.Center;
                        inline = new Run("s : "); inline.BaselineAlignment = BaselineAlignment.Center;
                        inline.FontSize = CellFontSize; inline.FontWeight = FontWeights.Bold;
                        
                        inline.FontFamily = Fonts.TextFamily25; src.Inlines.Add(inline);
                        inline = new Run("o"); inline.BaselineAlignment = BaselineAlignment.Superscript;
                        inline.FontSize = CellFontSize * 0.5; inline.FontWeight = FontWeights.Bold;
                        inline.FontFamily = Fonts.TextFamily25; src.Inlines.Add(inline);
                        inline = new Run(" : "); inline.BaselineAlignment = BaselineAlignment.Center;
                        inline.FontSize = CellFontSize; inline.FontWeight = FontWeights.Bold;
                        inline.FontFamily = Fonts.TextFamily25; src.Inlines.Add(inline);
                        inline = new Run("'"); inline.BaselineAlignment = BaselineAlignment.Superscript;
                        inline.FontSize = CellFontSize * 0.5; inline.FontWeight = FontWeights.Bold;
                        inline.FontFamily = Fonts.TextFamily25; src.Inlines.Add(inline);
                        mainGrid.Children.Add(src);
                    }
                    else
                    {
                        src = new TextBlock();
                        src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        
                        Grid.SetRow(src, mrow); Grid.SetColumn(src, n);
                        src.HorizontalAlignment = HorizontalAlignment.Center;
                        src.VerticalAlignment = VerticalAlignment.Center;
                        inline = new Run(); inline.Text = mvh[0];
                        inline.FontSize = SmallFontSize2; inline.FontWeight = FontWeights.Bold;
                        
                        inline.FontFamily = Fonts.TextFamily06; src.Inlines.Add(inline);
                        inline = new Run(" : "); inline.FontSize = CellFontSize; inline.FontWeight = FontWeights.Bold;
                        inline.FontFamily = Fonts.TextFamily25; src.Inlines.Add(inline);
                        inline = new Run(); inline.Text = mvh[1];
                        inline.FontSize = SmallFontSize2; inline.FontWeight = FontWeights.Bold;
                        
                        inline.FontFamily = Fonts.TextFamily06; src.Inlines.Add(inline);
                        inline = new Run(" : "); inline.FontSize = CellFontSize; inline.FontWeight = FontWeights.Bold;
                        inline.FontFamily = Fonts.TextFamily25; src.Inlines.Add(inline);
                        inline = new Run(); inline.Text = mvh[2];
                        inline.FontSize = SmallFontSize2; inline.FontWeight = FontWeights.Bold;
                        
                        inline.FontFamily = Fonts.TextFamily06; src.Inlines.Add(inline);
                        mainGrid.Children.Add(src);
                    }
                }

                
                // 28 rows are reserved for the data: four blocks of seven rows, each block being
                // one hour row plus six value rows.
                for (int m = 0; m < 28; m++)
                {
                    RowDefinition rc3 = new RowDefinition();
                    mainGrid.RowDefinitions.Add(rc3);
                }
                // The first data row is one past the heading row. For the first table, orw is 5.
                mrow++; 
                orw = mrow;
                src = new TextBlock(); 
                src.FontSize = SmallFontSize2; src.FontFamily = Fonts.TextFamily06;
                src.FontWeight = FontWeights.Bold;
                src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                
                Grid.SetRow(src, mrow); Grid.SetColumn(src, 0);
                src.HorizontalAlignment = HorizontalAlignment.Center;
                src.VerticalAlignment = VerticalAlignment.Center;
                // Column 0 of the first data row shows one segment of the PanchHMS template as its
                // label.
                src.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                mainGrid.Children.Add(src);
                
                
                // The SetClass uses a fixed date, midnight, longitude and zone 82:30E, city Delhi
                // and zero correction. The placeholder latitude is overwritten with Latitudes[l],
                // so the two tables differ only in latitude.
                ew = new SetClass();
                ew.DOB.StrToDtType("01/01/2001"); ew.TOB.StrToTmType("00:00:00");
                ew.Latitude.StrToLatLongType("00:00N"); ew.Longitude.StrToLatLongType("82:30E");
                ew.Zone.StrToLatLongType("82:30E");
                ew.City = "Delhi"; ew.Country = "India";
                ew.TCor = 0;
                ew.Latitude.StrToLatLongType(Latitudes[l]);
                // The active set has to point to ew before SetAstroData and the table call run,
                // which is why they follow. After the method returns, ActiveSet is still the
                // second table's set.
                GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = ew;
                Astronomy.SetAstroData();
                ku.StrToDtType(ew.DOB.DateToStr());
                // fd and hr come back from the report call as out arguments and are read only
                // through the shared counter sc.
                uy.CallAscTableReportForPrint(ku, out fd, out hr);
                // sc moves through hr one cell at a time, column by column and block by block. The
                // cell for column n, block o, row p reads hr[((n-1)*4+o)*6+p]. For example, n = 2,
                // o = 1 reads hr[30] to hr[35], and the last cell reads hr[143].
                int sc = 0;

                // Each of the six columns restarts at orw, so all columns share the same rows.
                for (int n = 1; n < 7; n++)
                {
                    mrow = orw;
                    i = n;
                    // Each block writes an hour row, then six value rows, then skips one row, so
                    // every block takes seven rows. After four blocks mrow is orw + 28.
                    for (int o = 0; o < 4; o++)
                    {
                        src = new TextBlock();
                        src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                       
                        Grid.SetRow(src, mrow); Grid.SetColumn(src, i);
                        src.HorizontalAlignment = HorizontalAlignment.Center;
                        src.VerticalAlignment = VerticalAlignment.Center;
                        // fd is read only at the start of a block, when sc is a multiple of 6: 0,
                        // 6, and so on up to 138. The value is rounded to text, parsed into v, and
                        // only its Hour part is printed, followed by the first time-unit label.
                        mText = mAstroConverter.FormatMinuteSecondRounded(fd[sc]); v.StrToTmType(mText);
                        inline = new Run(v.Hour + " "); inline.FontSize = CellFontSize; inline.FontWeight = FontWeights.Bold;
                        
                        inline.FontFamily = Fonts.TextFamily25; src.Inlines.Add(inline);
                        inline = new Run(); inline.Text = TimeUnitLabels[0];
                        inline.FontSize = SmallFontSize2; inline.FontWeight = FontWeights.Bold;
                        
                        inline.FontFamily = Fonts.TextFamily05; src.Inlines.Add(inline);
                       
                        mainGrid.Children.Add(src);
                        
                        // Two thin rules span all seven columns on the hour row, one at its top
                        // and one at its bottom, to set the hour line apart from its six values.
                        hdr = new Border();

                        hdr.BorderThickness = new Thickness(0, 0.25, 0, 0); hdr.CornerRadius = new CornerRadius(BorderRadius);
                        hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        hdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(hdr, mrow); Grid.SetColumn(hdr, 0); Grid.SetColumnSpan(hdr, 7);
                        mainGrid.Children.Add(hdr);
                       
                        hdr = new Border();
                        hdr.BorderThickness = new Thickness(0, 0.25, 0, 0); hdr.CornerRadius = new CornerRadius(BorderRadius);
                        hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        hdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(hdr, mrow); Grid.SetColumn(hdr, 0); Grid.SetColumnSpan(hdr, 7);
                        mainGrid.Children.Add(hdr);
                       

                        for (int p = 0; p < 6; p++)
                        {
                            mrow++;
                            // The minute labels in column 0 are written only while filling column
                            // 1, so each row gets a single label instead of six.
                            if (i == 1)
                            {
                                src = new TextBlock();
                                src.FontSize = CellFontSize;
                                src.FontFamily = Fonts.TextFamily25; 
                                src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                
                                Grid.SetRow(src, mrow); Grid.SetColumn(src, 0);
                                src.HorizontalAlignment = HorizontalAlignment.Center;
                                src.VerticalAlignment = VerticalAlignment.Center;
                                // "{0:D2}" pads to two digits, so p = 0 to 5 gives 00, 10, 20, 30,
                                // 40 and 50.
                                src.Text = string.Format("{0:D2}", p * 10);
                                mainGrid.Children.Add(src);
                            }
                            // sc moves forward only here, once per value cell, which keeps the
                            // next block's fd read in step with hr.
                            mText = mAstroConverter.FormatZodiacPosition(hr[sc]); sc++;
                            src = new TextBlock();
                            src.FontSize = CellFontSize;
                            src.FontFamily = Fonts.TextFamily25; 
                            src.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                           
                            Grid.SetRow(src, mrow); Grid.SetColumn(src, i);
                            src.HorizontalAlignment = HorizontalAlignment.Center;
                            src.VerticalAlignment = VerticalAlignment.Center;
                            src.Text = mText; 
                            mainGrid.Children.Add(src);
                        }
                        // Skips the row after the six values, so the next block's hour row begins
                        // seven rows after this one.
                        mrow++;
                    }
                    // While filling column 1, the right edge of the label column is also ruled,
                    // spanning the same 28 rows.
                    if (i == 1)
                    {
                        hdr = new Border();
                        hdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        hdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(hdr, orw); Grid.SetColumn(hdr, 0); Grid.SetRowSpan(hdr, mrow - orw);
                        mainGrid.Children.Add(hdr);
                    }
                    // Each data column gets a right-edge rule from orw for mrow - orw rows, which
                    // is 28.
                    hdr = new Border();
                    hdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    hdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(hdr, orw); Grid.SetColumn(hdr, i); Grid.SetRowSpan(hdr, mrow - orw);
                    mainGrid.Children.Add(hdr);
                }
                // Only after the first table is a thicker rule drawn. It sits at the top of row
                // mrow, where the second table's header begins.
                if (l == 0)
                {
                    hdr = new Border();
                    hdr.BorderThickness = new Thickness(0, 0.5, 0, 0); hdr.CornerRadius = new CornerRadius(BorderRadius);
                    hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    hdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    Grid.SetRow(hdr, mrow); Grid.SetColumn(hdr, 0); Grid.SetColumnSpan(hdr, 7);
                    mainGrid.Children.Add(hdr);
                }
            }
            
            // A thicker line at the top of row 2 separates the title from the first table.
            hdr = new Border();
            hdr.BorderThickness = new Thickness(0, 0.5, 0, 0); hdr.CornerRadius = new CornerRadius(BorderRadius);
            hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            hdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(hdr, 2); Grid.SetColumn(hdr, 0);
            Grid.SetColumnSpan(hdr, 7); mainGrid.Children.Add(hdr);
            
            // The closing border uses mrow from the second table, so it marks the bottom edge of
            // the last table.
            hdr = new Border();
            hdr.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            hdr.CornerRadius = new CornerRadius(BorderRadius);
            hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            hdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(hdr, mrow); Grid.SetColumn(hdr, 0); 
            Grid.SetColumnSpan(hdr, 7); mainGrid.Children.Add(hdr);
            // Without the outer border, thin side rules are drawn on the left of column 0 and on
            // the right of the given column instead, spanning from row 2.
            if (!BordersEnabled)
            {
                hdr = new Border(); hdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                hdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(hdr, 2); Grid.SetColumn(hdr, 0); Grid.SetRowSpan(hdr, mrow + 1);
                mainGrid.Children.Add(hdr);
                hdr = new Border(); hdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                hdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); hdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                hdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(hdr, 2); Grid.SetColumn(hdr, 14); Grid.SetRowSpan(hdr, mrow + 1);
                mainGrid.Children.Add(hdr);
            }
            // brdr always wraps mainGrid. It shows a one-unit rounded outline only when
            // BordersEnabled is set.
            Border brdr = new Border(); 
            if (BordersEnabled)
            {
                brdr.BorderThickness = new Thickness(1, 1, 1, 1);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdr.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The rule helpers run only after all cells and rows exist. They receive mainGrid by
            // reference, together with row counts and positions based on mm and the final mrow.
            int mm = 9;
            AddVerticalRules(ref mainGrid, 4, mrow + 1, mm);
            AddRowRules(ref mainGrid, new int[] { 1, 2, 3 }, mm + 1, 3);
            AddRangeRowRules(ref mainGrid, 5, mm + 1, mrow);
            AddVerticalRulesAt(ref mainGrid, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting goes brdr, then Viewbox, then grid70, then Page. Until grid70 is added
            // to Page, nothing built here appears on the page.
            brdr.Child = mainGrid; viewbox1.Child = brdr;
            grid70.Children.Add(viewbox1); Page.Children.Add(grid70);
            // Puts back the ayanamsa index saved before the table loop.
            GlobalFunction.OptAyanamsaIndex = xp;
        }
    }
}

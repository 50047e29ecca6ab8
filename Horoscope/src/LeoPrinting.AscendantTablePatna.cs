/*
 * Lays out one printed page holding a sidereal-time ascendant table for a single fixed latitude,
 * as a WPF grid placed on the control's Page. The method switches the global ayanamsa option to 7
 * and builds a synthetic chart set at that latitude, which it makes the active set. It then asks
 * the astronomy and panchang code for two arrays of values and fills six columns of four blocks
 * each from them. Font sizes and grid dimensions come from the control's shared scale fields, and
 * ChartType picks between English and alternate-script titles and cell labels. The finished grid
 * is wrapped in a border and a stretching Viewbox before it is added to Page.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Drawing.Printing;
using System.Resources;
using System.Printing;
using System.Windows.Markup;
using DallaRa;
using System.Windows.Xps.Packaging;
using PdfSharp.Pdf;


namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the table on a fresh page. After scaling, x becomes the left margin and pw the
        /// top margin of the outer grid. y and ph are used unscaled as its right and bottom
        /// margins. w and h, multiplied by WidthScale and HeightScale, size both the outer grid and
        /// the inner table grid.
        /// </summary>
        private void BuildAscendentTable(double x, double y, double pw, double ph, double w, double h)
        {
            double X = x;
            double Y = y;
            double PH = ph;

            // StartPage and ComputeScale run before any scale field or font size is read below,
            // and ComputeScale receives the unscaled width and height.
            StartPage();

            BaseOffset = 0;

            ComputeScale(w, h);

            double PCLeft = ScaleHorizontal(X);
            double PCTop = ScaleVertical(pw);

            // Fonts scale by the smaller of the horizontal and vertical factors so text fits both
            // ways. Example: ScaleX 1.2, RowScale 0.9, BaseSize 10, Padding 0 gives
            // CellFontSize (10+3)×0.9 = 11.7, truncated to 11.
            double min = ScaleX;
            if (ScaleX > RowScale) min = RowScale;
            // ChartType 0 and 11 take the else branch, which gives cells +3 instead of +1 and
            // small text +3 instead of +5. TitleFontSize is the same in both branches.
            // TitleFontSize2 is based on TitleBaseSize only in the first branch and on BaseSize in
            // the second.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * min);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * min);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * min);
                CellFontSize = (int)((BaseSize + 1 + Padding) * min);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * min);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * min);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * min);
                CellFontSize = (int)((BaseSize + 3 + Padding) * min);
            }
            CalculationHelpers rM = new CalculationHelpers();
            Grid CntGrd = new Grid();
            // The inner table gets the same scaled size as the outer grid built below.
            CntGrd.Width = w * WidthScale;
            CntGrd.Height = h * HeightScale;

            // Seven columns: a narrow 40-unit label column for the minute markers, then six
            // 100-unit data columns, 640×ScaleX in total. Every ColumnSpan of 7 below covers
            // exactly these indexes 0 to 6.
            ColumnDefinition clDef = new ColumnDefinition();
            clDef.Width = new GridLength(40.0 * ScaleX);
            CntGrd.ColumnDefinitions.Add(clDef);

            clDef = new ColumnDefinition();
            clDef.Width = new GridLength(100.0 * ScaleX);
            CntGrd.ColumnDefinitions.Add(clDef);
            clDef = new ColumnDefinition();
            clDef.Width = new GridLength(100.0 * ScaleX);
            CntGrd.ColumnDefinitions.Add(clDef);
            clDef = new ColumnDefinition();
            clDef.Width = new GridLength(100.0 * ScaleX);
            CntGrd.ColumnDefinitions.Add(clDef);
            clDef = new ColumnDefinition();
            clDef.Width = new GridLength(100.0 * ScaleX);
            CntGrd.ColumnDefinitions.Add(clDef);
            clDef = new ColumnDefinition();
            clDef.Width = new GridLength(100.0 * ScaleX);
            CntGrd.ColumnDefinitions.Add(clDef);
            clDef = new ColumnDefinition();
            clDef.Width = new GridLength(100.0 * ScaleX);
            CntGrd.ColumnDefinitions.Add(clDef);
            Border ItmGrd;
            TextBlock ItmTxt;
            int Lvl;

            // AdjR holds the index of the last row added or filled, so starting at -1 makes the
            // first increment land on row 0. Rows 0-1 hold the title, rows 2-3 the place line, and
            // the body starts at row 4.
            int AdjR = -1;
            Grid ClrGrd = new Grid();
            ClrGrd.RowDefinitions.Add(new RowDefinition());
            ClrGrd.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox VwrTP = new Viewbox();

            ClrGrd.Margin = new Thickness(PCLeft, PCTop, Y, PH);
            ClrGrd.Width = w * WidthScale;
            ClrGrd.Height = h * HeightScale;
            ClrGrd.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(VwrTP, 0);
            Grid.SetColumn(VwrTP, 0);

            VwrTP.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill makes the Viewbox scale the table to the outer grid's full width and
            // height independently, so the content can be stretched unevenly rather than
            // letterboxed.
            VwrTP.Stretch = Stretch.Fill;

            // Latitudes, rep_ln, NearBy and rep_lg are parallel arrays indexed by CIndex. Each
            // needs an entry for every pass of the CIndex loop, which runs once.
            Latitudes = new string[] { "25:37N" };
            string[] rep_ln = { "25:37" };
            string[] NearBy;
            string[] rep_lg;
            string TblTitle;
            // ChartType 0 gets the English title and place text. Every other type, including 11,
            // gets the alternate-script strings, even though 11 shares the font sizes of 0.
            if (ChartType == 0)
            {
                TblTitle = "Ascendent Table- Based on Sidereal Time";
                NearBy = new string[] { "(Allahabad 25:28, Jhansi 25:27, Varanasi 25:19)" };
                rep_lg = new string[] { "Patna" };
            }
            else
            {
                TblTitle = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                NearBy = new string[] { "¼bykgkckn 25%28] >k¡lh 25%27] okjk.klh 25%19½" };
                rep_lg = new string[] { "iVuk" };
            }

            // These two rows are spanned by the title. They get no explicit height, so they stay
            // star-sized and share leftover space with the body rows.
            CntGrd.RowDefinitions.Add(new RowDefinition());
            AdjR++;
            CntGrd.RowDefinitions.Add(new RowDefinition());
            AdjR++;

            TextBlock TxtBTt = new TextBlock();
            TxtBTt.FontSize = TitleFontSize;
            TxtBTt.FontFamily = Fonts.TextFamily08;
            TxtBTt.FontWeight = FontWeights.Bold;

            TxtBTt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(TxtBTt, AdjR - 1);
            Grid.SetRowSpan(TxtBTt, 2);
            Grid.SetColumn(TxtBTt, 0);
            Grid.SetColumnSpan(TxtBTt, 7);
            TxtBTt.HorizontalAlignment = HorizontalAlignment.Center;
            TxtBTt.VerticalAlignment = VerticalAlignment.Center;
            TxtBTt.Text = TblTitle;
            CntGrd.Children.Add(TxtBTt);

            int HdNo = 0;
            Panchang Pnch = new Panchang();
            DtType D1 = new DtType();
            SetClass StCFromBtn = new SetClass();
            if (Astronomy == null)
            {
                Astronomy = new Astronomy();
            }
            TmType tTmType = new TmType();

            // The current ayanamsa choice is saved and forced to index 7 for the calculations
            // below. It is written back only at the very end of the method.
            byte Ayanamsa = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            for (int CIndex = 0; CIndex < 1; CIndex++)
            {
                CntGrd.RowDefinitions.Add(new RowDefinition());
                AdjR++;
                // The two place-line rows get a fixed height of 16×RowScale, unlike the star-sized
                // rows around them.
                CntGrd.RowDefinitions[AdjR].Height = new GridLength(16.0 * RowScale);

                CntGrd.RowDefinitions.Add(new RowDefinition());
                AdjR++;
                CntGrd.RowDefinitions[AdjR].Height = new GridLength(16.0 * RowScale);

                TextBlock RepTtl = new TextBlock();
                RepTtl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(RepTtl, AdjR - 1);
                Grid.SetRowSpan(RepTtl, 2);
                Grid.SetColumn(RepTtl, 0);
                Grid.SetColumnSpan(RepTtl, 7);
                RepTtl.HorizontalAlignment = HorizontalAlignment.Center;
                RepTtl.VerticalAlignment = VerticalAlignment.Center;

                Run TtlRn = new Run();
                // Element 7 of the expanded lBirthDetails resource is the leading label of the
                // place line, followed by the latitude number, direction, place name and nearby
                // list.
                TtlRn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                TtlRn.FontFamily = Fonts.TextFamily11;
                TtlRn.FontSize = TitleFontSize2;
                TtlRn.FontWeight = FontWeights.Bold;
                RepTtl.Inlines.Add(TtlRn);

                TtlRn = new Run();
                TtlRn.Text = " " + rep_ln[CIndex] + " " ;
                TtlRn.FontFamily = Fonts.TextFamily25;
                // The latitude number uses TextFamily25 and is four points smaller for chart types
                // other than 0 and 11.
                if (ChartType == 0 || ChartType == 11) TtlRn.FontSize = TitleFontSize2;
                else TtlRn.FontSize = TitleFontSize2 - 4;
                TtlRn.FontWeight = FontWeights.Bold;
                RepTtl.Inlines.Add(TtlRn);

                TtlRn = new Run();
                // The direction is read from the table's own latitude.
                StCFromBtn.Latitude.StrToLatLongType(Latitudes[CIndex]);
                TtlRn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(StCFromBtn.Latitude.Direction)];

                TtlRn.FontFamily = Fonts.TextFamily11;
                TtlRn.FontSize = TitleFontSize2;
                TtlRn.FontWeight = FontWeights.Bold;
                RepTtl.Inlines.Add(TtlRn);

                // An empty place name or nearby list drops its run entirely, so no stray separator
                // is printed.
                if (rep_lg[CIndex] != "")
                {
                    TtlRn = new Run();
                    TtlRn.Text = separatorText + " " + rep_lg[CIndex];
                    TtlRn.FontFamily = Fonts.TextFamily11;
                    TtlRn.FontSize = TitleFontSize2;
                    TtlRn.FontWeight = FontWeights.Bold;
                    RepTtl.Inlines.Add(TtlRn);
                }

                if (NearBy[CIndex] != "")
                {
                    TtlRn = new Run();
                    TtlRn.Text = " " + NearBy[CIndex];
                    TtlRn.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11) TtlRn.FontSize = SmallFontSize2 - 1;
                    else TtlRn.FontSize = SmallFontSize2 + 1;
                    RepTtl.Inlines.Add(TtlRn);
                }

                CntGrd.Children.Add(RepTtl);
                // Draws a thin rule along the bottom of row 3, under the place line.
                ItmGrd = new Border();
                ItmGrd.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                ItmGrd.CornerRadius = new CornerRadius(BorderRadius);
                ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                ItmGrd.HorizontalAlignment = HorizontalAlignment.Stretch;
                ItmGrd.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(ItmGrd, AdjR);
                Grid.SetColumn(ItmGrd, 0);
                Grid.SetColumnSpan(ItmGrd, 7);
                CntGrd.Children.Add(ItmGrd);

                string[] rep_ya = { "jk", "d", "fo" };

                // Thirty-two body rows are added: four blocks per column, each with a header row,
                // a sub-header row and six value rows (4×8 = 32). They fill rows 4 to 35.
                for (int i = 0; i < 32; i++)
                {
                    CntGrd.RowDefinitions.Add(new RowDefinition());
                }
                AdjR++;

                // HdNo remembers row 4, the first body row. Each column restarts from it, and the
                // vertical column rules span down from it.
                HdNo = AdjR;
                ItmTxt = new TextBlock();
                ItmTxt.FontSize = SmallFontSize2;
                ItmTxt.FontFamily = Fonts.TextFamily06;
                ItmTxt.FontWeight = FontWeights.Bold;
                ItmTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(ItmTxt, AdjR);
                Grid.SetColumn(ItmTxt, 0);
                ItmTxt.HorizontalAlignment = HorizontalAlignment.Center;
                ItmTxt.VerticalAlignment = VerticalAlignment.Center;

                // The label column's header comes from element 1 of the expanded PanchHMS resource
                // and shares row 4 with the first block headers.
                ItmTxt.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                CntGrd.Children.Add(ItmTxt);

                // A fresh set replaces the one used above for the direction label. Its date, time,
                // longitude, zone and place are fixed, and only the latitude varies. The latitude
                // is taken from Latitudes and overrides the 00:00N value set just before.
                StCFromBtn = new SetClass();
                StCFromBtn.DOB.StrToDtType("01/01/2001");
                StCFromBtn.TOB.StrToTmType("00:00:00");
                StCFromBtn.Latitude.StrToLatLongType("00:00N");
                StCFromBtn.Longitude.StrToLatLongType("82:30E");
                StCFromBtn.Zone.StrToLatLongType("82:30E");
                StCFromBtn.City = "Delhi";
                StCFromBtn.Country = "India";
                StCFromBtn.TCor = 0;
                StCFromBtn.Latitude.StrToLatLongType(Latitudes[CIndex]);
                // ActiveSet is pointed at this synthetic set before SetAstroData and the panchang
                // call run, and it is left pointing at it when the method returns.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = StCFromBtn;
                Astronomy.SetAstroData();
                // D1 is filled by round-tripping the set's date through its string form.
                D1.StrToDtType(StCFromBtn.DOB.DateToStr());
                double[] SunRsg = null, SunSt = null;
                // SunRsg supplies the block header values and SunSt the value cells, and both are
                // read in step with Cntr.
                Pnch.CallAscTableReportForPrint(D1, out SunRsg, out SunSt);

                // Cntr walks both arrays column by column and block by block, and it advances once
                // per value cell. Column i, block j reads SunRsg at 24(i-1)+6j and SunSt from that
                // index to five past it. For column 2, block 1 that is SunRsg[30] and
                // SunSt[30..35]. In all, 144 SunSt entries are consumed and SunRsg is read up to
                // index 138.
                int Cntr = 0;
                // Columns 1 to 6 hold data, and column 0 is kept for the minute labels.
                for (int i = 1; i < 7; i++)
                {
                    AdjR = HdNo;
                    int Clmn = i;

                    for (int j = 0; j < 4; j++)
                    {
                        ItmTxt = new TextBlock();

                        ItmTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(ItmTxt, AdjR);
                        Grid.SetColumn(ItmTxt, Clmn);
                        ItmTxt.HorizontalAlignment = HorizontalAlignment.Center;
                        ItmTxt.VerticalAlignment = VerticalAlignment.Center;

                        // The header value is formatted by FormatMinuteSecondRounded and parsed
                        // back into a time. Only its Hour part is shown, followed by the first
                        // time-unit label in a smaller font.
                        string CDD = rM.FormatMinuteSecondRounded(SunRsg[Cntr]);

                        tTmType.StrToTmType(CDD);
                        Run RunNm = new Run(tTmType.Hour.ToString() + " ");
                        RunNm.FontSize = CellFontSize;
                        RunNm.FontWeight = FontWeights.Bold;
                        RunNm.FontFamily = Fonts.TextFamily25;
                        ItmTxt.Inlines.Add(RunNm);
                        RunNm = new Run();
                        RunNm.Text = TimeUnitLabels[0];
                        RunNm.FontSize = SmallFontSize2;
                        RunNm.FontWeight = FontWeights.Bold;
                        RunNm.FontFamily = Fonts.TextFamily05;
                        ItmTxt.Inlines.Add(RunNm);
                        CntGrd.Children.Add(ItmTxt);

                        // Each header row gets rules on its top and bottom edges across all seven
                        // columns. The same row is ruled again on every column pass, so the later
                        // borders sit on the earlier ones.
                        ItmGrd = new Border();
                        ItmGrd.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        ItmGrd.CornerRadius = new CornerRadius(BorderRadius);
                        ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        ItmGrd.HorizontalAlignment = HorizontalAlignment.Stretch;
                        ItmGrd.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(ItmGrd, AdjR);
                        Grid.SetColumn(ItmGrd, 0);
                        Grid.SetColumnSpan(ItmGrd, 7);
                        CntGrd.Children.Add(ItmGrd);

                        ItmGrd = new Border();
                        ItmGrd.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                        ItmGrd.CornerRadius = new CornerRadius(BorderRadius);
                        ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        ItmGrd.HorizontalAlignment = HorizontalAlignment.Stretch;
                        ItmGrd.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(ItmGrd, AdjR);
                        Grid.SetColumn(ItmGrd, 0);
                        Grid.SetColumnSpan(ItmGrd, 7);
                        CntGrd.Children.Add(ItmGrd);

                        // AdjR moves from the header row to the block's sub-header row.
                        AdjR++;
                        // ChartType 0 builds the sub-header from letters and colon separators with
                        // two half-size superscript marks. Other types use the three rep_ya
                        // fragments in TextFamily06, separated by colons in TextFamily25.
                        if (ChartType == 0)
                        {
                            ItmTxt = new TextBlock();
                            ItmTxt.FontSize = CellFontSize;
                            ItmTxt.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(ItmTxt, AdjR);
                            Grid.SetColumn(ItmTxt, Clmn);
                            ItmTxt.HorizontalAlignment = HorizontalAlignment.Center;
                            ItmTxt.VerticalAlignment = VerticalAlignment.Center;
                            Run RunMn = new Run("s  :  ");
                            RunMn.BaselineAlignment = BaselineAlignment.Center;
                            RunMn.FontSize = CellFontSize;
                            RunMn.FontWeight = FontWeights.Bold;
                            RunMn.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Inlines.Add(RunMn);
                            RunMn = new Run("o");
                            RunMn.BaselineAlignment = BaselineAlignment.Superscript;
                            RunMn.FontSize = CellFontSize * 0.5;
                            RunMn.FontWeight = FontWeights.Bold;
                            RunMn.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Inlines.Add(RunMn);
                            RunMn = new Run("  :  ");
                            RunMn.BaselineAlignment = BaselineAlignment.Center;
                            RunMn.FontSize = CellFontSize;
                            RunMn.FontWeight = FontWeights.Bold;
                            RunMn.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Inlines.Add(RunMn);
                            RunMn = new Run("'");
                            RunMn.BaselineAlignment = BaselineAlignment.Superscript;
                            RunMn.FontSize = CellFontSize * 0.5;
                            RunMn.FontWeight = FontWeights.Bold;
                            RunMn.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Inlines.Add(RunMn);
                            CntGrd.Children.Add(ItmTxt);
                        }
                        else
                        {
                            ItmTxt = new TextBlock();
                            ItmTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(ItmTxt, AdjR);
                            Grid.SetColumn(ItmTxt, Clmn);
                            ItmTxt.HorizontalAlignment = HorizontalAlignment.Center;
                            ItmTxt.VerticalAlignment = VerticalAlignment.Center;
                            Run RunMx = new Run();
                            RunMx.Text = rep_ya[0];
                            RunMx.FontSize = SmallFontSize2 - 1;
                            RunMx.FontWeight = FontWeights.Bold;
                            RunMx.FontFamily = Fonts.TextFamily06;
                            ItmTxt.Inlines.Add(RunMx);
                            RunMx = new Run(" : ");
                            RunMx.FontSize = CellFontSize - 1;
                            RunMx.FontWeight = FontWeights.Bold;
                            RunMx.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Inlines.Add(RunMx);
                            RunMx = new Run();
                            RunMx.Text = rep_ya[1];
                            RunMx.FontSize = SmallFontSize2 - 1;
                            RunMx.FontWeight = FontWeights.Bold;
                            RunMx.FontFamily = Fonts.TextFamily06;
                            ItmTxt.Inlines.Add(RunMx);
                            RunMx = new Run(" : ");
                            RunMx.FontSize = CellFontSize - 1;
                            RunMx.FontWeight = FontWeights.Bold;
                            RunMx.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Inlines.Add(RunMx);
                            RunMx = new Run();
                            RunMx.Text = rep_ya[2];
                            RunMx.FontSize = SmallFontSize2 - 1;
                            RunMx.FontWeight = FontWeights.Bold;
                            RunMx.FontFamily = Fonts.TextFamily06;
                            ItmTxt.Inlines.Add(RunMx);
                            CntGrd.Children.Add(ItmTxt);
                        }

                        // Six value rows follow the sub-header. While column 1 is filled, the
                        // label column also gets each row's minute marker, k×10 as two digits (00,
                        // 10, … 50). The rows are shared across columns, so later columns do not
                        // repeat the markers.
                        for (int k = 0; k < 6; k++)
                        {
                            AdjR++;
                            if (Clmn == 1)
                            {
                                ItmTxt = new TextBlock();
                                ItmTxt.FontSize = CellFontSize;
                                ItmTxt.FontFamily = Fonts.TextFamily25;
                                ItmTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(ItmTxt, AdjR);
                                Grid.SetColumn(ItmTxt, 0);
                                ItmTxt.HorizontalAlignment = HorizontalAlignment.Center;
                                ItmTxt.VerticalAlignment = VerticalAlignment.Center;
                                ItmTxt.Text = string.Format("{0:D2}", k * 10);
                                CntGrd.Children.Add(ItmTxt);
                            }

                            // Each cell shows FormatZodiacPosition of the next SunSt entry. Cntr
                            // advances here and nowhere else, so the header read above always uses
                            // the index of the block's first cell.
                            CDD = rM.FormatZodiacPosition(SunSt[Cntr]);
                            Cntr++;
                            ItmTxt = new TextBlock();
                            ItmTxt.FontSize = CellFontSize;
                            ItmTxt.FontFamily = Fonts.TextFamily25;
                            ItmTxt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(ItmTxt, AdjR);
                            Grid.SetColumn(ItmTxt, Clmn);
                            ItmTxt.HorizontalAlignment = HorizontalAlignment.Center;
                            ItmTxt.VerticalAlignment = VerticalAlignment.Center;
                            ItmTxt.Text = CDD;
                            CntGrd.Children.Add(ItmTxt);
                        }
                        // Steps past the last value row so the next block's header starts on a new
                        // row. After four blocks AdjR is 36.
                        AdjR++;
                    }

                    // Vertical rules run along the right edge of the label column (added once) and
                    // of each data column. Each spans AdjR - HdNo = 32 rows, starting at row 4.
                    if (Clmn == 1)
                    {
                        ItmGrd = new Border();
                        ItmGrd.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                        ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        ItmGrd.HorizontalAlignment = HorizontalAlignment.Right;
                        ItmGrd.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(ItmGrd, HdNo);
                        Grid.SetColumn(ItmGrd, 0);
                        Grid.SetRowSpan(ItmGrd, AdjR - HdNo);
                        CntGrd.Children.Add(ItmGrd);
                    }

                    ItmGrd = new Border();
                    ItmGrd.BorderThickness = new Thickness(0.25, 0.0, 0.0, 0.0);
                    ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    ItmGrd.HorizontalAlignment = HorizontalAlignment.Right;
                    ItmGrd.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(ItmGrd, HdNo);
                    Grid.SetColumn(ItmGrd, Clmn);
                    Grid.SetRowSpan(ItmGrd, AdjR - HdNo);
                    CntGrd.Children.Add(ItmGrd);
                }

            }
            // After the loop, a thicker rule on top of row 2 separates the title from the place
            // line. A second rule with top and bottom edges is given row AdjR + 1 and bottom
            // alignment.
            ItmGrd = new Border();
            ItmGrd.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.0);
            ItmGrd.CornerRadius = new CornerRadius(BorderRadius);
            ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            ItmGrd.HorizontalAlignment = HorizontalAlignment.Stretch;
            ItmGrd.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(ItmGrd, 2);
            Grid.SetColumn(ItmGrd, 0);
            Grid.SetColumnSpan(ItmGrd, 7);
            CntGrd.Children.Add(ItmGrd);

            ItmGrd = new Border();
            ItmGrd.BorderThickness = new Thickness(0.0, 0.5, 0.0, 0.5);
            ItmGrd.CornerRadius = new CornerRadius(BorderRadius);
            ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            ItmGrd.HorizontalAlignment = HorizontalAlignment.Stretch;
            ItmGrd.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(ItmGrd, AdjR + 1);
            Grid.SetColumn(ItmGrd, 0);
            Grid.SetColumnSpan(ItmGrd, 7);
            CntGrd.Children.Add(ItmGrd);

            // Without the outer border, left- and right-aligned side rules are added from row 2
            // downward in its place.
            if (!BordersEnabled)
            {
                ItmGrd = new Border();
                ItmGrd.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                ItmGrd.HorizontalAlignment = HorizontalAlignment.Left;
                ItmGrd.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(ItmGrd, 2);
                Grid.SetColumn(ItmGrd, 0);
                Grid.SetRowSpan(ItmGrd, AdjR + 1);
                CntGrd.Children.Add(ItmGrd);

                ItmGrd = new Border();
                ItmGrd.BorderThickness = new Thickness(0.5, 0.0, 0.5, 0.0);
                ItmGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                ItmGrd.HorizontalAlignment = HorizontalAlignment.Right;
                ItmGrd.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(ItmGrd, 2);
                Grid.SetColumn(ItmGrd, 14);
                Grid.SetRowSpan(ItmGrd, AdjR + 1);
                CntGrd.Children.Add(ItmGrd);
            }

            Border BrdGrd = new Border();
            // With BordersEnabled the whole table gets one rounded outer border, and the separate side
            // rules above are skipped.
            if (BordersEnabled)
            {
                BrdGrd.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                BrdGrd.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                BrdGrd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // Lvl and AdjR + 1 are passed to the shared rule helpers. Each takes CntGrd by ref and
            // runs before the grid is wrapped, so its rules are part of the printed table.
            Lvl = 9;
            AddVerticalRules(ref CntGrd, 4, AdjR + 1, Lvl);
            AddRowRules(ref CntGrd, new int[] { 1, 2, 3 }, Lvl + 1, 3);
            AddRangeRowRules(ref CntGrd, 5, Lvl + 1, AdjR);
            AddVerticalRulesAt(ref CntGrd, 3, new int[] { 17, 20, 23 }, 1);

            // Nesting order: the table sits in BrdGrd, BrdGrd in the Viewbox, and the Viewbox in
            // the outer grid, which carries the page margins.
            BrdGrd.Child = CntGrd;
            VwrTP.Child = BrdGrd;
            ClrGrd.Children.Add(VwrTP);

            // The outer grid is added to Page as this page's only content from this method.
            Page.Children.Add(ClrGrd);

            // Restores the ayanamsa saved before the calculations, so later callers see their own
            // setting again.
            GlobalFunction.OptAyanamsaIndex = Ayanamsa;

        }

    }
}

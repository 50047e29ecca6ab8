/*
 * Draws a printable ascendant table page as a tree of WPF elements and adds it to Page. BuildPage3
 * scales the fonts to the page, builds a seven-column Grid with a title, then fills one section
 * for each of two latitudes. For each section it installs a location in the global
 * GlobalFunction.ActiveSet, refreshes Astronomy, and reads two value arrays from
 * Panchang.CallAscTableReportForPrint into the cells. The global ayanamsa index is switched for
 * the computation and put back at the end. The grid is wrapped in a Border and a filling Viewbox
 * inside a margin Grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using DallaRa;
using Media = System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// Builds the page from margins and a content size given in unscaled units. nMargin and
        /// pMargin become the scaled left and top margins, while eMargin and sMargin are used as
        /// given for the right and bottom. Every row the method adds keeps the default star height,
        /// so all rows share the grid height equally. With 2 title rows and 31 rows per section (2
        /// header, 1 column-header, 28 body), the grid ends with 64 rows, each about one
        /// sixty-fourth of the height.
        /// </summary>
        private void BuildPage3(double nMargin, double eMargin, double pMargin,
                                double sMargin, double cWidth, double cHeight)
        {
            double nMarginNew = nMargin;
            double eMarginNew = eMargin;
            double sMarginNew = sMargin;

            // StartPage and the BaseOffset reset run before ComputeScale, and the ScaleX, ScaleY,
            // WidthScale and HeightScale values read below come from that call.
            StartPage();
            BaseOffset = 0;
            ComputeScale(cWidth, cHeight);
            // Only the left and top margins pass through the scaling helpers; the right and bottom
            // margins go into the Thickness at the rc.Margin assignment unchanged.
            double LMargin = ScaleHorizontal(nMarginNew);
            double TMargin = ScaleVertical(pMargin);
            double smal = ScaleX;
            // The scale applied to every font size is capped at ScaleY.
            if (smal > ScaleY) smal = ScaleY;
            // Chart types 0 and 11 share one set of bases, and every other type gets a small font
            // one point larger and its own title bases. For example, ScaleX 0.9 and ScaleY 0.75
            // give smal = 0.75; a base-plus-Padding sum of 11 then gives 8.25, which the Int32
            // cast truncates to 8.
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = (Int32)((BaseSize + 1 + Padding) * smal);
                TitleFontSize = (Int32)((TitleFontBase + Padding) * smal);
                TitleFontSize2 = (Int32)((TitleBaseSize - 2 + Padding) * smal);
                CellFontSize = (Int32)((ValueBaseSize + Padding) * smal);
            }
            else
            {
                SmallFontSize2 = (Int32)((BaseSize + Padding) * smal);
                TitleFontSize = (Int32)((HeaderFontBase + Padding) * smal);
                TitleFontSize2 = (Int32)((BaseSize + 1 + Padding) * smal);
                CellFontSize = (Int32)((ValueBaseSize + Padding) * smal);
            }

            // Used only for the two formatting calls that turn report values into cell text.
            CalculationHelpers obj = new CalculationHelpers();

            // Column 0 is a narrow label column at 40 * ScaleX, and columns 1 to 6 are data
            // columns at 100 * ScaleX each, 640 * ScaleX in all. The Viewbox fill decides the
            // final on-page size.
            Grid cGrid = new Grid();
            cGrid.Width = cWidth * WidthScale;
            cGrid.Height = cHeight * HeightScale;
            ColumnDefinition cDef = new ColumnDefinition();
            cDef.Width = new GridLength(40 * ScaleX);
            cGrid.ColumnDefinitions.Add(cDef);
            for (int c = 0; c < 6; c++)
            {
                cDef = new ColumnDefinition();
                cDef.Width = new GridLength(100 * ScaleX);
                cGrid.ColumnDefinitions.Add(cDef);
            }
            TextBlock cPText;
            Border aBorder;
            String cText;
            // Starting at -1 lets the two row additions below leave rSpan at 1, so the title can
            // sit at row rSpan - 1 = 0 and span rows 0 and 1.
            int rSpan = -1;
            // rc is the outer one-cell container that carries the page margins, and sRc is the
            // only thing placed in it.
            Grid rc = new Grid();
            rc.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rc.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox sRc = new Viewbox();
            rc.Margin = new Thickness(LMargin, TMargin, eMarginNew, sMarginNew);
            rc.Width = cWidth * WidthScale;
            rc.Height = cHeight * HeightScale;
            rc.HorizontalAlignment = HorizontalAlignment.Stretch;
            sRc.SetValue(Grid.RowProperty, 0);
            sRc.SetValue(Grid.ColumnProperty, 0);
            sRc.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches the bordered grid in both directions, without keeping its aspect
            // ratio, to the size rc gives it.
            sRc.Stretch = Media.Stretch.Fill;

            // Each index i in the section loop takes its latitude from Latitudes, its caption
            // number from PlaceCity and its place lists from PlaceLatLong and PlaceLL, so the four
            // arrays must stay the same length and in the same order.
            Latitudes = new String[] { "25:37N", "26:27N" };
            String[] PlaceCity = { "25:37", "26:27" };
            String[] PlaceLL;
            String[] PlaceLatLong;
            // Chart type 0 uses the English title and place strings. Any other type uses the
            // alternate string set, which is drawn with the fonts set on its runs.
            if (ChartType == 0)
            {
                cText = "Ascendent Table- Based on Sidereal Time";
                PlaceLL = new String[] { "(Allahabad 25:28, Jhansi 25:27, Varanasi 25:19)",
                                         "(Gwalior 26:14, Muzaffarpur 26:07, Rae Bareli 26:16)" };
                PlaceLatLong = new String[] { "Patna", "Kanpur, Ajmer" };
            }
            else
            {
                cText = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                PlaceLL = new String[] { "¼bykgkckn 25%28] >k¡lh 25%27] okjk.klh 25%19½",
                                         "¼Xokfy;j 26%14] eqt¶Qjiqj 26%07] jk;cjsyh 26%16½" };
                PlaceLatLong = new String[] { "iVuk", "dkuiqj] vtesj" };
            }
            cGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rSpan++;
            cGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rSpan++;
            cPText = new TextBlock();
            cPText.FontSize = TitleFontSize;
            cPText.FontFamily = Fonts.TextFamily08;
            cPText.FontWeight = FontWeights.Bold;
            cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cPText.SetValue(Grid.RowProperty, rSpan - 1);
            cPText.SetValue(Grid.RowSpanProperty, 2);
            cPText.SetValue(Grid.ColumnProperty, 0);
            cPText.SetValue(Grid.ColumnSpanProperty, 7);
            cPText.HorizontalAlignment = HorizontalAlignment.Center;
            cPText.VerticalAlignment = VerticalAlignment.Center;
            cPText.Text = cText;
            cGrid.Children.Add(cPText);

            Panchang cSet = new Panchang();

            DtType LPDtType = new DtType();
            SetClass cSetLoc = new SetClass();
            // Astronomy is created only when missing, so an existing instance and its state are
            // reused across pages.
            if (Astronomy == null) Astronomy = new DallaRa.Astronomy();
            TmType toy = new TmType();
            // The current ayanamsa index is saved before both sections are computed with index 7,
            // and the last line of the method writes the saved value back.
            byte ayaIdx = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // Each pass appends one complete section: two header rows, one column-header row and
            // 28 body rows. Together that is 31 rows.
            for (int i = 0; i < 2; i++)
            {
                // Resets rSpan to the last existing row so that the next two additions point at
                // the new header rows. On pass 0 it is 1 and becomes 3 (header rows 2 to 3). On
                // pass 1 it is 32 and becomes 34 (header rows 33 to 34).
                rSpan = cGrid.RowDefinitions.Count - 1;
                cGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rSpan++;
                cGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rSpan++;
                cPText = new TextBlock();
                cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cPText.SetValue(Grid.RowProperty, rSpan - 1);
                cPText.SetValue(Grid.RowSpanProperty, 2);
                cPText.SetValue(Grid.ColumnProperty, 0);
                cPText.SetValue(Grid.ColumnSpanProperty, 7);
                cPText.HorizontalAlignment = HorizontalAlignment.Center;
                cPText.VerticalAlignment = VerticalAlignment.Center;
                Run bRun = new Run();
                // The heading starts with segment 7 of the expanded lBirthDetails resource string,
                // followed by the latitude caption and the direction name.
                bRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                bRun.FontFamily = Fonts.TextFamily11;
                bRun.FontSize = TitleFontSize2;
                bRun.FontWeight = FontWeights.Bold;
                cPText.Inlines.Add(bRun);
                bRun = new Run();
                bRun.Text = " " + PlaceCity[i] + " ";
                bRun.FontFamily = Fonts.TextFamily25;
                bRun.FontSize = TitleFontSize2 - 4;
                bRun.FontWeight = FontWeights.Bold;
                cPText.Inlines.Add(bRun);
                bRun = new Run();
                // Here the latitude is parsed only to choose the direction label. On pass 0
                // cSetLoc is the instance created before the loop, and on pass 1 it is the one
                // built on the previous pass.
                cSetLoc.Latitude.StrToLatLongType(Latitudes[i]);
                bRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)
                                      [(Int32)GlobalFunction.DirectionLbl(cSetLoc.Latitude.Direction)];
                bRun.FontFamily = Fonts.TextFamily11;
                bRun.FontSize = TitleFontSize2;
                bRun.FontWeight = FontWeights.Bold;
                cPText.Inlines.Add(bRun);
                // An empty entry leaves out its run entirely, including the separator in front of
                // the place names.
                if (PlaceLatLong[i] != "")
                {
                    bRun = new Run();
                    bRun.Text = separatorText + " " + PlaceLatLong[i];
                    bRun.FontFamily = Fonts.TextFamily11;
                    bRun.FontSize = TitleFontSize2;
                    bRun.FontWeight = FontWeights.Bold;
                    cPText.Inlines.Add(bRun);
                }
                if (PlaceLL[i] != "")
                {
                    bRun = new Run();
                    bRun.Text = " " + PlaceLL[i];
                    bRun.FontFamily = Fonts.TextFamily11;                    
                    // The coordinate list is drawn one point above the small font and not bold,
                    // which sets it apart from the bold names before it.
                    bRun.FontSize = SmallFontSize2+1;
                    cPText.Inlines.Add(bRun);
                }
                cGrid.Children.Add(cPText);
                // Underlines the second header row across all seven columns, separating the
                // heading from the column headers.
                aBorder = new Border();
                aBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                aBorder.CornerRadius = new CornerRadius(BorderRadius);
                aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                aBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                aBorder.VerticalAlignment = VerticalAlignment.Bottom;
                aBorder.SetValue(Grid.RowProperty, rSpan);
                aBorder.SetValue(Grid.ColumnProperty, 0);
                aBorder.SetValue(Grid.ColumnSpanProperty, 7);
                cGrid.Children.Add(aBorder);
                // This single row holds the header text for the six data columns; column 0 stays
                // empty on this row.
                cGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rSpan++;
                String[] HdrStr = { "jk", "d", "fo" };
                for (int j = 1; j < 7; j++)
                {
                    // Chart type 0 builds each column header from three baseline-centred runs and
                    // two superscript runs at half the cell size. Other types build it from the
                    // three HdrStr pieces in TextFamily06 joined by " : " runs.
                    if (ChartType == 0)
                    {
                        cPText = new TextBlock();
                        cPText.FontSize = CellFontSize;
                        cPText.FontFamily = Fonts.TextFamily25;
                        cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        cPText.SetValue(Grid.RowProperty, rSpan);
                        cPText.SetValue(Grid.ColumnProperty, j);
                        cPText.HorizontalAlignment = HorizontalAlignment.Center;
                        cPText.VerticalAlignment = VerticalAlignment.Center;
                        bRun = new Run();
                        bRun.Text = "s : ";
                        bRun.BaselineAlignment = BaselineAlignment.Center;
                        bRun.FontSize = CellFontSize;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily25;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run("o");
                        bRun.BaselineAlignment = BaselineAlignment.Superscript;
                        bRun.FontSize = CellFontSize * 0.5;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily25;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run(" : ");
                        bRun.BaselineAlignment = BaselineAlignment.Center;
                        bRun.FontSize = CellFontSize;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily25;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run("'");
                        bRun.BaselineAlignment = BaselineAlignment.Superscript;
                        bRun.FontSize = CellFontSize * 0.5;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily25;
                        cPText.Inlines.Add(bRun);
                        cGrid.Children.Add(cPText);
                    }
                    else
                    {
                        cPText = new TextBlock();
                        cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        cPText.SetValue(Grid.RowProperty, rSpan);
                        cPText.SetValue(Grid.ColumnProperty, j);
                        cPText.HorizontalAlignment = HorizontalAlignment.Center;
                        cPText.VerticalAlignment = VerticalAlignment.Center;
                        bRun = new Run();
                        bRun.Text = HdrStr[0];
                        bRun.FontSize = SmallFontSize2;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily06;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run(" : ");
                        bRun.FontSize = CellFontSize;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily25;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run();
                        bRun.Text = HdrStr[1];
                        bRun.FontSize = SmallFontSize2;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily06;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run(" : ");
                        bRun.FontSize = CellFontSize;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily25;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run();
                        bRun.Text = HdrStr[2];
                        bRun.FontSize = SmallFontSize2;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily06;
                        cPText.Inlines.Add(bRun);
                        cGrid.Children.Add(cPText);
                    }
                }
                // 28 rows are 4 blocks of 7: one hour row followed by six value rows.
                for (int j = 0; j < 28; j++)
                {
                    cGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
                // Moves from the column-header row to the first body row, and rTemp keeps it as
                // the common top row for every column pass and for the vertical rules.
                rSpan++;
                int rTemp = rSpan;
                cPText = new TextBlock();
                cPText.FontSize = SmallFontSize2;
                cPText.FontFamily = Fonts.TextFamily06;
                cPText.FontWeight = FontWeights.Bold;
                cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cPText.SetValue(Grid.RowProperty, rSpan);
                cPText.SetValue(Grid.ColumnProperty, 0);
                cPText.HorizontalAlignment = HorizontalAlignment.Center;
                cPText.VerticalAlignment = VerticalAlignment.Center;
                // This label shares the first hour row and sits in column 0.
                cPText.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                cGrid.Children.Add(cPText);
                cSetLoc = new SetClass();
                // Date, midnight time, longitude, zone, city and country are fixed. The 00:00N
                // latitude is replaced two lines later by this section's latitude, so the latitude
                // is the only setting that differs between the two sections.
                cSetLoc.DOB.StrToDtType("01/01/2001");
                cSetLoc.TOB.StrToTmType("00:00:00");
                cSetLoc.Latitude.StrToLatLongType("00:00N");
                cSetLoc.Longitude.StrToLatLongType("82:30E");
                cSetLoc.Zone.StrToLatLongType("82:30E");
                cSetLoc.City = "Delhi";
                cSetLoc.Country = "India";
                cSetLoc.TCor = 0;
                cSetLoc.Latitude.StrToLatLongType(Latitudes[i]);
                // The report call gets only a date, so the latitude can reach it only through this
                // global active set and the SetAstroData call made after it. Both must come before
                // CallAscTableReportForPrint.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = cSetLoc;
                Astronomy.SetAstroData();
                // The working date is copied from the location's DOB through its string form, so
                // the report uses the same fixed date.
                LPDtType.StrToDtType(cSetLoc.DOB.DateToStr());
                Double[] OutValues = null;
                Double[] lstValues = null;
                cSet.CallAscTableReportForPrint(LPDtType, out OutValues, out lstValues);
                // listCnt runs on across all six columns and grows by one for each value row.
                // lstValues is therefore read at 0 to 143, with column 1 taking 0 to 23, column 2
                // taking 24 to 47, and so on. OutValues is read only at the start of each block,
                // at 0, 6, 12 and so on up to 138. For example, column 2, block x = 1 reads
                // OutValues[30].
                int listCnt = 0;
                for (int j = 1; j < 7; j++)
                {
                    // Each column starts again at the first body row, so all six columns fill the
                    // same 28 rows side by side.
                    rSpan = rTemp;
                    int k = j;
                    for (int x = 0; x < 4; x++)
                    {
                        cPText = new TextBlock();
                        cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        cPText.SetValue(Grid.RowProperty, rSpan);
                        cPText.SetValue(Grid.ColumnProperty, k);
                        cPText.HorizontalAlignment = HorizontalAlignment.Center;
                        cPText.VerticalAlignment = VerticalAlignment.Center;
                        // The report value is formatted, parsed back into a time, and only its
                        // Hour field is shown, followed by the first TimeUnitLabels entry in a
                        // smaller font.
                        cText = obj.FormatMinuteSecondRounded(OutValues[listCnt]); 
                        toy.StrToTmType(cText);
                        bRun = new Run(toy.Hour.ToString() + " ");
                        bRun.FontSize = CellFontSize;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily25;
                        cPText.Inlines.Add(bRun);
                        bRun = new Run();
                        bRun.Text = TimeUnitLabels[0];
                        bRun.FontSize = SmallFontSize2;
                        bRun.FontWeight = FontWeights.Bold;
                        bRun.FontFamily = Fonts.TextFamily05;
                        cPText.Inlines.Add(bRun);
                        cGrid.Children.Add(cPText);
                        // Rules above and below the hour row span all seven columns, setting each
                        // block off from its neighbours.
                        aBorder = new Border();
                        aBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        aBorder.CornerRadius = new CornerRadius(BorderRadius);
                        aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        aBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        aBorder.VerticalAlignment = VerticalAlignment.Top;
                        aBorder.SetValue(Grid.RowProperty, rSpan);
                        aBorder.SetValue(Grid.ColumnProperty, 0);
                        aBorder.SetValue(Grid.ColumnSpanProperty, 7);
                        cGrid.Children.Add(aBorder);
                        aBorder = new Border();
                        aBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        aBorder.CornerRadius = new CornerRadius(BorderRadius);
                        aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        aBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        aBorder.VerticalAlignment = VerticalAlignment.Bottom;
                        aBorder.SetValue(Grid.RowProperty, rSpan);
                        aBorder.SetValue(Grid.ColumnProperty, 0);
                        aBorder.SetValue(Grid.ColumnSpanProperty, 7);
                        cGrid.Children.Add(aBorder);
                        for (int z = 0; z < 6; z++)
                        {
                            rSpan++;
                            // The labels for column 0 are written only on the first column pass,
                            // so each row gets exactly one of them.
                            if (k == 1)
                            {
                                cPText = new TextBlock();
                                cPText.FontSize = CellFontSize;
                                cPText.FontFamily = Fonts.TextFamily25;
                                cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                cPText.SetValue(Grid.RowProperty, rSpan);
                                cPText.SetValue(Grid.ColumnProperty, 0);
                                cPText.HorizontalAlignment = HorizontalAlignment.Center;
                                cPText.VerticalAlignment = VerticalAlignment.Center;
                                // z runs from 0 to 5, so the six value rows of each block are
                                // labelled 00, 10, 20, 30, 40 and 50.
                                cPText.Text = String.Format("{0:D2}", (z * 10));
                                cGrid.Children.Add(cPText);
                            }
                            cText = obj.FormatZodiacPosition(lstValues[listCnt]);
                            listCnt++;
                            cPText = new TextBlock();
                            cPText.FontSize = CellFontSize;
                            cPText.FontFamily = Fonts.TextFamily25;
                            cPText.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            cPText.SetValue(Grid.RowProperty, rSpan);
                            cPText.SetValue(Grid.ColumnProperty, k);
                            cPText.HorizontalAlignment = HorizontalAlignment.Center;
                            cPText.VerticalAlignment = VerticalAlignment.Center;
                            cPText.Text = cText;
                            cGrid.Children.Add(cPText);
                        }
                        // Steps past the last value row to the next block's hour row. After four
                        // blocks rSpan is rTemp + 28, which is 33 for the first section and 64 for
                        // the second.
                        rSpan++;
                    }
                    // The right edge of column 0 is drawn once, on the first column pass, and each
                    // column k gets its own right edge below. The RowSpan of rSpan - rTemp covers
                    // exactly the 28 body rows.
                    if (k == 1)
                    {
                        aBorder = new Border();
                        aBorder.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        aBorder.HorizontalAlignment = HorizontalAlignment.Right;
                        aBorder.VerticalAlignment = VerticalAlignment.Stretch;
                        aBorder.SetValue(Grid.RowProperty, rTemp);
                        aBorder.SetValue(Grid.ColumnProperty, 0);
                        aBorder.SetValue(Grid.RowSpanProperty, rSpan - rTemp);
                        cGrid.Children.Add(aBorder);
                    }
                    aBorder = new Border();
                    aBorder.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    aBorder.HorizontalAlignment = HorizontalAlignment.Right;
                    aBorder.VerticalAlignment = VerticalAlignment.Stretch;
                    aBorder.SetValue(Grid.RowProperty, rTemp);
                    aBorder.SetValue(Grid.ColumnProperty, k);
                    aBorder.SetValue(Grid.RowSpanProperty, rSpan - rTemp);
                    cGrid.Children.Add(aBorder);
                }
                // After the first section rSpan is 33, the first header row of the second section.
                // This heavier rule therefore separates the two sections.
                if (i == 0)
                {
                    aBorder = new Border();
                    aBorder.BorderThickness = new Thickness(0, 0.5, 0, 0);
                    aBorder.CornerRadius = new CornerRadius(BorderRadius);
                    aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    aBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                    aBorder.VerticalAlignment = VerticalAlignment.Top;
                    aBorder.SetValue(Grid.RowProperty, rSpan);
                    aBorder.SetValue(Grid.ColumnProperty, 0);
                    aBorder.SetValue(Grid.ColumnSpanProperty, 7);
                    cGrid.Children.Add(aBorder);
                }
            }
            // Row 2 is the first header row of the first section, so this rule runs under the
            // title.
            aBorder = new Border();
            aBorder.BorderThickness = new Thickness(0, 0.5, 0, 0);
            aBorder.CornerRadius = new CornerRadius(BorderRadius);
            aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            aBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            aBorder.VerticalAlignment = VerticalAlignment.Top;
            aBorder.SetValue(Grid.RowProperty, 2);
            aBorder.SetValue(Grid.ColumnProperty, 0);
            aBorder.SetValue(Grid.ColumnSpanProperty, 7);
            cGrid.Children.Add(aBorder);
            // rSpan has reached 64 here, past the last row index of 63, and this rule is meant to
            // close the bottom of the table.
            aBorder = new Border();
            aBorder.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            aBorder.CornerRadius = new CornerRadius(BorderRadius);
            aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            aBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            aBorder.VerticalAlignment = VerticalAlignment.Bottom;
            aBorder.SetValue(Grid.RowProperty, rSpan);
            aBorder.SetValue(Grid.ColumnProperty, 0);
            aBorder.SetValue(Grid.ColumnSpanProperty, 7);
            cGrid.Children.Add(aBorder);
            // Side rules are added only when there is no outer border; when BordersEnabled is set, lBorder
            // draws the frame instead.
            if (!BordersEnabled)
            {
                aBorder = new Border();
                aBorder.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                aBorder.HorizontalAlignment = HorizontalAlignment.Left;
                aBorder.VerticalAlignment = VerticalAlignment.Stretch;
                aBorder.SetValue(Grid.RowProperty, 2);
                aBorder.SetValue(Grid.ColumnProperty, 0);
                // The side rules start at row 2, under the title, and span rSpan + 1 rows from
                // there.
                aBorder.SetValue(Grid.RowSpanProperty, rSpan + 1);
                cGrid.Children.Add(aBorder);
                aBorder = new Border();
                aBorder.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                aBorder.HorizontalAlignment = HorizontalAlignment.Right;
                aBorder.VerticalAlignment = VerticalAlignment.Stretch;
                aBorder.SetValue(Grid.RowProperty, 2);
                aBorder.SetValue(Grid.ColumnProperty, 14);
                aBorder.SetValue(Grid.RowSpanProperty, rSpan + 1);
                cGrid.Children.Add(aBorder);
            }
            // lBorder always wraps the grid. It gets a visible one-unit frame only when
            // BordersEnabled is set; otherwise it is a default Border with no thickness set.
            Border lBorder = new Border();
            if (BordersEnabled)
            {
                lBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                lBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                lBorder.CornerRadius = new CornerRadius(BorderRadius);
            }
            // PrintSpanofRC is passed to the first helper as is and to the next two plus one.
            // rSpan, the row count past the second section, gives the extent for the vertical and
            // range rules.
            int PrintSpanofRC = 9;
            AddVerticalRules(ref cGrid, 4, rSpan + 1, PrintSpanofRC);
            AddRowRules(ref cGrid, new int[] { 1, 2, 3 }, PrintSpanofRC + 1, 3);
            AddRangeRowRules(ref cGrid, 5, PrintSpanofRC + 1, rSpan);
            AddVerticalRulesAt(ref cGrid, 3, new int[] { 17, 20, 23 }, 1);
            // The nesting runs from the grid, to its border, to the Viewbox, to the margin grid,
            // which is finally added to Page.
            lBorder.Child = cGrid;
            sRc.Child = lBorder;
            rc.Children.Add(sRc);
            Page.Children.Add(rc);
            // Writes back the index saved before the section loop, so later code sees the previous
            // global ayanamsa setting again.
            DallaRa.GlobalFunction.OptAyanamsaIndex = ayaIdx;
        }
    }
}

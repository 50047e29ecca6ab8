/*
 * Builds one printed page holding two ascendant tables, one per fixed latitude, and adds it to
 * Page. BuildAscendantTable sizes fonts from the page scale, lays out a seven-column WPF Grid, and
 * for each latitude writes a two-row caption, a column-header row and 28 data rows. For each
 * latitude it builds a synthetic SetClass and makes it the ActiveSet, then calls
 * Astronomy.SetAstroData and Panchang.CallAscTableReportForPrint. The Element and Plt arrays
 * returned are read in a fixed column-by-column sequence. GlobalFunction.OptAyanamsaIndex is
 * overwritten for the build and restored on the last line, and Latitudes, ActiveSet and Astronomy
 * are also left changed.
 */
using System;
using System.Text;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using System.Windows.Xps.Packaging;
using System.IO.Packaging;
using System.Windows.Xps;

using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Renders the table into a Grid, wraps it in a Border and a fill-stretching Viewbox,
        /// places that in a margin-positioned page Grid, and appends it to Page.Children. width and
        /// height are the page size fed to InitPageScale; left and top go through
        /// ScaleLeft/ScaleTop, while right and bottom become the right and bottom margins as given.
        /// </summary>
        private void BuildAscendantTable(double left, double right, double top, double bottom, double width, double height)
        {
            // Page setup runs first, and InitPageScale receives the page size before any scale
            // value (ScaleLeft, ScaleTop, ScaleX, ScaleY) is read below.
            StartPage();
            BaseOffset = 0;
            InitPageScale(width, height);
            double leftMargin = ScaleLeft(left);
            double topMargin = ScaleTop(top);
            // Fonts use the smaller of the two axis scales so text fits both ways. For example,
            // ScaleX 1.2 and ScaleY 0.9 give fontScale 0.9.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }
            // ChartType 0 and 11 share the compact size set; every other value gets the larger
            // set. Each size is truncated to int by the cast. For example, with BaseSize 10,
            // Padding 2 and fontScale 0.9, SmallFontSize2 here is (int)(13 * 0.9) = 11, while the
            // else branch gives (int)(12 * 0.9) = 10.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((SubtitleFontBase - 2 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
                TitleFontSize = (int)((HeaderFontBase + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            }

            CalculationHelpers calcHelper = new CalculationHelpers();
            // One narrow 40-unit label column plus six 100-unit data columns make seven columns,
            // the count held by LstPanelRowNo and used for every full-width span below.
            Grid tableGrid = new Grid();
            tableGrid.Width = width * WidthScale;
            tableGrid.Height = height * HeightScale;
            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40d * ScaleX);
            tableGrid.ColumnDefinitions.Add(colDef);
            for (int colIdx = 0; colIdx < 6; colIdx++)
            {
                colDef = new ColumnDefinition();
                colDef.Width = new GridLength(100d * ScaleX);
                tableGrid.ColumnDefinitions.Add(colDef);
            }

            Grid pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition());
            pageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // With Stretch.Fill the Viewbox scales the whole table non-uniformly to fill the page
            // grid, so the final size comes from pageGrid, not from the table's own row heights.
            Viewbox tableViewbox = new Viewbox();
            pageGrid.Margin = new Thickness(leftMargin, topMargin, right, bottom);
            pageGrid.Width = width * WidthScale;
            pageGrid.Height = height * HeightScale;
            pageGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(tableViewbox, 0);
            Grid.SetColumn(tableViewbox, 0);
            tableViewbox.HorizontalAlignment = HorizontalAlignment.Left;
            tableViewbox.Stretch = Stretch.Fill;

            // Element and Plt are refilled for each latitude by CallAscTableReportForPrint and
            // then read by index in the data loop.
            double[] Element = null, Plt = null;
            byte OptAyanamsa;

            // Latitudes is a class member and is overwritten here. Index 0 and index 1 of it,
            // skLat, skCityX and skCityO describe the first and second table. Latitudes carries
            // the hemisphere letter for parsing, while skLat is the display form without it.
            Latitudes = new string[] { "18:58N", "20:00N" };
            string[] skLat = { "18:58", "20:00" };
            string[] skCityX = { "", "" };
            string[] skCityO = { "", "" };

            int skRtCIdx = 0;
            string InitMsg = "";
            // Despite its name, this value is used as the table's column count and column span
            // (7).
            int LstPanelRowNo = 7;
            // Starts at -1 so the first increment below lands on row 0.
            int skRIdx = -1;
            Border skBrdr;

            // ChartType 0 uses English captions. Any other value uses strings meant to be drawn
            // with the custom text fonts assigned to the runs further down.
            if (ChartType == 0) {
                InitMsg = "Ascendent Table- Based on Sidereal Time";
                skCityX = new string[] { "(Puna 18:34, Ahemadnagar 19:05)", "(Katak 20:29, Bhuvaneshwar 20:15, Orangabad 19:52)" };
                skCityO = new string[] { "Mumbai", "Nasik" };
            }
            else {
                InitMsg = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                skCityX = new string[] { "¼iq.ks 18%34] vgenuxj 19%05½", "¼dVd 20%29] Hkqous'oj 20%15] vkSjaxkckn 19%52½" };
                skCityO = new string[] { "eqEcbZ", "ukfld" };
            }
            
            // The page title occupies rows 0 and 1: it is placed at skRIdx - 1 = 0 with a row span
            // of 2 across all seven columns.
            tableGrid.RowDefinitions.Add(new RowDefinition());
            skRIdx++;

            tableGrid.RowDefinitions.Add(new RowDefinition());
            skRIdx++;
            TextBlock schCaption = new TextBlock();
            schCaption.FontSize = TitleFontSize;
            schCaption.FontFamily = Fonts.TextFamily08;
            schCaption.FontWeight = FontWeights.Bold;
            schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(schCaption, skRIdx - 1);
            Grid.SetRowSpan(schCaption, 2);
            Grid.SetColumn(schCaption, 0);
            Grid.SetColumnSpan(schCaption, LstPanelRowNo);
            schCaption.HorizontalAlignment = HorizontalAlignment.Center;
            schCaption.VerticalAlignment = VerticalAlignment.Center;
            schCaption.Text = InitMsg;
            tableGrid.Children.Add(schCaption);

            int skRow = 0;
            Panchang sPanCn = new Panchang();
            DtType sDt1 = default(DtType);
            SetClass sSc = new SetClass();
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            TmType sT = default(TmType);
            // The current setting is saved and held at 7 until the last line of the method
            // restores it. No try/finally surrounds the build, so an exception in between leaves 7
            // in place.
            OptAyanamsa = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            // Each pass appends 31 rows: two caption rows, one header row and 28 data rows. The
            // first section therefore uses rows 2 to 32 and the second rows 33 to 63.
            for (int skIdx = 0; skIdx < 2; skIdx++)
            {
                // Recomputing from the row count makes the second section continue after the
                // first: skRIdx is 1 on the first pass and 32 on the second.
                skRIdx = tableGrid.RowDefinitions.Count - 1;

                tableGrid.RowDefinitions.Add(new RowDefinition());
                skRIdx++;

                tableGrid.RowDefinitions.Add(new RowDefinition());
                skRIdx++;

                schCaption = new TextBlock();
                schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(schCaption, skRIdx - 1);
                Grid.SetRowSpan(schCaption, 2);
                Grid.SetColumn(schCaption, 0);
                Grid.SetColumnSpan(schCaption, LstPanelRowNo);
                schCaption.HorizontalAlignment = HorizontalAlignment.Center;
                schCaption.VerticalAlignment = VerticalAlignment.Center;
                
                Run schCaptionK = new Run();
                // Segment 7 of the expanded "lBirthDetails" resource starts the caption. Its text
                // is whatever the resource holds.
                schCaptionK.Text = GlobalState.ExpandTemplateSegments(CaptionResources.GetString("lBirthDetails"), ref CaptionResources)[7];
                schCaptionK.FontFamily = Fonts.TextFamily11;
                schCaptionK.FontSize = TitleFontSize2;
                schCaptionK.FontWeight = FontWeights.Bold;
                schCaption.Inlines.Add(schCaptionK);

                schCaptionK = new Run();
                schCaptionK.Text = " " + skLat[skIdx] + " ";
                schCaptionK.FontFamily = Fonts.TextFamily25;
                schCaptionK.FontSize = TitleFontSize2 - 4;
                schCaptionK.FontWeight = FontWeights.Bold;
                schCaption.Inlines.Add(schCaptionK);

                schCaptionK = new Run();
                // The direction label comes from the latitude this table is computed for.
                sSc.Latitude.StrToLatLongType(Latitudes[skIdx]);
                // The parsed Direction is mapped by DirectionLbl to an index into the segments of
                // the "DirectionLabelsFullNm" resource.
                schCaptionK.Text = GlobalState.ExpandTemplateSegments(CaptionResources.GetString("DirectionLabelsFullNm"), ref CaptionResources)[(int)GlobalFunction.DirectionLbl(sSc.Latitude.Direction)];
                schCaptionK.FontFamily = Fonts.TextFamily11;
                schCaptionK.FontSize = TitleFontSize2;
                schCaptionK.FontWeight = FontWeights.Bold;
                schCaption.Inlines.Add(schCaptionK);

                // City text is appended only when present. The skCityX part follows in a slightly
                // smaller, non-bold run.
                if (skCityO[skIdx] != "")
                {
                    schCaptionK = new Run();
                    schCaptionK.Text = SeparatorText + " " + skCityO[skIdx];
                    schCaptionK.FontFamily = Fonts.TextFamily11;
                    schCaptionK.FontSize = TitleFontSize2;
                    schCaptionK.FontWeight = FontWeights.Bold;
                    schCaption.Inlines.Add(schCaptionK);
                }
                if (skCityX[skIdx] != "")
                {
                    schCaptionK = new Run();
                    schCaptionK.Text = " " + skCityX[skIdx];
                    schCaptionK.FontFamily = Fonts.TextFamily11;
                    schCaptionK.FontSize = SmallFontSize2 + 1;
                    schCaption.Inlines.Add(schCaptionK);
                }

                tableGrid.Children.Add(schCaption);

                // Only the top edge has thickness and the border is bottom-aligned with no child,
                // so it collapses to a 0.25-unit line at the foot of the caption's second row.
                skBrdr = new Border();
                skBrdr.BorderThickness = new Thickness(0d, 0.25d, 0, 0);
                skBrdr.CornerRadius = new CornerRadius(BorderCornerRadius);
                skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                skBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                skBrdr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(skBrdr, skRIdx);
                Grid.SetColumn(skBrdr, 0);
                Grid.SetColumnSpan(skBrdr, LstPanelRowNo);
                tableGrid.Children.Add(skBrdr);

                tableGrid.RowDefinitions.Add(new RowDefinition());
                skRIdx++;
                
                string[] skStrArr2 = new string[] {"jk", "d", "fo" };
                // Every data column (1 to 6) gets the same header; column 0 is left empty on this
                // row.
                for (int skCJdx = 1; skCJdx < LstPanelRowNo; skCJdx++)
                {
                    // This branch tests only ChartType 0, so ChartType 11 gets the compact font
                    // sizes from above but the non-English header runs below.
                    if (ChartType == 0)
                    {
                        schCaption = new TextBlock();
                        schCaption.FontSize = CellFontSize;
                        schCaption.FontFamily = Fonts.TextFamily25;
                        schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(schCaption, skRIdx);
                        Grid.SetColumn(schCaption, skCJdx);
                        schCaption.HorizontalAlignment = HorizontalAlignment.Center;
                        schCaption.VerticalAlignment = VerticalAlignment.Center;
                        Run schRun = new Run("s : ");
                        schRun.BaselineAlignment = BaselineAlignment.Center;
                        schRun.FontSize = CellFontSize;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily25;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run("o");
                        schRun.BaselineAlignment = BaselineAlignment.Superscript;
                        // The marker runs are superscript at half the cell font size. The
                        // separators stay centred at full size.
                        schRun.FontSize = CellFontSize * 0.5;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily25;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run(" : ");
                        schRun.BaselineAlignment = BaselineAlignment.Center;
                        schRun.FontSize = CellFontSize;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily25;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run("'");
                        schRun.BaselineAlignment = BaselineAlignment.Superscript;
                        schRun.FontSize = CellFontSize * 0.5;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily25;
                        schCaption.Inlines.Add(schRun);

                        tableGrid.Children.Add(schCaption);
                    }
                    else
                    {
                        schCaption = new TextBlock();
                        schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(schCaption, skRIdx);
                        Grid.SetColumn(schCaption, skCJdx);
                        schCaption.HorizontalAlignment = HorizontalAlignment.Center;
                        schCaption.VerticalAlignment = VerticalAlignment.Center;
                        Run schRun = new Run();
                        schRun.Text = skStrArr2[0];
                        schRun.FontSize = SmallFontSize2;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily06;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run(" : ");
                        schRun.FontSize = CellFontSize;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily25;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run();
                        schRun.Text = skStrArr2[1];
                        schRun.FontSize = SmallFontSize2;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily06;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run();
                        schRun.Text = " : ";
                        schRun.FontSize = CellFontSize;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily25;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run();
                        schRun.Text = skStrArr2[2];
                        schRun.FontSize = SmallFontSize2;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily06;
                        schCaption.Inlines.Add(schRun);
                        tableGrid.Children.Add(schCaption);
                    }
                }
                
                // 28 rows cover four blocks of seven rows each: one header row and six value rows
                // per block.
                for (int skCIdx = 0; skCIdx < 28; skCIdx++)
                {
                    tableGrid.RowDefinitions.Add(new RowDefinition());
                }
                skRIdx++;
                // skRow is the first data row, 5 in the first section and 36 in the second. Every
                // data column restarts from it.
                skRow = skRIdx;

                schCaption = new TextBlock();
                schCaption.FontSize = SmallFontSize2;
                schCaption.FontFamily = Fonts.TextFamily06;
                schCaption.FontWeight = FontWeights.Bold;
                schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(schCaption, skRIdx);
                Grid.SetColumn(schCaption, 0);
                schCaption.HorizontalAlignment = HorizontalAlignment.Center;
                schCaption.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of "PanchHMS" labels column 0 on the first block's header row.
                schCaption.Text = GlobalState.ExpandTemplateSegments(CaptionResources.GetString("PanchHMS"), ref CaptionResources)[1];
                tableGrid.Children.Add(schCaption);

                // A synthetic set is built for each latitude: a fixed date, midnight, longitude
                // and zone 82:30E, and no time correction. Its "00:00N" latitude is replaced at
                // the next step with the table's latitude. It must become ActiveSet before
                // SetAstroData and the report call run.
                sSc = new SetClass();
                sSc.DOB.StrToDtType("01/01/2001");
                sSc.TOB.StrToTmType("00:00:00");
                sSc.Latitude.StrToLatLongType("00:00N");
                sSc.Longitude.StrToLatLongType("82:30E");
                sSc.Zone.StrToLatLongType("82:30E");
                sSc.City = "Delhi";
                sSc.Country = "India";
                sSc.TCor = 0;
                sSc.Latitude.StrToLatLongType(Latitudes[skIdx]);
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = sSc;
                Astronomy.SetAstroData();

                // sDt1 is produced by a string round-trip of the set's date, so it matches
                // sSc.DOB.
                sDt1.StrToDtType(sSc.DOB.DateToStr());
                // Element supplies one header value per block and Plt one value per data cell.
                // Across 6 columns, 4 blocks and 6 rows, 144 Plt entries are read.
                sPanCn.CallAscTableReportForPrint(sDt1, out Element, out Plt);

                // jIdx advances only when a Plt value is consumed, so each block's header reads
                // Element at a multiple of 6. For example, column 2, block 3 starts at jIdx = (1*4
                // + 2) * 6 = 36.
                int jIdx = 0;
                for (int skCIdx = 1; skCIdx < LstPanelRowNo; skCIdx++)
                {
                    // Columns fill top to bottom: all four blocks of column 1, then column 2, and
                    // so on, each starting again at skRow.
                    skRIdx = skRow;
                    skRtCIdx = skCIdx;
                    for (int iIdx = 0; iIdx < 4; iIdx++)
                    {
                        schCaption = new TextBlock();
                        schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(schCaption, skRIdx);
                        Grid.SetColumn(schCaption, skRtCIdx);
                        schCaption.HorizontalAlignment = HorizontalAlignment.Center;
                        schCaption.VerticalAlignment = VerticalAlignment.Center;
                        // The Element value is formatted, parsed back into a TmType, and only its
                        // Hour is shown, followed by TimeUnitLabels[0].
                        InitMsg = calcHelper.FormatMinuteSecondRounded(Element[jIdx]);
                        sT.StrToTmType(InitMsg);
                        Run schRun = new Run(sT.Hour.ToString() + " ");
                        schRun.FontSize = CellFontSize;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily25;
                        schCaption.Inlines.Add(schRun);
                        schRun = new Run();
                        schRun.Text = TimeUnitLabels[0];
                        schRun.FontSize = SmallFontSize2;
                        schRun.FontWeight = FontWeights.Bold;
                        schRun.FontFamily = Fonts.TextFamily05;
                        schCaption.Inlines.Add(schRun);
                        tableGrid.Children.Add(schCaption);

                        // Two zero-height rules, one top-aligned and one bottom-aligned, frame the
                        // header row across all columns. They are added again on every column pass
                        // at the same positions.
                        skBrdr = new Border();
                        skBrdr.BorderThickness = new Thickness(0d, 0.25, 0, 0);
                        skBrdr.CornerRadius = new CornerRadius(BorderCornerRadius);
                        skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        skBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        skBrdr.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(skBrdr, skRIdx);
                        Grid.SetColumn(skBrdr, 0);
                        Grid.SetColumnSpan(skBrdr, LstPanelRowNo);
                        tableGrid.Children.Add(skBrdr);

                        skBrdr = new Border();
                        skBrdr.BorderThickness = new Thickness(0d, 0.25, 0, 0);
                        skBrdr.CornerRadius = new CornerRadius(BorderCornerRadius);
                        skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        skBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                        skBrdr.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(skBrdr, skRIdx);
                        Grid.SetColumn(skBrdr, 0);
                        Grid.SetColumnSpan(skBrdr, LstPanelRowNo);
                        tableGrid.Children.Add(skBrdr);

                        // Six value rows follow each header row. skRIdx is incremented before use,
                        // so they occupy the six rows below the header.
                        for (int kIdx = 0; kIdx < 6; kIdx++)
                        {
                            skRIdx++;
                            // Row labels are written only on the first column pass because all
                            // columns share the same rows. kIdx gives 00, 10, 20, 30, 40, 50.
                            if (skRtCIdx == 1)
                            {
                                schCaption = new TextBlock();
                                schCaption.FontSize = CellFontSize;
                                schCaption.FontFamily = Fonts.TextFamily25;
                                schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(schCaption, skRIdx);
                                Grid.SetColumn(schCaption, 0);
                                schCaption.HorizontalAlignment = HorizontalAlignment.Center;
                                schCaption.VerticalAlignment = VerticalAlignment.Center;
                                schCaption.Text = String.Format("{0:D2}", (kIdx * 10));

                                tableGrid.Children.Add(schCaption);
                            }

                            InitMsg = calcHelper.FormatZodiacPosition(Plt[jIdx]);
                            jIdx++;

                            schCaption = new TextBlock();
                            schCaption.FontSize = CellFontSize;
                            schCaption.FontFamily = Fonts.TextFamily25;
                            schCaption.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(schCaption, skRIdx);
                            Grid.SetColumn(schCaption, skRtCIdx);
                            schCaption.HorizontalAlignment = HorizontalAlignment.Center;
                            schCaption.VerticalAlignment = VerticalAlignment.Center;
                            schCaption.Text = InitMsg;

                            tableGrid.Children.Add(schCaption);
                        }

                        // Steps past the last value row so the next block's header follows
                        // directly. After four blocks skRIdx = skRow + 28.
                        skRIdx++;
                    }

                    // The right-hand rule of the label column is drawn once, spanning skRIdx -
                    // skRow = 28 rows.
                    if (skRtCIdx == 1)
                    {
                        //-----BoxLine
                        skBrdr = new Border();
                        skBrdr.BorderThickness = new Thickness(0.25, 0d, 0, 0);
                        skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        skBrdr.HorizontalAlignment = HorizontalAlignment.Right;
                        skBrdr.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(skBrdr, skRow);
                        Grid.SetColumn(skBrdr, 0);
                        Grid.SetRowSpan(skBrdr, (skRIdx - skRow));

                        tableGrid.Children.Add(skBrdr);
                    }

                    //-----BoxLine
                    skBrdr = new Border();
                    // Right-aligned with only a left thickness, this border collapses to a
                    // 0.25-unit vertical line on the right edge of the current data column.
                    skBrdr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    skBrdr.HorizontalAlignment = HorizontalAlignment.Right;
                    skBrdr.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(skBrdr, skRow);
                    Grid.SetColumn(skBrdr, skRtCIdx);
                    Grid.SetRowSpan(skBrdr, (skRIdx - skRow));

                    tableGrid.Children.Add(skBrdr);
                }
                
                // Only after the first section, a heavier 0.5 line is drawn at the top of row 33,
                // the first caption row of the second section, to separate the two tables.
                if (skIdx == 0)
                {
                    //-----BoxLine
                    skBrdr = new Border();
                    skBrdr.BorderThickness = new Thickness(0, 0.5, 0, 0);
                    skBrdr.CornerRadius = new CornerRadius(BorderCornerRadius);
                    skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    skBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
                    skBrdr.VerticalAlignment = VerticalAlignment.Top;
                    Grid.SetRow(skBrdr, skRIdx);
                    Grid.SetColumn(skBrdr, 0);
                    Grid.SetColumnSpan(skBrdr, LstPanelRowNo);
                    tableGrid.Children.Add(skBrdr);
                }
            }

            // -----BoxLine
            skBrdr = new Border();
            // Row 2 is the first caption row of the first section, so this line sits between the
            // page title and the first table.
            skBrdr.BorderThickness = new Thickness(0, 0.5, 0, 0);
            skBrdr.CornerRadius = new CornerRadius(BorderCornerRadius);
            skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            skBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            skBrdr.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(skBrdr, 2);
            Grid.SetColumn(skBrdr, 0);
            Grid.SetColumnSpan(skBrdr, LstPanelRowNo);
            tableGrid.Children.Add(skBrdr);

            // -----BoxLine
            skBrdr = new Border();
            // A bottom-aligned border with top and bottom edges of 0.5 draws a doubled line at the
            // foot of the final row index.
            skBrdr.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            skBrdr.CornerRadius = new CornerRadius(BorderCornerRadius);
            skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            skBrdr.HorizontalAlignment = HorizontalAlignment.Stretch;
            skBrdr.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(skBrdr, skRIdx);
            Grid.SetColumn(skBrdr, 0);
            Grid.SetColumnSpan(skBrdr, LstPanelRowNo);
            tableGrid.Children.Add(skBrdr);

            // Without the outer box, side rules are drawn from row 2 downward instead. Each is a
            // collapsed border whose left and right edges together make a 1-unit line.
            if (!PrintBorderBox)
            {
                // -----BoxLine
                skBrdr = new Border();
                skBrdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                skBrdr.HorizontalAlignment = HorizontalAlignment.Left;
                skBrdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(skBrdr, 2);
                Grid.SetColumn(skBrdr, 0);
                Grid.SetRowSpan(skBrdr, skRIdx + 1);
                tableGrid.Children.Add(skBrdr);

                skBrdr = new Border();
                skBrdr.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                skBrdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                skBrdr.HorizontalAlignment = HorizontalAlignment.Right;
                skBrdr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(skBrdr, 2);
                Grid.SetColumn(skBrdr, 14);
                Grid.SetRowSpan(skBrdr, skRIdx + 1);
                tableGrid.Children.Add(skBrdr);
            }

            Border outBrdrTemp = new Border();
            // The Border always wraps the table; it is given a visible 1-unit outline only when
            // PrintBorderBox is set.
            if (PrintBorderBox)
            {
                outBrdrTemp.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                outBrdrTemp.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                outBrdrTemp.CornerRadius = new CornerRadius(BorderCornerRadius);
            }

            int col = 9;
            // The four rule helpers receive tableGrid by ref with the final row index, and run
            // before the grid is attached to the Border.
            AddVerticalRules(ref tableGrid, 4, skRIdx + 1, col);
            AddRowRules(ref tableGrid, new int[] { 1, 2, 3 }, col + 1, 3);
            AddRangeRowRules(ref tableGrid, 5, col + 1, skRIdx);
            AddVerticalRulesAt(ref tableGrid, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting is tableGrid inside outBrdrTemp, inside the Viewbox, inside pageGrid,
            // and pageGrid is then added to Page.
            outBrdrTemp.Child = tableGrid;
            tableViewbox.Child = outBrdrTemp;
            pageGrid.Children.Add(tableViewbox);
            Page.Children.Add(pageGrid);
            // The saved setting is put back only after the page has been built.
            GlobalFunction.OptAyanamsaIndex = OptAyanamsa;
        }
    }
}

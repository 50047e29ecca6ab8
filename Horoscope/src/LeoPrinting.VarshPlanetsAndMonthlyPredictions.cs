/*
 * Builds printable WPF page content from VarshPhal data: a planet table, prediction text fitted
 * into a fixed-height block, a centered section header, and twelve monthly prediction sections.
 * Each builder creates elements and appends them to the shared Page panel. The text builders fill
 * PredictionBlock through AppendFittedLine and TextLayout.GetLinesFilled, and they share state
 * fields such as OverflowState, LineSpacing and EmptyLineCount. BuildPlanetTable2 and
 * BuildMonthlyPredictions point GlobalFunction.ActiveSet at GlobalFunction.VarshPhalSet before
 * calling into varshPhal. BuildMonthlyPredictions also replaces VarshPhalSet with a restored copy
 * on every month.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.Printing;
using System.Resources;
using DallaRa;

namespace Horoscope {
    public sealed partial class LeoPrinting : UserControl {
        #region Print Horoscope
        /// <summary>
        /// Builds a five-column table with these rows: a header row, ten planet rows, one row
        /// filled from index 10 of VarshPhalSet, an empty spacer row, and a footer row that names
        /// the planet selected by varshphalVarsheshFlag. The table is wrapped in an optional border
        /// and a stretching Viewbox, then added to Page.
        /// </summary>
        private void BuildPlanetTable2(double marginLeft, double marginRight, double marginTop, double marginBottom,
                                       double contentWidth, double contentHeight) {
            double pgWidth = marginLeft;
            double pgHeight = marginTop;
            double Right = marginRight;
            // BaseOffset is cleared before ComputeScale runs. The pgScaleX and pgScaleY read below
            // are the values in place after that call.
            BaseOffset = 0;
            ComputeScale(contentWidth, contentHeight);
            double pgLeft = ScaleHorizontal(pgWidth);
            double pgTop = ScaleVertical(pgHeight);
            // The smaller of the two scales is used, so text sized for one axis cannot overflow
            // the other. Example: pgScaleX 1.2 and pgScaleY 0.9 give 0.9. A base plus padding of
            // 12 then gives (int)10.8 = 10, because the cast truncates.
            double scaleFact = (pgScaleY <= pgScaleX) ? pgScaleY : pgScaleX;
            SmallFontSize2 = (int)((BaseSize + Padding) * scaleFact);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scaleFact);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scaleFact);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scaleFact);
            CellFontSize = (int)((ValueBaseSize + Padding) * scaleFact);
            FooterFontSize = (int)((FooterBaseSize + Padding) * scaleFact);
            AdjustedFontSize = (int)((FooterBaseSize + Padding) * scaleFact);
            // Chart types other than 0 and 11 take 3 off the footer base before scaling. With base
            // plus padding 12 and scale 1, this gives 9 instead of 12.
            if (ChartType != 0 && ChartType != 11) { AdjustedFontSize = (int)((FooterBaseSize - 3 + Padding) * scaleFact); }

            string planetDegree = "";
            Grid mainGrid = new Grid();
            // The five column widths below are 80, 20, 75, 75 and 60 units times pgScaleX, 310
            // units in all. Columns 0 to 4 hold the planet name, the retro sign, the rasi name,
            // the nakshatra name and the formatted degree.
            mainGrid.Width = contentWidth * WidthScale;
            mainGrid.Height = contentHeight * HeightScale;
            ColumnDefinition gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(80 * pgScaleX);
            mainGrid.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(20 * pgScaleX);
            mainGrid.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(75 * pgScaleX);
            mainGrid.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(75 * pgScaleX);
            mainGrid.ColumnDefinitions.Add(gridCol1);
            gridCol1 = new ColumnDefinition();
            gridCol1.Width = new GridLength(60 * pgScaleX);
            mainGrid.ColumnDefinitions.Add(gridCol1);


            TextBlock textBlock;
            // Starts at -1 so the first increment gives row 0. After each increment it holds the
            // index of the row just added, and at the end it is the footer row's index.
            int RowCount = -1;


            // The outer grid carries the page margins. The Viewbox uses Stretch.Fill, so the table
            // is scaled to the Viewbox size whatever its column widths add up to.
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewBox = new Viewbox();
            grid.Margin = new Thickness(pgLeft, pgTop, Right, marginBottom);
            grid.Width = contentWidth * WidthScale;
            grid.Height = contentHeight * HeightScale;
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.Width = contentWidth * WidthScale;
            viewBox.Height = contentHeight * HeightScale;
            viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewBox.Stretch = Stretch.Fill;





            // The package type and the active set are switched to the VarshPhal data before the
            // varshPhal calls, so any code reading GlobalFunction.ActiveSet sees VarshPhalSet.
            GlobalFunction.gPackageType = 3;
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
            double[] degree = null;
            byte[] rasi = null, nakshatra = null, pada = null;
            int[] retro = null;
            int bala = 0;
            double pld = 0;
            // The degree, rasi and nakshatra arrays returned here are indexed 0 to 9 by the planet
            // loop. Each of them must therefore hold at least ten entries.
            varshPhal.CallVarshPlanetDegreeCalc(out degree, out rasi, out nakshatra, out pada, out retro, out bala, out pld);
            float[] varshphalVarshesh = null;
            byte[] varshphalVarsheshMunthaRasi = null;
            byte[] varshphalVarsheshMunthaPada = null;
            byte varshphalVarsheshFlag = 0;
            // Of these outputs, varshphalVarsheshFlag is what the footer reads, as an index into
            // PlanetNames.
            varshPhal.CallVarshphalVarsheshwar(out varshphalVarsheshMunthaRasi, out varshphalVarshesh, out varshphalVarsheshMunthaPada, out varshphalVarsheshFlag);
            CalculationHelpers vphalDeg = new CalculationHelpers();
            // ExpandTemplateSegments returns an array of segments. Segment 1 labels the extra row,
            // and segments 6, 5, 4, 1 and 3 of PrnVPlanetDegreeStr become the five column headers,
            // in that order.
            MonthTitle = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroMunthaNm"), ref LanguageResources)[1];
            Latitudes = new string[] {GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVPlanetDegreeStr"), ref LanguageResources)[6],
                                             GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVPlanetDegreeStr"), ref LanguageResources)[5],
                                             GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVPlanetDegreeStr"), ref LanguageResources)[4],
                                             GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVPlanetDegreeStr"), ref LanguageResources)[1],
                                             GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVPlanetDegreeStr"), ref LanguageResources)[3]};

            mainGrid.RowDefinitions.Add(new RowDefinition());
            RowCount++;
            // One header cell per entry of Latitudes. Five entries match the five columns defined
            // above.
            for (int Loop = 0; Loop < Latitudes.Length; Loop++) {
                textBlock = new TextBlock();
                textBlock.FontSize = HeaderFontSize;
                textBlock.FontFamily = Fonts.TextFamily08;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(textBlock, RowCount);
                Grid.SetColumn(textBlock, Loop);
                textBlock.Text = Latitudes[Loop];
                mainGrid.Children.Add(textBlock);

            }
            // Ten planet rows. PlanetNames, rasiName and NakshatraNames3 are indexed by the values
            // shown in each row, so every value must lie within its array.
            for (int Loop = 0; Loop < 10; Loop++) {

                mainGrid.RowDefinitions.Add(new RowDefinition());
                RowCount++;

                textBlock = new TextBlock();
                textBlock.FontSize = LabelFontSize;
                textBlock.FontFamily = Fonts.TextFamily03;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(textBlock, RowCount);
                Grid.SetColumn(textBlock, 0);
                textBlock.Text = PlanetNames[Loop];
                mainGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, RowCount);
                Grid.SetColumn(textBlock, 1);
                // The retro sign is read from GlobalFunction.VarshPhalSet.Retro, not from the
                // retro array returned by CallVarshPlanetDegreeCalc. Its value is used directly as
                // an index into retroSign.
                textBlock.Text = retroSign[GlobalFunction.VarshPhalSet.Retro[Loop]];
                mainGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, RowCount);
                Grid.SetColumn(textBlock, 2);
                // The rasi value from CallVarshPlanetDegreeCalc is used as a zero-based index. The
                // extra row below subtracts 1 from the set's Rasi value instead.
                textBlock.Text = rasiName[rasi[Loop]];
                mainGrid.Children.Add(textBlock);

                textBlock = new TextBlock();
                textBlock.FontSize = SmallFontSize2;
                textBlock.FontFamily = Fonts.TextFamily05;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, RowCount);
                Grid.SetColumn(textBlock, 3);
                textBlock.Text = NakshatraNames3[nakshatra[Loop]];
                mainGrid.Children.Add(textBlock);
                // The raw degree[Loop] is formatted into planetDegree. The cell that shows it uses
                // CellFontSize and TextFamily25, like the extra row's degree cell.
                vphalDeg.FormatHourMinuteSecondRound(degree[Loop], out planetDegree);
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                textBlock.HorizontalAlignment = HorizontalAlignment.Left;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                Grid.SetRow(textBlock, RowCount);
                Grid.SetColumn(textBlock, 4);
                textBlock.Text = planetDegree;
                mainGrid.Children.Add(textBlock);
            }
            // The extra row is labelled MonthTitle and reads index 10 of the VarshPhalSet arrays.
            // Its retro column always shows retroSign[0].
            mainGrid.RowDefinitions.Add(new RowDefinition());
            RowCount++;
            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
            Grid.SetRow(textBlock, RowCount);
            Grid.SetColumn(textBlock, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.Text = MonthTitle;
            mainGrid.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFamily05;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(textBlock, RowCount);
            Grid.SetColumn(textBlock, 1);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Text = retroSign[0];
            mainGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFamily05;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(textBlock, RowCount);
            Grid.SetColumn(textBlock, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            // The stored value is treated as one-based. For example, Rasi[10] = 5 shows
            // rasiName[4]. A value of 0 would give index -1.
            textBlock.Text = rasiName[GlobalFunction.VarshPhalSet.Rasi[10] - 1];
            mainGrid.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFamily05;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(textBlock, RowCount);
            Grid.SetColumn(textBlock, 3);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.Text = NakshatraNames3[GlobalFunction.VarshPhalSet.Nakshatra[10] - 1];
            mainGrid.Children.Add(textBlock);
            // The extra row passes PlanetDegree[10] through FloorRemainder with 30 before
            // formatting, whereas the planet rows format degree as returned.
            vphalDeg.FormatHourMinuteSecondRound(CalculationHelpers.FloorRemainder(GlobalFunction.VarshPhalSet.PlanetDegree[10], 30), out planetDegree);
            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            Grid.SetRow(textBlock, RowCount);
            Grid.SetColumn(textBlock, 4);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.Text = planetDegree;
            mainGrid.Children.Add(textBlock);


            // Two rows are added: the first stays empty as a spacer, and the footer is placed in
            // the second. RowCount therefore ends at the footer row.
            mainGrid.RowDefinitions.Add(new RowDefinition());
            RowCount++;
            mainGrid.RowDefinitions.Add(new RowDefinition());
            RowCount++;

            // The footer spans four columns and is built from three runs: the label from segment 5
            // of PrnVarshPhalHeader, a bold " : " in the cell font, and the planet name indexed by
            // varshphalVarsheshFlag.
            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle01);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle01);
            Grid.SetRow(textBlock, RowCount);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 4);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);

            Run run = new Run();
            run.FontFamily = Fonts.TextFamily01;
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnVarshPhalHeader"), ref LanguageResources)[5];
            run.FontSize = FooterFontSize;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = " : ";
            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily01;
            run.Text = PlanetNames[varshphalVarsheshFlag];
            run.FontSize = FooterFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor25);
            textBlock.Inlines.Add(run);

            mainGrid.Children.Add(textBlock);








            // A Border is always created as the table's parent. Thickness, brush and corner radius
            // are set only when varshphalBorders is true.
            Border gridBorder = new Border();
            if (varshphalBorders) {
                gridBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                gridBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                gridBorder.CornerRadius = new CornerRadius(pgBorderStrs);
            }

            // The rule helpers receive ColofBorder 4 and ColofBorder + 1 = 5, which is the column
            // count. Their row arguments run from 0 to RowCount - 1, the spacer row, so they stop
            // one row short of the footer row.
            int ColofBorder = 4;


            AddVerticalRules(ref mainGrid, 0, RowCount - 1, ColofBorder);
            int[] rows = new int[2] { 0, RowCount - 1 };
            AddRowRules(ref mainGrid, rows, ColofBorder + 1, 2);
            AddRangeRowRules(ref mainGrid, 1, ColofBorder + 1, RowCount - 1);
            // Nesting order: mainGrid inside the border, the border inside the Viewbox, the
            // Viewbox inside the margin grid, and that grid on Page.
            gridBorder.Child = mainGrid;
            viewBox.Child = gridBorder;
            grid.Children.Add(viewBox);
            Page.Children.Add(grid);
        }

        /// <summary>
        /// Lays out one prediction text inside a block of fixed height BlockHeight2. Line spacing
        /// is searched for first, then the text is laid out for real in a second pass. Before that,
        /// a month number is derived from the chart's rasi values and passed with MonthOffset2 to
        /// CallMonthlyPredictionText.
        /// </summary>
        private void BuildPredictionText(double marginLeft, double marginRight, double marginTop, double marginBottom,
                                           double contentWidth, double contentHeight) {
            byte[] rasi, nakshatra, pada;
            DallaRa.LeoChart chart = new DallaRa.LeoChart();
            chart.ShowChart(0, out rasi, out nakshatra, out pada);
            // Counts steps from rasi[0] forward through signs 1 to 12, wrapping 12 to 1, until
            // rasi[10] is reached. Example: rasi[0] = 11 and rasi[10] = 2 visit 11, 12, 1, 2,
            // giving monthNumber 4. If no match is found in twelve steps, monthNumber stays 0.
            int startRasi = rasi[0];
            int monthNumber = 0;
            for (byte count = 0; count < 12; count++) {
                if (startRasi == rasi[10]) {
                    monthNumber = count + 1; break;
                } else {
                    startRasi++;
                    if (startRasi > 12) { startRasi = 1; }
                }
            }
            SetupColumnLayout(marginLeft, marginRight, marginTop, marginBottom,
                     contentWidth, contentHeight);

            // The split below reads GlobalFunction.gPredictionText after this call.
            varshPhal.CallMonthlyPredictionText(MonthOffset2, monthNumber, ChartType);
            ThemePalette networks;
            networks = GlobalState.LoadFontSchemeWithCount();

            // Values 1 and 2 choose TextFamily11 or TextFamily16. Any other value keeps whatever
            // PredictionFont already held.
            if (GlobalFunction.PredictionFontFamily == 1) {
                PredictionFont = networks.TextFamily11;
            } else if (GlobalFunction.PredictionFontFamily == 2) {
                PredictionFont = networks.TextFamily16;
            }
            ResetMeasure();

            // The text is split on CRLF with empty entries kept, so blank lines can still be
            // counted in EmptyLineCount.
            string[] splitTexts = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string prevStr = "";
            String intStr;
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            double totalLines = 0.0;
            // counterFlag turns false once spacing has had to shrink. readdFlag marks the single
            // retry at one step larger spacing. Trace: spacing 22 overflows, so it drops to 21 and
            // the text fits, ending well short of the block. The retry then runs at 22, overflows
            // again, and drops back to 21 with OverflowState 100, which ends the search.
            bool counterFlag = true;
            bool readdFlag = false;
            while (true) {
                for (int i = 0; i < splitTexts.Length; i++) {
                    intStr = splitTexts[i];
                    // Empty lines are skipped while OverflowState is 0. Once it is nonzero they
                    // are processed and counted.
                    if (OverflowState != 0 || splitTexts[i] != "") {
                        if (intStr.Length == 0) {
                            EmptyLineCount++;
                        }
                        if (intStr.Length > 0) {
                            totalLines = AppendFittedLine(contentWidth * pgScaleX, BlockHeight2, intStr + "\r\n", LineSpacing2, out prevStr, ref OverflowState, splitTexts.Length);
                        } else {
                            prevStr = "";
                        }
                        // The result is used as a character offset into intStr. Any text left
                        // after it means the line did not fully fit at the current spacing.
                        int outCnt = TextLayout.GetLinesFilled(prevStr, intStr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                        intStr = intStr.Substring(outCnt);

                        if (intStr.Length > 0) {
                            // During the retry, an overflow undoes the increase and stops the
                            // search with OverflowState 100. The for loop breaks here, and the
                            // check after the loop then ends the while.
                            if (readdFlag) {
                                LineSpacing--;
                                OverflowState = 100;
                                break;
                            } else {
                                counterFlag = false;
                                // Spacing is never pushed below 1. If it is already 1 or less, the
                                // search gives up with OverflowState 100.
                                if (LineSpacing <= 1) {
                                    OverflowState = 100;
                                    break;
                                }
                                LineSpacing--;
                                // Setting i to -1 makes the loop's increment restart at the first
                                // line, after ResetMeasure has cleared the measured state at the
                                // new spacing.
                                i = -1;
                                ResetMeasure();
                            }
                        }
                    }
                }
                // totalLines comes from the last AppendFittedLine call. A larger spacing is tried
                // only if spacing shrank, the text ended more than 30 units short of BlockHeight2,
                // and no hard overflow occurred.
                if (!counterFlag && (totalLines < BlockHeight2 - 30) && (OverflowState != 100)) {
                    readdFlag = true; LineSpacing++; ResetMeasure();
                } else {
                    break;
                }
            }
            // The second pass discards the measuring panel and block and lays out every line once
            // more at the LineSpacing found above. Only these new elements reach the page.
            ResetMeasure();
            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);

            for (int i = 0; i < splitTexts.Length; i++) {
                intStr = splitTexts[i];
                if (OverflowState != 0 || splitTexts[i] != "") {
                    if (intStr.Length == 0) {
                        EmptyLineCount++;
                    }
                    if (intStr.Length > 0) {
                        AppendFittedLine(contentWidth * pgScaleX, BlockHeight2, intStr + "\r\n", LineSpacing2, out prevStr, ref OverflowState, splitTexts.Length);
                    } else {
                        prevStr = "";
                    }
                    int outCnt = TextLayout.GetLinesFilled(prevStr, intStr, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                    intStr = intStr.Substring(outCnt);
                }
            }
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
            // LineSpacing goes back to 22 so later sections start their own search from that
            // value.
            LineSpacing = 22;


        }
        /// <summary>
        /// Centers the table header for section index 0 using TextFamily09 from the loaded scheme.
        /// </summary>
        private void BuildHeaderTable(double marginLeft, double marginRight, double marginTop, double marginBottom,
                                           double contentWidth, double contentHeight) {
            string header = GlobalFunction.GetTable_Header("Monthly_Prediction", ChartType, (byte)0);
            ThemePalette networks;
            networks = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(networks.TextFamily09, header, marginLeft, marginRight, marginTop, marginBottom, contentWidth, contentHeight);
        }
        /// <summary>
        /// Writes twelve monthly sections into one PredictionBlock. Each month recalculates
        /// VarshPhal data for Year and snapshots VarshPhalSet. It then asks for that month's date
        /// range, writes a heading and a dated note, and flows the month's prediction text across
        /// pages. The set is rebuilt from the snapshot at the end of each month.
        /// </summary>
        private void BuildMonthlyPredictions(double marginLeft, double marginRight, double marginTop, double marginBottom,
                                           double contentWidth, double contentHeight) {
            SetupColumnLayout(marginLeft, marginRight, marginTop, marginBottom,
                     contentWidth, contentHeight);
            string strTemp;
            byte[] rasi, nakshatra, pada;
            int startRasi = 0;
            int monthNumber = 0;
            DallaRa.SetClass varSet = new DallaRa.SetClass();
            ResetMeasure();

            string strTemp3 = "";

            SectionStack = new StackPanel();
            PredictionBlock = new TextBlock();
            PredictionBlock.Height = BlockHeight2;
            PredictionBlock.Width = ContentPanel.Width;
            PredictionBlock.TextWrapping = TextWrapping.Wrap;
            PredictionBlock.TextAlignment = TextAlignment.Justify;
            PredictionBlock.FontWeight = GetFontWeight(Fonts.TextStyle11);
            PredictionBlock.FontStyle = GetFontStyle(Fonts.TextStyle11);
            TextBlock spacer;

            for (int makeCount1 = 0; makeCount1 < 12; makeCount1++) {
                // varshPhal and Astronomy are created on first use. SetAstroData runs only while
                // the active set reports that planet degrees have not been calculated.
                if (varshPhal == null) {
                    varshPhal = new VarshPhal();
                }
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = GlobalFunction.VarshPhalSet;
                if (!GlobalFunction.ActiveSet.PlanetDegreeCalcFlag) {
                    if (Astronomy == null) {
                        Astronomy = new DallaRa.Astronomy();
                    }
                    Astronomy.SetAstroData();
                }
                // The year is set again on every pass and PrevVarshYear is cleared before
                // SetVarshphalDateTime recalculates the date and time.
                GlobalFunction.VarshPhalSet.OptPredictionYear = Year;
                GlobalFunction.PrevVarshYear = 0;
                GlobalFunction.VarshPhalSet.DOB.Year = Year;
                varshPhal.SetVarshphalDateTime();
                // The snapshot is taken after the date is set and before CallMonthlyPrediction.
                // Only the four groups copied here (astro options, calculations, horary data,
                // input vars) are later restored into the new VarshPhalSet.
                varSet = new DallaRa.SetClass();
                varSet.CopyAstroOptions(ref GlobalFunction.VarshPhalSet);
                varSet.CopyCalculations(ref GlobalFunction.VarshPhalSet);
                varSet.CopyHoraryData(ref GlobalFunction.VarshPhalSet);
                varSet.CopyInputVars(ref GlobalFunction.VarshPhalSet);
                varshPhal.CallMonthlyPrediction((byte)makeCount1, out ToDate, out ToTime, out FromDate, out FromTime);
                // The header index is makeCount1 + 1, so months use 1 to 12, while
                // BuildHeaderTable uses index 0.
                strTemp = GlobalFunction.GetTable_Header("Monthly_Prediction", ChartType, (byte)(makeCount1 + 1));
                ThemePalette networks;
                networks = GlobalState.LoadFontSchemeWithCount();
                AddHeadingBlock(strTemp, contentWidth * pgScaleX, networks.TextFamily04, marginLeft, marginTop, contentWidth, contentHeight);

                // The note template is split on spaces. Plain words get two trailing spaces,
                // TextFamily04 and NoteFontSize. <FromDate> and <ToDate> are replaced by the
                // month's dates and times and are the only bracketed tokens given text.
                strTemp = GlobalFunction.GetTable_Notes("Monthly_Prediction", ChartType, (byte)0);
                string[] attribs = strTemp.Split(' ');

                string[] aStr = new string[attribs.Length];
                int[] aInt = new int[attribs.Length];
                FontFamily[] ffList = new FontFamily[attribs.Length];
                for (int i = 0; i < attribs.Length; i++) {
                    if (!attribs[i].StartsWith("<") || !attribs[i].EndsWith(">")) {
                        aStr[i] = attribs[i] + "  ";
                        ffList[i] = networks.TextFamily04;
                        aInt[i] = NoteFontSize;
                    } else {
                        switch (attribs[i]) {
                            case "<FromDate>":
                                aStr[i] = FromDate.DateToStr() + " " + FromTime.TimeToStrFull() + " ";
                                break;
                            case "<ToDate>":
                                aStr[i] = ToDate.DateToStr() + " " + ToTime.TimeToStrFull() + " ";
                                break;
                        }
                        ffList[i] = networks.TextFamily25;
                        // Example with NoteFontSize 12 and FontScale 1.0: chart types other than 0
                        // and 11 get (12 - 4) * 1.0 = 8, and types 0 and 11 get 12.
                        if (ChartType != 0 && ChartType != 11) {
                            aInt[i] = (int)((NoteFontSize - 4) * FontScale);
                        } else {
                            aInt[i] = (int)((NoteFontSize) * FontScale);
                        }

                    }
                }
                AddMultiRunBlock(aStr, ffList, aInt, contentWidth * pgScaleX, marginLeft, marginTop, contentWidth, contentHeight);
                EmptyLineCount++;


                strTemp = "";

                // The spacer is an empty TextBlock with a 6 * FontScale font and half the scaled
                // line spacing as its line height. At spacing 22 and scale 1 that gives 11. It is
                // added inline to separate the note from the text.
                spacer = new TextBlock();
                spacer.FontSize = 6 * FontScale;
                spacer.Text = strTemp;
                spacer.LineHeight = (LineSpacing * FontScale) / 2;
                spacer.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(spacer);

                // Same month-number search as in BuildPredictionText: the number of forward steps
                // from rasi[0] to rasi[10], wrapping 12 to 1.
                DallaRa.LeoChart varABC = new DallaRa.LeoChart();
                varABC.ShowChart(0, out rasi, out nakshatra, out pada);
                startRasi = rasi[0];
                for (byte count = 0; count < 12; count++) {
                    if (startRasi == rasi[10]) {
                        monthNumber = count + 1; break;
                    } else {
                        startRasi++; if (startRasi > 12) { startRasi = 1; }
                    }
                }
                // Here the loop index makeCount1 is passed as the month offset, rather than
                // MonthOffset2.
                varshPhal.CallMonthlyPredictionText(makeCount1, monthNumber, ChartType);
                // VarshPhalSet is replaced by a new set filled from the snapshot, which discards
                // changes made during this month's calls before the next month starts.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.VarshPhalSet = null;
                GlobalFunction.VarshPhalSet = new DallaRa.SetClass();
                GlobalFunction.VarshPhalSet.CopyAstroOptions(ref varSet);
                GlobalFunction.VarshPhalSet.CopyCalculations(ref varSet);
                GlobalFunction.VarshPhalSet.CopyHoraryData(ref varSet);
                GlobalFunction.VarshPhalSet.CopyInputVars(ref varSet);
                varSet = null;
                networks = GlobalState.LoadFontSchemeWithCount();
                if (GlobalFunction.PredictionFontFamily == 1) {
                    PredictionFont = networks.TextFamily11;
                } else if (GlobalFunction.PredictionFontFamily == 2) {
                    PredictionFont = networks.TextFamily16;
                }
                string[] splitTexts = GlobalFunction.gPredictionText.Split(new string[] { "\r\n" }, StringSplitOptions.None);


                for (int i = 0; i < splitTexts.Length; i++) {
                    strTemp3 = splitTexts[i];
                    if (OverflowState != 0 || splitTexts[i] != "") {
                        if (strTemp3.Length == 0) {
                            EmptyLineCount++;
                        }
                        // Each line is fitted and the consumed characters are cut off. Leftover
                        // text starts a new page and continues there. So does a hard overflow
                        // (OverflowState 100) with more lines still to come, even when the current
                        // line was fully consumed. In that case the loop exits after the new page
                        // and the next line goes onto it.
                        do {
                            if (strTemp3.Length > 0) {
                                AppendFittedLine(contentWidth * pgScaleX, BlockHeight2, strTemp3 + "\r\n", LineSpacing2, out strTemp, ref OverflowState, splitTexts.Length);
                            } else {
                                strTemp = "";
                            }
                            int outCnt = TextLayout.GetLinesFilled(strTemp, strTemp3, PredictionFont.Source, SmallFontSize2, LineSpacing * FontScale, GlobalState.DefaultScheme.ThemeColor27, PredictionBlock);
                            strTemp3 = strTemp3.Substring(outCnt);
                            if (strTemp3.Length <= 0 && (!(OverflowState == 100 && i < splitTexts.Length - 1)))
                                break;
                            FinishPageAndStart(marginLeft, 0, marginTop, 0, contentWidth, contentHeight);

                        } while (strTemp3.Length > 0);
                    }
                }

                // A blank-line count and a second half-height spacer close each month's section.
                EmptyLineCount++;


                strTemp = "";
                spacer = new TextBlock();
                spacer.FontSize = 6 * FontScale;
                spacer.Text = strTemp;
                spacer.LineHeight = (LineSpacing * FontScale) / 2;
                spacer.Width = ContentPanel.Width;
                PredictionBlock.Inlines.Add(spacer);
            }

            // All twelve months share this one PredictionBlock, which is attached to the last page
            // only after the loop.
            SectionStack.Children.Add(PredictionBlock);
            ContentPanel.Children.Add(SectionStack);
            Page.Children.Add(ContentPanel);
        }
        #endregion
    }
}

/*
 * Draws the label layer of the chart. It adds TextBlocks to ChartCanvas, along with StackPanels
 * that wrap small Grids, and places each one from a row of GlobalState.ChartPopulationTable or
 * GlobalState.HouseChartPopTable. The row is picked by house number and by how many items the
 * house holds. PlotPopulation6 first sets the planet count, label texts, scale factors and font
 * sizes, and may draw a ten-entry legend. It then takes one of two paths: Roman-numeral cusp
 * labels for twelve houses when ShowLabels is set and IsDirty or RecalcMode is 1, or a per-house
 * pass that draws sign labels, planet labels, cusp labels or house numbers according to
 * ChartLayout and ChartMode. Its working state lives in fields such as HouseIndex, PlanetIndex,
 * AltCounter, CenterY, CuspHouse and CurrentSign, reused as loop counters, row cursors and even
 * pixel coordinates, so each value depends on the exact order of the steps; computed positions end
 * up in PlanetPositions and LabelPositions.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoChart : UserControl
    {
        /// <summary>
        /// Returns nothing. Its output is the set of children it adds to ChartCanvas and the
        /// coordinates it writes into PlanetPositions and LabelPositions, which it reallocates on
        /// each call. The shown body never clears ChartCanvas, so whatever is already on the canvas
        /// stays beneath the new labels.
        /// </summary>
        private void PlotPopulation6(double width, string path)
        {
            // Everything below runs inside one try block. An exception at any step, such as a
            // missing DataRow column, an index outside a label array or an empty
            // BorderDesignTable, stops the drawing at that point and goes to the catch at the end.
            // Every element added so far stays on the canvas.
            try
            {
                // ChartMode is saved before the branch below may set it to 0, and it is put back
                // straight after. UpdateChartType therefore sees mode 0, while every later test in
                // this method still sees the caller's mode.
                byte iterator = ChartMode;
                if (ChartMode == 62)
                {
                    // Only mode 62 with style code 2 or 3 triggers the detour. For any other
                    // combination the save and restore around this block leave ChartMode
                    // unchanged.
                    if (ChartStyleCode == 2 || ChartStyleCode == 3)
                    {
                        ChartMode = 0;
                        UpdateChartType();
                    }
                }
                ChartMode = iterator;
                // These two ten-entry tables are indexed by planet index and compared with that
                // planet's PlanetHouses value in the aspect sub-labels. A match with the first
                // table appends one glyph, and a match with the second appends another. Every read
                // is guarded by PlanetIndex < 10, which keeps it inside the arrays.
                ushort[] cSilver_Pari_1 = { 0, 1, 2, 10, 6, 4, 12, 7, 3, 9 };
                ushort[] cSilver_Pari_2 = { 0, 7, 8, 4, 12, 10, 6, 1, 9, 3 };
                // LoadChartLabels is called ahead of the copy from BaseLabels below; keep that
                // order when moving either step.
                LoadChartLabels();
                // posX and posY are reset to 0 before every row lookup in this method. An element
                // whose population lookup finds no row is therefore placed at the canvas origin,
                // not at the previous element's spot.
                int posX = 0;
                int posY = 0;
                // lv is only allocated in the mode 62, layout 2 branch, where it holds the sorted
                // degrees of the points in one house.
                double[] lv = null;
                // label is used mostly for its Length, which CalculatePopulationOffset takes as an
                // input. It also serves as a scratch string for formatted degrees and glyphs.
                string label = "Su";

                // Fresh arrays are made on each call. PlanetPositions has a row for each planet
                // index 0 to 12, and LabelPositions has a row for each HouseIndex 0 to 11; both
                // store X in column 0 and Y in column 1. Entries for points that are not drawn
                // stay 0.
                PlanetPositions = new int[13, 2];
                LabelPositions = new int[12, 2];
                // PlanetCount is the inclusive upper bound of every planet loop below. Package
                // type 3 wins over the mode tests; after that, mode 81 or OptUNP gives 12, mode 82
                // gives 10 and anything else gives 9. For example, mode 0 without OptUNP scans
                // planet indices 1 to 9. A value above 12 would run past PlanetPositions, which
                // has 13 rows.
                if (DallaRa.GlobalFunction.gPackageType == 3)
                {
                    PlanetCount = 10;
                }
                else if (ChartMode == 81 || DallaRa.GlobalFunction.OptUNP)
                {
                    PlanetCount = 12;
                }
                else if (ChartMode == 82)
                {
                    PlanetCount = 10;
                }
                else
                {
                    PlanetCount = 9;
                }

                // HouseIndex, a field, doubles as the copy index here. Copying all 13 base labels
                // on each call undoes substitutions made in earlier calls, because modes 81 and 82
                // overwrite PlanetLabels entries in place further down.
                for (HouseIndex = 0; HouseIndex < 13; HouseIndex++)
                {
                    PlanetLabels[HouseIndex] = BaseLabels[HouseIndex];
                }
                if (DallaRa.GlobalFunction.gPackageType == 3)
                {

                    // For package type 3, slot 10 gets the first segment that
                    // ExpandTemplateSegments returns for the AstroMunthaNm resource string, and
                    // the same text is kept in AscendantName. LabelResources is passed by ref, so
                    // the helper may replace it.
                    AscendantName = GlobalState.ExpandTemplateSegments(LabelResources.GetString("AstroMunthaNm"), ref LabelResources)[0];
                    PlanetLabels[10] = AscendantName;
                }
                else
                {
                    // For every other package, slot 10 holds the BaseLabels entry, matching the
                    // copy made in the loop above.
                    PlanetLabels[10] = BaseLabels[10];
                }

                // All layout tests in the rest of the method read ChartLayout, not ChartStyleCode,
                // so this copy fixes the layout for the whole call.
                ChartLayout = ChartStyleCode;
                System.Data.DataRow[] characterrows;
                double M = 1;
                double n = 1;
                // M and n are the horizontal and vertical ratios of the current canvas to the base
                // design. For example, an 800 by 300 canvas over a 400 by 300 base gives M = 2 and
                // n = 1. They feed OriginX, ScaleY, CalculatePopulationOffset, ApplyTextLayout and
                // the width of the Grid gap column.
                M = CanvasWidth / BaseWidth;
                n = CanvasHeight / BaseHeight;
                // width becomes a fraction of BaseHeight; this rescaled value stays local to the
                // method.
                width = width / BaseHeight;

                // OriginX and ScaleY are rescaled in place, so each call compounds onto the value
                // left by the previous one.
                OriginX = OffsetX + OriginX * M;
                // ScaleY is rescaled with n in the same way OriginX is rescaled with M. Both are
                // then handed to CalculatePopulationOffset for every label.
                ScaleY = OffsetY + ScaleY * n;
                double left_Top = M;
                if (n > M)
                {
                    left_Top = n;
                }
                // left_Top ends as the mean of M and n; for example, (2 + 1) / 2 = 1.5. It serves
                // as the single scale factor for font sizes and for the offsets computed by
                // CalculatePopulationOffset.
                left_Top = (M + n) / 2;
                // scaledFontSize starts as TextSize10 minus GlobalState.BitFieldWidth plus
                // FontSizeOffset. The row branches later rebuild it from the same sum plus the
                // row's FontSize.
                double scaledFontSize = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;
                // CurrentFontSize is built from TextSize10, made 5 points smaller when
                // ChartVariant is neither 0 nor 11, plus FontSizeOffset, then scaled by left_Top
                // and truncated. For example, TextSize10 = 14, offset 2, variant 0 and left_Top
                // 1.5 give (14 + 2) * 1.5 = 24. With variant 3 it is (9 + 2) * 1.5 = 16.5,
                // truncated to 16.
                CurrentFontSize = (int)ChartFonts.TextSize10;
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    CurrentFontSize = (int)(ChartFonts.TextSize10 - 5);
                }

                CurrentFontSize = CurrentFontSize + FontSizeOffset;
                // marker is the font size of the legend block. It is scaled there by the smaller
                // of the two border ratios rather than by left_Top.
                double marker = ChartFonts.TextSize07 + FontSizeOffset;
                CurrentFontSize = (int)(CurrentFontSize * left_Top);
                // scaledFontSize is truncated to a whole number here, but later assignments from
                // population rows keep the fraction.
                scaledFontSize = (int)(scaledFontSize * left_Top);
                // gdh is only an initial value; every planet that gets sub-labels builds its own
                // Grid.
                Grid gdh = new Grid();
                TextBlock tbl, tbl2;
                double l, l2, i, l3, l4;
                Run r;
                // The legend block is drawn only for the default theme, package types other than
                // 13, layout 2 and the listed modes. Its placement comes from BorderDesignTable,
                // not from the population tables.
                if (!UseAltTheme && DallaRa.GlobalFunction.gPackageType != 13 && ChartLayout == 2)
                {
                    if (ChartMode == 0 || ChartMode == 61 || ChartMode == 62 || ChartMode == 65 || ChartMode == 99)
                    {
                        l2 = 1; l3 = 1;
                        // Row 0 of BorderDesignTable supplies the design border size. i and l
                        // become ChartWidth and ChartHeight divided by that size, so legend
                        // coordinates in design units convert to canvas units. An empty table
                        // throws here and ends the whole method through the catch.
                        l2 = Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["BorderW"]);
                        l3 = Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["BorderH"]);
                        i = ChartWidth / l2;
                        l = ChartHeight / l3;


                        // PlanetIndex and AltCounter are borrowed as the legend's X and Y pixel
                        // cursor; both are reset later before being used as indices again. The
                        // first column starts a quarter of InnerW plus 10 design units in. For
                        // example, InnerW 400 and i 1.5 give (400 / 4 + 10) * 1.5 = 165.
                        PlanetIndex = Convert.ToInt32((Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerW"]) / 4 + 10) * i);   //x
                        AltCounter = Convert.ToInt32((Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerH"]) / 4 + 15) * l);  //y
                        // l4 is the smaller of the two ratios, so the legend text shrinks with
                        // whichever side of the chart is tighter. marker is scaled by it and
                        // truncated.
                        l4 = i;
                        if (i > l)
                        {
                            l4 = l;
                        }
                        marker = (int)(marker * l4);
                        // There are ten legend entries, planet indices 0 to 9, laid out in two
                        // columns of five. Entries 0 to 4 run down the first column. After entry 4
                        // the cursor jumps to half of InnerW plus 8 units and back to the top row
                        // for entries 5 to 9.
                        for (HouseIndex = 0; HouseIndex < 10; HouseIndex++)
                        {
                            // CurrentLabel is reassigned on every pass and is left holding entry
                            // 9's text when the loop ends.
                            CurrentLabel = PlanetInfoTexts[HouseIndex];

                            // Each entry is one TextBlock with two Runs: the planet label in
                            // TextFamily10 and, after a space, the info text in TextFamily25. Both
                            // Runs use that planet's ColorRampA colour.
                            tbl = new TextBlock();
                            r = new Run();
                            r.FontFamily = ChartFonts.TextFamily10;
                            r.Text = PlanetLabels[HouseIndex];
                            r.FontSize = marker;
                            r.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[HouseIndex]);
                            tbl.Inlines.Add(r);
                            r = new Run();
                            r.FontFamily = ChartFonts.TextFamily25;
                            r.Text = " " + PlanetInfoTexts[HouseIndex];
                            // For variants other than 0 and 11 the info text is 4 design units
                            // smaller, scaled by l4. For example, marker 18 and l4 1.5 give 18 - 6
                            // = 12.
                            if (ChartVariant != 0 && ChartVariant != 11)
                            {
                                r.FontSize = marker - 4 * l4;
                            }
                            else
                            {
                                r.FontSize = marker;
                            }
                            r.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[HouseIndex]);
                            tbl.Inlines.Add(r);
                            tbl.Uid = Convert.ToString(HouseIndex);
                            tbl.TextAlignment = TextAlignment.Center;
                            Canvas.SetLeft(tbl, PlanetIndex);
                            Canvas.SetTop(tbl, AltCounter);
                            ChartCanvas.Children.Add(tbl);

                            // Each entry moves the cursor down 20 design units scaled by l,
                            // rounded to a whole pixel by Convert.ToInt32.
                            AltCounter += Convert.ToInt32(20 * l);
                            if (HouseIndex == 4)
                            {
                                PlanetIndex = Convert.ToInt32((Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerW"]) / 2 + 8) * i);
                                AltCounter = Convert.ToInt32((Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerH"]) / 4 + 15) * l);
                            }

                        }
                    }
                }
                // CenterY advances by one per house on both paths below, wrapping from 12 to 1;
                // CurrentSign is moved only on the per-house path.
                if (!IsChalitChart)
                {
                    if (ChartMode == 62)
                    {
                        CurrentSign = HouseSequence[1];//house 2
                    }
                    else
                    {
                        CurrentSign = PlanetHouses[0];//Asce
                    }
                    CenterY = CurrentSign;
                }
                else
                {
                    // A chalit chart skips the mode test above, and its house counter starts at
                    // LagnaHouse, so the sign and house counters can differ from the outset.
                    CurrentSign = HouseSequence[1];//house 2
                    CenterY = LagnaHouse;//lagna house
                }
                // AltCounter is cleared after the legend used it as a Y coordinate. Cursor counts
                // cusps found on the mode 62, layout 2 path. CuspHouse is the house whose cusps
                // are matched against HouseSequence, and it advances with CenterY.
                AltCounter = 0;
                Cursor = 0;
                CuspHouse = HouseSequence[1];
                string ed = "";

                // degreeTable maps point ids to degrees for the mode 62, layout 2 merge. Planets
                // use their own index 1 to PlanetCount and cusps use the cusp number plus 12. The
                // two ranges never collide, so Hashtable.Add never sees a duplicate key.
                Hashtable degreeTable = new Hashtable();
                // aslv is the Population offset tried in the last row probe of the default
                // layouts. Sminus and Ssk are swap temporaries for the degree sort, and
                // totRowCount holds the number of rows found for a house.
                int aslv = 0;
                double Sminus = 0;
                int Ssk = 0;
                int totRowCount = 0;

                // PlanetDegree holds each of the 13 ActiveSet longitudes after FloorRemainder with
                // divisor 30. Only the mode 62, layout 2 merge reads it, comparing the values
                // against bands of 30 divided by the row count.
                double[] PlanetDegree = new double[13];

                int[] pointIds = new int[13];
                int[] sortedCusp = null;
                for (HouseIndex = 0; HouseIndex < 13; HouseIndex++)
                {
                    PlanetDegree[HouseIndex] = CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[HouseIndex], 30);
                }

                // languageCode is never reassigned, so every population query below filters on
                // LanguageCode=0.
                byte languageCode = 0;
                string[] wd;
                // There are two main paths. With ShowLabels and a dirty or forced recalculation,
                // the method draws only cusp labels with Roman numerals for houses 1 to 12.
                // Otherwise it walks the twelve houses and draws sign labels, planets, cusps or
                // house numbers.
                if (ShowLabels && (IsDirty || RecalcMode == 1))
                {
                    // A new House_KP is created on this path each time. CallChalitDegreesCalc
                    // fills the PlanetLongitudes, CuspLongitudes, SignCodes and PlanetCodes fields
                    // through its out parameters before any label reads them.
                    KpHouse = new DallaRa.House_KP();
                    KpHouse.CallChalitDegreesCalc(out PlanetLongitudes, out CuspLongitudes, out SignCodes, out PlanetCodes);
                    // wd holds the Roman numerals for houses 1 to 12 and is read as wd[HouseIndex
                    // - 1].
                    wd = new string[] { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII" };
                    // HouseIndex runs 1 to 12 on this path, not 0 to 11. AltCounter copies it to
                    // index the 1-based cusp and planet arrays.
                    for (HouseIndex = 1; HouseIndex <= 12; HouseIndex++)
                    {
                        // Layouts 1, 4, 5 and 6 tie each label to a fixed slot, HouseNo =
                        // HouseIndex + 24. Layouts 2 and 3 use CenterY + 24, so the slot follows
                        // the rotating house. Any other layout draws nothing here, though CenterY
                        // still advances.
                        if (ChartLayout == 1 || ChartLayout == 4 || ChartLayout == 5 || ChartLayout == 6)
                        {
                            AltCounter = HouseIndex;//1, 2,  3,....12
                            if (ChartMode == 62)
                            {
                                // In mode 62 the cusp calculation is repeated on each of the
                                // twelve passes and fills CuspSigns, CuspDegrees and the other
                                // cusp fields. Only CuspSigns and CuspDegrees are read here.
                                KpHouse.CallCuspCalc(out CuspSigns, out CuspDegrees, out CuspRulers, out CuspStars, out CuspSubLords, out CuspSubSubLords);

                                AltCounter = HouseIndex;
                                // Slots 25 to 36 hold the cusp labels; for example, HouseIndex 3
                                // reads HouseNo 27. Only the first row, in PopulationNo order, is
                                // used.
                                characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (HouseIndex + 24) + " and Population=1", "PopulationNo ASC");
                                // Only label.Length matters here, as an input to
                                // CalculatePopulationOffset. CurrentSign does not change on this
                                // path, so the length is the same for all twelve labels, and
                                // CurrentSign - 1 must be a valid index.
                                label = SignLabels[CurrentSign - 1];
                                posX = 0; posY = 0;
                                if (characterrows.Length > 0)
                                {
                                    // Font size is the row's FontSize plus TextSize10 minus
                                    // BitFieldWidth plus FontSizeOffset, times left_Top. For
                                    // example, FontSize 2, TextSize10 14, BitFieldWidth 4, offset
                                    // 0 and left_Top 1.5 give 12 * 1.5 = 18. scaledFontSize keeps
                                    // any fraction. CurrentFontSize is rounded by Convert.ToInt32,
                                    // then, for variants other than 0 and 11, cut to 75 percent
                                    // and truncated, giving 13 here.
                                    scaledFontSize = (Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.75);
                                    // CalculatePopulationOffset turns the row's design X and Y,
                                    // its alignment and width, and the label length into canvas
                                    // coordinates using OriginX, ScaleY, M, n and left_Top. Its
                                    // two results are rounded to whole pixels.
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[0]["X"]), Convert.ToInt32(characterrows[0]["Y"]), characterrows[0]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[0]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                tbl = new TextBlock();
                                tbl.Uid = "tx" + HouseIndex;
                                // The colour comes from ColorRampB at the cusp's sign code, so
                                // that code must be a valid index into the ramp and into
                                // NakshatraNames.
                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[(int)CuspSigns[AltCounter]]);
                                r = new Run();
                                // The label is made of three Runs. The first is the Roman numeral
                                // and a space in TextFamily25 at CurrentFontSize. The second is
                                // the name for the cusp's sign code in TextFamily10 at
                                // scaledFontSize. The third is the formatted degree in
                                // TextFamily25 at CurrentFontSize.
                                r.Text = wd[HouseIndex - 1] + " ";
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                r = new Run();
                                r.Text = NakshatraNames[(int)CuspSigns[AltCounter]];
                                r.FontSize = scaledFontSize;
                                r.FontFamily = ChartFonts.TextFamily10;
                                tbl.Inlines.Add(r);
                                // Options is created on first use and then kept in the field, so
                                // later formatting calls, in this call and in later ones, reuse
                                // the same instance.
                                if (Options == null)
                                {
                                    Options = new CalculationHelpers();
                                }
                                string degree;
                                // FormatDegreeMinute writes its text through an out parameter, and
                                // the Run below prefixes it with a space.
                                Options.FormatDegreeMinute(CuspDegrees[AltCounter], out degree);
                                r = new Run();
                                r.Text = " " + degree;
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                if (characterrows.Length > 0)
                                {
                                    // With a matching row, ApplyTextLayout sets alignment, size
                                    // and rotation from the row's Align, Width, Height and Angle,
                                    // scaled by M and n. Without a row the text is simply centred
                                    // at the origin position.
                                    ApplyTextLayout(characterrows[0]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[0]["Width"]), Convert.ToDouble(characterrows[0]["Height"]), Convert.ToInt32(characterrows[0]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);
                            }
                            else
                            {
                                // Outside mode 62 the same slot layout is used. The sign code,
                                // colour and degree come from PlanetCodes and PlanetLongitudes,
                                // filled by CallChalitDegreesCalc, rather than from the cusp
                                // calculation.
                                characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (HouseIndex + 24) + " and Population=1", "PopulationNo ASC");
                                label = SignLabels[CurrentSign - 1];
                                posX = 0; posY = 0;
                                if (characterrows.Length > 0)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.75);
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[0]["X"]), Convert.ToInt32(characterrows[0]["Y"]), characterrows[0]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[0]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                tbl = new TextBlock();
                                tbl.Uid = "tx" + HouseIndex;
                                // The colour index here is the chalit planet code for this house,
                                // so it must be a valid ColorRampB index.
                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[(int)PlanetCodes[AltCounter]]);
                                r = new Run();
                                r.Text = wd[HouseIndex - 1] + " ";
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                r = new Run();
                                r.Text = NakshatraNames[(int)PlanetCodes[AltCounter]];
                                r.FontSize = scaledFontSize;
                                r.FontFamily = ChartFonts.TextFamily10;
                                tbl.Inlines.Add(r);
                                if (Options == null)
                                {
                                    Options = new CalculationHelpers();
                                }
                                string degree;
                                Options.FormatDegreeMinute(PlanetLongitudes[AltCounter], out degree);
                                r = new Run();
                                r.Text = " " + degree;
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                if (characterrows.Length > 0)
                                {
                                    ApplyTextLayout(characterrows[0]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[0]["Width"]), Convert.ToDouble(characterrows[0]["Height"]), Convert.ToInt32(characterrows[0]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);
                            }
                        }
                        else if (ChartLayout == 2 || ChartLayout == 3)
                        {
                            // Layouts 2 and 3 repeat the two cases above with two changes. The row
                            // key is CenterY + 24, and the colour is ColorRampB at CenterY - 1
                            // rather than at the sign code.
                            AltCounter = HouseIndex;//1, 2,  3,....12
                            if (ChartMode == 62)
                            {
                                KpHouse.CallCuspCalc(out CuspSigns, out CuspDegrees, out CuspRulers, out CuspStars, out CuspSubLords, out CuspSubSubLords);

                                characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (CenterY + 24) + " and Population=1", "PopulationNo ASC");
                                label = SignLabels[CurrentSign - 1];
                                posX = 0; posY = 0;
                                if (characterrows.Length > 0)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.75);
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[0]["X"]), Convert.ToInt32(characterrows[0]["Y"]), characterrows[0]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[0]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                tbl = new TextBlock();
                                tbl.Uid = "tx" + HouseIndex;
                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[CenterY - 1]);
                                r = new Run();
                                r.Text = wd[HouseIndex - 1] + " ";
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                r = new Run();
                                r.Text = NakshatraNames[(int)CuspSigns[AltCounter]];
                                r.FontSize = scaledFontSize;
                                r.FontFamily = ChartFonts.TextFamily10;
                                tbl.Inlines.Add(r);
                                if (Options == null)
                                {
                                    Options = new CalculationHelpers();
                                }
                                string degree;
                                Options.FormatDegreeMinute(CuspDegrees[AltCounter], out degree);
                                r = new Run();
                                r.Text = " " + degree;
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                if (characterrows.Length > 0)
                                {
                                    ApplyTextLayout(characterrows[0]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[0]["Width"]), Convert.ToDouble(characterrows[0]["Height"]), Convert.ToInt32(characterrows[0]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);
                            }
                            else
                            {
                                // This is the non-62 variant for layouts 2 and 3. The name and
                                // degree come from PlanetCodes and PlanetLongitudes, while the
                                // slot and colour come from CenterY.
                                characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (CenterY + 24) + " and Population=1", "PopulationNo ASC");
                                label = SignLabels[CurrentSign - 1];
                                posX = 0; posY = 0;
                                if (characterrows.Length > 0)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.75);
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[0]["X"]), Convert.ToInt32(characterrows[0]["Y"]), characterrows[0]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[0]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                tbl = new TextBlock();
                                tbl.Uid = "tx" + HouseIndex;
                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[CenterY - 1]);
                                r = new Run();
                                r.Text = wd[HouseIndex - 1] + " ";
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                r = new Run();
                                r.Text = NakshatraNames[(int)PlanetCodes[AltCounter]];
                                r.FontSize = scaledFontSize;
                                r.FontFamily = ChartFonts.TextFamily10;
                                tbl.Inlines.Add(r);
                                if (Options == null)
                                {
                                    Options = new CalculationHelpers();
                                }
                                string degree;
                                Options.FormatDegreeMinute(PlanetLongitudes[AltCounter], out degree);
                                r = new Run();
                                r.Text = " " + degree;
                                r.FontFamily = ChartFonts.TextFamily25;
                                r.FontSize = CurrentFontSize;
                                tbl.Inlines.Add(r);
                                if (characterrows.Length > 0)
                                {
                                    ApplyTextLayout(characterrows[0]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[0]["Width"]), Convert.ToDouble(characterrows[0]["Height"]), Convert.ToInt32(characterrows[0]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);
                            }
                        }
                        // CenterY wraps from 13 back to 1, so a chart starting at house 11 labels
                        // houses 11, 12, 1, 2 and so on.
                        CenterY++;
                        if (CenterY > 12)
                        {
                            CenterY = CenterY - 12;
                        }
                    }
                }
                else
                {
                    // On the per-house path HouseIndex runs 0 to 11. Each pass first works out
                    // PopulationCount, the number of items the house needs slots for, which
                    // selects the population template.
                    for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                    {
                        PopulationCount = 0;
                        // Planet modes count the planets whose PlanetHouses value matches the
                        // house. Other modes get a fixed count of 2.
                        if (ChartMode < 70 || ChartMode == 81 || ChartMode == 82)
                        {
                            // Mode 62 is tested before the layout, so in mode 62 every layout
                            // counts planets 1 to PlanetCount in house CenterY.
                            if (ChartMode == 62)
                            {
                                for (PlanetIndex = 1; PlanetIndex <= PlanetCount; PlanetIndex++)
                                {
                                    if (PlanetHouses[PlanetIndex] == CenterY)
                                    {
                                        PopulationCount++;
                                    }
                                }
                            }
                            else if (ChartLayout == 2 || ChartLayout == 3)
                            {
                                // Outside mode 62, layouts 2 and 3 include index 0 in the count,
                                // matching the drawing loop further down that also starts at 0.
                                // For example, with PlanetHouses[0] and two planets in house
                                // CenterY, the count is 3.
                                for (PlanetIndex = 0; PlanetIndex <= PlanetCount; PlanetIndex++)
                                {
                                    if (PlanetHouses[PlanetIndex] == CenterY)
                                    {
                                        PopulationCount++;
                                    }
                                }
                            }
                            else
                            {
                                // Other layouts count planets 1 to PlanetCount whose value equals
                                // CurrentSign rather than CenterY.
                                for (PlanetIndex = 1; PlanetIndex <= PlanetCount; PlanetIndex++)
                                {
                                    if (PlanetHouses[PlanetIndex] == CurrentSign)
                                    {
                                        PopulationCount++;
                                    }
                                }
                            }
                        }
                        else
                        {
                            PopulationCount = 2;
                        }
                        // PlanetIndex is reset for use as the Population offset in the probe
                        // below.
                        PlanetIndex = 0;
                        if (ChartLayout == 1 || ChartLayout == 4 || ChartLayout == 5)
                        {
                            // The extra 1 reserves row 0 for the sign label, so planets take rows
                            // 1 upward.
                            PopulationCount += 1;
                            // This loop probes for a template, trying Population = PopulationCount
                            // + offset for offsets 0 to 14 and stopping at the first that has
                            // rows. For example, with 2 planets the query asks for Population 3;
                            // if this house has no such template it tries 4, then 5. If nothing
                            // exists up to offset 14, characterrows ends empty and every label of
                            // the house falls back to position 0,0.
                            do
                            {
                                // Layouts 1, 4 and 5 key the rows by the fixed slot HouseIndex +
                                // 1, so slot 1 always holds whatever house is drawn first.
                                characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationCount + PlanetIndex) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                if (characterrows.Length != 0)
                                {
                                    break;
                                }
                                PlanetIndex++;
                            } while (PlanetIndex < 15);

                            label = SignLabels[CurrentSign - 1];
                            posX = 0; posY = 0;
                            if (characterrows.Length > 0)
                            {
                                // When aspect or degree sub-labels are shown, both sizes shrink to
                                // 90 percent, and variants other than 0 and 11 then take
                                // CurrentFontSize to 80 percent, truncating each time. For
                                // example, 20 becomes 18 and then 14.
                                if (ShowAspects || ShowPlanets)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    scaledFontSize *= 0.9;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }
                                else
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }
                                // Row 0 places the sign label; the planets below use rows 1 upward
                                // through AltCounter.
                                var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[0]["X"]), Convert.ToInt32(characterrows[0]["Y"]), characterrows[0]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[0]["Width"]));
                                posX = Convert.ToInt32(pLoc[0]);
                                posY = Convert.ToInt32(pLoc[1]);
                            }

                            // LabelPositions records where each house's sign label went, indexed
                            // by HouseIndex.
                            LabelPositions[HouseIndex, 0] = posX;
                            LabelPositions[HouseIndex, 1] = posY;
                            tbl = new TextBlock();
                            tbl.Uid = "tx" + HouseIndex;
                            // Both the text and the colour come from the CurrentSign - 1 entry, so
                            // CurrentSign - 1 must be a valid index into SignLabels and
                            // ColorRampB.
                            tbl.Text = SignLabels[CurrentSign - 1].ToString();
                            tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[CurrentSign - 1]);
                            tbl.FontFamily = ChartFonts.TextFamily25;
                            tbl.FontSize = CurrentFontSize;
                            if (characterrows.Length > 0)
                            {
                                ApplyTextLayout(characterrows[0]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[0]["Width"]), Convert.ToDouble(characterrows[0]["Height"]), Convert.ToInt32(characterrows[0]["Angle"]), ref tbl);
                            }
                            else
                            {
                                tbl.TextAlignment = TextAlignment.Center;
                            }
                            Canvas.SetLeft(tbl, posX);
                            Canvas.SetTop(tbl, posY);
                            ChartCanvas.Children.Add(tbl);
                            // Planet labels are drawn only in planet modes. Other modes draw the
                            // house number in the else branch instead.
                            if (ChartMode < 70 || ChartMode == 81 || ChartMode == 82)
                            {
                                // AltCounter is incremented before each planet's row is read. The
                                // first planet in the house therefore uses row 1, and the n-th
                                // uses row n.
                                AltCounter = 0;
                                for (PlanetIndex = 1; PlanetIndex <= PlanetCount; PlanetIndex++)
                                {
                                    if (PlanetHouses[PlanetIndex] == CenterY)
                                    {
                                        // Each planet with sub-labels gets a Grid of two rows and
                                        // three columns. Column 0 is auto-sized for the label,
                                        // which spans both rows. Column 1 is a fixed gap of 2 * M.
                                        // Column 2 is auto-sized, with the aspect text in row 0
                                        // and the degree in row 1.
                                        gdh = new Grid();
                                        gdh.RowDefinitions.Add(new RowDefinition());
                                        gdh.RowDefinitions.Add(new RowDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);
                                        gdh.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
                                        gdh.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                                        gdh.ColumnDefinitions[1].Width = new GridLength(2 * M);
                                        gdh.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Auto);
                                        AltCounter++;
                                        // Mode 81 swaps in UpagrahaLabels, read one index lower
                                        // than the planet index, and mode 82 swaps in
                                        // AltPlanetLabels at the same index. The new text stays in
                                        // PlanetLabels until the copy from BaseLabels at the start
                                        // of the next call.
                                        if (ChartMode == 81)
                                        {
                                            PlanetLabels[PlanetIndex] = UpagrahaLabels[PlanetIndex - 1];
                                        }
                                        else if (ChartMode == 82)
                                        {
                                            PlanetLabels[PlanetIndex] = AltPlanetLabels[PlanetIndex];
                                        }
                                        // In mode 65 the planet label gets a prefix: "-" when
                                        // GetPlanetSign2 returns 0, "+" when it returns 2, and
                                        // nothing for other values. AspectCode is a field reused
                                        // as scratch for that result.
                                        ed = "";
                                        if (ChartMode == 65)
                                        {
                                            AspectCode = GetPlanetSign2(PlanetIndex);
                                            if (AspectCode == 0)
                                            {
                                                ed += "-";
                                            }
                                            else if (AspectCode == 2)
                                            {
                                                ed += "+";
                                            }
                                        }
                                        label = PlanetLabels[PlanetIndex];
                                        if (characterrows.Length > 0)
                                        {
                                            if (ShowAspects || ShowPlanets)
                                            {
                                                // Each planet's sizes come from its own row at
                                                // AltCounter, with the same 90 and 80 percent
                                                // reductions as the sign label.
                                                scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                scaledFontSize *= 0.9;
                                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                            else
                                            {
                                                scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                            // The position comes from the planet's row, and the
                                            // label length passed in is that of the planet text.
                                            var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                            posX = Convert.ToInt32(pLoc[0]);
                                            posY = Convert.ToInt32(pLoc[1]);
                                        }

                                        // PlanetPositions records where each planet went, by
                                        // planet index.
                                        PlanetPositions[PlanetIndex, 0] = posX;
                                        PlanetPositions[PlanetIndex, 1] = posY;
                                        tbl = new TextBlock();
                                        tbl.Uid = Convert.ToString(HouseIndex);
                                        // The prefix Run is added only when a prefix exists, at
                                        // three quarters of the label size and centred on the
                                        // baseline.
                                        r = new Run(ed);
                                        if (ed != "")
                                        {
                                            r.FontSize = scaledFontSize * 0.75;
                                            r.BaselineAlignment = BaselineAlignment.Center;
                                            r.FontFamily = ChartFonts.TextFamily25;
                                            tbl.Inlines.Add(r);
                                        }
                                        r = new Run(PlanetLabels[PlanetIndex]);

                                        r.FontSize = scaledFontSize;
                                        r.FontFamily = ChartFonts.TextFamily10;
                                        tbl.Inlines.Add(r);
                                        // With sub-labels shown, the label goes into the Grid
                                        // instead of straight onto the canvas. It is left-aligned
                                        // and centred vertically across both rows.
                                        if (ShowAspects || ShowPlanets)
                                        {
                                            tbl.TextAlignment = TextAlignment.Left;
                                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                                            tbl.VerticalAlignment = VerticalAlignment.Center;
                                            tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                            Grid.SetRow(tbl, 0); Grid.SetRowSpan(tbl, 2);
                                            Grid.SetColumn(tbl, 0);
                                            gdh.Children.Add(tbl);
                                            if (ShowAspects)
                                            {
                                                tbl2 = new TextBlock();
                                                // The aspect text joins the RetroSymbols entry
                                                // chosen by the planet's Retro value with the
                                                // AspectNamesLong entry chosen by its Combust value.
                                                // Both values must be valid indices into those
                                                // arrays.
                                                Run r2 = new Run(RetroSymbols[DallaRa.GlobalFunction.ActiveSet.Retro[PlanetIndex]] + AspectNamesLong[DallaRa.GlobalFunction.ActiveSet.Combust[PlanetIndex]]);
                                                // Variants other than 0 and 11 use 70 percent of the
                                                // label size for this text; the rest use 60 percent.
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    r2.FontSize = scaledFontSize * 0.7;
                                                else
                                                    r2.FontSize = scaledFontSize * 0.6;
                                                r2.FontFamily = ChartFonts.TextFamily10;
                                                tbl2.Inlines.Add(r2);
                                                // For planets 0 to 9, one extra glyph in the named
                                                // symbol font is appended at half size. The first
                                                // glyph is used when the planet's house equals its
                                                // entry in the first table; otherwise the second is
                                                // used when the house equals its entry in the second
                                                // table. Neither is added when both comparisons
                                                // fail.
                                                if (PlanetIndex < 10)
                                                {
                                                    if (PlanetHouses[PlanetIndex] == cSilver_Pari_1[(int)PlanetIndex])
                                                    {
                                                        label = "\\";
                                                        r2 = new Run(label);
                                                        r2.FontSize = scaledFontSize * 0.5;
                                                        r2.FontFamily = new FontFamily("LeoPalmSymbol");
                                                        tbl2.Inlines.Add(r2);
                                                    }
                                                    else if (PlanetHouses[PlanetIndex] == cSilver_Pari_2[(int)PlanetIndex])
                                                    {
                                                        label = "]";
                                                        r2 = new Run(label);
                                                        r2.FontSize = scaledFontSize * 0.5;
                                                        r2.FontFamily = new FontFamily("LeoPalmSymbol");
                                                        tbl2.Inlines.Add(r2);
                                                    }
                                                }
                                                tbl2.VerticalAlignment = VerticalAlignment.Top;
                                                tbl2.HorizontalAlignment = HorizontalAlignment.Left;
                                                tbl2.TextAlignment = TextAlignment.Center;
                                                tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                Grid.SetRow(tbl2, 0);
                                                Grid.SetColumn(tbl2, 2);
                                                gdh.Children.Add(tbl2);
                                            }
                                            if (ShowPlanets)
                                            {
                                                tbl2 = new TextBlock();
                                                // The degree text comes from FormatWholeDegrees
                                                // applied to the planet's longitude after
                                                // FloorRemainder with divisor 30. It is drawn at 60
                                                // percent of CurrentFontSize.
                                                Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[PlanetIndex], 30), out label);
                                                r = new Run(label);
                                                r.FontSize = CurrentFontSize * 0.6;
                                                r.FontFamily = ChartFonts.TextFamily25;
                                                tbl2.Inlines.Add(r);
                                                tbl2.HorizontalAlignment = HorizontalAlignment.Left;
                                                tbl2.VerticalAlignment = VerticalAlignment.Bottom;
                                                tbl2.TextAlignment = TextAlignment.Center;
                                                tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                Grid.SetRow(tbl2, 1);
                                                Grid.SetColumn(tbl2, 2);
                                                gdh.Children.Add(tbl2);
                                            }
                                            // The Grid is wrapped twice. The outer StackPanel
                                            // stretches and takes the row's Width times M as a
                                            // fixed width, and the inner one gets the row's
                                            // alignment from SetStackAlignment. Both settings are
                                            // skipped when the planet has no row of its own, which
                                            // leaves the width automatic.
                                            StackPanel sp = new StackPanel();
                                            sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                                            if (characterrows.Length > AltCounter && Convert.ToDouble(characterrows[AltCounter]["Width"]) != 0)
                                            {
                                                // double.NaN.CompareTo returns 0 only for a NaN
                                                // argument. This test therefore keeps a NaN width,
                                                // which passes the != 0 test above, from being
                                                // assigned.
                                                if (double.NaN.CompareTo(Convert.ToDouble(characterrows[AltCounter]["Width"])) != 0)
                                                {
                                                    sp.Width = Convert.ToDouble(characterrows[AltCounter]["Width"]) * M;
                                                }
                                            }
                                            StackPanel sp2 = new StackPanel();
                                            if (characterrows.Length > AltCounter)
                                            {
                                                SetStackAlignment(characterrows[AltCounter]["Align"].ToString(), ref sp2);
                                            }
                                            sp2.Children.Add(gdh);
                                            sp.Children.Add(sp2);
                                            Canvas.SetLeft(sp, posX);
                                            Canvas.SetTop(sp, posY);
                                            ChartCanvas.Children.Add(sp);
                                        }
                                        else
                                        {
                                            // Without sub-labels, the single TextBlock goes
                                            // straight onto the canvas, laid out from the planet's
                                            // row.
                                            if (characterrows.Length > 0)
                                            {
                                                ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref tbl);
                                            }
                                            else
                                            {
                                                tbl.TextAlignment = TextAlignment.Center;
                                            }
                                            tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                            Canvas.SetLeft(tbl, posX);
                                            Canvas.SetTop(tbl, posY);
                                            ChartCanvas.Children.Add(tbl);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-planet modes in layouts 1, 4 and 5 draw one bold number per
                                // house. AspectCode is the house counted on from PlanetHouses[0]
                                // and wrapped into 1 to 12. For example, PlanetHouses[0] = 10 and
                                // HouseIndex 5 give 15 - 12 = 3, and the text shown is
                                // PlanetHouses[3].
                                AltCounter = 1;
                                AspectCode = PlanetHouses[0] + HouseIndex;
                                if (AspectCode > 12) AspectCode = AspectCode - 12;
                                ed = Convert.ToString(PlanetHouses[AspectCode]);
                                label = ed;
                                // The probe starts at Population 2, and the number uses row 1. It
                                // is positioned only when the template has more than one row.
                                int jj = 2;
                                do
                                {
                                    characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + jj + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                    if (characterrows.Length != 0)
                                    {
                                        break;
                                    }
                                    jj++;
                                } while (jj < 15);
                                posX = 0; posY = 0;
                                if (characterrows.Length > 1)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                tbl = new TextBlock();
                                tbl.Uid = Convert.ToString(HouseIndex);
                                tbl.Text = ed;
                                tbl.Uid = Convert.ToString(HouseIndex);
                                tbl.FontFamily = ChartFonts.TextFamily25;
                                tbl.FontSize = CurrentFontSize;

                                tbl.FontWeight = FontWeights.Bold;

                                if (characterrows.Length > 0)
                                {
                                    ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }

                                // In these layouts the number is always painted in ColorRampA
                                // entry 3. Layout 6 below uses the entry at AspectCode instead.
                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[3]);
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);
                            }
                        }
                        else if (ChartLayout == 6)
                        {
                            // Layout 6 probes with PopulationCount itself, reserving no sign-label
                            // row, and draws no sign label, so the first planet uses row 0.
                            do
                            {
                                characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationCount + PlanetIndex) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                if (characterrows.Length != 0)
                                {
                                    break;
                                }
                                PlanetIndex++;
                            } while (PlanetIndex < 15);

                            if (ChartMode < 70 || ChartMode == 81 || ChartMode == 82)
                            {
                                // Unlike layouts 1, 4 and 5, AltCounter is incremented after each
                                // planet is drawn, so the planets take rows 0, 1, 2 in order.
                                AltCounter = 0;
                                for (PlanetIndex = 1; PlanetIndex <= PlanetCount; PlanetIndex++)
                                {
                                    if (PlanetHouses[PlanetIndex] == CenterY)
                                    {
                                        gdh = new Grid();
                                        gdh.RowDefinitions.Add(new RowDefinition());
                                        gdh.RowDefinitions.Add(new RowDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);
                                        gdh.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
                                        gdh.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                                        gdh.ColumnDefinitions[1].Width = new GridLength(2 * M);
                                        gdh.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Auto);
                                        if (ChartMode == 81)
                                        {
                                            PlanetLabels[PlanetIndex] = UpagrahaLabels[PlanetIndex - 1];
                                        }
                                        else if (ChartMode == 82)
                                        {
                                            PlanetLabels[PlanetIndex] = AltPlanetLabels[PlanetIndex];
                                        }
                                        ed = "";
                                        if (ChartMode == 65)
                                        {
                                            AspectCode = GetPlanetSign2(PlanetIndex);
                                            if (AspectCode == 0)
                                            {
                                                ed += "-";
                                            }
                                            else if (AspectCode == 2)
                                            {
                                                ed += "+";
                                            }
                                        }
                                        label = PlanetLabels[PlanetIndex];
                                        posX = 0; posY = 0;
                                        if (characterrows.Length > 0)
                                        {
                                            if (ShowAspects || ShowPlanets)
                                            {
                                                scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                scaledFontSize *= 0.9;
                                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                            else
                                            {
                                                scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                            var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                            posX = Convert.ToInt32(pLoc[0]);
                                            posY = Convert.ToInt32(pLoc[1]);
                                        }

                                        PlanetPositions[PlanetIndex, 0] = posX;
                                        PlanetPositions[PlanetIndex, 1] = posY;
                                        tbl = new TextBlock();
                                        tbl.Uid = Convert.ToString(HouseIndex);
                                        // Layout 6 always adds the prefix Run, which is empty
                                        // outside mode 65.
                                        r = new Run(ed);
                                        r.FontSize = scaledFontSize * 0.75;
                                        r.BaselineAlignment = BaselineAlignment.Center;
                                        r.FontFamily = ChartFonts.TextFamily25;
                                        tbl.Inlines.Add(r);
                                        r = new Run(PlanetLabels[PlanetIndex]);
                                        r.FontSize = scaledFontSize;
                                        r.FontFamily = ChartFonts.TextFamily10;
                                        tbl.Inlines.Add(r);
                                        if (ShowAspects || ShowPlanets)
                                        {
                                            if (ShowAspects)
                                            {
                                                tbl2 = new TextBlock();
                                                Run r2 = new Run(RetroSymbols[DallaRa.GlobalFunction.ActiveSet.Retro[PlanetIndex]] + AspectNamesLong[DallaRa.GlobalFunction.ActiveSet.Combust[PlanetIndex]]);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    r2.FontSize = scaledFontSize * 0.7;
                                                else
                                                    r2.FontSize = scaledFontSize * 0.6;
                                                r2.FontFamily = ChartFonts.TextFamily10;
                                                tbl2.Inlines.Add(r2);
                                                if (PlanetIndex < 10)
                                                {
                                                    if (PlanetHouses[PlanetIndex] == cSilver_Pari_1[(int)PlanetIndex])
                                                    {
                                                        label = "\\";
                                                        r2 = new Run(label);
                                                        r2.FontSize = scaledFontSize * 0.5;
                                                        r2.FontFamily = new FontFamily("LeoPalmSymbol");
                                                        tbl2.Inlines.Add(r2);
                                                    }
                                                    else if (PlanetHouses[PlanetIndex] == cSilver_Pari_2[(int)PlanetIndex])
                                                    {
                                                        label = "]";
                                                        r2 = new Run(label);
                                                        r2.FontSize = scaledFontSize * 0.5;
                                                        r2.FontFamily = new FontFamily("LeoPalmSymbol");
                                                        tbl2.Inlines.Add(r2);
                                                    }
                                                }
                                                tbl2.HorizontalAlignment = HorizontalAlignment.Left;
                                                tbl2.VerticalAlignment = VerticalAlignment.Top;
                                                tbl2.TextAlignment = TextAlignment.Center;
                                                tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                Grid.SetRow(tbl2, 0);
                                                Grid.SetColumn(tbl2, 2);
                                                gdh.Children.Add(tbl2);
                                            }
                                            if (ShowPlanets)
                                            {
                                                tbl2 = new TextBlock();
                                                Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[PlanetIndex], 30), out label);
                                                r = new Run(label);
                                                // The degree Run sits on the bottom baseline, unlike
                                                // in the layouts above.
                                                r.BaselineAlignment = BaselineAlignment.Bottom;
                                                r.FontSize = CurrentFontSize * 0.6;
                                                r.FontFamily = ChartFonts.TextFamily25;
                                                tbl2.Inlines.Add(r);
                                                tbl2.HorizontalAlignment = HorizontalAlignment.Left;
                                                tbl2.VerticalAlignment = VerticalAlignment.Bottom;
                                                tbl2.TextAlignment = TextAlignment.Center;
                                                tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                Grid.SetRow(tbl2, 1);
                                                Grid.SetColumn(tbl2, 2);
                                                gdh.Children.Add(tbl2);
                                            }
                                            tbl.TextAlignment = TextAlignment.Left;
                                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                                            tbl.VerticalAlignment = VerticalAlignment.Center;
                                            tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                            Grid.SetRow(tbl, 0); Grid.SetRowSpan(tbl, 2);
                                            Grid.SetColumn(tbl, 0);
                                            gdh.Children.Add(tbl);

                                            StackPanel sp = new StackPanel();
                                            sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                                            if (characterrows.Length > AltCounter && Convert.ToDouble(characterrows[AltCounter]["Width"]) != 0)
                                            {
                                                if (double.NaN.CompareTo(Convert.ToDouble(characterrows[AltCounter]["Width"])) != 0)
                                                {
                                                    sp.Width = Convert.ToDouble(characterrows[AltCounter]["Width"]) * M;
                                                }
                                            }
                                            StackPanel sp2 = new StackPanel();
                                            if (characterrows.Length > AltCounter)
                                            {
                                                SetStackAlignment(characterrows[AltCounter]["Align"].ToString(), ref sp2);
                                            }
                                            sp2.Children.Add(gdh);
                                            sp.Children.Add(sp2);
                                            Canvas.SetLeft(sp, posX);
                                            Canvas.SetTop(sp, posY);
                                            ChartCanvas.Children.Add(sp);
                                        }
                                        else
                                        {
                                            if (characterrows.Length > 0)
                                            {
                                                ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref tbl);
                                            }
                                            else
                                            {
                                                tbl.TextAlignment = TextAlignment.Center;
                                            }
                                            tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                            Canvas.SetLeft(tbl, posX);
                                            Canvas.SetTop(tbl, posY);
                                            ChartCanvas.Children.Add(tbl);
                                        }
                                        AltCounter++;
                                    }
                                }
                            }
                            else
                            {
                                // This draws the house number the same way as for layouts 1, 4 and
                                // 5, but coloured by ColorRampA at AspectCode.
                                AltCounter = 1;
                                AspectCode = PlanetHouses[0] + HouseIndex;
                                if (AspectCode > 12) AspectCode = AspectCode - 12;
                                ed = Convert.ToString(PlanetHouses[AspectCode]);
                                label = ed;
                                int jj = 2;
                                do
                                {
                                    characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + jj + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                    if (characterrows.Length != 0)
                                    {
                                        break;
                                    }
                                    jj++;
                                } while (jj < 15);
                                posX = 0; posY = 0;
                                if (characterrows.Length > 1)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                tbl = new TextBlock();
                                tbl.Uid = Convert.ToString(HouseIndex);
                                tbl.Text = ed;
                                tbl.Uid = Convert.ToString(HouseIndex);
                                tbl.FontFamily = ChartFonts.TextFamily25;
                                tbl.FontSize = CurrentFontSize;

                                tbl.FontWeight = FontWeights.Bold;

                                if (characterrows.Length > 0)
                                {
                                    ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }

                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[AspectCode]);
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);
                            }
                            // After the last house, layout 6 draws one extra label in slot 13,
                            // probing Population from 1 upward.
                            if (HouseIndex + 1 == 12)
                            {
                                PopulationCount = 1;
                                PlanetIndex = 0;

                                do
                                {

                                    characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=13 and Population=" + (PopulationCount + PlanetIndex) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                    if (characterrows.Length != 0)
                                    {
                                        break;
                                    }

                                    PlanetIndex++;
                                } while (PlanetIndex < 15);
                                // In mode 62 the index is PlanetHouses[0] itself; otherwise it is
                                // one less. For example, PlanetHouses[0] = 5 picks
                                // AspectNamesShort[5] in mode 62 and AspectNamesShort[4] in other
                                // modes. The same index picks the ColorRampB colour.
                                if (ChartMode == 62)
                                {
                                    AspectCode = PlanetHouses[0];
                                }
                                else
                                {
                                    AspectCode = PlanetHouses[0] - 1;
                                }
                                label = AspectNamesShort[AspectCode];
                                posX = 0; posY = 0;
                                if (characterrows.Length > 0)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[0]["X"]), Convert.ToInt32(characterrows[0]["Y"]), characterrows[0]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[0]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                // This label's position is stored under HouseIndex 11, the last
                                // pass.
                                LabelPositions[HouseIndex, 0] = posX;
                                LabelPositions[HouseIndex, 1] = posY;
                                tbl = new TextBlock();
                                tbl.Uid = "tx" + HouseIndex;
                                tbl.Text = label;
                                if (characterrows.Length > 0)
                                {
                                    ApplyTextLayout(characterrows[0]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[0]["Width"]), Convert.ToDouble(characterrows[0]["Height"]), Convert.ToInt32(characterrows[0]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }
                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[AspectCode]);
                                tbl.FontFamily = ChartFonts.TextFamily10;
                                // Only scaledFontSize is set from the row here; CurrentFontSize
                                // keeps the value from the last planet or number drawn.
                                tbl.FontSize = (double)scaledFontSize;
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);
                            }

                        }
                        else
                        {
                            // This branch covers the default layouts: 2, 3 and any value not
                            // handled above. PlanetIndex is reset because the mode 62, layout 2
                            // branch uses it as a write cursor.
                            PlanetIndex = 0;
                            if (ChartMode < 70 || ChartMode == 81 || ChartMode == 82)
                            {
                                AltCounter = 0;
                                // Mode 62 with layout 2 merges this house's cusps and planets into
                                // one list ordered by degree. It places them on the rows of
                                // GlobalState.HouseChartPopTable.
                                if (ChartMode == 62 && ChartLayout == 2)
                                {
                                    // KpHouse is created here if the Roman-numeral path has not
                                    // created it, and the cusp calculation is repeated for each
                                    // house.
                                    if (KpHouse == null)
                                        KpHouse = new DallaRa.House_KP();
                                    KpHouse.CallCuspCalc(out CuspSigns, out CuspDegrees, out CuspRulers, out CuspStars, out CuspSubLords, out CuspSubSubLords);
                                    degreeTable = new Hashtable();
                                    // TopPadding is another field reused as a loop counter. Each
                                    // cusp whose HouseSequence entry equals CuspHouse adds one to
                                    // PopulationCount, which already counts the house's planets.
                                    // The cusp goes into degreeTable under its cusp number plus
                                    // 12.
                                    for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                    {
                                        if (CuspHouse == HouseSequence[TopPadding])
                                        {
                                            PopulationCount++;
                                            // Cursor counts the cusps found across houses,
                                            // wrapping from 13 back to 1.
                                            Cursor++;
                                            if (Cursor > 12)
                                            {
                                                Cursor -= 12;
                                            }
                                            degreeTable.Add(TopPadding + 12, CuspDegrees[TopPadding]);
                                        }
                                    }
                                    // Planets in house CenterY are added under their own index,
                                    // with their within-sign degree from PlanetDegree.
                                    for (TopPadding = 1; TopPadding <= PlanetCount; TopPadding++)
                                    {
                                        if (PlanetHouses[TopPadding] == CenterY)
                                        {
                                            degreeTable.Add(TopPadding, PlanetDegree[TopPadding]);
                                        }
                                    }
                                    // Keys are read in ascending order from 1 to 24, so the
                                    // unsorted list holds planets before cusps. PlanetIndex is the
                                    // write position.
                                    pointIds = new int[degreeTable.Count];
                                    lv = new double[degreeTable.Count];
                                    sortedCusp = new int[degreeTable.Count];
                                    for (int k = 1; k <= 24; k++)
                                    {
                                        if (degreeTable.ContainsKey(k))
                                        {
                                            lv[PlanetIndex] = Convert.ToDouble(degreeTable[k]);
                                            pointIds[PlanetIndex] = k;
                                            PlanetIndex++;
                                        }
                                    }
                                    PlanetIndex = 0;
                                    // An exchange sort orders the points by degree and swaps
                                    // pointIds in step with lv, so each degree keeps its point.
                                    // For example, degrees 12.5, 3.0, 20.1 with ids 2, 5, 15 end
                                    // as 3.0, 12.5, 20.1 with ids 5, 2, 15.
                                    for (int k = 0; k < degreeTable.Count; k++)
                                    {
                                        for (PlanetIndex = k + 1; PlanetIndex < degreeTable.Count; PlanetIndex++)
                                        {
                                            if (lv[k] > lv[PlanetIndex])
                                            {
                                                Sminus = lv[k];
                                                lv[k] = lv[PlanetIndex];
                                                lv[PlanetIndex] = Sminus;
                                                Ssk = pointIds[k];
                                                pointIds[k] = pointIds[PlanetIndex];
                                                pointIds[PlanetIndex] = Ssk;
                                            }
                                        }
                                    }
                                    PlanetIndex = 0;

                                    // This probe reads GlobalState.HouseChartPopTable keyed by
                                    // CuspHouse; every other probe reads ChartPopulationTable.
                                    do
                                    {
                                        characterrows = GlobalState.HouseChartPopTable.Select("HouseNo=" + CuspHouse + " and Population=" + (PopulationCount + PlanetIndex) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                        if (characterrows.Length != 0)
                                        {
                                            break;
                                        }
                                        PlanetIndex++;
                                    } while (PlanetIndex < 15);
                                    AltCounter = 0;

                                    // Each sorted point is given a row in sortedCusp. When the
                                    // points left equal the rows left, each point takes the next
                                    // row. When there are more rows than points, rows are skipped
                                    // while the point's rounded degree lies past the band end 30 /
                                    // totRowCount * (row + 1), using integer division.
                                    totRowCount = characterrows.Length;
                                    for (TopPadding = 0; TopPadding < lv.Length; TopPadding++)
                                    {
                                        if (lv.Length - TopPadding != totRowCount - AltCounter)
                                        {
                                            if (totRowCount > lv.Length)
                                            {
                                                while (true)
                                                {
                                                    // With 4 rows each band is 30 / 4 = 7 degrees wide,
                                                    // ending at 7, 14, 21 and 28. Points at 3.0, 12.5
                                                    // and 20.1 round to 3, 12 and 20 and land in rows 0,
                                                    // 1 and 2. A single point at 25.0 passes 7, 14 and
                                                    // 21, and the loop stops at row 3 because one point
                                                    // is left for one row.
                                                    if (Math.Round(lv[TopPadding]) <= (30 / totRowCount * (AltCounter + 1)) || (lv.Length - TopPadding) == (totRowCount - AltCounter))
                                                    {
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        AltCounter++;
                                                    }
                                                }
                                            }
                                        }
                                        // AltCounter moves past the chosen row, so no two points
                                        // share a row.
                                        sortedCusp[TopPadding] = AltCounter;
                                        AltCounter++;
                                    }
                                    for (TopPadding = 0; TopPadding < lv.Length; TopPadding++)
                                    {
                                        gdh = new Grid();
                                        gdh.RowDefinitions.Add(new RowDefinition());
                                        gdh.RowDefinitions.Add(new RowDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                        gdh.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);
                                        gdh.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
                                        gdh.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                                        gdh.ColumnDefinitions[1].Width = new GridLength(2 * M);
                                        gdh.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Auto);
                                        // Ids up to 12 are planets and are drawn with their
                                        // PlanetLabels text and their degree. Ids 13 to 24 are
                                        // cusps.
                                        if (pointIds[TopPadding] <= 12)
                                        {
                                            AltCounter = sortedCusp[TopPadding];

                                            label = PlanetLabels[pointIds[TopPadding]];
                                            posX = 0; posY = 0;
                                            if (characterrows.Length > 0)
                                            {
                                                scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                                posX = Convert.ToInt32(pLoc[0]);
                                                posY = Convert.ToInt32(pLoc[1]);
                                            }
                                            // The planet's position is stored under its planet
                                            // index, as in the other layouts.
                                            PlanetPositions[pointIds[TopPadding], 0] = posX;
                                            PlanetPositions[pointIds[TopPadding], 1] = posY;
                                            tbl = new TextBlock();
                                            tbl.Uid = Convert.ToString(HouseIndex);
                                            r = new Run(label);
                                            r.FontSize = scaledFontSize;
                                            r.FontFamily = ChartFonts.TextFamily10;
                                            tbl.Inlines.Add(r);
                                            tbl2 = new TextBlock();
                                            // The degree shown is the one the point was sorted by.
                                            Options.FormatWholeDegrees(lv[TopPadding], out label);
                                            r = new Run(label);
                                            r.FontSize = CurrentFontSize * 0.6;
                                            r.FontFamily = ChartFonts.TextFamily25;
                                            tbl2.Inlines.Add(r);
                                            tbl2.VerticalAlignment = VerticalAlignment.Bottom;
                                            tbl2.TextAlignment = TextAlignment.Center;
                                            tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[pointIds[TopPadding]]);
                                            Grid.SetRow(tbl2, 1);
                                            Grid.SetColumn(tbl2, 2);
                                            gdh.Children.Add(tbl2);

                                            tbl.TextAlignment = TextAlignment.Left;
                                            tbl.HorizontalAlignment = HorizontalAlignment.Left;
                                            tbl.VerticalAlignment = VerticalAlignment.Center;
                                            tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[pointIds[TopPadding]]);
                                            Grid.SetRow(tbl, 0); Grid.SetRowSpan(tbl, 2);
                                            Grid.SetColumn(tbl, 0);
                                            gdh.Children.Add(tbl);

                                            StackPanel sp = new StackPanel();
                                            sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                                            if (Convert.ToDouble(characterrows[AltCounter]["Width"]) != 0)
                                            {
                                                if (double.NaN.CompareTo(Convert.ToDouble(characterrows[AltCounter]["Width"])) != 0)
                                                {
                                                    sp.Width = Convert.ToDouble(characterrows[AltCounter]["Width"]) * M;
                                                }
                                            }
                                            StackPanel sp2 = new StackPanel();
                                            SetStackAlignment(characterrows[AltCounter]["Align"].ToString(), ref sp2);
                                            sp2.Children.Add(gdh);
                                            sp.Children.Add(sp2);
                                            Canvas.SetLeft(sp, posX);
                                            Canvas.SetTop(sp, posY);
                                            ChartCanvas.Children.Add(sp);
                                        }
                                        else
                                        {
                                            AltCounter = sortedCusp[TopPadding];

                                            // A cusp id minus 13 gives the zero-based house index
                                            // into HouseLabels and ColorRampA; for example, id 15
                                            // reads HouseLabels[2].
                                            ed = HouseLabels[pointIds[TopPadding] - 12 - 1];
                                            label = ed;
                                            posX = 0; posY = 0;
                                            if (characterrows.Length > 0)
                                            {
                                                scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                                posX = Convert.ToInt32(pLoc[0]);
                                                posY = Convert.ToInt32(pLoc[1]);
                                            }
                                            // When a house holds more than one cusp,
                                            // LabelPositions[HouseIndex] keeps the position of the
                                            // last one drawn.
                                            LabelPositions[HouseIndex, 0] = posX;
                                            LabelPositions[HouseIndex, 1] = posY;
                                            tbl = new TextBlock();
                                            tbl.Uid = "tx" + HouseIndex;
                                            r = new Run(ed);
                                            r.FontSize = (double)CurrentFontSize;
                                            r.FontFamily = ChartFonts.TextFamily25;
                                            tbl.Inlines.Add(r);
                                            // Cusp text is centred in its cell, while planet text
                                            // is left-aligned.
                                            tbl.TextAlignment = TextAlignment.Center;
                                            tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[pointIds[TopPadding] - 12 - 1]);
                                            Grid.SetRow(tbl, 0); Grid.SetRowSpan(tbl, 2);
                                            Grid.SetColumn(tbl, 0);
                                            gdh.Children.Add(tbl);

                                            tbl2 = new TextBlock();
                                            Options.FormatWholeDegrees(lv[TopPadding], out label);
                                            r = new Run(label);
                                            r.FontSize = CurrentFontSize * 0.6;
                                            r.FontFamily = ChartFonts.TextFamily25;
                                            tbl2.Inlines.Add(r);
                                            tbl2.VerticalAlignment = VerticalAlignment.Bottom;
                                            tbl2.TextAlignment = TextAlignment.Center;
                                            tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[pointIds[TopPadding] - 12 - 1]);
                                            Grid.SetRow(tbl2, 1);
                                            Grid.SetColumn(tbl2, 2);
                                            gdh.Children.Add(tbl2);

                                            // Cusp labels get the same two-StackPanel wrapper as
                                            // planets. The outer panel takes a fixed width from
                                            // the row's Width times M unless that width is zero or
                                            // NaN, and the inner panel takes the row's alignment.
                                            StackPanel sp2 = new StackPanel();
                                            sp2.HorizontalAlignment = HorizontalAlignment.Stretch;
                                            if (Convert.ToDouble(characterrows[AltCounter]["Width"]) != 0)
                                            {
                                                if (double.NaN.CompareTo(Convert.ToDouble(characterrows[AltCounter]["Width"])) != 0)
                                                {
                                                    sp2.Width = Convert.ToDouble(characterrows[AltCounter]["Width"]) * M;
                                                }
                                            }
                                            StackPanel sp3 = new StackPanel();
                                            SetStackAlignment(characterrows[AltCounter]["Align"].ToString(), ref sp3);
                                            sp3.Children.Add(gdh);
                                            sp2.Children.Add(sp3);
                                            Canvas.SetLeft(sp2, posX);
                                            Canvas.SetTop(sp2, posY);
                                            ChartCanvas.Children.Add(sp2);
                                        }
                                    }
                                }
                                else
                                {
                                    // In mode 62 the other default layouts draw the cusp labels
                                    // first. Cusps are counted into PopulationCount on top of the
                                    // planets, a template is probed for CuspHouse, and each cusp
                                    // takes the next row.
                                    if (ChartMode == 62)
                                    {
                                        for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                        {
                                            if (CuspHouse == HouseSequence[TopPadding])
                                            {
                                                PopulationCount++;
                                            }
                                        }
                                        do
                                        {
                                            characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + CuspHouse + " and Population="
                                                + (PopulationCount + PlanetIndex) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                            if (characterrows.Length != 0)
                                            {
                                                break;
                                            }
                                            PlanetIndex++;
                                        } while (PlanetIndex < 15);
                                        for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                        {
                                            if (CuspHouse == HouseSequence[TopPadding])
                                            {
                                                Cursor++;
                                                if (LabelStyle == 0 || LabelStyle == 5 || LabelStyle == 6)
                                                {
                                                    ed = HouseLabels[TopPadding - 1];

                                                }
                                                else
                                                {
                                                    ed = HouseLabels[TopPadding - 1];
                                                }
                                                label = ed;
                                                posX = 0; posY = 0;
                                                if (characterrows.Length > 0)
                                                {
                                                    if (ShowAspects || ShowPlanets)
                                                    {
                                                        scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                        scaledFontSize *= 0.9;
                                                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                        CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                                        if (ChartVariant != 0 && ChartVariant != 11)
                                                            CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                    }
                                                    else
                                                    {
                                                        scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                        if (ChartVariant != 0 && ChartVariant != 11)
                                                            CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                    }
                                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                                    posX = Convert.ToInt32(pLoc[0]);
                                                    posY = Convert.ToInt32(pLoc[1]);
                                                }
                                                LabelPositions[HouseIndex, 0] = posX;
                                                LabelPositions[HouseIndex, 1] = posY;
                                                tbl = new TextBlock();
                                                tbl.Uid = "tx" + HouseIndex;
                                                tbl.Text = ed;
                                                if (characterrows.Length > 0)
                                                {
                                                    ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref tbl);
                                                }
                                                else
                                                {
                                                    tbl.TextAlignment = TextAlignment.Center;
                                                }
                                                // Cusp labels are coloured by ColorRampA at
                                                // CurrentSign - 1.
                                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[CurrentSign - 1]);
                                                tbl.FontFamily = ChartFonts.TextFamily25;
                                                tbl.FontSize = CurrentFontSize;
                                                Canvas.SetLeft(tbl, posX);
                                                Canvas.SetTop(tbl, posY);
                                                ChartCanvas.Children.Add(tbl);
                                                // AltCounter is not reset before the planets, so in
                                                // mode 62 the planet rows start after the cusp rows.
                                                AltCounter++;
                                            }
                                        }

                                    }
                                    // A second probe, keyed by house CenterY with offset aslv,
                                    // replaces characterrows for the planets. PopulationCount
                                    // still includes any cusps counted above, so the chosen
                                    // template has room for both.
                                    aslv = 0;
                                    do
                                    {
                                        characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + CenterY + " and Population="
                                            + (PopulationCount + aslv) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                        if (characterrows.Length != 0)
                                        {
                                            break;
                                        }
                                        aslv++;
                                    } while (aslv < 15);

                                    // The loop runs from 0 to PlanetCount. In mode 62 index 0 is
                                    // skipped by moving straight to 1, matching the count made for
                                    // that mode.
                                    for (PlanetIndex = 0; PlanetIndex <= PlanetCount; PlanetIndex++)
                                    {
                                        if (ChartMode == 62 && PlanetIndex == 0)
                                        {
                                            PlanetIndex++;
                                        }
                                        if (PlanetHouses[PlanetIndex] == CenterY)
                                        {
                                            gdh = new Grid();
                                            gdh.RowDefinitions.Add(new RowDefinition());
                                            gdh.RowDefinitions.Add(new RowDefinition());
                                            gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                            gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                            gdh.ColumnDefinitions.Add(new ColumnDefinition());
                                            gdh.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);
                                            gdh.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
                                            gdh.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                                            gdh.ColumnDefinitions[1].Width = new GridLength(2 * M);
                                            gdh.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Auto);
                                            // The PlanetIndex != 0 tests keep index 0 from reading
                                            // UpagrahaLabels at -1 in mode 81.
                                            if (ChartMode == 81 && PlanetIndex != 0)
                                            {
                                                PlanetLabels[PlanetIndex] = UpagrahaLabels[PlanetIndex - 1];
                                            }
                                            else if (ChartMode == 82 && PlanetIndex != 0)
                                            {
                                                PlanetLabels[PlanetIndex] = AltPlanetLabels[PlanetIndex];
                                            }
                                            ed = "";
                                            if (ChartMode == 65)
                                            {
                                                AspectCode = GetPlanetSign2(PlanetIndex);
                                                if (AspectCode == 0)
                                                {
                                                    ed += "-";
                                                }
                                                else if (AspectCode == 2)
                                                {
                                                    ed += "+";
                                                }
                                            }
                                            label = PlanetLabels[PlanetIndex];
                                            posX = 0; posY = 0;
                                            if (characterrows.Length > 0)
                                            {
                                                if (ShowAspects || ShowPlanets)
                                                {
                                                    scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                    scaledFontSize *= 0.9;
                                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                                    if (ChartVariant != 0 && ChartVariant != 11)
                                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                }
                                                else
                                                {
                                                    scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                                    if (ChartVariant != 0 && ChartVariant != 11)
                                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                }
                                                var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                                posX = Convert.ToInt32(pLoc[0]);
                                                posY = Convert.ToInt32(pLoc[1]);
                                            }

                                            PlanetPositions[PlanetIndex, 0] = posX;
                                            PlanetPositions[PlanetIndex, 1] = posY;
                                            tbl = new TextBlock();
                                            tbl.Uid = Convert.ToString(HouseIndex);
                                            // The prefix Run is always added here and is empty
                                            // outside mode 65.
                                            r = new Run(ed);
                                            r.FontSize = scaledFontSize * 0.75;
                                            r.BaselineAlignment = BaselineAlignment.Center;
                                            r.FontFamily = ChartFonts.TextFamily25;
                                            tbl.Inlines.Add(r);
                                            r = new Run(PlanetLabels[PlanetIndex]);
                                            r.FontSize = scaledFontSize;
                                            r.FontFamily = ChartFonts.TextFamily10;
                                            tbl.Inlines.Add(r);
                                            if (ShowAspects || ShowPlanets)
                                            {
                                                if (ShowAspects)
                                                {
                                                    tbl2 = new TextBlock();
                                                    Run r2 = new Run(RetroSymbols[DallaRa.GlobalFunction.ActiveSet.Retro[PlanetIndex]] + AspectNamesLong[DallaRa.GlobalFunction.ActiveSet.Combust[PlanetIndex]]);

                                                    if (ChartVariant != 0 && ChartVariant != 11)
                                                        r2.FontSize = scaledFontSize * 0.7;
                                                    else
                                                        r2.FontSize = scaledFontSize * 0.6;
                                                    r2.FontFamily = ChartFonts.TextFamily10;
                                                    tbl2.Inlines.Add(r2);
                                                    if (PlanetIndex < 10)
                                                    {
                                                        if (PlanetHouses[PlanetIndex] == cSilver_Pari_1[(int)PlanetIndex])
                                                        {
                                                            label = "\\";
                                                            r2 = new Run(label);
                                                            r2.FontSize = scaledFontSize * 0.5;
                                                            r2.FontFamily = new FontFamily("LeoPalmSymbol");
                                                            tbl2.Inlines.Add(r2);
                                                        }
                                                        else if (PlanetHouses[PlanetIndex] == cSilver_Pari_2[(int)PlanetIndex])
                                                        {
                                                            label = "]";
                                                            r2 = new Run(label);
                                                            r2.FontSize = scaledFontSize * 0.5;
                                                            r2.FontFamily = new FontFamily("LeoPalmSymbol");
                                                            tbl2.Inlines.Add(r2);
                                                        }
                                                    }
                                                    tbl2.HorizontalAlignment = HorizontalAlignment.Left;
                                                    tbl2.VerticalAlignment = VerticalAlignment.Top;
                                                    tbl2.TextAlignment = TextAlignment.Center;
                                                    tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                    Grid.SetRow(tbl2, 0);
                                                    Grid.SetColumn(tbl2, 2);
                                                    gdh.Children.Add(tbl2);
                                                }
                                                if (ShowPlanets)
                                                {
                                                    tbl2 = new TextBlock();
                                                    Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[PlanetIndex], 30), out label);
                                                    r = new Run(label);
                                                    r.FontSize = CurrentFontSize * 0.6;
                                                    r.FontFamily = ChartFonts.TextFamily25;
                                                    tbl2.Inlines.Add(r);
                                                    tbl2.HorizontalAlignment = HorizontalAlignment.Left;
                                                    tbl2.VerticalAlignment = VerticalAlignment.Bottom;
                                                    tbl2.TextAlignment = TextAlignment.Center;
                                                    tbl2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                    Grid.SetRow(tbl2, 1);
                                                    Grid.SetColumn(tbl2, 2);
                                                    gdh.Children.Add(tbl2);
                                                }
                                                tbl.TextAlignment = TextAlignment.Left;
                                                tbl.HorizontalAlignment = HorizontalAlignment.Left;
                                                tbl.VerticalAlignment = VerticalAlignment.Center;
                                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                Grid.SetRow(tbl, 0); Grid.SetRowSpan(tbl, 2);
                                                Grid.SetColumn(tbl, 0);
                                                gdh.Children.Add(tbl);

                                                StackPanel sp = new StackPanel();
                                                sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                                                if (characterrows.Length > AltCounter && Convert.ToDouble(characterrows[AltCounter]["Width"]) != 0)
                                                {
                                                    if (double.NaN.CompareTo(Convert.ToDouble(characterrows[AltCounter]["Width"])) != 0)
                                                    {
                                                        sp.Width = Convert.ToDouble(characterrows[AltCounter]["Width"]) * M;
                                                    }
                                                }
                                                StackPanel sp2 = new StackPanel();
                                                if (characterrows.Length > AltCounter)
                                                {
                                                    SetStackAlignment(characterrows[AltCounter]["Align"].ToString(), ref sp2);
                                                }
                                                sp2.Children.Add(gdh);
                                                sp.Children.Add(sp2);
                                                Canvas.SetLeft(sp, posX);
                                                Canvas.SetTop(sp, posY);
                                                ChartCanvas.Children.Add(sp);
                                            }
                                            else
                                            {
                                                if (characterrows.Length > 0)
                                                {
                                                    ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref tbl);
                                                }
                                                else
                                                {
                                                    tbl.TextAlignment = TextAlignment.Center;
                                                }
                                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetIndex]);
                                                Canvas.SetLeft(tbl, posX);
                                                Canvas.SetTop(tbl, posY);
                                                ChartCanvas.Children.Add(tbl);
                                            }
                                            // AltCounter moves on only for planets actually drawn,
                                            // so each planet in the house takes the next row.
                                            AltCounter++;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-planet modes in the default layouts draw the house number in
                                // the slot of house AspectCode, counted on from PlanetHouses[0]
                                // and wrapped into 1 to 12. sp is the Population value tried, from
                                // 2 up to 14.
                                var sp = 2;
                                AltCounter = 0;
                                AspectCode = PlanetHouses[0] + HouseIndex;
                                if (AspectCode > 12) AspectCode = AspectCode - 12;
                                do
                                {
                                    characterrows = GlobalState.ChartPopulationTable.Select("HouseNo=" + AspectCode + " and Population=" + sp + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                    if (characterrows.Length != 0)
                                    {
                                        break;
                                    }
                                    sp++;
                                } while (sp < 15);
                                // Only the pass whose wrapped house equals PlanetHouses[0] takes
                                // this branch; that is HouseIndex 0 when PlanetHouses[0] lies in 1
                                // to 12. It first draws BaseLabels[0] in row 0 with ColorRampA
                                // entry 0, then sets AltCounter to 1 so the number takes row 1. In
                                // other houses the number takes row 0.
                                if (AspectCode == PlanetHouses[0])
                                {
                                    ed = BaseLabels[0];
                                    label = ed;
                                    posX = 0; posY = 0;
                                    if (characterrows.Length > 0)
                                    {
                                        scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                        if (ChartVariant != 0 && ChartVariant != 11)
                                            CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                        var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                        posX = Convert.ToInt32(pLoc[0]);
                                        posY = Convert.ToInt32(pLoc[1]);
                                    }

                                    // PlanetIndex is 0 on this path, so these positions are
                                    // written to row 0 of PlanetPositions.
                                    PlanetPositions[PlanetIndex, 0] = posX;
                                    PlanetPositions[PlanetIndex, 1] = posY;
                                    TextBlock textBlock = new TextBlock();
                                    textBlock.Uid = Convert.ToString(HouseIndex);
                                    textBlock.Text = ed;
                                    textBlock.FontFamily = ChartFonts.TextFamily10;
                                    textBlock.FontSize = scaledFontSize;
                                    if (characterrows.Length > 0)
                                    {
                                        ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref textBlock);
                                    }
                                    else
                                    {
                                        textBlock.TextAlignment = TextAlignment.Center;
                                    }
                                    textBlock.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[0]);
                                    Canvas.SetLeft(textBlock, posX);
                                    Canvas.SetTop(textBlock, posY);
                                    ChartCanvas.Children.Add(textBlock);
                                    AltCounter = 1;
                                }
                                label = Convert.ToString(PlanetHouses[AspectCode]);
                                ed = label;
                                posX = 0; posY = 0;
                                // The number is positioned only when the template has more than
                                // one row; otherwise it stays at 0,0.
                                if (characterrows.Length > 1)
                                {
                                    scaledFontSize = (Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(characterrows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * left_Top);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    var pLoc = CalculatePopulationOffset(Convert.ToInt32(characterrows[AltCounter]["X"]), Convert.ToInt32(characterrows[AltCounter]["Y"]), characterrows[AltCounter]["Align"].ToString(), left_Top, label.Length, OriginX, ScaleY, M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]));
                                    posX = Convert.ToInt32(pLoc[0]);
                                    posY = Convert.ToInt32(pLoc[1]);
                                }
                                PlanetPositions[PlanetIndex, 0] = posX;
                                PlanetPositions[PlanetIndex, 1] = posY;
                                tbl = new TextBlock();
                                tbl.Uid = Convert.ToString(HouseIndex);
                                tbl.Text = ed;

                                tbl.FontWeight = FontWeights.Bold;
                                tbl.FontFamily = ChartFonts.TextFamily10;
                                tbl.FontSize = scaledFontSize;
                                if (characterrows.Length > 0)
                                {
                                    ApplyTextLayout(characterrows[AltCounter]["Align"].ToString(), M, n, Convert.ToDouble(characterrows[AltCounter]["Width"]), Convert.ToDouble(characterrows[AltCounter]["Height"]), Convert.ToInt32(characterrows[AltCounter]["Angle"]), ref tbl);
                                }
                                else
                                {
                                    tbl.TextAlignment = TextAlignment.Center;
                                }
                                // The colour is ColorRampA at the wrapped house number.
                                tbl.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[AspectCode]);
                                Canvas.SetLeft(tbl, posX);
                                Canvas.SetTop(tbl, posY);
                                ChartCanvas.Children.Add(tbl);

                                AltCounter++;
                            }
                        }
                        // The per-house counters advance together: CenterY and CuspHouse each wrap
                        // from 13 back to 1.
                        CenterY++;
                        if (CenterY > 12)
                        {
                            CenterY = CenterY - 12;
                        }
                        CuspHouse++;
                        if (CuspHouse > 12)
                        {
                            CuspHouse = CuspHouse - 12;
                        }
                        // In mode 62 the next sign is the HouseSequence entry for the next house,
                        // so pass HouseIndex k uses HouseSequence[k + 1]. Past the end of
                        // HouseSequence, CurrentSign becomes 0. Other modes keep CurrentSign equal
                        // to CenterY.
                        if (ChartMode == 62)
                        {
                            if ((HouseIndex + 2) < HouseSequence.Length)
                                CurrentSign = HouseSequence[HouseIndex + 2];
                            else CurrentSign = 0;
                        }
                        else
                        {
                            CurrentSign = CenterY;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The message is the exception text followed directly by the method tag, with no
                // separator. The exception is not rethrown.
                MessageBox.Show(ex.Message + "PlotPopulation()");
            }
        }
    }
}

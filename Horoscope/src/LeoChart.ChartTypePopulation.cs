/*
 * Draws the house and planet labels for one chart design onto a new WPF Canvas, then adds that
 * canvas to aiti. PlotPopulationForDesign2 loads the chart arrays and labels for the requested
 * chart type and scales the origin and font sizes by the given factors. It then walks the 12
 * houses. For each house it counts the planets there, fetches layout rows from
 * GlobalState.CuspPopTable by house, population and language code, and turns each row into a
 * TextBlock placed through CalculatePopulationOffset and ApplyTextLayout. The method reads and
 * rewrites shared LeoChart fields such as OriginX/OriginY, ChartStyleNo, DisplayLabels,
 * HouseTextPositions and PlanetTextPositions. The caption accessors at the end store caption text
 * and redraw the frame.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Data;
using DallaRa;
using System.Drawing;
using System.Resources;
using System.Windows.Markup;
using System.Windows.Media.Animation;



namespace Horoscope
{
    partial class LeoChart
    {
        /// <summary>
        /// factorx and factory scale the design horizontally and vertically. actw and acth place
        /// the new canvas inside aiti, and lngWidthFst and lngHeightFst give its size. ChartSize
        /// caps the scale used for label placement. The label layout depends on ChartStyleNo and on
        /// the chart type: style 1, 4 or 5 draws a house number plus planets, style 6 draws planets
        /// plus one closing label, and the remaining styles draw planets or, for chart types 70 and
        /// above except 81 and 82, a sign number.
        /// </summary>
        private void PlotPopulationForDesign2(byte chartType, double factorx, double factory, string chartfontName, double actw, double acth, double lngWidthFst, double lngHeightFst, double ChartSize)
        {
            // Holds the chart type code as it stands after LoadChartArray returns.
            byte chartClr;
            double baseScaleX = OriginX;
            double baseAisk = OriginY;
            try
            {
                ChartTypeCode = chartType;
                // LoadChartArray runs with ChartTypeCode set to the requested chart type, and
                // LoadChartLabels runs after it. Its result is read back from ChartTypeCode, so the value
                // in ChartTypeCode after this point is the one the rest of the method uses.
                LoadChartArray();
                chartClr = ChartTypeCode;
                ChartTypeCode = chartClr;
                LoadChartLabels();

                // Holds every label drawn by this call. It is only attached to aiti after the
                // whole house loop has finished.
                Canvas c = new Canvas();
                // Math.Abs keeps the canvas size positive even when the caller passes a negative
                // extent.
                c.Width = Math.Abs(lngWidthFst);
                c.Height = Math.Abs(lngHeightFst);
                Canvas.SetLeft(c, actw);
                Canvas.SetTop(c, acth);

                DataRow[] D_data;
                // Per-row scale passed to CalculatePopulationOffset. It is recomputed from each
                // layout row's FontSize before that row is used.
                double scale1 = 0;
                // ChartSize is divided by DesignChartHeight, and the result caps the layout scale. For example,
                // with ChartSize 600, DesignChartHeight 400 and factorx 2, scale becomes 1.5.
                ChartSize = ChartSize / DesignChartHeight;
                double scale = factorx;
                if (factorx > ChartSize)
                {
                    scale = ChartSize;
                }

                // These lines overwrite the fields OriginX and OriginY for this call, and their
                // earlier values are put back when the method ends.
                OriginX = DesignOffsetX + OriginX * factorx;
                OriginY = DesignOffsetY + OriginY * factory;

                string tx;
                // total and temp5 receive the left and top coordinates of the current label. They
                // are reset to 0 before each label, so a label with no layout row lands at the
                // canvas origin.
                int total = 0;
                int temp5 = 0;
                // Receives the array returned by CalculatePopulationOffset. Entries 0 and 1 become
                // the label's left and top.
                double[] position = null;
                // Text whose length is passed to CalculatePopulationOffset, so the offset can
                // account for the width of the label being placed.
                string labelText = "";
                // PlanetTextPositions is indexed by the planet slot PlanetNo and has 13 rows, so slot 0 as well as
                // slots 1 to 12 fit. HouseTextPositions is indexed by house, 0 to 11.
                PlanetTextPositions = new int[13, 2];
                HouseTextPositions = new int[12, 2];

                // Font scaling follows the larger of the two factors, pulled halfway toward 0.7.
                // For example, factorx 1.3 and factory 1.0 give (1.3 + 0.7) / 2 = 1.0.
                double fontScale = factorx;
                if (factory > factorx)
                {
                    fontScale = factory;
                }
                fontScale = (fontScale + 0.7) / 2;

                // Default size for the main label run, used whenever no layout row is found. The
                // product with fontScale is truncated to a whole number.
                double fontsize = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;
                // Default size for house labels and for the small prefix run. For example,
                // TextSize10 20 with ChartVariant 3 drops to 15, FontSizeOffset 1 makes it 16, and
                // fontScale 1.0 leaves it at 16.
                CurrentFontSize = (int)ChartFonts.TextSize10;
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    CurrentFontSize = (int)(ChartFonts.TextSize10 - 5);
                }
                CurrentFontSize += FontSizeOffset;
                CurrentFontSize = (int)(CurrentFontSize * fontScale);
                fontsize = (int)(fontsize * fontScale);

                // LastPlanetNo is the highest planet slot scanned in PlanetSignCodes. The package type and chart type
                // decide whether 9, 10 or 12 slots are counted.
                if (DallaRa.GlobalFunction.gPackageType == 3)
                    LastPlanetNo = 10;
                else if (ChartTypeCode == 81 || DallaRa.GlobalFunction.OptUNP)
                    LastPlanetNo = 12;
                else if (ChartTypeCode == 82)
                    LastPlanetNo = 10;
                else
                    LastPlanetNo = 9;

                // Takes a fresh copy of the 13 base labels. Chart types 81 and 82 overwrite
                // entries of DisplayLabels further down, so this resets them on every call.
                for (HouseIndex = 0; HouseIndex < 13; HouseIndex++)
                {
                    DisplayLabels[HouseIndex] = BaseLabels[HouseIndex];
                }

                // For package type 3, slot 10 shows the first segment of the expanded
                // AstroMunthaNm resource, and that text is also kept in AscendantName. Otherwise
                // slot 10 gets the base label again.
                if (DallaRa.GlobalFunction.gPackageType == 3)
                {
                    AscendantName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroMunthaNm"), ref LanguageResources)[0];
                    DisplayLabels[10] = AscendantName;
                }
                else
                    DisplayLabels[10] = BaseLabels[10];

                // ChartStyleNo is saved here and put back after the loop. Mode 2 is drawn the same way as
                // mode 1, and ActiveStyleCode holds the mode the loop branches on.
                byte t_groupnobk = ChartStyleNo;
                if (ChartStyleNo == 2)
                    ChartStyleNo = 1;
                ActiveStyleCode = ChartStyleNo;
                // HouseSign is the sign or house shown in the first position. Chart type 62 takes it
                // from HouseSequence, and other types take it from PlanetSignCodes[0]. CenterY advances from
                // this value by one for each house, wrapping after 12.
                if (ChartTypeCode == 62)
                    HouseSign = HouseSequence[1];
                else
                    HouseSign = PlanetSignCodes[0];

                // CenterY, RunningSign and HouseSign all advance by one house at the end of each
                // loop pass. CenterY is the sign whose planets are collected, and RunningSign is
                // the value matched against HouseSequence for chart type 62.
                CenterY = HouseSign;
                AltCounter = 0;
                Cursor = 0;
                RunningSign = HouseSequence[1];
                TextBlock x;
                // t5 is never changed in this method, so every CuspPopTable lookup below asks for
                // LanguageCode 0.
                byte t5 = 0;
                // One pass is made for each of the 12 chart houses. PopulationBase is the number of planets
                // the house holds, and it picks the layout row set for that population.
                for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                {
                    // The count starts at zero for every house.
                    PopulationBase = 0;
                    // Chart types 70 and above, except 81 and 82, do not count planets and always
                    // ask for the two-label layout.
                    if (ChartTypeCode >= 70 && ChartTypeCode != 81 && ChartTypeCode != 82)
                    {
                        PopulationBase = 2;
                    }
                    else
                    {
                        // Chart type 62 counts slots 1 to LastPlanetNo whose sign equals CenterY.
                        // Styles 2 and 3 also count slot 0.
                        if (ChartTypeCode == 62)
                        {
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    PopulationBase++;
                                }
                            }
                        }
                        else if (ActiveStyleCode == 2 || ActiveStyleCode == 3)
                        {
                            for (PlanetNo = 0; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    PopulationBase++;
                                }
                            }
                        }
                        else
                        {
                            // Outside chart type 62, HouseSign equals CenterY on each pass, so
                            // this counts the same planets the drawing loop later matches.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == HouseSign)
                                {
                                    PopulationBase++;
                                }
                            }
                        }
                    }
                    // PlanetNo serves as the population offset for the search loops below. The
                    // per-planet loops reset it again before they use it as a slot number.
                    PlanetNo = 0;
                    if (ActiveStyleCode == 1 || ActiveStyleCode == 4 || ActiveStyleCode == 5)
                    {
                        // One extra row is needed because row 0 carries the house number. For
                        // example, a house with two planets asks for population 3.
                        PopulationBase = PopulationBase + 1;
                        do
                        {
                            // Asks for the exact population first. If no row exists it tries the
                            // next larger population, up to 15 attempts. DataTable.Select returns
                            // an empty array when nothing matches, and in that case labels fall
                            // back to position 0,0 and centred text. Sorting by PopulationNo keeps
                            // the rows in label order.
                            D_data = GlobalState.CuspPopTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + t5, "PopulationNo ASC");
                            if (D_data.Length != 0)
                                break;
                            PlanetNo++;
                        } while (PlanetNo < 15);

                        // NumberLabels and ColorRampB are indexed from 0, while HouseSign is 1-based, hence the
                        // - 1.
                        labelText = NumberLabels[HouseSign - 1];
                        total = 0;
                        temp5 = 0;

                        if (D_data.Length > 0)
                        {
                            // A row FontSize of 12 with scale 1.5 gives scale1 = 1.2 * 1.5 = 1.8.
                            scale1 = (Convert.ToDouble(D_data[0]["FontSize"]) / 10) * scale;

                            // The row's FontSize is added to the base size before scaling. For
                            // example, row 2 plus base 16 with fontScale 1.0 gives 18.
                            fontsize = (Convert.ToInt32(D_data[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;
                            CurrentFontSize = Convert.ToInt32((Convert.ToInt32(D_data[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale);

                            // Variants other than 0 and 11 shrink the house label to 80 percent,
                            // for example 20 becomes 16.
                            if (ChartVariant != 0 && ChartVariant != 11)
                            {
                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                            }
                            // The arguments are the row's design coordinates and alignment, the
                            // row scale, the label length, the already-scaled origin, both factors
                            // and the row width. Row 0 places the house number.
                            position = CalculatePopulationOffset(Convert.ToInt32(D_data[0]["X"]), Convert.ToInt32(D_data[0]["Y"]), D_data[0]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[0]["Width"]));
                            total = Convert.ToInt32(position[0]);
                            temp5 = Convert.ToInt32(position[1]);
                        }

                        // Stores the top-left of each house label in HouseTextPositions, and of each planet
                        // label in PlanetTextPositions, so other code can reuse these positions.
                        HouseTextPositions[HouseIndex, 0] = total;
                        HouseTextPositions[HouseIndex, 1] = temp5;

                        x = new TextBlock();
                        x.Uid = "tx" + HouseIndex;
                        x.Text = NumberLabels[HouseSign - 1].ToString();
                        if (D_data.Length > 0)
                        {
                            // ApplyTextLayout receives the TextBlock by reference and applies the
                            // row's alignment, width, height and angle to it.
                            ApplyTextLayout(D_data[0]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[0]["Width"]), Convert.ToDouble(D_data[0]["Height"]), Convert.ToInt32(D_data[0]["Angle"]), ref x);
                        }
                        else
                            x.TextAlignment = TextAlignment.Center;

                        // The colour comes from the sign. For example, HouseSign 5 uses
                        // ColorRampB[4].
                        x.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[HouseSign - 1]);
                        x.FontFamily = ChartFonts.TextFamily25;
                        x.FontSize = CurrentFontSize;
                        Canvas.SetLeft(x, total);
                        Canvas.SetTop(x, temp5);
                        c.Children.Add(x);

                        // For chart types 70 and above except 81 and 82, this style draws only the
                        // house number.
                        if (ChartTypeCode >= 70 && ChartTypeCode != 81 && ChartTypeCode != 82)
                        {
                        }
                        else
                        {
                            AltCounter = 0;

                            // AltCounter is increased before a row is read, so the first planet
                            // uses row 1 and the house number keeps row 0.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    AltCounter = AltCounter + 1;

                                    if (ChartTypeCode == 81)
                                    {
                                        // ArudhaNames is read from index 0 for slot 1, while aior
                                        // is indexed by the slot number itself.
                                        DisplayLabels[PlanetNo] = ArudhaNames[PlanetNo - 1];
                                    }
                                    else if (ChartTypeCode == 82)
                                    {
                                        DisplayLabels[PlanetNo] = aior[PlanetNo];
                                    }

                                    tx = "";
                                    // Chart type 65 prefixes a sign marker: GetPlanetSign2
                                    // returning 0 adds "-", returning 2 adds "+", and any other
                                    // value adds nothing.
                                    if (ChartTypeCode == 65)
                                    {
                                        AspectCode = GetPlanetSign2(PlanetNo);
                                        if (AspectCode == 0)
                                        {
                                            tx += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            tx += "+";
                                        }
                                    }

                                    labelText = DisplayLabels[PlanetNo];
                                    total = 0;
                                    temp5 = 0;

                                    if (D_data.Length > 0)
                                    {
                                        scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                        fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;
                                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale);

                                        if (ChartVariant != 0 && ChartVariant != 11)
                                        {
                                            CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                        }
                                        position = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                        total = Convert.ToInt32(position[0]);
                                        temp5 = Convert.ToInt32(position[1]);
                                    }

                                    // Records where this planet's label was placed, keyed by slot
                                    // number. A slot that is not drawn keeps the zero from the
                                    // fresh array.
                                    PlanetTextPositions[PlanetNo, 0] = total;
                                    PlanetTextPositions[PlanetNo, 1] = temp5;

                                    x = new TextBlock();
                                    // Planet labels get the bare house index as Uid, while house
                                    // labels get the "tx" prefix, so the two kinds can be told
                                    // apart among the canvas children.
                                    x.Uid = HouseIndex.ToString();

                                    // The first run holds the marker prefix in the smaller
                                    // TextFamily25 size, centred on the baseline. The second run
                                    // holds the planet label in TextFamily10 at fontsize.
                                    Run normalRun = new Run(tx);
                                    normalRun.FontSize = (double)(CurrentFontSize - 3);
                                    normalRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    normalRun.FontFamily = ChartFonts.TextFamily25;
                                    x.Inlines.Add(normalRun);

                                    normalRun = new Run(DisplayLabels[PlanetNo]);
                                    normalRun.FontSize = fontsize;
                                    normalRun.FontFamily = ChartFonts.TextFamily10;

                                    x.Inlines.Add(normalRun);

                                    if (D_data.Length > 0)
                                    {
                                        ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                    }
                                    else
                                        x.TextAlignment = TextAlignment.Center;

                                    // Planet labels are coloured by slot number from ColorRampA.
                                    x.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                    Canvas.SetLeft(x, total);
                                    Canvas.SetTop(x, temp5);
                                    c.Children.Add(x);
                                }
                            }
                        }
                    }

                    else if (ActiveStyleCode == 6)
                    {

                        // PlanetNo is still 0 here, so the search starts at the exact planet count
                        // with no house-number row added.
                        do
                        {
                            D_data = GlobalState.CuspPopTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + t5, "PopulationNo ASC");
                            if (D_data.Length != 0)
                                break;
                            PlanetNo++;
                        } while (PlanetNo < 15);

                        if (ChartTypeCode >= 70 && ChartTypeCode != 81 && ChartTypeCode != 82)
                        {

                        }
                        else
                        {
                            // This style draws no house number, so rows are used from 0.
                            // AltCounter is increased only after each planet label.
                            AltCounter = 0;

                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    if (ChartTypeCode == 81)
                                    {
                                        DisplayLabels[PlanetNo] = ArudhaNames[PlanetNo - 1];
                                    }
                                    else if (ChartTypeCode == 82)
                                    {
                                        DisplayLabels[PlanetNo] = aior[PlanetNo];
                                    }

                                    tx = "";
                                    if (ChartTypeCode == 65)
                                    {
                                        AspectCode = GetPlanetSign2(PlanetNo);
                                        if (AspectCode == 0)
                                        {
                                            tx += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            tx += "+";
                                        }
                                    }

                                    labelText = DisplayLabels[PlanetNo];
                                    total = 0;
                                    temp5 = 0;

                                    if (D_data.Length > 0)
                                    {
                                        scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                        fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;
                                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale);

                                        if (ChartVariant != 0 && ChartVariant != 11)
                                        {
                                            CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                        }
                                        position = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                        total = Convert.ToInt32(position[0]);
                                        temp5 = Convert.ToInt32(position[1]);
                                    }

                                    PlanetTextPositions[PlanetNo, 0] = total;
                                    PlanetTextPositions[PlanetNo, 1] = temp5;

                                    x = new TextBlock();
                                    x.Uid = HouseIndex.ToString();

                                    Run normalRun = new Run(tx);
                                    normalRun.FontSize = (double)(CurrentFontSize - 3);
                                    normalRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    normalRun.FontFamily = ChartFonts.TextFamily25;
                                    x.Inlines.Add(normalRun);

                                    normalRun = new Run(DisplayLabels[PlanetNo]);
                                    normalRun.FontSize = fontsize;
                                    normalRun.FontFamily = ChartFonts.TextFamily10;

                                    x.Inlines.Add(normalRun);

                                    if (D_data.Length > 0)
                                    {
                                        ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                    }
                                    else
                                        x.TextAlignment = TextAlignment.Center;

                                    x.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                    Canvas.SetLeft(x, total);
                                    Canvas.SetTop(x, temp5);
                                    c.Children.Add(x);
                                    AltCounter++;
                                }
                            }
                        }


                        // After the last house, one extra label is drawn from layout house 13 with
                        // population 1, showing the short aspect name for PlanetSignCodes[0].
                        if ((HouseIndex + 1) == 12)
                        {
                            PopulationBase = 1;
                            PlanetNo = 0;
                            do
                            {
                                // House 13 is a layout entry used only for this closing label. The
                                // search starts at population 1.
                                D_data = GlobalState.CuspPopTable.Select("HouseNo=13 and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + t5, "PopulationNo ASC");
                                if (D_data.Length != 0)
                                    break;
                                PlanetNo++;
                            } while (PlanetNo < 15);

                            AltCounter = 0;
                            // Chart type 62 uses PlanetSignCodes[0] directly as the index, and other types
                            // use it as 1-based.
                            if (ChartTypeCode == 62)
                                AspectCode = PlanetSignCodes[0];
                            else
                                AspectCode = PlanetSignCodes[0] - 1;

                            // The short name is chosen by AspectCode. For example, outside chart
                            // type 62, PlanetSignCodes[0] of 4 reads AspectNamesShort[3].
                            labelText = AspectNamesShort[AspectCode];

                            total = 0;
                            temp5 = 0;

                            if (D_data.Length > 0)
                            {
                                scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;

                                position = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                total = Convert.ToInt32(position[0]);
                                temp5 = Convert.ToInt32(position[1]);
                            }

                            // In style 6 this is the only write to HouseTextPositions, so only
                            // entry 11 receives a position and the other entries stay 0.
                            HouseTextPositions[HouseIndex, 0] = total;
                            HouseTextPositions[HouseIndex, 1] = temp5;

                            x = new TextBlock();
                            x.Uid = "tx" + HouseIndex;
                            x.Text = labelText;

                            if (D_data.Length > 0)
                            {
                                ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                            }
                            else
                                x.TextAlignment = TextAlignment.Center;

                            // The closing label is coloured by AspectCode and sized with fontsize
                            // in TextFamily10, not with CurrentFontSize.
                            x.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[AspectCode]);
                            x.FontFamily = ChartFonts.TextFamily10;
                            x.FontSize = fontsize;
                            Canvas.SetLeft(x, total);
                            Canvas.SetTop(x, temp5);
                            c.Children.Add(x);

                        }
                    }

                    else
                    {
                        // PlanetNo again serves as the population offset for the chart type 62
                        // search that follows.
                        PlanetNo = 0;

                        if (ChartTypeCode < 70 || ChartTypeCode == 81 || ChartTypeCode == 82)
                        {
                            AltCounter = 0;

                            // Chart type 62 counts how many HouseSequence entries equal RunningSign and
                            // draws one aios label for each match. Those labels use the rows at
                            // the start of the layout set, and AltCounter carries on from there
                            // into the planet labels.
                            if (ChartTypeCode == 62)
                            {
                                // TopPadding is used here only as a counter over HouseSequence
                                // slots 1 to 12. For example, if RunningSign appears twice,
                                // PopulationBase grows by 2.
                                for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                {
                                    if (RunningSign == HouseSequence[TopPadding])
                                    {
                                        PopulationBase = PopulationBase + 1;
                                    }
                                }

                                do
                                {
                                    // This search is keyed by RunningSign, not by HouseIndex, so
                                    // the layout follows the value being shown.
                                    D_data = GlobalState.CuspPopTable.Select("HouseNo=" + RunningSign + " and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + t5, "PopulationNo ASC");
                                    if (D_data.Length != 0) break;
                                    PlanetNo++;
                                } while (PlanetNo < 15);

                                for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                {
                                    if (RunningSign == HouseSequence[TopPadding])
                                    {
                                        Cursor = Cursor + 1;
                                        if (aipu == 0 || aipu == 5 || aipu == 6)
                                        {
                                            // aios is read from index 0 for HouseSequence slot 1.
                                            tx = aios[TopPadding - 1];
                                        }
                                        else
                                        {
                                            tx = aios[TopPadding - 1];
                                        }

                                        labelText = tx;
                                        total = 0;
                                        temp5 = 0;

                                        if (D_data.Length > 0)
                                        {
                                            scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                            fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;
                                            CurrentFontSize = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale);

                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                            position = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                            total = Convert.ToInt32(position[0]);
                                            temp5 = Convert.ToInt32(position[1]);
                                        }

                                        HouseTextPositions[HouseIndex, 0] = total;
                                        HouseTextPositions[HouseIndex, 1] = temp5;

                                        x = new TextBlock();
                                        x.Uid = "tx" + HouseIndex;
                                        x.Text = tx;

                                        if (D_data.Length > 0)
                                        {
                                            ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                        }
                                        else
                                            x.TextAlignment = TextAlignment.Center;

                                        // These labels are coloured from ColorRampA by the shown
                                        // value. They use the house-label Uid form "tx" plus the
                                        // index.
                                        x.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[HouseSign - 1]);
                                        x.FontFamily = ChartFonts.TextFamily25;
                                        x.FontSize = (double)CurrentFontSize;
                                        Canvas.SetLeft(x, total);
                                        Canvas.SetTop(x, temp5);
                                        c.Children.Add(x);
                                        AltCounter++;
                                    }
                                }
                            }

                            // The planet labels use a second search keyed by CenterY, and its
                            // result replaces D_data. Rows are read from that set starting at the
                            // current AltCounter, which is above 0 after chart type 62 has drawn
                            // aios labels.
                            int popOffset = 0;
                            do
                            {
                                // Tries populations from PopulationBase upward, up to 15 attempts,
                                // the same way as the other searches.
                                D_data = GlobalState.CuspPopTable.Select("HouseNo=" + CenterY + " and Population=" + (PopulationBase + popOffset) + " and LanguageCode=" + t5, "PopulationNo ASC");
                                if (D_data.Length != 0)
                                    break;
                                popOffset++;
                            } while (popOffset < 15);

                            // Slot 0 is included here. Chart type 62 skips it, and chart types 81
                            // and 82 never relabel it, since ArudhaNames and aior have no entry for it.
                            for (PlanetNo = 0; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (ChartTypeCode == 62 && PlanetNo == 0)
                                {
                                    PlanetNo++;
                                }
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    if (ChartTypeCode == 81 && PlanetNo != 0)
                                    {
                                        DisplayLabels[PlanetNo] = ArudhaNames[PlanetNo - 1];
                                    }
                                    else if (ChartTypeCode == 82 && PlanetNo != 0)
                                    {
                                        DisplayLabels[PlanetNo] = aior[PlanetNo];
                                    }

                                    tx = "";
                                    if (ChartTypeCode == 65)
                                    {
                                        AspectCode = GetPlanetSign2(PlanetNo);
                                        if (AspectCode == 0)
                                        {
                                            tx += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            tx += "+";
                                        }
                                    }

                                    // Slot 0 is drawn with its base label from DisplayLabels, with
                                    // no relabelling.
                                    labelText = DisplayLabels[PlanetNo];
                                    total = 0;
                                    temp5 = 0;

                                    if (D_data.Length > 0)
                                    {
                                        scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                        fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;
                                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale);

                                        if (ChartVariant != 0 && ChartVariant != 11)
                                        {
                                            CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                        }
                                        position = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                        total = Convert.ToInt32(position[0]);
                                        temp5 = Convert.ToInt32(position[1]);
                                    }

                                    PlanetTextPositions[PlanetNo, 0] = total;
                                    PlanetTextPositions[PlanetNo, 1] = temp5;

                                    x = new TextBlock();
                                    x.Uid = HouseIndex.ToString();

                                    Run normalRun = new Run(tx);
                                    normalRun.FontSize = (double)(CurrentFontSize - 3);
                                    normalRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    normalRun.FontFamily = ChartFonts.TextFamily25;
                                    x.Inlines.Add(normalRun);

                                    normalRun = new Run(DisplayLabels[PlanetNo]);
                                    normalRun.FontSize = fontsize;
                                    normalRun.FontFamily = ChartFonts.TextFamily10;

                                    x.Inlines.Add(normalRun);

                                    if (D_data.Length > 0)
                                    {
                                        ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                    }
                                    else
                                        x.TextAlignment = TextAlignment.Center;

                                    x.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                    Canvas.SetLeft(x, total);
                                    Canvas.SetTop(x, temp5);
                                    c.Children.Add(x);
                                    // Each drawn planet moves to the next layout row.
                                    AltCounter++;
                                }
                            }
                        }
                        else
                        {
                            // Chart types 70 and above, except 81 and 82, draw the sign number of
                            // each house, starting the search at population 2. The house index is
                            // rotated from PlanetSignCodes[0] and wrapped into 1 to 12. For example, PlanetSignCodes[0]
                            // 11 with HouseIndex 3 gives 14, which wraps to 2.
                            int popNo = 2;
                            AspectCode = PlanetSignCodes[0] + HouseIndex;
                            if (AspectCode > 12)
                            {
                                AspectCode = AspectCode - 12;
                            }

                            do
                            {
                                // Searches the layout of the rotated house from population 2
                                // upward.
                                D_data = GlobalState.CuspPopTable.Select("HouseNo=" + AspectCode + " and Population=" + popNo + " and LanguageCode=" + t5, "PopulationNo ASC");
                                if (D_data.Length != 0)
                                    break;
                                popNo++;
                            } while (popNo < 15);

                            // Row numbering restarts at 0 for each house in this branch.
                            AltCounter = 0;

                            // The house holding PlanetSignCodes[0] also shows BaseLabels[0] first. It takes
                            // row 0, which moves the number onto the next row.
                            if (AspectCode == PlanetSignCodes[0])
                            {
                                tx = BaseLabels[0];
                                labelText = tx;

                                total = 0;
                                temp5 = 0;

                                if (D_data.Length > 0)
                                {
                                    scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                    fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale);

                                    if (ChartVariant != 0 && ChartVariant != 11)
                                    {
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    }
                                    position = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                    total = Convert.ToInt32(position[0]);
                                    temp5 = Convert.ToInt32(position[1]);
                                }

                                // PlanetNo stays 0 in this branch, so both labels here write into
                                // PlanetTextPositions row 0, which ends up holding the last label
                                // drawn.
                                PlanetTextPositions[PlanetNo, 0] = total;
                                PlanetTextPositions[PlanetNo, 1] = temp5;

                                TextBlock textBlock = new TextBlock();
                                textBlock.Uid = HouseIndex.ToString();
                                textBlock.Text = tx;
                                // This label uses TextFamily10 at fontsize and ColorRampA[0], with
                                // normal weight.
                                textBlock.FontFamily = ChartFonts.TextFamily10;
                                textBlock.FontSize = fontsize;

                                if (D_data.Length > 0)
                                {
                                    ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref textBlock);
                                }
                                else
                                    textBlock.TextAlignment = TextAlignment.Center;

                                textBlock.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[0]);
                                Canvas.SetLeft(textBlock, total);
                                Canvas.SetTop(textBlock, temp5);
                                c.Children.Add(textBlock);
                                AltCounter++;
                            }

                            // The bold number shown is PlanetSignCodes at the rotated house index.
                            tx = PlanetSignCodes[AspectCode].ToString();
                            labelText = tx;

                            total = 0;
                            temp5 = 0;

                            if (D_data.Length > 0)
                            {
                                scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale;
                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * fontScale);

                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }
                                position = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, labelText.Length, OriginX, OriginY, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                total = Convert.ToInt32(position[0]);
                                temp5 = Convert.ToInt32(position[1]);
                            }

                            PlanetTextPositions[PlanetNo, 0] = total;
                            PlanetTextPositions[PlanetNo, 1] = temp5;

                            x = new TextBlock();
                            x.Uid = HouseIndex.ToString();
                            x.Text = tx;
                            // The number is bold, in TextFamily10 at fontsize, and coloured from
                            // ColorRampA by the rotated house index.
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = ChartFonts.TextFamily10;
                            x.FontSize = fontsize;

                            if (D_data.Length > 0)
                            {
                                ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                            }
                            else
                                x.TextAlignment = TextAlignment.Center;

                            x.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[AspectCode]);
                            Canvas.SetLeft(x, total);
                            Canvas.SetTop(x, temp5);
                            c.Children.Add(x);
                            AltCounter++;
                        }

                    }
                    // Wraps after 12. For example, CenterY 12 becomes 13 and then 1.
                    CenterY = CenterY + 1;
                    if (CenterY > 12)
                    {
                        CenterY = CenterY - 12;
                    }
                    // RunningSign advances and wraps in the same way, from 12 back to 1.
                    RunningSign = RunningSign + 1;
                    if (RunningSign > 12)
                    {
                        RunningSign = RunningSign - 12;
                    }
                    // Chart type 62 reads the next shown value from HouseSequence. Past the end it
                    // uses 0, and HouseSign - 1 would then be out of range for the arrays that use it.
                    if (ChartTypeCode == 62)
                    {
                        if ((HouseIndex + 2) < HouseSequence.Length)
                        {
                            HouseSign = HouseSequence[HouseIndex + 2];
                        }
                        else
                        {
                            HouseSign = 0;
                        }
                    }
                    else
                    {
                        // For all other chart types, the next house shows the next sign in order.
                        HouseSign = CenterY;
                    }
                }

                // The canvas joins aiti only once all houses have been drawn. An exception before
                // this point leaves it unattached.
                aiti.Children.Add(c);

                // Restores the ChartStyleNo value from before mode 2 was folded into mode 1.
                ChartStyleNo = t_groupnobk;


            }
            catch (Exception e5)
            {
                // The error text is shown with a method tag and not rethrown, so the caller
                // carries on after the dialog closes.
                MessageBox.Show(e5.Message + "PlotPopulationForDesign_KP()");
            }
            finally
            {
                // Runs even after a failure, so later drawing starts from the unscaled origin and
                // not the one set for this design.
                OriginX = baseScaleX;
                OriginY = baseAisk;
            }
        }

        /// <summary>
        /// Returns the caption as last stored by SetCaption or by other code that writes Caption.
        /// </summary>
        public string GetCaption()
        {
            return Caption;
        }
        /// <summary>
        /// Stores the new caption text, then calls DrawFrameObjects so the frame is redrawn with
        /// it. The caption and the redraw therefore change together.
        /// </summary>
        public void SetCaption(string RPPText)
        {
            this.Caption = RPPText;
            DrawFrameObjects();
        }
    }
}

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
        /// Builds one canvas of labels for a chart of type chartType and appends it to aiti.
        /// factorx and factory scale table coordinates, actw and acth place the canvas, and
        /// lngWidthFst and lngHeightFst size it. Any exception is shown in a message box, not
        /// rethrown, so a failure can leave a partly filled canvas that was never added.
        /// </summary>
        private void PlotPopulationForDesign2(byte chartType, double factorx, double factory, string chartfontName, double actw, double acth, double lngWidthFst, double lngHeightFst, double ChartSize)
        {
            byte chartClr;
            double baseScaleX = ScaleX;
            double baseAisk = aisk;
            try
            {
                aiom = chartType;
                // LoadChartArray runs with aiom set to the requested chart type, and
                // LoadChartLabels runs after it. Its result is read back from aiom, so the value
                // in aiom after this point is the one the rest of the method uses.
                LoadChartArray();
                chartClr = aiom;
                aiom = chartClr;
                LoadChartLabels();

                Canvas c = new Canvas();
                // The width and height are taken as absolute values, so a negative size from the
                // caller still gives a canvas of positive size.
                c.Width = Math.Abs(lngWidthFst);
                c.Height = Math.Abs(lngHeightFst);
                Canvas.SetLeft(c, actw);
                Canvas.SetTop(c, acth);

                DataRow[] D_data;
                double scale1 = 0;
                // ChartSize is divided by aiss, and the result caps the layout scale. For example,
                // with ChartSize 600, aiss 400 and factorx 2, scale becomes 1.5.
                ChartSize = ChartSize / aiss;
                double scale = factorx;
                if (factorx > ChartSize)
                {
                    scale = ChartSize;
                }

                // These lines overwrite the fields ScaleX and aisk for this call, and their
                // earlier values are put back when the method ends.
                ScaleX = aist + ScaleX * factorx;
                aisk = aisu + aisk * factory;

                string tx;
                int total = 0;
                int temp5 = 0;
                double[] clr = null;
                string fntt = "";
                // aips is indexed by the planet slot aipa and has 13 rows, so slot 0 as well as
                // slots 1 to 12 fit. aipt is indexed by house, 0 to 11.
                aips = new int[13, 2];
                aipt = new int[12, 2];

                // The font factor is the larger of the two axis factors, averaged with 0.7 to damp
                // the change. For example, factorx 1.2 and factory 1.5 give (1.5 + 0.7) / 2 = 1.1.
                double fontScale = factorx;
                if (factory > factorx)
                {
                    fontScale = factory;
                }
                fontScale = (fontScale + 0.7) / 2;

                double fontsize = aisf.TextSize10 - GlobalState.BitFieldWidth + aisa;
                aisd = (int)aisf.TextSize10;
                // Chart variants other than 0 and 11 start 5 points smaller. Rows from the layout
                // table later reduce them by a factor of 0.8 instead.
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    aisd = (int)(aisf.TextSize10 - 5);
                }
                aisd += aisa;
                aisd = (int)(aisd * fontScale);
                fontsize = (int)(fontsize * fontScale);

                // aipi is the highest planet slot scanned in aiod. The package type and chart type
                // decide whether 9, 10 or 12 slots are counted.
                if (DallaRa.GlobalFunction.gPackageType == 3)
                    aipi = 10;
                else if (aiom == 81 || DallaRa.GlobalFunction.OptUNP)
                    aipi = 12;
                else if (aiom == 82)
                    aipi = 10;
                else
                    aipi = 9;

                // Takes a fresh copy of the 13 base labels. Chart types 81 and 82 overwrite
                // entries of aion further down, so this resets them on every call.
                for (HouseIndex = 0; HouseIndex < 13; HouseIndex++)
                {
                    aion[HouseIndex] = BaseLabels[HouseIndex];
                }

                if (DallaRa.GlobalFunction.gPackageType == 3)
                {
                    // For package type 3, label 10 is replaced by the first segment of the
                    // expanded "AstroMunthaNm" resource.
                    AscendantName = GlobalState.ExpandTemplateSegments(aisg.GetString("AstroMunthaNm"), ref aisg)[0];
                    aion[10] = AscendantName;
                }
                else
                    aion[10] = BaseLabels[10];

                // airm is saved here and put back after the loop. Mode 2 is drawn the same way as
                // mode 1, and aioh holds the mode the loop branches on.
                byte t_groupnobk = airm;
                if (airm == 2)
                    airm = 1;
                aioh = airm;
                // aipd is the sign or house shown in the first position. Chart type 62 takes it
                // from HouseSequence, and other types take it from aiod[0]. CenterY advances from
                // this value by one for each house, wrapping after 12.
                if (aiom == 62)
                    aipd = HouseSequence[1];
                else
                    aipd = aiod[0];

                CenterY = aipd;
                AltCounter = 0;
                Cursor = 0;
                aipr = HouseSequence[1];
                TextBlock x;
                // t5 is the LanguageCode used in every layout query, and it always stays 0 here.
                byte t5 = 0;
                // One pass is made for each of the 12 chart houses. aipp is the number of planets
                // the house holds, and it picks the layout row set for that population.
                for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                {
                    aipp = 0;
                    // Chart types 70 and above, except 81 and 82, use a fixed population of 2 and
                    // draw no planet labels.
                    if (aiom >= 70 && aiom != 81 && aiom != 82)
                    {
                        aipp = 2;
                    }
                    else
                    {
                        if (aiom == 62)
                        {
                            for (aipa = 1; aipa <= aipi; aipa++)
                            {
                                if (aiod[aipa] == CenterY)
                                {
                                    aipp++;
                                }
                            }
                        }
                        else if (aioh == 2 || aioh == 3)
                        {
                            for (aipa = 0; aipa <= aipi; aipa++)
                            {
                                if (aiod[aipa] == CenterY)
                                {
                                    aipp++;
                                }
                            }
                        }
                        else
                        {
                            for (aipa = 1; aipa <= aipi; aipa++)
                            {
                                if (aiod[aipa] == aipd)
                                {
                                    aipp++;
                                }
                            }
                        }
                    }
                    aipa = 0;
                    // In modes 1, 4 and 5, the population is incremented by one to include the
                    // house label. If no layout rows exist for that population, the next higher
                    // one is tried, up to 14 steps. If none are found, D_data is empty and the
                    // labels fall back to position (0,0) with centred text.
                    if (aioh == 1 || aioh == 4 || aioh == 5)
                    {
                        aipp = aipp + 1;
                        do
                        {
                            D_data = GlobalState.CuspPopTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (aipp + aipa) + " and LanguageCode=" + t5, "PopulationNo ASC");
                            if (D_data.Length != 0)
                                break;
                            aipa++;
                        } while (aipa < 15);

                        // aioo and ColorRampB are indexed from 0, while aipd is 1-based, hence the
                        // - 1.
                        fntt = aioo[aipd - 1];
                        total = 0;
                        temp5 = 0;

                        if (D_data.Length > 0)
                        {
                            // The row's FontSize is read as tenths of the layout scale. For
                            // example, FontSize 12 with scale 1.5 gives 1.8.
                            scale1 = (Convert.ToDouble(D_data[0]["FontSize"]) / 10) * scale;

                            fontsize = (Convert.ToInt32(D_data[0]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;
                            aisd = Convert.ToInt32((Convert.ToInt32(D_data[0]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale);

                            if (ChartVariant != 0 && ChartVariant != 11)
                            {
                                aisd = (int)(aisd * 0.8);
                            }
                            clr = CalculatePopulationOffset(Convert.ToInt32(D_data[0]["X"]), Convert.ToInt32(D_data[0]["Y"]), D_data[0]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[0]["Width"]));
                            total = Convert.ToInt32(clr[0]);
                            temp5 = Convert.ToInt32(clr[1]);
                        }

                        // Stores the top-left of each house label in aipt, and of each planet
                        // label in aips, so other code can reuse these positions.
                        aipt[HouseIndex, 0] = total;
                        aipt[HouseIndex, 1] = temp5;

                        x = new TextBlock();
                        x.Uid = "tx" + HouseIndex;
                        x.Text = aioo[aipd - 1].ToString();
                        if (D_data.Length > 0)
                        {
                            ApplyTextLayout(D_data[0]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[0]["Width"]), Convert.ToDouble(D_data[0]["Height"]), Convert.ToInt32(D_data[0]["Angle"]), ref x);
                        }
                        else
                            x.TextAlignment = TextAlignment.Center;

                        x.Foreground = new SolidColorBrush(airi.ColorRampB[aipd - 1]);
                        x.FontFamily = aisf.TextFamily25;
                        x.FontSize = aisd;
                        Canvas.SetLeft(x, total);
                        Canvas.SetTop(x, temp5);
                        c.Children.Add(x);

                        if (aiom >= 70 && aiom != 81 && aiom != 82)
                        {
                        }
                        else
                        {
                            AltCounter = 0;

                            // Row 0 of D_data belongs to the house label. AltCounter is
                            // incremented before use, so the first planet uses row 1. The table
                            // must hold at least population + 1 rows, or the indexing throws.
                            for (aipa = 1; aipa <= aipi; aipa++)
                            {
                                if (aiod[aipa] == CenterY)
                                {
                                    AltCounter = AltCounter + 1;

                                    if (aiom == 81)
                                    {
                                        aion[aipa] = airs[aipa - 1];
                                    }
                                    else if (aiom == 82)
                                    {
                                        aion[aipa] = aior[aipa];
                                    }

                                    tx = "";
                                    // Chart type 65 prefixes each planet with "-" or "+" when
                                    // GetPlanetSign2 returns 0 or 2. Any other value adds no
                                    // prefix.
                                    if (aiom == 65)
                                    {
                                        AspectCode = GetPlanetSign2(aipa);
                                        if (AspectCode == 0)
                                        {
                                            tx += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            tx += "+";
                                        }
                                    }

                                    fntt = aion[aipa];
                                    total = 0;
                                    temp5 = 0;

                                    if (D_data.Length > 0)
                                    {
                                        scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                        fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;
                                        aisd = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale);

                                        if (ChartVariant != 0 && ChartVariant != 11)
                                        {
                                            aisd = (int)(aisd * 0.8);
                                        }
                                        clr = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                        total = Convert.ToInt32(clr[0]);
                                        temp5 = Convert.ToInt32(clr[1]);
                                    }

                                    aips[aipa, 0] = total;
                                    aips[aipa, 1] = temp5;

                                    x = new TextBlock();
                                    x.Uid = HouseIndex.ToString();

                                    // The prefix run is 3 points smaller than the label and
                                    // centred on the baseline. The planet name follows it in its
                                    // own run.
                                    Run norml = new Run(tx);
                                    norml.FontSize = (double)(aisd - 3);
                                    norml.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    norml.FontFamily = aisf.TextFamily25;
                                    x.Inlines.Add(norml);

                                    norml = new Run(aion[aipa]);
                                    norml.FontSize = fontsize;
                                    norml.FontFamily = aisf.TextFamily10;

                                    x.Inlines.Add(norml);

                                    if (D_data.Length > 0)
                                    {
                                        ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                    }
                                    else
                                        x.TextAlignment = TextAlignment.Center;

                                    x.Foreground = new SolidColorBrush(airi.ColorRampA[aipa]);
                                    Canvas.SetLeft(x, total);
                                    Canvas.SetTop(x, temp5);
                                    c.Children.Add(x);
                                }
                            }
                        }
                    }

                    else if (aioh == 6)
                    {

                        // Mode 6 draws no house label and does not add 1 to the population.
                        // Planets therefore start at row 0, and AltCounter is incremented after
                        // each use.
                        do
                        {
                            D_data = GlobalState.CuspPopTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (aipp + aipa) + " and LanguageCode=" + t5, "PopulationNo ASC");
                            if (D_data.Length != 0)
                                break;
                            aipa++;
                        } while (aipa < 15);

                        if (aiom >= 70 && aiom != 81 && aiom != 82)
                        {

                        }
                        else
                        {
                            AltCounter = 0;

                            for (aipa = 1; aipa <= aipi; aipa++)
                            {
                                if (aiod[aipa] == CenterY)
                                {
                                    if (aiom == 81)
                                    {
                                        aion[aipa] = airs[aipa - 1];
                                    }
                                    else if (aiom == 82)
                                    {
                                        aion[aipa] = aior[aipa];
                                    }

                                    tx = "";
                                    if (aiom == 65)
                                    {
                                        AspectCode = GetPlanetSign2(aipa);
                                        if (AspectCode == 0)
                                        {
                                            tx += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            tx += "+";
                                        }
                                    }

                                    fntt = aion[aipa];
                                    total = 0;
                                    temp5 = 0;

                                    if (D_data.Length > 0)
                                    {
                                        scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                        fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;
                                        aisd = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale);

                                        if (ChartVariant != 0 && ChartVariant != 11)
                                        {
                                            aisd = (int)(aisd * 0.8);
                                        }
                                        clr = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                        total = Convert.ToInt32(clr[0]);
                                        temp5 = Convert.ToInt32(clr[1]);
                                    }

                                    aips[aipa, 0] = total;
                                    aips[aipa, 1] = temp5;

                                    x = new TextBlock();
                                    x.Uid = HouseIndex.ToString();

                                    Run norml = new Run(tx);
                                    norml.FontSize = (double)(aisd - 3);
                                    norml.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    norml.FontFamily = aisf.TextFamily25;
                                    x.Inlines.Add(norml);

                                    norml = new Run(aion[aipa]);
                                    norml.FontSize = fontsize;
                                    norml.FontFamily = aisf.TextFamily10;

                                    x.Inlines.Add(norml);

                                    if (D_data.Length > 0)
                                    {
                                        ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                    }
                                    else
                                        x.TextAlignment = TextAlignment.Center;

                                    x.Foreground = new SolidColorBrush(airi.ColorRampA[aipa]);
                                    Canvas.SetLeft(x, total);
                                    Canvas.SetTop(x, temp5);
                                    c.Children.Add(x);
                                    AltCounter++;
                                }
                            }
                        }


                        // After the last house, one extra label is drawn from layout house 13 with
                        // population 1, showing the short aspect name for aiod[0].
                        if ((HouseIndex + 1) == 12)
                        {
                            aipp = 1;
                            aipa = 0;
                            do
                            {
                                D_data = GlobalState.CuspPopTable.Select("HouseNo=13 and Population=" + (aipp + aipa) + " and LanguageCode=" + t5, "PopulationNo ASC");
                                if (D_data.Length != 0)
                                    break;
                                aipa++;
                            } while (aipa < 15);

                            AltCounter = 0;
                            // Chart type 62 uses aiod[0] directly as the index, and other types
                            // use it as 1-based.
                            if (aiom == 62)
                                AspectCode = aiod[0];
                            else
                                AspectCode = aiod[0] - 1;

                            fntt = AspectNamesShort[AspectCode];

                            total = 0;
                            temp5 = 0;

                            if (D_data.Length > 0)
                            {
                                scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;

                                clr = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                total = Convert.ToInt32(clr[0]);
                                temp5 = Convert.ToInt32(clr[1]);
                            }

                            aipt[HouseIndex, 0] = total;
                            aipt[HouseIndex, 1] = temp5;

                            x = new TextBlock();
                            x.Uid = "tx" + HouseIndex;
                            x.Text = fntt;

                            if (D_data.Length > 0)
                            {
                                ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                            }
                            else
                                x.TextAlignment = TextAlignment.Center;

                            x.Foreground = new SolidColorBrush(airi.ColorRampB[AspectCode]);
                            x.FontFamily = aisf.TextFamily10;
                            x.FontSize = fontsize;
                            Canvas.SetLeft(x, total);
                            Canvas.SetTop(x, temp5);
                            c.Children.Add(x);

                        }
                    }

                    else
                    {
                        // This branch covers every remaining mode: 2, 3, and any other value.
                        aipa = 0;

                        if (aiom < 70 || aiom == 81 || aiom == 82)
                        {
                            AltCounter = 0;

                            // Chart type 62 counts how many HouseSequence entries equal aipr and
                            // draws one aios label for each match. Those labels use the rows at
                            // the start of the layout set, and AltCounter carries on from there
                            // into the planet labels.
                            if (aiom == 62)
                            {
                                for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                {
                                    if (aipr == HouseSequence[TopPadding])
                                    {
                                        aipp = aipp + 1;
                                    }
                                }

                                do
                                {
                                    D_data = GlobalState.CuspPopTable.Select("HouseNo=" + aipr + " and Population=" + (aipp + aipa) + " and LanguageCode=" + t5, "PopulationNo ASC");
                                    if (D_data.Length != 0) break;
                                    aipa++;
                                } while (aipa < 15);

                                for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                {
                                    if (aipr == HouseSequence[TopPadding])
                                    {
                                        Cursor = Cursor + 1;
                                        if (aipu == 0 || aipu == 5 || aipu == 6)
                                        {
                                            tx = aios[TopPadding - 1];
                                        }
                                        else
                                        {
                                            tx = aios[TopPadding - 1];
                                        }

                                        fntt = tx;
                                        total = 0;
                                        temp5 = 0;

                                        if (D_data.Length > 0)
                                        {
                                            scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                            fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;
                                            aisd = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale);

                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                aisd = (int)(aisd * 0.8);
                                            }
                                            clr = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                            total = Convert.ToInt32(clr[0]);
                                            temp5 = Convert.ToInt32(clr[1]);
                                        }

                                        aipt[HouseIndex, 0] = total;
                                        aipt[HouseIndex, 1] = temp5;

                                        x = new TextBlock();
                                        x.Uid = "tx" + HouseIndex;
                                        x.Text = tx;

                                        if (D_data.Length > 0)
                                        {
                                            ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                        }
                                        else
                                            x.TextAlignment = TextAlignment.Center;

                                        x.Foreground = new SolidColorBrush(airi.ColorRampA[aipd - 1]);
                                        x.FontFamily = aisf.TextFamily25;
                                        x.FontSize = (double)aisd;
                                        Canvas.SetLeft(x, total);
                                        Canvas.SetTop(x, temp5);
                                        c.Children.Add(x);
                                        AltCounter++;
                                    }
                                }
                            }

                            // The planet rows are looked up by CenterY, not HouseIndex + 1. This
                            // query can return a different row set from the aios labels above,
                            // while AltCounter keeps counting from them.
                            int popOffset = 0;
                            do
                            {
                                D_data = GlobalState.CuspPopTable.Select("HouseNo=" + CenterY + " and Population=" + (aipp + popOffset) + " and LanguageCode=" + t5, "PopulationNo ASC");
                                if (D_data.Length != 0)
                                    break;
                                popOffset++;
                            } while (popOffset < 15);

                            // Slot 0 is included here. Chart type 62 skips it, and chart types 81
                            // and 82 never relabel it, since airs and aior have no entry for it.
                            for (aipa = 0; aipa <= aipi; aipa++)
                            {
                                if (aiom == 62 && aipa == 0)
                                {
                                    aipa++;
                                }
                                if (aiod[aipa] == CenterY)
                                {
                                    if (aiom == 81 && aipa != 0)
                                    {
                                        aion[aipa] = airs[aipa - 1];
                                    }
                                    else if (aiom == 82 && aipa != 0)
                                    {
                                        aion[aipa] = aior[aipa];
                                    }

                                    tx = "";
                                    if (aiom == 65)
                                    {
                                        AspectCode = GetPlanetSign2(aipa);
                                        if (AspectCode == 0)
                                        {
                                            tx += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            tx += "+";
                                        }
                                    }

                                    fntt = aion[aipa];
                                    total = 0;
                                    temp5 = 0;

                                    if (D_data.Length > 0)
                                    {
                                        scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                        fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;
                                        aisd = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale);

                                        if (ChartVariant != 0 && ChartVariant != 11)
                                        {
                                            aisd = (int)(aisd * 0.8);
                                        }
                                        clr = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                        total = Convert.ToInt32(clr[0]);
                                        temp5 = Convert.ToInt32(clr[1]);
                                    }

                                    aips[aipa, 0] = total;
                                    aips[aipa, 1] = temp5;

                                    x = new TextBlock();
                                    x.Uid = HouseIndex.ToString();

                                    Run norml = new Run(tx);
                                    norml.FontSize = (double)(aisd - 3);
                                    norml.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    norml.FontFamily = aisf.TextFamily25;
                                    x.Inlines.Add(norml);

                                    norml = new Run(aion[aipa]);
                                    norml.FontSize = fontsize;
                                    norml.FontFamily = aisf.TextFamily10;

                                    x.Inlines.Add(norml);

                                    if (D_data.Length > 0)
                                    {
                                        ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                                    }
                                    else
                                        x.TextAlignment = TextAlignment.Center;

                                    x.Foreground = new SolidColorBrush(airi.ColorRampA[aipa]);
                                    Canvas.SetLeft(x, total);
                                    Canvas.SetTop(x, temp5);
                                    c.Children.Add(x);
                                    AltCounter++;
                                }
                            }
                        }
                        else
                        {
                            // Chart types 70 and above, except 81 and 82, draw the sign number of
                            // each house, starting the search at population 2. The house index is
                            // rotated from aiod[0] and wrapped into 1 to 12. For example, aiod[0]
                            // 11 with HouseIndex 3 gives 14, which wraps to 2.
                            int popNo = 2;
                            AspectCode = aiod[0] + HouseIndex;
                            if (AspectCode > 12)
                            {
                                AspectCode = AspectCode - 12;
                            }

                            do
                            {
                                D_data = GlobalState.CuspPopTable.Select("HouseNo=" + AspectCode + " and Population=" + popNo + " and LanguageCode=" + t5, "PopulationNo ASC");
                                if (D_data.Length != 0)
                                    break;
                                popNo++;
                            } while (popNo < 15);

                            AltCounter = 0;

                            // The house holding aiod[0] also shows BaseLabels[0] first. It takes
                            // row 0, which moves the number onto the next row.
                            if (AspectCode == aiod[0])
                            {
                                tx = BaseLabels[0];
                                fntt = tx;

                                total = 0;
                                temp5 = 0;

                                if (D_data.Length > 0)
                                {
                                    scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                    fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;
                                    aisd = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale);

                                    if (ChartVariant != 0 && ChartVariant != 11)
                                    {
                                        aisd = (int)(aisd * 0.8);
                                    }
                                    clr = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                    total = Convert.ToInt32(clr[0]);
                                    temp5 = Convert.ToInt32(clr[1]);
                                }

                                aips[aipa, 0] = total;
                                aips[aipa, 1] = temp5;

                                TextBlock uie = new TextBlock();
                                uie.Uid = HouseIndex.ToString();
                                uie.Text = tx;
                                uie.FontFamily = aisf.TextFamily10;
                                uie.FontSize = fontsize;

                                if (D_data.Length > 0)
                                {
                                    ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref uie);
                                }
                                else
                                    uie.TextAlignment = TextAlignment.Center;

                                uie.Foreground = new SolidColorBrush(airi.ColorRampA[0]);
                                Canvas.SetLeft(uie, total);
                                Canvas.SetTop(uie, temp5);
                                c.Children.Add(uie);
                                AltCounter++;
                            }

                            // The bold number shown is aiod at the rotated house index.
                            tx = aiod[AspectCode].ToString();
                            fntt = tx;

                            total = 0;
                            temp5 = 0;

                            if (D_data.Length > 0)
                            {
                                scale1 = (Convert.ToDouble(D_data[AltCounter]["FontSize"]) / 10) * scale;

                                fontsize = (Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale;
                                aisd = Convert.ToInt32((Convert.ToInt32(D_data[AltCounter]["FontSize"]) + (aisf.TextSize10 - GlobalState.BitFieldWidth + aisa)) * fontScale);

                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    aisd = (int)(aisd * 0.8);
                                }
                                clr = CalculatePopulationOffset(Convert.ToInt32(D_data[AltCounter]["X"]), Convert.ToInt32(D_data[AltCounter]["Y"]), D_data[AltCounter]["Align"].ToString(), scale1, fntt.Length, ScaleX, aisk, factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]));
                                total = Convert.ToInt32(clr[0]);
                                temp5 = Convert.ToInt32(clr[1]);
                            }

                            aips[aipa, 0] = total;
                            aips[aipa, 1] = temp5;

                            x = new TextBlock();
                            x.Uid = HouseIndex.ToString();
                            x.Text = tx;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = aisf.TextFamily10;
                            x.FontSize = fontsize;

                            if (D_data.Length > 0)
                            {
                                ApplyTextLayout(D_data[AltCounter]["Align"].ToString(), factorx, factory, Convert.ToDouble(D_data[AltCounter]["Width"]), Convert.ToDouble(D_data[AltCounter]["Height"]), Convert.ToInt32(D_data[AltCounter]["Angle"]), ref x);
                            }
                            else
                                x.TextAlignment = TextAlignment.Center;

                            x.Foreground = new SolidColorBrush(airi.ColorRampA[AspectCode]);
                            Canvas.SetLeft(x, total);
                            Canvas.SetTop(x, temp5);
                            c.Children.Add(x);
                            AltCounter++;
                        }

                    }
                    CenterY = CenterY + 1;
                    if (CenterY > 12)
                    {
                        CenterY = CenterY - 12;
                    }
                    aipr = aipr + 1;
                    if (aipr > 12)
                    {
                        aipr = aipr - 12;
                    }
                    // Chart type 62 reads the next shown value from HouseSequence. Past the end it
                    // uses 0, and aipd - 1 would then be out of range for the arrays that use it.
                    if (aiom == 62)
                    {
                        if ((HouseIndex + 2) < HouseSequence.Length)
                        {
                            aipd = HouseSequence[HouseIndex + 2];
                        }
                        else
                        {
                            aipd = 0;
                        }
                    }
                    else
                    {
                        aipd = CenterY;
                    }
                }

                aiti.Children.Add(c);

                // Restores the airm value from before mode 2 was folded into mode 1.
                airm = t_groupnobk;


            }
            catch (Exception e5)
            {
                MessageBox.Show(e5.Message + "PlotPopulationForDesign_KP()");
            }
            finally
            {
                ScaleX = baseScaleX;
                aisk = baseAisk;
            }
        }

        public string GetCaption()
        {
            return aite;
        }
        /// <summary>
        /// Storing a new caption redraws the frame at once, so every call costs a full frame
        /// redraw.
        /// </summary>
        public void SetCaption(string RPPText)
        {
            this.aite = RPPText;
            DrawFrameObjects();
        }
    }
}

/*
 * Draws a chart's planet labels, and for chart type 62 its house-cusp labels as well, onto the
 * canvas aiti. Each label is placed at a position read from DesignLookupPopTable. After loading
 * the chart data and labels and scaling design coordinates to the control, it makes twelve passes,
 * one per house. Each pass gathers the labels whose house matches the pass, sorts them by their
 * degree value and gives each one a layout row from the row set whose Population matches the label
 * count. Type 62 fetches cusp degrees from a House_KP instance and keys the cusps 13 to 24, so
 * they sort in the same table as planets 1 to 12. Each label is a small grid with the name on the
 * left and a smaller degree figure at its lower right, and its canvas position is recorded in
 * PlanetTextPositions or HouseTextPositions.
 */
using DallaRa;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
namespace Horoscope
{
    public partial class LeoChart
    {
        /// <summary>
        /// chartType is stored in ChartTypeCode and chooses how houses are counted and whether
        /// cusps are drawn. chartStyle becomes ActiveStyleCode, which affects only the planet count
        /// for types other than 62.
        /// </summary>
        private void PlotPopulation4(byte chartType, byte chartStyle, double zoomx, string caption)
        {
            double scale, scaley;
            try
            {
                ChartTypeCode = chartType;
                LoadChartArray();

                // For type 62 the chart array is loaded again with ChartTypeCode at 0 before ChartTypeCode is set
                // back. Planet houses in PlanetSignCodes then come from that load, while cusp houses come
                // from HouseSequence.
                if (chartType == 62)
                {
                    ChartTypeCode = 0;
                    LoadChartArray();
                }
                ChartTypeCode = chartType;
                // Labels are loaded after ChartTypeCode is restored, so even for type 62 they
                // follow the requested type rather than the temporary 0.
                LoadChartLabels();

                // Design-table coordinates are scaled to the control separately on each axis. For
                // example, InnerWidth of 600 over DesignChartWidth of 300 gives scale 2.
                scale = InnerWidth / DesignChartWidth;
                scaley = InnerHeight / DesignChartHeight;

                // OriginX and OriginY are turned from design origins into control pixels by adding the
                // offsets DesignOffsetX and DesignOffsetY. The statements change them in place, so running them
                // twice per draw would scale them twice.
                OriginX = DesignOffsetX + OriginX * scale;
                OriginY = DesignOffsetY + OriginY * scaley;
                // x1 and y1 are set back to 0 before each label's lookup, so a label with no
                // layout row keeps the position 0,0.
                int x1 = 0;
                int y1 = 0;
                string txt;
                string txtTemp = "";
                // Both position tables are created anew on each call, with x in column 0 and y in
                // column 1. There are 13 planet rows for ids 0 to 12 and 12 house rows, one for
                // each pass.
                PlanetTextPositions = new int[13, 2];
                HouseTextPositions = new int[12, 2];
                // meanScale is the mean of the two axis scales and sizes every font, so text stays in
                // proportion when the control is stretched unevenly. Scales of 2 and 1 give 1.5.
                double meanScale = (scale + scaley) / 2;
                aitd = meanScale;
                // This is the fallback size for planet names: TextSize10 minus BitFieldWidth plus
                // FontSizeOffset. With 12, 2 and 1 it is 11, and the meanScale step below makes it
                // 16, because 16.5 is truncated by the (int) cast.
                int firsttextwidth = Convert.ToInt32(ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset);
                CurrentFontSize = (int)ChartFonts.TextSize10;
                // Chart variants other than 0 and 11 use a fallback size 5 smaller than
                // TextSize10.
                if (ChartVariant != 0 && ChartVariant != 11)
                    CurrentFontSize = (int)(ChartFonts.TextSize10 - 5);
                CurrentFontSize = CurrentFontSize + FontSizeOffset;
                // The offset is added before scaling, so FontSizeOffset grows with meanScale. The
                // (int) cast truncates, so 15 × 1.5 = 22.5 gives 22.
                CurrentFontSize = (int)(CurrentFontSize * meanScale);
                firsttextwidth = (int)(firsttextwidth * meanScale);
                // LastPlanetNo is the highest planet index counted into a house. It changes by package
                // type and mode, and the planet loops run over 1..LastPlanetNo, or over 0..LastPlanetNo when the
                // ascendant is included.
                if (GlobalFunction.gPackageType == 3)
                {
                    // Package type 3 is tested first, so it keeps the count at 10 even for type 81
                    // or when OptUNP is set.
                    LastPlanetNo = 10;
                }
                else if (ChartTypeCode == 81 || GlobalFunction.OptUNP)
                {
                    // Index 12 is the highest planet index any count loop can reach, and it
                    // matches the last row of PlanetTextPositions and of dp.
                    LastPlanetNo = 12;
                }
                else if (ChartTypeCode == 82)
                {
                    LastPlanetNo = 10;
                }
                else
                {
                    LastPlanetNo = 9;
                }
                // DisplayLabels is copied from BaseLabels so that slot 10 can be replaced for package type
                // 3 without changing the base labels.
                for (HouseIndex = 0; HouseIndex < 13; HouseIndex++)
                {
                    DisplayLabels[HouseIndex] = BaseLabels[HouseIndex];
                }
                if (GlobalFunction.gPackageType == 3)
                {
                    // The first element of the array that ExpandTemplateSegments returns for the
                    // AstroMunthaNm resource is stored in AscendantName and shown in slot 10.
                    AscendantName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroMunthaNm"), ref LanguageResources)[0];
                    DisplayLabels[10] = AscendantName;
                }
                else
                {
                    DisplayLabels[10] = BaseLabels[10];
                }
                ActiveStyleCode = chartStyle;
                // HouseSign is the house the first pass starts from. For type 62 it is the first cusp's
                // house; otherwise it is the house of entry 0 in PlanetSignCodes.
                if (ChartTypeCode == 62)
                {
                    // HouseSequence is read starting at index 1, which is the first cusp. At the
                    // end of each pass, index HouseIndex + 2 gives the next cusp's house.
                    HouseSign = HouseSequence[1];
                }
                else
                {
                    HouseSign = PlanetSignCodes[0];
                }
                // CenterY is the house filled in the current pass. Because it starts at HouseSign,
                // the twelve passes visit every house once from there: a start of 5 visits 5 to 12
                // and then 1 to 4.
                CenterY = HouseSign;
                AltCounter = 0;
                Cursor = 0;
                // RunningSign starts at the first cusp's house and is the HouseNo used in the type
                // 62 lookup. It advances in step with CenterY, so the two stay the same distance
                // apart for the whole call.
                RunningSign = HouseSequence[1];
                TextBlock tb;
                Grid hpanel = new Grid();
                // ht maps a label key to its degree value. It is rebuilt on every pass, so labels
                // from earlier houses never carry over.
                Hashtable ht = new Hashtable();
                double[] pos = null;
                double[] cs = null;
                int[] slots = null;
                DataRow[] popRows;
                int ds = 0;
                double d = 0.0;
                int t = 0;
                int popOffset = 0;

                // dp has one entry for each planet index 0 to 12, matching the PlanetDegree
                // entries read below. id is replaced with a correctly sized array on each pass.
                double[] dp = new double[13];
                int[] id = new int[13];
                for (HouseIndex = 0; HouseIndex <= 12; HouseIndex++)
                {
                    // Each planet degree is passed through FloorRemainder with a divisor of 30.
                    // These values set the order of labels within a house and choose their layout
                    // rows.
                    dp[HouseIndex] = CalculationHelpers.FloorRemainder(GlobalFunction.ActiveSet.PlanetDegree[HouseIndex], 30);
                }

                // PlainsH is the LanguageCode in every layout query and stays 0, so only rows with
                // LanguageCode 0 are ever used.
                byte PlainsH = 0;
                // Makes twelve passes, one per house. CenterY and RunningSign each step round 1..12 at
                // the end of a pass, wrapping 13 to 1.
                for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                {
                    // PopulationBase counts the labels that share this house. It picks the design row set
                    // with the matching Population.
                    PopulationBase = 0;
                    if (ChartTypeCode < 70 || ChartTypeCode == 81 || ChartTypeCode == 82)
                    {
                        if (ChartTypeCode == 62)
                        {
                            // Type 62 counts planets 1 to LastPlanetNo from the reloaded codes.
                            // Cusps in the house are added to this count further down.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    PopulationBase = PopulationBase + 1;
                                }
                            }
                        }
                        else if (ActiveStyleCode == 2 || ActiveStyleCode == 3)
                        {
                            // Styles 2 and 3 start at index 0, so entry 0 of PlanetSignCodes is counted as a
                            // member of the house as well.
                            for (PlanetNo = 0; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    PopulationBase = PopulationBase + 1;
                                }
                            }
                        }
                        else
                        {
                            // This loop compares against HouseSign instead of CenterY. Outside
                            // type 62 the two are always equal, because both start from entry 0 of
                            // PlanetSignCodes and HouseSign is set to CenterY at the end of every
                            // pass.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == HouseSign)
                                {
                                    PopulationBase = PopulationBase + 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other chart types start from a base count of 2 without looking at planet
                        // houses. The non-62 branch below adds one to it from the second pass on.
                        PopulationBase = 2;
                    }

                    // PlanetNo is reused as the write position while the id and cs arrays are filled,
                    // so it must start at 0 on each pass.
                    PlanetNo = 0;
                    // AltCounter restarts on every pass and later becomes the running row index
                    // during slot assignment.
                    AltCounter = 0;

                    if (ChartTypeCode == 62)
                    {
                        if (CuspCalculator == null)
                        {
                            // The House_KP instance is created on first use and kept in
                            // CuspCalculator, so later passes and calls reuse it.
                            CuspCalculator = new House_KP();
                        }
                        // Cusp degrees (KpCuspDegrees) are fetched again on every house pass. Only the KpCuspDegrees
                        // values are read below.
                        CuspCalculator.CallCuspCalc(out aira, out KpCuspDegrees, out CuspRulers, out airc, out aird, out aire);

                        // Cusps use keys 13 to 24 and planets use 1 to LastPlanetNo, which is at
                        // most 12. The ranges never overlap, so Hashtable.Add never sees a
                        // duplicate key.
                        ht = new Hashtable();
                        for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                        {
                            // A cusp belongs to this pass when its house in HouseSequence equals
                            // RunningSign. Each matching cusp also raises PopulationBase, so the
                            // lookup count covers planets and cusps together.
                            if (RunningSign == HouseSequence[TopPadding])
                            {
                                PopulationBase = PopulationBase + 1;
                                // Cursor counts cusps across the whole call and wraps past 12, so
                                // 12 + 1 becomes 1.
                                Cursor = Cursor + 1;
                                if (Cursor > 12)
                                    Cursor = Cursor - 12;
                                ht.Add(TopPadding + 12, KpCuspDegrees[TopPadding]);
                            }
                        }
                        for (TopPadding = 1; TopPadding <= LastPlanetNo; TopPadding++)
                        {
                            // Planets are matched on CenterY, while cusps are matched on
                            // RunningSign.
                            if (PlanetSignCodes[TopPadding] == CenterY)
                            {
                                ht.Add(TopPadding, dp[TopPadding]);
                            }
                        }
                        // The arrays are sized to the number of labels in the house. An empty
                        // house gives zero-length arrays, and the drawing loop then does nothing.
                        id = new int[ht.Count];
                        cs = new double[ht.Count];
                        slots = new int[ht.Count];
                        // Walking the keys 1 to 24 in order fills cs and id in key order, with
                        // planets before cusps, before they are sorted by value.
                        for (int i = 1; i <= 24; i++)
                        {
                            if (ht.ContainsKey(i) == true)
                            {
                                cs[PlanetNo] = Convert.ToDouble(ht[i]);
                                id[PlanetNo] = i;
                                PlanetNo = PlanetNo + 1;
                            }
                        }
                        PlanetNo = 0;
                        // This is an ascending exchange sort, and id is swapped together with cs
                        // so each id stays with its degree. Values 20, 5, 12 become 5, 20, 12
                        // after the first outer step and 5, 12, 20 after the second. Equal values
                        // are never swapped because the test is strict.
                        for (int i = 0; i < ht.Count; i++)
                        {
                            PlanetNo = i + 1;
                            while (PlanetNo < ht.Count)
                            {
                                if (cs[i] > cs[PlanetNo])
                                {
                                    d = cs[i];
                                    cs[i] = cs[PlanetNo];
                                    cs[PlanetNo] = d;
                                    t = id[i];
                                    id[i] = id[PlanetNo];
                                    id[PlanetNo] = t;
                                }
                                PlanetNo = PlanetNo + 1;
                            }
                        }
                        // In this branch PlanetNo holds the amount added to the label count while
                        // searching for a row set. It is not used for positions here.
                        PlanetNo = 0;
                        // If the design table has no layout for the exact label count, the count
                        // is raised until a row set is found, up to 14 extra. When none is found,
                        // popRows is empty and every label is placed at 0,0.
                        do
                        {
                            // Each query returns the layout rows for one house and one label
                            // count, ordered by PopulationNo, so row k is the k-th slot of the
                            // layout.
                            popRows = GlobalState.DesignLookupPopTable.Select("HouseNo=" + RunningSign + " and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + PlainsH, "PopulationNo ASC");
                            if (popRows.Length != 0)
                                break;
                            PlanetNo = PlanetNo + 1;
                        } while (PlanetNo < 15);
                        // AltCounter restarts at row 0 before slots are chosen.
                        AltCounter = 0;
                        ds = popRows.Length;

                        for (TopPadding = 0; TopPadding < cs.Length; TopPadding++)
                        {
                            // Slots are spread only when the layout has more rows than labels. 30
                            // / ds is integer division, so each row covers a band of that many
                            // whole degrees; with ds = 5 the band is 6. A label at 17.4 rounds to
                            // 17, passes 6 and 12, stops at 18, and gets row 2. Advancing stops
                            // once the remaining labels equal the remaining rows, so every later
                            // label still gets a row.
                            if (cs.Length - TopPadding != ds - AltCounter && ds > cs.Length)
                            {
                                while (Math.Round(cs[TopPadding]) > 30 / ds * (AltCounter + 1) && cs.Length - TopPadding != ds - AltCounter)
                                {
                                    AltCounter = AltCounter + 1;
                                }
                            }

                            // The next label starts one row past this one, so row numbers rise
                            // strictly in sorted order.
                            slots[TopPadding] = AltCounter;
                            AltCounter = AltCounter + 1;
                        }

                        for (TopPadding = 0; TopPadding < cs.Length; TopPadding++)
                        {
                            // Each label gets its own grid. Column 0 holds the name across both
                            // rows, column 1 is a fixed gap of 2 × scale, and column 2 holds the
                            // degree figure in the bottom row, which puts it at the lower right of
                            // the name.
                            hpanel = new Grid();
                            hpanel.RowDefinitions.Add(new RowDefinition());
                            hpanel.RowDefinitions.Add(new RowDefinition());
                            hpanel.ColumnDefinitions.Add(new ColumnDefinition());
                            hpanel.ColumnDefinitions.Add(new ColumnDefinition());
                            hpanel.ColumnDefinitions.Add(new ColumnDefinition());

                            hpanel.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);
                            hpanel.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
                            hpanel.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                            hpanel.ColumnDefinitions[1].Width = new GridLength(2 * scale);
                            hpanel.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Auto);

                            // Keys 1 to 12 are planets and take their names from DisplayLabels.
                            // Keys 13 to 24 are cusps and take the else branch.
                            if (id[TopPadding] <= 12)
                            {
                                // AltCounter now holds the layout row chosen for this label, not a
                                // running count.
                                AltCounter = slots[TopPadding];
                                txtTemp = DisplayLabels[id[TopPadding]];
                                x1 = 0;
                                y1 = 0;
                                if (popRows.Length > 0)
                                {
                                    // Font sizes are the row's FontSize plus the theme text size
                                    // adjusted by BitFieldWidth and FontSizeOffset, then scaled by meanScale.
                                    // These values replace the fallback widths worked out before
                                    // the loop.
                                    firsttextwidth = Convert.ToInt32((Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                    // Convert.ToInt32 rounds half to even, unlike the truncating
                                    // cast used before the loop. A FontSize of 4 plus 11 gives 15,
                                    // and 15 × 1.5 = 22.5 becomes 22. For variants other than 0
                                    // and 11, the 0.8 factor then gives 17.
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    // CalculatePopulationOffset takes the row's design X, Y, Align
                                    // and Width together with the text length, origins and scales.
                                    // Element 0 of its result becomes the canvas left and element
                                    // 1 the canvas top.
                                    pos = CalculatePopulationOffset(Convert.ToInt32(popRows[AltCounter]["X"]), Convert.ToInt32(popRows[AltCounter]["Y"]), popRows[AltCounter]["Align"].ToString(), meanScale, txtTemp.Length, OriginX, OriginY, scale, scaley, Convert.ToDouble(popRows[AltCounter]["Width"]));
                                    x1 = Convert.ToInt32(pos[0]);
                                    y1 = Convert.ToInt32(pos[1]);
                                }
                                // Planet positions are stored by planet id, so each planet has its
                                // own row in the table.
                                PlanetTextPositions[id[TopPadding], 0] = x1;
                                PlanetTextPositions[id[TopPadding], 1] = y1;
                                tb = new TextBlock();
                                // The name block's Uid is the pass index. Cusp names use the same
                                // index with a tx prefix, so the two kinds can be told apart by
                                // Uid.
                                tb.Uid = HouseIndex.ToString();
                                Run Run1 = new Run(txtTemp);
                                // Planet names use firsttextwidth and TextFamily10, while the
                                // degree figure uses CurrentFontSize and TextFamily25.
                                Run1.FontSize = firsttextwidth;
                                Run1.FontFamily = ChartFonts.TextFamily10;
                                tb.Inlines.Add(Run1);

                                TextBlock tb2 = new TextBlock();
                                // FormatWholeDegrees writes the text for the sorted degree value
                                // through its out parameter, reusing txtTemp now that the name is
                                // already in its run.
                                Options.FormatWholeDegrees(cs[TopPadding], out txtTemp);
                                Run1 = new Run(txtTemp);
                                // The degree figure is drawn at 60 percent of CurrentFontSize so it reads as
                                // a superscript-like note beside the name.
                                Run1.FontSize = CurrentFontSize * 0.6;
                                Run1.FontFamily = ChartFonts.TextFamily25;
                                tb2.Inlines.Add(Run1);
                                tb2.VerticalAlignment = VerticalAlignment.Bottom;
                                tb2.TextAlignment = TextAlignment.Center;

                                // Name and degree both take their colour from ColorRampA at the
                                // planet id.
                                tb2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[id[TopPadding]]);
                                Grid.SetRow(tb2, 1);
                                Grid.SetColumn(tb2, 2);
                                hpanel.Children.Add(tb2);

                                tb.TextAlignment = TextAlignment.Left;
                                tb.HorizontalAlignment = HorizontalAlignment.Left;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[id[TopPadding]]);
                                Grid.SetRow(tb, 0);
                                Grid.SetRowSpan(tb, 2);
                                Grid.SetColumn(tb, 0);
                                hpanel.Children.Add(tb);
                                StackPanel sp = new StackPanel();
                                sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                                // A row Width of zero or NaN leaves the outer panel's width unset.
                                // Double.NaN.CompareTo returns 0 only when its argument is NaN,
                                // which is what the inner test excludes.
                                if (Convert.ToDouble(popRows[AltCounter]["Width"]) != 0)
                                {
                                    if (Double.NaN.CompareTo(Convert.ToDouble(popRows[AltCounter]["Width"])) != 0)
                                    {
                                        // The row width is scaled by the horizontal scale only.
                                        sp.Width = Convert.ToDouble(popRows[AltCounter]["Width"]) * scale;
                                    }
                                }
                                StackPanel sp2 = new StackPanel();
                                // The inner panel takes its alignment from the Align column
                                // through SetStackAlignment and sits inside the outer panel, so
                                // the alignment acts within the outer panel's width.
                                SetStackAlignment(popRows[AltCounter]["Align"].ToString(), ref sp2);
                                sp2.Children.Add(hpanel);
                                sp.Children.Add(sp2);
                                Canvas.SetLeft(sp, x1);
                                Canvas.SetTop(sp, y1);
                                // Each label panel is added to aiti at the computed position.
                                // Nothing in this method clears aiti, so children already on it
                                // stay.
                                aiti.Children.Add(sp);
                            }
                            else
                            {
                                AltCounter = slots[TopPadding];
                                // Cusp keys 13 to 24 map to aios indexes 0 to 11 by subtracting
                                // 13, so key 15 reads aios[2]. The same index chooses the colour.
                                txt = aios[id[TopPadding] - 12 - 1];
                                txtTemp = txt;
                                x1 = 0;
                                y1 = 0;
                                if (popRows.Length > 0)
                                {
                                    // Cusp labels follow the same size rules as planet labels.
                                    firsttextwidth = Convert.ToInt32((Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                    CurrentFontSize = Convert.ToInt32((Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    pos = CalculatePopulationOffset(Convert.ToInt32(popRows[AltCounter]["X"]), Convert.ToInt32(popRows[AltCounter]["Y"]), popRows[AltCounter]["Align"].ToString(), meanScale, txtTemp.Length, OriginX, OriginY, scale, scaley, Convert.ToDouble(popRows[AltCounter]["Width"]));
                                    x1 = Convert.ToInt32(pos[0]);
                                    y1 = Convert.ToInt32(pos[1]);
                                }
                                // Cusp positions are stored by house pass, and planet positions by
                                // PlanetNo.
                                HouseTextPositions[HouseIndex, 0] = x1;
                                HouseTextPositions[HouseIndex, 1] = y1;
                                tb = new TextBlock();
                                tb.Uid = "tx" + HouseIndex.ToString();
                                Run Run2 = new Run(txt);
                                // Cusp names use CurrentFontSize and TextFamily25, so the 0.8
                                // variant reduction applies to them but not to planet names.
                                Run2.FontSize = CurrentFontSize;
                                Run2.FontFamily = ChartFonts.TextFamily25;
                                tb.Inlines.Add(Run2);
                                tb.TextAlignment = TextAlignment.Left;
                                tb.HorizontalAlignment = HorizontalAlignment.Left;
                                tb.VerticalAlignment = VerticalAlignment.Center;
                                tb.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[id[TopPadding] - 12 - 1]);
                                Grid.SetRow(tb, 0);
                                Grid.SetRowSpan(tb, 2);
                                Grid.SetColumn(tb, 0);
                                hpanel.Children.Add(tb);

                                TextBlock tb2 = new TextBlock();
                                Options.FormatWholeDegrees(cs[TopPadding], out txtTemp);
                                Run2 = new Run(txtTemp);
                                Run2.FontSize = CurrentFontSize * 0.6;
                                Run2.FontFamily = ChartFonts.TextFamily25;
                                tb2.Inlines.Add(Run2);
                                tb2.VerticalAlignment = VerticalAlignment.Bottom;
                                tb2.TextAlignment = TextAlignment.Center;
                                tb2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[id[TopPadding] - 12 - 1]);
                                Grid.SetRow(tb2, 1);
                                Grid.SetColumn(tb2, 2);
                                hpanel.Children.Add(tb2);

                                StackPanel sp = new StackPanel();
                                sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                                if (Convert.ToDouble(popRows[AltCounter]["Width"]) != 0)
                                {
                                    if (Double.NaN.CompareTo(Convert.ToDouble(popRows[AltCounter]["Width"])) != 0)
                                    {
                                        sp.Width = Convert.ToDouble(popRows[AltCounter]["Width"]) * scale;
                                    }
                                }
                                StackPanel sp2 = new StackPanel();
                                SetStackAlignment(popRows[AltCounter]["Align"].ToString(), ref sp2);
                                sp2.Children.Add(hpanel);
                                sp.Children.Add(sp2);
                                Canvas.SetLeft(sp, x1);
                                Canvas.SetTop(sp, y1);
                                aiti.Children.Add(sp);

                            }
                        }
                    }
                    else
                    {
                        if (HouseIndex > 0)
                        {
                            // From the second pass on, the lookup count is one higher than the
                            // number of planets counted for the house.
                            PopulationBase = PopulationBase + 1;
                        }

                        ht = new Hashtable();
                        // Planets 0 to LastPlanetNo whose code equals CenterY are gathered
                        // whatever the style, so entry 0 can be drawn even when the count above
                        // left it out.
                        for (TopPadding = 0; TopPadding <= LastPlanetNo; TopPadding++)
                        {
                            if (PlanetSignCodes[TopPadding] == CenterY)
                            {
                                ht.Add(TopPadding, dp[TopPadding]);
                            }
                        }
                        // An empty house gives zero-length arrays, so no label is drawn, though
                        // the layout lookup still runs.
                        id = new int[ht.Count];
                        cs = new double[ht.Count];
                        slots = new int[ht.Count];

                        // Keys are walked from 0 to 24, but only 0 to LastPlanetNo can be present,
                        // so the fill order is planet order.
                        for (int i = 0; i <= 24; i++)
                        {
                            if (ht.ContainsKey(i) == true)
                            {
                                cs[PlanetNo] = Convert.ToDouble(ht[i]);
                                id[PlanetNo] = i;
                                PlanetNo = PlanetNo + 1;
                            }
                        }

                        PlanetNo = 0;
                        // This is the same ascending exchange sort as in the type 62 branch, with
                        // id moving together with cs.
                        for (int i = 0; i < ht.Count; i++)
                        {
                            PlanetNo = i + 1;
                            while (PlanetNo < ht.Count)
                            {
                                if (cs[i] > cs[PlanetNo])
                                {
                                    d = cs[i];
                                    cs[i] = cs[PlanetNo];
                                    cs[PlanetNo] = d;
                                    t = id[i];
                                    id[i] = id[PlanetNo];
                                    id[PlanetNo] = t;
                                }
                                PlanetNo = PlanetNo + 1;
                            }
                        }
                        // popOffset is kept apart from PlanetNo in this branch, so the fallback search
                        // does not overwrite PlanetNo, which is used below for PlanetTextPositions.
                        popOffset = 0;
                        do
                        {
                            // This branch queries with CenterY as the HouseNo, while type 62 uses
                            // RunningSign.
                            popRows = GlobalState.DesignLookupPopTable.Select("HouseNo=" + CenterY + " and Population=" + (PopulationBase + popOffset) + " and LanguageCode=" + PlainsH, "PopulationNo ASC");
                            if (popRows.Length != 0)
                                break;
                            popOffset = popOffset + 1;
                        } while (popOffset < 15);
                        AltCounter = 0;
                        ds = popRows.Length;
                        // Rows are chosen by the same degree-band rule as in the type 62 branch.
                        for (TopPadding = 0; TopPadding < cs.Length; TopPadding++)
                        {
                            if (cs.Length - TopPadding != ds - AltCounter && ds > cs.Length)
                            {
                                while (Math.Round(cs[TopPadding]) > 30 / ds * (AltCounter + 1) && cs.Length - TopPadding != ds - AltCounter)
                                {
                                    AltCounter = AltCounter + 1;
                                }
                            }
                            slots[TopPadding] = AltCounter;
                            AltCounter = AltCounter + 1;
                        }

                        for (TopPadding = 0; TopPadding < cs.Length; TopPadding++)
                        {
                            hpanel = new Grid();
                            hpanel.RowDefinitions.Add(new RowDefinition());
                            hpanel.RowDefinitions.Add(new RowDefinition());
                            hpanel.ColumnDefinitions.Add(new ColumnDefinition());
                            hpanel.ColumnDefinitions.Add(new ColumnDefinition());
                            hpanel.ColumnDefinitions.Add(new ColumnDefinition());

                            hpanel.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Auto);
                            hpanel.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Auto);
                            hpanel.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                            hpanel.ColumnDefinitions[1].Width = new GridLength(2 * scale);
                            hpanel.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Auto);

                            AltCounter = slots[TopPadding];
                            // Every label in this branch is a planet, including entry 0, so all
                            // names come from DisplayLabels.
                            txtTemp = DisplayLabels[id[TopPadding]];
                            x1 = 0;
                            y1 = 0;
                            if (popRows.Length > 0)
                            {
                                firsttextwidth = Convert.ToInt32((Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(popRows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                pos = CalculatePopulationOffset(Convert.ToInt32(popRows[AltCounter]["X"]), Convert.ToInt32(popRows[AltCounter]["Y"]), popRows[AltCounter]["Align"].ToString(), meanScale, txtTemp.Length, OriginX, OriginY, scale, scaley, Convert.ToDouble(popRows[AltCounter]["Width"]));
                                x1 = Convert.ToInt32(pos[0]);
                                y1 = Convert.ToInt32(pos[1]);
                            }
                            PlanetTextPositions[PlanetNo, 0] = x1;
                            PlanetTextPositions[PlanetNo, 1] = y1;
                            tb = new TextBlock();
                            tb.Uid = HouseIndex.ToString();
                            Run Run3 = new Run(txtTemp);
                            Run3.FontSize = firsttextwidth;
                            Run3.FontFamily = ChartFonts.TextFamily10;
                            tb.Inlines.Add(Run3);
                            TextBlock tb2 = new TextBlock();
                            Options.FormatWholeDegrees(cs[TopPadding], out txtTemp);
                            Run3 = new Run(txtTemp);
                            Run3.FontSize = CurrentFontSize * 0.6;
                            Run3.FontFamily = ChartFonts.TextFamily25;
                            tb2.Inlines.Add(Run3);
                            tb2.VerticalAlignment = VerticalAlignment.Bottom;
                            tb2.TextAlignment = TextAlignment.Center;
                            tb2.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[id[TopPadding]]);
                            Grid.SetRow(tb2, 1);
                            Grid.SetColumn(tb2, 2);
                            hpanel.Children.Add(tb2);

                            tb.TextAlignment = TextAlignment.Left;
                            tb.HorizontalAlignment = HorizontalAlignment.Left;
                            tb.VerticalAlignment = VerticalAlignment.Center;
                            tb.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[id[TopPadding]]);
                            Grid.SetRow(tb, 0);
                            Grid.SetRowSpan(tb, 2);
                            Grid.SetColumn(tb, 0);
                            hpanel.Children.Add(tb);
                            StackPanel sp = new StackPanel();
                            sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                            if (Convert.ToDouble(popRows[AltCounter]["Width"]) != 0)
                            {
                                if (Double.NaN.CompareTo(Convert.ToDouble(popRows[AltCounter]["Width"])) != 0)
                                {
                                    sp.Width = Convert.ToDouble(popRows[AltCounter]["Width"]) * scale;
                                }
                            }
                            StackPanel sp2 = new StackPanel();
                            SetStackAlignment(popRows[AltCounter]["Align"].ToString(), ref sp2);
                            sp2.Children.Add(hpanel);
                            sp.Children.Add(sp2);
                            Canvas.SetLeft(sp, x1);
                            Canvas.SetTop(sp, y1);
                            aiti.Children.Add(sp);
                        }
                    }
                    
                    CenterY = CenterY + 1;
                    if (CenterY > 12)
                        CenterY = CenterY - 12;

                    RunningSign = RunningSign + 1;
                    if (RunningSign > 12)
                        RunningSign = RunningSign - 12;
                    if (ChartTypeCode == 62)
                    {
                        // Type 62 moves HouseSign to the next cusp's house. Past the end of
                        // HouseSequence it falls to 0.
                        if ((HouseIndex + 2) < HouseSequence.Length)
                            HouseSign = HouseSequence[HouseIndex + 2];
                        else
                            HouseSign = 0;
                    }
                    else
                    {
                        // Outside type 62, HouseSign follows CenterY, so the default counting loop
                        // on the next pass looks at the new house.
                        HouseSign = CenterY;
                    }

                }
            }
            catch (Exception Ex)
            {
                // Any exception stops the remaining passes and is shown in a message box with a
                // method tag appended. Labels already added to aiti stay on the canvas.
                MessageBox.Show(Ex.Message + "PlotPopulation_KP()");
            }
        }
    }
}

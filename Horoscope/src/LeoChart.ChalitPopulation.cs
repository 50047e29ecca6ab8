/*
 * Draws a Chalit chart as WPF TextBlocks on the aiti canvas. Each label is placed by looking up
 * rows of GlobalState.ChalitPopTable by HouseNo and Population, then passing the row's X, Y,
 * Align, Width, Height and Angle through CalculatePopulationOffset and ApplyTextLayout. The single
 * method has two exclusive paths. When ShowLabels is set and either IsDirty or aise is 1, it
 * writes one label per house from House_KP results and returns. Otherwise it writes each house
 * name followed by the planets in that house. Both paths share the scale factors computed at the
 * start and step through houses with CenterY, which wraps from 12 back to 1.
 */
using DallaRa;
using System.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoChart : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {

        #region Functions

        /// <summary>
        /// In the label branch, CenterY and HouseSign are read as earlier code left them, because
        /// only the other branch assigns them; the rest of the method relies on fields such as
        /// OriginX and the label arrays being filled beforehand.
        /// </summary>
        private void PlotPopulationChalit2(double WidthCanvas, string pcpu)
        {
            try
            {
                LoadChartLabels();

                int i;

                string v;
                DataRow[] dr;

                double stsize;
                double size = 1;
                int left, top; // Text position

                // Both position arrays are replaced on every call, so nothing from an earlier
                // drawing survives, and any house or planet not drawn this time stays at 0,0.
                PlanetTextPositions = new int[13, 2];
                HouseTextPositions = new int[12, 2];
                ActiveStyleCode = ChartStyleNo;

                // Diffy and Diffx are ratios of the current inner size to the design size; an
                // inner width of 600 against a design width of 400 gives Diffx 1.5, and every
                // table coordinate is scaled by it.
                double Diffy = InnerHeight / DesignChartHeight;
                double Diffx = InnerWidth / DesignChartWidth;
                // WidthCanvas becomes a ratio too, but against DesignChartHeight, and after this
                // line it is used only to cap fontScale.
                WidthCanvas /= DesignChartHeight;

                // fontScale takes the smaller of Diffx and that ratio, so Diffx 1.5 with a ratio
                // of 1.2 gives 1.2.
                double fontScale = Diffx;
                if (Diffx > WidthCanvas)
                    fontScale = WidthCanvas;

                // OriginX and OriginY are changed in place, so each call builds on whatever values the
                // previous call left behind.
                OriginX = DesignOffsetX + OriginX * Diffx;
                OriginY = DesignOffsetY + OriginY * Diffy;

                // sf is the mean of both ratios and scales every font size; Diffx 1.5 and Diffy
                // 0.9 give 1.2.
                double sf = (Diffy + Diffx) / 2;
                // stsize sizes the name and planet runs and CurrentFontSize the numeral, degree
                // and house-name text; these starting values hold until a found row recomputes
                // them, and a label whose lookup finds no row uses whatever size the previous
                // label left.
                stsize = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;
                CurrentFontSize = (int)ChartFonts.TextSize10;
                // Variants other than 0 and 11 start 5 points lower; with TextSize10 14,
                // FontSizeOffset 1 and sf 1.2 that gives (14 - 5 + 1) * 1.2 = 12 instead of 18.
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    CurrentFontSize = (int)(ChartFonts.TextSize10 - 5);
                }
                CurrentFontSize += FontSizeOffset;
                CurrentFontSize = (int)(CurrentFontSize * sf);
                stsize = (int)(stsize * sf);

                // AltCounter has two roles: in the label branch it indexes the matching cusp
                // entry, and in the planet path it is the Population step during table lookups.
                AltCounter = 0;
                TextBlock tx = new TextBlock();

                // The label branch writes, for each of the 12 houses, a Roman numeral, the name at
                // NakshatraNames[PlanetCodes[AltCounter]] and the degree-minute text of
                // PlanetLongitudes[AltCounter], then returns without drawing house names or
                // planets.
                if (ShowLabels && (IsDirty || aise == 1))
                {
                    // A new House_KP is created on every pass through this branch, and its four
                    // out parameters overwrite the fields before any of them is read.
                    CuspCalculator = new DallaRa.House_KP();
                    CuspCalculator.CallChalitDegreesCalc(out PlanetLongitudes, out CuspLongitudes, out SignCodes, out PlanetCodes);

                    // strField is indexed by HouseIndex - 1, which here runs from 1 to 12.
                    string[] strField = { "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX", "X", "XI", "XII" };

                    for (HouseIndex = 1; HouseIndex <= 12; HouseIndex++)
                    {
                        // Styles 1, 4, 5 and 6 take rows with HouseNo HouseIndex + 24 (25 to 36 in
                        // drawing order), while styles 2 and 3 key on CenterY + 24; any other
                        // style draws nothing here, but CenterY still advances.
                        if (ActiveStyleCode == 1 || ActiveStyleCode == 4 || ActiveStyleCode == 5 ||
                          ActiveStyleCode == 6)
                        {
                            // Scans entries 1 to 12 for the value CenterY - 1. The last match
                            // wins, and with no match AltCounter keeps its previous value, which
                            // is 0 on the first house.
                            for (i = 1; i <= 12; i++)
                            {
                                if (CenterY - 1 == PlanetCodes[i])
                                    AltCounter = i;
                            }

                            // In this branch Population is fixed at 1, and only the first row by
                            // PopulationNo is used.
                            dr = GlobalState.ChalitPopTable.Select("HouseNo=" + (HouseIndex + 24) + " and Population=1", "PopulationNo ASC");

                            // v only contributes its length to CalculatePopulationOffset.
                            v = NumberLabels[HouseSign - 1];

                            left = 0;
                            top = 0;

                            if (dr.Length > 0)
                            {
                                // size is the row's FontSize divided by 10, times fontScale;
                                // FontSize 8 with fontScale 1.2 gives 0.96.
                                size = Convert.ToDouble(dr[0]["FontSize"]) / 10 * fontScale;

                                // Both sizes add the row's FontSize to the base size and multiply
                                // by sf; FontSize 2, TextSize10 14, BitFieldWidth 3, offset 1 and
                                // sf 1.2 give (2 + 12) * 1.2 = 16.8, and CurrentFontSize rounds
                                // that to 17.
                                stsize = Convert.ToInt32(dr[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset);
                                stsize *= sf;
                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(dr[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * sf);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    // Only the numeral and degree runs shrink, to 80 %, for
                                    // variants other than 0 and 11; the name run keeps stsize.
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }

                                // Elements 0 and 1 of the returned array become left and top;
                                // Convert.ToInt32 rounds them to the nearest integer, with halves
                                // going to even.
                                double[] ret = CalculatePopulationOffset(System.Convert.ToInt32(dr[0]["X"]), System.Convert.ToInt32(dr[0]["Y"]),
                                       dr[0]["Align"].ToString(), size, v.Length, OriginX, OriginY, Diffx, Diffy, Convert.ToDouble(dr[0]["Width"]));

                                left = System.Convert.ToInt32(ret[0]);
                                top = System.Convert.ToInt32(ret[1]);
                            }
                            // Uids here are tx1 to tx12. The three runs mix TextFamily25 at
                            // CurrentFontSize for the numeral and degrees with TextFamily10 at
                            // stsize for the name.
                            tx = new TextBlock();
                            tx.Uid = "tx" + HouseIndex.ToString();
                            // ColorRampB is indexed by CenterY - 1, so CenterY must lie between 1
                            // and 12 on entry.
                            tx.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[CenterY - 1]);
                            Run fnt = new Run();
                            fnt.Text = strField[HouseIndex - 1] + " ";
                            fnt.FontFamily = ChartFonts.TextFamily25;
                            fnt.FontSize = CurrentFontSize;
                            tx.Inlines.Add(fnt);

                            fnt = new Run();
                            // The PlanetCodes entry is cast to int to index NakshatraNames; with
                            // AltCounter 0, entry 0 of both arrays is used.
                            fnt.Text = NakshatraNames[(int)PlanetCodes[AltCounter]];
                            fnt.FontSize = stsize;
                            fnt.FontFamily = ChartFonts.TextFamily10;
                            tx.Inlines.Add(fnt);

                            string s1;
                            // Options is created once, on first need, and reused on later passes
                            // and calls.
                            if (Options == null)
                                Options = new CalculationHelpers();
                            Options.FormatDegreeMinute(PlanetLongitudes[AltCounter], out s1);

                            fnt = new Run();
                            fnt.Text = " " + s1;
                            fnt.FontFamily = ChartFonts.TextFamily25;
                            fnt.FontSize = CurrentFontSize;
                            tx.Inlines.Add(fnt);

                            if (dr.Length > 0)
                            {
                                // ApplyTextLayout receives tx by ref and applies the row's layout
                                // values; when there is no row, the text is only centred and sits
                                // at 0,0.
                                ApplyTextLayout(dr[0]["Align"].ToString(), Diffx, Diffy,
                                    Convert.ToDouble(dr[0]["Width"]), Convert.ToDouble(dr[0]["Height"]), Convert.ToInt32(dr[0]["Angle"]), ref tx);
                            }
                            else
                                tx.TextAlignment = TextAlignment.Center;
                            Canvas.SetLeft(tx, left);
                            Canvas.SetTop(tx, top);

                            aiti.Children.Add(tx);


                        }
                        else if (ActiveStyleCode == 2 || ActiveStyleCode == 3)
                        {
                            // Only ChartTypeCode 62 searches for the cusp here. In other cases AltCounter
                            // keeps the value it had before.
                            if (ChartTypeCode == 62)
                            {
                                // Same search as the other style group: the last entry equal to
                                // CenterY - 1 sets AltCounter.
                                for (int pos = 1; pos <= 12; pos++)
                                {
                                    if (CenterY - 1 == PlanetCodes[pos])
                                    {
                                        AltCounter = pos;
                                    }
                                }
                            }


                            // The key is the house counter CenterY rather than the drawing
                            // position HouseIndex.
                            dr = GlobalState.ChalitPopTable.Select("HouseNo=" + (CenterY + 24) + " and Population=1", "PopulationNo ASC");

                            v = NumberLabels[HouseSign - 1];

                            left = 0;
                            top = 0;

                            if (dr.Length > 0)
                            {
                                size = Convert.ToDouble(dr[0]["FontSize"]) / 10 * fontScale;

                                stsize = Convert.ToInt32(dr[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset);
                                stsize *= sf;
                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(dr[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * sf);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    // This style group shrinks the numeral and degree runs to 90 %
                                    // instead of 80 %.
                                    CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                }

                                double[] ret = CalculatePopulationOffset(System.Convert.ToInt32(dr[0]["X"]), System.Convert.ToInt32(dr[0]["Y"]),
                                    dr[0]["Align"].ToString(), size, v.Length, OriginX, OriginY, Diffx, Diffy, Convert.ToDouble(dr[0]["Width"]));

                                left = System.Convert.ToInt32(ret[0]);
                                top = System.Convert.ToInt32(ret[1]);
                            }


                            tx = new TextBlock();
                            tx.Uid = "tx" + HouseIndex.ToString();
                            tx.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[CenterY - 1]);

                            Run fnt = new Run();
                            fnt.Text = strField[HouseIndex - 1] + " ";
                            fnt.FontFamily = ChartFonts.TextFamily25;
                            fnt.FontSize = CurrentFontSize;
                            tx.Inlines.Add(fnt);

                            fnt = new Run();
                            fnt.Text = NakshatraNames[(int)PlanetCodes[AltCounter]];
                            fnt.FontSize = stsize;
                            fnt.FontFamily = ChartFonts.TextFamily10;
                            tx.Inlines.Add(fnt);

                            string s1;
                            if (Options == null)
                                Options = new CalculationHelpers();
                            Options.FormatDegreeMinute(PlanetLongitudes[AltCounter], out s1);


                            fnt = new Run();
                            fnt.Text = " " + s1;
                            fnt.FontFamily = ChartFonts.TextFamily25;
                            fnt.FontSize = CurrentFontSize;
                            tx.Inlines.Add(fnt);

                            if (dr.Length > 0)
                            {
                                ApplyTextLayout(dr[0]["Align"].ToString(), Diffx, Diffy,
                                    Convert.ToDouble(dr[0]["Width"]), Convert.ToDouble(dr[0]["Height"]), Convert.ToInt32(dr[0]["Angle"]), ref tx);

                            }
                            else
                                tx.TextAlignment = TextAlignment.Center;
                            Canvas.SetLeft(tx, left);
                            Canvas.SetTop(tx, top);

                            aiti.Children.Add(tx);




                        }


                        // CenterY moves one house per pass and wraps, so a start of 11 visits 11,
                        // 12, 1, 2 and on to 10.
                        CenterY++;
                        if (CenterY > 12)
                            CenterY -= 12;


                    }

                    // Returning here skips the whole house-and-planet path, including the
                    // LastPlanetNo choice.
                    return;
                }

                // LastPlanetNo is how many entries of PlanetSignCodes are treated as planets: 12, 10 or 9, depending
                // on mode.
                if (ChartTypeCode == 81 || DallaRa.GlobalFunction.OptUNP)
                {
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

                // Copies entries 0 to 12, so BaseLabels and DisplayLabels both need at least 13
                // entries; planet labels are later read from DisplayLabels by planet index.
                for (HouseIndex = 0; HouseIndex < 13; HouseIndex++)
                {
                    DisplayLabels[HouseIndex] = BaseLabels[HouseIndex];
                }

                DisplayLabels[10] = BaseLabels[10];
                ActiveStyleCode = ChartStyleNo;

                // HouseSign is the house being drawn and must lie between 1 and 12, because HouseSign - 1
                // indexes NumberLabels and ColorRampB.
                if (ChartTypeCode == 62)
                {
                    // For ChartTypeCode 62 the first house is HouseSequence[1]; later passes read
                    // from index HouseIndex + 2.
                    HouseSign = HouseSequence[1];
                }
                else
                {
                    HouseSign = PlanetSignCodes[0];
                }

                // Outside ChartTypeCode 62, the end of each pass sets HouseSign to the advanced
                // CenterY, so the two stay equal; for 62, HouseSign follows HouseSequence while
                // CenterY just counts up.
                CenterY = HouseSign;

                AltCounter = 0;
                Cursor = 0;
                // RunningSign starts at HouseSequence[1] and advances with wrap once per house.
                RunningSign = HouseSequence[1];

                // For each of the 12 houses, the code draws the house name first and then each
                // planet whose house code in PlanetSignCodes equals CenterY.
                for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                {
                    // PlanetNo is reused three ways per house: first as the planet counter, then
                    // as the Population step, then as the planet index.
                    PopulationBase = 0;
                    PlanetNo = 1;

                    // Counts the planets whose house code equals HouseSign. This count plus one picks
                    // the table layout set (Population) that matches how crowded the house is.
                    while (PlanetNo <= LastPlanetNo)
                    {
                        // Counting uses HouseSign while the drawing loop below matches CenterY;
                        // the two agree except under ChartTypeCode 62.
                        if (PlanetSignCodes[PlanetNo] == HouseSign)
                        {
                            PopulationBase++;
                        }
                        PlanetNo++;
                    }
                    PlanetNo = 0;

                    // With three planets in the house, PopulationBase becomes 4, so the first
                    // lookup asks for Population 4.
                    PopulationBase = PopulationBase + 1;
                    // Tries Population values from PopulationBase up to PopulationBase + 14 and stops at the first one
                    // that has rows. If none has rows, dr is empty and the name is drawn at (0,0)
                    // centred.
                    do
                    {

                        // HouseNo here is the drawing position 1 to 12, not the sign, and dr[0] of
                        // the result places the house name.
                        dr = GlobalState.ChalitPopTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationBase + PlanetNo) + "", "PopulationNo ASC");

                        if (dr.Length != 0)
                            break;
                        PlanetNo = PlanetNo + 1;
                    }
                    while (PlanetNo < 15);


                    // As in the label branch, v only supplies a length to
                    // CalculatePopulationOffset.
                    v = NumberLabels[HouseSign - 1];


                    left = 0;
                    top = 0;


                    if (dr.Length > 0)
                    {
                        size = Convert.ToDouble(dr[0]["FontSize"]) / 10 * fontScale;

                        stsize = Convert.ToInt32(dr[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset);
                        stsize *= sf;
                        CurrentFontSize = Convert.ToInt32((Convert.ToInt32(dr[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * sf);
                        if (ChartVariant != 0 && ChartVariant != 11)
                        {
                            CurrentFontSize = (int)(CurrentFontSize * 0.8);
                        }

                        double[] ret = CalculatePopulationOffset(System.Convert.ToInt32(dr[0]["X"]), System.Convert.ToInt32(dr[0]["Y"]),
                            dr[0]["Align"].ToString(), size, v.Length, OriginX, OriginY, Diffx, Diffy, Convert.ToDouble(dr[0]["Width"]));

                        left = System.Convert.ToInt32(ret[0]);
                        top = System.Convert.ToInt32(ret[1]);
                    }


                    // The house-name position is stored in HouseTextPositions, which has 12 rows, one for each
                    // HouseIndex.
                    HouseTextPositions[HouseIndex, 0] = left;
                    HouseTextPositions[HouseIndex, 1] = top;

                    tx = new TextBlock();
                    tx.Uid = "tx" + HouseIndex.ToString();
                    // The house name text and colour both come from HouseSign - 1.
                    tx.Text = NumberLabels[HouseSign - 1];
                    tx.Foreground = new SolidColorBrush(ColorScheme.ColorRampB[HouseSign - 1]);
                    tx.FontFamily = ChartFonts.TextFamily25;


                    tx.FontSize = CurrentFontSize;


                    if (dr.Length > 0)
                    {
                        ApplyTextLayout(dr[0]["Align"].ToString(), Diffx, Diffy,
                            Convert.ToDouble(dr[0]["Width"]), Convert.ToDouble(dr[0]["Height"]), Convert.ToInt32(dr[0]["Angle"]), ref tx);

                    }
                    else
                        tx.TextAlignment = TextAlignment.Center;
                    Canvas.SetLeft(tx, left);
                    Canvas.SetTop(tx, top);

                    aiti.Children.Add(tx);
                    // Per-house counters: num4 counts every planet drawn in this house, num6 and n
                    // count "+" and "-" planets starting at -1 so the first of each gets 0, and
                    // num5 holds num4 while it is swapped out.
                    AltCounter = 0;
                    int num3 = 0;
                    int num4 = 0;
                    int num5 = 0;
                    int num6 = -1;
                    int n = -1;

                    // PlanetSignCodes[1..LastPlanetNo] holds each planet's house. Index 0 is not a planet; it holds
                    // the starting house.
                    for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                    {
                        if (PlanetSignCodes[PlanetNo] == CenterY)
                        {
                            // Resetting AltCounter makes each planet's lookup start again at
                            // PopulationBase.
                            AltCounter = 0;
                            num4++;

                            v = "";
                            // GetPlanetSign2 returns 0 for the "-" group and 2 for the "+" group;
                            // any other code leaves v empty, and the planet takes the plain
                            // branch.
                            AspectCode = GetPlanetSign2(PlanetNo);
                            if (AspectCode == 0)
                            {
                                v += "-";
                            }
                            else if (AspectCode == 2)
                            {
                                v += "+";
                            }

                            if (v == "+")
                            {
                                num6 = num6 + 1;
                                // "+" planets use rows with HouseNo 13 to 24, taken from
                                // (HouseIndex + 1) mod 12 + 13, the next house's number plus 12. For
                                // example, HouseIndex 0 gives 14 and HouseIndex 10 gives 24.
                                num3 = System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(HouseIndex + 1, 12) + 13);


                                do
                                {
                                    dr = GlobalState.ChalitPopTable.Select("HouseNo=" + num3 + " and Population=" + (PopulationBase + AltCounter) + "", "PopulationNo ASC");

                                    if (dr.Length != 0)
                                        break;
                                    AltCounter = AltCounter + 1;
                                }
                                while (AltCounter < 15);


                                // num4 is saved in num5 and replaced by the "+" count, so the
                                // first "+" planet in a house reads row 0 of its own result set
                                // and the second reads row 1.
                                num5 = num4;
                                num4 = num6;
                            }
                            else if (v == "-")
                            {
                                n = n + 1;
                                // "-" planets key on the current position plus 13, giving HouseNo
                                // 13 for HouseIndex 0 and 24 for HouseIndex 11.
                                num3 = System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(HouseIndex, 12) + 13);

                                do
                                {
                                    dr = GlobalState.ChalitPopTable.Select("HouseNo=" + num3 + " and Population=" + (PopulationBase + AltCounter) + "", "PopulationNo ASC");

                                    if (dr.Length != 0)
                                        break;
                                    AltCounter = AltCounter + 1;
                                }
                                while (AltCounter < 15);


                                num5 = num4;
                                num4 = n;
                            }
                            else
                            {
                                // Plain planets query the same HouseNo and Population sequence as
                                // the house name, so they get the name's row set. Row 0 belongs to
                                // the name, and the k-th planet, counting every planet in the
                                // house, reads row k. For plain, "+", plain, the plain planets
                                // read rows 1 and 3.
                                num5 = num4;
                                num3 = System.Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(HouseIndex, 12) + 1);

                                do
                                {
                                    dr = GlobalState.ChalitPopTable.Select("HouseNo=" + num3 + " and Population=" + (PopulationBase + AltCounter) + "", "PopulationNo ASC");

                                    if (dr.Length != 0)
                                        break;
                                    AltCounter = AltCounter + 1;
                                }
                                while (AltCounter < 15);
                            }


                            // From here v holds the planet label, and its length feeds the offset.
                            v = DisplayLabels[PlanetNo];


                            left = 0;
                            top = 0;


                            if (dr.Length > 0)
                            {
                                // The row is picked by num4, so a house with more planets than
                                // rows in the result set has no row for the later ones.
                                size = Convert.ToDouble(dr[num4]["FontSize"]) / 10 * fontScale;

                                stsize = Convert.ToInt32(dr[num4]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset);
                                stsize *= sf;
                                CurrentFontSize = Convert.ToInt32((Convert.ToInt32(dr[num4]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * sf);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }
                                double[] ret = CalculatePopulationOffset(System.Convert.ToInt32(dr[num4]["X"]), System.Convert.ToInt32(dr[num4]["Y"]),
                                       dr[num4]["Align"].ToString(), size, v.Length, OriginX, OriginY, Diffx, Diffy, Convert.ToDouble(dr[num4]["Width"]));

                                left = System.Convert.ToInt32(ret[0]);
                                top = System.Convert.ToInt32(ret[1]);
                            }

                            // PlanetTextPositions is sized 13 because planet indexes run from 1 to 12.
                            PlanetTextPositions[PlanetNo, 0] = left;
                            PlanetTextPositions[PlanetNo, 1] = top;


                            tx = new TextBlock();
                            tx.Text = DisplayLabels[PlanetNo];
                            // Planet Uids are the bare HouseIndex, without the tx prefix used for
                            // house names.
                            tx.Uid = (HouseIndex).ToString();
                            tx.FontFamily = ChartFonts.TextFamily10;
                            tx.FontSize = stsize;

                            if (dr.Length > 0)
                            {
                                ApplyTextLayout(dr[num4]["Align"].ToString(), Diffx, Diffy,
                                    Convert.ToDouble(dr[num4]["Width"]), Convert.ToDouble(dr[num4]["Height"]), Convert.ToInt32(dr[num4]["Angle"]), ref tx);

                            }
                            else
                                tx.TextAlignment = TextAlignment.Center;

                            // Planet colour comes from ColorRampA by planet index, so it needs
                            // entries up to LastPlanetNo.
                            tx.Foreground = new SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                            Canvas.SetLeft(tx, left);
                            Canvas.SetTop(tx, top);

                            aiti.Children.Add(tx);
                            // Restores the total planet count after a "+" or "-" swap, so the next
                            // plain planet continues the shared row numbering.
                            num4 = num5;
                        }

                    }

                    CenterY++;
                    if (CenterY > 12)
                        CenterY -= 12;

                    RunningSign++;
                    if (RunningSign > 12)
                        RunningSign -= 12;

                    // For ChartTypeCode 62 the next house comes from HouseSequence. Past the end of that
                    // array HouseSign becomes 0, and NumberLabels[HouseSign - 1] would then index -1.
                    if (ChartTypeCode == 62)
                    {
                        // Pass k reads HouseSequence[k + 2]. With 13 entries, passes 0 to 10 read
                        // entries 2 to 12, and the 0 set on the final pass is never drawn because
                        // the loop ends.
                        if (HouseIndex + 2 < HouseSequence.Length)
                            HouseSign = HouseSequence[HouseIndex + 2];
                        else
                            HouseSign = 0;
                    }
                    else
                    {
                        HouseSign = CenterY;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the drawing and shows its message with the method name
                // appended directly; TextBlocks already added to aiti stay on the canvas.
                System.Windows.MessageBox.Show(ex.Message + "PlotPopulationChalit()");
            }
        }

        #endregion
    }

}

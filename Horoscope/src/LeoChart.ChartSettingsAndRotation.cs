/*
 * Recomputes the chart's planet sign data and repaints it when the chart type, rotation, language,
 * layout or package settings change. SetChartType and SetChartMode store a code in ChartTypeCode
 * and, unless PackageType rules it out, call UpdateChartType, which runs LoadChartArray,
 * ApplyRotation or CopyTransitChart. Those three refill PlanetSignCodes, aioe and sometimes
 * HouseSequence through DallaRa.LeoChart.ShowChart. When ApplyRotation paints the rotated chart
 * itself, it sets IsRotatedPainted so that SetChartType skips RenderChart. PaintRotatedCusp2 and
 * PaintTriptakiChart both scale a border design row to DesignWidth and DesignHeight before
 * drawing, and most methods report failures in a MessageBox instead of rethrowing.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DallaRa;


namespace Horoscope
{
    public sealed partial class LeoChart : UserControl
    {
        /// <summary>
        /// Compares the planet's sign in aioe with its sign in PlanetSignCodes. It returns 1 when
        /// both fall in the same sign, 2 when the aioe sign is 1 to 6 signs ahead, and 0 when it is
        /// 7 to 11 ahead or an exception occurs. For example, natal sign 5 and transit sign 2 give
        /// (2 - 5 + 12) % 12 = 9, which is above 6, so the result is 0.
        /// </summary>
        private int GetPlanetSign2(int planet) //determine planet's sign
        {
            int natalSign, transitSign;
            int ascendant;
            int returnValue = 0;
            try
            {
                ascendant = PlanetSignCodes[0];
                // Both positions are taken relative to the ascendant in PlanetSignCodes[0] and wrapped into
                // 0..12 before adding 1, so a planet in the ascendant's own sign gives 1. For
                // example, ascendant 10 and planet 3 give WrapValue(-7, 12) = 5, so the sign is 6.
                natalSign = Convert.ToInt32(WrapValue(PlanetSignCodes[planet] - ascendant, 12d) + 1d);
                transitSign = Convert.ToInt32(WrapValue(aioe[planet] - ascendant, 12d) + 1d);
                // Adding 12 keeps the left operand non-negative, because C# % keeps the sign of
                // the dividend. A distance of exactly 6 signs falls to the final branch and gives
                // 2.
                if ((transitSign - natalSign + 12) % 12 > 6)
                {
                    returnValue = 0;
                }
                else if ((transitSign - natalSign + 12) % 12 == 0)
                {  // same sign, so compare the planet rasi and transit planet rasi
                    returnValue = 1;
                }
                else
                {
                    returnValue = 2;
                }
            }
            catch (Exception ex)
            {
                // Each assignment to returnValue comes after both signs are computed, so any
                // failure leaves the initial 0 as the result.
                MessageBox.Show(ex.Message + "GetPlanetSign()");
            }

            return returnValue;
        }

        public int GetChartX(int position)  //calculate start position for drawing planet in Leo Chart
        {
            double offset;
            // This is the offset of the position from aipl, shifted by aipe, and then scaled by
            // both aisn and WidthUnit. Convert.ToInt32 rounds half to even rather than truncating.
            offset = position - aipl + aipe;

            // For example, position 5, aipl 3 and aipe 1 give offset 3. If aisn is 2 and WidthUnit
            // is 10, the result is 60.
            return Convert.ToInt32(offset * aisn * WidthUnit);
        }

        public int GetChartY(int position)
        {
            double offset;
            // This mirrors GetChartX on the vertical axis, using ScaleY, SignWidthY, aiso and
            // HeightUnit.
            offset = position - ScaleY + SignWidthY;
            // For example, position 4, ScaleY 2 and SignWidthY 1 give offset 3. This is then
            // multiplied by aiso and HeightUnit in the same way as the horizontal case.
            return Convert.ToInt32(offset * aiso * HeightUnit);
        }

        /// <summary>
        /// Called from SetChartType and SetChartMode after the new code has been stored.
        /// ApplyRotation and CopyTransitChart rewrite ChartTypeCode, so GetChartType afterwards
        /// returns the mapped code rather than the one passed in.
        /// </summary>
        private void UpdateChartType()
        {
            // The branches are checked in order. The first applies only when aise is 0 and ChartTypeCode is
            // below 99. Codes 100 and above are rotation requests, and 99 is the transit overlay.
            // When aise is not 0 and ChartTypeCode is below 99, nothing is recalculated.
            if (aise == 0 && ChartTypeCode < 99)
            {
                // LoadChartArray can also reset ChartTypeCode to 0 when PackageType is 13.
                LoadChartArray();
            }
            else if (ChartTypeCode >= 100)
            {
                ApplyRotation();
            }
            else if (ChartTypeCode == 99)
            {
                CopyTransitChart();
            }
        }

        /// <summary>
        /// Copies the current name arrays into the fields used for drawing and formats each
        /// planet's degree. When aise is 1, ReloadFontSettings runs first, so airo, airp,
        /// PlanetNamesLong and UpagrahaNames are rebuilt by LoadResourceNames before they are
        /// copied.
        /// </summary>
        private void LoadChartLabels()
        {
            if (aise == 1)
            {
                ReloadFontSettings();
            }

            // These assignments share the array references rather than copying the arrays, so a
            // later LoadResourceNames call replaces the source fields but not these.
            aiop = airo;
            BaseLabels = airp;
            aios = PlanetNamesLong;
            aior = UpagrahaNames;
            // aiof has 13 slots and the loop runs over PlanetDegree.Length, so the active set must
            // hold no more than 13 degrees.
            aiof = new string[13];
            for (int i = 0; i < DallaRa.GlobalFunction.ActiveSet.PlanetDegree.Length; i++)
            {
                // Each degree is reduced with WrapValue against 30, the width of one sign, before
                // it is formatted into aiof.
                Options.FormatDegreeMinute(WrapValue(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[i], 30d), out aiof[i]);
            }

            // The early return gives the same result as an else branch: the alternate theme uses
            // DefaultScheme, and otherwise FontScheme is used.
            if (UseAltTheme)
            {
                ColorScheme = GlobalState.DefaultScheme;
                return;
            }

            ColorScheme = GlobalState.FontScheme;
        }

        /// <summary>
        /// Blanks the text of each child of aiti that has a non-empty Uid, but leaves the child in
        /// place. The cast requires every such child to be a TextBlock, and no exception is caught
        /// here.
        /// </summary>
        private void ClearTextBlocks()
        {
            string uid = null;
            for (int i = 0; i < aiti.Children.Count; i++)
            {
                // A WPF element's Uid defaults to an empty string, so children that were never
                // given a Uid are skipped.
                uid = aiti.Children[i].Uid.ToString();
                if (uid != "")
                {
                    TextBlock textBlock = (TextBlock)aiti.Children[i];
                    textBlock.Text = "";
                }
            }
        }

        /// <summary>
        /// Runs a new calculator for the current ChartTypeCode and replaces PlanetSignCodes, aioe
        /// and YearlyForecast through its out and ref arguments.
        /// </summary>
        public void LoadChartArray()
        {
            try
            {
                byte[] houses = new byte[13];
                DallaRa.LeoChart calculator = new DallaRa.LeoChart();
                // The calculator fills PlanetSignCodes, aioe and houses in place. The house order is kept
                // only for chart type 62.
                calculator.ShowChart(ChartTypeCode, out PlanetSignCodes, out aioe, out houses, ref YearlyForecast);
                if (ChartTypeCode == 62)
                {
                    HouseSequence = houses;
                }

                // For package 13 the code is reset to 0 after the calculation, so the next
                // GetChartType returns 0 rather than the code that was requested.
                if (PackageType == 13)
                {
                    ChartTypeCode = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "GetChartArray()");
            }
        }

        /// <summary>
        /// Builds a transit overlay. PlanetSignCodes keeps the natal ascendant at index 0 and takes
        /// transit signs for every other index.
        /// </summary>
        public void CopyTransitChart()
        {
            try
            {
                DallaRa.SetClass savedSet = new DallaRa.SetClass();
                // Both ShowChart calls use code 0, so the natal pass and the transit pass compute
                // the same base chart type.
                ChartTypeCode = 0;
                DallaRa.LeoChart calculator = new DallaRa.LeoChart();
                calculator.ShowChart(ChartTypeCode, out PlanetSignCodes, out aioe, out HouseSequence);
                // savedSet takes a snapshot of the natal ActiveSet before ActiveSet is switched to
                // TransitChartSet. The snapshot is later used to restore the natal ascendant
                // degree.
                savedSet.CopyInputVars(ref DallaRa.GlobalFunction.ActiveSet);
                savedSet.CopyAstroOptions(ref DallaRa.GlobalFunction.ActiveSet);
                savedSet.CopyCalculations(ref DallaRa.GlobalFunction.ActiveSet);
                savedSet.CopyHoraryData(ref DallaRa.GlobalFunction.ActiveSet);
                DallaRa.GlobalFunction.ActiveSet = null;
                // From here on, GlobalFunction.ActiveSet is TransitChartSet, and the method
                // returns with it still active. PlanetDegreeCalcFlag is cleared before
                // SetAstroData runs against that set.
                DallaRa.GlobalFunction.ActiveSet = DallaRa.GlobalFunction.TransitChartSet;
                DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
                DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
                astronomy.SetAstroData();
                byte[] transitSigns;
                // This second call overwrites aioe and HouseSequence with transit results. Only
                // the transit signs go into the local array.
                calculator.ShowChart(ChartTypeCode, out transitSigns, out aioe, out HouseSequence);
                // The transit set receives the natal ascendant degree, so code that reads
                // ActiveSet.PlanetDegree[0] later sees the natal value.
                DallaRa.GlobalFunction.ActiveSet.PlanetDegree[0] = savedSet.PlanetDegree[0];
                // Index 0 (the ascendant) is skipped, so PlanetSignCodes keeps the natal ascendant while
                // every other entry takes the transit sign. This assumes PlanetSignCodes is at least as long
                // as transitSigns.
                for (byte i = 1; i < transitSigns.Length; i++)
                {
                    PlanetSignCodes[i] = transitSigns[i];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "ChartsTypeSelection()");
            }
        }

        public int GetRotation()
        {
            return DisplayMode;
        }

        /// <summary>
        /// Storing DisplayMode does not recompute anything. It only takes effect when ApplyRotation
        /// runs for codes 100 to 102.
        /// </summary>
        public void SetRotation(int value)
        {
            DisplayMode = value;
        }

        /// <summary>
        /// Recomputes the chart for a rotation request, then rotates it by DisplayMode houses. Type
        /// 62 rotates the house order and paints it directly, while the other types shift the
        /// ascendant sign code.
        /// </summary>
        public void ApplyRotation()
        {
            try
            {
                IsRotatedPainted = false;
                int house = 0;
                // Rotation codes are mapped to base chart types: 100 becomes 0, 101 becomes 62 and
                // 102 becomes 61. After this, ChartTypeCode no longer holds the rotation code.
                if (ChartTypeCode == 100)
                {
                    ChartTypeCode = 0;
                }
                else if (ChartTypeCode == 101)
                {
                    ChartTypeCode = 62;
                }
                else if (ChartTypeCode == 102)
                {
                    ChartTypeCode = 61;
                }

                DallaRa.LeoChart calculator = new DallaRa.LeoChart();
                byte[] houses = new byte[13];
                // The out arguments replace PlanetSignCodes and aioe, so any earlier rotation is
                // discarded before this one is applied.
                calculator.ShowChart(ChartTypeCode, out PlanetSignCodes, out aioe, out houses, ref YearlyForecast);
                if (ChartTypeCode == 62)
                {
                    HouseSequence = houses;
                    // The target house is taken from the first house before the rotation and
                    // wrapped with a single subtraction. For example, HouseSequence[1] 11 and
                    // DisplayMode 3 give 14, which becomes 2.
                    house = HouseSequence[1] + DisplayMode;
                    if (house > 12)
                    {
                        house -= 12;
                    }

                    // DisplayMode is used as an array size and as an index bound, so it must lie
                    // from 0 to 12.
                    byte[] shifted = new byte[DisplayMode];
                    // Slots 1 to 12 are rotated left by DisplayMode places. For example, with
                    // DisplayMode 3, the entries a1 to a12 become a4 to a12 followed by a1 to a3.
                    for (int i = 0; i < DisplayMode; i++)
                    {
                        shifted[i] = HouseSequence[i + 1];
                    }

                    int target = 1;
                    for (int i = DisplayMode + 1; i < 13; i++)
                    {
                        HouseSequence[target] = HouseSequence[i];
                        target++;
                    }

                    for (int i = 0; i < shifted.Length; i++)
                    {
                        HouseSequence[target] = shifted[i];
                        target++;
                    }

                    // IsRotatedPainted marks that this path has already painted the chart, so SetChartType
                    // does not call RenderChart again.
                    IsRotatedPainted = true;
                    // airl keeps the rotated house number, which is the same value passed to the
                    // painter.
                    airl = house;
                    PaintRotatedCusp2(house);
                }
                else
                {
                    // Only the ascendant sign code moves. For example, ascendant 10 and
                    // DisplayMode 4 give 14, which becomes 2. The other entries are left alone.
                    house = PlanetSignCodes[0] + DisplayMode;
                    if (house > 12)
                    {
                        house -= 12;
                    }

                    PlanetSignCodes[0] = Convert.ToByte(house);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "ChartsTypeSelection()");
            }
        }

        /// <summary>
        /// Chooses a layout name from LanguageCode and sets the colour scheme. It then scales the
        /// current border design to the control and calls DrawChart3. Any unlisted LanguageCode
        /// keeps the "North Indian" default.
        /// </summary>
        private void PaintRotatedCusp2(int house)
        {
            string layoutName = "North Indian";
            try
            {
                aiti.Background = (Brush)null;
                if (LanguageCode == "N")
                {
                    layoutName = "North Indian";
                }
                else if (LanguageCode == "S")
                {
                    layoutName = "South Indian";
                }
                else if (LanguageCode == "B")
                {
                    layoutName = "Bengali";
                }
                else if (LanguageCode == "O")
                {
                    layoutName = "Oriya";
                }
                else if (LanguageCode == "W")
                {
                    layoutName = "Western";
                }
                else if (LanguageCode == "L")
                {
                    layoutName = "Sri Lankan";
                }

                if (UseAltTheme)
                {
                    ColorScheme = GlobalState.DefaultScheme;
                }
                else
                {
                    ColorScheme = GlobalState.FontScheme;
                }

                // BorderDesignTable is cleared only when BorderName differs from the last painted
                // style. Rows[0] is read below, so the current border's row has to come first in
                // the table.
                if (LastStyleName != BorderName)
                {
                    LastStyleName = BorderName;
                    GlobalState.BorderDesignTable.Rows.Clear();
                }

                GlobalState.LoadBorderDesign(BorderName);
                double borderWidth;
                double borderHeight;
                double widthRatio = 1d;
                double heightRatio = 1d;
                borderWidth = Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["BorderW"]);
                borderHeight = Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["BorderH"]);
                // The stored border dimensions are scaled to the control size. For example, DesignWidth
                // 600 against a BorderW of 300 gives a ratio of 2, so InnerW 200 becomes 400.
                widthRatio = DesignWidth / borderWidth;
                heightRatio = DesignHeight / borderHeight;

                aitg.Width = DesignWidth;
                aitg.Height = DesignHeight;
                // The design offsets are reset to zero, so the inner canvas is placed only by the
                // scaled InnerX and InnerY.
                DesignOffsetX = 0d;
                DesignOffsetY = 0d;
                InnerWidth = Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerW"]) * widthRatio;
                InnerHeight = Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerH"]) * heightRatio;

                // InnerY is scaled by the height ratio and InnerX by the width ratio, so the inner
                // canvas keeps its place when the control is resized.
                Canvas.SetTop(aiti, Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerY"]) * heightRatio);
                Canvas.SetLeft(aiti, Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerX"]) * widthRatio);
                aiti.Width = InnerWidth;
                aiti.Height = InnerHeight;
                double innerHeight;
                // This height uses BorderScale rather than the control height, so it stays
                // independent of DesignHeight.
                innerHeight = Convert.ToDouble(GlobalState.BorderDesignTable.Rows[0]["InnerH"]) * (BorderScale / borderHeight);

                DrawChart3(layoutName, InnerWidth, InnerHeight, innerHeight);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "PaintRotatedCusp()");
            }
        }

        /// <summary>
        /// Clears the children of aiti and sets a chart image as the background of aitg. The image
        /// comes from the style2 folder under SchemeFolder and is chosen by ChartStyleNo.
        /// </summary>
        private void DrawKPChart2()
        {
            try
            {
                string styleFolder = "style2";
                string imageFolder = string.Concat(new string[] { GlobalState.InstallFolder, "\\Database\\Images\\Charts\\", SchemeFolder, styleFolder, "\\" });
                aiti.Children.Clear();
                ImageBrush chartBrush = new ImageBrush();
                // Only the values 1 to 5 set an image. Any other value leaves the background of
                // aitg unchanged, even though the children of aiti have already been cleared.
                switch (ChartStyleNo)
                {
                    case 1:
                        {
                            chartBrush.ImageSource = new BitmapImage(new Uri(imageFolder + "north-indian.png"));
                            aitg.Background = chartBrush;
                            break;
                        }

                    case 2:
                        {
                            chartBrush.ImageSource = new BitmapImage(new Uri(imageFolder + "south-indian.png"));
                            aitg.Background = chartBrush;
                            break;
                        }

                    case 3:
                        {
                            chartBrush.ImageSource = new BitmapImage(new Uri(imageFolder + "bengali-chart.png"));
                            aitg.Background = chartBrush;
                            break;
                        }

                    case 4:
                        {
                            chartBrush.ImageSource = new BitmapImage(new Uri(imageFolder + "oriya-chart.png"));
                            aitg.Background = chartBrush;
                            break;
                        }

                    case 5:
                        {
                            chartBrush.ImageSource = new BitmapImage(new Uri(imageFolder + "western.png"));
                            aitg.Background = chartBrush;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "DrawKPChart()");
            }
        }

        /// <summary>
        /// After ApplyRotation, CopyTransitChart or package 13, this returns the mapped code rather
        /// than the value last set.
        /// </summary>
        public byte GetChartType()
        {
            return ChartTypeCode;
        }

        /// <summary>
        /// Stores the code and recalculates unless PackageType is 9 or 7, or PackageType is 12 with
        /// code 83, 84 or 85. It then renders the chart unless the rotation path has already
        /// painted it.
        /// </summary>
        public void SetChartType(byte value)
        {
            ChartTypeCode = value;
            // The flag is cleared first so that a rotation from an earlier call cannot stop this
            // render.
            IsRotatedPainted = false;
            if (PackageType != 9 && PackageType != 7)
            {
                if (PackageType != 12 || (ChartTypeCode != 83 && ChartTypeCode != 84 && ChartTypeCode != 85))
                {
                    UpdateChartType();
                }
            }

            // When ApplyRotation has already painted the rotated chart, IsRotatedPainted is true and the
            // normal render is skipped.
            if (!IsRotatedPainted)
            {
                RenderChart();
            }
        }

        public byte GetChartMode()
        {
            return ChartTypeCode;
        }

        /// <summary>
        /// Differs from SetChartType in three ways. PackageType 7 still recalculates, package 12
        /// skips only codes 83 and 84, and PaintChart always runs without checking
        /// IsRotatedPainted.
        /// </summary>
        public void SetChartMode(byte value)
        {
            ChartTypeCode = value;
            if (PackageType != 9)
            {
                if (PackageType != 12 || (ChartTypeCode != 83 && ChartTypeCode != 84))
                {
                    UpdateChartType();
                }
            }

            PaintChart();
        }

        public void SetPlanetSigns(byte[] signs)
        {
            // Only the array reference is stored, and nothing is recalculated or repainted. The
            // next recalculation replaces the field through ShowChart.
            PlanetSignCodes = signs;
        }

        public byte GetLanguage()
        {
            return ChartVariant;
        }

        /// <summary>
        /// aisc first takes the raw value and is then reduced to a 0 or 1 flag after the fonts
        /// reload. For example, a value of 3 leaves ChartVariant at 3 and sets aisc to 1.
        /// </summary>
        public void SetLanguage(byte value)
        {
            ChartVariant = value;
            aisc = ChartVariant;
            ReloadFontSettings();
            if (aisc != 0)
            {
                aisc = 1;
            }
        }

        public byte GetChartLayout()
        {
            return ChartStyleNo;
        }

        public void SetChartLayout(byte value)
        {
            ChartStyleNo = value;
            // ChartStyleNo is shared with SetChartStyle, so GetChartLayout and GetChartStyle both
            // return whichever setter ran last.
            DrawChart4();
        }

        public byte GetChartStyle()
        {
            return ChartStyleNo;
        }

        public void SetChartStyle(byte value)
        {
            ChartStyleNo = value;
            // Unlike SetChartLayout, this draws through DrawKPChart2, which picks a background
            // image from the same ChartStyleNo.
            DrawKPChart2();
        }

        public byte GetTransitFlag()
        {
            return aise;
        }

        public void SetTransitFlag(byte value)
        {
            // Only the value is stored. UpdateChartType reads it, and a nonzero value blocks
            // LoadChartArray, while LoadChartLabels reloads fonts when it is 1.
            aise = value;
        }

        public void SetPackageType(byte value)
        {
            PackageType = value;
            // The value is also written to GlobalFunction.gPackageType, so DallaRa code that reads
            // that global sees the same package.
            DallaRa.GlobalFunction.gPackageType = PackageType;
        }

        /// <summary>The same, for callers that pass GlobalFunction.gPackageType (a long in DallaRa).</summary>
        public void SetPackageType(long value)
        {
            // In an unchecked context the cast keeps only the low 8 bits, so 257 would be stored
            // as 1.
            SetPackageType((byte)value);
        }

        /// <summary>
        /// Each name array is built from one resource string expanded through
        /// ExpandTemplateSegments. LanguageResources must already be set, which ReloadFontSettings
        /// does before it calls this.
        /// </summary>
        public void LoadResourceNames()
        {
            airo = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm"), ref LanguageResources);
            airp = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPlanetNm2"), ref LanguageResources);
            PlanetNamesLong = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnChartHouseNoStr1"), ref LanguageResources);
            // NumberLabels is fixed and does not depend on the language, holding the strings "1"
            // to "15".
            NumberLabels = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15" };
            UpagrahaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroUpagrahaNm2"), ref LanguageResources);
            ArudhaNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroArudhaNm2"), ref LanguageResources);
            RetroNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroRetroNm"), ref LanguageResources);
            AspectNamesLong = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCombustNm"), ref LanguageResources);
            AspectNamesShort = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroRasiNm"), ref LanguageResources);
            NakshatraNames = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroRasiNm3"), ref LanguageResources);
        }

        public void SetVarshYear(short value)
        {
            VarshYear = value;
            DallaRa.GlobalFunction.LKVarshYear = VarshYear;
        }

        public VarshPhal GetVarshPhal()
        {
            return YearlyForecast;
        }

        public void SetVarshPhal(VarshPhal value)
        {
            YearlyForecast = value;
        }

        public int GetChartIndex()
        {
            return FontSizeOffset;
        }

        public void SetChartIndex(int value)
        {
            FontSizeOffset = value;
        }

        /// <summary>
        /// Reloads the language resources for ChartVariant and picks the font scheme name. It then
        /// applies that scheme, rebuilds ChartFonts and refreshes all name arrays.
        /// </summary>
        public void ReloadFontSettings()
        {
            LanguageResources = GlobalState.SetLanguageByIndex(ChartVariant);
            // A non-empty ChartTitle is used as the scheme name. Otherwise the query takes the
            // scheme for TableLangName with the lowest schselect value of 1 or more, and the
            // language name is escaped before it goes into the literal.
            if (ChartTitle != "")
            {
                GlobalState.FontSchemeName = ChartTitle;
            }
            else
            {
                GlobalState.FontSchemeName = GlobalState.GetFirstDataValue("Select schname from fontmaster where schlang='" + EscapeSqlLiteral(GlobalState.TableLangName) + "' and schselect>=1 order by schselect");
            }

            GlobalState.ApplyFontScheme();
            ChartFonts = GlobalState.BuildControlFontScheme();
            // The cast to int truncates toward zero, so a TextSize25 of 12.7 gives 12.
            CurrentFontSize = (int)ChartFonts.TextSize25;

            LoadResourceNames();
        }

        /// <summary>
        /// Clears the inner canvas and looks up the border for GlobalState.ChartStyleName. It sets
        /// the border image or caption, then scales the BorderDesign row to the control in the same
        /// way as PaintRotatedCusp2 and plots through PlotChart4.
        /// </summary>
        internal void PaintTriptakiChart()
        {
            try
            {
                aiti.Background = (Brush)null;
                aiti.Children.Clear();
                if (UseAltTheme)
                {
                    ColorScheme = GlobalState.DefaultScheme;
                }
                else
                {
                    ColorScheme = GlobalState.FontScheme;
                }

                string query = "";
                string imageExtension = "";
                string borderType = "";
                borderType = GlobalState.GetTriptakiBorderType();
                // Only a "Rect" border under the alternate theme gets a solid background. In every
                // other case the background of aiti stays null.
                if (borderType == "Rect")
                {
                    if (UseAltTheme)
                    {
                        aiti.Background = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor32);
                    }
                }

                query = string.Concat(new object[] { "select distinct BorderName from StyleMaster where Style Like '", EscapeSqlLiteral(GlobalState.ChartStyleName), "' and DisplayFlag>=", GlobalState.MinDisplayFlag });
                // Convert.ToString turns a null scalar into an empty string, so a style with no
                // matching row reaches the "None" branch below.
                BorderName = Convert.ToString(DallaRa.DBModule.GetExecuteScalar(query, "LeoMaster", true));
                // A ".png" suffix is removed from the name and remembered in imageExtension. This
                // extension later decides between an image border and SetCaption.
                if (BorderName.EndsWith(".png"))
                {
                    BorderName = BorderName.Replace(".png", "");
                    imageExtension = ".png";
                }

                if (BorderName == "" || borderType == "None")
                {
                    BorderName = "None";
                    imageExtension = ".png";
                }
                else if (borderType == "Circle")
                {
                    BorderName = "Circle-" + BorderName;
                }

                // After each removal, i is set to -1 so the scan restarts at index 0, because the
                // removal shifts the later children down. Only Canvas children remain afterwards.
                for (int i = 0; i < aith.Children.Count; i++)
                {
                    if (aith.Children[i].GetType() != typeof(Canvas))
                    {
                        aith.Children.RemoveAt(i);
                        i = -1;
                    }
                }

                aith.Background = (Brush)null;
                aitg.Background = (Brush)null;
                // This uses the control's own ChartStyleName, while the query above uses
                // GlobalState.ChartStyleName. A name starting with "Black" selects the BWChart
                // image folders.
                if (ChartStyleName.StartsWith("Black"))
                {
                    ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartImage\\";
                }
                else
                {
                    ChartImageFolder = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartImage\\";
                }

                string borderPath;
                ImageBrush borderBrush;
                // When the name is "None", no brush is set, so both backgrounds stay null. A
                // "Circle-" prefix added above becomes part of the image file name.
                if (imageExtension != "")
                {
                    if (BorderName != "None")
                    {
                        borderPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\ChartsBorder\\" + BorderName + ".png";
                        if (ChartStyleName.StartsWith("Black"))
                        {
                            borderPath = GlobalState.InstallFolder + "\\Database\\Images\\Charts\\BWChart\\ChartsBorder\\" + BorderName + ".png";
                        }

                        aiti.Children.Clear();
                        borderBrush = new ImageBrush();
                        borderBrush.ImageSource = new BitmapImage(new Uri(borderPath));
                        aitg.Background = borderBrush;
                    }
                }
                else
                {
                    SetCaption(BorderName);
                }

                // The design row is matched with LIKE on the final BorderName, including any
                // "None" or "Circle-" form. Rows[0] must exist, and if it does not, the exception
                // is reported below.
                query = "Select * from BorderDesign where BorderName like '" + EscapeSqlLiteral(BorderName) + "'";
                DataTable design = DallaRa.DBModule.GetDataTable(query, "ChartMaster", false);
                double borderWidth;
                double borderHeight;
                double widthRatio = 1d;
                double heightRatio = 1d;
                borderWidth = Convert.ToDouble(design.Rows[0]["BorderW"]);
                borderHeight = Convert.ToDouble(design.Rows[0]["BorderH"]);
                widthRatio = DesignWidth / borderWidth;
                heightRatio = DesignHeight / borderHeight;

                aitg.Width = DesignWidth;
                aitg.Height = DesignHeight;
                DesignOffsetX = 0d;
                DesignOffsetY = 0d;
                InnerWidth = Convert.ToDouble(design.Rows[0]["InnerW"]) * widthRatio;
                InnerHeight = Convert.ToDouble(design.Rows[0]["InnerH"]) * heightRatio;

                Canvas.SetTop(aiti, Convert.ToDouble(design.Rows[0]["InnerY"]) * heightRatio);
                Canvas.SetLeft(aiti, Convert.ToDouble(design.Rows[0]["InnerX"]) * widthRatio);
                aiti.Width = InnerWidth;
                aiti.Height = InnerHeight;
                double innerHeight;
                // As in PaintRotatedCusp2, this height is scaled by BorderScale instead of
                // DesignHeight and is passed to PlotChart4 with the scaled inner size.
                innerHeight = Convert.ToDouble(design.Rows[0]["InnerH"]) * (BorderScale / borderHeight);

                PlotChart4(InnerWidth, InnerHeight, innerHeight);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " TriptakiChart()");
            }
        }
    }
}

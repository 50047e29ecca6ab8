/*
 * Draws one chart as a WPF Canvas of text labels and adds it to aiti. Each label is placed from
 * rows of GlobalState.SingleChartPopulationTable, selected by house number, population count and
 * language code. PlotPopulationForDesign3 first fixes the scale factors, origin, font sizes and
 * highest planet index. It then walks twelve houses while CenterY, RunningSign and HouseSign
 * advance together and wrap from 12 to 1. In each house it counts the planets there, finds the
 * first population value that has rows, and turns each row's X, Y, Align, Width, Height, Angle and
 * FontSize into a placed label. Many class fields it writes, such as OriginX, OriginY,
 * DisplayLabels and both position tables, keep their values after the call.
 */
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoChart.xaml
    /// </summary>
    public sealed partial class LeoChart : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds the canvas for one call and attaches it. widthFactor and heightFactor scale
        /// positions and fonts. left and top place the canvas in its parent, and width and height
        /// size it. scaleLimit, after division by DesignChartHeight, caps the horizontal font
        /// scale. ActiveStyleCode picks one of three layouts. Styles 1, 4 and 5 draw a house number
        /// followed by planets. Style 6 draws planets, plus one extra label after the twelfth
        /// house. Every other style draws planets, with chart type 62 adding sign or cusp labels.
        /// Any exception is caught, shown in a message box and not rethrown.
        /// </summary>
        private void PlotPopulationForDesign3(double widthFactor, double heightFactor, string title, double left,
                            double top, double width,
                            double height, double scaleLimit)
        {
            byte savedChartType = default;
            ushort[] firstSigns = default;
            ushort[] secondSigns = default;
            System.Windows.Controls.Canvas canvas = default;
            double fontScale = default;
            try
            {
                // ChartTypeCode is saved here and restored after UpdateChartType. For chart type 62 with
                // ChartStyleNo 2 or 3, the update runs with ChartTypeCode set to 0, and the layout below still sees
                // the original value.
                savedChartType = ChartTypeCode;
                if (ChartTypeCode == 62)
                {
                    if (ChartStyleNo == 2 || ChartStyleNo == 3)
                    {

                        ChartTypeCode = 0;
                        UpdateChartType();

                    }
                }
                ChartTypeCode = savedChartType;
                // Each of these two tables holds one sign number per planet index 0 to 9. Where a
                // planet's sign (PlanetSignCodes) matches its entry, a symbol is appended to its annotation.
                // The tables have only ten entries, so every lookup is guarded by PlanetNo < 10.
                firstSigns = new ushort[] { 0, 1, 2, 10, 6, 4, 12, 7, 3, 9 };
                secondSigns = new ushort[] { 0, 7, 8, 4, 12, 10, 6, 1, 9, 3 };
                // LoadChartLabels runs before the loop further down copies BaseLabels into
                // DisplayLabels, so the copy sees whatever state this call leaves behind.
                LoadChartLabels();
                // A new canvas is built on every call. Every label below becomes one of its
                // children, and the canvas reaches aiti only after all twelve houses have been
                // drawn without an exception.
                canvas = new System.Windows.Controls.Canvas();

                // The absolute values keep the canvas size non-negative, because WPF rejects a
                // negative Width or Height. left and top are passed through unchanged, so a
                // negative offset still moves the canvas.
                canvas.Width = System.Math.Abs(width); canvas.Height = System.Math.Abs(height);
                System.Windows.Controls.Canvas.SetLeft(canvas, left); System.Windows.Controls.Canvas.SetTop(canvas, top);
                // textScale stays 1 only until the first matched row is read. After that, each row
                // sets it to its own FontSize divided by 10, times fontScale, before the value is
                // handed to CalculatePopulationOffset.
                fontScale = 1; double textScale = 1;
                // scaleLimit is divided by DesignChartHeight before the comparison below. For example,
                // scaleLimit 3 with DesignChartHeight 2 gives a cap of 1.5.
                scaleLimit = scaleLimit / DesignChartHeight;
                // fontScale is the smaller of widthFactor and the cap; heightFactor plays no part.
                // With widthFactor 2 and a cap of 1.5, fontScale becomes 1.5, so a row FontSize of
                // 12 later gives a textScale of 1.8.
                fontScale = widthFactor; if (widthFactor > scaleLimit) { fontScale = scaleLimit; }
                // OriginX and OriginY are fields, and each call builds on their current value. With
                // DesignOffsetX 10, OriginX 100 and widthFactor 1.5, OriginX becomes 160.
                OriginX = DesignOffsetX + (OriginX * widthFactor);
                // The vertical origin follows the same rule as OriginX, using DesignOffsetY and
                // heightFactor. Because it is a field that is multiplied in place, a second call
                // with heightFactor 2 doubles an origin that was already scaled by the first call.
                OriginY = DesignOffsetY + (OriginY * heightFactor);
                // rows stays null only until the first table lookup. Every layout branch runs a
                // Select before it reads rows.Length, so the later checks always see an array,
                // which may be empty.
                System.Data.DataRow[] rows = null;
                string prefix;
                string text = "";
                var posX = 0; var posY = 0;
                var position = new double[2];
                // Both position tables are replaced on every call. Planets and houses that draw
                // nothing in this call are left at (0, 0) and do not keep stale positions. The 13
                // planet slots cover indexes 0 to 12, the largest LastPlanetNo chosen below.
                PlanetTextPositions = new int[13, 2];
                HouseTextPositions = new int[12, 2];
                var meanScale = widthFactor;
                if (heightFactor > widthFactor) { meanScale = heightFactor; }
                // Only this final average reaches the font sizes. With widthFactor 1.2 and
                // heightFactor 0.8, meanScale is 1.0, so fonts keep their unscaled size even
                // though the chart is stretched horizontally and squeezed vertically.
                meanScale = (widthFactor + heightFactor) / 2;
                // The expression TextSize10 - BitFieldWidth + FontSizeOffset reappears wherever a
                // row's FontSize is turned into a size. The row value is added to this base, and
                // the sum is then multiplied by meanScale.
                double fontSize = ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset;
                CurrentFontSize = (int)ChartFonts.TextSize10;
                // Variants other than 0 and 11 start five points smaller. For example, TextSize10
                // 20 with FontSizeOffset 2 gives 22 for variant 0 and 17 for variant 3, before the
                // scaling below.
                if (ChartVariant != 0 && ChartVariant != 11)
                {
                    CurrentFontSize = (int)(ChartFonts.TextSize10 - 5);
                }
                CurrentFontSize += FontSizeOffset;
                double baseSize = ChartFonts.TextSize07 + FontSizeOffset;
                // The (int) cast truncates toward zero. A size of 17 at meanScale 1.5 gives 25.5,
                // which becomes 25. fontSize, by contrast, keeps its fraction once rows start
                // setting it.
                CurrentFontSize = (int)(CurrentFontSize * meanScale);
                fontSize = (int)(fontSize * meanScale);
                baseSize = (int)(baseSize * meanScale);
                // LastPlanetNo is the highest planet index that is scanned. Every planet loop below runs
                // from 0 or 1 up to and including LastPlanetNo, so PlanetSignCodes, DisplayLabels and PlanetTextPositions must hold at least
                // LastPlanetNo + 1 entries.
                if (DallaRa.GlobalFunction.gPackageType == 3)
                {
                    // The package-type test comes first, so package type 3 gets ten as the highest
                    // planet index even when ChartTypeCode is 81 or OptUNP is set.
                    LastPlanetNo = 10;
                }
                else if (ChartTypeCode == 81 || DallaRa.GlobalFunction.OptUNP)
                {
                    // Twelve is the largest value, and it matches the 13-entry planetDegrees and
                    // PlanetTextPositions arrays, indexes 0 to 12.
                    LastPlanetNo = 12;
                }
                else if (ChartTypeCode == 82) { LastPlanetNo = 10; } else { LastPlanetNo = 9; }
                // This copies the 13 base labels into DisplayLabels. Chart types 81 and 82 overwrite
                // individual entries later, while the loop runs.
                for (HouseIndex = 0; HouseIndex < 13; HouseIndex++)
                {

                    // HouseIndex is a field, reused here as a plain loop counter before the house
                    // loop resets it. Only the references to the label strings are copied into
                    // DisplayLabels.
                    DisplayLabels[HouseIndex] = BaseLabels[HouseIndex];

                }
                if (DallaRa.GlobalFunction.gPackageType == 3)
                {
                    // ExpandTemplateSegments returns an array, and only its first element is kept.
                    // That value goes both into AscendantName and into slot 10. As a result, for
                    // package type 3 the label at index 10 differs from BaseLabels[10].
                    AscendantName = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroMunthaNm"), ref LanguageResources)[0];
                    DisplayLabels[10] = AscendantName;
                }
                else
                {
                    // For every other package type, slot 10 is set back to BaseLabels[10]. Any
                    // earlier replacement of that slot, such as a chart-type-81 or 82 label, is
                    // therefore discarded before drawing starts.
                    DisplayLabels[10] = BaseLabels[10];
                }
                // ActiveStyleCode is fixed from ChartStyleNo here, and from then on it chooses the layout branch for
                // every house.
                ActiveStyleCode = ChartStyleNo; var textBlock = new System.Windows.Controls.TextBlock();
                // grid and infoBlock are declared once and reassigned for every label drawn, so
                // each planet gets its own Grid and annotation blocks.
                var grid = new System.Windows.Controls.Grid();
                var infoBlock = new System.Windows.Controls.TextBlock();
                // HouseSign is the sign shown in the first house. Chart type 62 takes it from
                // HouseSequence, and other types take the sign stored in PlanetSignCodes[0]. HouseSign must be in
                // the range 1 to 12, because NumberLabels and ColorScheme.ColorRampB are read at HouseSign - 1.
                if (ChartTypeCode == 62)
                {
                    HouseSign = HouseSequence[1];
                }
                else
                {
                    HouseSign = PlanetSignCodes[0];
                }
                // CenterY is the sign of the house being drawn. Planets whose PlanetSignCodes value equals it
                // are placed in that house. It advances by one, wrapping from 12 to 1, after each
                // house.
                CenterY = HouseSign;
                // AltCounter selects which row of the matched set a label uses. Each layout branch
                // resets it per house before it draws.
                AltCounter = 0;
                // Cursor is only incremented, with wrap after 12, in the chart-type-62 branches
                // below. Setting it to 0 here starts that count afresh on each call.
                Cursor = 0;
                // RunningSign is the house number used to look up rows in the chart-type-62 branches. It
                // also advances and wraps with each house.
                RunningSign = HouseSequence[1];
                // degreeTable is replaced with a fresh Hashtable for each house in the cusp
                // branch, so cusps and planets from earlier houses never carry over.
                var degreeTable = new System.Collections.Hashtable();
                int rowCount = 0;
                double swapDegree = 0;
                int swapKey = 0;
                int index = 0;
                // planetDegrees and keys are sized 13 for planet indexes 0 to 12. The sorting
                // branch replaces keys with an array whose size matches the number of entries
                // found in the house.
                var planetDegrees = new double[13];
                var keys = new int[13];
                double[] sortedDegrees = null;
                int[] slotIndexes = null;

                for (HouseIndex = 0; HouseIndex <= 12; HouseIndex++)
                {
                    // Each of the 13 degrees is reduced to its position within a 30-degree sign by
                    // FloorRemainder. For example, 47.5 gives 17.5. The sorted cusp branch reads
                    // these reduced values.
                    planetDegrees[HouseIndex] = CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[HouseIndex], 30);
                }
                // languageCode stays 0 for the whole call, so every Select below restricts the
                // table to LanguageCode=0 rows.
                byte languageCode = 0;
                // HouseIndex runs from 0 to 11, one pass per house. At the end of each pass,
                // CenterY, RunningSign and HouseSign advance one step each.
                for (HouseIndex = 0; HouseIndex < 12; HouseIndex++)
                {
                    // PopulationBase counts the planets that fall in the current house. Together with an
                    // offset, it selects the population row set for that house.
                    PopulationBase = 0;
                    // Only chart types below 70, plus 81 and 82, count planets. Every other chart
                    // type uses a fixed base of 2 and later draws sign numbers instead of planets.
                    if ((ChartTypeCode < 70) || ChartTypeCode == 81 || ChartTypeCode == 82)
                    {
                        if (ChartTypeCode == 62)
                        {
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                // Chart type 62 starts counting at index 1. The ChartStyleNo 2/3 branch
                                // also counts index 0.
                                if (PlanetSignCodes[PlanetNo] == CenterY) { PopulationBase += 1; }
                            }
                        }
                        else if (ActiveStyleCode == 2 || ActiveStyleCode == 3)
                        {
                            // Styles 2 and 3 include planet index 0 in the count. The matching
                            // draw loop further down also visits index 0 for chart types other
                            // than 62, so the number of rows searched for matches the number of
                            // labels drawn.
                            for (PlanetNo = 0; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY) { PopulationBase += 1; }
                            }
                        }
                        else
                        {
                            // For chart types other than 62, HouseSign starts equal to CenterY and
                            // is set back to CenterY after every house. Comparing with HouseSign
                            // here therefore counts the same planets as comparing with CenterY.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == HouseSign) { PopulationBase += 1; }
                            }
                        }
                    }
                    else
                    {
                        // A base of 2 means the row search for these chart types starts at
                        // population 2, the same starting value used by the sign-number loops
                        // further down.
                        PopulationBase = 2;
                    }

                    // Here PlanetNo is not a planet index. It is the search offset added to
                    // PopulationBase, so it must start at 0 before each search.
                    PlanetNo = 0;
                    // In this branch, population rows number the house label as row 0 and the
                    // planets as rows 1 and up, so PopulationBase is raised by one to count the label.
                    if (ActiveStyleCode == 1 || ActiveStyleCode == 4 || ActiveStyleCode == 5)
                    {
                        // For example, a house holding two planets is searched from population 3.
                        // If population 3 has no rows for that house, population 4 is tried next,
                        // and so on up to population 17.
                        PopulationBase += 1;
                        // This searches for the first population value with rows, starting at PopulationBase
                        // and trying up to 15 values. If none match, rows is left empty and every
                        // label falls back to position (0, 0) with centered text.
                        do
                        {


                            // Rows come back sorted by PopulationNo ascending. rows[0] is
                            // therefore the lowest-numbered slot and is used for the house label,
                            // while rows[1] and up serve the planets in the order they are drawn.
                            rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                            if (rows.Length != 0) { break; }
                            PlanetNo += 1;
                        } while (!(PlanetNo >= 15));

                        // text holds the house label only so that its length can be passed to
                        // CalculatePopulationOffset below. HouseSign must be 1 to 12 for this
                        // lookup.
                        text = NumberLabels[HouseSign - 1];

                        // Without matching rows, the house label is drawn at the canvas corner (0,
                        // 0), and no table values are read for it.
                        posX = 0; posY = 0;
                        if (rows.Length > 0)
                        {
                            // textScale is the row's FontSize over 10, times the capped fontScale.
                            // A FontSize of 12 with fontScale 1.5 gives 1.8, the factor
                            // CalculatePopulationOffset receives for this label.
                            textScale = System.Convert.ToDouble(rows[0]["FontSize"]) / 10 * fontScale;

                            // When annotations are shown, both sizes shrink to 90%. Variants other
                            // than 0 and 11 shrink CurrentFontSize again to 80%. For example, a row size of
                            // 10 plus a base of 4 at meanScale 1 gives 14 × 0.9 = 12.6, with CurrentFontSize
                            // = 12, then 9.
                            if (ShowAspects || ShowPlanets)
                            {
                                fontSize = (System.Convert.ToInt32(rows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                fontSize *= 0.9;
                                // Convert.ToInt32 rounds to the nearest integer, with halves going
                                // to the even neighbour, before the 0.9 factor truncates. For
                                // example, 12.5 rounds to 12, and 12 × 0.9 = 10.8 becomes 10.
                                CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }

                            }
                            else
                            {
                                // Without annotations, the row size is used at full scale.
                                // fontSize keeps its fraction, and CurrentFontSize is rounded to
                                // an integer.
                                fontSize = (System.Convert.ToInt32(rows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }
                            }

                            // CalculatePopulationOffset turns the row's X, Y, Align and Width, the
                            // text length, the current origin and both scale factors into an x and
                            // y pair. The pair is then rounded to whole canvas coordinates.
                            position = CalculatePopulationOffset(System.Convert.ToInt32(rows[0]["X"]), System.Convert.ToInt32(rows[0]["Y"]), rows[0]["Align"].ToString(),
                                                textScale, text.Length, OriginX, OriginY, widthFactor, heightFactor, System.Convert.ToDouble(rows[0]["Width"]));

                            posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                        }
                        // HouseTextPositions holds the on-canvas position of each house's label. PlanetTextPositions holds the
                        // position of each planet label.
                        HouseTextPositions[HouseIndex, 0] = posX;
                        HouseTextPositions[HouseIndex, 1] = posY;
                        textBlock = new System.Windows.Controls.TextBlock();
                        // House labels get a Uid of "tx" followed by the house index, while planet
                        // labels get the bare index. The prefix is the only thing that tells the
                        // two kinds apart among the canvas children.
                        textBlock.Uid = "tx" + HouseIndex.ToString();
                        textBlock.Text = NumberLabels[HouseSign - 1].ToString();
                        if (rows.Length > 0)
                        {
                            // ApplyTextLayout receives the block by reference together with the
                            // row's Align, Width, Height and Angle. Alignment, size and rotation
                            // therefore come from the table whenever rows were found.
                            ApplyTextLayout(rows[0]["Align"].ToString(), widthFactor, heightFactor, System.Convert.ToDouble(rows[0]["Width"]), System.Convert.ToDouble(rows[0]["Height"]), System.Convert.ToInt32(rows[0]["Angle"]), ref textBlock);
                        }
                        else
                        {
                            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
                        }

                        // House labels are colored by sign through ColorScheme.ColorRampB. Planet labels are
                        // colored through ColorScheme.ColorRampA.
                        textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampB[HouseSign - 1]);
                        textBlock.FontFamily = ChartFonts.TextFamily25;
                        // The house number is drawn at CurrentFontSize. That value was just set
                        // from rows[0], or left over from earlier when no rows were found.
                        textBlock.FontSize = CurrentFontSize;
                        System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                        System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                        canvas.Children.Add(textBlock);

                        // Chart types that do not count planets stop after the house number in
                        // this style. Only chart types below 70, and 81 and 82, go on to draw
                        // planet labels.
                        if (((ChartTypeCode < 70) || ChartTypeCode == 81 || ChartTypeCode == 82))
                        {
                            // Setting AltCounter back to 0 makes the first planet in each house
                            // use rows[1] after the increment below. rows[0] stays reserved for
                            // the house number.
                            AltCounter = 0;
                            // The same planet scan as the counting loop above (from 1 to LastPlanetNo)
                            // runs again here, so the number of planets drawn matches PopulationBase.
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {
                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {

                                    // Each planet gets a two-row, three-column grid. Column 0
                                    // holds the label across both rows, column 1 is a fixed gap,
                                    // and column 2 holds the aspect text in row 0 and the degree
                                    // in row 1. The grid is used only when annotations are shown.
                                    grid = new System.Windows.Controls.Grid();
                                    grid.RowDefinitions.Add(
                                        new System.Windows.Controls.RowDefinition());
                                    grid.RowDefinitions.Add(
                                        new System.Windows.Controls.RowDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.RowDefinitions[0].Height =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.RowDefinitions[1].Height =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.ColumnDefinitions[0].Width =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    // The gap column scales with widthFactor. A widthFactor of 1.5
                                    // gives a gap of 3 units between the label and its
                                    // annotations.
                                    grid.ColumnDefinitions[1].Width =
                                        new System.Windows.GridLength(2.0 * widthFactor);
                                    grid.ColumnDefinitions[2].Width =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);

                                    // The counter is raised before any row is read. With two
                                    // planets in the house, they use rows[1] and rows[2].
                                    AltCounter += 1;
                                    // Chart types 81 and 82 replace the planet's label in DisplayLabels as
                                    // it is drawn. The replacement persists for later houses and
                                    // later calls.
                                    if (ChartTypeCode == 81)
                                    {
                                        // PlanetNo starts at 1 in this loop, so ArudhaNames is
                                        // read from index 0 upward. The new label stays in
                                        // DisplayLabels for every later house.
                                        DisplayLabels[PlanetNo] = ArudhaNames[PlanetNo - 1];
                                    }
                                    else if (ChartTypeCode == 82)
                                    {
                                        DisplayLabels[PlanetNo] = aior[PlanetNo];
                                    }
                                    // For chart type 65, GetPlanetSign2 picks a one-character
                                    // prefix: 0 gives "-", 2 gives "+", and any other value leaves
                                    // the prefix empty.
                                    prefix = ""; if (ChartTypeCode == 65)
                                    {
                                        AspectCode = GetPlanetSign2(PlanetNo);
                                        if (AspectCode == 0)
                                        {
                                            prefix += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            prefix += "+";
                                        }
                                    }

                                    // text is used for its length when the position is computed,
                                    // then reused below for symbols and degree strings.
                                    text = DisplayLabels[PlanetNo];

                                    posX = 0; posY = 0;
                                    // A position is read from the table only when the matched set
                                    // has more than the house number's row. Otherwise the planet
                                    // label stays at (0, 0) and keeps the font sizes set for the
                                    // previous label.
                                    if (rows.Length > 1)
                                    {
                                        textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;

                                        if (ShowAspects == true || ShowPlanets == true)
                                        {
                                            fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                            fontSize *= 0.9;
                                            CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                            CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                        }
                                        else
                                        {
                                            fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                            CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                        }


                                        position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                                    rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                                    widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                        posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                                    }
                                    // Each planet's position is stored by planet index. When two
                                    // houses claim the same planet index, the later house
                                    // overwrites the earlier entry.
                                    PlanetTextPositions[PlanetNo, 0] = posX;
                                    PlanetTextPositions[PlanetNo, 1] = posY;
                                    textBlock = new System.Windows.Controls.TextBlock();
                                    textBlock.Uid = HouseIndex.ToString();

                                    // The prefix run is 75 percent of fontSize and centered on the
                                    // baseline. For example, a fontSize of 12.6 gives a prefix of
                                    // 9.45 beside a label of 12.6.
                                    var run = new System.Windows.Documents.Run(prefix);
                                    run.FontSize = fontSize * 0.75;
                                    run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    run.FontFamily = ChartFonts.TextFamily25;
                                    textBlock.Inlines.Add(run);
                                    run = new System.Windows.Documents.Run(DisplayLabels[PlanetNo]);
                                    run.FontSize = fontSize;
                                    run.FontFamily = ChartFonts.TextFamily10;
                                    textBlock.Inlines.Add(run);

                                    // With aspects or degrees shown, the label goes into the grid,
                                    // which sits in nested StackPanels on the canvas. Otherwise
                                    // the label block alone is placed directly on the canvas.
                                    if (ShowAspects == true || ShowPlanets == true)
                                    {
                                        if (ShowAspects == true)
                                        {
                                            infoBlock = new System.Windows.Controls.TextBlock();

                                            // The Retro and Combust values are cast to int and
                                            // used directly as indexes into RetroNames and
                                            // AspectNamesLong. Each must therefore be a valid
                                            // index in its table.
                                            run = new System.Windows.Documents.Run(RetroNames[(int)DallaRa.GlobalFunction.ActiveSet.Retro[PlanetNo]] +
                                                                                    AspectNamesLong[(int)DallaRa.GlobalFunction.ActiveSet.Combust[PlanetNo]]);
                                            // The aspect text is drawn at 70 percent of fontSize.
                                            // A fontSize of 12 gives 8.4.
                                            run.FontSize = fontSize * 0.7;
                                            run.FontFamily = ChartFonts.TextFamily10;

                                            infoBlock.Inlines.Add(run);
                                            if (PlanetNo < 10)
                                            {
                                                // firstSigns is checked before secondSigns, and the
                                                // else means at most one symbol is appended for each
                                                // planet.
                                                if (PlanetSignCodes[PlanetNo] == firstSigns[PlanetNo])
                                                {
                                                    text = "\\";
                                                    run = new System.Windows.Documents.Run(text);
                                                    run.FontSize = fontSize * 0.5;
                                                    // The symbol is drawn at half of fontSize, in a font
                                                    // family created by name for each run.
                                                    run.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");

                                                    infoBlock.Inlines.Add(run);
                                                }
                                                else if (PlanetSignCodes[PlanetNo] == secondSigns[PlanetNo])
                                                {
                                                    text = "]";
                                                    run = new System.Windows.Documents.Run(text);
                                                    run.FontSize = fontSize * 0.5;
                                                    run.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");

                                                    infoBlock.Inlines.Add(run);
                                                }
                                            }

                                            // The aspect text uses the planet's colour from
                                            // ColorRampA and sits in row 0 of the gap-separated
                                            // right column.
                                            infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                            infoBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                            System.Windows.Controls.Grid.SetRow(infoBlock, 0);
                                            System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                            grid.Children.Add(infoBlock);
                                        }

                                        if (ShowPlanets == true)
                                        {
                                            infoBlock = new System.Windows.Controls.TextBlock();

                                            // FormatWholeDegrees writes the degree within the sign
                                            // into text. Overwriting text is harmless at this
                                            // point, because the position was already computed
                                            // from the label's length.
                                            Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[PlanetNo], 30), out text);

                                            run = new System.Windows.Documents.Run(text);
                                            // The degree text is 60 percent of CurrentFontSize, an
                                            // integer, rather than of fontSize. A CurrentFontSize
                                            // of 12 gives 7.2.
                                            run.FontSize = CurrentFontSize * 0.6;
                                            run.FontFamily = ChartFonts.TextFamily25;

                                            infoBlock.Inlines.Add(run);
                                            infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                            infoBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                            System.Windows.Controls.Grid.SetRow(infoBlock, 1);
                                            System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                            grid.Children.Add(infoBlock);
                                        }


                                        // Inside the grid, the label is left-aligned and
                                        // vertically centered, and it spans both rows so that it
                                        // sits beside the two annotation lines.
                                        textBlock.TextAlignment =
                                                    System.Windows.TextAlignment.Left;
                                        textBlock.HorizontalAlignment =
                                                    System.Windows.HorizontalAlignment.Left;
                                        textBlock.VerticalAlignment =
                                                    System.Windows.VerticalAlignment.Center;
                                        textBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);

                                        System.Windows.Controls.Grid.SetRow(textBlock, 0);
                                        System.Windows.Controls.Grid.SetRowSpan(textBlock, 2);
                                        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                                        grid.Children.Add(textBlock);

                                        // The outer panel stretches horizontally. It gets a fixed
                                        // width only when the row gives a width that is neither 0
                                        // nor NaN.
                                        var DimStackPanel = new System.Windows.Controls.StackPanel();
                                        DimStackPanel.HorizontalAlignment =
                                                        System.Windows.HorizontalAlignment.Stretch;

                                        if (rows.Length > AltCounter && System.Convert.ToDouble(rows[AltCounter]["Width"]) != 0)
                                        {
                                            // double.NaN.CompareTo(x) returns 0 only when x is
                                            // NaN, so a NaN width is skipped. A width of 40 at
                                            // widthFactor 1.5 gives 60.
                                            if (double.NaN.CompareTo(System.Convert.ToDouble(rows[AltCounter]["Width"])) != 0)
                                            {
                                                DimStackPanel.Width = System.Convert.ToDouble(rows[AltCounter]["Width"]) * widthFactor;
                                            }
                                        }

                                        // The inner panel's alignment comes from the row's Align
                                        // text through SetStackAlignment, and only when a row
                                        // exists at this slot.
                                        var innerPanel = new System.Windows.Controls.StackPanel();
                                        if (rows.Length > AltCounter)
                                        {
                                            SetStackAlignment(rows[AltCounter]["Align"].ToString(), ref innerPanel);
                                        }
                                        innerPanel.Children.Add(grid);

                                        DimStackPanel.Children.Add(innerPanel);

                                        // The outer panel, not the label, is positioned on the
                                        // canvas at the computed point, so the whole grid moves
                                        // together.
                                        System.Windows.Controls.Canvas.SetLeft(DimStackPanel, posX);
                                        System.Windows.Controls.Canvas.SetTop(DimStackPanel, posY);
                                        canvas.Children.Add(DimStackPanel);
                                    }
                                    else
                                    {
                                        if (rows.Length > 0)
                                        {
                                            // Without annotations, the plain label takes its
                                            // alignment, size and angle from the row at this slot,
                                            // in the same way the house number does.
                                            ApplyTextLayout(rows[AltCounter]["Align"].ToString(), widthFactor, heightFactor,
                                            System.Convert.ToDouble(rows[AltCounter]["Width"]),
                                            System.Convert.ToDouble(rows[AltCounter]["Height"]),
                                            System.Convert.ToInt32(rows[AltCounter]["Angle"]), ref textBlock);
                                        }
                                        else
                                        {
                                            textBlock.TextAlignment =
                                                        System.Windows.TextAlignment.Center;
                                        }

                                        // Planet labels use ColorRampA by planet index, whereas
                                        // house numbers use ColorRampB by sign.
                                        textBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);

                                        System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                                        System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                                        canvas.Children.Add(textBlock);
                                    }

                                }
                            }
                        }
                    }
                    else if (ActiveStyleCode == 6)
                    {
                        // In this layout, PopulationBase is not raised for a house label, and the search
                        // starts at the plain planet count.
                        do
                        {

                            // The same search as in styles 1, 4 and 5 is run, keyed on HouseIndex
                            // + 1 and ordered by PopulationNo. This style draws no house number,
                            // so rows[0] is free for the first planet.
                            rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                            if (rows.Length != 0) { break; }
                            PlanetNo += 1;
                        } while (!(PlanetNo >= 15));

                        if (((ChartTypeCode < 70) || ChartTypeCode == 81 || ChartTypeCode == 82))
                        {
                            // Here the counter is raised only after each planet is drawn, so
                            // planets take rows[0], rows[1] and so on in the order found.
                            AltCounter = 0;
                            for (PlanetNo = 1; PlanetNo <= LastPlanetNo; PlanetNo++)
                            {

                                if (PlanetSignCodes[PlanetNo] == CenterY)
                                {
                                    grid = new System.Windows.Controls.Grid();
                                    grid.RowDefinitions.Add(
                                        new System.Windows.Controls.RowDefinition());
                                    grid.RowDefinitions.Add(
                                        new System.Windows.Controls.RowDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.RowDefinitions[0].Height =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.RowDefinitions[1].Height =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.ColumnDefinitions[0].Width =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.ColumnDefinitions[1].Width =
                                        new System.Windows.GridLength(2.0 * widthFactor);
                                    grid.ColumnDefinitions[2].Width =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);

                                    if (ChartTypeCode == 81)
                                    {
                                        DisplayLabels[PlanetNo] = ArudhaNames[PlanetNo - 1];
                                    }
                                    else if (ChartTypeCode == 82)
                                    {
                                        DisplayLabels[PlanetNo] = aior[PlanetNo];
                                    }
                                    prefix = ""; if (ChartTypeCode == 65)
                                    {
                                        AspectCode = GetPlanetSign2(PlanetNo);
                                        if (AspectCode == 0)
                                        {
                                            prefix += "-";
                                        }
                                        else if (AspectCode == 2)
                                        {
                                            prefix += "+";
                                        }
                                    }

                                    text = DisplayLabels[PlanetNo];

                                    posX = 0; posY = 0;
                                    // Unlike the first layout, one matched row is enough to
                                    // position a planet, because no row is held back for a house
                                    // number.
                                    if (rows.Length > 0)
                                    {
                                        textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;

                                        if (ShowAspects == true || ShowPlanets == true)
                                        {
                                            fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                            fontSize *= 0.9;
                                            CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                            CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                        }
                                        else
                                        {
                                            fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                            CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }
                                        }


                                        position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                                    rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                                    widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                        posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                                    }
                                    PlanetTextPositions[PlanetNo, 0] = posX;
                                    PlanetTextPositions[PlanetNo, 1] = posY;
                                    textBlock = new System.Windows.Controls.TextBlock();
                                    textBlock.Uid = HouseIndex.ToString();

                                    var run = new System.Windows.Documents.Run(prefix);
                                    run.FontSize = fontSize * 0.75;
                                    run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                    run.FontFamily = ChartFonts.TextFamily25;
                                    textBlock.Inlines.Add(run);
                                    run = new System.Windows.Documents.Run(DisplayLabels[PlanetNo]);
                                    run.FontSize = fontSize;
                                    run.FontFamily = ChartFonts.TextFamily10;
                                    textBlock.Inlines.Add(run);

                                    if (ShowAspects == true || ShowPlanets == true)
                                    {
                                        if (ShowAspects == true)
                                        {
                                            infoBlock = new System.Windows.Controls.TextBlock();

                                            run = new System.Windows.Documents.Run(RetroNames[(int)DallaRa.GlobalFunction.ActiveSet.Retro[PlanetNo]] +
                                               AspectNamesLong[(int)DallaRa.GlobalFunction.ActiveSet.Combust[PlanetNo]]);
                                            run.FontSize = fontSize * 0.7;
                                            run.FontFamily = ChartFonts.TextFamily10;

                                            infoBlock.Inlines.Add(run);

                                            if (PlanetNo < 10)
                                            {
                                                if (PlanetSignCodes[PlanetNo] == firstSigns[PlanetNo])
                                                {
                                                    text = "\\";
                                                    run = new System.Windows.Documents.Run(text);
                                                    run.FontSize = fontSize * 0.5;
                                                    run.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");

                                                    infoBlock.Inlines.Add(run);
                                                }
                                                else if (PlanetSignCodes[PlanetNo] == secondSigns[PlanetNo])
                                                {
                                                    text = "]";
                                                    run = new System.Windows.Documents.Run(text);
                                                    run.FontSize = fontSize * 0.5;
                                                    run.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");

                                                    infoBlock.Inlines.Add(run);
                                                }
                                            }
                                            infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                            infoBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                            System.Windows.Controls.Grid.SetRow(infoBlock, 0);
                                            System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                            grid.Children.Add(infoBlock);
                                        }

                                        if (ShowPlanets == true)
                                        {
                                            infoBlock = new System.Windows.Controls.TextBlock();

                                            Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[PlanetNo], 30), out text);

                                            run = new System.Windows.Documents.Run(text);
                                            run.FontSize = CurrentFontSize * 0.6;
                                            run.FontFamily = ChartFonts.TextFamily25;

                                            infoBlock.Inlines.Add(run);
                                            infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                            infoBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                            System.Windows.Controls.Grid.SetRow(infoBlock, 1);
                                            System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                            grid.Children.Add(infoBlock);
                                        }


                                        textBlock.TextAlignment =
                                                    System.Windows.TextAlignment.Left;
                                        textBlock.HorizontalAlignment =
                                                    System.Windows.HorizontalAlignment.Left;
                                        textBlock.VerticalAlignment =
                                                    System.Windows.VerticalAlignment.Center;
                                        textBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);

                                        System.Windows.Controls.Grid.SetRow(textBlock, 0);
                                        System.Windows.Controls.Grid.SetRowSpan(textBlock, 2);
                                        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                                        grid.Children.Add(textBlock);

                                        var DimStackPanel = new System.Windows.Controls.StackPanel();
                                        DimStackPanel.HorizontalAlignment =
                                                        System.Windows.HorizontalAlignment.Stretch;

                                        if (rows.Length > AltCounter && System.Convert.ToDouble(rows[AltCounter]["Width"]) != 0)
                                        {
                                            if (double.NaN.CompareTo(System.Convert.ToDouble(rows[AltCounter]["Width"])) != 0)
                                            {
                                                DimStackPanel.Width = System.Convert.ToDouble(rows[AltCounter]["Width"]) * widthFactor;
                                            }
                                        }

                                        var innerPanel = new System.Windows.Controls.StackPanel();
                                        if (rows.Length > AltCounter)
                                        {
                                            SetStackAlignment(rows[AltCounter]["Align"].ToString(), ref innerPanel);
                                        }
                                        innerPanel.Children.Add(grid);

                                        DimStackPanel.Children.Add(innerPanel);

                                        System.Windows.Controls.Canvas.SetLeft(DimStackPanel, posX);
                                        System.Windows.Controls.Canvas.SetTop(DimStackPanel, posY);
                                        canvas.Children.Add(DimStackPanel);
                                    }
                                    else
                                    {
                                        if (rows.Length > 0)
                                        {
                                            ApplyTextLayout(rows[AltCounter]["Align"].ToString(), widthFactor, heightFactor,
                                            System.Convert.ToDouble(rows[AltCounter]["Width"]),
                                            System.Convert.ToDouble(rows[AltCounter]["Height"]),
                                            System.Convert.ToInt32(rows[AltCounter]["Angle"]), ref textBlock);
                                        }
                                        else
                                        {
                                            textBlock.TextAlignment =
                                                        System.Windows.TextAlignment.Center;
                                        }

                                        textBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);

                                        System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                                        System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                                        canvas.Children.Add(textBlock);
                                    }


                                    // The counter advances once per planet drawn, which keeps the
                                    // row slot in step with the order of planets in the house.
                                    AltCounter += 1;
                                }
                            }
                        }
                        else
                        {
                            // Chart types without planets show the sign number of each house. The
                            // number is PlanetSignCodes[0] plus the house index, wrapped back into the range
                            // 1 to 12. For example, PlanetSignCodes[0] 11 with HouseIndex 3 gives 14, which
                            // wraps to 2.
                            AltCounter = 1;
                            // With PlanetSignCodes[0] in the range 1 to 12, one subtraction of 12
                            // is enough to wrap the sum, because HouseIndex is at most 11.
                            AspectCode = PlanetSignCodes[0] + HouseIndex;
                            if (AspectCode > 12) { AspectCode = AspectCode - 12; }
                            // The value stored at the wrapped index is shown as a number. For
                            // example, an AspectCode of 2 shows PlanetSignCodes[2] as text.
                            prefix = PlanetSignCodes[AspectCode].ToString();
                            text = prefix;
                            // The search starts at population 2 and stops at the first value with
                            // rows. If none is found, rows holds the empty result of the last
                            // Select.
                            for (int population = 2; population < 15; population++)
                            {


                                rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=" + (HouseIndex + 1) + " and Population=" + population + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                if (rows.Length != 0) { break; }
                            }

                            posX = 0; posY = 0;
                            // AltCounter is 1 in this branch, so the sign number uses rows[1]. It
                            // is positioned only when at least two rows were found.
                            if (rows.Length > 1)
                            {
                                textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;
                                fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                // This size leaves out the font-base term used elsewhere, so the
                                // bold sign number scales only from the row's FontSize plus FontSizeOffset.
                                CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + FontSizeOffset) * meanScale);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }


                                position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                            rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                            widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                            }
                            textBlock = new System.Windows.Controls.TextBlock();
                            textBlock.Uid = HouseIndex.ToString();
                            textBlock.Text = prefix;
                            textBlock.Uid = HouseIndex.ToString();
                            textBlock.FontFamily = ChartFonts.TextFamily25;
                            textBlock.FontSize = CurrentFontSize;
                            // The sign number is bold, in TextFamily25, at the CurrentFontSize
                            // computed above or left over from earlier.
                            textBlock.FontWeight = System.Windows.FontWeights.Bold;
                            if (rows.Length > 0)
                            {
                                ApplyTextLayout(rows[AltCounter]["Align"].ToString(), widthFactor, heightFactor,
                                System.Convert.ToDouble(rows[AltCounter]["Width"]),
                                System.Convert.ToDouble(rows[AltCounter]["Height"]),
                                System.Convert.ToInt32(rows[AltCounter]["Angle"]), ref textBlock);
                            }
                            else
                            {
                                textBlock.TextAlignment =
                                            System.Windows.TextAlignment.Center;
                            }

                            // The colour is ColorRampA at the wrapped sign value, from 1 to 12,
                            // rather than at a planet index.
                            textBlock.Foreground =
                                new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[AspectCode]);

                            System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                            System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                            canvas.Children.Add(textBlock);

                        }
                        // After the twelfth house, one extra label is drawn from rows with HouseNo
                        // 13. Its search starts at population 1 and tries up to 15 values.
                        if (HouseIndex + 1 == 12)
                        {
                            PopulationBase = 1;
                            PlanetNo = 0;
                            do
                            {
                                rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=13 and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                if (rows.Length != 0) { break; }
                                PlanetNo += 1;
                            } while (!(PlanetNo >= 15));


                            // Chart type 62 uses PlanetSignCodes[0] as the index into AspectNamesShort and
                            // ColorScheme.ColorRampB. Other types subtract one, so their PlanetSignCodes[0] is taken as a
                            // 1-based sign.
                            if (ChartTypeCode == 62)
                            {
                                AspectCode = PlanetSignCodes[0];
                            }
                            else
                            {
                                AspectCode = PlanetSignCodes[0] - 1;
                            }
                            // AspectNamesShort is read with the same index as the colour below, so
                            // both follow the chart-type rule explained above.
                            text = AspectNamesShort[AspectCode];


                            posX = 0; posY = 0;
                            if (rows.Length > 0)
                            {
                                textScale = System.Convert.ToDouble(rows[0]["FontSize"]) / 10 * fontScale;
                                // Only fontSize is set here. The label is drawn in TextFamily10 at
                                // this size, and CurrentFontSize keeps its earlier value.
                                fontSize = (System.Convert.ToInt32(rows[0]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;


                                position = CalculatePopulationOffset(System.Convert.ToInt32(rows[0]["X"]), System.Convert.ToInt32(rows[0]["Y"]), rows[0]["Align"].ToString(),
                                            textScale, text.Length, OriginX, OriginY, widthFactor, heightFactor, System.Convert.ToDouble(rows[0]["Width"]));

                                posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                            }
                            // HouseIndex is 11 at this point, so slot 11 of HouseTextPositions
                            // holds this extra label's position. This style sets no other house
                            // positions.
                            HouseTextPositions[HouseIndex, 0] = posX;
                            HouseTextPositions[HouseIndex, 1] = posY;
                            textBlock = new System.Windows.Controls.TextBlock();
                            textBlock.Uid = "tx" + HouseIndex.ToString();
                            textBlock.Text = text;
                            if (rows.Length > 0)
                            {
                                ApplyTextLayout(rows[0]["Align"].ToString(), widthFactor, heightFactor, System.Convert.ToDouble(rows[0]["Width"]), System.Convert.ToDouble(rows[0]["Height"]), System.Convert.ToInt32(rows[0]["Angle"]), ref textBlock);
                            }
                            else
                            {
                                textBlock.TextAlignment = System.Windows.TextAlignment.Center;
                            }

                            // The extra label is coloured through ColorRampB with the same index
                            // used for its text.
                            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampB[AspectCode]);
                            textBlock.FontFamily = ChartFonts.TextFamily10;
                            textBlock.FontSize = fontSize;
                            System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                            System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                            canvas.Children.Add(textBlock);
                        }
                    }
                    else
                    {
                        // Every style other than 1, 4, 5 and 6 lands here, including styles 2 and
                        // 3. PlanetNo starts at 0 as the search offset.
                        PlanetNo = 0;
                        if ((ChartTypeCode < 70) || ChartTypeCode == 81 || ChartTypeCode == 82)
                        {
                            AltCounter = 0;
                            // Chart type 62 with ChartStyleNo 2 draws cusps and planets in one list,
                            // sorted by degree. CuspCalculator is created on first use and reused after
                            // that.
                            if (ChartTypeCode == 62 && ActiveStyleCode == 2)
                            {
                                if (CuspCalculator == null)
                                {
                                    // The calculator is created once per control and kept for
                                    // later houses and later calls.
                                    CuspCalculator = new DallaRa.House_KP();
                                }
                                // CallCuspCalc fills six arrays through out parameters. This
                                // branch reads KpCuspDegrees by sign position 1 to 12, and labels
                                // cusps through aios.
                                CuspCalculator.CallCuspCalc(out aira, out KpCuspDegrees, out CuspRulers, out airc, out aird, out aire);

                                // Cusps are keyed from 13 to 24 so that they never collide with
                                // planet keys 1 to LastPlanetNo, because LastPlanetNo is at most 12. The key alone
                                // then tells the two kinds apart below. A duplicate key would make
                                // Hashtable.Add throw.
                                degreeTable = new System.Collections.Hashtable();
                                // TopPadding serves as a loop counter over sign positions 1 to 12.
                                // Each position whose HouseSequence entry equals RunningSign adds
                                // one cusp to this house and one to PopulationBase.
                                for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                {
                                    if (RunningSign == HouseSequence[TopPadding])
                                    {
                                        PopulationBase += 1;
                                        Cursor += 1;
                                        if (Cursor > 12) { Cursor = Cursor - 12; }
                                        // The key is the position plus 12. For example, position 3
                                        // is stored under key 15, with the cusp degree as its
                                        // value.
                                        degreeTable.Add(TopPadding + 12, KpCuspDegrees[TopPadding]);
                                    }
                                }

                                // The same planets counted at the top of the house are added with
                                // their within-sign degrees. After this loop, PopulationBase
                                // equals degreeTable.Count.
                                for (TopPadding = 1; TopPadding <= LastPlanetNo; TopPadding++)
                                {
                                    if (PlanetSignCodes[TopPadding] == CenterY)
                                    {
                                        degreeTable.Add(TopPadding, planetDegrees[TopPadding]);
                                    }
                                }

                                keys = new int[degreeTable.Count];
                                sortedDegrees = new double[degreeTable.Count];
                                slotIndexes = new int[degreeTable.Count];
                                // Keys are read in ascending order, 1 to 24, into the two parallel
                                // arrays, with PlanetNo as the fill index. For example, planets 2
                                // and 5 plus key 15 give keys 2, 5 and 15.
                                for (index = 1; index <= 24; index++)
                                {
                                    if (degreeTable.ContainsKey(index) == true)
                                    {
                                        sortedDegrees[PlanetNo] = System.Convert.ToDouble(degreeTable[index]);
                                        keys[PlanetNo] = index; PlanetNo += 1;
                                    }
                                }
                                PlanetNo = 0;
                                // This exchange sort orders by degree ascending and moves the keys
                                // along with their degrees. For example, degrees 20.1, 4.3 and
                                // 12.0 with keys 2, 5 and 15 become 4.3, 12.0 and 20.1 with keys
                                // 5, 15 and 2.
                                for (index = 0; index < degreeTable.Count; index++)
                                {
                                    {
                                        PlanetNo = index + 1;
                                        while (PlanetNo < degreeTable.Count)
                                        {
                                            // The comparison is strict, so two equal degrees are
                                            // never swapped with each other directly.
                                            if (sortedDegrees[index] > sortedDegrees[PlanetNo])
                                            {
                                                swapDegree = sortedDegrees[index];
                                                sortedDegrees[index] = sortedDegrees[PlanetNo];
                                                sortedDegrees[PlanetNo] = swapDegree;
                                                swapKey = keys[index];
                                                keys[index] = keys[PlanetNo];
                                                keys[PlanetNo] = swapKey;
                                            }
                                            PlanetNo += 1;
                                        }
                                    }
                                }
                                PlanetNo = 0;


                                do
                                {
                                    // This search is keyed on RunningSign, not HouseIndex + 1. It
                                    // starts at the combined count of cusps and planets.
                                    rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=" + RunningSign + " and Population=" + (PopulationBase + PlanetNo) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                    if (rows.Length != 0) { break; }
                                    PlanetNo += 1;
                                } while (!(PlanetNo >= 15));

                                AltCounter = 0;
                                rowCount = rows.Length;
                                // Items are spread over the rows by degree. When there are more
                                // rows than items, rows are skipped while an item's rounded degree
                                // exceeds (30 / rowCount) × (slot + 1). Skipping stops once the
                                // items left exactly fill the rows left. Otherwise slots run 0, 1,
                                // 2 and so on.
                                for (TopPadding = 0; TopPadding < sortedDegrees.Length; TopPadding++)
                                {
                                    if (sortedDegrees.Length - TopPadding != rowCount - AltCounter && rowCount > sortedDegrees.Length)
                                    {
                                        while (true)
                                        {
                                            // 30 / rowCount is integer division. With 4 rows and
                                            // degrees 3 and 25, the step is 7. Degree 3 takes slot
                                            // 0. Degree 25 passes 14 and 21 and stops at slot 3,
                                            // where one item is left for one row.
                                            if (System.Math.Round(sortedDegrees[TopPadding]) > (30 / rowCount) * (AltCounter + 1) &&
                                                sortedDegrees.Length - TopPadding != rowCount - AltCounter) { AltCounter += 1; } else { break; }
                                        }
                                    }
                                    slotIndexes[TopPadding] = AltCounter;
                                    AltCounter += 1;
                                }
                                for (TopPadding = 0; TopPadding < sortedDegrees.Length; TopPadding++)
                                {
                                    grid = new System.Windows.Controls.Grid();
                                    grid.RowDefinitions.Add(
                                        new System.Windows.Controls.RowDefinition());
                                    grid.RowDefinitions.Add(
                                        new System.Windows.Controls.RowDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.ColumnDefinitions.Add(
                                        new System.Windows.Controls.ColumnDefinition());
                                    grid.RowDefinitions[0].Height =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.RowDefinitions[1].Height =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.ColumnDefinitions[0].Width =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);
                                    grid.ColumnDefinitions[1].Width =
                                        new System.Windows.GridLength(2.0 * widthFactor);
                                    grid.ColumnDefinitions[2].Width =
                                        new System.Windows.GridLength(1.0,
                                        System.Windows.GridUnitType.Auto);

                                    // Keys 12 and below are planets. Keys 13 to 24 are cusps,
                                    // drawn by the else branch below.
                                    if (keys[TopPadding] <= 12)
                                    {
                                        // Each item uses the row slot chosen for it above, not a
                                        // running count, so gaps between slots leave rows unused.
                                        AltCounter = slotIndexes[TopPadding];
                                        text = DisplayLabels[keys[TopPadding]];

                                        posX = 0; posY = 0;
                                        if (rows.Length > 0)
                                        {
                                            textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;
                                            fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                            CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }

                                            position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                                    rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                                    widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                            posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                                        }
                                        // The position is stored under the planet's own index,
                                        // which is the key.
                                        PlanetTextPositions[keys[TopPadding], 0] = posX;
                                        PlanetTextPositions[keys[TopPadding], 1] = posY;
                                        textBlock = new System.Windows.Controls.TextBlock();
                                        textBlock.Uid = HouseIndex.ToString();

                                        // Planets in this branch have no prefix and no aspect
                                        // text. The degree line below is added whether or not
                                        // ShowPlanets is set.
                                        var run = new System.Windows.Documents.Run(text);
                                        run.FontSize = fontSize;
                                        run.FontFamily = ChartFonts.TextFamily10;
                                        textBlock.Inlines.Add(run);

                                        infoBlock = new System.Windows.Controls.TextBlock();

                                        // The sorted degree is already reduced to the sign, so it
                                        // is formatted directly without another remainder.
                                        Options.FormatWholeDegrees(sortedDegrees[TopPadding], out text);

                                        run = new System.Windows.Documents.Run(text);
                                        run.FontSize = CurrentFontSize * 0.6;
                                        run.FontFamily = ChartFonts.TextFamily25;
                                        infoBlock.Inlines.Add(run);

                                        // The degree is aligned to the bottom of row 1, under the
                                        // label, which spans both rows on the left.
                                        infoBlock.VerticalAlignment =
                                                    System.Windows.VerticalAlignment.Bottom;
                                        infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                        infoBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[keys[TopPadding]]);

                                        System.Windows.Controls.Grid.SetRow(infoBlock, 1);
                                        System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                        grid.Children.Add(infoBlock);

                                        textBlock.TextAlignment =
                                                    System.Windows.TextAlignment.Left;
                                        textBlock.HorizontalAlignment =
                                                    System.Windows.HorizontalAlignment.Left;
                                        textBlock.VerticalAlignment =
                                                    System.Windows.VerticalAlignment.Center;
                                        textBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[keys[TopPadding]]);

                                        System.Windows.Controls.Grid.SetRow(textBlock, 0);
                                        System.Windows.Controls.Grid.SetRowSpan(textBlock, 2);
                                        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                                        grid.Children.Add(textBlock);

                                        var DimStackPanel = new System.Windows.Controls.StackPanel();
                                        DimStackPanel.HorizontalAlignment =
                                                        System.Windows.HorizontalAlignment.Stretch;
                                        if (System.Convert.ToDouble(rows[AltCounter]["Width"]) != 0)
                                        {
                                            if (double.NaN.CompareTo(System.Convert.ToDouble(rows[AltCounter]["Width"])) != 0)
                                            {
                                                DimStackPanel.Width = System.Convert.ToDouble(rows[AltCounter]["Width"]) * widthFactor;
                                            }
                                        }

                                        var innerPanel = new System.Windows.Controls.StackPanel();
                                        SetStackAlignment(rows[AltCounter]["Align"].ToString(), ref innerPanel);
                                        innerPanel.Children.Add(grid);

                                        DimStackPanel.Children.Add(innerPanel);

                                        System.Windows.Controls.Canvas.SetLeft(DimStackPanel, posX);
                                        System.Windows.Controls.Canvas.SetTop(DimStackPanel, posY);
                                        canvas.Children.Add(DimStackPanel);
                                    }
                                    else
                                    {
                                        AltCounter = slotIndexes[TopPadding];
                                        // Cusp keys 13 to 24 map back to sign positions 0 to 11.
                                        // For example, key 15 reads aios[2], and ColorRampA[2]
                                        // gives its colour.
                                        prefix = aios[keys[TopPadding] - 12 - 1];
                                        text = prefix;

                                        posX = 0; posY = 0;
                                        if (rows.Length > 0)
                                        {
                                            textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;
                                            fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                            CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                            if (ChartVariant != 0 && ChartVariant != 11)
                                            {
                                                CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                            }

                                            position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                                    rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                                    widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                            posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                                        }
                                        // A cusp label writes the house slot of
                                        // HouseTextPositions. When a house holds more than one
                                        // cusp, the last one drawn keeps the slot.
                                        HouseTextPositions[HouseIndex, 0] = posX;
                                        HouseTextPositions[HouseIndex, 1] = posY;
                                        textBlock = new System.Windows.Controls.TextBlock();
                                        textBlock.Uid = "tx" + HouseIndex.ToString();

                                        var run = new System.Windows.Documents.Run(prefix);
                                        // The cusp label is drawn at CurrentFontSize in
                                        // TextFamily25, with its degree at 55 percent of that
                                        // size. A size of 20 gives 11.
                                        run.FontSize = CurrentFontSize;
                                        run.FontFamily = ChartFonts.TextFamily25;
                                        textBlock.Inlines.Add(run);
                                        textBlock.TextAlignment =
                                                    System.Windows.TextAlignment.Center;
                                        textBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[keys[TopPadding] - 12 - 1]);

                                        System.Windows.Controls.Grid.SetRow(textBlock, 0);
                                        System.Windows.Controls.Grid.SetRowSpan(textBlock, 2);
                                        System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                                        grid.Children.Add(textBlock);

                                        infoBlock = new System.Windows.Controls.TextBlock();

                                        Options.FormatWholeDegrees(sortedDegrees[TopPadding], out text);

                                        run = new System.Windows.Documents.Run(text);
                                        run.FontSize = CurrentFontSize * 0.55;
                                        run.FontFamily = ChartFonts.TextFamily25;
                                        infoBlock.Inlines.Add(run);

                                        infoBlock.VerticalAlignment =
                                                    System.Windows.VerticalAlignment.Bottom;
                                        infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                        infoBlock.Foreground =
                                            new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[keys[TopPadding] - 12 - 1]);

                                        System.Windows.Controls.Grid.SetRow(infoBlock, 1);
                                        System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                        grid.Children.Add(infoBlock);

                                        var DimStackPanel = new System.Windows.Controls.StackPanel();
                                        DimStackPanel.HorizontalAlignment =
                                                        System.Windows.HorizontalAlignment.Stretch;

                                        if (System.Convert.ToDouble(rows[AltCounter]["Width"]) != 0)
                                        {
                                            if (double.NaN.CompareTo(System.Convert.ToDouble(rows[AltCounter]["Width"])) != 0)
                                            {
                                                DimStackPanel.Width = System.Convert.ToDouble(rows[AltCounter]["Width"]) * widthFactor;
                                            }
                                        }

                                        var innerPanel = new System.Windows.Controls.StackPanel();
                                        SetStackAlignment(rows[AltCounter]["Align"].ToString(), ref innerPanel);
                                        innerPanel.Children.Add(grid);

                                        DimStackPanel.Children.Add(innerPanel);

                                        System.Windows.Controls.Canvas.SetLeft(DimStackPanel, posX);
                                        System.Windows.Controls.Canvas.SetTop(DimStackPanel, posY);
                                        canvas.Children.Add(DimStackPanel);
                                    }
                                }


                            }
                            else
                            {
                                // For chart type 62 outside the sorted style, sign labels come
                                // first and take rows 0 and up. Planets then continue from the
                                // next row.
                                if (ChartTypeCode == 62)
                                {
                                    // For chart type 62 in other house systems, each sign matching
                                    // RunningSign adds one row for its sign label, ahead of the planets.
                                    for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                    {
                                        if (RunningSign == HouseSequence[TopPadding])
                                        {
                                            PopulationBase += 1;
                                        }
                                    }


                                    // This search, keyed on RunningSign, starts at the count of
                                    // planets plus matching signs and is used only for the sign
                                    // labels.
                                    do
                                    {
                                        rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=" + RunningSign + " and Population=" + (PopulationBase +
                                                            PlanetNo) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                        if (rows.Length != 0) { break; }
                                        PlanetNo += 1;
                                    } while (!(PlanetNo >= 15));


                                    // AltCounter starts at 0 from the top of this branch and
                                    // advances once per sign label, so each label takes the next
                                    // row.
                                    for (TopPadding = 1; TopPadding <= 12; TopPadding++)
                                    {
                                        if (RunningSign == HouseSequence[TopPadding])
                                        {
                                            Cursor += 1;
                                            if (aipu == 0 || aipu == 5 || aipu == 6)
                                            {
                                                // aios is read at the position minus one, in the
                                                // same way cusp keys map back in the sorted branch.
                                                prefix = aios[TopPadding - 1];
                                            }
                                            else
                                            {
                                                prefix = aios[TopPadding - 1];
                                            }
                                            text = prefix;

                                            posX = 0; posY = 0;
                                            if (rows.Length > 0)
                                            {
                                                textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;
                                                fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                                CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                {
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                }

                                                position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                                        rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                                        widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                                posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                                            }
                                            HouseTextPositions[HouseIndex, 0] = posX;
                                            HouseTextPositions[HouseIndex, 1] = posY;
                                            textBlock = new System.Windows.Controls.TextBlock();
                                            textBlock.Uid = "tx" + HouseIndex.ToString();
                                            textBlock.Text = prefix;
                                            if (rows.Length > 0)
                                            {
                                                ApplyTextLayout(rows[AltCounter]["Align"].ToString(), widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]),
                                                        System.Convert.ToDouble(rows[AltCounter]["Height"]),
                                                        System.Convert.ToInt32(rows[AltCounter]["Angle"]), ref textBlock);
                                            }
                                            else
                                            {
                                                textBlock.TextAlignment =
                                                            System.Windows.TextAlignment.Center;
                                            }

                                            // Sign labels take their colour from ColorRampA at
                                            // HouseSign - 1, so HouseSign must still be 1 to 12
                                            // here.
                                            textBlock.Foreground =
                                                new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[HouseSign - 1]);

                                            textBlock.FontFamily = ChartFonts.TextFamily25;
                                            textBlock.FontSize = CurrentFontSize;
                                            System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                                            System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                                            canvas.Children.Add(textBlock);

                                            AltCounter += 1;
                                        }
                                    }

                                }

                                // The planet rows here are looked up by CenterY rather than by
                                // RunningSign. They start from the count reached above and try up to 15
                                // values.
                                for (int offset = 0; offset < 15; offset++)
                                {
                                    // If no population value has rows, rows keeps the empty result
                                    // of the last Select, and every planet label falls back to (0,
                                    // 0) with centered text.
                                    rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=" + (CenterY) + " and Population=" + (PopulationBase + offset) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                    if (rows.Length != 0) { break; }
                                }

                                // The loop visits planet indexes 0 to LastPlanetNo. AltCounter
                                // carries on from any sign labels drawn above.
                                PlanetNo = 0;
                                while (PlanetNo <= LastPlanetNo)
                                {
                                    // Chart type 62 skips index 0, matching its counting loop.
                                    // Other chart types include index 0, as the style 2 and 3
                                    // count does.
                                    if (ChartTypeCode == 62 && PlanetNo == 0)
                                    {
                                        PlanetNo += 1;
                                    }
                                    if (PlanetSignCodes[PlanetNo] == CenterY)
                                    {
                                        grid = new System.Windows.Controls.Grid();
                                        grid.RowDefinitions.Add(
                                            new System.Windows.Controls.RowDefinition());
                                        grid.RowDefinitions.Add(
                                            new System.Windows.Controls.RowDefinition());
                                        grid.ColumnDefinitions.Add(
                                            new System.Windows.Controls.ColumnDefinition());
                                        grid.ColumnDefinitions.Add(
                                            new System.Windows.Controls.ColumnDefinition());
                                        grid.ColumnDefinitions.Add(
                                            new System.Windows.Controls.ColumnDefinition());
                                        grid.RowDefinitions[0].Height =
                                            new System.Windows.GridLength(1.0,
                                            System.Windows.GridUnitType.Auto);
                                        grid.RowDefinitions[1].Height =
                                            new System.Windows.GridLength(1.0,
                                            System.Windows.GridUnitType.Auto);
                                        grid.ColumnDefinitions[0].Width =
                                            new System.Windows.GridLength(1.0,
                                            System.Windows.GridUnitType.Auto);
                                        grid.ColumnDefinitions[1].Width =
                                            new System.Windows.GridLength(2.0 * widthFactor);
                                        grid.ColumnDefinitions[2].Width =
                                            new System.Windows.GridLength(1.0,
                                            System.Windows.GridUnitType.Auto);

                                        // Index 0 is not replaced, because ArudhaNames is read at PlanetNo -
                                        // 1.
                                        if (ChartTypeCode == 81 && PlanetNo != 0)
                                        {
                                            DisplayLabels[PlanetNo] = ArudhaNames[PlanetNo - 1];
                                        }
                                        else if (ChartTypeCode == 82 && PlanetNo != 0)
                                        {
                                            DisplayLabels[PlanetNo] = aior[PlanetNo];
                                        }
                                        prefix = "";
                                        if (ChartTypeCode == 65)
                                        {
                                            AspectCode = GetPlanetSign2(PlanetNo);
                                            if (AspectCode == 0)
                                            {
                                                prefix += "-";
                                            }
                                            else if (AspectCode == 2)
                                            {
                                                prefix += "+";
                                            }
                                        }
                                        // text holds the label for its length in
                                        // CalculatePopulationOffset and is overwritten below by
                                        // symbol and degree strings.
                                        text = DisplayLabels[PlanetNo];

                                        posX = 0; posY = 0;
                                        // A position is read whenever any row matched, so the row
                                        // slot reached by AltCounter must exist in the set.
                                        if (rows.Length > 0)
                                        {
                                            textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;
                                            if (ShowAspects == true || ShowPlanets == true)
                                            {
                                                fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                                fontSize *= 0.9;
                                                CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                                CurrentFontSize = (int)(CurrentFontSize * 0.9);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                {
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                }
                                            }
                                            else
                                            {
                                                fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                                CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                {
                                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                                }
                                            }

                                            position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                                        rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                                        widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                            posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                                        }
                                        PlanetTextPositions[PlanetNo, 0] = posX;
                                        PlanetTextPositions[PlanetNo, 1] = posY;
                                        textBlock = new System.Windows.Controls.TextBlock();
                                        textBlock.Uid = HouseIndex.ToString();

                                        var run = new System.Windows.Documents.Run(prefix);
                                        run.FontSize = fontSize * 0.75;
                                        run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                                        run.FontFamily = ChartFonts.TextFamily25;
                                        textBlock.Inlines.Add(run);
                                        run = new System.Windows.Documents.Run(DisplayLabels[PlanetNo]);
                                        run.FontSize = fontSize;
                                        run.FontFamily = ChartFonts.TextFamily10;
                                        textBlock.Inlines.Add(run);

                                        if (ShowAspects == true || ShowPlanets == true)
                                        {
                                            if (ShowAspects == true)
                                            {
                                                infoBlock = new System.Windows.Controls.TextBlock();

                                                run = new System.Windows.Documents.Run(RetroNames[(int)DallaRa.GlobalFunction.ActiveSet.Retro[PlanetNo]] +
                                                                        AspectNamesLong[(int)DallaRa.GlobalFunction.ActiveSet.Combust[PlanetNo]]);
                                                // In this layout, variants other than 0 and 11 draw
                                                // the aspect text at 70 percent of fontSize, and
                                                // variants 0 and 11 at 60 percent. A fontSize of 12
                                                // gives 8.4 or 7.2.
                                                if (ChartVariant != 0 && ChartVariant != 11)
                                                {
                                                    run.FontSize = fontSize * 0.7;
                                                }
                                                else
                                                {
                                                    run.FontSize = fontSize * 0.6;
                                                }

                                                run.FontFamily = ChartFonts.TextFamily10;

                                                infoBlock.Inlines.Add(run);
                                                if (PlanetNo < 10)
                                                {
                                                    if (PlanetSignCodes[PlanetNo] == firstSigns[PlanetNo])
                                                    {
                                                        text = "\\";
                                                        run = new System.Windows.Documents.Run(text);
                                                        run.FontSize = fontSize * 0.5;
                                                        run.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");

                                                        infoBlock.Inlines.Add(run);
                                                    }
                                                    else if (PlanetSignCodes[PlanetNo] == secondSigns[PlanetNo])
                                                    {
                                                        text = "]";
                                                        run = new System.Windows.Documents.Run(text);
                                                        run.FontSize = fontSize * 0.5;
                                                        run.FontFamily = new System.Windows.Media.FontFamily("LeoPalmSymbol");

                                                        infoBlock.Inlines.Add(run);
                                                    }
                                                }
                                                // The aspect text is pinned to the top left of row
                                                // 0. In this layout, the degree text below is pinned
                                                // to the bottom left of row 1.
                                                infoBlock.HorizontalAlignment =
                                                            System.Windows.HorizontalAlignment.Left;
                                                infoBlock.VerticalAlignment =
                                                            System.Windows.VerticalAlignment.Top;
                                                infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                                infoBlock.Foreground =
                                                    new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);

                                                System.Windows.Controls.Grid.SetRow(infoBlock, 0);
                                                System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                                grid.Children.Add(infoBlock);
                                            }

                                            if (ShowPlanets == true)
                                            {
                                                infoBlock = new System.Windows.Controls.TextBlock();

                                                Options.FormatWholeDegrees(CalculationHelpers.FloorRemainder(DallaRa.GlobalFunction.ActiveSet.PlanetDegree[PlanetNo], 30), out text);

                                                run = new System.Windows.Documents.Run(text);
                                                run.FontSize = CurrentFontSize * 0.6;
                                                run.FontFamily = ChartFonts.TextFamily25;

                                                infoBlock.Inlines.Add(run);
                                                // The degree line is aligned left and to the bottom,
                                                // so it sits under the aspect text in the right
                                                // column.
                                                infoBlock.HorizontalAlignment =
                                                            System.Windows.HorizontalAlignment.Left;
                                                infoBlock.VerticalAlignment =
                                                            System.Windows.VerticalAlignment.Bottom;
                                                infoBlock.TextAlignment = System.Windows.TextAlignment.Center;
                                                infoBlock.Foreground = new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);
                                                System.Windows.Controls.Grid.SetRow(infoBlock, 1);
                                                System.Windows.Controls.Grid.SetColumn(infoBlock, 2);
                                                grid.Children.Add(infoBlock);
                                            }
                                            textBlock.TextAlignment = System.Windows.TextAlignment.Left;
                                            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                            textBlock.VerticalAlignment =
                                                        System.Windows.VerticalAlignment.Center;
                                            textBlock.Foreground =
                                                new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);

                                            System.Windows.Controls.Grid.SetRow(textBlock, 0);
                                            System.Windows.Controls.Grid.SetRowSpan(textBlock, 2);
                                            System.Windows.Controls.Grid.SetColumn(textBlock, 0);
                                            grid.Children.Add(textBlock);

                                            var DimStackPanel = new System.Windows.Controls.StackPanel();
                                            DimStackPanel.HorizontalAlignment =
                                                            System.Windows.HorizontalAlignment.Stretch;

                                            if (rows.Length > AltCounter && System.Convert.ToDouble(rows[AltCounter]["Width"]) != 0)
                                            {
                                                if (double.NaN.CompareTo(System.Convert.ToDouble(rows[AltCounter]["Width"])) != 0)
                                                {
                                                    DimStackPanel.Width = System.Convert.ToDouble(rows[AltCounter]["Width"]) * widthFactor;
                                                }
                                            }

                                            var innerPanel = new System.Windows.Controls.StackPanel();
                                            if (rows.Length > AltCounter)
                                            {
                                                SetStackAlignment(rows[AltCounter]["Align"].ToString(), ref innerPanel);
                                            }
                                            innerPanel.Children.Add(grid);

                                            DimStackPanel.Children.Add(innerPanel);

                                            System.Windows.Controls.Canvas.SetLeft(DimStackPanel, posX);
                                            System.Windows.Controls.Canvas.SetTop(DimStackPanel, posY);
                                            canvas.Children.Add(DimStackPanel);
                                        }
                                        else
                                        {
                                            if (rows.Length > 0)
                                            {
                                                ApplyTextLayout(rows[AltCounter]["Align"].ToString(), widthFactor, heightFactor,
                                                System.Convert.ToDouble(rows[AltCounter]["Width"]),
                                                System.Convert.ToDouble(rows[AltCounter]["Height"]),
                                                System.Convert.ToInt32(rows[AltCounter]["Angle"]), ref textBlock);
                                            }
                                            else
                                            {
                                                textBlock.TextAlignment =
                                                            System.Windows.TextAlignment.Center;
                                            }

                                            textBlock.Foreground =
                                                new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[PlanetNo]);

                                            System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                                            System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                                            canvas.Children.Add(textBlock);
                                        }

                                        // The row slot advances only for planets that are drawn,
                                        // while PlanetNo below advances for every index visited.
                                        AltCounter += 1;
                                    }
                                    PlanetNo += 1;
                                }
                            }
                        }
                        else
                        {
                            // The wrapped sign value here also serves as the HouseNo of the
                            // lookup, rather than the house position.
                            AspectCode = PlanetSignCodes[0] + HouseIndex;
                            if (AspectCode > 12) { AspectCode = AspectCode - 12; }
                            for (int population = 2; population < 15; population++)
                            {
                                // Rows are looked up by sign number from population 2 upward. The
                                // first population value that has rows is used.
                                rows = GlobalState.SingleChartPopulationTable.Select("HouseNo=" + (AspectCode) + " and Population=" + (population) + " and LanguageCode=" + languageCode, "PopulationNo ASC");
                                if (rows.Length != 0) { break; }
                            }

                            AltCounter = 0;
                            // With PlanetSignCodes[0] in the range 1 to 12, only the first house,
                            // HouseIndex 0, matches. That house gets BaseLabels[0] at row 0 before
                            // its sign number.
                            if (AspectCode == PlanetSignCodes[0])
                            {
                                prefix = BaseLabels[0];
                                text = prefix;


                                posX = 0; posY = 0;
                                if (rows.Length > 0)
                                {
                                    textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;
                                    fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                    CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                    if (ChartVariant != 0 && ChartVariant != 11)
                                    {
                                        CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                    }

                                    position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                                rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                                widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                    posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                                }
                                // PlanetNo is still 0 from the start of this branch, so this
                                // label's position lands in slot 0. The sign number below then
                                // overwrites the same slot.
                                PlanetTextPositions[PlanetNo, 0] = posX;
                                PlanetTextPositions[PlanetNo, 1] = posY;
                                var labelBlock = new System.Windows.Controls.TextBlock();
                                labelBlock.Uid = HouseIndex.ToString();
                                labelBlock.Text = prefix;
                                labelBlock.FontFamily = ChartFonts.TextFamily10;
                                labelBlock.FontSize = fontSize;
                                if (rows.Length > 0)
                                {
                                    ApplyTextLayout(rows[AltCounter]["Align"].ToString(), widthFactor, heightFactor,
                                    System.Convert.ToDouble(rows[AltCounter]["Width"]),
                                    System.Convert.ToDouble(rows[AltCounter]["Height"]),
                                    System.Convert.ToInt32(rows[AltCounter]["Angle"]), ref labelBlock);
                                }
                                else
                                {
                                    labelBlock.TextAlignment =
                                                System.Windows.TextAlignment.Center;
                                }

                                // This label always uses the first colour of ColorRampA, whatever
                                // the house.
                                labelBlock.Foreground =
                                    new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[0]);

                                System.Windows.Controls.Canvas.SetLeft(labelBlock, posX);
                                System.Windows.Controls.Canvas.SetTop(labelBlock, posY);
                                canvas.Children.Add(labelBlock);
                                AltCounter += 1;
                            }
                            // AltCounter is 1 when the extra label was drawn and 0 otherwise, so
                            // the sign number takes the next row in either case.
                            prefix = PlanetSignCodes[AspectCode].ToString();
                            text = prefix;


                            posX = 0; posY = 0;
                            // The sign number is positioned only when at least two rows matched.
                            // Otherwise it stays at (0, 0).
                            if (rows.Length > 1)
                            {
                                textScale = System.Convert.ToDouble(rows[AltCounter]["FontSize"]) / 10 * fontScale;
                                fontSize = (System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale;
                                CurrentFontSize = System.Convert.ToInt32((System.Convert.ToInt32(rows[AltCounter]["FontSize"]) + (ChartFonts.TextSize10 - GlobalState.BitFieldWidth + FontSizeOffset)) * meanScale);
                                if (ChartVariant != 0 && ChartVariant != 11)
                                {
                                    CurrentFontSize = (int)(CurrentFontSize * 0.8);
                                }

                                position = CalculatePopulationOffset(System.Convert.ToInt32(rows[AltCounter]["X"]), System.Convert.ToInt32(rows[AltCounter]["Y"]),
                                            rows[AltCounter]["Align"].ToString(), textScale, text.Length, OriginX, OriginY,
                                            widthFactor, heightFactor, System.Convert.ToDouble(rows[AltCounter]["Width"]));

                                posX = System.Convert.ToInt32(position[0]); posY = System.Convert.ToInt32(position[1]);
                            }
                            PlanetTextPositions[PlanetNo, 0] = posX;
                            PlanetTextPositions[PlanetNo, 1] = posY;
                            textBlock = new System.Windows.Controls.TextBlock();
                            textBlock.Uid = HouseIndex.ToString();
                            textBlock.Text = prefix;
                            // The sign number is bold, in TextFamily10, at the fractional fontSize
                            // rather than CurrentFontSize.
                            textBlock.FontWeight = System.Windows.FontWeights.Bold;
                            textBlock.FontFamily = ChartFonts.TextFamily10;
                            textBlock.FontSize = fontSize;
                            if (rows.Length > 0)
                            {
                                ApplyTextLayout(rows[AltCounter]["Align"].ToString(), widthFactor, heightFactor,
                                System.Convert.ToDouble(rows[AltCounter]["Width"]),
                                System.Convert.ToDouble(rows[AltCounter]["Height"]),
                                System.Convert.ToInt32(rows[AltCounter]["Angle"]), ref textBlock);
                            }
                            else
                            {
                                textBlock.TextAlignment = System.Windows.TextAlignment.Center;
                            }

                            textBlock.Foreground =
                                new System.Windows.Media.SolidColorBrush(ColorScheme.ColorRampA[AspectCode]);

                            System.Windows.Controls.Canvas.SetLeft(textBlock, posX);
                            System.Windows.Controls.Canvas.SetTop(textBlock, posY);
                            canvas.Children.Add(textBlock);
                            AltCounter += 1;
                        }
                    }
                    // CenterY steps to the next sign. For example, 12 becomes 13 and wraps to 1,
                    // so planets in sign 1 are matched in the following house.
                    CenterY += 1;
                    if (CenterY > 12)
                    {
                        CenterY = CenterY - 12;
                    }

                    // RunningSign wraps in the same way, which keeps the chart-type-62 row lookups
                    // in step with CenterY.
                    RunningSign += 1;
                    if (RunningSign > 12)
                    {
                        RunningSign = RunningSign - 12;
                    }
                    // Chart type 62 takes the next sign from HouseSequence. Past the end of that
                    // table it sets HouseSign to 0.
                    if (ChartTypeCode == 62)
                    {
                        if (HouseIndex + 2 < HouseSequence.Length)
                        {
                            // House n, at HouseIndex n - 1, uses HouseSequence[n], so the next
                            // house reads position HouseIndex + 2.
                            HouseSign = HouseSequence[HouseIndex + 2];
                        }
                        else
                        {
                            HouseSign = 0;
                        }
                    }
                    else
                    {
                        // For chart types other than 62, HouseSign simply follows CenterY. This is
                        // why the counting loop can compare with either value.
                        HouseSign = CenterY;
                    }
                }
                // The canvas is attached only after all twelve houses succeed. An exception
                // earlier leaves aiti without this canvas.
                aiti.Children.Add(canvas);
            }
            catch (System.Exception ex)
            {
                // The message box shows the exception's message followed by a fixed method-name
                // text. Execution then returns normally to the caller.
                System.Windows.MessageBox.Show(ex.Message.ToString() + "PlotPopulationForDesign()");

            }

        }



    }
}

/*
 * Lays out one printable dasha table on the shared Page. BuildDashaGrid3 runs the DallaRa dasha
 * calculator with the chart settings passed in, then turns the numbers it writes into DashaResults
 * into a two-column WPF Grid, wrapped in a Viewbox inside an outer Grid that places it on the
 * page. Rows go in a fixed order: title, summary line, period-name chain, start and end dates,
 * then one row per sub-period with its name and date. LongNames, DisplayNames, DateStrings,
 * TimeStrings, the font sizes and DashaResults are class fields that the method fills and then
 * reads by index, so those indices must stay in step with the calculator's output layout.
 * HasEmptyDate carries over between calls: once an all-zero end date is met, every later call
 * returns before drawing anything.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        /// <summary>
        /// bcEra, bnNakNDyma and bcNak go to the calculator. bnNakNDyma also chooses abbreviated or
        /// full names (below 3), how long the name chain is (3, 4, 5 or other) and whether dates
        /// carry times (above 3). bcNak picks the name table and can cap the end index, and
        /// bcNak1TY picks the title. bdrRasi and bdrVal are scaled into the left and top offset,
        /// bdrDiaRas and bdrDiaVal are the unscaled right and bottom margin, and bfDasaWi and
        /// bfDasaHt give the block size before WidthScale and HeightScale.
        /// </summary>
        private void BuildDashaGrid3(sbyte bcEra, byte bnNakNDyma, int bcNak, byte bcNak1TY, double bdrRasi, double bdrDiaRas, double bdrVal, double bdrDiaVal, double bfDasaWi, double bfDasaHt)
        {
            // Once an earlier call has met an all-zero end date, this call stops here and adds
            // nothing to Page. This method only ever sets the flag to true and never clears it.
            if (HasEmptyDate)
            {
                return;
            }
            double bdrRasi2 = bdrRasi;
            double bdrDiaRas2 = bdrDiaRas;
            double bdrDiaVal2 = bdrDiaVal;
            // BaseOffset is zeroed, and ComputeScale gets this block's width and height, before
            // the scaled position and the FontScale factors are read below.
            BaseOffset = 0;
            ComputeScale(bfDasaWi, bfDasaHt);
            double left = ScaleHorizontal(bdrRasi2);
            double top = ScaleVertical(bdrVal);
            // The smaller of the two font factors is used, so text follows whichever axis is
            // tighter. For example, FontScaleX 1.2 and FontScaleY 0.9 give 0.9.
            double scale = FontScaleX;
            if (FontScaleY < FontScaleX)
            {
                scale = FontScaleY;
            }
            // Each size is (base + Padding) × scale, truncated by the int cast. With base 10,
            // Padding 2 and scale 0.9 the product is 10.8, which becomes 10, not 11.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * scale);
            CellFontSize = (int)((HeaderFontBase + Padding) * scale);
            // Chart types other than 0 and 11 take 3 points off the base before scaling. ChartType
            // 0 or 11 keeps the header-sized value set on the line above.
            if (ChartType != 0 && ChartType != 11)
            {
                CellFontSize = (int)((HeaderFontBase - 3 + Padding) * scale);
            }
            // The inner grid holds the table. Names sit in the left column and dates in the right,
            // and the second column is twice the first (40 versus 80 units, both times
            // FontScaleX).
            var grid = new Grid();
            grid.Width = bfDasaWi * WidthScale;
            grid.Height = bfDasaHt * HeightScale;
            var firstColumn = new ColumnDefinition();
            firstColumn.Width = new GridLength(40.0 * FontScaleX);
            grid.ColumnDefinitions.Add(firstColumn);
            var secondColumn = new ColumnDefinition();
            secondColumn.Width = new GridLength(80.0 * FontScaleX);
            grid.ColumnDefinitions.Add(secondColumn);
            // The outer grid places the block on the page through its margin. Left and top pass
            // through ScaleHorizontal and ScaleVertical, while the right and bottom margins use
            // bdrDiaRas and bdrDiaVal as given.
            var outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Uniform stretch lets the viewbox resize the whole table to fit outerGrid without
            // distortion. The font sizes computed above therefore set proportions between texts
            // rather than final printed sizes.
            var viewbox = new Viewbox();
            new StackPanel();
            outerGrid.Margin = new System.Windows.Thickness(left, top, bdrDiaRas2, bdrDiaVal2);
            outerGrid.Width = bfDasaWi * WidthScale;
            outerGrid.Height = bfDasaHt * HeightScale;
            outerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            // A new calculator is created on every call. CallDashaCalc writes its output into
            // DashaResults and the period count into DashaCount through ref, and everything below
            // reads those two fields.
            DashaCalculator = new DallaRa.Dashas();
            DashaMode = 1;
            // FlagPrint is static on Dashas, so clearing it here affects every Dashas instance,
            // not only DashaCalculator.
            Dashas.FlagPrint = false;
            if (DashaMode == 1)
            {
                DashaCalculator.CallDashaCalc(DashaMode, bcEra, bnNakNDyma, bcNak, ref DashaResults, ref DashaCount);
            }
            else if (DashaMode == 0)
            {
                DashaCalculator.CallDashaCalc(bcEra, bnNakNDyma, bcNak, ref DashaResults, ref DashaCount);
            }
            else
            {
                DashaCalculator.CallDashaCalc(bnNakNDyma, bcNak, ref DashaResults, ref DashaCount);
            }
            var textBlock = new TextBlock();
            var row = -1;
            int dateIndex = 0;
            // Even slots 20, 22 … 44 are formatted into DateStrings[0] to DateStrings[12], and
            // into TimeStrings at the same index. Slot 20 goes to index 0 and slot 44 to index 12,
            // so both arrays need at least 13 entries.
            for (int index = 20; index <= 44; index += 2)
            {
                GetDateAndTimeText(DashaResults[index], out DateStrings[dateIndex], out TimeStrings[dateIndex]);
                dateIndex++;
            }
            // bcNak picks the list behind the period numbers. A value of 7 fills entries 1 to 8
            // from DashaNames, 8 or 9 fills entries 1 to 12 from SignNames, and any other value
            // fills entries 0 to 12 from the planet lists. In the first two cases each source list
            // is shifted up by one, and entry 0 keeps whatever it held before.
            if (bcNak == 7)
            {
                int i = 1;
                while (i <= 8)
                {
                    LongNames[i] = DashaNames[i - 1];
                    // Below 3, DisplayNames gets the abbreviations. From 3 upward it gets the same
                    // full names as LongNames.
                    if (bnNakNDyma < 3)
                    {
                        DisplayNames[i] = DashaAbbrevs[i - 1];
                    }
                    else
                    {
                        DisplayNames[i] = DashaNames[i - 1];
                    }
                    i++;
                }
            }
            else if (bcNak > 7 && bcNak < 10)
            {
                int i = 1;
                while (i <= 12)
                {
                    LongNames[i] = SignNames[i - 1];
                    if (bnNakNDyma < 3)
                    {
                        DisplayNames[i] = SignAbbrevs[i - 1];
                    }
                    else
                    {
                        DisplayNames[i] = SignNames[i - 1];
                    }
                    i++;
                }
            }
            else
            {
                // Only in this case is entry 0 written, because the planet lists are copied
                // without the one-place shift.
                int i = 0;
                while (i <= 12)
                {
                    LongNames[i] = PlanetNames2[i];
                    if (bnNakNDyma < 3)
                    {
                        DisplayNames[i] = PlanetNames[i];
                    }
                    else
                    {
                        DisplayNames[i] = PlanetNames2[i];
                    }
                    i++;
                }
            }
            // Latitudes holds the expanded tDasha text. Only segments 1 to 3 are used, as the
            // words between the three numbers on the summary line.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tDasha"), ref LanguageResources);
            // The title list is DasaOptNm plus SegmentSeparator plus segment 1 of the expanded
            // VPDashaOptNm, expanded again. bcNak1TY indexes this combined list, so it must be
            // within its length.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DasaOptNm") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("VPDashaOptNm"), ref LanguageResources)[1], ref LanguageResources);
            // For the rest of the method, row starts at -1 and is incremented once for every
            // RowDefinition added. It is always the zero-based index of the newest row, and row +
            // 1 is the row count.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            // Row 0 holds the title, spanning both columns in the TextStyle06 font.
            textBlock = new TextBlock();
            textBlock.FontSize = TitleFontSize2;
            textBlock.FontFamily = Fonts.TextFamily06;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle06);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Text = HeaderTexts[(int)bcNak1TY];
            grid.Children.Add(textBlock);
            var run = new Run();
            string text = "";
            textBlock = new TextBlock();
            // Slot 14 is truncated to an int and used as an index into DisplayNames. It reads
            // whatever entry that number selects among those filled above for this bcNak: 1 to 8,
            // 1 to 12, or 0 to 12.
            int birthStar = (int)DashaResults[14];
            text = DisplayNames[birthStar];
            text += " ";
            // The summary line alternates two styles: words in TextFamily08 at HeaderFontSize, and
            // numbers in TextFamily25 at CellFontSize. The order is star name, slot 6, segment 1,
            // slot 7, segment 2, slot 8, segment 3.
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            // ToString uses the default formatting of the slot's type; no rounding or padding is
            // applied here.
            text = DashaResults[6].ToString();
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            text = Latitudes[1] + " ";
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            text = DashaResults[7].ToString();
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            text = Latitudes[2] + " ";
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            text = DashaResults[8].ToString();
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            text = Latitudes[3];
            run = new Run();
            run.FontFamily = Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = HeaderFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add(run);
            // Row 1 is added before summaryBox is set up. The text block built above only appears
            // once it becomes summaryBox.Child.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            // The summary gets its own uniform Viewbox spanning both columns, so a long line is
            // scaled down to the row width instead of running past it.
            var summaryBox = new Viewbox();
            summaryBox.Stretch = System.Windows.Media.Stretch.Uniform;
            summaryBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            summaryBox.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(summaryBox, row);
            Grid.SetColumn(summaryBox, 0);
            Grid.SetColumnSpan(summaryBox, 2);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
            summaryBox.Child = textBlock;
            grid.Children.Add(summaryBox);
            textBlock = new TextBlock();
            text = Separator;
            // Row 2 shows period names from slot 15 onward, joined by " - ". A value of 3 shows
            // slots 15 and 16, 4 shows 15 to 17, 5 shows 15 to 18, and any other value shows slot
            // 15 alone. With 4 and slots 15 to 17 holding 2, 5 and 9, the text is DisplayNames[2]
            // - DisplayNames[5] - DisplayNames[9].
            switch (bnNakNDyma)
            {
                case 3:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[16]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    break;
                case 4:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[16]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[17]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    break;
                case 5:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[16]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[17]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = " - ";
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[18]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    break;
                default:
                    run = new Run();
                    run.FontSize = HeaderFontSize;
                    run.FontFamily = Fonts.TextFamily08;
                    run.FontWeight = GetFontWeight(Fonts.TextStyle08);
                    run.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    run.Text = DisplayNames[(int)DashaResults[15]];
                    run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    textBlock.Inlines.Add(run);
                    break;
            }
            // The chain block goes straight into row 2 without a Viewbox, so unlike the summary it
            // is not scaled to fit.
            grid.RowDefinitions.Add(new RowDefinition());
            row++;
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 2);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            grid.Children.Add(textBlock);
            // lastIndex is the DateStrings index of the end date and also caps the period rows. It
            // is DashaCount by default, 12 when bcNak is 8, and 3 when bcNak is 11 with bnNakNDyma
            // above 1. Only entries 0 to 12 were filled in this call.
            int lastIndex = DashaCount;
            if (bcNak == 8)
            {
                lastIndex = 12;
            }
            else if (bcNak == 11 && bnNakNDyma > 1)
            {
                lastIndex = 3;
            }
            // A zero end date does not stop this call, and the table is still drawn. The flag only
            // makes later calls return at the top.
            if (DateStrings[lastIndex] == "00/00/0000")
            {
                HasEmptyDate = true;
            }
            // From here on, cells use ValueBaseSize. Runs created earlier keep their size, because
            // FontSize was copied into them when it was assigned.
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // Rows 3 and 4 show DateStrings[0] and DateStrings[lastIndex]. With bnNakNDyma of 3 or
            // less they show dates only; above 3, each date is followed by a space and its time.
            if (bnNakNDyma <= 3)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.Text = DateStrings[0];
                grid.Children.Add(textBlock);
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.Text = DateStrings[lastIndex];
                grid.Children.Add(textBlock);
            }
            else
            {
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.Text = DateStrings[0] + " " + TimeStrings[0];
                grid.Children.Add(textBlock);
                grid.RowDefinitions.Add(new RowDefinition());
                row++;
                textBlock = new TextBlock();
                textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                textBlock.FontSize = CellFontSize;
                textBlock.FontFamily = Fonts.TextFamily25;
                textBlock.FontWeight = GetFontWeight(Fonts.TextStyle08);
                textBlock.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumnSpan(textBlock, 2);
                textBlock.Text = DateStrings[lastIndex] + " " + TimeStrings[lastIndex];
                grid.Children.Add(textBlock);
            }
            // The period list pairs each odd slot with the date in the next even slot: index 21
            // with dateIndex 1 (slot 22), 23 with 2 (slot 24), and so on up to 43 with 12 (slot
            // 44). At most twelve rows are added.
            dateIndex = 1;
            for (int index = 21; index <= 43; index += 2)
            {
                // The split matches the date rows. A value of 3 or less shows DisplayNames and the
                // date alone; above 3 shows LongNames and the date plus its time.
                if (bnNakNDyma <= 3)
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // Names get LeftMargin on the left of column 0, and the right-aligned dates
                    // get RightMargin on the right of column 1. This keeps both off the table's
                    // edges.
                    textBlock.Margin = new System.Windows.Thickness(LeftMargin, 0.0, 0.0, 0.0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textBlock.FontSize = LabelFontSize;
                    textBlock.FontFamily = Fonts.TextFamily03;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    // A row whose date is the zero date, or matches ActiveSet.DOB as formatted by
                    // DateToStr, keeps its date but leaves the name cell empty.
                    bool isBlank = DateStrings[dateIndex] == "00/00/0000" || DateStrings[dateIndex] == DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
                    // The odd slot is truncated and used as an index into the name table, just as
                    // slot 14 is above.
                    textBlock.Text = !isBlank ? DisplayNames[(int)DashaResults[index]] : "";
                    grid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(0.0, 0.0, RightMargin, 0.0);
                    // Dates use ThemeColor10, TextFamily25 and TextStyle05, so they stand apart
                    // from the ThemeColor05 labels set in TextStyle03.
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.Text = DateStrings[dateIndex];
                    grid.Children.Add(textBlock);
                }
                else
                {
                    grid.RowDefinitions.Add(new RowDefinition());
                    row++;
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(LeftMargin, 0.0, 0.0, 0.0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    textBlock.FontSize = LabelFontSize;
                    textBlock.FontFamily = Fonts.TextFamily03;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle03);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 0);
                    bool isBlank = DateStrings[dateIndex] == "00/00/0000" || DateStrings[dateIndex] == DallaRa.GlobalFunction.ActiveSet.DOB.DateToStr();
                    textBlock.Text = !isBlank ? LongNames[(int)DashaResults[index]] : "";
                    grid.Children.Add(textBlock);
                    textBlock = new TextBlock();
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    textBlock.Margin = new System.Windows.Thickness(0.0, 0.0, RightMargin, 0.0);
                    textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    textBlock.FontSize = CellFontSize;
                    textBlock.FontFamily = Fonts.TextFamily25;
                    textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
                    textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(textBlock, row);
                    Grid.SetColumn(textBlock, 1);
                    textBlock.Text = DateStrings[dateIndex] + " " + TimeStrings[dateIndex];
                    grid.Children.Add(textBlock);
                }
                // The loop stops after the row whose dateIndex equals DashaCount or lastIndex,
                // whichever is smaller. With lastIndex 3, rows for dates 1, 2 and 3 are drawn,
                // then dateIndex 4 ends the loop.
                dateIndex++;
                if (dateIndex > DashaCount || dateIndex > lastIndex)
                {
                    break;
                }
            }
            // Thin rules span both columns at the bottom of row 2 (the name chain) and row 4 (the
            // end date). They separate the header block and the date range from the period list.
            int[] ruleRows = { 2, 4 };
            for (int i = 0; i < 2; i++)
            {
                var border = new Border();
                border.BorderThickness = new System.Windows.Thickness(0.0, 0.5, 0.0, 0.5);
                border.CornerRadius = new System.Windows.CornerRadius(3.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, ruleRows[i]);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 2);
                grid.Children.Add(border);
            }
            if (DrawBorder)
            {
                // The frame's corner radius comes from BorderRadius; the fixed 3.0 radius is only
                // used for the inner rules.
                var frame = new Border();
                frame.BorderThickness = new System.Windows.Thickness(1.0, 1.0, 1.0, 1.0);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                // The helper calls run before the grid is framed. row + 1 is the row count from
                // the invariant above. Because grid is passed by ref, frame.Child takes whatever
                // grid the helpers leave in the variable.
                int ruleRow = 1;
                AddVerticalRules(ref grid, 5, row + 1, ruleRow);
                AddRowRules(ref grid, new[] { 0, 1 }, ruleRow + 1, 2);
                AddRangeRowRules(ref grid, 5, ruleRow + 1, row);
                frame.Child = grid;
                viewbox.Child = frame;
            }
            else
            {
                // Without DrawBorder, the table goes into the viewbox with no frame and none of
                // the helper lines.
                viewbox.Child = grid;
            }
            // Each call adds a new positioned block to Page; nothing here removes earlier ones.
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
        }
    }
}

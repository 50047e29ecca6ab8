/*
 * Builds one printed dasha header line for a person and adds it to the print page. It also
 * temporarily swaps the global ayanamsa for the printing one. PrintChart scales the fonts to the
 * page and runs the dasha calculation into DashaResults. It then picks a name table by dasha kind
 * and composes a centred TextBlock from a localized header, a name and three numbers with labels.
 * That block is nested in a Viewbox inside a margined grid. SwitchToPrintingAyanamsa saves the
 * current ayanamsa into ByteCode and Marker, and RestoreAyanamsa writes them back, so the two must
 * be called in that order and in pairs.
 */
using DallaRa;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        private void PrintChart(
          sbyte personIndex,
          byte nameStyle,
          int dashaKind,
          byte headerIndex,
          double left,
          double right,
          double top,
          double bottom,
          double width,
          double height)
        {
            // With an empty date nothing is calculated or added to Page.
            if (this.HasEmptyDate)
                return;

            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            // The page scale is set from width and height before pageLeft, pageTop and the font
            // scales are read below.
            this.SetPageScale(width, height);
            double pageLeft = this.ToPageX(leftMargin);
            double pageTop = this.ToPageY(top);
            double scaleFactor = this.FontScaleX;
            // The smaller of the two axis scales is used so text fits both ways; e.g. FontScaleX
            // 1.2 and FontScaleY 0.9 give 0.9, and BaseSize plus Padding of 12 yields (int)10.8 =
            // 10, truncated.
            bool useVerticalScale = this.FontScaleY < this.FontScaleX;
            if (useVerticalScale)
                scaleFactor = this.FontScaleY;
            this.SmallFontSize2 = (int)((double)(this.BaseSize + this.Padding) * scaleFactor);
            this.HeaderFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * scaleFactor);
            this.LabelFontSize = (int)((double)(this.LabelFontBase + this.Padding) * scaleFactor);
            this.TitleFontSize2 = (int)((double)(this.TitleFontBase + this.Padding) * scaleFactor);
            this.CellFontSize = (int)((double)(this.HeaderFontBase + this.Padding) * scaleFactor);
            // Chart types other than 0 and 11 get a cell font built from a base three points
            // smaller.
            if (this.ChartType != (byte)0 && this.ChartType != (byte)11)
                this.CellFontSize = (int)((double)(this.HeaderFontBase - 3 + this.Padding) * scaleFactor);
            Grid contentGrid = new Grid();
            // The content grid is laid out at the scaled size, and the Uniform Viewbox then fits
            // it into the outer grid.
            contentGrid.Width = width * this.WidthScale;
            contentGrid.Height = height * this.HeightScale;
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            new StackPanel();
            // Only left and top are converted to page coordinates; right and bottom are applied as
            // given.
            outerGrid.Margin = new Thickness(pageLeft, pageTop, rightMargin, bottomMargin);
            outerGrid.Width = width * this.WidthScale;
            outerGrid.Height = height * this.HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow((UIElement)viewbox, 0);
            Grid.SetColumn((UIElement)viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Center;
            viewbox.VerticalAlignment = VerticalAlignment.Top;
            viewbox.Stretch = Stretch.Uniform;

            // A fresh calculator is made on each call, and DashaMode and FlagPrint are set before
            // CallDashaCalc fills DashaResults and DashaResultCount by reference.
            this.DashaCalculator = new DallaRa.Dashas();
            this.DashaMode = 1;
            Dashas.FlagPrint = false;
            this.DashaCalculator.CallDashaCalc(this.DashaMode, personIndex, nameStyle, dashaKind, ref this.DashaResults, ref this.DashaResultCount);

            TextBlock textBlock = new TextBlock();
            int rowIndex = -1;
            int dateIndex = 0;
            // Steps 20, 22 … 44 read 13 results, so dateIndex runs 0 to 12 and DateStrings and
            // TimeStrings need at least 13 slots.
            for (int index = 20; index <= 44; index = index + 2)
            {
                this.GetDateAndTimeText(this.DashaResults[index], out this.DateStrings[dateIndex], out this.TimeStrings[dateIndex]);
                ++dateIndex;
            }
            // Kind 7 fills slots 1–8 from the dasha names, kinds 8 and 9 fill slots 1–12 from the
            // sign names, and every other kind fills slots 0–12 from the planet names; a nameStyle
            // below 3 picks the abbreviated form for display.
            if (dashaKind == 7)
            {
                for (int index = 1; index <= 8; ++index)
                {
                    this.FullNames[index] = this.DashaNames[index - 1];
                    if ((int)nameStyle < 3)
                        this.DisplayNames[index] = this.DashaAbbrevs[index - 1];
                    else
                        this.DisplayNames[index] = this.DashaNames[index - 1];
                }
            }
            else if (dashaKind > 7 && dashaKind < 10)
            {
                // The source index is shifted by one, so slot 1 holds the first sign and slot 0 is
                // left as it was.
                for (int index = 1; index <= 12; ++index)
                {
                    this.FullNames[index] = this.SignNames[index - 1];
                    if ((int)nameStyle < 3)
                        this.DisplayNames[index] = this.SignAbbrevs[index - 1];
                    else
                        this.DisplayNames[index] = this.SignNames[index - 1];
                }
            }
            else
            {
                for (int index = 0; index <= 12; ++index)
                {
                    this.FullNames[index] = this.PlanetNames2[index];
                    if ((int)nameStyle < 3)
                        this.DisplayNames[index] = this.PlanetNames[index];
                    else
                        this.DisplayNames[index] = this.PlanetNames2[index];
                }
            }
            // The segments of the tDasha template are stored in Latitudes, and segments 1 to 3
            // become the labels after the three numbers.
            this.Latitudes = GlobalState.ExpandTemplateSegments(this.LanguageStrings.GetString("tDasha"), ref this.LanguageStrings);
            // DasaOptNm is joined to the second segment of VPDashaOptNm with the segment separator
            // and split again, giving the list that headerIndex selects from.
            this.HeaderTexts = GlobalState.ExpandTemplateSegments(this.LanguageStrings.GetString("DasaOptNm") + GlobalState.SegmentSeparator + GlobalState.ExpandTemplateSegments(this.LanguageStrings.GetString("VPDashaOptNm"), ref this.LanguageStrings)[1], ref this.LanguageStrings);
            Run headerRun = new Run();
            string text;
            textBlock = new TextBlock();
            Run run;
            headerRun = new Run();
            headerRun.FontFamily = this.Fonts.TextFamily08;
            headerRun.Text = this.HeaderTexts[(int)headerIndex] + " " + this.NativeName + " ";
            headerRun.FontSize = (double)this.HeaderFontSize;
            headerRun.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)headerRun);
            // The result at index 14 picks the displayed name, so it must fall within the slots
            // filled for the chosen dasha kind.
            int nameIndex = (int)this.DashaResults[14];
            string name = this.DisplayNames[nameIndex];
            text = name + " ";
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = (double)this.HeaderFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)run);
            // The numbers use TextFamily25 at CellFontSize, while the labels around them use
            // TextFamily08 at HeaderFontSize.
            text = this.DashaResults[6].ToString();
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = (double)this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)run);
            text = this.Latitudes[1] + " ";
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = (double)this.HeaderFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)run);
            text = this.DashaResults[7].ToString();
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = (double)this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)run);
            text = this.Latitudes[2] + " ";
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = (double)this.HeaderFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)run);
            text = this.DashaResults[8].ToString();
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = (double)this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)run);
            text = this.Latitudes[3];
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily08;
            run.Text = text;
            run.FontSize = (double)this.HeaderFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textBlock.Inlines.Add((Inline)run);
            // A single row is added, and rowIndex moves from -1 to 0 to place the block in it.
            contentGrid.RowDefinitions.Add(new RowDefinition());
            rowIndex++;
            Grid.SetRow((UIElement)textBlock, rowIndex);
            Grid.SetColumn((UIElement)textBlock, 0);
            Grid.SetColumnSpan((UIElement)textBlock, 2);
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle08);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle08);
            contentGrid.Children.Add((UIElement)textBlock);
            // Nesting runs TextBlock, content grid, Viewbox, outer grid, then Page, and only the
            // last step makes it part of the printed page.
            viewbox.Child = (UIElement)contentGrid;
            outerGrid.Children.Add((UIElement)viewbox);
            this.Page.Children.Add((UIElement)outerGrid);
        }

        private void SwitchToPrintingAyanamsa()
        {
            // The current values are saved before being overwritten, so calling this twice without
            // RestoreAyanamsa in between would save the printing values instead.
            this.ByteCode = DallaRa.GlobalFunction.OptAyanamsaIndex;
            this.Marker = DallaRa.GlobalFunction.OptAyanamsaName;
            DallaRa.GlobalFunction.OptAyanamsaIndex = DallaRa.GlobalFunction.OptAyanamsaIndexForPrinting;
            DallaRa.GlobalFunction.OptAyanamsaName = DallaRa.GlobalFunction.OptAyanamsaNameForPrinting;
            // The flag is cleared before SetAstroData, so the astro data is rebuilt under the
            // newly set ayanamsa.
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            this.Astronomy.SetAstroData();
        }

        private void RestoreAyanamsa()
        {
            // This writes back whatever ByteCode and Marker hold, which are the saved values only
            // if SwitchToPrintingAyanamsa ran first.
            DallaRa.GlobalFunction.OptAyanamsaIndex = this.ByteCode;
            DallaRa.GlobalFunction.OptAyanamsaName = this.Marker;
            DallaRa.GlobalFunction.ActiveSet.PlanetDegreeCalcFlag = false;
            this.Astronomy.SetAstroData();
        }
    }
}

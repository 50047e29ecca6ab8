/*
 * Builds one printable panel: a two-column table with localized labels on the left and, on the
 * right, names looked up from the bytes that Teva's CallAvakhadaCalc writes into b.
 * RenderAvakhadaPanel resets BaseOffset and calls ComputeScale before it reads ScaleX, ScaleY,
 * ScaleHorizontal or ScaleVertical, so that call must stay first. Those values size the class's
 * font-size members, the fixed column widths and the inline rules. Label text is put together from
 * the lAvakhada, Minus and PrnAstroHeader resources into HeaderTexts. The table goes into a Fill
 * Viewbox inside a positioned outer grid that is appended to Page, and bIncludePrinterMargin
 * chooses between inline rules under each label and a bordered table handed to three grid helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using CityDB;
using System.Windows.Threading;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {

        /// <summary>
        /// Returns nothing and adds exactly one new child to Page on each call, so calling it twice
        /// stacks two panels. left and top are converted through the scale helpers, while rt and bt
        /// go into the outer margin as given. astroWidth and astroHeight size both grids and are
        /// also passed to ComputeScale.
        /// </summary>
        private void RenderAvakhadaPanel(double left, double rt, double top, double bt, double astroWidth, double astroHeight)
        {
            // Plain copies of the edge values. edLeft is scaled a few lines down, and edRt and
            // edBt stay unscaled all the way to grd2's margin.
            double edLeft = left, edRt = rt, edBt = bt;

            // Reset on every call before ComputeScale, so a value left by an earlier panel does
            // not carry into this one.
            BaseOffset = 0;
            // Receives the panel's own width and height. Every later read of ScaleX and ScaleY and
            // every use of ScaleHorizontal and ScaleVertical in this method comes after this call.
            ComputeScale(astroWidth, astroHeight);

            // Only the left and top offsets are converted. They become the left and top of grd2's
            // margin, while the right and bottom sides use the raw rt and bt.
            double edLeft2 = ScaleHorizontal(edLeft);
            double edTop2 = ScaleVertical(top);

            // Fonts use ScaleX capped at ScaleY, but the column widths and inline rules
            // use the uncapped ScaleX. Once the cap is reached, columns keep widening while the
            // text stops growing.
            double measureFactor = 1;
            // This takes the smaller of the two scales. With ScaleX 1.2 and ScaleY 0.9 the factor
            // is 0.9, and with ScaleX 0.8 and ScaleY 1.0 it is 0.8. When both are equal the first
            // branch runs and gives the same value.
            if (ScaleX <= ScaleY)
                measureFactor = ScaleX;
            else
                measureFactor = ScaleY;

            // Each size adds Padding to its own base, multiplies by measureFactor and truncates
            // with the int cast. With a base of 10, Padding 2 and a factor of 0.95, the value 12 *
            // 0.95 = 11.4 becomes 11. SmallFontSize2 sizes the value text, CellFontSize the ': '
            // prefix and the numeric part of one row, LabelFontSize the labels and TitleFontSize2
            // the title.
            SmallFontSize2 = (int)((BaseSize + Padding) * measureFactor);
            LabelFontSize = (int)((LabelFontBase + Padding) * measureFactor);
            TitleFontSize2 = (int)((HeaderFontBase + Padding) * measureFactor);
            CellFontSize = (int)((ValueBaseSize + Padding) * measureFactor);

            new DegreeFormatter();

            // grd is the table: two fixed-width columns plus one row per entry, eighteen rows in
            // all (the title and seventeen label/value pairs).
            Grid grd = new Grid();
            // Holds the value text of the row being built and is reassigned before each value
            // cell, so it never carries text from one row into the next.
            string tSS = "";

            // avakhada must split into at least twelve pieces. Indices 0 to 3 and 9 to 11 are used
            // whole, and 4 to 8 are each cut in two at the marker read on the next line.
            string[] avakhada = ChartData.SplitResourceText(LanguageResources.GetString("lAvakhada"), ref LanguageResources);
            // Only the first piece of the Minus resource is kept, and it is the marker that cuts
            // avakhada entries 4 to 8 into two labels each.
            string minus = ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0];
            List<string> headerParts = new List<string>();
            // Piece 8 of PrnAstroHeader becomes the title in headerParts item 0, so that resource
            // must split into at least nine pieces.
            headerParts.Add(ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[8]);
            // Adds headerParts items 1 to 4 from avakhada[0] through avakhada[3], in order.
            for (int i = 0; i <= 3; i++)
                headerParts.Add(avakhada[i]);
            for (int i = 4; i <= 8; i++)
            {
                // StringSplitOptions.None keeps empty pieces, so a marker at the very start of an
                // entry yields an empty first label. An entry with no marker gives a one-element
                // array and pair[1] throws IndexOutOfRangeException. Text after a second marker
                // lands in pair[2] and is dropped.
                string[] pair = avakhada[i].Split(new string[] { minus }, StringSplitOptions.None);
                // Each of the five entries adds two items. avakhada[4] supplies items 5 and 6,
                // avakhada[5] items 7 and 8, and so on up to avakhada[8], which supplies items 13
                // and 14.
                headerParts.Add(pair[0]);
                headerParts.Add(pair[1]);
            }
            // The last three entries become items 15 to 17, so headerParts ends with 1 + 4 + 10 +
            // 3 = 18 items, one for each HeaderTexts index from 0 to 17 read below.
            for (int i = 9; i <= 11; i++)
                headerParts.Add(avakhada[i]);
            // The eighteen parts are joined with ChartData.Separator and passed back through
            // SplitResourceText. The rows below read HeaderTexts[0] through HeaderTexts[17], so
            // this call must return at least eighteen pieces.
            HeaderTexts = ChartData.SplitResourceText(string.Join(ChartData.Separator, headerParts), ref LanguageResources);

            // The table's own size is the panel size times WidthScale and HeightScale. The Viewbox
            // below measures its child at this size and scales it to its slot.
            grd.Width = astroWidth * WidthScale;
            grd.Height = astroHeight * HeightScale;
            // Column 0 holds labels at 5 * 25 = 125 times ScaleX, and column 1 holds values at
            // 5.4 * 25 = 135 times ScaleX. At ScaleX 1.0 the table is 260 wide. Both widths
            // are fixed, not star-sized, so they ignore grd.Width.
            grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(5 * 25 * ScaleX) });
            grd.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(5.4 * 25 * ScaleX) });
            // row_n starts at -1 and is incremented right after each RowDefinition is added, so
            // the title lands in row 0. After the last row row_n is 17, one less than the row
            // count, and the framing helpers at the end depend on that.
            int row_n = -1;

            // grd2 is a one-cell outer grid. It places the panel on Page through its margin and
            // holds the Viewbox that holds the table.
            Grid grd2 = new Grid();
            grd2.RowDefinitions.Add(new RowDefinition());
            grd2.ColumnDefinitions.Add(new ColumnDefinition() { });
            Viewbox vb = new Viewbox();
            // The left and top margins are the scaled values from above, and the right and bottom
            // margins are the raw rt and bt as passed in.
            grd2.Margin = new Thickness(edLeft2, edTop2, edRt, edBt);
            // grd2 has the same size as grd, so without the outer border Stretch.Fill scales the
            // table by 1 on each axis. The one-unit border adds 2 to the child's width and height,
            // so at a width of 300 the table is scaled by 300 / 302, about 0.993.
            grd2.Width = astroWidth * WidthScale;
            grd2.Height = astroHeight * HeightScale;
            grd2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(vb, 0);
            Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales width and height independently, so if the slot and the child differ in
            // shape the table's proportions follow the slot.
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            DallaRa.Teva TevaAvakhadaCalc = new Teva();
            byte[] b;
            // Fills b, and the rows below read b[0] through b[20], so b must hold at least 21
            // bytes. Every byte except b[5] is used as an array index and must be smaller than the
            // length of the name array it reads.
            TevaAvakhadaCalc.CallAvakhadaCalc(out b);

            // A default RowDefinition is one star high, so all eighteen rows share grd.Height
            // evenly. With grd.Height 360, each row is 20 tall.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            TextBlock tBlk = new TextBlock();
            tBlk.FontSize = TitleFontSize2;
            tBlk.FontFamily = Fonts.HeaderFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.HeaderFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.HeaderFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // cellLeftMargin is the same inset on every cell, title included, so changing it moves
            // all text in step.
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Only the title uses HeaderColor, while the labels, prefixes and inline rules use
            // DegreeColor.
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            // A span of 3 on a two-column grid is clamped by Grid, so the title covers both
            // columns.
            Grid.SetColumnSpan(tBlk, 3);
            tBlk.Text = HeaderTexts[0];
            grd.Children.Add(tBlk);

            // Row 1 label, from HeaderTexts[1], which is avakhada[0] in headerParts. Every label
            // row uses the same pattern: a column-0 TextBlock holding one Run, plus the inline
            // rule only when bIncludePrinterMargin is false.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            Run rn = new Run();
            rn.Text = HeaderTexts[1];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            // When bIncludePrinterMargin is false these inline rules are the only separators
            // drawn. When it is true the label stands alone and the table is bordered and passed
            // to the grid helpers at the end instead.
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                // A height of 1 with only a .25 top edge draws a thin line centred on the text.
                // Its width equals column 0's width, 125 * ScaleX, and it sits after the label
                // text in the same cell.
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                // Adding a UIElement to Inlines wraps it in an InlineUIContainer, so the rule
                // flows after the label text on the same line.
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 1 value: SignNames indexed by b[0] and PlanetNames indexed by b[1], joined with
            // Separator between single spaces. With b[0] = 4 and b[1] = 2 the text is SignNames[4]
            // + " " + Separator + " " + PlanetNames[2].
            tSS = SignNames[b[0]] + " " + Separator + " " + PlanetNames[b[1]];
            // Value TextBlocks set no FontSize or Foreground. Each Run carries its own, so the
            // prefix and the value can differ in font, size and colour inside one cell.
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            // The ': ' prefix is always in the English font at CellFontSize and DegreeColor, so it
            // looks the same in every row whatever the value font is.
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 2 label, from HeaderTexts[2], which is avakhada[1] in headerParts.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            // This second FontWeight assignment overrides the one just above it. The label is
            // always bold, while its FontStyle still follows LabelFontStyle.
            tBlk.FontWeight = FontWeights.Bold;
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[2];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 2 value has the same sign-and-planet form as row 1 but uses b[2] and b[3]. It is
            // printed bold in DegreeColor instead of TextColor, and its TextBlock takes no weight
            // or style from ValueFontStyle.
            tSS = SignNames[b[2]] + " " + Separator + " " + PlanetNames[b[3]];
            tBlk = new TextBlock();
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.FontWeight = FontWeights.Bold;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 3 label, from HeaderTexts[3], which is avakhada[2] in headerParts. It is set
            // bold and given no FontStyle, so LabelFontStyle has no effect on this label.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = FontWeights.Bold;
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[3];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 3 value is made of three runs: the prefix, then NakshatraNames3[b[4]] followed
            // by a spaced Separator in bold, then b[5] as a number. With b[4] = 2 and b[5] = 3,
            // the cell reads ": " + NakshatraNames3[2] + " " + Separator + " 3".
            tSS = NakshatraNames3[b[4]] + " " + Separator + " ";
            tBlk = new TextBlock();
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.Text = tSS;
            rn.FontSize = SmallFontSize2;
            rn.FontWeight = FontWeights.Bold;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            // b[5] is printed as its decimal value and not looked up in any array, so it is the
            // one byte here with no array-length limit. It uses the English font at CellFontSize,
            // not the value font.
            rn.Text = b[5].ToString();
            rn.FontSize = CellFontSize;
            rn.FontWeight = FontWeights.Bold;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 4 label, from HeaderTexts[4], which is avakhada[3], the last of the entries used
            // whole before the split ones.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[4];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 4 value is one name, PlanetNames[b[6]], with no separator. This is the same list
            // that row 1 indexes with b[1].
            tSS = PlanetNames[b[6]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 5 label, from HeaderTexts[5]. In headerParts this is the part of avakhada[4]
            // before the Minus marker.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[5];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 5 value: YogaNames indexed by b[7], printed in TextColor like the other plain
            // rows.
            tSS = YogaNames[b[7]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 6 label, from HeaderTexts[6]. In headerParts this is the part of avakhada[4]
            // after the marker.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[6];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 6 value: KaranNames indexed by b[8].
            tSS = KaranNames[b[8]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 7 label, from HeaderTexts[7], which is the first half of avakhada[5].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[7];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 7 value: GanNames indexed by b[9].
            tSS = GanNames[b[9]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 8 label, from HeaderTexts[8], which is the second half of avakhada[5].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[8];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 8 value: YoniNames indexed by b[10].
            tSS = YoniNames[b[10]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 9 label, from HeaderTexts[9], which is the first half of avakhada[6].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[9];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 9 value: NadiNames indexed by b[11].
            tSS = NadiNames[b[11]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 10 label, from HeaderTexts[10], which is the second half of avakhada[6].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[10];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 10 value reads PlanetNames3 with b[12]. This is a separate list from PlanetNames
            // used in rows 1 and 4, so its length sets its own limit on b[12].
            tSS = PlanetNames3[b[12]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 11 label, from HeaderTexts[11], which is the first half of avakhada[7].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[11];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 11 value reads SignNames2 with b[13], a separate list from the SignNames used in
            // rows 1, 2 and 17.
            tSS = SignNames2[b[13]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 12 label, from HeaderTexts[12], which is the second half of avakhada[7].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[12];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 12 value: VargaNames indexed by b[14].
            tSS = VargaNames[b[14]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 13 label, from HeaderTexts[13], which is the first half of avakhada[8].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[13];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 13 value: YunjaNames indexed by b[15].
            tSS = YunjaNames[b[15]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 14 label, from HeaderTexts[14], which is the second half of avakhada[8] and the
            // last of the split labels.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[14];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Row 14 value: HansakNames indexed by b[16].
            tSS = HansakNames[b[16]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 15 label, from HeaderTexts[15], which is avakhada[9] used whole.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[15];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Sex 0 selects AlphabetNamesMale and any other value selects AlphabetNamesFemale.
            // Both use the same b[17] as AlphabetNames, so all three lists must be longer than
            // b[17]. Unlike the other paired values, Separator is joined here with no spaces
            // around it.
            if (DallaRa.GlobalFunction.ActiveSet.Sex == 0)
                tSS = AlphabetNames[b[17]] + Separator + AlphabetNamesMale[b[17]];
            else
                tSS = AlphabetNames[b[17]] + Separator + AlphabetNamesFemale[b[17]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 16 label, from HeaderTexts[16], which is avakhada[10].
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[16];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // Both halves come from PayaNames, indexed by b[18] and b[19]. Equal bytes print the
            // same name on both sides of the Separator.
            tSS = PayaNames[b[18]] + " " + Separator + " " + PayaNames[b[19]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // Row 17 label, from HeaderTexts[17], which is avakhada[11] and the last label. After
            // this row row_n is 17.
            grd.RowDefinitions.Add(new RowDefinition());
            row_n++;
            tBlk = new TextBlock();
            tBlk.FontSize = LabelFontSize;
            tBlk.FontFamily = Fonts.LabelFontFamily;
            tBlk.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tBlk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 0);
            rn = new Run();
            rn.Text = HeaderTexts[17];
            rn.FontFamily = Fonts.LabelFontFamily;
            tBlk.Inlines.Add(rn);
            if (!bIncludePrinterMargin)
            {
                Border tBorder = new Border();
                tBorder.Width = 5 * 25 * ScaleX;
                tBorder.Height = 1;
                tBorder.BorderThickness = new Thickness(.0, .25, .0, .0);
                tBorder.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tBorder.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBorder.Margin = new Thickness(3, 0, 1, 0);
                tBlk.Inlines.Add(tBorder);
            }
            grd.Children.Add(tBlk);

            // The last value reuses SignNames, the list used in rows 1 and 2, indexed by b[20].
            // This is the highest byte index the method reads.
            tSS = SignNames[b[20]];
            tBlk = new TextBlock();
            tBlk.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tBlk.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tBlk.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tBlk.Margin = new Thickness(cellLeftMargin, 0, 0, 0);
            tBlk.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(tBlk, row_n);
            Grid.SetColumn(tBlk, 1);
            rn = new Run();
            rn.FontFamily = Fonts.EnglishFontFamily;
            rn.FontSize = CellFontSize;
            rn.Text = ": ";
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tBlk.Inlines.Add(rn);
            rn = new Run();
            rn.FontFamily = Fonts.ValueFontFamily;
            rn.FontSize = SmallFontSize2;
            rn.Text = tSS;
            rn.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tBlk.Inlines.Add(rn);
            grd.Children.Add(tBlk);

            // This branch runs when the inline rules were skipped. It wraps the finished table in
            // a one-unit rounded border and hands grd to three helpers before wrapping it.
            if (bIncludePrinterMargin)
            {
                Border tmpBrd = new Border();
                tmpBrd.BorderThickness = new Thickness(1, 1, 1, 1);
                tmpBrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                // cornerRadius is a shared member, so every panel built here gets the same
                // rounding.
                tmpBrd.CornerRadius = new CornerRadius(cornerRadius);
                // This is the index of the last of the two columns, and the calls below pass it
                // and the column count 2 to the helpers.
                int max_column = 1;

                // Passes 1, the row count row_n + 1 = 18, and max_column = 1.
                AddVerticalRules(ref grd, 1, row_n + 1, max_column);

                // A one-element array whose only entry is 0, which is passed to AddRowRules with
                // the column count 2 and the value 1.
                int[] rws = new int[1];
                AddRowRules(ref grd, rws, max_column + 1, 1);

                // Passes 1, the column count 2, and row_n, which is 17 here, the index of the last
                // row.
                AddRangeRowRules(ref grd, 1, max_column + 1, row_n);

                // grd was passed by ref to the helpers, so the border wraps whatever grd refers to
                // after those calls. The border's thickness adds 2 units to each dimension the
                // Viewbox measures.
                tmpBrd.Child = grd;
                vb.Child = tmpBrd;
            }
            else
            {
                // Without the printer margin the table goes into the Viewbox directly, so no
                // border thickness is added and the Fill scale stays at 1.
                vb.Child = grd;
            }

            // The Viewbox is the only child of grd2's single cell, and row 0 and column 0 were set
            // on it earlier.
            grd2.Children.Add(vb);
            // Appends the new panel to Page. Nothing here removes earlier children, so each call
            // leaves its panel on Page alongside any added before.
            Page.Children.Add(grd2);
        }

    }
}

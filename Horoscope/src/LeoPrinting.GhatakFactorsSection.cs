/*
 * Builds one printed section as a two-column table of seventeen label and value rows, and adds it
 * to the Page panel. The method first derives font sizes from the scale factors computed for the
 * print area. It then joins fragments of the PrnAstroHeader, lGhatak and Minus resources and
 * splits them into HeaderTexts for the labels. Values come from one byte array returned by
 * DallaRa.Teva.CallGhatakCalc: most bytes index name arrays such as FestivalNames, DayNames and
 * AHsRasi, and two rows print bytes as numbers. The table is ruled, wrapped in a Border, stretched
 * by a Viewbox inside a margin-positioned outer grid, and appended to Page.
 */
using System;
using System.Data;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PdfSharp.Pdf;
using DallaRa;
using System.Windows.Xps;
using System.Windows.Xps.Serialization;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Takes the margins and the printable area in page units. Only leftmargin and vertmargin
        /// pass through ScaleHorizontal and ScaleVertical; rightmargin and footerheight go into the
        /// outer margin unchanged. Grid sizes multiply the printable area by WidthScale and
        /// HeightScale, and column widths use ScaleX. How large the table prints therefore depends
        /// on both the caller's page sizing and ComputeScale.
        /// </summary>
        private void BuildPrintLayout13(double leftmargin, double rightmargin, 
            double vertmargin, double footerheight, double printarea_width, double printarea_height)
        {
            // Short aliases for the arguments. lm feeds the scaled left margin, while rm and fh
            // are used unscaled as the outer grid's right and bottom margins.
            double lm = leftmargin;
            double rm = rightmargin;
            double fh = footerheight;

            double mwidth = printarea_width;
            double mheight = printarea_height;

            // BaseOffset is a shared field. It is reset to zero on entry so that no offset left by
            // an earlier layout carries into this page.
            BaseOffset = 0;
            // ComputeScale gets the printable width and height. It has to run before any line
            // below reads ScaleX, ScaleY, ScaleHorizontal or ScaleVertical, because every size in
            // this method comes from those values.
            ComputeScale(mwidth, mheight);
            
            // Only the left and top margins go through the scale helpers. They become the Left and
            // Top of the outer grid's margin further down.
            double avm_x = ScaleHorizontal(lm);
            double avm_y = ScaleVertical(vertmargin);

            // The magnification is ScaleX capped at ScaleY. Fonts stop growing past
            // that factor. The column widths and rule lengths below still use the uncapped
            // ScaleX, so on large grids text stays smaller relative to its column.
            double viewbox_mag = ScaleX;
            if (ScaleX > ScaleY) { viewbox_mag = ScaleY; }

            // Each size is (base + Padding) times the capped magnification, and the int cast drops
            // the fraction. For example, a base plus Padding of 10 at magnification 1.37 gives
            // 13.7, which prints at 13. At 0.55 the same base gives 5.5, which becomes 5.
            SmallFontSize2 = (int)((BaseSize + Padding) * viewbox_mag);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * viewbox_mag);
            LabelFontSize = (int)((LabelBaseSize + Padding) * viewbox_mag);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * viewbox_mag);
            // Column 0 labels use LabelFontSize. The colon runs and the two numeric values use
            // CellFontSize, and the names looked up from arrays use SmallFontSize2.
            CellFontSize = (int)((ValueBaseSize + Padding) * viewbox_mag);

            new DegreeFormatter();

            // aAstroGrid is the table itself: two fixed-width columns and one row per label. It is
            // filled row by row below and finally wrapped in a Border and a Viewbox.
            Grid aAstroGrid = new Grid();

            // linetext collects all eighteen header pieces as one string joined by
            // ChartData.Separator, so one call after the loop can split them back into
            // HeaderTexts.
            string linetext = "";

            // jj runs from 6 to 23, giving eighteen pieces in order, and the switch maps each jj
            // to one resource fragment. Changing the range or any case shifts every later label
            // the rows below pick by index.
            for (int jj = 6; jj < 24; jj++)
            {
                // A separator goes before every piece except the first (jj equal to 6). Eighteen
                // pieces are therefore joined by seventeen separators, with none at either end.
                if (jj > 6) { linetext = linetext + ChartData.Separator; }

                switch (jj)
                {
                    case 6:
                        // The first piece is element 7 of the split PrnAstroHeader resource rather
                        // than an lGhatak fragment, so that resource must split into at least
                        // eight elements.
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[7];
                        break;

                    case 7:
                        // Cases 7 to 10 copy elements 0 to 3 of the split lGhatak resource whole,
                        // one element per piece.
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[0];
                        break;

                    case 8:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[1];
                        break;
                    case 9:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[2];
                        break;

                    case 10:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[3];
                        break;

                    case 11:
                        // From here on, each of lGhatak elements 4 to 9 supplies two pieces. The
                        // element is split at the first fragment of the Minus resource. The odd
                        // case (11, 13 and so on up to 21) keeps the text before the first
                        // occurrence, and the even case (12 up to 22) keeps the text after it.
                        // With Minus fragment M, an element written A M B gives A for jj 11 and B
                        // for jj 12.
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
                        break;

                    case 12:
                        // Index [1] needs the element to contain the Minus fragment at least once.
                        // Otherwise Split returns a single part and the access throws
                        // IndexOutOfRangeException. Any text after a second occurrence is not
                        // appended.
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[4].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1];
                        break;

                    case 13:
                        // The same split applies to element 5: jj 13 takes the part before the
                        // Minus fragment and jj 14 the part after. The pattern continues through
                        // element 9 at jj 21 and 22.
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[5].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
                        break;

                    case 14:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[5].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1];
                        break;

                    case 15:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[6].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
                        break;

                    case 16:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[6].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1];
                        break;

                    case 17:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[7].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
                        break;

                    case 18:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[7].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1];
                        break;

                    case 19:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[8].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
                        break;

                    case 20:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[8].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1];
                        break;

                    case 21:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[9].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[0];
                        break;

                    case 22:
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[9].Split(new string[] { ChartData.SplitResourceText(LanguageResources.GetString("Minus"), ref LanguageResources)[0] }, StringSplitOptions.None)[1];
                        break;

                    case 23:
                        // The last piece, at jj 23, is element 10 of lGhatak taken whole, so
                        // lGhatak must split into at least eleven elements.
                        linetext = linetext + ChartData.SplitResourceText(LanguageResources.GetString("lGhatak"), ref LanguageResources)[10];
                        break;
                }
            }


                // HeaderTexts is a shared field that every call overwrites. The joined string goes
                // back through SplitResourceText, and the rows below read entries 1 through 17 of
                // the result, so it must hold at least eighteen entries.
                HeaderTexts = ChartData.SplitResourceText(linetext, ref LanguageResources);

            // The table gets the same size as the outer grid. Its content is laid out at this
            // size, and then the Viewbox stretches the whole bordered table to fit the cell.
            aAstroGrid.Width = printarea_width * WidthScale;
            aAstroGrid.Height = printarea_height * HeightScale;
            // Column 0 holds labels and column 1 holds values. At ScaleX 1, the 145-wide inline
            // rule plus its 3 and 1 margins takes 149 of column 0's 150 units.
            aAstroGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(150 * ScaleX) });
            // Both column widths are fixed pixel lengths, not star sizes. At ScaleX 1.2 the
            // columns are 180 and 144 units wide, and any spare grid width stays empty to their
            // right.
            aAstroGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(120 * ScaleX) });

            // rowctr starts at -1 and is incremented just before each row is filled. The first row
            // therefore gets index 0, and after the seventeenth row it holds 16, the last row
            // index.
            int rowctr = -1;
            // _alphabet holds the display text for the current row's value cell. It is reassigned
            // before each value block rather than appended to.
            string _alphabet = "";

            // AFGrid is the outer container added to the page. It holds only the Viewbox, and its
            // margin places the table on the page.
            Grid AFGrid = new Grid();
            Viewbox aVb = new Viewbox();


            // One row and one column with default star sizing make the single cell fill AFGrid,
            // which gives the Viewbox all of the grid's space.
            AFGrid.RowDefinitions.Add(new RowDefinition() { });
            AFGrid.ColumnDefinitions.Add(new ColumnDefinition() { });

            // Left and top are the scaled margins computed above; right and bottom use rightmargin
            // and footerheight unchanged.
            AFGrid.Margin = new Thickness(avm_x, avm_y, rm, fh);
            AFGrid.Width = printarea_width * WidthScale;
            AFGrid.Height = printarea_height * HeightScale;
            AFGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // Row 0, column 0 is AFGrid's only cell, so these calls match the default placement
            // the Viewbox would get anyway.
            System.Windows.Controls.Grid.SetRow(aVb, 0);
            System.Windows.Controls.Grid.SetColumn(aVb, 0);

            // The DallaRa.Teva instance is created here only to get the byte array whose entries
            // fill the right-hand column.
            DallaRa.Teva teva = new DallaRa.Teva();
            byte[] f = new byte[15];
            // Because f is an out argument, the call must assign it, and the rows read whichever
            // array it returns. Indices 0 to 18 are read below, so that array needs at least
            // nineteen entries. Every byte used as an index must also fall inside the name array
            // it selects.
            teva.CallGhatakCalc(out f);

            // The Viewbox sits at the left of its cell. Stretch.Fill scales width and height
            // independently, so the table fills the cell even when that changes the aspect ratio
            // of the text.
            aVb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            aVb.Stretch = System.Windows.Media.Stretch.Fill;


            // Create a TextBlock.
            TextBlock textBlock = new TextBlock();


            // Every row uses a default RowDefinition, whose height is one star. The seventeen rows
            // therefore share the table height equally, each taking one seventeenth of it.
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            // The label's font size is set on the TextBlock and inherited by its Run. The value
            // blocks set no TextBlock size and give each Run its own size instead.
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Labels and values both start BorderPadLeft from the left edge of their cell. The
            // margin is repeated on every cell so the text in each column lines up.
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Label colour is DegreeColor, set on the TextBlock so the Run inherits it. The value
            // blocks instead set a colour on each Run.
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            // Labels always go in column 0 of the current row, and the matching value block below
            // goes in column 1 of the same rowctr. The label index is always the row index plus
            // one.
            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            Run run = new Run();

            // Row 0 is labelled with HeaderTexts[1]. Each following row uses the next index, up to
            // HeaderTexts[17] for row 16.
            run.Text = HeaderTexts[1];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            // tbd is the inline rule that follows the label text. A UIElement can have only one
            // parent, so each later row assigns a new Border before adding it.
            Border tbd = new Border();

            // When isSimpleFonts is set, no rule follows the label. The table gets the rounded
            // outer frame at the end instead.
            if (!isSimpleFonts)
            {
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                // Only the top edge is drawn, 0.25 units thick, inside a box 1 unit high. With
                // vertical centring, this puts a thin line at about mid-height of the text line.
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                // An explicit Width takes precedence over Stretch in WPF layout, so the rule stays
                // 145 times ScaleX wide whatever the label's length.
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);

                // Border is not an Inline. Adding a UIElement to Inlines wraps it in an
                // InlineUIContainer, so the rule sits on the text line after the label, centred
                // vertically. Its width follows ScaleX, not the capped font magnification.
                textBlock.Inlines.Add(tbd);
            }
            // The label cell is added to the table only after its Inlines are complete.
            aAstroGrid.Children.Add(textBlock);

            // Row 0's value is the FestivalNames entry selected by f[0]. The byte is widened to
            // int, so any value from 0 to 255 can arrive, and it must be a valid index into that
            // array.
            _alphabet = FestivalNames[(int)f[0]];

            // In a value block the Runs carry the text size, so no FontSize is set on the
            // TextBlock itself.
            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            // Every value cell starts with a ": " Run in HeaderFamily at CellFontSize and
            // DegreeColor, the same colour as the labels, so the separator matches the label
            // column.
            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            // Names looked up from arrays print in TextFamily at SmallFontSize2 and TextColor. The
            // numeric values in rows 1 and 6 use HeaderFamily at CellFontSize instead.
            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            // The value cell is added after the label, so within each row the label comes before
            // the value in aAstroGrid.Children.
            aAstroGrid.Children.Add(textBlock);

            // Row 1 begins here: rowctr moves from 0 to 1 before any of its elements are placed,
            // and its label is HeaderTexts[2].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[2];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);
            // Row 1 gets the same rule as row 0, in a new Border instance.
            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);

                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // The row 1 value is three bytes printed as decimal numbers joined by hyphens, with no
            // lookup. For f[1]=3, f[2]=12 and f[3]=7 it reads "3-12-7"; single digits are not
            // zero-padded.
            string p0, p1, p2, p3, p4, PName;
            p0 = f[1].ToString();
            p1 = "-";
            p2 = f[2].ToString();
            p3 = "-";
            p4 = f[3].ToString();

            PName = p0 + p1 + p2 + p3 + p4;

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            // Because PName is numeric, it uses HeaderFamily at CellFontSize, the same font as the
            // colon, unlike the rows that show names.
            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = PName;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 2 begins: rowctr becomes 2, and its label is HeaderTexts[3].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[3];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            // Here the label block is added to the grid before its rule. The rule is still
            // appended to the same TextBlock instance afterwards, so it appears just as in the
            // other rows.
            aAstroGrid.Children.Add(textBlock);
            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);

                textBlock.Inlines.Add(tbd);
            }
            // Row 2 shows the DayNames entry picked by f[4]; the byte must be a valid index into
            // DayNames.
            _alphabet = DayNames[(int)f[4]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 3 begins: rowctr becomes 3, and its label is HeaderTexts[4].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[4];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);

                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);


            // Row 3 shows the NakshatraNames3 entry picked by f[5]; the byte must be a valid index
            // into that array.
            _alphabet = NakshatraNames3[(int)f[5]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 4 begins: rowctr becomes 4, and its label is HeaderTexts[5].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[5];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 4 uses f[6] as the index into YogaNames.
            _alphabet = YogaNames[(int)f[6]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 5 begins: rowctr becomes 5, and its label is HeaderTexts[6].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[6];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 5 uses f[7] as the index into KaranNames.
            _alphabet = KaranNames[(int)f[7]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 6 begins: rowctr becomes 6, and its label is HeaderTexts[7].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[7];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 6 prints f[8] as its decimal value, 0 to 255, with no lookup into a name array.
            _alphabet = f[8].ToString();

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            // As in row 1, the numeric value uses HeaderFamily at CellFontSize rather than
            // TextFamily at SmallFontSize2.
            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 7 begins: rowctr becomes 7, and its label is HeaderTexts[8].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[8];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 7 uses f[9] as the index into VargaNames.
            _alphabet = VargaNames[(int)f[9]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 8 begins: rowctr becomes 8, and its label is HeaderTexts[9]. Rows 8 to 16 all
            // differ only in their label index and byte index.
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[9];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Rows 8 to 16 all look up AHsRasi, using the consecutive bytes f[10] to f[18]. This
            // first one is row 8 with f[10], so each byte must be a valid AHsRasi index.
            _alphabet = AHsRasi[(int)f[10]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 9 begins: rowctr becomes 9, and its label is HeaderTexts[10].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[10];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 9 shows the AHsRasi entry for f[11].
            _alphabet = AHsRasi[(int)f[11]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 10 begins: rowctr becomes 10, and its label is HeaderTexts[11].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[11];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 10 shows the AHsRasi entry for f[12].
            _alphabet = AHsRasi[(int)f[12]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 11 begins: rowctr becomes 11, and its label is HeaderTexts[12].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[12];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 11 shows the AHsRasi entry selected by f[13].
            _alphabet = AHsRasi[(int)f[13]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 12 begins: rowctr becomes 12, and its label is HeaderTexts[13].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[13];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 12 shows the AHsRasi entry selected by f[14].
            _alphabet = AHsRasi[(int)f[14]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 13 begins: rowctr becomes 13, and its label is HeaderTexts[14].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[14];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 13 shows the AHsRasi entry selected by f[15].
            _alphabet = AHsRasi[(int)f[15]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 14 begins: rowctr becomes 14, and its label is HeaderTexts[15].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[15];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 14 shows the AHsRasi entry selected by f[16].
            _alphabet = AHsRasi[(int)f[16]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 15 begins: rowctr becomes 15, and its label is HeaderTexts[16].
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[16];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 15 shows the AHsRasi entry selected by f[17].
            _alphabet = AHsRasi[(int)f[17]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            aAstroGrid.Children.Add(textBlock);

            // Row 16, the last row, begins: rowctr becomes 16, and its label is HeaderTexts[17],
            // the highest label index read.
            aAstroGrid.RowDefinitions.Add(new RowDefinition() { });
            rowctr = rowctr + 1;

            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.HeaderBoldFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.HeaderBoldType);
            textBlock.FontStyle = GetFontStyle(Fonts.HeaderBoldType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 0);

            run = new Run();

            run.Text = HeaderTexts[17];

            // Set the font family.
            run.FontFamily = Fonts.HeaderBoldFamily;

            // Add the Run to the TextBlock's collection of inline elements.
            textBlock.Inlines.Add(run);

            if (!isSimpleFonts)
            {
                tbd = new Border();
                tbd.Width = 145 * ScaleX;
                tbd.Height = 1;
                tbd.BorderThickness = new Thickness(0, 0.25, 0, 0);
                tbd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                tbd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                tbd.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tbd.Margin = new Thickness(3, 0, 1, 0);
                textBlock.Inlines.Add(tbd);
            }
            aAstroGrid.Children.Add(textBlock);

            // Row 16 shows the AHsRasi entry selected by f[18], the highest byte index read from
            // the array.
            _alphabet = AHsRasi[(int)f[18]];

            textBlock = new TextBlock();
            textBlock.FontWeight = GetFontWeight(Fonts.NormalType);
            textBlock.FontStyle = GetFontStyle(Fonts.NormalType);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlock.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(textBlock, rowctr);
            Grid.SetColumn(textBlock, 1);

            run = new Run();
            run.FontFamily = Fonts.HeaderFamily;
            run.FontSize = CellFontSize;

            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TextFamily;
            run.FontSize = SmallFontSize2;

            run.Text = _alphabet;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);

            // After this call the grid holds seventeen rows and thirty-four cell children, two per
            // row, before any rule elements are added.
            aAstroGrid.Children.Add(textBlock);

            // In simple-fonts mode the table gets a one-unit rounded frame in BorderColor with
            // radius BorderRadius. Otherwise the Border has no thickness and only wraps the grid for
            // the Viewbox.
            Border tabrd = new Border();
            if (isSimpleFonts==true)
            {
                tabrd.BorderThickness = new Thickness(1, 1, 1, 1);
                tabrd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                // CornerRadius rounds only the frame drawn by this Border; a Border does not clip
                // its child to the rounded corners by default.
                tabrd.CornerRadius = new CornerRadius(BorderRadius);
            }

            // _lastRow is fixed at 1 and only shapes the arguments of the two rule calls that
            // follow.
            int _lastRow = 1;

            // AddVerticalRules receives the table by ref, column 0, the row count 17 (rowctr + 1)
            // and _lastRow 1. Because the grid is passed by ref, the method may replace the
            // reference, and the Border below wraps whatever aAstroGrid holds after both calls.
            AddVerticalRules(ref aAstroGrid, 0, rowctr + 1, _lastRow);
            // AddRangeRowRules gets column 0, a start of 2 (_lastRow + 1) and an end of 16, the
            // last row index. Both rule calls come after all rows exist, since their arguments are
            // derived from the final rowctr.
            AddRangeRowRules(ref aAstroGrid, 0, _lastRow + 1, rowctr);

            // The table is wrapped only after the rule calls, so the Border and the Viewbox
            // measure it with its rules included.
            tabrd.Child = aAstroGrid;

            // The Viewbox stretches the bordered table, frame included, so the frame's thickness
            // and corner radius scale along with the content.
            aVb.Child = tabrd;
            // The Viewbox becomes the only child of AFGrid, filling the single star-sized cell set
            // up earlier.
            AFGrid.Children.Add(aVb);

            // Page receives the finished section as one more child, and AFGrid's margin positions
            // it within Page.
            Page.Children.Add(AFGrid);


        }
    }
}

/*
 * Builds a printed side-by-side panchang comparison for two birth records, GlobalFunction.MaleSet
 * and GlobalFunction.FemaleSet, as a three-column WPF grid placed on Page. The code points the
 * shared GlobalFunction.ActiveSet at each record in turn and runs the DallaRa panchang
 * calculations on its DOB. It then adds one row per item, with the localized label in the middle
 * column, the male value in the left column and the female value in the right. Font sizes and
 * column widths come from ScaleX and ScaleY, which are read after ComputeScale runs with the given
 * Width and Height. The finished grid is framed and ruled when GCustP is true, then wrapped in a
 * filling Viewbox inside an outer grid that its margin positions on the page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// The outer grid's margin is built from the arguments: xpos goes through CalcXPos for the
        /// left margin, mrgLeft goes through CalcYPos for the top, ypos becomes the right margin
        /// and mrgTop the bottom. Width and Height drive ComputeScale and, through WidthScale and
        /// HeightScale, size both the outer grid and the table. Besides adding to Page, the method
        /// writes the shared fields BaseOffset, HeaderTexts, SmallFontSize2, TitleFontSize2 and
        /// CellFontSize, and it leaves GlobalFunction.ActiveSet null.
        /// </summary>
        private void BuildPanchangGrid5(double xpos, double ypos, double mrgLeft, double mrgTop, double Width, double Height)
        {
            double Lpos = xpos;
            double Tpos = ypos;
            double mrgBottom = mrgTop;

            // BaseOffset is a shared field. It is set to 0 before ComputeScale, CalcXPos and
            // CalcYPos are called, so any value left in it by an earlier layout is cleared before
            // those helpers run.
            BaseOffset = 0;
            ComputeScale(Width, Height);
            // ScaleX and ScaleY are read only after ComputeScale(Width, Height) has run, so this
            // ordering must be kept if these lines are moved.
            double xxpos = CalcXPos(Lpos);
            double yypos = CalcYPos(mrgLeft);

            double mrgScale = ScaleX;

            // Fonts scale by ScaleX capped at ScaleY, but the column widths below use
            // the uncapped ScaleX. On large layouts the columns keep widening after the text
            // has stopped growing.
            if (ScaleX > ScaleY)
            {
                mrgScale = ScaleY;
            }

            // The three sizes are shared fields read by every cell below. The int cast truncates:
            // if BaseSize + Padding were 12 and mrgScale 0.8, 9.6 becomes 9. A scale small enough
            // to truncate a size to 0 gives a font size that WPF rejects when it is assigned to a
            // TextBlock or Run.
            SmallFontSize2 = (int)((BaseSize + Padding) * mrgScale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * mrgScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * mrgScale);

            // mgg is used only to turn the time values at positions 5, 10, 13 and 16 into text
            // through FormatHourMinuteSecondRound.
            CalculationHelpers mgg = new CalculationHelpers();
            // HeaderTexts is a shared field. Entries 2 through 14 label the rows below, so the
            // split list must hold at least 15 entries or the first missing label throws when its
            // row is built.
            HeaderTexts = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchang1Str"), ref LanguageResources);

            // The calendar type name is picked by the current OptCalanderMode, used directly as an
            // index. For mode 4, for example, the split list needs at least five entries.
            String Calltype = ChartData.SplitResourceText(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[(int)GlobalFunction.OptCalanderMode];
            // Entry 2 of this list labels the fortnight row only when OptCalanderMode is 5 or
            // below; above 5 that row takes HeaderTexts[2] instead.
            String PanchangType = ChartData.SplitResourceText(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[2];
            String smstr = string.Empty;
            String sakstr = string.Empty;

            // smstr and sakstr are the first entries of their lists. They appear only in the era
            // label built further down.
            smstr = ChartData.SplitResourceText(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            sakstr = ChartData.SplitResourceText(LanguageResources.GetString("Saka"), ref LanguageResources)[0];

            // The second era word depends on the calendar mode: mode 2 takes the San text and mode
            // 4 the Kollam text, and every other mode keeps the Saka text set just above.
            if (GlobalFunction.OptCalanderMode == 2)
                sakstr = ChartData.SplitResourceText(LanguageResources.GetString("San"), ref LanguageResources)[0];
            else if (GlobalFunction.OptCalanderMode == 4)
                sakstr = ChartData.SplitResourceText(LanguageResources.GetString("Kollam"), ref LanguageResources)[0];

            // gdmpch is the comparison table itself. It is given the same nominal size as the
            // outer grid, and the Viewbox below scales it to fit that grid's cell.
            Grid gdmpch = new Grid();
            gdmpch.Width = Width * WidthScale;
            gdmpch.Height = Height * HeightScale;

            // These widths are absolute device-independent units. At ScaleX 1 the columns are
            // 120, 150 and 120, 390 in all. The wider middle column holds the labels.
            ColumnDefinition clm = new ColumnDefinition();
            clm.Width = new GridLength(120 * ScaleX);
            gdmpch.ColumnDefinitions.Add(clm);

            clm = new ColumnDefinition();
            clm.Width = new GridLength(150 * ScaleX);
            gdmpch.ColumnDefinitions.Add(clm);
            clm = new ColumnDefinition();
            clm.Width = new GridLength(120 * ScaleX);
            gdmpch.ColumnDefinitions.Add(clm);

            // rit holds the index of the last row added. It starts at -1, so the first Add makes
            // it 0, and every later section adds a RowDefinition and then increments it, keeping
            // rit equal to RowDefinitions.Count - 1. Traced through: the title uses rows 0 and 1,
            // the era is row 2, the month row 3, the fortnight or tithi row 4, and so on down to
            // the last karan row at 16.
            int rit = -1;
            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;
            // gsub is the one-cell outer grid. Its margin places the whole table on Page, and its
            // single cell holds the Viewbox.
            Grid gsub = new Grid();

            gsub.RowDefinitions.Add(new RowDefinition());
            gsub.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox scales its child to fill the cell exactly, in width
            // and height separately, so the table's aspect ratio is not kept when the cell's
            // proportions differ from the table's.
            var vbh = new Viewbox();

            // The left and top margins come from the CalcXPos and CalcYPos results. Tpos and
            // mrgBottom are used as the right and bottom margins unchanged.
            gsub.Margin = new Thickness(xxpos, yypos, Tpos, mrgBottom);
            gsub.Width = Width * WidthScale;
            gsub.Height = Height * HeightScale;
            gsub.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(vbh, 0);
            Grid.SetColumn(vbh, 0);
            vbh.Stretch = System.Windows.Media.Stretch.Fill;
            vbh.HorizontalAlignment = HorizontalAlignment.Left;


            // The six ints without a suffix receive the male calendar values, and the F-suffixed
            // six below receive the female ones.
            int paksha = 0;
            int tithi = 0;
            int samvat = 0;
            int saka = 0;
            int mah = 0;
            int adhik = 0;

            int pakshaF = 0;
            int tithiF = 0;
            int samvatF = 0;
            int sakaF = 0;
            int mahF = 0;
            int adhikF = 0;

            // RetVal and RetValF receive the per-person arrays that every row from HeaderTexts[3]
            // onward reads by fixed position.
            double[] RetVal = null;
            double[] RetValF = null;

            // One Panchang instance serves both people. Each call writes to its own out variables,
            // so the female calls do not overwrite the male results.
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            // ActiveSet is global state and is pointed at MaleSet only for the two male calls. The
            // DOB passed in is read from it, so a null MaleSet throws a NullReferenceException
            // here.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            panchang.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out RetVal);
            // The six outputs are used by position, not by name. samvat and saka fill the era row, mah
            // picks the month name, paksha picks the fortnight name when OptCalanderMode is above 5,
            // and tithi is printed as a number otherwise. The female call below fills the F-suffixed
            // copies the same way.
            panchang.CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out paksha, out tithi, out samvat, out saka, out mah, out adhik);
            // ActiveSet is cleared between the two people and again after the female calls, so
            // code that runs after this method finds it null rather than pointing at either set.
            GlobalFunction.ActiveSet = null;

            // The female record goes through the same two calls in the same order, with its
            // results kept in RetValF and the F-suffixed variables.
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            panchang.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out RetValF);
            panchang.CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out pakshaF, out tithiF, out samvatF, out sakaF, out mahF, out adhikF);
            GlobalFunction.ActiveSet = null;

            // This second row exists only so the title can span rows 0 and 1. A new RowDefinition
            // has star height, so every row gets an equal share of the table's height: with 17
            // rows each gets one seventeenth, and the title gets two.
            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;
            var txt = new TextBlock();
            txt.FontSize = TitleFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.FontWeight = FontWeights.Bold;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txt, 0);
            Grid.SetColumn(txt, 0);
            Grid.SetColumnSpan(txt, 3);
            // The title sits at row 0 and spans all three columns and both title rows, centered
            // both ways.
            Grid.SetRowSpan(txt, 2);
            // The title is entry 1 of the matching header list, drawn bold in the header color.
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnMatchingHeader"), ref LanguageResources)[1];
            gdmpch.Children.Add(txt);
            // The third row is added before rit moves to 2, which keeps the invariant that rit
            // matches the newest row.
            gdmpch.RowDefinitions.Add(new RowDefinition());

            rit += 1;
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            // Every label cell in column 1 follows this pattern: centered with CellMarginLeft and
            // CellMarginRight on either side, in CultureFont at SmallFontSize2 and DegreeColor.
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);

            // The era label joins the calendar type, Samvat and second era words with single
            // spaces.
            txt.Text = Calltype + " " + smstr + " " + sakstr;

            gdmpch.Children.Add(txt);
            String panchTxt;
            // For example, samvat 12 and saka 7 give "12 / 7".
            panchTxt = samvat.ToString() + " / " + saka.ToString();

            // Every male value cell follows this pattern: column 0, right-aligned with only a
            // right margin, so the value sits against the middle column. Numbers use NumeralFont
            // at CellFontSize, and names use CultureFont at SmallFontSize2.
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            // The female cell mirrors the male one: column 2, left-aligned with only a left
            // margin, so both values flank the centered label.
            panchTxt = samvatF.ToString() + " / " + sakaF.ToString();

            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            // The month row is row 3. Its label is the first entry of the Mah list, and both
            // values are names looked up by mah.
            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = ChartData.SplitResourceText(LanguageResources.GetString("Mah"), ref LanguageResources)[0];
            gdmpch.Children.Add(txt);

            // mah is treated as 1-based, so mah 1 reads FestivalNames[0]. A mah of 0, or one above
            // the array length, throws IndexOutOfRangeException.
            panchTxt = FestivalNames[mah - 1];

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            // The female month uses the same FestivalNames array and the same 1-based rule, so
            // mahF must also fall between 1 and the array length.
            panchTxt = FestivalNames[mahF - 1];

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            // Both the label and the contents of this row switch on OptCalanderMode > 5. Above 5
            // it shows fortnight names from PakshaNames; otherwise it shows the plain tithi number
            // under the PanchangType label. The two tests must stay in step.
            if (GlobalFunction.OptCalanderMode > 5)
                txt.Text = HeaderTexts[2];
            else
                txt.Text = PanchangType;
            // The label was chosen just above, and the branch below fills the value cells using
            // the same test on OptCalanderMode.
            gdmpch.Children.Add(txt);

            if (GlobalFunction.OptCalanderMode > 5)
            {
                // paksha is 1-based in the same way, so paksha 0 throws.
                panchTxt = PakshaNames[paksha - 1];

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.CultureFont;
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txt, rit);
                Grid.SetColumn(txt, 0);
                txt.Text = panchTxt;
                gdmpch.Children.Add(txt);

                // pakshaF follows the same 1-based lookup as paksha.
                panchTxt = PakshaNames[pakshaF - 1];

                txt = new TextBlock();
                txt.FontSize = SmallFontSize2;
                txt.FontFamily = Fonts.CultureFont;
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txt, rit);
                Grid.SetColumn(txt, 2);
                txt.Text = panchTxt;
                gdmpch.Children.Add(txt);
            }
            else
            {

                // At mode 5 or below the raw tithi number is printed, so a tithi of 15 shows as
                // "15" in NumeralFont at CellFontSize. Any int prints, including 0.
                panchTxt = tithi.ToString();
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.NumeralFont;
                txt.HorizontalAlignment = HorizontalAlignment.Right;
                txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txt, rit);
                Grid.SetColumn(txt, 0);
                txt.Text = panchTxt;
                gdmpch.Children.Add(txt);

                panchTxt = tithiF.ToString();
                txt = new TextBlock();
                txt.FontSize = CellFontSize;
                txt.FontFamily = Fonts.NumeralFont;
                txt.HorizontalAlignment = HorizontalAlignment.Left;
                txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(txt, rit);
                Grid.SetColumn(txt, 2);
                txt.Text = panchTxt;
                gdmpch.Children.Add(txt);
            }

            // From this row on, values come from RetVal and RetValF by fixed position, and the
            // highest position read is 17, so both arrays must hold at least 18 entries. Positions
            // 0 to 3, 7 and 8 are not read here.
            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            // HeaderTexts entries 3 through 14 label rows 5 through 16 in order, one entry per
            // row.
            txt.Text = HeaderTexts[3];
            gdmpch.Children.Add(txt);

            // Position 4 is printed with double.ToString in the current culture, so a value such
            // as 3.25 shows as "3.25", or "3,25" in a culture that uses a decimal comma, with all
            // significant digits.
            panchTxt = RetVal[4].ToString();
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = RetValF[4].ToString();
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[4];
            gdmpch.Children.Add(txt);

            // FormatHourMinuteSecondRound writes its text into panchTxt through the out parameter,
            // so panchTxt holds the formatted time and not the raw double. Positions 5, 10, 13 and
            // 16 all go through it.
            mgg.FormatHourMinuteSecondRound(RetVal[5], out panchTxt);
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            mgg.FormatHourMinuteSecondRound(RetValF[5], out panchTxt);
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[5];
            gdmpch.Children.Add(txt);

            // Position 6 is printed raw with double.ToString, like position 4.
            panchTxt = RetVal[6].ToString();
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = RetValF[6].ToString();
            txt = new TextBlock();
            txt.FontSize = CellFontSize;
            txt.FontFamily = Fonts.NumeralFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[6];
            gdmpch.Children.Add(txt);

            // Unlike mah and paksha, these values are used as 0-based indexes. The cast truncates
            // toward zero, so 4.9 reads entry 4 and -0.5 reads entry 0. Any value at or above the
            // array length throws.
            panchTxt = NakshatraNames3[(int)RetVal[9]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = NakshatraNames3[(int)RetValF[9]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[7];
            gdmpch.Children.Add(txt);

            // Time cells carry two font styles, so the TextBlock gets no font of its own and holds
            // two Runs instead. The number Run uses NumeralFont at CellFontSize. The unit Run uses
            // CultureFont at SmallFontSize2 and adds TimeUnitLabels[0] after one space. SetValue
            // with Grid.RowProperty and Grid.ColumnProperty places the cell exactly as Grid.SetRow
            // and Grid.SetColumn do.
            mgg.FormatHourMinuteSecondRound(RetVal[10], out panchTxt);
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.SetValue(Grid.RowProperty, rit);
            txt.SetValue(Grid.ColumnProperty, 0);

            System.Windows.Documents.Run inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.NumeralFont;
            inl.Text = panchTxt;
            inl.FontSize = CellFontSize;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.CultureFont;
            inl.Text = " " + TimeUnitLabels[0];
            inl.FontSize = SmallFontSize2;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            gdmpch.Children.Add(txt);

            // The female time cell is built the same way in column 2, left-aligned with a left
            // margin.
            mgg.FormatHourMinuteSecondRound(RetValF[10], out panchTxt);
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.SetValue(Grid.RowProperty, rit);
            txt.SetValue(Grid.ColumnProperty, 2);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.NumeralFont;
            inl.Text = panchTxt;
            inl.FontSize = CellFontSize;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.CultureFont;
            inl.Text = " " + TimeUnitLabels[0];
            inl.FontSize = SmallFontSize2;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            gdmpch.Children.Add(txt);
            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[8];
            gdmpch.Children.Add(txt);

            // Position 11 uses the same NakshatraNames3 array and the same truncating 0-based
            // lookup as position 9.
            panchTxt = NakshatraNames3[(int)RetVal[11]];

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = NakshatraNames3[(int)RetValF[11]];

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[9];
            gdmpch.Children.Add(txt);

            // Positions 12 and 14 index YogaNames with the same truncating 0-based cast, so each
            // value must be below the YogaNames length.
            panchTxt = YogaNames[(int)RetVal[12]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = YogaNames[(int)RetValF[12]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[10];
            gdmpch.Children.Add(txt);

            // Position 13 is another time cell with the same two-Run layout and unit label.
            mgg.FormatHourMinuteSecondRound(RetVal[13], out panchTxt);
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.SetValue(Grid.RowProperty, rit);
            txt.SetValue(Grid.ColumnProperty, 0);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.NumeralFont;
            inl.Text = panchTxt;
            inl.FontSize = CellFontSize;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.CultureFont;
            inl.Text = " " + TimeUnitLabels[0];
            inl.FontSize = SmallFontSize2;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            gdmpch.Children.Add(txt);

            mgg.FormatHourMinuteSecondRound(RetValF[13], out panchTxt);
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.SetValue(Grid.RowProperty, rit);
            txt.SetValue(Grid.ColumnProperty, 2);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.NumeralFont;
            inl.Text = panchTxt;
            inl.FontSize = CellFontSize;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.CultureFont;
            inl.Text = " " + TimeUnitLabels[0];
            inl.FontSize = SmallFontSize2;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[11];
            gdmpch.Children.Add(txt);

            panchTxt = YogaNames[(int)RetVal[14]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = YogaNames[(int)RetValF[14]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[12];
            gdmpch.Children.Add(txt);

            // Positions 15 and 17 index KaranNames with the same truncating 0-based cast.
            panchTxt = KaranNames[(int)RetVal[15]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = KaranNames[(int)RetValF[15]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[13];
            gdmpch.Children.Add(txt);

            // Position 16 is the last time cell, with the same two-Run layout.
            mgg.FormatHourMinuteSecondRound(RetVal[16], out panchTxt);
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.SetValue(Grid.RowProperty, rit);
            txt.SetValue(Grid.ColumnProperty, 0);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.NumeralFont;
            inl.Text = panchTxt;
            inl.FontSize = CellFontSize;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.CultureFont;
            inl.Text = " " + TimeUnitLabels[0];
            inl.FontSize = SmallFontSize2;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            gdmpch.Children.Add(txt);

            mgg.FormatHourMinuteSecondRound(RetValF[16], out panchTxt);
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.SetValue(Grid.RowProperty, rit);
            txt.SetValue(Grid.ColumnProperty, 2);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.NumeralFont;
            inl.Text = panchTxt;
            inl.FontSize = CellFontSize;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            inl = new System.Windows.Documents.Run();
            inl.FontFamily = Fonts.CultureFont;
            inl.Text = " " + TimeUnitLabels[0];
            inl.FontSize = SmallFontSize2;
            inl.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            txt.Inlines.Add(inl);
            gdmpch.Children.Add(txt);

            gdmpch.RowDefinitions.Add(new RowDefinition());
            rit += 1;

            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.Margin = new Thickness(CellMarginLeft, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 1);
            txt.Text = HeaderTexts[14];
            gdmpch.Children.Add(txt);

            // Position 17 fills the last row, row 16, so rit ends at 16 and the table has 17 rows.
            panchTxt = KaranNames[(int)RetVal[17]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Right;
            txt.Margin = new Thickness(0, 0, CellMarginRight, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 0);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            panchTxt = KaranNames[(int)RetValF[17]];
            txt = new TextBlock();
            txt.FontSize = SmallFontSize2;
            txt.FontFamily = Fonts.CultureFont;
            txt.HorizontalAlignment = HorizontalAlignment.Left;
            txt.Margin = new Thickness(CellMarginLeft, 0, 0, 0);
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(txt, rit);
            Grid.SetColumn(txt, 2);
            txt.Text = panchTxt;
            gdmpch.Children.Add(txt);

            // When GCustP is true the table gets a rounded frame and rules. When it is false the
            // bare table goes into the Viewbox.
            if (GCustP == true)
            {
                // The border is one unit thick on every side, in BorderColor, with corners rounded
                // by BorderRadius.
                Border brd = new Border();
                brd.BorderThickness = new Thickness(1, 1, 1, 1);
                brd.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                brd.CornerRadius = new CornerRadius(BorderRadius);

                // rowsSpan is 2, matching the two rows the title spans. These calls run only after
                // the last row exists, so rit + 1 equals the final row count, 17 here, and
                // AddRangeRowRules receives first row 3 and last row 16.
                int rowsSpan = 2;
                AddVerticalRules(ref gdmpch, 0, rit + 1, rowsSpan);
                AddRangeRowRules(ref gdmpch, 0, rowsSpan + 1, rit);

                // The border wraps the table and the Viewbox wraps the border, so the frame scales
                // together with the table.
                brd.Child = gdmpch;
                vbh.Child = brd;
            }
            else
            {
                // Without GCustP the table has no frame and no rules.
                vbh.Child = gdmpch;
            }

            // The Viewbox goes into gsub's only cell, set earlier to row 0 and column 0.
            gsub.Children.Add(vbh);
            // Each call adds a new outer grid to Page, so calling the method twice places two
            // tables.
            Page.Children.Add(gsub);
        }
    }

}

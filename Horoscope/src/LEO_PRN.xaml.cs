/*
 * Builds a printable two-column WPF table of calendar values for GlobalFunction.ActiveSet.DOB and
 * adds it to Page inside a positioned frame grid. The one method first sizes its fonts from the
 * scale factors and loads localized label segments through GlobalState.ExpandTemplateSegments. It
 * then gets the numbers from a Panchang instance: the aMuhurtham array and several integers
 * returned through out parameters. Next it appends fifteen rows in order, each with a label
 * TextBlock in column 0 and a ": value" TextBlock in column 1. A value is a raw number, a time
 * formatted by CalculationHelpers, or a name looked up by a truncated slot value in arrays such as
 * NakshatraNames3, YogaNames and KaranNames. It writes the class fields BaseOffset, HeaderTexts,
 * SmallFontSize2, LabelFontSize and CellFontSize as side effects, and finally wraps the grid,
 * optionally framed and ruled, in a Fill-stretched Viewbox.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Printing;
using System.Drawing.Printing;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
         

        /// <summary>
        /// Builds the almanac table for GlobalFunction.ActiveSet.DOB and adds it to Page. Each row
        /// puts a label in column 0 and a ": value" cell in column 1. When UseTableBorder is true
        /// the whole table is boxed and ruled; otherwise each label gets its own thin underline.
        /// </summary>
        private void BuildPanchangPanel2(double DLeft, double iRight, double iTop, double iBottom, double iWidth, double iHeight)
        {
            // These are working copies of the page edges. Doubles are passed and copied by value,
            // so nothing done to these copies reaches the caller's arguments.
            double tLeft = DLeft;
            double tRight = iRight;
            double tBottom = iBottom;
            // Reset before the sizing helpers below run, so this panel does not inherit an offset
            // left by an earlier panel on the same page.
            BaseOffset = 0;
            // This call runs after the BaseOffset reset and before every scaling read below:
            // ScaleHorizontal, ScaleVertical, ScalingFactorH, ScalingFactorV, WidthScale and
            // HeightScale. Whatever state it derives from iWidth and iHeight is therefore in place
            // when those are read.
            ComputeScale(iWidth, iHeight);

            // Only left and top go through ScaleHorizontal/ScaleVertical; right and bottom are used unchanged
            // in the BorderGrid margin.
            double vLeft = ScaleHorizontal(tLeft);
            double vTop = ScaleVertical(iTop);

            // Fonts scale by the smaller of the two factors so text fits both ways. For example, H
            // = 1.2 and V = 0.8 gives 0.8.
            double tempFactor = ScalingFactorH;
            // The test is a strict greater-than. When the two factors are equal the horizontal one
            // is kept, which gives the same value.
            if (ScalingFactorH > ScalingFactorV)
            {
                // This is reached only when the vertical factor is the smaller one, so the
                // vertical factor limits the font sizes.
                tempFactor = ScalingFactorV;
            }

            // The int cast truncates and does not round. With a sum of 12 and a factor of 0.8, 9.6
            // becomes 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * tempFactor);
            // All three sizes add the same Padding before scaling, so changing Padding moves
            // label, name and cell sizes together.
            LabelFontSize = (int)((LabelSize + Padding) * tempFactor);
            // CellFontSize is used for every colon and for numeric and time values. SmallFontSize2
            // is used for name values and the time unit suffix. LabelFontSize is set on each label
            // TextBlock.
            CellFontSize = (int)((ValueBaseSize + Padding) * tempFactor);

            // Used only to format the time values passed through FormatHourMinuteSecondRound.
            CalculationHelpers g1 = new CalculationHelpers();
            // HeaderTexts is reassigned on every call. This method reads segments 2 to 14, so the
            // template must expand to at least 15 segments or a later row throws
            // IndexOutOfRangeException.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchang1Str"), ref LanguageResources);
            // Indexed directly by OptCalanderMode, so the template needs one segment for every
            // mode value that can be set.
            string sCalType = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroCalendarTypeNm"), ref LanguageResources)[DallaRa.GlobalFunction.OptCalanderMode];

            // Segment 2 is the row 3 label when OptCalanderMode is 5 or less.
            string sSunrise = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchRpt3OptNm"), ref LanguageResources)[2];
            // Both strings are overwritten a few lines down, before anything reads them.
            string sVal = "";
            string sVal2 = "";


            // sVal2 is always the Samvat term. sVal defaults to Saka and is replaced for mode 2
            // and mode 4 only; every other mode keeps Saka.
            sVal2 = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Samvat"), ref LanguageResources)[0];
            sVal = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Saka"), ref LanguageResources)[0];
            if (GlobalFunction.OptCalanderMode == 2)
                sVal = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("San"), ref LanguageResources)[0];

            else if (GlobalFunction.OptCalanderMode == 4)
                sVal = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Kollam"), ref LanguageResources)[0];

            // The table and BorderGrid get the same size. The Viewbox then stretches the table to
            // fill BorderGrid.
            Grid gPanchang = new Grid();
            // WidthScale and HeightScale size the grid as a whole. The separate ScalingFactorH
            // sizes the columns and the underline rules.
            gPanchang.Width = iWidth * WidthScale;
            // Every RowDefinition added below keeps its default star height. The rows therefore
            // share this fixed height equally, each taking a fifteenth of it once all rows exist.
            gPanchang.Height = iHeight * HeightScale;
            // With ScalingFactorH at 1.0 the two columns are 145 and 125 wide, 270 in total. That
            // total is set independently of the grid's own Width assigned above.
            ColumnDefinition c1 = new ColumnDefinition();
            // Column 0 is 145 units wide times ScalingFactorH. Every underline below uses that
            // same width, so the two must change together.
            c1.Width = new GridLength(145d * ScalingFactorH);
            gPanchang.ColumnDefinitions.Add(c1);
            c1 = new ColumnDefinition();
            // Column 1 is the index used by every value cell's Grid.SetColumn call. It is also the
            // startColumn passed to the rule helpers in boxed mode.
            c1.Width = new GridLength(125d * ScalingFactorH);
            gPanchang.ColumnDefinitions.Add(c1);

            // One TextBlock variable is reused for every cell. Each new TextBlock is added to
            // gPanchang before the variable is pointed at the next one, so no cell is lost.
            TextBlock text;
            // ri starts at -1 and is incremented right after each RowDefinition is added. The
            // first row is therefore 0, and at the end ri holds the last row index, not the row
            // count.
            int ri = -1;
            // BorderGrid is the outer single-cell frame that is finally added to Page. Its one
            // cell holds the Viewbox.
            Grid BorderGrid = new Grid();
            // A default RowDefinition and ColumnDefinition are star-sized, so the single cell
            // spans all of BorderGrid.
            BorderGrid.RowDefinitions.Add(new RowDefinition());
            BorderGrid.ColumnDefinitions.Add(new ColumnDefinition( ));
            // The Viewbox sits between BorderGrid and the table, or between BorderGrid and the
            // rounded Border in boxed mode, and performs the stretching.
            Viewbox tViewbox = new Viewbox();
            // The frame is placed on the page through its margin, so vLeft and vTop set the panel
            // position.
            BorderGrid.Margin = new System.Windows.Thickness(vLeft, vTop, tRight, tBottom);
            // This uses the same two expressions as gPanchang's size above, so frame and table
            // start out equal.
            BorderGrid.Width = iWidth * WidthScale;
            BorderGrid.Height = iHeight * HeightScale;
            // A Grid with an explicit Width still keeps that Width under Stretch alignment. The
            // setting only has an effect if the Width assignment above is removed.
            BorderGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // Row 0, column 0 is the only cell BorderGrid defines.
            Grid.SetRow(tViewbox, 0);
            Grid.SetColumn(tViewbox, 0);
            // Fill scales width and height independently, so the table can be stretched unevenly
            // to match BorderGrid.
            tViewbox.Stretch = System.Windows.Media.Stretch.Fill;
            // Left alignment pins the Viewbox to the frame's left edge rather than centring it in
            // BorderGrid.
            tViewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            

            int resBlock = 0;
            // These start at 0 and are overwritten through ref by CallAfterCalanderChange.
            int Sunrise = 0, Sunset= 0, Day= 0, ParamaTithi=0, ParamaKaranam=0;
            // aMuhurtham is passed as an out argument below, so the language requires
            // CallPanchangCalc to assign it before returning normally.
            double[] aMuhurtham= null;

            // Both calculation calls below go through this one instance, in this order, and both
            // receive the same DOB.
            Panchang panchang = new Panchang();
            // aMuhurtham is null until this call fills it. Every later read (slots 3 to 17)
            // depends on this call running first and returning an array of at least 18 entries.
            panchang.CallPanchangCalc(GlobalFunction.ActiveSet.DOB, out aMuhurtham);

            // Fills Sunrise, Sunset, Day and ParamaTithi, which rows 1 to 3 read. It must run
            // before any of those rows are built.
            panchang.CallAfterCalanderChange(GlobalFunction.ActiveSet.DOB, out resBlock, out Sunrise, out Sunset, out Day, out ParamaTithi, out ParamaKaranam);

            //  Table Row 1

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // Increment after adding the RowDefinition so that ri matches the row just created.
            ri++;
            // Row 1 label cell. Label cells set font size, family, weight, style and colour on the
            // TextBlock itself, so the Run and the inline rule inside it inherit them.
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            // GetFontWeight and GetFontStyle both read the same LabelFontAttr, so one attribute
            // value controls both the weight and the style of every label.
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // TextLeftMargin indents label and value cells by the same amount from the left edge
            // of their column.
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Labels use DegreeColor, the same colour as the colons and the underline rules.
            // Values use TextColor.
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);

            // ri is 0 here, so this is the first row of the grid.
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            // The Run variable is reused the same way as text. Each Run is added to Inlines before
            // the variable moves on.
            Run run = new Run();
            // The row 1 label combines calendar type, Samvat term, DateSeparator and the era term
            // chosen above.
            run.Text = sCalType + " " + sVal2 + " " + DateSeparator + " " + sVal;
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
              
            // This Border is only attached in underline mode. In boxed mode the ruled lines added
            // at the end take its place.
            Border lBorderLine = new Border();
            // Underline mode: the rule sits inline after the label text. A Border added to Inlines
            // is wrapped in an InlineUIContainer, so it flows on the same line.
            if (UseTableBorder != true)
            {
               
                // This uses the same width expression as column 0. For example, with a factor of
                // 1.0 the rule is 145 units long.
                lBorderLine.Width = 145d * ScalingFactorH;
                // The 1-unit height with a 0.25 top edge draws a hairline, not a box.
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                // SolidColorBrush is built from a copy of the colour value. A later change to
                // DefaultScheme therefore does not recolour elements already built here.
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The 3-unit left margin keeps the rule from touching the label text.
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            // The label cell joins the grid before the value cell. Placement comes from
            // Grid.SetRow and Grid.SetColumn, not from child order, which only affects drawing
            // order where cells overlap.
            gPanchang.Children.Add(text);



            // Sunset and Day are ints, joined as-is with " / ", for example "6 / 3".
            string sData = Sunset + " / " + Day;
        
             // The value cell sets no FontSize on the TextBlock. Each run carries its own size,
             // and the colon and value use different colours.
             text = new TextBlock();
            // Value cells take weight and style from DataFontAttr on the TextBlock, so both the
            // colon run and the value run inherit them.
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // This uses the same ri as the label, so both cells of row 1 share row 0.
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            // The colon and its trailing space form their own run, so the value run that follows
            // can use a different font family or size.
            run.Text = ": " ;
            run.FontSize = CellFontSize;
            // The colon uses DegreeColor to match the label. The value run that follows uses
            // TextColor.
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            // sData holds the Sunset / Day text built above.
            run.Text = sData;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);


            gPanchang.Children.Add(text);


            // 2 Table Row

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 1 for row 2.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            // The row 2 label comes from segment 0 of the Mah resource, not from HeaderTexts. This
            // method never reads HeaderTexts[0] or HeaderTexts[1].
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Mah"), ref LanguageResources)[0];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            // The underline is built as a new Border each time because a WPF element already
            // placed in row 1's Inlines cannot be added a second time.
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }

            gPanchang.Children.Add(text);        

            // ParamaTithi is treated as 1-based: 1 selects FestivalNames[0]. A value of 0, or one
            // past the array length, throws IndexOutOfRangeException.
            sData = FestivalNames[ParamaTithi - 1];   

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            // Name values use TitleFontName at SmallFontSize2, while numeric values use
            // DataFontName at CellFontSize. Rows 2, 3 (modes above 5), 7, 9, 10, 12, 13 and 15
            // follow the name style.
            run.FontFamily = Fonts.TitleFontName;
            run.Text = sData;
            // Name values use SmallFontSize2 and numbers use CellFontSize. For example, if those
            // work out to 9 and 10, a name prints one point smaller than a number in the same
            // column.
            run.FontSize = SmallFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

    // Row 3

    gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 2 for row 3.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();

            // Row 3 depends on the calendar mode. Above 5 it shows HeaderTexts[2] with a name from
            // PakshaNames; otherwise it shows the sunrise label with the Sunrise integer.
            if (GlobalFunction.OptCalanderMode > 5)
                sData = HeaderTexts[2];
            else
                sData = sSunrise;     

            // Whichever label was chosen goes into a single Run, followed by the same optional
            // underline as the other rows.
            run.Text = sData;
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }

            gPanchang.Children.Add(text);
            // This test must stay identical to the one at 241, or the row 3 label and value will
            // come from different branches.
            if (GlobalFunction.OptCalanderMode > 5)
            {
                // The double slot is cast to int, which truncates toward zero: 2.9 selects index
                // 2. The slot must fall within PakshaNames' bounds.
                sData = PakshaNames[(int)aMuhurtham[3]];

                // Mode above 5 builds a name-style value cell with the same layout as row 2.
                text = new TextBlock();
                text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
                text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Grid.SetRow(text, ri);
                Grid.SetColumn(text, 1);
                run = new Run();
                run.FontFamily = Fonts.DataFontName;
                run.Text = ": ";
                run.FontSize = CellFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                text.Inlines.Add(run);

                run = new Run();
                run.FontFamily = Fonts.TitleFontName;
                run.Text = sData;
                run.FontSize = SmallFontSize2;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                text.Inlines.Add(run);

                // Only one of the two branches adds a value cell, so row 3 always ends up with
                // exactly one value whatever the mode.
                gPanchang.Children.Add(text);
            }
            else
            {
                // Sunrise is an int from CallAfterCalanderChange, printed without formatting.
                sData = Sunrise.ToString();
                // Mode 5 or less builds a number-style value cell, DataFontName at CellFontSize,
                // with the same layout as row 1.
                text = new TextBlock();
                text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
                text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                Grid.SetRow(text, ri);
                Grid.SetColumn(text, 1);
                run = new Run();
                run.FontFamily = Fonts.DataFontName;
                run.Text = ": ";
                run.FontSize = CellFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                text.Inlines.Add(run);

                run = new Run();
                run.FontFamily = Fonts.DataFontName;
                run.Text = sData;
                run.FontSize = CellFontSize;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
                text.Inlines.Add(run);

                gPanchang.Children.Add(text);
            }

            // Rows 4 to 15 take labels HeaderTexts[3] to HeaderTexts[14] in order. Their values
            // come from aMuhurtham slots 4, 5, 6, 9, 10, 11, 12, 13, 14, 15, 16 and 17, in that
            // order.
            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 3 for row 4. From this row to the last, the HeaderTexts index used for
            // each label equals ri.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            // Label index 3 matches ri. Keep that pairing if rows are added or moved.
            run.Text = HeaderTexts[3];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);
             
                  // A raw double ToString uses the current culture's decimal separator and is not
                  // rounded, so 12.5 prints as "12.5" or "12,5".
                  sData =  aMuhurtham[4].ToString();

            // This is a numeric cell: both runs use DataFontName at CellFontSize.
            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            // Here FontSize is set before Text. The order of property sets on a Run does not
            // change the result.
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = sData;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 4 for row 5.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[4];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }

            gPanchang.Children.Add(text);
            // The time text comes back through sData, replacing the previous row's value before
            // this cell is built.
            g1.FormatHourMinuteSecondRound(aMuhurtham[5], out sData);

            // This time cell differs from rows 8, 11 and 14. It keeps weight and style on the
            // TextBlock, so the colon inherits them, and it has no unit suffix.
            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = sData;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

           

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 5 for row 6.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[5];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);
           
                  // Same raw double formatting as row 4, so the text depends on the current
                  // culture.
                  sData = aMuhurtham[6].ToString();

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = sData;
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 6 for row 7.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            // From this row the value slot jumps from 6 to 9. Slots 7 and 8 of aMuhurtham are not
            // read anywhere in this method, and neither are slots 0 to 2.
            run.Text = HeaderTexts[6];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);

            // Slots 9 and 11 both index NakshatraNames3 after int truncation. Each must lie within
            // that array's bounds.
            sData = NakshatraNames3[(int)aMuhurtham[9]];

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            // This is the name style: TitleFontName at SmallFontSize2.
            run.FontFamily = Fonts.TitleFontName;
            run.Text = sData;
            run.FontSize = SmallFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 7 for row 8.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[7];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);

            // In time rows 8, 11 and 14 the value comes from FormatHourMinuteSecondRound and is
            // followed by the TimeUnitLabels[0] suffix.
            g1.FormatHourMinuteSecondRound(aMuhurtham[10], out sData);

            // In this row weight and style are set on the value and unit runs, not on the
            // TextBlock. The colon run therefore keeps the default weight and style, while in name
            // rows it inherits DataFontAttr.
            text = new TextBlock();
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = sData;
            run.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            run.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            // The leading space separates the unit suffix from the time. The suffix uses the
            // smaller title font size, not the cell size.
            run.Text = " " + TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            run.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 8 for row 9.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[8];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);

           
                  // Same lookup table as row 7, reading slot 11 instead of slot 9.
                  sData = NakshatraNames3[(int)aMuhurtham[11]];

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            run.Text = sData;
            run.FontSize = SmallFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 9 for row 10.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[9];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }

            gPanchang.Children.Add(text);

            // Slots 12 and 14 both index YogaNames after int truncation, so both must be within
            // bounds.
            sData = YogaNames[(int)aMuhurtham[12]];
            
            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            run.Text = sData;
            run.FontSize = SmallFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 10 for row 11.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[10];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);
            // Same layout as row 8: formatted time, then the TimeUnitLabels[0] suffix, with weight
            // and style set on the runs only.
            g1.FormatHourMinuteSecondRound(aMuhurtham[13], out sData);

            // Like row 8, the TextBlock carries only alignment, margin and grid position. Weight
            // and style are set on the value and suffix runs.
            text = new TextBlock();
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = sData;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            run.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            // TimeUnitLabels must hold at least one element. If it is empty, this line throws
            // IndexOutOfRangeException, and the same happens in rows 8 and 14.
            run.Text = " " + TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            run.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 11 for row 12.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[11];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);

            // This reads the same lookup table as row 10, this time from slot 14.
            sData = YogaNames[(int)aMuhurtham[14]];

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            run.Text = sData;
            run.FontSize = SmallFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 12 for row 13.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[12];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }

            gPanchang.Children.Add(text);

            // Slots 15 and 17 both index KaranNames after int truncation, so both must be within
            // bounds.
            sData = KaranNames[(int)aMuhurtham[15]];

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            run.Text = sData;
            run.FontSize = SmallFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 13 for row 14.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[13];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }
            gPanchang.Children.Add(text);
            // Same layout as rows 8 and 11, reading slot 16.
            g1.FormatHourMinuteSecondRound(aMuhurtham[16], out sData);

            text = new TextBlock();
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = sData;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            run.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            run.Text = " " + TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            run.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            gPanchang.Children.Add(text);

            gPanchang.RowDefinitions.Add(new RowDefinition());
            // ri becomes 14, the last row index. The rule helpers in boxed mode are sized from
            // this value.
            ri++;
            text = new TextBlock();
            text.FontSize = LabelFontSize;
            text.FontFamily = Fonts.LabelFontName;
            text.FontWeight = GetFontWeight(Fonts.LabelFontAttr);
            text.FontStyle = GetFontStyle(Fonts.LabelFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 0);
            run = new Run();
            run.Text = HeaderTexts[14];
            run.FontFamily = Fonts.LabelFontName;
            text.Inlines.Add(run);
            if (UseTableBorder != true)
            {
                lBorderLine = new Border();
                lBorderLine.Width = 145d * ScalingFactorH;
                lBorderLine.Height = 1d;
                lBorderLine.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                lBorderLine.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
                lBorderLine.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lBorderLine.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                lBorderLine.Margin = new Thickness(3d, 0d, 1d, 0d);
                text.Inlines.Add(lBorderLine);
            }

            gPanchang.Children.Add(text);

            sData = KaranNames[(int)aMuhurtham[17]];

            text = new TextBlock();
            text.FontWeight = GetFontWeight(Fonts.DataFontAttr);
            text.FontStyle = GetFontStyle(Fonts.DataFontAttr);
            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text.Margin = new Thickness(TextLeftMargin, 0d, 0d, 0d);
            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(text, ri);
            Grid.SetColumn(text, 1);
            run = new Run();
            run.FontFamily = Fonts.DataFontName;
            run.Text = ": ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            text.Inlines.Add(run);

            run = new Run();
            run.FontFamily = Fonts.TitleFontName;
            run.Text = sData;
            run.FontSize = SmallFontSize2;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            text.Inlines.Add(run);

            // After this add gPanchang holds 30 cells, a label and a value for each of the 15
            // rows. In underline mode the 15 rules sit inside the label cells, not in the grid
            // itself.
            gPanchang.Children.Add(text);


            // Boxed mode: the table gets an outer rounded frame plus ruled lines instead of
            // per-label underlines. This branch and the underline branches test the same flag, so
            // only one style ever appears.
            if(UseTableBorder == true)
            { 
                // This Border is created only in boxed mode, and it wraps the whole table.
                Border sBorder = new Border();
        
                // The frame has a uniform 1-unit edge on all four sides. It uses BorderColor, not
                // the DegreeColor of the underlines.
                sBorder.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                sBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
       
                // BorderCurveRadius rounds the outer frame only. The inner rules come from the
                // helpers below.
                sBorder.CornerRadius = new CornerRadius(BorderCurveRadius);
                // Rules start at column 1, the boundary between the label and value columns.
                int startColumn = 1;
           
                // ri + 1 is the row count. With the 15 rows built above, ri is 14, so 15 is
                // passed.
                AddVerticalRules(ref gPanchang, 0, ri + 1 , startColumn);
                // startColumn + 1 is 2, the column count here. ri is passed as the last row index,
                // not the count.
                AddRangeRowRules(ref gPanchang, 0, startColumn + 1, ri);
                
                // Both helpers take the grid by ref, so whatever grid they leave in gPanchang is
                // the one that gets framed.
                sBorder.Child = gPanchang;
                // A WPF element can have only one parent. The grid therefore goes either into
                // sBorder or directly into tViewbox, never both.
                tViewbox.Child = sBorder;
            }
            else
            {
                // In underline mode there is no frame: the table goes straight into the Viewbox.
                tViewbox.Child = gPanchang;
            }
            // The frame is added to the page only after the table is complete. Nothing below
            // modifies it.
            BorderGrid.Children.Add(tViewbox);
            // Page gets one new child per call, so calling this method twice for the same page
            // adds two panels.
            Page.Children.Add(BorderGrid);
        }   
    }
}

/*
 * Lays out one printable page of horary results as WPF elements and appends it to the Page panel.
 * BuildHoraryLayout first derives font sizes from the page scale, writes the question and the
 * house and planet choices into GlobalFunction.ActiveSet, then runs
 * DallaRa.Horary.CallHoraryDetailed, passing scores, two percentages and eighteen code arrays by
 * ref and reading them back. Each code becomes text by indexing localized tables such as
 * HouseNames2, PlanetNames2, SignNames2 and HoraryTerms. The text goes into label, text and score
 * cells of a three-column grid whose row counter i grows one row at a time. The final i places the
 * footers and the rule lines, and then the grid is wrapped in a Border and a Viewbox.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Builds the printed horary result sheet and appends it to Page. W and H are the page
        /// size: they go to ComputeScale and, scaled by lp and HeightScale, size the table.
        /// The horary calculation runs inside this method through CallHoraryDetailed. As a side
        /// effect, the method stores the current question, houses and planets in
        /// GlobalFunction.ActiveSet. HouseSet and PlanetSet must be non-null and hold at
        /// least one entry each.
        /// </summary>
        void BuildHoraryLayout(double LeftM, double RightM, double TopM, double BottomM, double W, double H)
        {
            // Left, Right and Bottom keep the raw margin arguments, and In_Width and In_Height
            // keep the page size. The page size feeds ComputeScale and also sizes both the outer
            // grid and the table, multiplied by WidthScale and HeightScale.
            double Left = LeftM;
            double Right = RightM;
            double Bottom = BottomM;
            double In_Height = H;
            double In_Width = W;
            // BaseOffset is a member rather than a local, so it is set to zero here, before
            // ComputeScale runs, instead of keeping whatever value an earlier layout on this
            // control left in it.
            BaseOffset = 0;
            // The order matters. ScaleHorizontal, ScaleVertical, ScaleX and ScaleY are all read
            // after this call. Every font size, the three column widths and the scaled left and
            // top margins come from them, so moving any of those lines above this call would use
            // stale or default scale values.
            ComputeScale(In_Width, In_Height);
            double wLeft = ScaleHorizontal(Left);
            double wTop = ScaleVertical(TopM);
            double lr = ScaleX;
            // lr is ScaleX capped at ScaleY. Font sizes stop growing past ScaleY, while the column
            // widths below still scale with the uncapped ScaleX. Example: with ScaleX
            // 1.4 and ScaleY 1.2, fonts scale by 1.2 but the first column is 170 * 1.4 = 238 wide.
            if (ScaleX > ScaleY)
                lr = ScaleY;
            // Each font size is (base + Padding) * lr, truncated to int rather than rounded.
            // Example: BaseSize 10, Padding 2 and lr 1.3 give 12 * 1.3 = 15.6, stored as 15.
            // Further down, SmallFontSize2 sizes the value text, LabelFontSize the column-0
            // labels, CellFontSize the scores, HeaderFontSize the column headings and
            // TitleFontSize2 the title.
            SmallFontSize2 = (int)((BaseSize + Padding) * lr);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * lr);
            LabelFontSize = (int)((LabelFontBase + Padding) * lr);
            TitleFontSize2 = (int)((TitleFontBase + Padding) * lr);
            CellFontSize = (int)((ValueBaseSize + Padding) * lr);
            FooterFontSize = (int)((FooterFontBase + Padding) * lr);
            // AdjustedFontSize starts out equal to FooterFontSize. It is used only for the
            // percentage numbers in the two footer lines, while the words in those lines keep
            // FooterFontSize.
            AdjustedFontSize = (int)((FooterFontBase + Padding) * lr);
            // For ChartType 0 or 11 the percentage keeps the footer size. Every other chart type
            // takes three points off the base before scaling. Example: FooterFontBase 12, Padding
            // 0 and lr 1.0 give 12 for types 0 and 11 and 9 for any other type.
            if (ChartType != 0)
            {
                if (ChartType != 11)
                    AdjustedFontSize = (int)((FooterFontBase - 3 + Padding) * lr);
            }
            // Grid1 is the table. Each row added to it below is a default RowDefinition, which in
            // WPF is a one-star row, so Grid1.Height is shared equally among all the rows the
            // method ends up adding. The count is 17 rows plus four per house block and three per
            // planet block. Example: Height 1000 with three houses and two planets gives 35 rows
            // of about 28.6 units each.
            Grid Grid1 = new Grid();
            Grid1.Width = In_Width * WidthScale;
            Grid1.Height = In_Height * HeightScale;

            // The three columns are absolute widths of 170, 250 and 40 times ScaleX, 460 *
            // ScaleX in total. They do not follow Grid1.Width. They hold the label, the
            // finding text and the score. With ScaleX 1.5 the widths are 255, 375 and 60.
            ColumnDefinition COL = new ColumnDefinition();
            COL.Width = new GridLength(170 * ScaleX);
            Grid1.ColumnDefinitions.Add(COL);

            COL = new ColumnDefinition();
            COL.Width = new GridLength(250 * ScaleX);
            Grid1.ColumnDefinitions.Add(COL);

            COL = new ColumnDefinition();
            COL.Width = new GridLength(40 * ScaleX);
            Grid1.ColumnDefinitions.Add(COL);

            // i is the index of the newest row in Grid1. It starts at -1 so that the first
            // increment makes it 0. Each RowDefinitions.Add on Grid1 is followed by exactly one
            // i++, which keeps Grid.SetRow(tb, i) pointing at the row just added. Adding a row
            // without the increment, or the reverse, would shift every later cell.
            TextBlock tb;
            int i = -1;

            // HoraryPrintGrid is a one-row, one-column outer grid. It carries the page margins and
            // holds the Viewbox. The table reaches it only at the end of the method, as Grid1
            // inside Border B1 inside the Viewbox BarImage.
            Grid HoraryPrintGrid = new Grid();
            HoraryPrintGrid.RowDefinitions.Add(new RowDefinition());
            HoraryPrintGrid.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox BarImage = new Viewbox();
            // The left and top margins go through ScaleHorizontal and ScaleVertical. The right and
            // bottom margins are used as received.
            HoraryPrintGrid.Margin = new Thickness(wLeft, wTop, Right, Bottom);
            // The outer grid gets the same width and height as Grid1, W * WidthScale by H *
            // HeightScale, and stretches horizontally inside the page.
            HoraryPrintGrid.Width = In_Width * WidthScale;
            HoraryPrintGrid.Height = In_Height * HeightScale;
            HoraryPrintGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // The Viewbox takes the single cell of HoraryPrintGrid. It is only added to that
            // grid's children in the last lines, after the table inside it is complete.
            Grid.SetRow(BarImage, 0);
            Grid.SetColumn(BarImage, 0);
            BarImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its child to the space it gets without keeping
            // the aspect ratio. The whole table, text included, can therefore stretch unevenly if
            // the child's measured size and the Viewbox's size differ.
            BarImage.Stretch = System.Windows.Media.Stretch.Fill;

            // Rows 0 and 1 are made together for the title, which spans both. After these two
            // increments i is 1.
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            // Latitudes receives the split PrnHoraryStr resource. Its entries 0, 1 and 2 become
            // the three column headings further down, so the resource must split into at least
            // three parts.
            Latitudes = ChartData.SplitResourceText(LanguageResources.GetString("PrnHoraryStr"), ref LanguageResources);
            // Bottom_Text is the title text. It depends on ChartType and is shown across all three
            // columns.
            string Bottom_Text = GlobalFunction.GetTable_Header("Horary", ChartType, 0);
            // This call comes before any Fonts value is read in this method. The title block right
            // after it is the first to use Fonts.TitleFamily and Fonts.TitleStyle.
            ChartData.LoadFontSchemeWithCount();
            tb = new TextBlock();
            tb.FontSize = TitleFontSize2;
            tb.FontFamily = Fonts.TitleFamily;
            tb.FontWeight = GetFontWeight(Fonts.TitleStyle);
            tb.FontStyle = GetFontStyle(Fonts.TitleStyle);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // Spanning rows 0 and 1 and all three columns gives the title the full table width and
            // two row heights. It is centred both ways and drawn in HeaderColor.
            Grid.SetRow(tb, 0);
            Grid.SetRowSpan(tb, 2);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 3);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Text = Bottom_Text;
            Grid1.Children.Add(tb);

            // The question, houses and planets are written into GlobalFunction.ActiveSet before
            // the calculation call. The rows below read the house and planet selections back from
            // ActiveSet rather than from HouseSet and PlanetSet.
            GlobalFunction.ActiveSet.HoraryCategoryNo = CategoryNo;
            GlobalFunction.ActiveSet.HoraryQuestionNo = QuestionNo;
            GlobalFunction.ActiveSet.HoraryQuestion = Question;
            GlobalFunction.ActiveSet.HoraryHouse = null;
            GlobalFunction.ActiveSet.HoraryHouse = HouseSet;
            GlobalFunction.ActiveSet.HoraryPlanet = null;
            GlobalFunction.ActiveSet.HoraryPlanet = PlanetSet;

            // SpareNameListO and HoraryTerms are split from the DBHorary2 and DBHorary1 resources.
            // They are then indexed directly by codes the calculation returns. SpareNameListO[9]
            // is used as a fixed word between a house name and a second SpareNameListO entry, and
            // HoraryTerms[3] is the text printed for an empty planet list.
            SpareNameListO = ChartData.SplitResourceText(LanguageResources.GetString("DBHorary2"), ref LanguageResources);
            HoraryTerms = ChartData.SplitResourceText(LanguageResources.GetString("DBHorary1"), ref LanguageResources);
            // Each code array is allocated with nine entries and passed by ref. The rows below
            // read fixed slots of the Info arrays and walk each List array up to its first zero
            // entry, so the text depends on the call leaving the arrays in that shape.
            UInt16[] firstInfo = new UInt16[9];
            UInt16[] firstList1 = new UInt16[9];
            UInt16[] firstList2 = new UInt16[9];
            UInt16[] secondInfo = new UInt16[9];
            UInt16[] secondList = new UInt16[9];
            UInt16[] house1Info = new UInt16[9];
            UInt16[] house1List1 = new UInt16[9];
            UInt16[] house1List2 = new UInt16[9];
            UInt16[] house2Info = new UInt16[9];
            UInt16[] house2List1 = new UInt16[9];
            UInt16[] house2List2 = new UInt16[9];
            UInt16[] house3Info = new UInt16[9];
            UInt16[] house3List1 = new UInt16[9];
            UInt16[] house3List2 = new UInt16[9];
            UInt16[] planet1Info = new UInt16[9];
            UInt16[] planet1List = new UInt16[9];
            UInt16[] planet2Info = new UInt16[9];
            UInt16[] planet2List = new UInt16[9];
            // scores has 25 slots, one per score cell. Slots 0 to 3 go to the first block, 4 to 6
            // to the second, 7 to 10, 11 to 14 and 15 to 18 to the three house blocks, and 19 to
            // 21 and 22 to 24 to the two planet blocks. The slots are fixed, so a skipped block
            // leaves its slots unprinted without shifting later ones.
            double[] scores = new double[25];
            // q1 and q2 are read back from the call. They appear only in the two footer lines, as
            // percentages with two decimals.
            double q1 = 0, q2 = 0;
            DallaRa.Horary H1 = new DallaRa.Horary();
            string resultText = null;
            // The calculation runs here, after ActiveSet has been updated, and ChartType is passed
            // through. Every value printed after this line comes from its by-ref outputs, except
            // the question, house and planet selections, which are read back from ActiveSet.
            H1.CallHoraryDetailed(ref q1, ref q2, ref scores, ref firstInfo, ref firstList1, ref firstList2, ref secondInfo, ref secondList, ref house1Info, ref house1List1, ref house1List2, ref house2Info, ref house2List1, ref house2List2, ref house3Info, ref house3List1, ref house3List2, ref planet1Info, ref planet1List, ref planet2Info, ref planet2List, ref resultText, ChartType);
            // i2 is a byte counter shared by every list loop below. It is cast to int for each
            // array index, and its largest value in any loop is 8.
            byte i2;
            string str2 = "";
            // HeaderTexts holds the split lHoraryResult resource. Entries 0 to 14 are used below
            // as row labels and footer words, so the resource must split into at least fifteen
            // parts.
            HeaderTexts = ChartData.SplitResourceText(LanguageResources.GetString("lHoraryResult"), ref LanguageResources);
            // Row 2 holds the question. Rows 2 to 4 have no score, so their value cell spans
            // columns 1 and 2, while the label stays in column 0 in the label family, style and
            // DegreeColor.
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            // LeftMargin is a member of the control, not the LeftM argument. It gives every
            // left-aligned label, value and score cell the same indent.
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);

            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[0];
            Grid1.Children.Add(tb);

            // Value cells use the value family and style, SmallFontSize2 and TextColor. This
            // separates them from the DegreeColor labels in column 0.
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            Grid.SetColumnSpan(tb, 2);
            // Each column-1 text cell in the sheet begins with LineSeparator and a space. Here the
            // text is the question as stored in ActiveSet a few lines above.
            tb.Text = LineSeparator + " " + GlobalFunction.ActiveSet.HoraryQuestion;
            Grid1.Children.Add(tb);

            // Row 3 lists the chosen houses under HeaderTexts[1].
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[1];
            Grid1.Children.Add(tb);
            str2 = "";
            // Up to three house numbers are joined. A zero slot or a slot beyond the array's
            // length is skipped. House numbers are 1-based, so value v prints HouseNames2[v - 1].
            // Example: {4, 10, 1} gives HouseNames2[3], separatorText, a space, HouseNames2[9],
            // separatorText, a space and HouseNames2[0].
            for (i2 = 0; i2 < 3; i2++)
                if (GlobalFunction.ActiveSet.HoraryHouse.Length > (int)i2 && GlobalFunction.ActiveSet.HoraryHouse[(int)i2] != 0)
                {
                    str2 = str2 + HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[(int)i2] - 1];
                    // The separator test checks the array's length rather than the next slot's
                    // value. Entries 0 and 1 get separatorText and a space only when HoraryHouse
                    // has more than two slots.
                    if ((int)i2 < 2 && GlobalFunction.ActiveSet.HoraryHouse.Length > 2)
                    {
                        str2 = str2 + separatorText + " ";
                    }
                }
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            Grid.SetColumnSpan(tb, 2);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);

            // Row 4 lists the chosen planets under HeaderTexts[2].
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[2];
            Grid1.Children.Add(tb);
            str2 = "";
            // Up to two planets are joined. Unlike house numbers, planet codes index PlanetNames2
            // directly, and zero means no planet. Example: {3, 6} gives PlanetNames2[3],
            // separatorText, a space and PlanetNames2[6].
            for (i2 = 0; i2 < 2; i2++)
                if (GlobalFunction.ActiveSet.HoraryPlanet.Length > (int)i2 && GlobalFunction.ActiveSet.HoraryPlanet[(int)i2] != 0)
                {
                    str2 += PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[(int)i2]];
                    if ((int)i2 < 1)
                    {
                        str2 = str2 + separatorText + " ";
                    }
                }
            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            Grid.SetColumnSpan(tb, 2);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);
            // Rows 5 and 6 are added together for the column headings, which leaves i at 6. The
            // headings are placed at i - 1 with a row span of 2, so they cover rows 5 and 6.
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            int c1;
            // Three heading cells are made from Latitudes[0], [1] and [2] in HeaderColor and the
            // header font. They head the label, text and score columns.
            for (c1 = 0; c1 < 3; c1++)
            {
                tb = new TextBlock();
                tb.FontSize = HeaderFontSize;
                tb.FontFamily = Fonts.HeaderFamily;
                tb.FontWeight = GetFontWeight(Fonts.HeaderStyle);
                tb.FontStyle = GetFontStyle(Fonts.HeaderStyle);
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(tb, i - 1);
                // The first two headings sit left-aligned in columns 0 and 1. The third spans
                // columns 1 and 2 but is right-aligned, which puts it at the right edge of the
                // narrow score column.
                if (c1 < 2)
                {
                    Grid.SetColumn(tb, c1);
                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    tb.Margin = new Thickness(LeftMargin, 0, 0, 0);

                }
                else
                {
                    tb.Margin = new Thickness(0, 0, RightMargin, 0);
                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    Grid.SetColumn(tb, 1);
                    Grid.SetColumnSpan(tb, 2);
                }
                Grid.SetRowSpan(tb, 2);
                tb.Text = Latitudes[c1];
                // This margin replaces the one set in either branch above. All three headings end
                // up with 2 units above and below and no side margin.
                tb.Margin = new Thickness(0, 2, 0, 2);
                Grid1.Children.Add(tb);
            }
            // Row 7 is the first finding row. Its label is HeaderTexts[3], its text is built from
            // firstInfo and its score is scores[0]. From here on each finding row has three cells:
            // label in column 0, text in column 1 only, and score in column 2.
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[3];
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            // tbr refers to the same TextBlock as tb, not a copy, so setting tbr.Text sets the
            // text of the cell added on the next line.
            TextBlock tbr = tb;
            // firstInfo[0] indexes SignNames2, firstInfo[1] is printed as a plain number and
            // firstInfo[2] indexes HoraryTerms. Example: {2, 14, 5, ...} prints LineSeparator,
            // SignNames2[2], Separator, 14 and HoraryTerms[5], each separated by a space.
            tbr.Text = LineSeparator + " " + SignNames2[(int)firstInfo[0]] + " " + Separator + " " + firstInfo[1].ToString() + " " + HoraryTerms[(int)firstInfo[2]];
            Grid1.Children.Add(tb);

            // Score cells use the number family with the value style, CellFontSize and TextColor,
            // in column 2.
            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.NumberFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 2);
            // Scores print with two decimals in the current culture. Example: 3.456 shows as 3.46
            // and 7 as 7.00.
            tb.Text = string.Format("{0:F2}", scores[0]);
            Grid1.Children.Add(tb);

            str2 = "";
            // firstList1 is read as a zero-terminated list of planet codes. If its first entry is
            // zero, the text is HoraryTerms[3]. Otherwise names are appended until the next entry
            // is zero. Example: {5, 2, 0, ...} gives PlanetNames2[5], separatorText,
            // PlanetNames2[2]. This list and firstList2 join names with separatorText alone, with
            // no space after it.
            for (i2 = 0; i2 < 9; i2++)
            {

                if (i2 == 0 && firstList1[(int)i2] == 0)
                {
                    if (str2 == "")
                        str2 += HoraryTerms[3];
                    else
                        str2 = str2 + " " + HoraryTerms[3];
                    break;
                }
                str2 = str2 + PlanetNames2[(int)firstList1[(int)i2]];
                // Checking one slot ahead decides whether a separator is needed, so no separator
                // follows the last name in the list.
                if (firstList1[(int)i2 + 1] == 0)
                    break;
                str2 = str2 + separatorText;
            }

            // Row 8 shows the firstList1 names under HeaderTexts[4], with scores[1].
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[4];
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.NumberFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 2);
            tb.Text = string.Format("{0:F2}", scores[1]);
            Grid1.Children.Add(tb);
            str2 = "";
            // The literal English word "In " is added only for chart types 0, 4, 5, 6, 11 and 12.
            // Other types get the house text without it.
            if (ChartType == 0 || ChartType == 4 || ChartType == 6 || ChartType == 5 || ChartType == 11 || ChartType == 12)
                str2 += "In ";
            // firstInfo[3] is a 1-based house number and firstInfo[4] indexes SpareNameListO.
            // Example: with 7 and 2 and chart type 0, the text is "In ", HouseNames2[6], a space,
            // SpareNameListO[9], a space and SpareNameListO[2].
            str2 += HouseNames2[firstInfo[3] - 1];
            str2 = str2 + " " + SpareNameListO[9];
            str2 = str2 + " " + SpareNameListO[(int)firstInfo[4]];
            // Row 9 shows that house text under HeaderTexts[5], with scores[2].
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[5];
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.NumberFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 2);
            tb.Text = string.Format("{0:F2}", scores[2]);
            Grid1.Children.Add(tb);
            str2 = "";
            // firstList2 is turned into text by the same zero-terminated walk as firstList1, with
            // HoraryTerms[3] when it is empty and no space after each separator.
            for (i2 = 0; i2 < 9; i2++)
            {

                if (i2 == 0 && firstList2[(int)i2] == 0)
                {
                    if (str2 == "")
                        str2 += HoraryTerms[3];
                    else
                        str2 = str2 + " " + HoraryTerms[3];
                    break;
                }
                str2 = str2 + PlanetNames2[(int)firstList2[(int)i2]];
                if (firstList2[(int)i2 + 1] == 0)
                    break;
                str2 = str2 + separatorText;
            }
            // Row 10 is the last row of the first block. Its label joins HeaderTexts[6] and
            // HeaderTexts[7] with a space, and its score is scores[3].
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[6] + " " + HeaderTexts[7];
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.NumberFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 2);
            tb.Text = string.Format("{0:F2}", scores[3]);
            Grid1.Children.Add(tb);
            str2 = "";
            // Row 11 starts the second block, built from secondInfo. secondInfo[0] indexes
            // NakshatraNames3 rather than SignNames2, secondInfo[1] prints as a number and
            // secondInfo[2] indexes HoraryTerms.
            str2 = str2 + NakshatraNames3[(int)secondInfo[0]] + " " + Separator + " " + secondInfo[1] + " " + HoraryTerms[(int)secondInfo[2]];
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            // HeaderTexts[8] labels all three rows of this block, rows 11, 12 and 13, whose scores
            // are slots 4, 5 and 6.
            tb.Text = HeaderTexts[8];
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.NumberFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 2);
            tb.Text = string.Format("{0:F2}", scores[4]);
            Grid1.Children.Add(tb);
            str2 = "";
            if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
                str2 += "In ";
            // secondInfo[3] and secondInfo[4] give the house text in the same form as firstInfo[3]
            // and firstInfo[4], and the same chart types get the "In " prefix. Example: 1 and 3
            // give HouseNames2[0], SpareNameListO[9] and SpareNameListO[3].
            str2 = str2 + HouseNames2[secondInfo[3] - 1] + " " + SpareNameListO[9] + " " + SpareNameListO[(int)secondInfo[4]];
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[8];
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.NumberFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 2);
            tb.Text = string.Format("{0:F2}", scores[5]);
            Grid1.Children.Add(tb);
            str2 = "";
            // secondList is the only list in the second block. From here on, list names are joined
            // by separatorText followed by a space. Example: {1, 9, 0, ...} gives PlanetNames2[1],
            // separatorText, a space and PlanetNames2[9].
            for (i2 = 0; i2 < 9; i2++)
            {

                if (i2 == 0 && secondList[(int)i2] == 0)
                {
                    if (str2 == "")
                        str2 += HoraryTerms[3];
                    else
                        str2 = str2 + " " + HoraryTerms[3];
                    break;
                }
                str2 = str2 + PlanetNames2[(int)secondList[(int)i2]];
                if (secondList[(int)i2 + 1] == 0)
                    break;
                str2 = str2 + separatorText + " ";
            }
            // Row 13 ends the fixed part of the table. With no houses or planets chosen, i stays
            // 13 until the footer rows are added.
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.LabelFamily;
            tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
            tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            tb.Text = HeaderTexts[8];
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 1);
            tb.Text = LineSeparator + " " + str2;
            Grid1.Children.Add(tb);

            tb = new TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.NumberFamily;
            tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
            tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 2);
            tb.Text = string.Format("{0:F2}", scores[6]);
            Grid1.Children.Add(tb);

            // A four-row house block follows for each non-zero house slot. The first slot is read
            // without a length check, and the second and third are guarded by Length. With no
            // house blocks before it, this block takes rows 14 to 17, and its scores are slots 7
            // to 10.
            if (GlobalFunction.ActiveSet.HoraryHouse[0] != 0)
            {
                // house1Info[0] indexes HoraryTerms for the block's first row.
                str2 = HoraryTerms[(int)house1Info[0]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                // House numbers stay 1-based in labels too. With house 4 in the first slot, this
                // label is HouseNames2[3], a space and HeaderTexts[9].
                tb.Text = HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[0] - 1] + " " + HeaderTexts[9];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[7]);
                Grid1.Children.Add(tb);
                // house1List1 fills the block's second row by the zero-terminated walk. An empty
                // list prints HoraryTerms[3], and the score is scores[8].
                str2 = "";
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && house1List1[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)house1List1[(int)i2]];
                    if (house1List1[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }

                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                // The second row of each house block reuses HeaderTexts[4], the same label as row
                // 8.
                tb.Text = HeaderTexts[4];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[8]);
                Grid1.Children.Add(tb);
                str2 = "";
                if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
                    str2 += "In ";
                // In a house block's Info array the house is in slots 1 and 2, not in slots 3 and
                // 4 as in firstInfo. house1Info[1] is the 1-based house number and house1Info[2]
                // the SpareNameListO index, with the same "In " prefix rule.
                str2 = str2 + HouseNames2[house1Info[1] - 1] + " " + SpareNameListO[9] + " " + SpareNameListO[(int)house1Info[2]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                // HeaderTexts[10] labels the third row, whose score is scores[9].
                tb.Text = HeaderTexts[10];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[9]);
                Grid1.Children.Add(tb);
                // house1List2 fills the fourth row under HeaderTexts[10] and HeaderTexts[7], with
                // scores[10].
                str2 = "";
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && house1List2[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)house1List2[(int)i2]];
                    if (house1List2[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = HeaderTexts[10] + " " + HeaderTexts[7];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[10]);
                Grid1.Children.Add(tb);
            }
            // The second house block appears only when HoraryHouse has a second slot and that slot
            // is non-zero. Rows continue from whatever i the earlier blocks left, so after the
            // first house block it takes rows 18 to 21, or rows 14 to 17 if the first slot was
            // zero.
            if (GlobalFunction.ActiveSet.HoraryHouse.Length > 1 && GlobalFunction.ActiveSet.HoraryHouse[1] != 0)
            {
                // house2Info, house2List1 and house2List2 are used in the same slots as the first
                // house block's arrays, with scores 11 to 14.
                str2 = HoraryTerms[(int)house2Info[0]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                // The label uses the second house slot, so house 10 there prints HouseNames2[9]
                // followed by HeaderTexts[9].
                tb.Text = HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[1] - 1] + " " + HeaderTexts[9];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[11]);
                Grid1.Children.Add(tb);
                str2 = "";
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && house2List1[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)house2List1[(int)i2]];
                    if (house2List1[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }

                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = HeaderTexts[4];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[12]);
                Grid1.Children.Add(tb);
                str2 = "";
                if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
                    str2 += "In ";
                // house2Info[1] is the 1-based house and house2Info[2] the SpareNameListO index
                // for this block's third row, scored by scores[13].
                str2 = str2 + HouseNames2[house2Info[1] - 1] + " " + SpareNameListO[9] + " " + SpareNameListO[(int)house2Info[2]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = HeaderTexts[10];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[13]);
                Grid1.Children.Add(tb);
                // house2List2 gives the second block's fourth row and scores[14].
                str2 = "";
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && house2List2[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)house2List2[(int)i2]];
                    if (house2List2[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }

                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = HeaderTexts[10] + " " + HeaderTexts[7];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[14]);
                Grid1.Children.Add(tb);
            }
            // The third house block needs a third non-zero slot and uses house3Info, house3List1,
            // house3List2 and scores 15 to 18. With all three house blocks present, it fills rows
            // 22 to 25.
            if (GlobalFunction.ActiveSet.HoraryHouse.Length > 2 && GlobalFunction.ActiveSet.HoraryHouse[2] != 0)
            {
                str2 = HoraryTerms[(int)house3Info[0]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                // The label reads the third house slot, 1-based like the others.
                tb.Text = HouseNames2[GlobalFunction.ActiveSet.HoraryHouse[2] - 1] + " " + HeaderTexts[9];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[15]);
                Grid1.Children.Add(tb);
                str2 = "";
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && house3List1[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)house3List1[(int)i2]];
                    if (house3List1[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }

                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = HeaderTexts[4];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[16]);
                Grid1.Children.Add(tb);
                str2 = "";
                if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
                    str2 += "In ";
                // house3Info[1] and house3Info[2] give the house text for the third row of this
                // block, scored by scores[17].
                str2 = str2 + HouseNames2[house3Info[1] - 1] + " " + SpareNameListO[9] + " " + SpareNameListO[(int)house3Info[2]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = HeaderTexts[10];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[17]);
                Grid1.Children.Add(tb);
                // house3List2 gives the fourth row and scores[18]. An empty list prints
                // HoraryTerms[3].
                str2 = "";
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && house3List2[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)house3List2[(int)i2]];
                    if (house3List2[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }

                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = HeaderTexts[10] + " " + HeaderTexts[7];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[18]);
                Grid1.Children.Add(tb);
            }
            // A planet block has three rows rather than four: status, house and one list. The
            // first planet slot is read without a length check. Its code indexes PlanetNames2
            // directly in each label, and its scores are slots 19, 20 and 21.
            if (GlobalFunction.ActiveSet.HoraryPlanet[0] != 0)
            {
                // planet1Info[0] indexes HoraryTerms for the first row.
                str2 = HoraryTerms[(int)planet1Info[0]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                // Example: planet code 3 labels the rows PlanetNames2[3] + HeaderTexts[11], then
                // PlanetNames2[3] alone, then PlanetNames2[3] + HeaderTexts[7].
                tb.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[0]] + " " + HeaderTexts[11];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[19]);
                Grid1.Children.Add(tb);
                str2 = "";
                if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
                    str2 += "In ";
                // planet1Info[1] and planet1Info[2] give the house text just as a house block's
                // Info[1] and Info[2] do, including the "In " prefix for the same chart types.
                str2 = str2 + HouseNames2[planet1Info[1] - 1] + " " + SpareNameListO[9] + " " + SpareNameListO[(int)planet1Info[2]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                // The middle row's label is the planet name alone, with no HeaderTexts suffix.
                tb.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[0]];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[20]);
                Grid1.Children.Add(tb);
                str2 = "";
                // planet1List is the block's only list, walked up to its first zero. It prints
                // HoraryTerms[3] when empty, and its score is scores[21].
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && planet1List[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)planet1List[(int)i2]];
                    if (planet1List[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }

                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[0]] + " " + HeaderTexts[7];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[21]);
                Grid1.Children.Add(tb);
            }
            // The second planet block needs a second non-zero slot and uses planet2Info,
            // planet2List and scores 22 to 24. Example with one house and both planets: the house
            // block takes rows 14 to 17, the first planet block 18 to 20 and this block 21 to 23.
            if (GlobalFunction.ActiveSet.HoraryPlanet.Length > 1 && GlobalFunction.ActiveSet.HoraryPlanet[1] != 0)
            {
                // planet2Info[0] indexes HoraryTerms, as planet1Info[0] does for the first planet.
                str2 = HoraryTerms[(int)planet2Info[0]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[1]] + " " + HeaderTexts[11];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[22]);
                Grid1.Children.Add(tb);
                str2 = "";
                if (ChartType == 0 || ChartType == 4 || ChartType == 5 || ChartType == 6 || ChartType == 11 || ChartType == 12)
                    str2 += "In ";
                // planet2Info[1] is the 1-based house number and planet2Info[2] the SpareNameListO
                // index for the second row, scored by scores[23].
                str2 = str2 + HouseNames2[planet2Info[1] - 1] + " " + SpareNameListO[9] + " " + SpareNameListO[(int)planet2Info[2]];
                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[1]];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[23]);
                Grid1.Children.Add(tb);
                str2 = "";
                // planet2List gives the last finding row and scores[24]. It is the last use of the
                // calculation's arrays.
                for (i2 = 0; i2 < 9; i2++)
                {

                    if (i2 == 0 && planet2List[(int)i2] == 0)
                    {
                        if (str2 == "")
                            str2 += HoraryTerms[3];
                        else
                            str2 = str2 + " " + HoraryTerms[3];
                        break;
                    }
                    str2 = str2 + PlanetNames2[(int)planet2List[(int)i2]];
                    if (planet2List[(int)i2 + 1] == 0)
                        break;
                    str2 = str2 + separatorText + " ";
                }

                Grid1.RowDefinitions.Add(new RowDefinition());
                i++;
                tb = new TextBlock();
                tb.FontSize = LabelFontSize;
                tb.FontFamily = Fonts.LabelFamily;
                tb.FontWeight = GetFontWeight(Fonts.LabelStyle);
                tb.FontStyle = GetFontStyle(Fonts.LabelStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 0);
                tb.Text = PlanetNames2[(int)GlobalFunction.ActiveSet.HoraryPlanet[1]] + " " + HeaderTexts[7];
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = SmallFontSize2;
                tb.FontFamily = Fonts.ValueFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 1);
                tb.Text = LineSeparator + " " + str2;
                Grid1.Children.Add(tb);

                tb = new TextBlock();
                tb.FontSize = CellFontSize;
                tb.FontFamily = Fonts.NumberFamily;
                tb.FontWeight = GetFontWeight(Fonts.ValueStyle);
                tb.FontStyle = GetFontStyle(Fonts.ValueStyle);
                tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tb.Margin = new Thickness(LeftMargin, 0, 0, 0);
                tb.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                Grid.SetRow(tb, i);
                Grid.SetColumn(tb, 2);
                tb.Text = string.Format("{0:F2}", scores[24]);
                Grid1.Children.Add(tb);
            }
            // Two rows are added before the first footer line, so one empty row separates it from
            // the last finding. With no houses or planets, i goes from 13 to 15, and the footer
            // sits in row 15 with row 14 empty.
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            // The footer TextBlock spans all three columns and is centred. Its text is made of two
            // Runs, so the words and the number can use different font families and sizes in one
            // line.
            tb = new TextBlock();
            tb.FontWeight = GetFontWeight(Fonts.FooterStyle);
            tb.FontStyle = GetFontStyle(Fonts.FooterStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 3);

            System.Windows.Documents.Run run3 = new System.Windows.Documents.Run();
            run3.FontFamily = Fonts.FooterFamily;
            // The words come from HeaderTexts[12] and HeaderTexts[13] in the footer family at
            // FooterFontSize.
            run3.Text = HeaderTexts[12] + " " + HeaderTexts[13];
            run3.FontSize = FooterFontSize;
            run3.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tb.Inlines.Add(run3);
            run3 = new System.Windows.Documents.Run();
            run3.FontFamily = Fonts.NumberFamily;
            // q1 is printed with two decimals and a percent sign, in the number family at
            // AdjustedFontSize. Example: q1 = 62.5 prints as ": 62.50%".
            run3.Text = ": " + String.Format("{0:F2}", q1) + "%";
            run3.FontSize = AdjustedFontSize;
            run3.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tb.Inlines.Add(run3);
            Grid1.Children.Add(tb);

            // The second footer line goes one row lower. It pairs HeaderTexts[12] with
            // HeaderTexts[14] and prints q2 the same way. After this, i is the last row index, 16
            // when no houses or planets are chosen, and Grid1 has i + 1 rows.
            Grid1.RowDefinitions.Add(new RowDefinition());
            i++;
            tb = new TextBlock();
            tb.FontWeight = GetFontWeight(Fonts.FooterStyle);
            tb.FontStyle = GetFontStyle(Fonts.FooterStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            Grid.SetRow(tb, i);
            Grid.SetColumn(tb, 0);
            Grid.SetColumnSpan(tb, 3);
            run3 = new System.Windows.Documents.Run();
            run3.FontFamily = Fonts.FooterFamily;
            run3.Text = HeaderTexts[12] + " " + HeaderTexts[14];
            run3.FontSize = FooterFontSize;
            run3.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tb.Inlines.Add(run3);
            run3 = new System.Windows.Documents.Run();
            run3.FontFamily = Fonts.NumberFamily;
            run3.Text = ": " + String.Format("{0:F2}", q2) + "%";
            run3.FontSize = AdjustedFontSize;
            run3.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tb.Inlines.Add(run3);
            Grid1.Children.Add(tb);
            // B1 always wraps Grid1. Only when ImageBorder is set does it get a one-unit outline
            // in BorderColor and corners rounded by ImageBorderRadius.
            Border B1 = new Border();

            if (ImageBorder)
            {
                B1.BorderThickness = new Thickness(1, 1, 1, 1);
                B1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                B1.CornerRadius = new CornerRadius(ImageBorderRadius);
            }
            // row = 2 is the first row below the title. size lists rows 1, 4 and 6 (the last title
            // row, the planet row and the second heading row), then i - 2 and i - 1 (the empty
            // spacer and the first footer row). With i = 16 the list is 1, 4, 6, 14, 15.
            int row = 2;
            int[] size = { 1, 4, 6, 0, 0 };
            size[3] = i - 2;
            size[4] = i - 1;
            // AddRowRules receives that five-entry list, row + 1 = 3 and the count 5, which
            // matches the list's length.
            AddRowRules(ref Grid1, size, row + 1, 5);
            // Column 2 is the score column, and sized holds a single entry, 0.
            int col = 2;
            int[] sized = { 0 };
            AddVerticalRulesAt(ref Grid1, col, sized, 3);
            // AddVerticalRules gets 5, i - 1 and row. With i = 16 those are 5, 15 and 2, so its
            // arguments shift as house and planet blocks add rows.
            AddVerticalRules(ref Grid1, 5, i - 1, row);
            // Both AddRangeRowRules calls pass row + 1 = 3. The first also gets rows 2 and 4, the
            // question and planet rows. The second gets row 7 and i - 2, the first finding row and
            // the spacer row, so that bound moves with the number of house and planet blocks.
            AddRangeRowRules(ref Grid1, 2, row + 1, 4);
            AddRangeRowRules(ref Grid1, 7, row + 1, i - 2);
            // The nesting is Grid1 into B1, B1 into the Viewbox and the Viewbox into
            // HoraryPrintGrid. Each call to this method appends another such grid to Page instead
            // of replacing one added earlier.
            B1.Child = Grid1;
            BarImage.Child = B1;
            HoraryPrintGrid.Children.Add(BarImage);
            Page.Children.Add(HoraryPrintGrid);
        }
    }
}

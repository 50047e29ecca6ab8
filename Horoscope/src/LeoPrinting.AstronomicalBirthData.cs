/*
 * Builds a birth-details panel: a two-column WPF grid with one row per item, a localized label on
 * the left and a value on the right, filled from LCGlb.ActiveSet, the Astronomy routines and
 * language resources. BuildDetailsPanel first works out scale factors and writes three font-size
 * fields, then computes the day values, three name indices and the label array, then appends
 * sixteen label/value rows in a fixed order. The NoLine_ field chooses between a short rule after
 * each label and a rounded frame with grid rules. The finished grid goes into a Viewbox inside a
 * positioned outer grid, which is appended to Page.Children on every call.
 */
using System.Text;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using DallaRa;

using LCGlb = DallaRa.GlobalFunction;
using SD = System.Drawing;
using SDM = System.Drawing.Imaging;
using WM = System.Windows.Media;

using OS = System.Linq;
using WF = System.Windows.Forms;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl 
    {
        /// <summary>
        /// left and top pass through ScaleHorizontal and ScaleVertical before becoming the outer
        /// margin, while right and bottom go into that margin as given. s and s2 go to ComputeScale
        /// and also set the panel's size, multiplied by ScaleX and HeightScale. The method returns
        /// nothing; its lasting effects are BaseOffset set to zero, the three font-size fields it
        /// writes, and the new element added to Page.
        /// </summary>
        private void BuildDetailsPanel(double left, double right, double top, double bottom, double s, double s2)
        {
            // These copies keep the raw arguments. Only unscaledLeft later passes through a
            // scaling helper, and top is scaled straight from the parameter, so rightMargin and
            // bottomMargin reach the outer grid's Margin unchanged.
            double unscaledLeft = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // BaseOffset is cleared before ComputeScale and the margin helpers run, so they see a
            // zero offset on every call.
            BaseOffset = 0;
            // Every width, height and font size below reads ScaleX, ScaleY or HeightScale after
            // this call, so any values ComputeScale sets are in place before the margin helpers
            // and the sizing code use them.
            ComputeScale(s, s2);
            double Page_Marging_Left = ScaleHorizontal(unscaledLeft);
            double Page_Marging_Top = ScaleVertical(top);

            // Font scale is the smaller of ScaleX and ScaleY, so text keeps its proportions when the
            // page is stretched more one way than the other. For example, ScaleX 1.2 and ScaleY 0.9
            // give fontScale = 0.9.
            double fontScale = ScaleX;
            if (ScaleX > ScaleY)//to prevent un-proportionate resizing
            {
                fontScale = ScaleY;
            }
            // All three sizes are cast to int, so fractions are dropped: a base plus Padding of 11
            // at fontScale 0.9 gives 9.9, stored as 9. LabelFontSize sizes the left-hand labels,
            // CellFontSize the colon and value runs, and SmallFontSize2 the suffix and name runs.
            // They are fields, so they keep these values after the method returns.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);
            // One CalculationHelpers instance serves every FormatSignedHms and
            // FormatHourMinuteSecondRound call below. Each writes its text into LCNm through an
            // out parameter, replacing the previous row's text. FloorRemainder is called on the
            // type, not on this instance.
            CalculationHelpers LTOut = new CalculationHelpers();

            // The local names do not set the colours: BlackColour takes the palette's
            // TextLabelForeground, LightGray its EntryForeground and BlueColour its RuleLineColor.
            // BlackColour is used for labels, colons and the inline rules, LightGray for values
            // and suffixes, and BlueColour only for the outer frame.
            Color BlackColour = GlobalState.Palette.TextLabelForeground;
            Color LightGray = GlobalState.Palette.EntryForeground;
            Color BlueColour = GlobalState.Palette.RuleLineColor;

            // Column widths, in unscaled units, for the label and value columns. Both are
            // multiplied by ScaleX, not by the font scale fontScale.
            const double upar = 125d;
            const double lpar = 135d;
            double fncr;
            // All four day values come from the same LCGlb.ActiveSet.DayNum and are computed
            // before any layout. fncr2 and fncr3 are later formatted directly. fncr4 is their
            // difference after both pass through Astronomy.TimeNum, so it is negative when the
            // SunSet value converts to less than the SunRise value. For example, 18.5 and 6.25
            // give 12.25.
            double fncr1 = Astronomy.EquTime(LCGlb.ActiveSet.DayNum);
            double fncr2 = Astronomy.SunRise(LCGlb.ActiveSet.DayNum);
            double fncr3 = Astronomy.SunSet(LCGlb.ActiveSet.DayNum);
            double fncr4 = Astronomy.TimeNum(fncr3) - Astronomy.TimeNum(fncr2);
            TmType FncrNow;

            // fncr here is PlanetDegree[1] plus Dayan, reduced to one turn of 360. If
            // FloorRemainder returns the remainder in [0, 360), then 350 plus 20 gives 370, which
            // reduces to 10. This value feeds only the three indices below. fncr is overwritten
            // later with a within-30 value for the last two rows.
            fncr = CalculationHelpers.FloorRemainder(LCGlb.ActiveSet.PlanetDegree[1] + LCGlb.ActiveSet.Dayan, 360D);
            short FLone, FLtwo, FSLone;

            // The casts to short truncate, turning each quotient into a 1-based index. FLone and
            // FLtwo fall in 1..2 and FSLone in 1..6 while their dividends stay in [0, 360). FLone
            // and FSLone shift fncr by 90 first. With fncr = 100: FLone = 190/180 + 1 = 2.05,
            // giving 2; FLtwo = 100/180 + 1 = 1.55, giving 1; FSLone = 190/60 + 1 = 4.16, giving
            // 4. Each is reduced by 1 when it indexes AyanNames, HemisphereNames and SeasonNames.
            FLone = (short)(CalculationHelpers.FloorRemainder(fncr + 90, 360D) / 180D + 1D);
            FLtwo = (short)((fncr) / 180D + 1D);
            FSLone = (short)(CalculationHelpers.FloorRemainder(fncr + 90, 360D) / 60D + 1D);


            // LCNm is shared by every value row. It is rewritten by assignment or by an out
            // parameter before that row's value Run copies it into Text, so a row must set it
            // before building its Run.
            string LCNm = "";
            string[] LArr;


            // Seventeen localized pieces are joined with GlobalState.SegmentSeparator and expanded
            // once more into LArr. When the expansion splits at that separator, this order fixes
            // each LArr index: 0 to 4 come from lBirthDetails 7 to 11, 5 to 8 from lSeasons 0 to
            // 3, 9 to 12 from lSeasons 6 to 9, 13 and 14 from PrnBirthDetailStr 6 and 7, 15 from
            // PrnBalanceDashaStr 0, and 16 from PrnBirthDetailStr 10. LanguageResources is passed
            // by ref on every call, so the callee may replace it between calls.
            LArr = GlobalState.ExpandTemplateSegments(
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[3] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[6] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[7] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[8] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lSeasons"), ref LanguageResources)[9] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[6] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[7] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBalanceDashaStr"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[10], ref LanguageResources);
            // IDGrid holds all label/value rows. Its explicit width and height give it a fixed
            // natural size, which the Viewbox built below then stretches to the outer cell. The
            // sizes set here therefore fix proportions inside the panel rather than final on-page
            // sizes.
            Grid IDGrid = new Grid();
            IDGrid.Width = s * ScaleX;
            IDGrid.Height = s2 * HeightScale;

            // Column 0 holds labels and column 1 holds values. Together they are 260 * ScaleX
            // wide; for ScaleX = 1.2 that is 150 and 162. Both are fixed pixel lengths, not star
            // sizes, so they do not grow or shrink with IDGrid's width of s * ScaleX.
            ColumnDefinition IDGrid_Col = new ColumnDefinition();
            IDGrid_Col.Width = new GridLength(upar * ScaleX);
            IDGrid.ColumnDefinitions.Add(IDGrid_Col);
            IDGrid_Col = new ColumnDefinition();
            IDGrid_Col.Width = new GridLength(lpar * ScaleX);
            IDGrid.ColumnDefinitions.Add(IDGrid_Col);
            // This is the index of the row being filled. It starts at -1 and is raised right after
            // each RowDefinitions.Add, so it always equals the newest row's index. After the
            // sixteenth row it is 15, and the frame code passes 15 + 1 where it needs the row
            // count.
            int IDGrid_ChildInEachColumn = -1;

            // ModuloLabel_Grid is a single-cell outer container. It carries the page position
            // through its Margin, and its one cell holds the Viewbox.
            Grid ModuloLabel_Grid = new Grid();
            ModuloLabel_Grid.RowDefinitions.Add(new RowDefinition());
            ModuloLabel_Grid.ColumnDefinitions.Add(new ColumnDefinition());
            // The Viewbox is created here and placed in row 0, column 0 of the outer grid. It gets
            // its child only at the end, once NoLine_ has chosen between the bare IDGrid and the
            // framed border.
            Viewbox datagridviewbox = new Viewbox();

            // The left and top values come from the scaling helpers, while rightMargin and
            // bottomMargin are the raw arguments. The outer grid gets the same s * ScaleX by s2 *
            // HeightScale size as IDGrid, and the margin lies outside that size.
            ModuloLabel_Grid.Margin = new Thickness(Page_Marging_Left, Page_Marging_Top, rightMargin, bottomMargin);
            ModuloLabel_Grid.Width = s * ScaleX;
            ModuloLabel_Grid.Height = s2 * HeightScale;
            ModuloLabel_Grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(datagridviewbox, 0);
            Grid.SetColumn(datagridviewbox, 0);
            datagridviewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale its child separately in each direction to fill
            // the cell, so IDGrid's aspect ratio is not kept. For example, a cell twice as wide as
            // IDGrid's natural size but equally tall doubles only the horizontal size of text and
            // rules.
            datagridviewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Each row follows the same pattern: add a RowDefinition, raise the row index, add a
            // label TextBlock in column 0, then a value TextBlock in column 1. A default
            // RowDefinition is one star high, so all rows share IDGrid's height equally; with s2 *
            // HeightScale = 320, each of the sixteen rows gets 20.
            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            // Label blocks set size, family, weight and style on the TextBlock itself. The label
            // Run sets only its text and family, so it takes LabelFontSize and the Fonts.zbl
            // weight and style from the block.
            TextBlock T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // BorderPadLeft is the left indent used for every label and value cell.
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run Run11 = new Run();
            // LArr[0], the first lBirthDetails piece in the joined list, labels the row whose
            // value is Latitude.
            Run11.Text = LArr[0];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                // When NoLine_ is false, each label gets its own short rule and the panel gets no
                // frame. When it is true, the labels have no rules and the frame with grid rules
                // is added at the end instead. This same test appears in all sixteen label blocks.
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                // The rule is 125 * ScaleX wide, the same as the label column before margins. The 3
                // and 1 margins keep it clear of the text and the column edge.
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                // The Border is added to Inlines as a UIElement, so it sits in the text flow right
                // after the label text and is centred on that line. Its 1-unit height with a 0.25
                // top border draws a thin line at the top of that unit.
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // LatLongToStrShort formats Latitude for the value Run. The direction suffix is looked
            // up separately from the same Latitude's Direction.
            LCNm = LCGlb.ActiveSet.Latitude.LatLongToStrShort();
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            // Value blocks set no font size on the TextBlock; each Run sets its own. The colon and
            // value use CellFontSize and the suffix uses SmallFontSize2. The colon Run keeps
            // default weight and style and uses BlackColour, while the value Run takes the
            // Fonts.zbr weight and style and LightGray.
            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            // The suffix expands DirectionLabelsFullNm afresh for this row and reads it at
            // LCGlb.DirectionLbl of the latitude's Direction, cast to int. That number must be a
            // valid index into the expanded list, or the indexer throws.
            Run11.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)LCGlb.DirectionLbl(LCGlb.ActiveSet.Latitude.Direction)];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            // Each row adds exactly two children, label then value. IDGrid.Children therefore
            // holds 32 elements in row order before the frame helpers run.
            IDGrid.Children.Add(T1_TB);


            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[1], the second lBirthDetails piece, labels the row whose value is Longitude.
            Run11.Text = LArr[1];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125D * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // Longitude goes through the same LatLongToStrShort call and DirectionLabelsFullNm
            // lookup as Latitude, using its own Direction for the suffix.
            LCNm = LCGlb.ActiveSet.Longitude.LatLongToStrShort();
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            // The suffix index comes from Longitude.Direction, so the two coordinate rows can show
            // different direction words.
            Run11.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)LCGlb.DirectionLbl(LCGlb.ActiveSet.Longitude.Direction)];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[2], the third lBirthDetails piece, labels the row whose value is Zone.
            Run11.Text = LArr[2];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // Zone uses the same LatLongToStrShort call as the two coordinates, and its suffix
            // also comes from DirectionLabelsFullNm, indexed through Zone.Direction.
            LCNm = LCGlb.ActiveSet.Zone.LatLongToStrShort();
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)LCGlb.DirectionLbl(LCGlb.ActiveSet.Zone.Direction)];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[3] labels the row that shows TotCor minus TCor. The next row shows TCor alone,
            // so the two displayed values sum to TotCor.
            Run11.Text = LArr[3];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125D * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);


            // The difference TotCor - TCor can be negative, and FormatSignedHms receives it with
            // its sign. LCNm is replaced through the out parameter before the value Run below
            // reads it.
            LTOut.FormatSignedHms(LCGlb.ActiveSet.TotCor - LCGlb.ActiveSet.TCor, out LCNm);



            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            // TimeUnitLabels[0] is the suffix on every time-valued row: this one, TCor, the
            // Astronomy.Days row, the EquTime row, Rlst, the two TimeStrFull rows and the fncr4
            // row. That is eight rows in all.
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            Run11.Text = LArr[4];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // TCor is read directly from LCGlb.ActiveSet and formatted by the same signed
            // formatter as the row above.
            LTOut.FormatSignedHms(LCGlb.ActiveSet.TCor, out LCNm);
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // This row uses LArr[16], the PrnBirthDetailStr 10 piece added last to the joined
            // list, even though it is the sixth row on the panel. From here on, row order and LArr
            // order do not match.
            Run11.Text = LArr[16];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///

            IDGrid.Children.Add(T1_TB);
            // Astronomy.Days(DOB, TOB) yields a number that NumToLMT loads into the new TmType.
            // TimeToStrFull takes no argument and formats from the instance, so it must run after
            // NumToLMT.
            FncrNow = new TmType();
            FncrNow.NumToLMT(Astronomy.Days(LCGlb.ActiveSet.DOB, LCGlb.ActiveSet.TOB));
            LCNm = FncrNow.TimeToStrFull();

            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);



            Run11 = new Run();

            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[5], the first lSeasons piece, labels the row that shows fncr1 from
            // Astronomy.EquTime.
            Run11.Text = LArr[5];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // fncr1 was computed before the layout began and is only formatted here, with its sign
            // passed through to FormatSignedHms.
            LTOut.FormatSignedHms(fncr1, out LCNm);
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[6], the second lSeasons piece, labels the row that shows Rlst.
            Run11.Text = LArr[6];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // Rlst is read directly from LCGlb.ActiveSet and formatted by the same FormatSignedHms
            // call used for the correction rows.
            LTOut.FormatSignedHms(LCGlb.ActiveSet.Rlst, out LCNm);
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);

            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            Run11.Text = LArr[7];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // RiseTTM is one TmType used for both the SunRise and SunSet rows. Unlike
            // TimeToStrFull above, TimeStrFull takes the value as an argument, so no load step is
            // needed first.
            TmType RiseTTM = new TmType();
            LCNm = RiseTTM.TimeStrFull(fncr2);
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            Run11.Text = LArr[8];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // fncr3 from Astronomy.SunSet is formatted with the same RiseTTM instance as fncr2,
            // and it gets the same TimeUnitLabels[0] suffix.
            LCNm = RiseTTM.TimeStrFull(fncr3);
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            Run11.Text = LArr[9];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // fncr4, the TimeNum difference computed at the start, is formatted by FormatSignedHms
            // like the correction rows, so a negative difference reaches the formatter unchanged.
            LTOut.FormatSignedHms(fncr4, out LCNm);
            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + TimeUnitLabels[0];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);

            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[10], the fourth lSeasons piece from the 6 to 9 range, labels the row that shows
            // an AyanNames entry.
            Run11.Text = LArr[10];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // In the three name rows, the value TextBlock sets the Fonts.zbr weight and style on
            // itself. The name Run sets neither, so it inherits them, while setting its own
            // SmallFontSize2, Fonts.zbp family and LightGray.
            T1_TB = new TextBlock();
            T1_TB.FontWeight = GetFontWeight(Fonts.zbr);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbr);

            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            // FLone is 1 or 2 while fncr stays in [0, 360), so this reads AyanNames[0] or
            // AyanNames[1]. With fncr = 100 it reads AyanNames[1]; with fncr = 300 the shifted
            // value is 30 and it reads AyanNames[0].
            Run11.Text = AyanNames[FLone - 1];
            Run11.FontSize = SmallFontSize2;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[11] labels the row that shows a HemisphereNames entry.
            Run11.Text = LArr[11];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            T1_TB = new TextBlock();
            T1_TB.FontWeight = GetFontWeight(Fonts.zbr);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbr);

            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            // FLtwo splits fncr at 180 with no 90 shift. Values below 180 read HemisphereNames[0]
            // and values from 180 up read HemisphereNames[1]; fncr = 100 gives index 0.
            Run11.Text = HemisphereNames[FLtwo - 1];
            Run11.FontSize = SmallFontSize2;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            Run11.Text = LArr[12];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            T1_TB = new TextBlock();
            T1_TB.FontWeight = GetFontWeight(Fonts.zbr);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbr);

            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            // FSLone splits the 90-shifted fncr into six bands, each 60 wide, so SeasonNames needs
            // six entries. fncr = 100 shifts to 190, band 4, and reads SeasonNames[3]; fncr = 280
            // shifts to 10, band 1, and reads SeasonNames[0].
            Run11.Text = SeasonNames[FSLone - 1];
            Run11.FontSize = SmallFontSize2;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            // LArr[13], the PrnBirthDetailStr 6 piece, labels the row that shows PlanetDegree[1]
            // within its 30-wide band.
            Run11.Text = LArr[13];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // fncr is reused here. It now holds PlanetDegree[1] reduced modulo 30, without Dayan,
            // so 47.5 gives 17.5. The three indices were computed from its earlier value and are
            // not affected.
            fncr = CalculationHelpers.FloorRemainder(LCGlb.ActiveSet.PlanetDegree[1], 30D);

            // FormatHourMinuteSecondRound turns the within-30 value into text in LCNm for the
            // value Run below.
            LTOut.FormatHourMinuteSecondRound(fncr, out LCNm);

            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            // Rasi[1] is treated as 1-based: 1 reads SignNames[0] and 12 reads SignNames[11]. A
            // value of 0 would give index -1 and throw.
            Run11.Text = " " + SignNames[LCGlb.ActiveSet.Rasi[1] - 1];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            IDGrid.RowDefinitions.Add(new RowDefinition());
            IDGrid_ChildInEachColumn++;

            T1_TB = new TextBlock();
            T1_TB.FontSize = LabelFontSize;
            T1_TB.FontFamily = Fonts.zbj;

            T1_TB.FontWeight = GetFontWeight(Fonts.zbl);
            T1_TB.FontStyle = GetFontStyle(Fonts.zbl);


            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            T1_TB.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 0);
            Run11 = new Run();
            Run11.Text = LArr[14];
            Run11.FontFamily = Fonts.zbj;
            T1_TB.Inlines.Add(Run11);

            ///Line//
            if (!NoLine_)
            {
                Border horzBorder = new Border();
                horzBorder.Width = 125d * ScaleX;
                horzBorder.Height = 1D;
                horzBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                horzBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlackColour);
                horzBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                horzBorder.VerticalAlignment = VerticalAlignment.Center;
                horzBorder.Margin = new Thickness(3, 0, 1, 0);
                T1_TB.Inlines.Add(horzBorder);
            }
            ///Line///
            IDGrid.Children.Add(T1_TB);

            // The last row repeats the previous one for index 0: PlanetDegree[0] modulo 30,
            // labelled by LArr[14], with the suffix from SignNames[Rasi[0] - 1].
            fncr = CalculationHelpers.FloorRemainder(LCGlb.ActiveSet.PlanetDegree[0], 30D);
            LTOut.FormatHourMinuteSecondRound(fncr, out LCNm);


            T1_TB = new TextBlock();
            T1_TB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            T1_TB.Margin = new System.Windows.Thickness(BorderPadLeft, 0, 0, 0);
            T1_TB.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Grid.SetRow(T1_TB, IDGrid_ChildInEachColumn);
            Grid.SetColumn(T1_TB, 1);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = ": ";
            Run11.FontSize = CellFontSize;
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(BlackColour);
            T1_TB.Inlines.Add(Run11);

            Run11 = new Run();
            Run11.FontFamily = Fonts.zdx; ;
            Run11.Text = LCNm;
            Run11.FontSize = CellFontSize;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            // Two statements share this line. The sign Run is a new object, so reassigning Run11
            // does not alter the value Run already added to Inlines.
            T1_TB.Inlines.Add(Run11); Run11 = new Run();
            Run11.FontFamily = Fonts.zbp;
            Run11.Text = " " + SignNames[LCGlb.ActiveSet.Rasi[0] - 1];
            Run11.FontSize = SmallFontSize2;
            Run11.FontWeight = GetFontWeight(Fonts.zbr);
            Run11.FontStyle = GetFontStyle(Fonts.zbr);
            Run11.Foreground = new System.Windows.Media.SolidColorBrush(LightGray);
            T1_TB.Inlines.Add(Run11);
            IDGrid.Children.Add(T1_TB);

            // With NoLine_ true, the grid is wrapped in a rounded frame and given rule lines
            // through the two helpers. With it false, IDGrid goes into the Viewbox bare.
            if (NoLine_)// Full Frame
            {
                Border DBorder = new Border();
                DBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                DBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(BlueColour);
                // The corner radius comes from FrameRidus. The frame is inside the Viewbox, so its
                // 1-unit thickness and its corners are stretched along with the rows.
                DBorder.CornerRadius = new CornerRadius(FrameRidus);
                // FInTFR_ is 1. With the final row index of 15, the two calls receive (0, 16, 1)
                // and (0, 2, 15).
                int FInTFR_ = 1;
                // IDGrid is passed by ref, so either helper may replace it. Both run before
                // DBorder.Child is set, so the border receives whatever grid they leave.
                AddVerticalRules(ref IDGrid, 0, IDGrid_ChildInEachColumn + 1, FInTFR_);
                AddRangeRowRules(ref IDGrid, 0, FInTFR_ + 1, IDGrid_ChildInEachColumn);
                DBorder.Child = IDGrid;
                // DBorder, not IDGrid, becomes the Viewbox child in this branch, so the frame is
                // scaled as one unit with the grid inside it.
                datagridviewbox.Child = DBorder;
            }
            else
            {
                datagridviewbox.Child = IDGrid;
            }
            // Adding to Page is the last step. Every call builds a new panel and appends it, so
            // calling the method twice leaves two panels in Page.Children.
            ModuloLabel_Grid.Children.Add(datagridviewbox);
            Page.Children.Add(ModuloLabel_Grid);
        }

    }
}

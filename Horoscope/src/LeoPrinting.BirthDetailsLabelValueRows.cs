/*
 * Builds one printed block of birth details as a table of fourteen label and value rows and
 * appends it to Page. The method resets BaseOffset, runs ComputeScale, and exits when LagnaIndex
 * is negative. It then derives three font sizes from the smaller of ScaleX and ScaleY and stores
 * them in shared fields. Row labels come from language resources: they are joined with
 * GlobalState.SegmentSeparator and expanded again, so tempArray indexes them in row order. Values
 * come from WorkingSet and from name arrays such as DayNames and GrahaName, and some are built
 * from two Runs. After all rows exist, rule lines are added and the table is wrapped in a Border,
 * a Viewbox and an outer grid before it reaches Page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        #region [Print Horoscope]
        /// <summary>
        /// Nothing is returned; the visible result is one new child on Page, or none when the
        /// method leaves early. Width and height are not used directly: both grids take width *
        /// WidthScale by height * HeightScale. Besides Page, the method also writes the shared
        /// fields BaseOffset, SmallFontSize2, LabelFontSize, CellFontSize and Astronomy, so later
        /// code reading them sees the values from this build.
        /// </summary>
        private void BuildBirthDetailsGrid2(double leftOffset, double rightOffset, double topOffset, double bottomOffset, double width, double height)
        {
            // These are plain copies of the parameters. Of the four offsets, only leftOffset and
            // topOffset are passed through the scale helpers further down.
            double leftMargin = leftOffset;
            double rightMargin = rightOffset;
            double bottomMargin = bottomOffset;

            // BaseOffset is reset before ComputeScale runs, so that call starts from zero
            // each time this block is built.
            BaseOffset = 0;
            ComputeScale(width, height);

            // LagnaIndex is tested only after ComputeScale has run. A negative value leaves
            // the method before anything is added to Page, and it keeps the GrahaName lookup in
            // the ascendant row from getting a negative index. Only the lower bound is checked.
            if (LagnaIndex < 0)
            {
                return;
            }
            // Both margins are computed only after ComputeScale and the LagnaIndex check. An early
            // return therefore skips them along with everything else. marginY reads topOffset
            // directly rather than a local copy.
            double marginX = ScaleHorizontal(leftMargin);
            double marginY = ScaleVertical(topOffset);

            // The scale factor is capped at ScaleY, and the fonts below then truncate
            // to whole points. Example: ScaleX 1.5, ScaleY 1.2, BaseSize 10 and
            // Padding 2 give (10 + 2) * 1.2 = 14.4, so SmallFontSize2 is 14.
            double switchRemarkFont = (ScaleX > ScaleY) ? ScaleY : ScaleX;
            // The three sizes are fields, not locals, so they keep this block's values after the
            // method returns. When ScaleX is the smaller factor it is used as is. Example: ScaleX
            // 0.9, ScaleY 1.3, ValueBaseSize 9 and Padding 2 give (9 + 2) * 0.9 = 9.9, so
            // CellFontSize becomes 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * switchRemarkFont);
            LabelFontSize = (int)((LabelBaseSize + Padding) * switchRemarkFont);
            CellFontSize = (int)((ValueBaseSize + Padding) * switchRemarkFont);

            // st is a scratch string. The latitude, longitude, zone and both correction rows each
            // overwrite it just before use, so its empty starting value is never shown unless a
            // formatter leaves it that way.
            string st = string.Empty;
            // The instance is used only for FormatHourMinuteSecondRound and FormatSignedHms, which
            // hand back their text through out parameters. FloorRemainder is called on the class
            // itself.
            CalculationHelpers helper = new CalculationHelpers();

            // grdOuter is the label and value table that receives every row. grdInner is the
            // container that finally goes onto Page.
            System.Windows.Controls.Grid grdOuter;
            System.Windows.Controls.Grid grdInner;
            System.Windows.Controls.Viewbox vxInner;
            // tb and tr are reassigned for every cell and every Run. Each new object is added to
            // its parent before the variable is reused, so nothing is lost when it is overwritten.
            System.Windows.Documents.Run tr;
            System.Windows.Controls.TextBlock tb;
            System.Windows.Controls.Border br;
            int sIndex;
            short actDayOfWeek;
            string[] tempArray;


            // The order of this concatenation fixes which label each row shows. tempArray[0] to
            // [3] come from lBirthDetails segments 1 to 4, and [4] is segment 0 of tIshtaphal. [5]
            // to [11] are lBirthDetails segments 5 to 11, and [12] and [13] are
            // AvakhadaTablesOptNm segments 2 and 3. lBirthDetails segment 0 is never used.
            // Inserting or moving a piece shifts every later label by one row, so the tempArray
            // indexes below must be changed with it. The last piece carries no trailing separator.
            tempArray = GlobalState.ExpandTemplateSegments(
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[1] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[3] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[4] + GlobalState.SegmentSeparator +

                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tIshtaphal"), ref LanguageResources)[0] + GlobalState.SegmentSeparator +

                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[5] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[6] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11] + GlobalState.SegmentSeparator +

                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AvakhadaTablesOptNm"), ref LanguageResources)[2] + GlobalState.SegmentSeparator +
                            GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AvakhadaTablesOptNm"), ref LanguageResources)[3]
                            , ref LanguageResources);

            // grdOuter's own size matches grdInner's, but the Viewbox below rescales it, so these
            // values set its proportions rather than its printed size.
            grdOuter = new System.Windows.Controls.Grid();

            grdOuter.Width = width * WidthScale;
            grdOuter.Height = height * HeightScale;

            // Only two columns are defined: the label column and the value column.
            System.Windows.Controls.ColumnDefinition clm;
            clm = new System.Windows.Controls.ColumnDefinition();
            // Column widths use ScaleX without the cap applied above. Above
            // ScaleY the columns keep widening while the fonts stop growing. At
            // ScaleX 1 the columns are 105 and 120, 225 in all, and the Viewbox then
            // stretches that to the page size.
            clm.Width = new GridLength(105 * ScaleX);
            grdOuter.ColumnDefinitions.Add(clm);
            clm = new System.Windows.Controls.ColumnDefinition();
            clm.Width = new GridLength(120 * ScaleX);
            grdOuter.ColumnDefinitions.Add(clm);

            // r starts at -1 and is incremented right after each RowDefinition is added, so it
            // always equals the index of the row being filled. After the fourteenth row it is 13,
            // and the rule calls at the end rely on that value.
            int r = -1;
            // grdInner has a single row and column. Its only child is the Viewbox that holds the
            // bordered table.
            grdInner = new System.Windows.Controls.Grid();
            grdInner.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grdInner.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            vxInner = new System.Windows.Controls.Viewbox();

            // Left and top go through ScaleHorizontal and ScaleVertical, while right and bottom are used
            // as passed in.
            grdInner.Margin = new Thickness(marginX, marginY, rightMargin, bottomMargin);
            grdInner.Width = width * WidthScale;
            grdInner.Height = height * HeightScale;
            grdInner.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            // The Viewbox sits in the one cell of grdInner, row 0 and column 0.
            System.Windows.Controls.Grid.SetRow(vxInner, 0);
            System.Windows.Controls.Grid.SetColumn(vxInner, 0);

            // Left alignment pins the scaled table to the left edge of grdInner.
            vxInner.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales the bordered grid separately in width and height to fit grdInner. Text
            // comes out stretched when the grid's own proportions differ from width * WidthScale by
            // height * HeightScale.
            vxInner.Stretch = Stretch.Fill;

            // Each row block follows the same order: add a RowDefinition, increment r, add the
            // label cell, compute any value, then add the value cell.
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            r += 1;
            // sex
            tb = new System.Windows.Controls.TextBlock();
            // Every label cell in this method is styled the same way. It uses LabelFontSize,
            // Fonts.ListFont with its style, DegreeColor, left alignment, vertical centring and a
            // left margin of BorderPadLeft. A new label row should copy this block so that it
            // matches the others.
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            // Row and column are attached properties. They must be set before the TextBlock is
            // laid out, and are set here before it is added to grdOuter.
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[0];
            grdOuter.Children.Add(tb);
            tb = new System.Windows.Controls.TextBlock();
            // Values that are names picked from a list use Fonts.ValueFont at SmallFontSize2: sex,
            // day, lagna and nakshatra. Dates, places and numbers use Fonts.CellFont at
            // CellFontSize.
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFont;
            tb.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            // (int)WorkingSet.Sex indexes SexNames directly, so the numeric values of Sex must match
            // the order of SexNames.
            tb.Text = SexNames[(int)WorkingSet.Sex];
            grdOuter.Children.Add(tb);

            // This row shows the date from WorkingSet.DOB with the label from tempArray[1].
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); //dob
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[1];
            grdOuter.Children.Add(tb);
            tb = new System.Windows.Controls.TextBlock();
            // The date is a number-style value, so it uses CellFontSize and Fonts.CellFont, while
            // its weight and style still come from ValueFontStyle.
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.CellFont;
            tb.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            // The text is whatever DateToStr returns; no formatting is done here.
            tb.Text = WorkingSet.DOB.DateToStr();
            grdOuter.Children.Add(tb);

            // This row shows the weekday. It is derived from WorkingSet.DayNum and
            // WorkingSet.dZone rather than from DOB.
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // day 
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[2];
            grdOuter.Children.Add(tb);
            // dZone / 360 adds a fraction of a day before the remainder by 7 is taken. Example:
            // DayNum 10 and dZone 90 give 10 + 0.25 - 1 = 9.25. The (short) cast then drops
            // whatever fraction the remainder keeps, so DayNames receives a whole index.
            actDayOfWeek = (short)CalculationHelpers.FloorRemainder(WorkingSet.DayNum + (WorkingSet.dZone / 360d) - 1d, 7d);
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFont;
            tb.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            // DayNames must have an entry for every index the remainder can produce, and its order
            // must match the day numbering used by DayNum.
            tb.Text = DayNames[(int)actDayOfWeek];
            grdOuter.Children.Add(tb);

            // The time row builds its value from two Runs: the time text, then a unit label.
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // time
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[3];
            grdOuter.Children.Add(tb);
            // In the two-Run rows this TextBlock sets no font, size or colour of its own. Each Run
            // carries its own, so the number and its unit can differ in font and size.
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tr = new System.Windows.Documents.Run();
            tr.FontFamily = Fonts.CellFont;
            // TimeToStrFull supplies the number part, shown in CellFont at CellFontSize.
            tr.Text = WorkingSet.TOB.TimeToStrFull();
            tr.FontSize = CellFontSize;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            tr = new System.Windows.Documents.Run();
            tr.FontSize = SmallFontSize2;
            tr.FontFamily = Fonts.ValueFont;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            // The leading space separates the unit from the number. TimeUnitLabels[0] is shared
            // with the two correction rows further down.
            tr.Text = " " + TimeUnitLabels[0];
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            grdOuter.Children.Add(tb);

            // This row shows the value computed by Astronomy.TimeToGhati from the birth date and
            // time, with the label from tempArray[4].
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // ghati
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[4];
            grdOuter.Children.Add(tb);
            // ghatipala starts empty and is replaced through the out parameter of
            // FormatHourMinuteSecondRound.
            string ghatipala = string.Empty;
            // This replaces the class's Astronomy field with a new instance on every build, so any
            // other code that reads Astronomy afterwards sees this object.
            Astronomy = new DallaRa.Astronomy();
            double h;
            // TimeToGhati takes both DOB and TOB, so the result depends on the date as well as the
            // clock time.
            h = Astronomy.TimeToGhati(WorkingSet.DOB, WorkingSet.TOB);
            // The double h is turned into text here. Only the formatted string reaches the page.
            helper.FormatHourMinuteSecondRound(h, out ghatipala);

            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tr = new System.Windows.Documents.Run();
            tr.FontFamily = Fonts.CellFont;
            tr.Text = ghatipala;
            tr.FontSize = CellFontSize;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            tr = new System.Windows.Documents.Run();
            tr.FontSize = SmallFontSize2;
            tr.FontFamily = Fonts.ValueFont;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            // This row uses TimeUnitLabels[1]. The time and correction rows use TimeUnitLabels[0].
            tr.Text = " " + TimeUnitLabels[1];
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            grdOuter.Children.Add(tb);


            // The country and city rows show WorkingSet text directly, with no formatting and a
            // single TextBlock each.
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // country
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[5];
            grdOuter.Children.Add(tb);
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.CellFont;
            tb.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            // Country is displayed exactly as stored in WorkingSet.
            tb.Text = WorkingSet.Country;
            grdOuter.Children.Add(tb);

            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // city
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[6];
            grdOuter.Children.Add(tb);
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = CellFontSize;
            tb.FontFamily = Fonts.CellFont;
            tb.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            // City is displayed exactly as stored in WorkingSet, in the same cell style as
            // Country.
            tb.Text = WorkingSet.City;
            grdOuter.Children.Add(tb);

            // The latitude, longitude and zone rows share one layout: a short coordinate string,
            // then a full direction name as a second Run.
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // latitude
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[7];
            grdOuter.Children.Add(tb);
            // LatLongToStrShort gives the numeric part only. The direction is added separately
            // below.
            st = WorkingSet.Latitude.LatLongToStrShort();
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tr = new System.Windows.Documents.Run();
            tr.FontFamily = Fonts.CellFont;
            tr.Text = st;
            tr.FontSize = CellFontSize;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            tr = new System.Windows.Documents.Run();
            tr.FontSize = SmallFontSize2;
            tr.FontFamily = Fonts.ValueFont;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            // The direction label is looked up fresh for each row. DirectionLabelsFullNm is
            // expanded into segments and indexed by DirectionLbl of the value's Direction, cast to
            // int. That index must fall within the expanded segments.
            tr.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(WorkingSet.Latitude.Direction)];
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            grdOuter.Children.Add(tb);


            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // longitude
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[8];
            grdOuter.Children.Add(tb);
            // Longitude uses the same formatter and direction lookup as latitude, reading
            // WorkingSet.Longitude instead.
            st = WorkingSet.Longitude.LatLongToStrShort();
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tr = new System.Windows.Documents.Run();
            tr.FontFamily = Fonts.CellFont;
            tr.Text = st;
            tr.FontSize = CellFontSize;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            tr = new System.Windows.Documents.Run();
            tr.FontSize = SmallFontSize2;
            tr.FontFamily = Fonts.ValueFont;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            // This is the same lookup as the latitude row, keyed by
            // WorkingSet.Longitude.Direction.
            tr.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(WorkingSet.Longitude.Direction)];
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            grdOuter.Children.Add(tb);

            // The zone row reuses the coordinate layout: the text from LatLongToStrShort, then a
            // direction name.
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // zone
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[9];
            grdOuter.Children.Add(tb);
            // Zone is formatted with the same short coordinate formatter as latitude and
            // longitude.
            st = WorkingSet.Zone.LatLongToStrShort();
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tr = new System.Windows.Documents.Run();
            tr.FontFamily = Fonts.CellFont;
            tr.Text = st;
            tr.FontSize = CellFontSize;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            tr = new System.Windows.Documents.Run();
            tr.FontSize = SmallFontSize2;
            tr.FontFamily = Fonts.ValueFont;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            // The zone's direction suffix comes from WorkingSet.Zone.Direction through the same
            // DirectionLbl mapping.
            tr.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(WorkingSet.Zone.Direction)];
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            grdOuter.Children.Add(tb);


            // This row shows TotCor minus TCor, with the label from tempArray[10].
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // total correct
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[10];
            grdOuter.Children.Add(tb);
            // The displayed value excludes TCor, which gets its own row next. Example: TotCor 0.5
            // and TCor 0.2 show 0.3 here and 0.2 in the next row. The two rows add back up to
            // TotCor.
            helper.FormatSignedHms((WorkingSet.TotCor - WorkingSet.TCor), out st);
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tr = new System.Windows.Documents.Run();
            tr.FontFamily = Fonts.CellFont;
            tr.Text = st;
            tr.FontSize = CellFontSize;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            tr = new System.Windows.Documents.Run();
            tr.FontSize = SmallFontSize2;
            tr.FontFamily = Fonts.ValueFont;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            // The unit label is TimeUnitLabels[0], the same as in the time row.
            tr.Text = " " + TimeUnitLabels[0];
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            grdOuter.Children.Add(tb);

            // This row shows WorkingSet.TCor on its own, with the label from tempArray[11].
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // longitude correct
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[11];
            grdOuter.Children.Add(tb);
            // FormatSignedHms is given TCor unchanged, so a negative TCor is shown with whatever
            // sign handling that method applies.
            helper.FormatSignedHms((WorkingSet.TCor), out st);
            tb = new System.Windows.Controls.TextBlock();
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            tr = new System.Windows.Documents.Run();
            tr.FontFamily = Fonts.CellFont;
            tr.Text = st;
            tr.FontSize = CellFontSize;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            tr = new System.Windows.Documents.Run();
            tr.FontSize = SmallFontSize2;
            tr.FontFamily = Fonts.ValueFont;
            tr.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tr.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tr.Text = " " + TimeUnitLabels[0];
            tr.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            tb.Inlines.Add(tr);
            grdOuter.Children.Add(tb);



            // This row shows the ascendant name from GrahaName, with the label from tempArray[12].
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // lagna
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[12];
            grdOuter.Children.Add(tb);
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFont;
            tb.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            // LagnaIndex was checked against zero at the start, so the index here is not negative.
            // It must still be within GrahaName.
            tb.Text = GrahaName[LagnaIndex];
            grdOuter.Children.Add(tb);

            // This is the last row. After it r is 13 and fourteen RowDefinitions exist.
            grdOuter.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); // nakshatra
            r += 1;
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = LabelFontSize;
            tb.FontFamily = Fonts.ListFont;
            tb.FontWeight = GetFontWeight(Fonts.ListFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ListFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.DegreeColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 0);
            tb.Text = tempArray[13];
            grdOuter.Children.Add(tb);
            tb = new System.Windows.Controls.TextBlock();
            tb.FontSize = SmallFontSize2;
            tb.FontFamily = Fonts.ValueFont;
            tb.FontWeight = GetFontWeight(Fonts.ValueFontStyle);
            tb.FontStyle = GetFontStyle(Fonts.ValueFontStyle);
            tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tb.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tb.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
            tb.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.TextColor);
            System.Windows.Controls.Grid.SetRow(tb, r);
            System.Windows.Controls.Grid.SetColumn(tb, 2);
            // NakshatraIndex is used as is. It must be a valid index into NakshatraNames3, because
            // this method does not check it.
            tb.Text = NakshatraNames3[NakshatraIndex];
            grdOuter.Children.Add(tb);

            // A Border is created in every case and always wraps the table.
            br = new System.Windows.Controls.Border();
            // When showBorder is false the Border keeps its default properties, so the table is
            // still wrapped but no outline, brush or rounding is set.
            if (showBorder)
            {
                br.BorderThickness = new Thickness(1, 1, 1, 1);
                br.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.Palette.BorderColor);
                br.CornerRadius = new CornerRadius(cornerRadius);
            }

            // sIndex is 1 here. AddVerticalRules receives it unchanged and AddRangeRowRules
            // receives sIndex + 1, which is 2.
            sIndex = 1;

            // The rule calls must come after all rows are added, because they take their row count
            // from r. Here 1 + r is 14, the total number of rows.
            AddVerticalRules(ref grdOuter, 0, 1 + r, sIndex);
            // This call gets a start of 0, the value 2 and an end of r, which is 13, the last row
            // index.
            AddRangeRowRules(ref grdOuter, 0, sIndex + 1, r);

            // The nesting runs from inside to outside: the table, the Border, the Viewbox,
            // grdInner, then Page.
            br.Child = grdOuter;
            vxInner.Child = br;
            grdInner.Children.Add(vxInner);
            // Each call builds new objects and appends a new child to Page, so calling the method
            // twice adds two separate blocks.
            Page.Children.Add(grdInner);
        }
        #endregion [Print Horoscope]
    }
}

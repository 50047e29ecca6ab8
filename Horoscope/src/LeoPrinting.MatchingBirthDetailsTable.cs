/*
 * Builds the printed side-by-side comparison of two people's birth data as a WPF Grid, scales it
 * into a Viewbox and appends it to Page. BuildDetailsGrid reads MaleSet and FemaleSet from
 * GlobalFunction and formats each value through CalculationHelpers, DtType, TmType, Astronomy and
 * Teva. Each row puts the first person's value in column 0, a localized label between two thin
 * rules in column 1, and the second person's value in column 2. Fonts, column widths and rule
 * lengths come from ScaleX and ScaleY. Along the way the method repoints GlobalFunction.ActiveSet
 * around several calls, replaces the Astronomy field, sets GlobalFunction.gPackageType, and
 * returns with ActiveSet null.
 */
using System;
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
        /// Builds fifteen rows, each with the same three-cell pattern: a right-aligned first-person
        /// value ending in " :", a centred label framed by two rules, and a left-aligned
        /// second-person value starting with ": ". Wd and Hg, multiplied by WidthScale and
        /// HeightScale, size both the data grid and its holder, and they also go to ComputeScale.
        /// Everything is built in memory and attached to Page only in the last statement, so an
        /// exception part-way through adds nothing to Page, though ActiveSet, Astronomy and the
        /// font-size fields may already have changed.
        /// </summary>
        private void BuildDetailsGrid(double Top, double Right, double Bot, double Left, double Wd, double Hg)
        {
            double tp = Top;
            double rg = Right;
            double bm = Left;
            // BaseOffset is an instance field. It is zeroed ahead of ComputeScale and the two
            // margin conversions, so this table starts from 0 and not from a value left by earlier
            // drawing on the same instance.
            BaseOffset = 0;
            // ScaleX and ScaleY are read right after this call. Column widths, rule lengths and
            // every font size depend on them, so this call must stay ahead of those reads, or the
            // table is sized for some other area.
            ComputeScale(Wd, Hg);
            double sDWd = ScaleHorizontal(tp);
            double sDHt = ScaleVertical(Bot);
            double cellwd = 0;
            cellwd = ScaleX;
            // cellwd is ScaleX capped at ScaleY. Fonts stop growing at the cap, while
            // column widths and rules keep using the uncapped ScaleX.
            if (ScaleX > ScaleY) cellwd = ScaleY;
            // Each size is (base + Padding) times cellwd, truncated toward zero by the int cast.
            // For example, a base of 9 with Padding 1 and cellwd 1.27 gives (int)12.7 = 12. In
            // this method SmallFontSize2 sizes word values such as names, units and directions,
            // CellFontSize sizes numbers and colons, and LabelFontSize sizes the middle label
            // column.
            SmallFontSize2 = (int)((BaseSize + Padding) * cellwd);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * cellwd);
            LabelFontSize = (int)((LabelBaseSize + Padding) * cellwd);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * cellwd);
            CellFontSize = (int)((ValueBaseSize + Padding) * cellwd);
            // One CalculationHelpers instance formats every duration in the table. The ghati
            // values go through FormatHourMinuteSecondRound, and the two correction rows and the
            // DecRt row go through FormatSignedHms. Each call returns its text through an out
            // string.
            CalculationHelpers formatter = new CalculationHelpers();
            // Gathers the row labels into one array. Pieces of lBirthDetails, PrnMatchingHeader,
            // PrnBirthDetailStr and lSeasons are joined with ChartData.Separator and passed
            // through SplitResourceText once more. The rows read str by position in this
            // concatenation, so str[4] is the PrnMatchingHeader piece, and str[13] and str[14] are
            // lSeasons parts 2 and 3. Inserting or reordering a piece shifts the label of every
            // row after it. Each piece fetches and splits its resource anew.
            string[] str = ChartData.SplitResourceText(
                ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[1] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[2] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[3] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[4] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("PrnMatchingHeader"), ref LanguageResources)[0] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[5] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[6] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[11] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("PrnBirthDetailStr"), ref LanguageResources)[10] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[2] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[3] +
                ChartData.Separator + ChartData.SplitResourceText(LanguageResources.GetString("lSeasons"), ref LanguageResources)[10], ref LanguageResources);

            // totGrd holds every cell. It is given the same scaled Wd by Hg size as its holder,
            // while its three fixed columns below add up to 400 times ScaleX. The Viewbox later
            // stretches the bordered grid to its slot.
            Grid totGrd = new Grid();
            totGrd.Width = Wd * WidthScale;
            totGrd.Height = Hg * HeightScale;
            // Columns are 105, 190 and 105 units times ScaleX, so the two person columns are
            // always equal and the label column is widest. With ScaleX = 1.5 they are 157.5, 285
            // and 157.5.
            ColumnDefinition cd0 = new ColumnDefinition();
            cd0.Width = new GridLength(105 * ScaleX);
            totGrd.ColumnDefinitions.Add(cd0);
            ColumnDefinition cd1 = new ColumnDefinition();
            cd1.Width = new GridLength(190 * ScaleX);
            totGrd.ColumnDefinitions.Add(cd1);
            ColumnDefinition cd2 = new ColumnDefinition();
            cd2.Width = new GridLength(105 * ScaleX);
            totGrd.ColumnDefinitions.Add(cd2);

            // FLRow is the index of the row being filled. It starts at -1, and every row is opened
            // by adding a RowDefinition and then incrementing, so it is 0 after the first pair and
            // 14 after the fifteenth. Cells must be placed only after that pair, or they land in
            // the previous row.
            int FLRow = -1;
            // hldrGrid is a one-row, one-column wrapper. It carries the page placement (margin and
            // size), and its single cell holds the Viewbox.
            Grid hldrGrid = new Grid();
            hldrGrid.RowDefinitions.Add(new RowDefinition());
            hldrGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vbcontrol = new Viewbox();

            // The margin mapping is: left from ScaleHorizontal(Top), top from ScaleVertical(Bot), right
            // from the Right argument, and bottom from the Left argument.
            hldrGrid.Margin = new Thickness(sDWd, sDHt, rg, bm);

            // The holder gets the same scaled width and height as totGrd, so the space offered to
            // the Viewbox and the table's own declared size start out equal.
            hldrGrid.Width = Wd * WidthScale;
            hldrGrid.Height = Hg * HeightScale;
            hldrGrid.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vbcontrol, 0);
            Grid.SetColumn(vbcontrol, 0);
            // If the Viewbox ends up narrower than the holder, it sits at the holder's left edge.
            vbcontrol.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales its child separately on each axis to fill the
            // space it gets. The table's aspect ratio is not kept, and text and rules can be
            // stretched unevenly.
            vbcontrol.Stretch = Stretch.Fill;
            // Row 0 compares the two SexNames entries. Each is chosen by its set's Sex value cast
            // to int.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;

            // First-person cell. It is right-aligned in column 0 with ChartCellRightIndent of
            // space on its right, so values of different lengths all end at the same colon
            // position. Every column-0 cell below follows this layout.
            TextBlock tblk = new TextBlock();
            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            tblk.VerticalAlignment = VerticalAlignment.Center;

            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            Run run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            // The Sex value is used directly as an array index, so SexNames must have an entry for
            // every value it can take. Otherwise the lookup throws.
            run.Text = SexNames[(int)GlobalFunction.MaleSet.Sex];
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);

            // The colon run uses the label family, CellFontSize and DegreeColor, which sets it
            // apart from the TextColor value. The second person's cell mirrors this with ": "
            // before its value.
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run);

            totGrd.Children.Add(tblk);
            // Middle cell: a TextBlock in column 1 whose inlines are rule, label, rule. Size,
            // family, weight, style and the DegreeColor foreground are set on this outer block.
            // The inner label TextBlock sets only text, family and margin and takes the rest from
            // here through WPF property inheritance.
            tblk = new TextBlock();
            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            // Each rule is a Border 145 times ScaleX wide and 0.5 high whose only drawn edge is a
            // 0.25 top border. When it is added to Inlines, WPF wraps it in an InlineUIContainer,
            // so it flows on the same line as the label text.
            Border rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            // The label is a TextBlock rather than a Run, so it can carry the 2-unit side margins
            // that keep its text off the rules on either side.
            TextBlock Tblk1 = new TextBlock();

            // str[0] labels this row, and each later row reads the next str index. The exceptions
            // are the sunrise and sunset rows, which read str[13] and str[14], and the last row,
            // which builds its label from AyanamsaNames.
            Tblk1.Text = str[0];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);

            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // Second-person cell. It is left-aligned in column 2 with ChartCellLeftIndent on its
            // left, the mirror of column 0, and it starts with the ": " separator. Every column-2
            // cell below follows this layout.
            tblk = new TextBlock();
            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            Run run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = ": ";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            Run run2 = new Run();
            run2.FontFamily = Fonts.ValueFamily;
            run2.FontSize = SmallFontSize2;
            run2.Text = SexNames[(int)GlobalFunction.FemaleSet.Sex];
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            // Row 1: date of birth. When the sunrise computed for the birth DayNum falls on a
            // different day than DOB, the cell shows the previous day's number, a hyphen and the
            // birth date. Otherwise it shows the birth date alone.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            // This SunRise call runs with whatever ActiveSet holds on entry. Only the second
            // person's sun calculations switch ActiveSet explicitly.
            double sunrz = Astronomy.SunRise(GlobalFunction.MaleSet.DayNum);
            string dtstr = "";
            DtType sunDate = new DtType();
            // NumToDateType turns the returned number into a DtType. Only its Day is compared with
            // DOB.Day; month and year take no part in the test.
            sunDate.NumToDateType(sunrz);
            if (sunDate.Day == GlobalFunction.MaleSet.DOB.Day)
            {
                dtstr = GlobalFunction.MaleSet.DOB.DateToStr();
            }
            else
            {
                // Rebuilds the birth date as a DateTime so it can step back one day. With BCFlag
                // set, the year handed to DateTime is 1 - DOB.Year. DateTime accepts only years 1
                // to 9999, so the year expression has to land in that range or the constructor
                // throws.
                DateTime Dt = new DateTime();
                if (GlobalFunction.MaleSet.BCFlag)
                {
                    Dt = new DateTime(1 - GlobalFunction.MaleSet.DOB.Year, GlobalFunction.MaleSet.DOB.Month, GlobalFunction.MaleSet.DOB.Day);
                }
                else
                {
                    Dt = new DateTime(GlobalFunction.MaleSet.DOB.Year, GlobalFunction.MaleSet.DOB.Month, GlobalFunction.MaleSet.DOB.Day);
                }
                // Any date in year 1 gets a fixed previous day of 31 instead of a call to
                // AddDays(-1). In other years AddDays handles month and leap-year boundaries, so 1
                // March 2000 gives 29 and 1 March 2001 gives 28.
                if (Dt.Year == 1)
                {
                    Dt = new DateTime(1, 1, 31);
                }
                else Dt = Dt.AddDays(-1);
                // Only the previous date's day number is used; the month and year come from
                // DOB.DateToStr(). With DOB 1 March 2001 the text is "28-" followed by the
                // formatted 1 March 2001.
                int day = Dt.Day;
                dtstr = day.ToString() + "-" + GlobalFunction.MaleSet.DOB.DateToStr();
            }
            tblk = new TextBlock();
            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run);

            totGrd.Children.Add(tblk);
            tblk = new TextBlock();
            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();

            Tblk1.Text = str[1];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);

            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // The current ActiveSet is saved so it can be put back after the second person's
            // sunrise. This is the only switch in the method that restores a saved value; the
            // later ones assign MaleSet.
            var prevActiveSet = GlobalFunction.ActiveSet;
            // ActiveSet is cleared, then pointed at FemaleSet, so this SunRise runs while the
            // second person's set is active. Every switch below uses the same order: null first,
            // then the new set.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            sunrz = Astronomy.SunRise(GlobalFunction.FemaleSet.DayNum);
            GlobalFunction.ActiveSet = null;
            // The saved ActiveSet is restored, so the following rows start from the state the
            // method was entered with.
            GlobalFunction.ActiveSet = prevActiveSet;
            dtstr = "";
            sunDate = new DtType();
            sunDate.NumToDateType(sunrz);
            // Same day test and previous-day text as the first person's date, using FemaleSet
            // throughout.
            if (sunDate.Day == GlobalFunction.FemaleSet.DOB.Day)
            {
                dtstr = GlobalFunction.FemaleSet.DOB.DateToStr();
            }
            else
            {
                DateTime Dt = new DateTime();
                if (GlobalFunction.FemaleSet.BCFlag)
                {
                    Dt = new DateTime(1 - GlobalFunction.FemaleSet.DOB.Year, GlobalFunction.FemaleSet.DOB.Month, GlobalFunction.FemaleSet.DOB.Day);
                }
                else
                {
                    Dt = new DateTime(GlobalFunction.FemaleSet.DOB.Year, GlobalFunction.FemaleSet.DOB.Month, GlobalFunction.FemaleSet.DOB.Day);
                }
                if (Dt.Year == 1)
                {
                    Dt = new DateTime(1, 1, 31);
                }
                else Dt = Dt.AddDays(-1);
                dtstr = Dt.Day.ToString() + "-" + GlobalFunction.FemaleSet.DOB.DateToStr();
            }
            tblk = new TextBlock();
            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = ": ";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = dtstr;
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            // Row 2: weekday. wday indexes DayNames for the birth day, and when the sunrise day
            // differs, the previous weekday is shown in front of it.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            // Adds dZone / 360 minus TCor / 24 and -1 to DayNum, reduces the result modulo 7 with
            // FloorRemainder, and truncates it with the short cast. For example, DayNum 17 with
            // dZone / 360 = 0.25 and TCor / 24 = 0.25 gives 16, and 16 modulo 7 is index 2.
            int wday = (short)CalculationHelpers.FloorRemainder(GlobalFunction.MaleSet.DayNum + (GlobalFunction.MaleSet.dZone / 360d - GlobalFunction.MaleSet.TCor / 24d) - 1d, 7d);
            int widay = 0;
            // SunRise is computed again for the same DayNum to repeat the date row's day test, so
            // the weekday and date rows agree on whether a previous day is shown.
            sunrz = Astronomy.SunRise(GlobalFunction.MaleSet.DayNum);
            dtstr = "";
            sunDate = new DtType();
            sunDate.NumToDateType(sunrz);
            if (sunDate.Day == GlobalFunction.MaleSet.DOB.Day)
            {
                dtstr = DayNames[wday];
            }
            else
            {
                // widay is the weekday before wday, wrapping 0 to 6, so wday 0 pairs
                // WeekdayNames[6] with DayNames[0]. The previous day's name comes from
                // WeekdayNames and the birth day's name from DayNames, joined by the class's
                // Separator.
                if (wday == 0) widay = 6;
                else widay = (short)(wday - 1);
                dtstr = WeekdayNames[widay] + Separator + DayNames[wday];
            }
            tblk = new TextBlock();
            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = " :";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run);

            totGrd.Children.Add(tblk);
            tblk = new TextBlock();
            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();

            Tblk1.Text = str[2];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);

            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // The second person's weekday index comes from FemaleSet's DayNum, dZone and TCor.
            // This is computed before any ActiveSet switch, and the formula reads only those
            // fields.
            wday = (short)CalculationHelpers.FloorRemainder(GlobalFunction.FemaleSet.DayNum + (GlobalFunction.FemaleSet.dZone / 360d - GlobalFunction.FemaleSet.TCor / 24d) - 1d, 7d);
            widay = 0;
            // From this switch onward, ActiveSet is set back to MaleSet after each second-person
            // call, not to the value saved earlier.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            sunrz = Astronomy.SunRise(GlobalFunction.FemaleSet.DayNum);
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            dtstr = "";
            sunDate = new DtType();
            sunDate.NumToDateType(sunrz);
            // Same day test as the second person's date row, driving whether one or two weekday
            // names are shown.
            if (sunDate.Day == GlobalFunction.FemaleSet.DOB.Day)
            {
                dtstr = DayNames[wday];
            }
            else
            {
                if (wday == 0) widay = 6;
                else widay = (short)(wday - 1);
                dtstr = WeekdayNames[widay] + Separator + DayNames[wday];
            }

            tblk = new TextBlock();
            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = ": ";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.ValueFamily;
            run2.FontSize = SmallFontSize2;
            run2.Text = dtstr;
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            // Row 3: time of birth. The first TimeUnitLabels entry goes before the first person's
            // time and after the second person's, so the unit always sits on the outer side of the
            // value.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            tblk = new TextBlock();

            // This block sets no weight or style of its own. The unit and time runs each carry
            // ValueStyle weight and style, and the colon run keeps the defaults.
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            // TimeUnitLabels[0] is also the unit shown on both correction rows further down.
            run.Text = TimeUnitLabels[0] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = GlobalFunction.MaleSet.TOB.TimeToStrFull();
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();
            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[3];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // Second-person time cell. ValueStyle is applied to the time and unit runs but not to
            // the leading colon run, the mirror of column 0.
            tblk = new TextBlock();
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = GlobalFunction.FemaleSet.TOB.TimeToStrFull();
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.ValueFamily;
            run2.FontSize = SmallFontSize2;
            run2.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run2.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run2.Text = " " + TimeUnitLabels[0];
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            // Row 4: birth time converted by TimeToGhati from DOB and TOB, formatted by
            // FormatHourMinuteSecondRound, and tagged with TimeUnitLabels[1]. Its label is str[4],
            // the piece taken from PrnMatchingHeader.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            dtstr = "";
            // The Astronomy field is replaced by a new DallaRa.Astronomy here. Both TimeToGhati
            // calls and every later SunRise and SunSet in this method use the new instance, while
            // the earlier sunrise calls used the one present on entry.
            Astronomy = new DallaRa.Astronomy();
            double ghati = Astronomy.TimeToGhati(GlobalFunction.MaleSet.DOB, GlobalFunction.MaleSet.TOB);
            formatter.FormatHourMinuteSecondRound(ghati, out dtstr);
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = TimeUnitLabels[1] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = dtstr;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();
            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[4];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            dtstr = "";
            // The second TimeToGhati takes FemaleSet's DOB and TOB as arguments, and ActiveSet is
            // not switched around it.
            ghati = Astronomy.TimeToGhati(GlobalFunction.FemaleSet.DOB, GlobalFunction.FemaleSet.TOB);
            formatter.FormatHourMinuteSecondRound(ghati, out dtstr);
            tblk = new TextBlock();
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = dtstr;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.ValueFamily;
            run2.FontSize = SmallFontSize2;
            run2.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run2.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run2.Text = " " + TimeUnitLabels[1];
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            // Row 5, country, and row 6, city. Both print the stored text for each set in the
            // label family at CellFontSize, with no unit or extra formatting.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = GlobalFunction.MaleSet.Country;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = " :";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[5];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = ": ";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = GlobalFunction.FemaleSet.Country;
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            // Row 6: city. Same cell layout as the country row, reading City from each set.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = GlobalFunction.MaleSet.City;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[6];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = ": ";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = GlobalFunction.FemaleSet.City;
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            // Row 7: latitude. LatLongToStrShort supplies the numeric part, and the full direction
            // word follows in the value family at SmallFontSize2.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            dtstr = GlobalFunction.MaleSet.Latitude.LatLongToStrShort();
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            // The direction word comes from splitting the DirectionLabelsFullNm resource and
            // indexing the result with DirectionLbl(Direction) cast to int. The resource is
            // fetched and split again for each of the six direction cells in this table.
            run1.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.MaleSet.Latitude.Direction)];
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);

            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[7];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // In column 2 the number and direction word keep the same order as in column 0; only
            // the colon moves to the front.
            dtstr = GlobalFunction.FemaleSet.Latitude.LatLongToStrShort();
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = ": ";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.FemaleSet.Latitude.Direction)];
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);

            // Row 8: longitude, built the same way as the latitude row from Longitude and its
            // Direction.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            dtstr = GlobalFunction.MaleSet.Longitude.LatLongToStrShort();
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = dtstr;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.MaleSet.Longitude.Direction)];
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);

            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[8];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            dtstr = GlobalFunction.FemaleSet.Longitude.LatLongToStrShort();
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = ": ";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.FemaleSet.Longitude.Direction)];
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);

            // Row 9: Zone. It is also formatted with LatLongToStrShort and followed by the
            // direction word for Zone.Direction, so it prints in the same short form as the
            // coordinates.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            dtstr = GlobalFunction.MaleSet.Zone.LatLongToStrShort();
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = dtstr;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.MaleSet.Zone.Direction)];
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);

            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[9];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // The second person's zone uses the same formatting, with the colon moved to the
            // front.
            dtstr = GlobalFunction.FemaleSet.Zone.LatLongToStrShort();
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = ": ";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = dtstr;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.Text = " " + ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(GlobalFunction.FemaleSet.Zone.Direction)];
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);

            // Rows 10 and 11 split one total. Row 10 shows TotCor - TCor and row 11 shows TCor, so
            // the two printed values add up to TotCor. With TotCor = 1.5 and TCor = 1, row 10
            // formats 0.5 and row 11 formats 1.
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;

            formatter.FormatSignedHms(GlobalFunction.MaleSet.TotCor - GlobalFunction.MaleSet.TCor, out dtstr);
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = TimeUnitLabels[0] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = dtstr;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[10];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // The same difference for FemaleSet, with the unit label after the value.
            formatter.FormatSignedHms(GlobalFunction.FemaleSet.TotCor - GlobalFunction.FemaleSet.TCor, out dtstr);
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = ": ";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = " " + TimeUnitLabels[0];
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;

            // TCor is passed straight to FormatSignedHms. It is the same value subtracted in the
            // row above, under label str[11].
            formatter.FormatSignedHms(GlobalFunction.MaleSet.TCor, out dtstr);
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.ValueFamily;
            run.FontSize = SmallFontSize2;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = TimeUnitLabels[0] + " ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = dtstr;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = " :";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[11];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            formatter.FormatSignedHms(GlobalFunction.FemaleSet.TCor, out dtstr);
            tblk = new TextBlock();

            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = ": ";
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.ValueFamily;
            run1.FontSize = SmallFontSize2;
            run1.FontWeight = GetFontWeight(Fonts.ValueStyle);
            run1.FontStyle = GetFontStyle(Fonts.ValueStyle);
            run1.Text = " " + TimeUnitLabels[0];
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);

            // Row 12: sunrise for each DayNum. One TmType instance turns all four sun times in
            // rows 12 and 13 into text with TimeStrFull.
            TmType t1 = new TmType();
            // The first person's sunrise and, below, sunset are computed while MaleSet is active,
            // the value the last switch left in ActiveSet.
            double mrs = Astronomy.SunRise(GlobalFunction.MaleSet.DayNum);
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            dtstr = t1.TimeStrFull(mrs);
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = " :";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[13];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // FemaleSet is active only around SunRise and the TimeStrFull call, and then MaleSet
            // is put back.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            double frs = Astronomy.SunRise(GlobalFunction.FemaleSet.DayNum);
            dtstr = t1.TimeStrFull(frs);
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = ": ";
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = dtstr;
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);
            // mss, the first person's sunset, is computed before row 13 is opened, while MaleSet
            // is still active.
            double mss = Astronomy.SunSet(GlobalFunction.MaleSet.DayNum);

            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;
            dtstr = t1.TimeStrFull(mss);
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = " :";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = str[14];
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            // Mirrors the sunrise switch. The second person's sunset is computed and formatted
            // while FemaleSet is active, and then MaleSet is reinstated.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            double fss = Astronomy.SunSet(GlobalFunction.FemaleSet.DayNum);
            dtstr = t1.TimeStrFull(fss);
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = ": ";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = dtstr;
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);

            // gPackageType is a global. It is set to 12 before Teva is used and still holds that
            // value when the method returns.
            GlobalFunction.gPackageType = 12;
            // Row 14: DecRt from Teva.CallPlanetDegreeCalc for each set. Of the seven out values,
            // only PlntCt and DecRt feed the table.
            Teva tv1 = new Teva();
            double[] LngA;
            byte[] RxA;
            byte[] FlagA;
            byte[] ZdA;
            int[] DHrA;
            int PlntCt;
            double DecRt;
            // Teva runs with MaleSet active, and ActiveSet is cleared straight afterwards. The
            // second person's call below follows the same pattern with FemaleSet.
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            tv1.CallPlanetDegreeCalc(out LngA, out RxA, out FlagA, out ZdA, out DHrA,
                                     out PlntCt, out DecRt);
            GlobalFunction.ActiveSet = null;
            // The first person's DecRt is formatted before the row is opened. dtstr then holds it
            // for the column-0 cell.
            formatter.FormatSignedHms(DecRt, out dtstr);
            totGrd.RowDefinitions.Add(new RowDefinition());
            FLRow++;

            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Right;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(0, 0, ChartCellRightIndent, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 0);
            run = new Run();
            run.FontFamily = Fonts.LabelFamily;
            run.FontSize = CellFontSize;
            run.Text = dtstr;
            run.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = " :";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            totGrd.Children.Add(tblk);

            // The middle label is built from the first person's PlntCt. The second Teva call,
            // which overwrites PlntCt, runs only after this label has been placed.
            string dtstr1 = "";
            // A PlntCt below 10 indexes AyanamsaNames directly. From 10 up, AyanamsaNames[10] is
            // followed by the number PlntCt - 10, so PlntCt 12 gives AyanamsaNames[10] + "2", then
            // a space and MiscStrings[1].
            if (PlntCt < 10)
            {
                dtstr1 = AyanamsaNames[PlntCt] + " " + MiscStrings[1];
            }
            else
            {
                dtstr1 = AyanamsaNames[10] + (PlntCt - 10) + " " + MiscStrings[1];
            }
            tblk = new TextBlock();

            tblk.FontSize = LabelFontSize;
            tblk.FontFamily = Fonts.DividerFamily;
            tblk.FontWeight = GetFontWeight(Fonts.DividerStyle);
            tblk.FontStyle = GetFontStyle(Fonts.DividerStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Center;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            Tblk1 = new TextBlock();
            Tblk1.Text = dtstr1;
            Tblk1.FontFamily = Fonts.DividerFamily;
            Tblk1.Margin = new Thickness(2, 0, 2, 0);
            tblk.Inlines.Add(Tblk1);
            rect = new Border();
            rect.Width = 145 * ScaleX;
            rect.Height = 0.5;
            rect.BorderThickness = new Thickness(0, 0.25, 0, 0);
            rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            rect.HorizontalAlignment = HorizontalAlignment.Stretch;
            rect.VerticalAlignment = VerticalAlignment.Center;
            rect.Margin = new Thickness(3, 0, 1, 0);
            tblk.Inlines.Add(rect);
            totGrd.Children.Add(tblk);

            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            // The same Teva instance runs again with FemaleSet active. It overwrites every out
            // variable, including PlntCt, so only DecRt from this call is shown.
            tv1.CallPlanetDegreeCalc(out LngA, out RxA, out FlagA, out ZdA, out DHrA,
                                     out PlntCt, out DecRt);
            // ActiveSet stays null from here until the method returns. Nothing later in this
            // method assigns it, so code that runs afterwards sees no active set unless it sets
            // one.
            GlobalFunction.ActiveSet = null;
            formatter.FormatSignedHms(DecRt, out dtstr);
            tblk = new TextBlock();

            tblk.FontWeight = GetFontWeight(Fonts.ValueStyle);
            tblk.FontStyle = GetFontStyle(Fonts.ValueStyle);
            tblk.HorizontalAlignment = HorizontalAlignment.Left;
            tblk.VerticalAlignment = VerticalAlignment.Center;
            tblk.Margin = new Thickness(ChartCellLeftIndent, 0, 0, 0);
            Grid.SetRow(tblk, FLRow);
            Grid.SetColumn(tblk, 2);
            run1 = new Run();
            run1.FontFamily = Fonts.LabelFamily;
            run1.FontSize = CellFontSize;
            run1.Text = ": ";
            run1.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
            tblk.Inlines.Add(run1);
            run2 = new Run();
            run2.FontFamily = Fonts.LabelFamily;
            run2.FontSize = CellFontSize;
            run2.Text = dtstr;
            run2.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
            tblk.Inlines.Add(run2);
            totGrd.Children.Add(tblk);
            // The Border always wraps the grid. DrawBorder decides only whether it gets a 1-unit
            // BorderColor outline with BorderRadius corners; without it the Border keeps WPF's
            // default zero thickness.
            rect = new Border();
            if (DrawBorder)
            {
                rect.BorderThickness = new Thickness(1, 1, 1, 1);
                rect.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                rect.CornerRadius = new CornerRadius(BorderRadius);
            }
            int ifor = 2;
            // The rule helpers run after all rows exist, so FLRow is final. AddVerticalRules gets
            // start 0, the row count FLRow + 1 (15) and ifor = 2, and the grid is passed by ref.
            AddVerticalRules(ref totGrd, 0, FLRow + 1, ifor);
            // AddRangeRowRules gets start 0, ifor + 1 (3, equal to the column count) and the last
            // row index FLRow (14).
            AddRangeRowRules(ref totGrd, 0, ifor + 1, FLRow);
            // The nesting is hldrGrid, then the Viewbox, then the Border, then totGrd. A WPF
            // element can have only one parent, so each of these is attached exactly once.
            rect.Child = totGrd;
            vbcontrol.Child = rect;
            hldrGrid.Children.Add(vbcontrol);
            // Adding the holder to Page is the last step. Each call appends one more holder, so
            // calling the method twice puts two tables on the page.
            Page.Children.Add(hldrGrid);
        }
    }
}

/*
 * Builds the printed birth-details block for the active chart and appends it to Page. Captions
 * come from localized resource templates and values come from GlobalFunction.ActiveSet; both are
 * placed in a two-column Grid, one row per detail. The grid is scaled into a Viewbox inside a
 * one-cell container grid. ComputeScale has to run before any sizing, because ScaleX, ScaleY and
 * the scale helpers feed the margins, font sizes and column widths. The date and weekday rows
 * share one sunrise test, which decides whether the previous day is shown alongside the birth day.
 */
namespace Horoscope
{
    using DallaRa;
    using System;
    using System.Printing;
    using System.Resources;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;

    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        /// <summary>
        /// Builds the birth-details table and adds it to Page. Column 0 holds the caption and
        /// column 1 holds ": " and the value. Rows in order are sex, date, weekday, birth time,
        /// time since sunrise, city, optional state, and country. BordersEnabled selects the framed layout.
        /// </summary>
        private void BuildBirthDetails(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            // ComputeScale must come before everything below: ScaleX, ScaleY, ScaleHorizontal and
            // ScaleVertical all depend on the width and height passed here.
            this.ComputeScale(width, height);
            // Only the left and top margins go through the scale helpers; rightMargin and
            // bottomMargin reach the container margin exactly as passed in.
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(top);
            // Fonts use the smaller of ScaleX and ScaleY so text fits the tighter axis. Column widths
            // below use ScaleX alone.
            double scale = this.ScaleX;
            if (this.ScaleX > this.ScaleY)
            {
                scale = this.ScaleY;
            }
            // Each size adds Padding to its base before scaling, and the int cast truncates. For
            // example, a base of 10, Padding 2 and scale 0.9 give (10 + 2) * 0.9 = 10.8, stored as
            // 10.
            this.SmallFontSize2 = (int)((this.BaseSize + this.Padding) * scale);
            this.LabelFontSize = (int)((this.LabelBaseSize + this.Padding) * scale);
            this.CellFontSize = (int)((this.ValueBaseSize + this.Padding) * scale);
            // helpers is used only to format the ghati value further down. Astronomy is replaced
            // with a fresh instance on every call and serves both the sunrise and the ghati
            // calculations.
            CalculationHelpers helpers = new CalculationHelpers();
            this.Astronomy = new Astronomy();
            // Segments are taken in this order: lBirthDetails 1, 2, 3 and 4, then tIshtaphal 0,
            // then lBirthDetails 6 and then 5 (swapped), then State 0. Each is separated by
            // SegmentSeparator. The template is fetched and expanded again for every segment, and
            // LanguageResources is passed by ref each time.
            string[] captionParts = new string[] { GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[1], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[2], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[3], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[4], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("tIshtaphal"), ref this.LanguageResources)[0], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[6], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[5], GlobalState.SegmentSeparator, GlobalState.ExpandTemplateSegments(this.LanguageResources.GetString("State"), ref this.LanguageResources)[0] };
            // The joined captions are expanded once more, and the rows below read source[0] to
            // source[7] by position. Sex, date, weekday, birth time and ghati use 0 to 4, city
            // uses 5, the optional state uses 7 and country uses 6. Changing the segment order
            // above shifts every caption.
            string[] source = GlobalState.ExpandTemplateSegments(string.Concat(captionParts), ref this.LanguageResources);
            Grid table = new Grid();
            // The table and the container share the same size, width * WidthScale by height *
            // HeightScale. The Viewbox then fits the table into that area.
            table.Width = width * this.WidthScale;
            table.Height = height * this.HeightScale;
            ColumnDefinition item = new ColumnDefinition();
            // The label column is 125 * ScaleX wide. This matches the width of the underline border
            // added after each label, so keep the two values in step.
            item.Width = new GridLength((double)(125.0 * this.ScaleX));
            table.ColumnDefinitions.Add(item);
            item = new ColumnDefinition();
            // The value column is 135 * ScaleX wide, 10 units wider than the caption column.
            // Together they span 260 * ScaleX, whatever the table width is.
            item.Width = new GridLength((double)(135.0 * this.ScaleX));
            table.ColumnDefinitions.Add(item);
            // row starts at -1 and is incremented before each row is filled, so the first row is
            // 0. After the last row, row holds the index of the last row, which the framed layout
            // passes to the rule helpers.
            int row = -1;
            // The container is a single-cell grid whose only child is the Viewbox. It carries the
            // page margins, so the table itself has no margin.
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * this.WidthScale;
            container.Height = height * this.HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill scales the table to the container's width and height independently, so
            // the table's aspect ratio is not preserved.
            viewbox.Stretch = Stretch.Fill;
            // Row 0 holds the sex caption and value.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            TextBlock element = new TextBlock();
            element.FontSize = this.LabelFontSize;
            element.FontFamily = this.Fonts.TextFamily03;
            // The caption cells in rows 0, 2 and 4 and in the state and country rows take weight
            // and style from TextStyle03. Rows 1, 3 and 5 are forced to bold.
            element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
            element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            // BorderPadLeft is the left indent for every caption and every value cell, so both
            // columns line up with it.
            Thickness thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            Run run = new Run();
            // The run sets no size of its own, so it inherits LabelFontSize from the TextBlock.
            run.Text = source[0];
            run.FontFamily = this.Fonts.TextFamily03;
            element.Inlines.Add(run);
            Border border = new Border();
            // In the unframed layout, a 1-unit-high Border with a 0.25 top edge draws a hairline
            // that runs on after the caption text. TextBlock.Inlines.Add wraps a UIElement in an
            // InlineUIContainer, so the line flows inline with the caption. The same block is
            // repeated for every caption row.
            if (!BordersEnabled)
            {
                border.Width = 125.0 * this.ScaleX;
                border.Height = 1.0;
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                border.Margin = thickness;
                element.Inlines.Add(border);
            }
            table.Children.Add(element);
            // Value cells leave the TextBlock font size unset; each run sets its own size instead,
            // because the separator and the value can differ.
            element = new TextBlock();
            element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            // Every value cell starts with this ": " run in TextFamily25 at CellFontSize and
            // ThemeColor05. This keeps the separators aligned down column 1.
            run.Text = ": ";
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily05;
            // The Sex enum is cast to int and used as an index into SexNames. Every Sex value
            // therefore needs an entry in that array.
            run.Text = this.SexNames[(int)GlobalFunction.ActiveSet.Sex];
            // The sex, weekday and unit-label texts use TextFamily05 at SmallFontSize2. The date,
            // time and place values use TextFamily25 at CellFontSize.
            run.FontSize = this.SmallFontSize2;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            element.Inlines.Add(run);
            table.Children.Add(element);
            // Row 1 holds the birth date.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock();
            element.FontSize = this.LabelFontSize;
            element.FontFamily = this.Fonts.TextFamily03;
            element.FontWeight = FontWeights.Bold;
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            run = new Run();
            run.Text = source[1];
            run.FontFamily = this.Fonts.TextFamily03;
            element.Inlines.Add(run);
            if (!BordersEnabled)
            {
                border = new Border();
                border.Width = 125.0 * this.ScaleX;
                border.Height = 1.0;
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                border.Margin = thickness;
                element.Inlines.Add(border);
            }
            table.Children.Add(element);
            // The sunrise for the chart's DayNum is converted into date parts in type. The weekday
            // row later reuses type.Day, so this step must stay before that row.
            double sunRise = this.Astronomy.SunRise(GlobalFunction.ActiveSet.DayNum);
            string date = "";
            DtType type = new DtType();
            type.NumToDateType(sunRise);
            // Only the day of the month is compared. When the sunrise falls on the birth day, the
            // plain date is shown. Otherwise the previous day's number is added in front of the
            // full date with a hyphen.
            if (type.Day == GlobalFunction.ActiveSet.DOB.Day)
            {
                date = GlobalFunction.ActiveSet.DOB.DateToStr();
            }
            else
            {
                DateTime time = new DateTime();
                if (GlobalFunction.ActiveSet.BCFlag)
                {
                    // With BCFlag set, the DateTime year is 1 - DOB.Year. Only its day number is
                    // used, in the string built below.
                    time = new DateTime(1 - GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
                }
                else
                {
                    time = new DateTime(GlobalFunction.ActiveSet.DOB.Year, GlobalFunction.ActiveSet.DOB.Month, GlobalFunction.ActiveSet.DOB.Day);
                }
                // In year 1 the day number is fixed at 31, taken from 31 January of year 1, and no
                // day is subtracted. In any other year, AddDays(-1) rolls back the month and year
                // as needed. For example, 1 March 2001 becomes 28 February 2001, so the text is
                // "28-" followed by the DateToStr text.
                if (time.Year == 1)
                {
                    time = new DateTime(1, 1, 0x1f);
                }
                else
                {
                    time = time.AddDays(-1.0);
                }
                // Only the day number comes from the shifted date. The month and year shown are
                // still those from DOB.DateToStr.
                date = time.Day.ToString() + "-" + GlobalFunction.ActiveSet.DOB.DateToStr();
            }
            element = new TextBlock();
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.FontWeight = FontWeights.Bold;
            // The date value is bold, in TextFamily25 at CellFontSize and ThemeColor05, unlike the
            // smaller ThemeColor10 sex value.
            run.Text = date;
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            table.Children.Add(element);
            // Row 2 holds the weekday.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock();
            element.FontSize = this.LabelFontSize;
            element.FontFamily = this.Fonts.TextFamily03;
            element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
            element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            run = new Run();
            run.Text = source[2];
            run.FontFamily = this.Fonts.TextFamily03;
            element.Inlines.Add(run);
            if (!BordersEnabled)
            {
                border = new Border();
                border.Width = 125.0 * this.ScaleX;
                border.Height = 1.0;
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                border.Margin = thickness;
                element.Inlines.Add(border);
            }
            table.Children.Add(element);
            // dZone is divided by 360 and TCor by 24 before both are added to DayNum. One is
            // subtracted, and FloorRemainder by 7 gives the index into DayNames. For example,
            // DayNum 10.0 with zero zone and correction gives 9 mod 7 = 2.
            short dayNum = (short)CalculationHelpers.FloorRemainder((GlobalFunction.ActiveSet.DayNum + ((GlobalFunction.ActiveSet.dZone / 360.0) - (GlobalFunction.ActiveSet.TCor / 24.0))) - 1.0, 7.0);
            short index = 0;
            // The same sunrise test as the date row is used, so the two rows always agree on
            // whether the previous day is shown.
            if (type.Day == GlobalFunction.ActiveSet.DOB.Day)
            {
                date = this.DayNames[dayNum];
            }
            else
            {
                // The previous day's index wraps from 0 to 6 and is dayNum - 1 otherwise. For
                // example, dayNum 0 gives 6 and dayNum 3 gives 2.
                if (dayNum == 0)
                {
                    index = 6;
                }
                else
                {
                    index = (short)(dayNum - 1);
                }
                // The previous day's name comes from WeekdayNames and the current day's from
                // DayNames, joined by Separator. Both arrays need at least seven entries.
                date = this.WeekdayNames[index] + this.Separator + this.DayNames[dayNum];
            }
            element = new TextBlock();
            element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily05;
            run.Text = date;
            run.FontSize = this.SmallFontSize2;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            element.Inlines.Add(run);
            table.Children.Add(element);
            // Row 3 holds the birth time.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock();
            element.FontSize = this.LabelFontSize;
            element.FontFamily = this.Fonts.TextFamily03;
            element.FontWeight = FontWeights.Bold;
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            run = new Run();
            run.Text = source[3];
            run.FontFamily = this.Fonts.TextFamily03;
            element.Inlines.Add(run);
            if (!BordersEnabled)
            {
                border = new Border();
                border.Width = 125.0 * this.ScaleX;
                border.Height = 1.0;
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                border.Margin = thickness;
                element.Inlines.Add(border);
            }
            table.Children.Add(element);
            element = new TextBlock();
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.FontWeight = FontWeights.Bold;
            // The full birth time is shown in bold and is followed by the first time unit label,
            // set in the smaller TextFamily05.
            run.Text = GlobalFunction.ActiveSet.TOB.TimeToStrFull();
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily05;
            run.FontWeight = FontWeights.Bold;
            run.Text = " " + this.TimeUnitLabels[0];
            run.FontSize = this.SmallFontSize2;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            table.Children.Add(element);
            // Row 4 holds the time derived from DOB and TOB by TimeToGhati.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock();
            element.FontSize = this.LabelFontSize;
            element.FontFamily = this.Fonts.TextFamily03;
            element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
            element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            run = new Run();
            run.Text = source[4];
            run.FontFamily = this.Fonts.TextFamily03;
            element.Inlines.Add(run);
            if (!BordersEnabled)
            {
                border = new Border();
                border.Width = 125.0 * this.ScaleX;
                border.Height = 1.0;
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                border.Margin = thickness;
                element.Inlines.Add(border);
            }
            table.Children.Add(element);
            double ghati = this.Astronomy.TimeToGhati(GlobalFunction.ActiveSet.DOB, GlobalFunction.ActiveSet.TOB);
            // FormatHourMinuteSecondRound writes its text through the out parameter into date,
            // replacing the weekday text that was there. Nothing later reads the old value.
            helpers.FormatHourMinuteSecondRound(ghati, out date);
            element = new TextBlock();
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = date;
            run.FontSize = this.CellFontSize;
            // Both the value run and the unit run take weight and style from TextStyle05 and are
            // drawn in ThemeColor10.
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily05;
            // This row uses TimeUnitLabels[1], while the birth-time row uses TimeUnitLabels[0].
            run.Text = " " + this.TimeUnitLabels[1];
            run.FontSize = this.SmallFontSize2;
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            element.Inlines.Add(run);
            table.Children.Add(element);
            // Row 5 holds the city.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock();
            element.FontSize = this.LabelFontSize;
            element.FontFamily = this.Fonts.TextFamily03;
            element.FontWeight = FontWeights.Bold;
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            run = new Run();
            run.Text = source[5];
            run.FontFamily = this.Fonts.TextFamily03;
            element.Inlines.Add(run);
            if (!BordersEnabled)
            {
                border = new Border();
                border.Width = 125.0 * this.ScaleX;
                border.Height = 1.0;
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                border.Margin = thickness;
                element.Inlines.Add(border);
            }
            table.Children.Add(element);
            element = new TextBlock();
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.FontWeight = FontWeights.Bold;
            // The city is the only place value set in bold with ThemeColor05. The state and
            // country values use ThemeColor10.
            run.Text = GlobalFunction.ActiveSet.City;
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            table.Children.Add(element);
            // The state row is added only when State is not the empty string. Otherwise the
            // country row follows the city directly, and the table has 7 rows instead of 8.
            if (GlobalFunction.ActiveSet.State != "")
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                element = new TextBlock();
                element.FontSize = this.LabelFontSize;
                element.FontFamily = this.Fonts.TextFamily03;
                element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
                element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
                element.HorizontalAlignment = HorizontalAlignment.Left;
                thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                element.Margin = thickness;
                element.VerticalAlignment = VerticalAlignment.Center;
                element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                Grid.SetRow(element, row);
                Grid.SetColumn(element, 0);
                run = new Run();
                // The state caption is source[7], the last expanded segment, taken from the State
                // resource.
                run.Text = source[7];
                run.FontFamily = this.Fonts.TextFamily03;
                element.Inlines.Add(run);
                if (!BordersEnabled)
                {
                    border = new Border();
                    border.Width = 125.0 * this.ScaleX;
                    border.Height = 1.0;
                    border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                    border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                    border.HorizontalAlignment = HorizontalAlignment.Stretch;
                    border.VerticalAlignment = VerticalAlignment.Center;
                    thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                    border.Margin = thickness;
                    element.Inlines.Add(border);
                }
                table.Children.Add(element);
                element = new TextBlock();
                element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
                element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
                element.HorizontalAlignment = HorizontalAlignment.Left;
                thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
                element.Margin = thickness;
                element.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(element, row);
                Grid.SetColumn(element, 1);
                run = new Run();
                run.FontFamily = this.Fonts.TextFamily25;
                run.Text = ": ";
                run.FontSize = this.CellFontSize;
                run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                element.Inlines.Add(run);
                run = new Run();
                run.FontFamily = this.Fonts.TextFamily25;
                run.Text = GlobalFunction.ActiveSet.State;
                run.FontSize = this.CellFontSize;
                run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                element.Inlines.Add(run);
                table.Children.Add(element);
            }
            // The country row is always the last row, whether or not a state row was added.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            element = new TextBlock();
            element.FontSize = this.LabelFontSize;
            element.FontFamily = this.Fonts.TextFamily03;
            element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle03);
            element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle03);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            element.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 0);
            run = new Run();
            // The country caption is source[6], which comes from lBirthDetails segment 5 because
            // of the swapped order above.
            run.Text = source[6];
            run.FontFamily = this.Fonts.TextFamily03;
            element.Inlines.Add(run);
            if (!BordersEnabled)
            {
                border = new Border();
                border.Width = 125.0 * this.ScaleX;
                border.Height = 1.0;
                border.BorderThickness = new Thickness(0.0, 0.25, 0.0, 0.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Center;
                thickness = new Thickness(3.0, 0.0, 1.0, 0.0);
                border.Margin = thickness;
                element.Inlines.Add(border);
            }
            table.Children.Add(element);
            element = new TextBlock();
            element.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            element.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            element.HorizontalAlignment = HorizontalAlignment.Left;
            thickness = new Thickness(BorderPadLeft, 0.0, 0.0, 0.0);
            element.Margin = thickness;
            element.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(element, row);
            Grid.SetColumn(element, 1);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = ": ";
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            element.Inlines.Add(run);
            run = new Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = GlobalFunction.ActiveSet.Country;
            run.FontSize = this.CellFontSize;
            run.Foreground = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            element.Inlines.Add(run);
            table.Children.Add(element);
            // When framed, the table is wrapped in a rounded border of radius BorderRadius and gets grid
            // rules from AddVerticalRules and AddRangeRowRules instead of the per-label
            // underlines. The border sits inside the Viewbox, so it scales together with the
            // table.
            if (BordersEnabled)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border.BorderBrush = (Brush)new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius((double)BorderRadius);
                // row + 1 is the row count (7, or 8 with a state), while AddRangeRowRules receives
                // row, the last row's index. Both helpers take the table by ref and run before the
                // table becomes the border's child.
                this.AddVerticalRules(ref table, 0, row + 1, 1);
                this.AddRangeRowRules(ref table, 0, 3, row);
                // The nesting is Viewbox, then Border, then table, so the frame and its rules
                // scale along with the text.
                border.Child = table;
                viewbox.Child = border;
            }
            else
            {
                // In the unframed layout the table goes straight into the Viewbox. Its only lines
                // are the caption underlines added row by row.
                viewbox.Child = table;
            }
            // Each call adds a new container to Page, and nothing in this method removes
            // containers from earlier calls.
            container.Children.Add(viewbox);
            this.Page.Children.Add(container);
        }
    }
}

/*
 * Builds a printable birth-details panel. It is a fourteen-row WPF Grid with localized labels on
 * the left and values from BirthData on the right, placed inside a Border, then a Viewbox, then a
 * sizing Grid, which is added to Page. ComputeScale runs first, and its scale factors then set the
 * font sizes, column widths and the sizes of the table and container. AvakhadaIndex must be
 * non-negative or nothing is built. Labels come from several language resources joined into one
 * string and expanded again into a single array, which the rows read by position. Values come from
 * the class's name tables, BirthData's date, time and coordinate formatters, a fresh Astronomy
 * instance for the ghati value, and one CalculationHelpers instance for the correction times.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;

using System.Drawing.Imaging;
using Brush = System.Windows.Media.Brush;


namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
	{
        #region "Basic Functions"

        /// <summary>
        /// Builds the birth details table and adds it to Page. left and top are converted to page
        /// coordinates, while right and bottom go into the container margin as given. width and
        /// height feed ComputeScale and, multiplied by WidthScale and HeightScale, the size of
        /// both the container and the table. When AvakhadaIndex is negative nothing is added to
        /// Page, although BaseOffset and the page layout have already been reset.
        /// </summary>
        private void BuildBirthDetailsPanel2(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // BaseOffset is cleared before ComputeScale runs, and it stays cleared even if the
            // method returns at the AvakhadaIndex check.
            BaseOffset = 0;
            // Every read of ScaleX, ScaleY, WidthScale and HeightScale in this method comes after
            // this call: the font sizes, both column widths, and the table and container sizes.
            // Moving the call lower would put those reads ahead of it.
            ComputeScale(width, height);

            // AvakhadaIndex is used without a check as the AvakhadaNames index in the Avakhada
            // row, so this return keeps a negative value from reaching that lookup. On this path
            // SmallFontSize2, LabelFontSize and CellFontSize are not recomputed and keep whatever
            // values they held before.
            if (AvakhadaIndex < 0) return;
            // Only the left and top offsets are mapped to page coordinates. The two results become
            // the first two parts of the container margin further down.
            double scaledLeft = ToPageX(leftMargin);
            double scaledTop = ToPageY(top);

            // Fonts use ScaleX capped at ScaleY, while the column widths below use
            // the uncapped ScaleX. Above the cap, text stops growing but the columns keep
            // widening.
            double fontScale = ScaleX;
            // fontScale is the smaller of ScaleX and ScaleY. For example, with ScaleX 1.5 and
            // ScaleY 1.2, fontScale is 1.2, while the columns below still use 1.5 and come out at
            // 195 and 210.
            if (ScaleX > ScaleY)
            {
                fontScale = ScaleY;
            }

            // Each size is a base plus Padding, multiplied by fontScale and truncated by the int
            // cast rather than rounded. A sum of 9 at fontScale 1.25 gives 11.25 and then 11.
            // SmallFontSize2 is used for word values and unit suffixes, LabelFontSize for the left
            // column, and CellFontSize for numeric values.
            SmallFontSize2 = (int)((BaseSize + Padding) * fontScale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * fontScale);
            CellFontSize = (int)((ValueBaseSize + Padding) * fontScale);

            // A single formatter instance serves the ghati row and both correction rows. Each call
            // writes its formatted result into text through an out parameter, overwriting whatever
            // text held before.
            CalculationHelpers formatter = new CalculationHelpers();

            // Fourteen segments are taken from three resources: lBirthDetails segments 1 to 4,
            // then tIshtaphal segment 0, then lBirthDetails 5 to 11, then AvakhadaTablesOptNm 2
            // and 3. They are joined with SegmentSeparator and passed to the outer expansion. The
            // rows read the result at indices 0 to 13 in this same order, so labels[4] is the
            // tIshtaphal piece and labels[12] and labels[13] are the AvakhadaTablesOptNm pieces.
            // Reordering or inserting a piece here shifts the label of every later row.
            // lBirthDetails segment 0 is never used.
            string[] labels = GlobalState.ExpandTemplateSegments(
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
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AvakhadaTablesOptNm"), ref LanguageResources)[3], ref LanguageResources);
            // These locals are reused for every row. Each new TextBlock or Run replaces the
            // previous reference once that cell has been added to table or its inlines, so each
            // cell must be fully set up before the next one is created.
            Grid table;
            ColumnDefinition column;

            TextBlock textBlock;
            int row;
            Grid container;
            Viewbox viewbox;
            short dayIndex;
            Run run;
            string text;
            double ghati;


            Border border;
            int lastLabelColumn;


            // The table and the container get the same size, width times WidthScale by height
            // times HeightScale. The Viewbox, set to Fill, then stretches the bordered table to
            // the container in each direction independently, so the aspect ratio is not preserved.
            table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // The two columns scale with the uncapped ScaleX. Column 0 holds the labels; column 1
            // is the only other column, and the value cells below ask for column index 2.
            column = new ColumnDefinition();
            // Column widths scale with ScaleX. At 1.0 they are 130 and 140, 270 in total.
            column.Width = new GridLength(130 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(140 * ScaleX);
            table.ColumnDefinitions.Add(column);


            // The container is a one-cell Grid whose only child is the Viewbox at row 0, column 0.
            // The container is what carries the margin and gets added to Page.
            container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());

            viewbox = new Viewbox();

            // The left and top margin parts are in page coordinates from ToPageX and ToPageY,
            // while right and bottom are the raw method arguments.
            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            // The Viewbox is aligned left inside the container, while the container itself
            // stretches horizontally inside Page.
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;

            // The first RowDefinition is added before row starts at -1. Each later row adds its
            // own RowDefinition and then increments row, so row always equals the index of the row
            // just added. After the fourteenth row it is 13.
            table.RowDefinitions.Add(new RowDefinition());
            row = -1;

            // Row 0 pairs labels[0] with a sex name. Every label cell uses the label font settings
            // and DegreeColor, and every value cell uses TextColor.
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[0];
            table.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(textBlock, row);
            // Grid clamps a column index beyond its last column to the last column. With two
            // columns defined, this index 2 places the value in column 1, the 140-wide column, and
            // the same holds for every value cell below.
            Grid.SetColumn(textBlock, 2);
            // Sex is cast to int and used directly as the SexNames index, with no range check in
            // this method.
            textBlock.Text = SexNames[(int)BirthData.Sex];
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[1];
            table.Children.Add(textBlock);

            textBlock = new TextBlock();
            // Row 1 shows the birth date as DateToStr formats it, in the number font at the larger
            // CellFontSize.
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.NumberFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            textBlock.Text = BirthData.DOB.DateToStr();
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[2];
            table.Children.Add(textBlock);

            // The weekday index is DayNum plus dZone divided by 360, minus one, reduced modulo 7
            // by FloorRemainder. For example, with DayNum 10 and dZone 0 the argument is 9, giving
            // index 2 and DayNames[2].
            dayIndex = (short)CalculationHelpers.FloorRemainder(BirthData.DayNum + (BirthData.dZone / 360) - 1, 7);
            textBlock = new TextBlock();
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            // dayIndex is stored as a short and cast back to int for the DayNames lookup.
            textBlock.Text = DayNames[(int)dayIndex];
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[3];
            table.Children.Add(textBlock);

            // This value cell mixes two fonts, so the TextBlock itself sets no font and each Run
            // carries its own family, size, weight, style and color. The first Run holds the
            // formatted time at CellFontSize; the second holds the unit suffix at SmallFontSize2.
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            run = new Run();
            run.FontFamily = Fonts.NumberFontFamily;
            run.Text = BirthData.TOB.TimeToStrFull();
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFontFamily;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            // The suffix starts with a space so it stays separate from the number in the first
            // Run. The same rule applies to every suffix Run in the rows below.
            run.Text = " " + TimeUnitLabels[0];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[4];
            table.Children.Add(textBlock);
            // For the ghati row, the shared Astronomy field is replaced with a new
            // DallaRa.Astronomy on every call. Any other code that reads Astronomy afterwards sees
            // this instance. TimeToGhati takes the birth date and birth time, and its double
            // result is formatted into text.
            text = "";
            Astronomy = new DallaRa.Astronomy();
            ghati = Astronomy.TimeToGhati(BirthData.DOB, BirthData.TOB);
            formatter.FormatHourMinuteSecondRound(ghati, out text);

            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            run = new Run();
            run.FontFamily = Fonts.NumberFontFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFontFamily;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            // This row's suffix uses TimeUnitLabels[1], while the birth time and both correction
            // rows use TimeUnitLabels[0].
            run.Text = " " + TimeUnitLabels[1];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[5];
            table.Children.Add(textBlock);

            // Country and, in the next row, City are plain strings from BirthData, set as whole
            // TextBlock text with no unit suffix.
            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.NumberFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            textBlock.Text = BirthData.Country;
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[6];
            table.Children.Add(textBlock);

            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.NumberFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            textBlock.Text = BirthData.City;
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[7];
            table.Children.Add(textBlock);//Geographical Latitude

            // For the latitude row, LatLongToStrShort gives the numeric part. The direction word
            // is added as a separate Run, in the same way as for longitude and the time zone.
            text = BirthData.Latitude.LatLongToStrShort();
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            run = new Run();
            run.FontFamily = Fonts.NumberFontFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFontFamily;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            // DirectionLbl turns the latitude's Direction into an index into the expanded
            // DirectionLabelsFullNm segments. That resource is fetched and expanded again for each
            // of the three rows that use it.
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(BirthData.Latitude.Direction)];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[8];
            table.Children.Add(textBlock);//Geographical Longitude

            // Longitude follows the latitude pattern exactly, with its own Direction giving the
            // index for the suffix word.
            text = BirthData.Longitude.LatLongToStrShort();
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            run = new Run();
            run.FontFamily = Fonts.NumberFontFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFontFamily;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(BirthData.Longitude.Direction)];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[9];
            table.Children.Add(textBlock); //Time Zone

            // The time zone is formatted with the same LatLongToStrShort and direction suffix as
            // the coordinates, using Zone's own Direction.
            text = BirthData.Zone.LatLongToStrShort();
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            run = new Run();
            run.FontFamily = Fonts.NumberFontFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFontFamily;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(BirthData.Zone.Direction)];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);

            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[10];
            table.Children.Add(textBlock);
            // Row 10 shows TotCor minus TCor, and row 11 shows TCor alone, so together the two
            // rows add up to TotCor. For example, with TotCor 0.5 and TCor 0.2, row 10 receives
            // 0.3 and row 11 receives 0.2 before FormatSignedHms formats them.
            formatter.FormatSignedHms(BirthData.TotCor - BirthData.TCor, out text);
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            run = new Run();
            run.FontFamily = Fonts.NumberFontFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFontFamily;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Text = " " + TimeUnitLabels[0];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[11];
            table.Children.Add(textBlock);
            // text is overwritten here by the second FormatSignedHms call, so the run below shows
            // TCor and nothing from the previous row.
            formatter.FormatSignedHms(BirthData.TCor, out text);
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            run = new Run();
            run.FontFamily = Fonts.NumberFontFamily;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFontFamily;
            run.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            run.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            run.Text = " " + TimeUnitLabels[0];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            textBlock.Inlines.Add(run);
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[12];
            table.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            // AvakhadaIndex is known to be non-negative because of the early return, but its upper
            // bound against AvakhadaNames is not checked in this method.
            textBlock.Text = AvakhadaNames[AvakhadaIndex];
            table.Children.Add(textBlock);


            table.RowDefinitions.Add(new RowDefinition());
            row++;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.LabelFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.LabelFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.LabelFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.DegreeColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            textBlock.Text = labels[13];
            table.Children.Add(textBlock);


            textBlock = new TextBlock();
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFontFamily;
            textBlock.FontWeight = GetFontWeight(Fonts.TextFontStyle);
            textBlock.FontStyle = GetFontStyle(Fonts.TextFontStyle);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(CellMargin, 0, 0, 0);
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextColor);
            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 2);
            // NakshatraIndex indexes NakshatraNames3 with no range check in this method. The label
            // for this last row is labels[13].
            textBlock.Text = NakshatraNames3[NakshatraIndex];
            table.Children.Add(textBlock);


            // A Border is always created and always wraps the table. Only when ShowBorder is set
            // does it get a one-unit outline in BorderColor with BorderCornerRadius corners;
            // otherwise it keeps its default settings.
            border = new Border();
            if (ShowBorder)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.BorderColor);
                border.CornerRadius = new CornerRadius(BorderCornerRadius);
            }
            // At this point row is 13. AddVerticalRules receives 0, the row count 14 and
            // lastLabelColumn 1; AddRangeRowRules receives 0, column 2 and the last row index 13.
            // Both take table by ref and run after all fourteen rows exist, so adding a row after
            // these calls would leave it out of their ranges.
            lastLabelColumn = 1;
            AddVerticalRules(ref table, 0, row + 1, lastLabelColumn);
            AddRangeRowRules(ref table, 0, lastLabelColumn + 1, row);
            // The tree is assembled from the inside out: table into the border, the border into
            // the Viewbox, the Viewbox into the container. Only then is the container appended to
            // Page. Each call that gets past the AvakhadaIndex check appends another container to
            // Page.
            border.Child = table;
            viewbox.Child = border;
            container.Children.Add(viewbox);
            Page.Children.Add(container);

        }
        #endregion 
	}
}

/*
 * Builds a two-row details block for a printed page and appends it to Page. BuildDetailsPanel2
 * first derives one font scale from the page size and sets five font-size fields from it. It then
 * fills a two-row Grid, with each row holding a Viewbox around a horizontal line of label and
 * value TextBlocks. The first row shows date, time, weekday, city and the ayanamsa label and value
 * from a DallaRa.Teva calculation. The second row shows latitude, longitude, zone and TotCor.
 * Labels come from HeaderTexts, which the method itself rebuilds from LanguageResources before any
 * row is filled.
 */
namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Lays out the details block inside the given margins and size. The block is a Grid with
        /// two equal rows, and each row is a Viewbox wrapping a StackPanel that holds one centered
        /// horizontal StackPanel. Every label TextBlock shares one look (TextFamily03, bold,
        /// ThemeColor05, LabelFontSize). Every value uses TextFamily25, TextStyle05 weight and
        /// style, and ThemeColor10. A 5-unit right margin on each block spaces the items. Each call
        /// adds a new Grid to Page, so calling it twice puts two blocks on the page.
        /// </summary>
        private void BuildDetailsPanel2(double left, double right, double top, double bottom, double width, double height)
        {
            // This instance is used only for FormatSignedHms on the ayanamsa value and on TotCor.
            // FloorRemainder is called on the type itself.
            CalculationHelpers calc = new CalculationHelpers();

            double marginLeft = left, marginRight = right, marginBottom = bottom;

            System.Windows.Controls.StackPanel rowPanel = new System.Windows.Controls.StackPanel();
            BaseOffset = 0;

            // ComputeScale runs before ScaleX and ScaleY are read on the next lines, so it has to
            // stay ahead of them.
            ComputeScale(width, height);
            // The smaller of ScaleX and ScaleY becomes the single factor for every font size below, so
            // all text in the block scales together.
            double scaledLeft = ScaleHorizontal(marginLeft), scaledTop = ScaleVertical(top), scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // Each size is (base + Padding) times the shared scale, then truncated by the int
            // cast. For example, a base of 10, Padding of 2 and scale of 0.75 give (10 + 2) * 0.75
            // = 9, while a scale of 0.8 gives 9.6, which truncates to 9.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);

            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            // Both rows use the default star height, so each row gets half of the grid's height.
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition()); grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // By default a Viewbox stretches its child uniformly to fill the cell. The font sizes
            // therefore set the proportions within a row, and the Viewbox sets the final size on
            // the page.
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Only the left and top margins go through ScaleHorizontal and ScaleVertical. The
            // right and bottom margins are used as passed in.
            grid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, marginRight, marginBottom);
            // The grid's size is the requested width and height multiplied by WidthScale and
            // HeightScale.
            grid.Width = width * WidthScale; grid.Height = height * HeightScale;
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0); System.Windows.Controls.Grid.SetColumn(viewbox, 0);

            string text;
            System.Windows.Controls.TextBlock textBlock;
            System.Windows.Controls.StackPanel linePanel;
            short dayIndex;
            double[] planetDegrees; byte[] byteResult3, byteResult1, byteResult2; int[] intResults; int ayanamsaIndex; double ayanamsaValue;
            DallaRa.Teva calculator;
            string ayanamsaLabel; System.Windows.Documents.Run run;

            // Builds one comma-joined string from chosen segments of several resources and splits
            // it into HeaderTexts. Index 0 is Date[0], 1 is Time[0], 2 is Day1[0] and 3 is
            // lRahuKaal[2]. Index 4 is tPlanetDegree[9], and indexes 5 to 8 are lBirthDetails[7]
            // to [10]. A comma inside any chosen segment would shift every later index by one.
            text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] +
                "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0] + "," +
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[2] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[9]
                + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8]
                + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[10];
            // HeaderTexts is rebuilt on every call, so the labels follow the current
            // LanguageResources.
            HeaderTexts = text.Split(',');

            // Row 0 alternates label and value pairs: date, time, weekday, city, then the ayanamsa
            // label with its value.
            linePanel = new System.Windows.Controls.StackPanel();
            linePanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            linePanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[0];
            linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25; textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // The value comes from WorkingSet.DOB as formatted by DateToStr.
            textBlock.Text = WorkingSet.DOB.DateToStr();
            linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[1];
            linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25; textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // Time of birth is shown in the full format from TimeToStrFull.
            textBlock.Text = WorkingSet.TOB.TimeToStrFull();
            linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[2];
            // The weekday index is DayNum plus a fraction of a day from dZone/360, minus one,
            // reduced modulo 7 and truncated by the short cast. It must land in 0 to 6 to index
            // DayNames. For example, DayNum 10 with dZone 0 gives 9, whose remainder is 2, so
            // DayNames[2] is shown. With dZone 180 the value is 9.5, whose remainder 2.5 truncates
            // to 2 as well.
            linePanel.Children.Add(textBlock); dayIndex = (short)CalculationHelpers.FloorRemainder(WorkingSet.DayNum + WorkingSet.dZone / 360d - 1, 7);
            textBlock = new System.Windows.Controls.TextBlock();
            // The weekday name uses SmallFontSize2 and TextFamily05 instead of the value font that
            // the other values use.
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFamily05; textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = DayNames[dayIndex];
            linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // HeaderTexts[3] is the lRahuKaal segment, and it labels the city value.
            textBlock.Text = HeaderTexts[3];
            linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = CellFontSize; textBlock.FontFamily = Fonts.TextFamily25; textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = WorkingSet.City;
            linePanel.Children.Add(textBlock);
            // The package type is set on the shared DallaRa.GlobalFunction before the calculator
            // is constructed and run.
            DallaRa.GlobalFunction.gPackageType = 12;
            calculator = new DallaRa.Teva();
            // Of the many outputs from this call, the method reads only ayanamsaIndex and
            // ayanamsaValue.
            calculator.CallPlanetDegreeCalc(out planetDegrees, out byteResult1, out byteResult2, out byteResult3, out intResults, out ayanamsaIndex, out ayanamsaValue);
            ayanamsaLabel = "";
            // Indexes below 10 name their AyanamsaNames entry directly. Any higher index reuses
            // AyanamsaNames[10] with the offset added as a number. For example, index 12 yields
            // AyanamsaNames[10] + "2" + " " + MiscStrings[1]. AyanamsaNames needs at least 11
            // entries for the second branch to work.
            if (ayanamsaIndex < 10)
            {
                ayanamsaLabel = AyanamsaNames[ayanamsaIndex] + " " + MiscStrings[1];
            }
            else
            {
                ayanamsaLabel = AyanamsaNames[10] + (ayanamsaIndex - 10) + " " + MiscStrings[1];
            }
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // The built ayanamsa label is styled as a label even though it is not taken from
            // HeaderTexts.
            textBlock.Text = ayanamsaLabel;
            linePanel.Children.Add(textBlock);
            // FormatSignedHms writes into text and overwrites the header string. That is harmless
            // here because HeaderTexts was already split from it.
            calc.FormatSignedHms(ayanamsaValue, out text);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = CellFontSize; textBlock.FontFamily = Fonts.TextFamily25; textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // The " : " prefix separates the ayanamsa value from its label, because this label has
            // no separator of its own.
            textBlock.Text = " : " + text;
            linePanel.Children.Add(textBlock);
            // Finishes row 0 by nesting the line into rowPanel, then the Viewbox, then grid row 0.
            rowPanel.Children.Add(linePanel); viewbox.Child = rowPanel; grid.Children.Add(viewbox);

            // Row 1 needs a new Viewbox and a new rowPanel, because a WPF element can have only
            // one parent.
            viewbox = new System.Windows.Controls.Viewbox();
            System.Windows.Controls.Grid.SetRow(viewbox,1);
            System.Windows.Controls.Grid.SetColumn(viewbox,0);
            rowPanel = new System.Windows.Controls.StackPanel();
            linePanel = new System.Windows.Controls.StackPanel();
            linePanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            linePanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // HeaderTexts[5] to [8] label latitude, longitude, zone and TotCor in that order.
            textBlock.Text = HeaderTexts[5];
            linePanel.Children.Add(textBlock);
            // Each coordinate value is one TextBlock with two Runs. The number from
            // LatLongToStrShort is at CellFontSize, and a direction word is at SmallFontSize2.
            // Because both Runs share one TextBlock, the number and the direction stay together as
            // a single item in the line.
            text = WorkingSet.Latitude.LatLongToStrShort();
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily05;
            // DirectionLbl maps the coordinate's Direction to an int. That int picks a segment
            // from the expanded DirectionLabelsFullNm resource, so it must fall within that
            // segment array.
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[
                (int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Latitude.Direction)];
            run.FontSize = SmallFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run); linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[6];
            linePanel.Children.Add(textBlock);
            // Longitude follows the same two-Run pattern as latitude, with its own Direction
            // choosing the word.
            text = WorkingSet.Longitude.LatLongToStrShort();
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily05;
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[
                (int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Longitude.Direction)];
            run.FontSize = SmallFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run); linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[7];
            linePanel.Children.Add(textBlock);
            // Zone is formatted with LatLongToStrShort and given a direction word in the same way
            // as the coordinates.
            text = WorkingSet.Zone.LatLongToStrShort();
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily05;
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[
                (int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Zone.Direction)];
            run.FontSize = SmallFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run); linePanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03; textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[8];
            linePanel.Children.Add(textBlock);
            // TotCor is formatted by the same FormatSignedHms used for the ayanamsa value. It is
            // followed by a smaller TimeUnitLabels[0] suffix instead of a direction word.
            calc.FormatSignedHms(WorkingSet.TotCor, out text);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05); textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = Fonts.TextFamily05;
            run.Text = " " + TimeUnitLabels[0];
            run.FontSize = SmallFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run); linePanel.Children.Add(textBlock);
            // Finishes row 1 in the same nesting as row 0 and places it in grid row 1, as set on
            // this Viewbox earlier.
            rowPanel.Children.Add(linePanel); viewbox.Child = rowPanel; grid.Children.Add(viewbox);

            // The finished block goes onto Page only here, after both rows are filled.
            Page.Children.Add(grid);
        }
    }
}

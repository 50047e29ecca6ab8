/*
 * Builds three printed blocks and adds each to Page: a birth details grid, a line showing the
 * ayanamsa name and value, and a dasha balance line. Each builder follows the same steps. It
 * zeroes BaseOffset and calls ComputeScale for its box. It then takes the smaller of ScaleX and
 * ScaleY as the font scale, sets the shared font-size fields from that scale, and wraps its
 * content in a Viewbox sized by WidthScale and HeightScale. The font-size fields SmallFontSize2,
 * CellFontSize, LabelFontSize and TitleFontSize2 live on the instance, so each builder overwrites
 * values an earlier one set. The ayanamsa and dasha builders call SwitchToPrintingAyanamsa before
 * their calculations and RestoreAyanamsa after adding to Page.
 */
#pragma warning disable 108

#pragma warning disable 114
namespace Horoscope {
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Documents;
    
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Adds a three-row birth details grid to Page. Row 0 holds date, time, weekday and city.
        /// Row 1 holds latitude, longitude and zone, each with a direction word, plus the time
        /// correction. Row 2 holds kpNo. It also overwrites SmallFontSize2, LabelFontSize,
        /// CellFontSize and HeaderTexts, which other code on this instance may read.
        /// </summary>
        private void BuildBirthDetails2(double left, double right, double top, double bottom, double width, double height) {
            DegreeFormatter formatter = new DegreeFormatter();
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // BaseOffset is cleared before ComputeScale, and every builder here repeats this pair
            // before reading ScaleX, ScaleY, ScaleHorizontal or ScaleVertical.
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(top);
            // The scale is the smaller of ScaleX and ScaleY, so fonts follow the tighter axis. For
            // example, ScaleX 1.2 and ScaleY 0.8 give 0.8.
            double scale = this.ScaleX;
            if ((this.ScaleX > this.ScaleY)) {
                scale = this.ScaleY;
            }
            // The int cast truncates instead of rounding. For example, BaseSize 12 with Padding 2
            // at scale 0.8 gives 11.2, which becomes 11.
            this.SmallFontSize2 = ((int)((this.BaseSize + this.Padding) * scale));
            this.LabelFontSize = ((int)((this.LabelBaseSize + this.Padding) * scale));
            this.CellFontSize = ((int)((this.ValueBaseSize + this.Padding) * scale));
            // The grid has three rows and one column. Each row gets its own Viewbox, so each line
            // scales to fit its row on its own rather than sharing one scale with the others.
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Only left and top go through ScaleHorizontal and ScaleVertical; right and bottom are used exactly as
            // passed in.
            grid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            // The grid size uses WidthScale and HeightScale, not the font scale computed above, so
            // the box and its text are scaled by separate factors.
            grid.Width = (width * this.WidthScale);
            grid.Height = (height * this.HeightScale);
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            // The 21 slots hold 11 resource pieces joined by 10 commas. Joining and re-splitting
            // on ',' gives HeaderTexts entries 0 to 10 in slot order, so slot 2k becomes
            // HeaderTexts[k]. Each piece must be free of commas; one stray comma would shift every
            // later entry by one.
            string[] headerParts = new string[21];
            // Each label is one element of a resource string cut up by SplitResourceText, and the
            // index after the call picks that element. For example, lBirthDetails supplies
            // elements 7, 8 and 9 for HeaderTexts 5, 6 and 7.
            headerParts[0] = ChartData.SplitResourceText(this.LanguageResources.GetString("Date"), ref this.LanguageResources)[0];
            headerParts[1] = ",";
            headerParts[2] = ChartData.SplitResourceText(this.LanguageResources.GetString("Time"), ref this.LanguageResources)[0];
            headerParts[3] = ",";
            headerParts[4] = ChartData.SplitResourceText(this.LanguageResources.GetString("Day1"), ref this.LanguageResources)[0];
            headerParts[5] = ",";
            headerParts[6] = ChartData.SplitResourceText(this.LanguageResources.GetString("lRahuKaal"), ref this.LanguageResources)[2];
            headerParts[7] = ",";
            headerParts[8] = ChartData.SplitResourceText(this.LanguageResources.GetString("tPlanetDegree"), ref this.LanguageResources)[9];
            headerParts[9] = ",";
            headerParts[10] = ChartData.SplitResourceText(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[7];
            headerParts[11] = ",";
            headerParts[12] = ChartData.SplitResourceText(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[8];
            headerParts[13] = ",";
            headerParts[14] = ChartData.SplitResourceText(this.LanguageResources.GetString("lBirthDetails"), ref this.LanguageResources)[9];
            headerParts[15] = ",";
            headerParts[16] = ChartData.SplitResourceText(this.LanguageResources.GetString("TimeCorrection"), ref this.LanguageResources)[0];
            headerParts[17] = ",";
            headerParts[18] = ChartData.SplitResourceText(this.LanguageResources.GetString("PrnKPHeader"), ref this.LanguageResources)[5];
            headerParts[19] = ",";
            headerParts[20] = ChartData.SplitResourceText(this.LanguageResources.GetString("PrnKPHeader"), ref this.LanguageResources)[6];
            string text = string.Concat(headerParts);
            // This method reads HeaderTexts 0 to 3 in row 0, 5 to 8 in row 1 and 9 in row 2.
            // Entries 4 and 10 stay in the field for other readers.
            this.HeaderTexts = text.Split(',');
            System.Windows.Controls.StackPanel rowPanel = new System.Windows.Controls.StackPanel();
            rowPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            rowPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            // Row 0 alternates label and value blocks. Labels are bold TextFamily03 at
            // LabelFontSize in DegreeColor; values use TextFamily25 at CellFontSize in TextColor
            // with TextStyle05 weight and style. Each block has a 5-unit right margin for spacing.
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[0];
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.CellFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily25;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // DateToStr and TimeToStrFull on WorkingSet's DOB and TOB produce the displayed
            // strings; their formats come from those methods.
            textBlock.Text = this.WorkingSet.DOB.DateToStr();
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[1];
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.CellFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily25;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.WorkingSet.TOB.TimeToStrFull();
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[2];
            rowPanel.Children.Add(textBlock);
            // The zone value dZone divided by 360 is added to DayNum as part of a day before
            // subtracting 1 and reducing by 7. The cast to short drops any fraction, and the
            // result indexes DayNames. For example, with DayNum 10 and dZone 0, (10 - 1) reduced
            // by 7 gives 2, so DayNames[2] is shown.
            short dayIndex = ((short)(DegreeFormatter.FloorRemainder(((this.WorkingSet.DayNum + (this.WorkingSet.dZone / 360d)) - 1), 7)));
            textBlock = new System.Windows.Controls.TextBlock();
            // The weekday name uses the smaller SmallFontSize2 and TextFamily05, unlike the other
            // values in this row.
            textBlock.FontSize = ((double)(this.SmallFontSize2));
            textBlock.FontFamily = this.Fonts.TextFamily05;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.DayNames[dayIndex];
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[3];
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.CellFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily25;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.WorkingSet.City;
            rowPanel.Children.Add(textBlock);
            // Row 0 is now complete. The nesting is rowPanel inside outerPanel inside viewbox,
            // placed in grid row 0.
            outerPanel.Children.Add(rowPanel);
            viewbox.Child = outerPanel;
            grid.Children.Add(viewbox);
            // The viewbox, outerPanel and rowPanel variables are replaced with fresh objects for
            // row 1. The row-0 objects stay attached to the grid.
            viewbox = new System.Windows.Controls.Viewbox();
            System.Windows.Controls.Grid.SetRow(viewbox, 1);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rowPanel = new System.Windows.Controls.StackPanel();
            rowPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            rowPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[5];
            rowPanel.Children.Add(textBlock);
            // The text variable, which last held the joined header string, is reused for each
            // formatted coordinate value.
            text = this.WorkingSet.Latitude.LatLongToStrShort();
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // Each coordinate value is one TextBlock with two Runs. The number uses CellFontSize
            // and TextFamily25, and the direction word that follows uses SmallFontSize2 and
            // TextFamily05.
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = ((double)(this.CellFontSize));
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontFamily = this.Fonts.TextFamily05;
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            // DirectionLbl maps the latitude's Direction to an int index into the pieces of
            // DirectionLabelsFullNm. A space is added before the word so it sits apart from the
            // number.
            run.Text = (" " + ChartData.SplitResourceText(this.LanguageResources.GetString("DirectionLabelsFullNm"), ref this.LanguageResources)[((int)(DallaRa.GlobalFunction.DirectionLbl(this.WorkingSet.Latitude.Direction)))]);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[6];
            rowPanel.Children.Add(textBlock);
            text = this.WorkingSet.Longitude.LatLongToStrShort();
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = ((double)(this.CellFontSize));
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontFamily = this.Fonts.TextFamily05;
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            // Longitude gets the same number-plus-direction treatment as latitude, with its own
            // Direction.
            run.Text = (" " + ChartData.SplitResourceText(this.LanguageResources.GetString("DirectionLabelsFullNm"), ref this.LanguageResources)[((int)(DallaRa.GlobalFunction.DirectionLbl(this.WorkingSet.Longitude.Direction)))]);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[7];
            rowPanel.Children.Add(textBlock);
            // Zone is formatted with the same LatLongToStrShort and direction-word pair as the
            // coordinates.
            text = this.WorkingSet.Zone.LatLongToStrShort();
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = ((double)(this.CellFontSize));
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontFamily = this.Fonts.TextFamily05;
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Text = (" " + ChartData.SplitResourceText(this.LanguageResources.GetString("DirectionLabelsFullNm"), ref this.LanguageResources)[((int)(DallaRa.GlobalFunction.DirectionLbl(this.WorkingSet.Zone.Direction)))]);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[8];
            rowPanel.Children.Add(textBlock);
            // FormatSignedHms writes the time correction TotCor into text through its out
            // parameter. TimeUnitLabels[0] is then appended in the smaller font.
            formatter.FormatSignedHms(this.WorkingSet.TotCor, out text);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = ((double)(this.CellFontSize));
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = ((double)(this.SmallFontSize2));
            run.FontFamily = this.Fonts.TextFamily05;
            run.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            run.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            run.Text = (" " + this.TimeUnitLabels[0]);
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            outerPanel.Children.Add(rowPanel);
            viewbox.Child = outerPanel;
            // Row 1 goes into grid row 1 the same way row 0 went into row 0.
            grid.Children.Add(viewbox);
            viewbox = new System.Windows.Controls.Viewbox();
            System.Windows.Controls.Grid.SetRow(viewbox, 2);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            outerPanel = new System.Windows.Controls.StackPanel();
            outerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            rowPanel = new System.Windows.Controls.StackPanel();
            rowPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            rowPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.LabelFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily03;
            textBlock.FontWeight = System.Windows.FontWeights.Bold;
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = this.HeaderTexts[9];
            rowPanel.Children.Add(textBlock);
            textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontSize = ((double)(this.CellFontSize));
            textBlock.FontFamily = this.Fonts.TextFamily25;
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle05);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle05);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // Row 2 shows only the HeaderTexts[9] label followed by kpNo as a plain string.
            textBlock.Text = this.kpNo.ToString();
            rowPanel.Children.Add(textBlock);
            outerPanel.Children.Add(rowPanel);
            viewbox.Child = outerPanel;
            grid.Children.Add(viewbox);
            // The grid joins Page only after all three rows are filled, so Page never holds a
            // partly built block from this method.
            this.Page.Children.Add(grid);
        }

        /// <summary>
        /// Adds a one-row, centred grid to Page showing an ayanamsa label and its signed value,
        /// both taken from a planet-degree calculation. It also overwrites SmallFontSize2 and
        /// CellFontSize.
        /// </summary>
        private void AddPlanetDegreeRow(double left, double right, double top, double bottom, double width, double height) {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            double scale = this.ScaleX;
            if ((this.ScaleX > this.ScaleY)) {
                scale = this.ScaleY;
            }
            // SmallFontSize2 is taken from TitleBaseSize here, replacing any value
            // BuildBirthDetails2 left.
            this.SmallFontSize2 = ((int)((this.TitleBaseSize + this.Padding) * scale));
            // ChartType 0 and 11 keep the full TitleBaseSize base; every other type takes 4 off before
            // padding and scaling. With TitleBaseSize 14, Padding 2 and scale 1, that is 16 against 12.
            if (((this.ChartType != 0) 
                        && (this.ChartType != 11))) {
                // ChartType 0 and 11 keep the full TitleBaseSize base; every other type takes 4
                // off before padding and scaling. With TitleBaseSize 14, Padding 2 and scale 1,
                // that is 16 against 12.
                this.CellFontSize = ((int)(((this.TitleBaseSize - 4) 
                                + this.Padding) * scale));
            }
            else {
                this.CellFontSize = ((int)((this.TitleBaseSize + this.Padding) * scale));
            }
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(top);
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            grid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            grid.Width = (width * this.WidthScale);
            grid.Height = (height * this.HeightScale);
            grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(viewbox, 0);
            System.Windows.Controls.Grid.SetColumn(viewbox, 0);
            DegreeFormatter formatter = new DegreeFormatter();
            // SwitchToPrintingAyanamsa is paired with RestoreAyanamsa as the last step of the
            // method. The restore runs only if everything between them returns normally.
            this.SwitchToPrintingAyanamsa();
            double[] degrees;
            byte[] subLords;
            byte[] signLords;
            byte[] starLords;
            int[] houses;
            int ayanamsaIndex;
            double ayanamsaValue;
            // The global ayanamsa name is saved, forced to 'K' for the calculator call alone, and
            // put back right after. Anything else reading OptAyanamsaName during the call sees
            // 'K'.
            char savedAyanamsaName = DallaRa.GlobalFunction.OptAyanamsaName;
            DallaRa.GlobalFunction.OptAyanamsaName = 'K';
            // gPackageType is set to 12 before the calculator is built and is still 12 after this
            // method returns.
            DallaRa.GlobalFunction.gPackageType = 12;
            DallaRa.Teva calculator = new DallaRa.Teva();
            // Of the calculator's out values, only ayanamsaIndex and ayanamsaValue are read
            // afterwards.
            calculator.CallPlanetDegreeCalc(out degrees, out signLords, out starLords, out subLords, out houses, out ayanamsaIndex, out ayanamsaValue);
            DallaRa.GlobalFunction.OptAyanamsaName = savedAyanamsaName;
            string ayanamsaText = "";
            string ayanamsaLabel = "";
            // Indexes 0 to 9 name the ayanamsa directly. Index 10 and above use AyanamsaNames[10]
            // followed by the offset from 10. For example, index 13 gives AyanamsaNames[10] + "3 "
            // + MiscStrings[1], with no space between the name and the number.
            if ((ayanamsaIndex < 10)) {
                ayanamsaLabel = (this.AyanamsaNames[ayanamsaIndex] + (" " + this.MiscStrings[1]));
            }
            else {
                ayanamsaLabel = (this.AyanamsaNames[10] + ((ayanamsaIndex - 10) 
                                + (" " + this.MiscStrings[1])));
            }
            DallaRa.Astronomy astronomy = new DallaRa.Astronomy();
            // The ayanamsa value is formatted by the same signed FormatSignedHms used for the time
            // correction in BuildBirthDetails2.
            formatter.FormatSignedHms(ayanamsaValue, out ayanamsaText);
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            panel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // The label run uses TextFamily06 at SmallFontSize2, and the " : "-prefixed value run
            // uses TextFamily25 at CellFontSize. Both are drawn in HeaderColor.
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily06;
            run.Text = ayanamsaLabel;
            run.FontSize = ((double)(this.SmallFontSize2));
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = (" : " + ayanamsaText);
            run.FontSize = ((double)(this.CellFontSize));
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            textBlock.Inlines.Add(run);
            panel.Children.Add(textBlock);
            viewbox.Child = panel;
            grid.Children.Add(viewbox);
            this.Page.Children.Add(grid);
            // The restore comes after the grid is on Page, so the whole row is built under the
            // printing ayanamsa.
            this.RestoreAyanamsa();
        }

        /// <summary>
        /// Adds a dasha balance line to Page. It has a label picked by labelIndex from
        /// PrnBalanceDashaStr, then " : ", then the runs AppendKpBalanceRuns adds for lord and
        /// balance. It overwrites TitleFontSize2 and CellFontSize.
        /// </summary>
        private void AddDashaBalanceRow(byte labelIndex, byte lord, int balance, double left, 
                double right, double top, double bottom, double width, double height) {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            this.BaseOffset = 0;
            this.ComputeScale(width, height);
            double scale = this.ScaleX;
            if ((this.ScaleX > this.ScaleY)) {
                scale = this.ScaleY;
            }
            // TitleFontSize2 comes from HeaderFontBase and is used for the label run and passed on
            // to AppendKpBalanceRuns.
            this.TitleFontSize2 = ((int)((this.HeaderFontBase + this.Padding) * scale));
            // The same ChartType rule as the ayanamsa row applies here: types other than 0 and 11
            // take 4 off HeaderFontBase for the value font.
            if (((this.ChartType != 0) 
                        && (this.ChartType != 11))) {
                this.CellFontSize = ((int)(((this.HeaderFontBase - 4) 
                                + this.Padding) * scale));
            }
            else {
                this.CellFontSize = ((int)((this.HeaderFontBase + this.Padding) * scale));
            }
            double scaledLeft = this.ScaleHorizontal(leftMargin);
            double scaledTop = this.ScaleVertical(top);
            System.Windows.Controls.StackPanel outerPanel = new System.Windows.Controls.StackPanel();
            // The outer and inner panels get the same scaled width and height. Only the outer
            // panel carries the margin, with left and top scaled and right and bottom as passed
            // in.
            outerPanel.Width = (width * this.WidthScale);
            outerPanel.Height = (height * this.HeightScale);
            outerPanel.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);
            outerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Uniform stretch keeps the text's proportions while the Viewbox fits it to the inner
            // panel.
            viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            new LeoDashaDisplay();
            System.Windows.Controls.StackPanel innerPanel = new System.Windows.Controls.StackPanel();
            innerPanel.Width = (width * this.WidthScale);
            innerPanel.Height = (height * this.HeightScale);
            innerPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            System.Windows.Controls.TextBlock textBlock = new System.Windows.Controls.TextBlock();
            textBlock.FontWeight = this.GetFontWeight(this.Fonts.TextStyle06);
            textBlock.FontStyle = this.GetFontStyle(this.Fonts.TextStyle06);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily06;
            // labelIndex must fall within the pieces of the split PrnBalanceDashaStr resource,
            // since it indexes that result directly.
            run.Text = ChartData.SplitResourceText(this.LanguageResources.GetString("PrnBalanceDashaStr"), 
                    ref this.LanguageResources)[((int)(labelIndex))];
            run.FontSize = ((double)(this.TitleFontSize2));
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            textBlock.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontFamily = this.Fonts.TextFamily25;
            run.Text = " : ";
            run.FontSize = ((double)(this.CellFontSize));
            run.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            textBlock.Inlines.Add(run);
            // The printing ayanamsa is switched in just before AppendKpBalanceRuns, after the
            // label runs are built, so only the balance computation runs under it.
            this.SwitchToPrintingAyanamsa();
            // AppendKpBalanceRuns gets the whole split PrnBalanceDashaStr array, the chart type,
            // the lord, the balance and both font sizes. textBlock is passed by ref, and its runs
            // land after the " : " separator already in it.
            this.AppendKpBalanceRuns(ChartData.SplitResourceText(this.LanguageResources.GetString("PrnBalanceDashaStr"), 
                    ref this.LanguageResources), this.ChartType, lord, balance, ref textBlock, this.TitleFontSize2, this.CellFontSize);
            innerPanel.Children.Add(textBlock);
            viewbox.Child = innerPanel;
            outerPanel.Children.Add(viewbox);
            // The outer panel joins Page before RestoreAyanamsa runs, the same order as in the
            // ayanamsa row.
            this.Page.Children.Add(outerPanel);
            this.RestoreAyanamsa();
        }
    }
}

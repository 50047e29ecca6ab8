/*
 * Builds one block of a printed horoscope page: three horizontal rows of label and value pairs
 * showing birth date, time, weekday and place, then latitude, longitude, zone and time correction,
 * then ayanamsa, fortuna and kpNo. BuildPrintLayout15 first derives margins and font sizes from
 * the page scale, then reads localized labels into HeaderTexts and fills each row from WorkingSet.
 * The ayanamsa and fortuna values come from Teva and House_KP, called between
 * SwitchToPrintingAyanamsa and RestoreAyanamsa with GlobalFunction.gPackageType set to 12. The
 * grid it builds shares state with the rest of LeoPrinting through the font-size fields,
 * HeaderTexts and Page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using Horoscope;

namespace Horoscope
{
    /// <summary>
    /// Horo Report Template
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Horo - Set Details
        /// </summary>
        private void BuildPrintLayout15(double left, double right, double top, double bottom, double widthScale, double heightScale)
        {
            // Builds the details block as a three-row grid. Row 0 holds date, time, weekday and
            // place. Row 1 holds latitude, longitude, zone and time correction. Row 2 holds the
            // ayanamsa, fortuna and kpNo. The grid is added to Page only at the end.
            CalculationHelpers formatter = new CalculationHelpers();
            Grid layoutGrid;
            Viewbox viewbox;
            StackPanel outerPanel;
            StackPanel rowPanel;
            TextBlock textBlock;
            string text;
            short dayIndex;
            double ayanamsaValue;
            double fortunaDegree;
            byte fortunaSign;
            double[] planetDegrees;
            byte[] signValues, starValues, subValues;
            int[] houseValues;
            int ayanamsaIndex;
            // Left and top go through ScaleHorizontal and ScaleVertical below, while right and
            // bottom go into the grid margin unchanged, so only two of the four margins follow the
            // page scale.
            double leftEdge = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // outerPanel, rowPanel, viewbox and textBlock are reused: each is replaced with a new
            // instance before the next row or cell, and the older instance stays alive as a child
            // of the tree it was added to.
            outerPanel = new StackPanel();
            outerPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            // BaseOffset is zeroed before ComputeScale runs and before the margins below are converted
            // with ScaleHorizontal and ScaleVertical.
            BaseOffset = 0;
            ComputeScale(widthScale, heightScale);
            // These two calls read the scale set by ComputeScale, so moving them above it would
            // convert the margins with a stale scale.
            double marginLeft = ScaleHorizontal(leftEdge);
            double marginTop = ScaleVertical(top);
            // The smaller of ScaleX and ScaleY is used for every font, so text keeps its proportions
            // and fits the tighter of the two directions.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // Each size is (base + Padding) times the smaller scale, truncated by the int cast.
            // Example: ScaleX 1.2 and ScaleY 0.85 give scale 0.85; with base 10 and Padding 0 that
            // is 8.5, stored as 8.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // The three row definitions have no set height, so they share the grid height equally;
            // the single column spans the full width.
            layoutGrid = new Grid();
            layoutGrid.RowDefinitions.Add(new RowDefinition());
            layoutGrid.RowDefinitions.Add(new RowDefinition());
            layoutGrid.RowDefinitions.Add(new RowDefinition());
            layoutGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Each row's panel is wrapped in a Viewbox, which by WPF default stretches its child
            // uniformly to fit its cell, so a long row shrinks as a whole instead of being
            // clipped.
            viewbox = new Viewbox();
            layoutGrid.Margin = new System.Windows.Thickness(marginLeft, marginTop, rightMargin, bottomMargin);
            // The grid size is the passed scale times the class-wide WidthScale and HeightScale.
            layoutGrid.Width = widthScale * WidthScale;
            layoutGrid.Height = heightScale * HeightScale;
            layoutGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            // The eleven labels are joined with commas and split again at the next line, so any
            // label text that itself contains a comma adds an extra entry and shifts every later
            // index. The order fixes the meaning: 0 date, 1 time, 2 weekday, 3 place, 5 to 7
            // latitude, longitude and zone, 8 time correction, and 9 and 10 the two PrnKPHeader
            // entries.
            text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Date"), ref LanguageResources)[0] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Time"), ref LanguageResources)[0] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("Day1"), ref LanguageResources)[0] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lRahuKaal"), ref LanguageResources)[2] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tPlanetDegree"), ref LanguageResources)[9] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[9] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("TimeCorrection"), ref LanguageResources)[0] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources)[5] + "," + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources)[6];
            HeaderTexts = text.Split(',');
            rowPanel = new StackPanel();
            rowPanel.Orientation = Orientation.Horizontal;
            rowPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Every label cell in this method uses LabelFontSize, bold TextFamily03 and
            // ThemeColor05. The value cell after it uses CellFontSize, TextFamily25, the
            // TextStyle05 weight and style, and ThemeColor10. The right margin of 5 keeps a gap
            // before the next cell.
            textBlock = new TextBlock();
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[0];
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // The date string comes from DateToStr on WorkingSet.DOB and is printed as returned.
            textBlock.Text = WorkingSet.DOB.DateToStr();
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[1];
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // TimeToStrFull on WorkingSet.TOB supplies the full time string.
            textBlock.Text = WorkingSet.TOB.TimeToStrFull();
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[2];
            rowPanel.Children.Add(textBlock);
            // The day index is computed from DayNum plus the zone as a fraction of 360, minus one,
            // reduced modulo 7 and cast to short, which drops any fractional part. Example: DayNum
            // 10 with dZone 0 gives 9, whose remainder by 7 is 2, so DayNames[2] is printed.
            dayIndex = (short)CalculationHelpers.FloorRemainder(WorkingSet.DayNum + WorkingSet.dZone / 360d - 1d, 7d);
            textBlock = new TextBlock();
            // The weekday name is set in the smaller TextFamily05 font rather than the value font
            // used for date and time.
            textBlock.FontSize = SmallFontSize2;
            textBlock.FontFamily = Fonts.TextFamily05;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // DayNames must hold at least seven entries for any remainder from 0 to 6 to index it.
            textBlock.Text = DayNames[(int)dayIndex];
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[3];
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // The place cell shows WorkingSet.City as stored, under the label at HeaderTexts[3].
            textBlock.Text = WorkingSet.City;
            rowPanel.Children.Add(textBlock);
            // Row 0 is finished here: its panel goes into the viewbox, which joins the grid at row
            // 0 as set earlier by Grid.SetRow.
            outerPanel.Children.Add(rowPanel);
            viewbox.Child = outerPanel;
            layoutGrid.Children.Add(viewbox);
            // A fresh viewbox is needed because a WPF element can have only one parent, and the
            // previous one now belongs to row 0.
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 1);
            Grid.SetColumn(viewbox, 0);
            outerPanel = new StackPanel();
            outerPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            rowPanel = new StackPanel();
            rowPanel.Orientation = Orientation.Horizontal;
            rowPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[5];
            rowPanel.Children.Add(textBlock);
            // LatLongToStrShort gives the numeric part. The direction name is added as a second,
            // smaller Run in the same TextBlock, so value and direction stay on one baseline.
            text = WorkingSet.Latitude.LatLongToStrShort();
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // The Runs carry their own font settings, so the TextBlock here sets only alignment
            // and margin.
            Run run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFamily05;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            // DirectionLbl maps the coordinate's Direction to an int that indexes the list
            // expanded from DirectionLabelsFullNm; a leading space separates it from the value
            // Run.
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Latitude.Direction)];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[6];
            rowPanel.Children.Add(textBlock);
            // Longitude follows the same two-Run pattern as latitude, with its own direction
            // looked up from WorkingSet.Longitude.Direction.
            text = WorkingSet.Longitude.LatLongToStrShort();
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFamily05;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Longitude.Direction)];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[7];
            rowPanel.Children.Add(textBlock);
            // The zone is formatted with the same LatLongToStrShort and direction lookup as the
            // coordinates.
            text = WorkingSet.Zone.LatLongToStrShort();
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFamily05;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Text = " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(WorkingSet.Zone.Direction)];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[8];
            rowPanel.Children.Add(textBlock);
            // WorkingSet.TotCor is turned into a signed string by FormatSignedHms;
            // TimeUnitLabels[0] is appended after it as a smaller unit suffix.
            formatter.FormatSignedHms(WorkingSet.TotCor, out text);
            textBlock = new TextBlock();
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = text;
            run.FontSize = CellFontSize;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFamily05;
            run.FontWeight = GetFontWeight(Fonts.TextStyle05);
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Text = " " + TimeUnitLabels[0];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            rowPanel.Children.Add(textBlock);
            // Row 1 is closed the same way as row 0 and placed at grid row 1.
            outerPanel.Children.Add(rowPanel);
            viewbox.Child = outerPanel;
            layoutGrid.Children.Add(viewbox);
            // Row 2 mixes computed values with WorkingSet data, so the calculations below must
            // finish before its cells can be filled.
            viewbox = new Viewbox();
            Grid.SetRow(viewbox, 2);
            Grid.SetColumn(viewbox, 0);
            outerPanel = new StackPanel();
            outerPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            rowPanel = new StackPanel();
            rowPanel.Orientation = Orientation.Horizontal;
            rowPanel.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Everything from here to RestoreAyanamsa is computed under the printing ayanamsa.
            // Both Teva and House_KP run inside that span, so moving RestoreAyanamsa above
            // CallFortuna would compute fortuna under the other setting.
            SwitchToPrintingAyanamsa();
            // The shared static gPackageType is set to 12 just before each calculation object is
            // created.
            GlobalFunction.gPackageType = 12;
            Teva teva = new Teva();
            // Of the outputs of CallPlanetDegreeCalc, only ayanamsaIndex and ayanamsaValue feed
            // this layout.
            teva.CallPlanetDegreeCalc(out planetDegrees, out signValues, out starValues, out subValues, out houseValues, out ayanamsaIndex, out ayanamsaValue);
            string label = "";
            // Indexes below 10 select a name directly. From 10 upward the name at
            // AyanamsaNames[10] is followed by the offset as a number. Example: index 12 gives
            // AyanamsaNames[10] + "2" + " " + MiscStrings[1].
            if (ayanamsaIndex < 10)
            {
                label = AyanamsaNames[ayanamsaIndex] + " " + MiscStrings[1];
            }
            else
            {
                label = AyanamsaNames[10] + (ayanamsaIndex - 10) + " " + MiscStrings[1];
            }
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = label;
            rowPanel.Children.Add(textBlock);
            // The ayanamsa value is formatted with the same signed formatter as the time
            // correction and is preceded by " : " in the value cell.
            formatter.FormatSignedHms(ayanamsaValue, out text);
            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = " : " + text;
            rowPanel.Children.Add(textBlock);
            // Setting it again ensures House_KP sees 12 regardless of what the Teva call left in
            // the shared field.
            GlobalFunction.gPackageType = 12;
            House_KP houseCalc = new House_KP();
            // CallFortuna returns the degree and the sign separately; the sign picks a name from
            // RasiNames and the degree is formatted on its own.
            houseCalc.CallFortuna(out fortunaDegree, out fortunaSign);
            // fortunaSign is treated as 1-based, so sign 1 reads RasiNames[0]. A value of 0 becomes -1
            // after the subtraction and throws.
            label = RasiNames[fortunaSign - 1] + " ";
            formatter.FormatSignedHms(fortunaDegree, out text);
            // This TextBlock holds three Runs: the fortuna label, a " : " separator and the sign
            // name. Bold on the TextBlock is inherited by any Run that does not set its own
            // weight.
            textBlock = new TextBlock();
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            run = new Run();
            run.FontSize = LabelFontSize;
            run.FontFamily = Fonts.TextFamily03;
            run.Text = HeaderTexts[10];
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            run = new Run();
            run.FontFamily = Fonts.TextFamily25;
            run.Text = " : ";
            run.FontSize = CellFontSize;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Inlines.Add(run);
            // The TextBlock is added to the row before its last Run is appended. The panel holds a
            // reference, so the sign Run added afterwards still appears in the printed row.
            rowPanel.Children.Add(textBlock);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFamily05;
            run.FontWeight = FontWeights.Bold;
            run.FontStyle = GetFontStyle(Fonts.TextStyle05);
            run.Text = label;
            run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Inlines.Add(run);
            // The fortuna degree text from FormatSignedHms goes into its own value cell right
            // after the sign name.
            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = text;
            rowPanel.Children.Add(textBlock);
            // The ayanamsa setting is put back only after both calculations. The kpNo cells below
            // do not depend on it.
            RestoreAyanamsa();
            // The label for kpNo is HeaderTexts[9], while fortuna above used HeaderTexts[10], so
            // the two PrnKPHeader entries appear in reverse of their split order.
            textBlock = new TextBlock();
            textBlock.FontSize = LabelFontSize;
            textBlock.FontFamily = Fonts.TextFamily03;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            textBlock.Text = HeaderTexts[9];
            rowPanel.Children.Add(textBlock);
            textBlock = new TextBlock();
            textBlock.FontSize = CellFontSize;
            textBlock.FontFamily = Fonts.TextFamily25;
            textBlock.FontWeight = GetFontWeight(Fonts.TextStyle05);
            textBlock.FontStyle = GetFontStyle(Fonts.TextStyle05);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            textBlock.Margin = new System.Windows.Thickness(0, 0, 5, 0);
            // kpNo is printed with the default ToString formatting of the current culture.
            textBlock.Text = kpNo.ToString();
            rowPanel.Children.Add(textBlock);
            // Row 2 is closed like the others and placed at grid row 2.
            outerPanel.Children.Add(rowPanel);
            viewbox.Child = outerPanel;
            layoutGrid.Children.Add(viewbox);
            // Nothing in this method removes earlier children of Page, so calling it twice adds a
            // second grid on top of the first.
            Page.Children.Add(layoutGrid);
        }
    }
}

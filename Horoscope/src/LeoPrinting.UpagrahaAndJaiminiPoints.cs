/*
 * Builds two printed tables as WPF element trees and appends each to the Page panel.
 * BuildPlanetGrid makes a nine-column table with a header row and twelve data rows, taken from the
 * parallel arrays that DallaRa.Jamini.CallUpagrahaCalc returns. BuildJaminiGrid makes a three-row
 * table of six sign-and-degree values from CallPranpadaCalc, set out as two side-by-side groups.
 * Both methods take the same path: ComputeScale sets the scale, font sizes are derived into shared
 * fields, TextBlocks are placed in a Grid, and the Grid is wrapped (optionally in a Border) inside
 * a Viewbox. That Viewbox sits in a host Grid positioned by margins. Each call overwrites the
 * shared font-size fields and the Latitudes or HeaderTexts label array.
 */
using System.IO.IsolatedStorage;
using System.Printing;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xaml;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Lays out the twelve computed points in the rectangle given by the margins and size.
        /// Sign, degree, sign lord, star lord, nakshatra name and two numbers come from
        /// CallUpagrahaCalc, and the display names come from the class's name tables. A new host
        /// Grid is added to Page on every call, and nothing already on Page is removed.
        /// </summary>
        private void BuildPlanetGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftEdge = left, rightMargin = right, bottomMargin = bottom;
            // Used only in the row loop, to turn each longitude into the text of the degree
            // column.
            CalculationHelpers helpers = new CalculationHelpers();
            // ComputeScale must run before ScaleHorizontal, ScaleVertical and the ScaleX/ScaleY reads below, since those read the
            // scale state it sets for this width and height.
            BaseOffset = 0; ComputeScale(width, height);
            double leftMargin = ScaleHorizontal(leftEdge), topMargin = ScaleVertical(top), scale = ScaleX;
            // Fonts use the smaller of ScaleX and ScaleY, so text never grows faster than the tighter
            // axis. For example, ScaleX 1.2 and ScaleY 0.9 give scale 0.9 for fonts, while column
            // widths still use ScaleX.
            if (ScaleX > ScaleY) { scale = ScaleY; }
            // The int cast truncates, so sizes round down. For example, a base of 12 plus Padding
            // at scale 0.9 gives 10.8, which becomes 10. These are shared fields, so whichever
            // table was built last sets them.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale); HeaderFontSize = (int)((HeaderFontBase + Padding) * scale); LabelFontSize = (int)((LabelBaseSize + Padding) * scale); TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale); CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            Grid grid = new Grid(); grid.Width = width * WidthScale; grid.Height = height * HeightScale;
            // The nine column widths are fixed design units times ScaleX. The order (name, short
            // name, sign, degree, sign lord, star lord, nakshatra, number, mansion number) has to
            // match the column indexes used in the row loop.
            ColumnDefinition columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(80d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(30d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(40d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(60d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(50d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(50d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(90d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(30d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(30d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            // row starts at -1, and every RowDefinitions.Add is paired with row++. So row always
            // holds the index of the newest row: 0 for the header, then 1 to 12 for the data rows.
            TextBlock text; int row = -1;
            grid.RowDefinitions.Add(new RowDefinition()); row++;
            StackPanel stack = new StackPanel(); stack.Orientation = Orientation.Vertical; stack.HorizontalAlignment = HorizontalAlignment.Center;
            // The host is a single-cell Grid. Its only child is the Viewbox, which is placed in
            // cell 0,0.
            Grid host = new Grid(); host.RowDefinitions.Add(new RowDefinition()); host.ColumnDefinitions.Add(new ColumnDefinition()); Viewbox viewbox = new Viewbox();
            host.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin); host.Width = width * WidthScale; host.Height = height * HeightScale; host.HorizontalAlignment = HorizontalAlignment.Stretch;
            // With Stretch.Fill, the Viewbox scales its content to fill the host in both
            // directions without keeping the aspect ratio. The table therefore always fills the
            // rectangle, even if text gets squashed.
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0); viewbox.HorizontalAlignment = HorizontalAlignment.Left; viewbox.Stretch = Stretch.Fill;
            // These are the nine header labels, one per column in column order. The first six are
            // segments 0 to 5 of the tUpgraha resource text. The last three are single segments of
            // three other resource texts. Each of these texts must yield at least the segment
            // index read from it.
            Latitudes = new string[9] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[2],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[3], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[4], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tUpgraha"), ref LanguageResources)[5],
                GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchangSubOptNm"), ref LanguageResources)[4], GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("PrnPlanetDegStr"), ref LanguageResources)[1], GlobalState.ExpandTemplateSegments (LanguageResources.GetString ("tPanchNumerologyTableSubSub3to6"), ref LanguageResources)[0] };
            // Segment 14 of this header text is used for both name columns of the twelfth data
            // row, in place of the name tables.
            string lastLabel = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[14];
            // The six out arrays are parallel and indexed by point. The row loop reads indexes 0
            // to 11, so each array needs at least twelve entries.
            double[] longitudes = default; byte[] signs = default, signLords = default, starLords = default, nakshatras = default; int[] numbers = default; DallaRa.Jamini jamini = new DallaRa.Jamini(); jamini.CallUpagrahaCalc(out longitudes, out signs, out signLords, out starLords, out nakshatras, out numbers);
            // The header cell for column 0 is left-aligned with the left pad, matching the name
            // cells below it. All other header cells are right-aligned.
            text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); text.FontSize = HeaderFontSize; text.FontFamily = Fonts.TextFamily08; text.FontWeight = GetFontWeight(Fonts.TextStyle08); text.FontStyle = GetFontStyle(Fonts.TextStyle08);
            Grid.SetRow(text, row); Grid.SetColumn(text, 0); text.HorizontalAlignment = HorizontalAlignment.Left; text.Margin = new Thickness(BorderPadLeft, 0, 0, 0); text.VerticalAlignment = VerticalAlignment.Center; text.Text = Latitudes[0]; grid.Children.Add(text);
            // Columns 1 to 8 take Latitudes[1] to Latitudes[8], right-aligned with BorderPadRight,
            // like the value cells beneath them.
            for (byte column = 1; column < 9; column++)
            {
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); text.FontSize = HeaderFontSize; text.FontFamily = Fonts.TextFamily08; text.FontWeight = GetFontWeight(Fonts.TextStyle08); text.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(text, row); Grid.SetColumn(text, column); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = Latitudes[column]; grid.Children.Add(text);
            }
            // There are twelve data rows, which become grid rows 1 to 12. Only the last one (index
            // 11) takes its names from lastLabel instead of the name tables.
            for (byte index = 0; index < 12; index++)
            {
                grid.RowDefinitions.Add(new RowDefinition()); row++;
                // Indexes 0 to 10 read UpagrahaNames and UpagrahaNamesMedium directly, so both
                // tables need at least eleven entries.
                if (index < 11)
                {
                    text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); text.FontSize = LabelFontSize; text.FontFamily = Fonts.TextFamily03; text.FontWeight = GetFontWeight(Fonts.TextStyle03); text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(text, row); Grid.SetColumn(text, 0); text.HorizontalAlignment = HorizontalAlignment.Left; text.Margin = new Thickness(BorderPadLeft, 0, 0, 0); text.VerticalAlignment = VerticalAlignment.Center;
                    text.Text = UpagrahaNames[index]; grid.Children.Add(text);

                    text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, row); Grid.SetColumn(text, 1); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                    text.VerticalAlignment = VerticalAlignment.Center; text.Text = UpagrahaNamesMedium[index]; grid.Children.Add(text);
                }
                else
                {
                    // For index 11, lastLabel fills both the full-name and short-name columns, so
                    // the same text appears twice in this row.
                    text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); text.FontSize = LabelFontSize; text.FontFamily = Fonts.TextFamily03; text.FontWeight = GetFontWeight(Fonts.TextStyle03); text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                    Grid.SetRow(text, row); Grid.SetColumn(text, 0); text.HorizontalAlignment = HorizontalAlignment.Left; text.Margin = new Thickness(BorderPadLeft, 0, 0, 0); text.VerticalAlignment = VerticalAlignment.Center;
                    text.Text = lastLabel; grid.Children.Add(text);

                    text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                    Grid.SetRow(text, row); Grid.SetColumn(text, 1); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                    text.VerticalAlignment = VerticalAlignment.Center; text.Text = lastLabel; grid.Children.Add(text);
                }
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 2); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                // Sign codes index SignNames directly, with no offset, so they are taken as
                // 0-based.
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = SignNames[signs[(int)index]]; grid.Children.Add(text);
                // The degree column, and the two number columns at 7 and 8, use CellFontSize and
                // TextFamily25. The text columns use SmallFontSize2 and TextFamily05.
                helpers.FormatHourMinuteSecondRound(longitudes[(int)index], out string degreeText);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 3); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = degreeText; grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 4); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                // Sign-lord codes here and star-lord codes in the next cell both index the same
                // planetNames table.
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = planetNames[signLords[(int)index]]; grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 5); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = planetNames[starLords[(int)index]]; grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 6); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                // Nakshatra codes are 1-based: code 1 maps to NakshatraNames3[0], and code 27 maps
                // to NakshatraNames3[26]. A code of 0 would give index -1.
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = NakshatraNames3[nakshatras[(int)index] - 1]; grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 7); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = numbers[(int)index].ToString(); grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 8); text.HorizontalAlignment = HorizontalAlignment.Right; text.Margin = new Thickness(0d, 0, BorderPadRight, 0);
                // Column 8 shows the same nakshatra code as raw text, without the minus-one used
                // for the name in column 6.
                text.VerticalAlignment = VerticalAlignment.Center; text.Text = nakshatras[(int)index].ToString(); grid.Children.Add(text);
            }
            // The Border is always created and always hosts the grid. BordersEnabled only decides whether it
            // draws a visible outline.
            Border border = new Border();
            if (BordersEnabled)
            {
                // The outline uses ThemeColor31 and BorderRadius. Without BordersEnabled, the
                // Border keeps its default of no thickness and no brush.
                border.BorderThickness = new Thickness(1, 1, 1, 1); border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // After the loop, row is 12, so row + 1 passes all thirteen rows. lastColumn is the
            // index of the ninth column.
            int lastColumn = 8; AddVerticalRules(ref grid, 0, row + 1, lastColumn);
            // ruleRows is a one-element array holding 0, and it is passed with the column count of
            // 9. AddRangeRowRules then gets rows 1 to 12. The nesting is grid, Border, Viewbox,
            // host, Page.
            int[] ruleRows = new int[1]; AddRowRules(ref grid, ruleRows, lastColumn + 1, 1); AddRangeRowRules(ref grid, 1, lastColumn + 1, row); border.Child = grid; viewbox.Child = border; host.Children.Add(viewbox); Page.Children.Add(host);
        }

        /// <summary>
        /// Lays out six sign-and-longitude values from CallPranpadaCalc in three rows. Values 0 to
        /// 2 go in the left group of columns and values 3 to 5 in the right group. The host
        /// placement and Page append work as in BuildPlanetGrid.
        /// </summary>
        private void BuildJaminiGrid(double left, double right, double top, double bottom, double width, double height)
        {
            double leftEdge = left, rightMargin = right, bottomMargin = bottom;
            CalculationHelpers helpers = new CalculationHelpers();
            // The scaling setup is the same as in BuildPlanetGrid, and ComputeScale again has to run
            // first.
            BaseOffset = 0; ComputeScale(width, height);
            // As in BuildPlanetGrid, only the left and top margins are scaled. The fonts use the
            // smaller of ScaleX and ScaleY.
            double leftMargin = ScaleHorizontal(leftEdge), topMargin = ScaleVertical(top), scale = ScaleX;
            if (ScaleX > ScaleY) { scale = ScaleY; }
            SmallFontSize2 = (int)((BaseSize + Padding) * scale); HeaderFontSize = (int)((HeaderFontBase + Padding) * scale); LabelFontSize = (int)((LabelBaseSize + Padding) * scale); TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale); CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            Grid grid = new Grid(); grid.Width = width * WidthScale; grid.Height = height * HeightScale;
            // There are eight columns in two mirrored groups: label 120, colon 10, sign 100 and
            // degree 90. Together they total 640 design units times ScaleX. Columns 0 to 3 form
            // the left group and 4 to 7 the right.
            ColumnDefinition columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(120d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(10d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(100d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(90d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(120d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(10d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(100d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            columnDef = new ColumnDefinition(); columnDef.Width = new GridLength(90d * ScaleX); grid.ColumnDefinitions.Add(columnDef);
            // row starts at -1 so that the first row++ in the loop gives row 0.
            TextBlock text; int row = -1;
            Grid host = new Grid(); host.RowDefinitions.Add(new RowDefinition()); host.ColumnDefinitions.Add(new ColumnDefinition()); Viewbox viewbox = new Viewbox();
            host.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin); host.Width = width * WidthScale; host.Height = height * HeightScale; host.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0); viewbox.HorizontalAlignment = HorizontalAlignment.Left; viewbox.Stretch = Stretch.Fill;
            // HeaderTexts needs at least six segments. Segments 0 to 2 label the left group and 3
            // to 5 the right group, in the same order as the calculated values.
            HeaderTexts = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lJaminiPranpada"), ref LanguageResources);
            // signs and longitudes are parallel. Indexes 0 to 5 are read, so each needs at least
            // six entries.
            byte[] signs = default; double[] longitudes = default; DallaRa.Jamini jamini = new DallaRa.Jamini(); jamini.CallPranpadaCalc(out signs, out longitudes);
            string degreeText = "";
            // index is advanced at the end of the body rather than in the loop header, with the
            // same effect: values 0, 1 and 2.
            for (byte index = 0; index < 3;)
            {
                // Only this loop adds RowDefinitions, so the grid has exactly three rows.
                grid.RowDefinitions.Add(new RowDefinition()); row++;
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); text.FontSize = LabelFontSize; text.FontFamily = Fonts.TextFamily03; text.FontWeight = GetFontWeight(Fonts.TextStyle03); text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(text, row); Grid.SetColumn(text, 0); text.HorizontalAlignment = HorizontalAlignment.Left; text.Margin = new Thickness(BorderPadLeft, 0, 0, 0); text.VerticalAlignment = VerticalAlignment.Center; text.Text = HeaderTexts[index];
                grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                // Column 1 holds a fixed colon, centered, between the label and the sign.
                Grid.SetRow(text, row); Grid.SetColumn(text, 1); text.HorizontalAlignment = HorizontalAlignment.Center; text.VerticalAlignment = VerticalAlignment.Center; text.Text = ":"; grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                // As in the other table, sign codes index SignNames with no offset.
                Grid.SetRow(text, row); Grid.SetColumn(text, 2); text.HorizontalAlignment = HorizontalAlignment.Center; text.VerticalAlignment = VerticalAlignment.Center; text.Text = SignNames[signs[(int)index]];
                grid.Children.Add(text);
                helpers.FormatHourMinuteSecondRound(longitudes[(int)index], out degreeText);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                // Unlike BuildPlanetGrid, the degree text here is left-aligned with the left pad.
                Grid.SetRow(text, row); Grid.SetColumn(text, 3); text.HorizontalAlignment = HorizontalAlignment.Left; text.Margin = new Thickness(BorderPadLeft, 0, 0, 0); text.VerticalAlignment = VerticalAlignment.Center; text.Text = degreeText;
                grid.Children.Add(text); index++;
            }
            // Resetting row to -1 lets the second loop write into the three rows the first loop
            // already made. The second loop adds no rows of its own, so both loops have to cover
            // the same count of values.
            row = -1;
            // rightIndex 3, 4 and 5 land on rows 0, 1 and 2, in columns 4 to 7 beside the first
            // group.
            for (byte rightIndex = 3; rightIndex < 6;)
            {
                row++;
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05); text.FontSize = LabelFontSize; text.FontFamily = Fonts.TextFamily03; text.FontWeight = GetFontWeight(Fonts.TextStyle03); text.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(text, row); Grid.SetColumn(text, 4); text.HorizontalAlignment = HorizontalAlignment.Left; text.Margin = new Thickness(BorderPadLeft, 0, 0, 0); text.VerticalAlignment = VerticalAlignment.Center; text.Text = HeaderTexts[rightIndex];
                grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 5); text.HorizontalAlignment = HorizontalAlignment.Center; text.VerticalAlignment = VerticalAlignment.Center; text.Text = ":"; grid.Children.Add(text);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = SmallFontSize2; text.FontFamily = Fonts.TextFamily05; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                // signs is indexed with the byte directly here. This has the same effect as the
                // int cast used elsewhere.
                Grid.SetRow(text, row); Grid.SetColumn(text, 6); text.HorizontalAlignment = HorizontalAlignment.Center; text.VerticalAlignment = VerticalAlignment.Center; text.Text = SignNames[signs[rightIndex]];
                grid.Children.Add(text);
                helpers.FormatHourMinuteSecondRound(longitudes[(int)rightIndex], out degreeText);
                text = new TextBlock(); text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10); text.FontSize = CellFontSize; text.FontFamily = Fonts.TextFamily25; text.FontWeight = GetFontWeight(Fonts.TextStyle05); text.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(text, row); Grid.SetColumn(text, 7); text.HorizontalAlignment = HorizontalAlignment.Left; text.Margin = new Thickness(BorderPadLeft, 0, 0, 0); text.VerticalAlignment = VerticalAlignment.Center; text.Text = degreeText;
                grid.Children.Add(text); rightIndex++;
            }
            // Unlike BuildPlanetGrid, both the outline and the internal rules are drawn only when
            // BordersEnabled is set. Otherwise the grid goes into the Viewbox bare, with no rules at all.
            if (BordersEnabled)
            {
                Border border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // After the second loop, row is 2, so row + 1 passes three rows. The column list
                // is 1, 2, 3, 5 and 6, which leaves out 0, 4 and 7.
                int lastColumn = 7; AddVerticalRulesAt(ref grid, 0, new int[] { 1, 2, 3, 5, 6 }, row + 1);
                // Row rules start at row 0 here, because this table has no header row.
                // BuildPlanetGrid starts at 1 and passes row 0 separately through AddRowRules.
                AddRangeRowRules(ref grid, 0, lastColumn + 1, row); border.Child = grid; viewbox.Child = border;
            }
            else
            {
                // Without BordersEnabled, the bare grid goes into the Viewbox and no rule helpers
                // are called.
                viewbox.Child = grid;
            }
            // As in BuildPlanetGrid, each call appends one more host to Page.
            host.Children.Add(viewbox); Page.Children.Add(host);
        }
    }
}

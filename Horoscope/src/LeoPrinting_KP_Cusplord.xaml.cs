/*
 * Prints the KP (Krishnamurti Paddhati) pages for the LeoPrinting control. One method lays out a
 * seven-column table: a title, header rows from localized templates, and nine planet rows filled
 * with star data on the left and sub data on the right. The other prints a one-line header with
 * the Fortuna sign and degree. Both methods work the same way: fit a grid to the print area, size
 * fonts from the smaller scale factor, wrap the content in a Viewbox inside a margin-positioned
 * Grid, and append it to Page. They share the class's scale, font-size and Latitudes fields, so
 * whichever runs last leaves its values there. SetYear copies one year into three fields, one of
 * them a static on DallaRa.GlobalFunction.
 */
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the full KP cusp-lord table and adds it to Page. Margins and area size position
        /// and size the outer container. The star data fills columns 0-3 and the sub data fills
        /// columns 4-6, on shared rows.
        /// </summary>
        void PrintKpPage(double marginLeft, double marginRight, double marginTop, double marginBottom, double areaWidth, double areaHeight)
        {
            // Both calls run before the House_KP calculations below, so those calculations see the
            // KP number and the printing ayanamsa. RestoreAyanamsa at the very end undoes the
            // switch, so the pair must stay balanced if an early exit is ever added.
            SetKpNo(kpNo);
            SwitchToPrintingAyanamsa();
            double left = marginLeft;
            double right = marginRight;
            double bottom = marginBottom;
            // BaseOffset is reset and ComputeScale is called before ScaleX, ScaleY and the Scale*
            // helpers are read below.
            BaseOffset = 0;
            ComputeScale(areaWidth, areaHeight);
            double scaledLeft = ScaleHorizontal(left);
            double scaledTop = ScaleVertical(marginTop);
            // Uses the smaller of the two factors so fonts never outgrow either dimension. For
            // example, ScaleX 1.2 and ScaleY 0.9 give a scale of 0.9.
            double scale = ScaleX;
            if (ScaleX > ScaleY) scale = ScaleY;
            // Each size is (base + Padding) * scale, truncated to an int. For example, a base of
            // 10 with Padding 2 at scale 0.9 gives 10.8, which becomes 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            LabelFontSize = (int)((LabelBaseSize + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            new CalculationHelpers();
            // The table takes the area size times WidthScale and HeightScale, the same size later
            // given to the outer container.
            Grid table = new Grid(); table.Width = areaWidth * WidthScale; table.Height = areaHeight * HeightScale;
            // Only segment 2 of the expanded PrnKPHead template is used as the title.
            string title = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHead"), ref LanguageResources)[2];
            // Widths 45, 75, 69, 69, 75, 69, 69 use ScaleX directly, not the clamped scale, so
            // columns follow the x factor only.
            ColumnDefinition column = new ColumnDefinition(); column.Width = new GridLength(45 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(69 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(69 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(69 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition(); column.Width = new GridLength(69 * ScaleX);
            table.ColumnDefinitions.Add(column);
            // row starts at -1 and is incremented each time a RowDefinition is added, so it always
            // holds the index of the newest table row; here that is 0.
            TextBlock cell; int row = -1; table.RowDefinitions.Add(new RowDefinition()); row++;
            StackPanel stack = new StackPanel(); stack.Orientation = Orientation.Vertical; stack.HorizontalAlignment = HorizontalAlignment.Center;
            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition()); container.ColumnDefinitions.Add(new ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            // Only left and top pass through the scaling helpers; right and bottom are used as
            // given.
            container.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, right, bottom);
            container.Width = areaWidth * WidthScale; container.Height = areaHeight * HeightScale; container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0); viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            // Uniform stretch scales the whole table to fit the container while keeping its
            // proportions, so the fixed column widths only set relative sizes.
            viewbox.VerticalAlignment = System.Windows.VerticalAlignment.Top; viewbox.Stretch = System.Windows.Media.Stretch.Uniform;
            string[] starInfo1 = null, starInfo2 = null, starInfo3 = null, subInfo1 = null, subInfo2 = null, subInfo3 = null;
            DallaRa.House_KP houseKp = new DallaRa.House_KP();
            // The House_KP calls fill three star arrays and three sub arrays. The planet loops
            // below index each array from 1 to 9, so each array needs at least ten entries.
            houseKp.CallDepositedInStarCalc(out starInfo1, out starInfo2, out starInfo3);
            houseKp.DispDepositedInSub(out subInfo1, out subInfo2, out subInfo3);
            // Adds row 1, making row = 1. The title spans rows 0 and 1 across all seven columns.
            table.RowDefinitions.Add(new RowDefinition()); row++;
            cell = new TextBlock(); cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.TextFamily06; cell.FontWeight = GetFontWeight(Fonts.TextStyle06); cell.FontStyle = GetFontStyle(Fonts.TextStyle06);
            Grid.SetRow(cell, 0); Grid.SetColumn(cell, 0); Grid.SetColumnSpan(cell, 7);
            Grid.SetRowSpan(cell, 2); cell.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = title; table.Children.Add(cell);
            int count = 0;
            // The shared Latitudes field is reused for the star header strings, and count records
            // how many there are. The header row is row 2.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPStar"), ref LanguageResources); count = Latitudes.Length; table.RowDefinitions.Add(new RowDefinition()); row++;
            // Entries 0-3 go in columns 0-3 of row 2. Column 0 is the planet-name column.
            for (byte col = 0; col < 4; col++)
            {
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, col);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[col]; table.Children.Add(cell);
            }
            // Entries 4-6 are read without a count check, so the template must expand to at least
            // seven segments. If all three are empty, the second header row is skipped.
            if (Latitudes[4].Length != 0 || Latitudes[5].Length != 0 || Latitudes[6].Length != 0)
            {
                table.RowDefinitions.Add(new RowDefinition()); row++;
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[4]; table.Children.Add(cell);

                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[5]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[6]; table.Children.Add(cell);
            }
            // An eighth segment adds a third header row; index 9 is read only when there are at
            // least ten segments. With both optional rows shown, the planet rows start at row 5
            // instead of row 3.
            if (count > 7)
            {
                table.RowDefinitions.Add(new RowDefinition()); row++;
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[7]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[8]; table.Children.Add(cell);
                if (count > 8)
                {
                    cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    Grid.SetRow(cell, row); Grid.SetColumn(cell, 3);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[9]; table.Children.Add(cell);
                }
            }
            // Adds one row per planet 1-9, holding its name and three star values. With no
            // optional header rows these are rows 3-11, and row ends at 11.
            for (byte planet = 1; planet <= 9; planet++)
            {
                table.RowDefinitions.Add(new RowDefinition()); row++;
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.FontSize = LabelFontSize; cell.FontFamily = Fonts.TextFamily03; cell.FontWeight = GetFontWeight(Fonts.TextStyle03); cell.FontStyle = GetFontStyle(Fonts.TextStyle03);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = PlanetNames2[planet]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.TextFamily25; cell.FontWeight = GetFontWeight(Fonts.TextStyle05); cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = starInfo1[planet]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.TextFamily25; cell.FontWeight = GetFontWeight(Fonts.TextStyle05); cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = starInfo2[planet]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.TextFamily25; cell.FontWeight = GetFontWeight(Fonts.TextStyle05); cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = starInfo3[planet]; table.Children.Add(cell);
            }
            count = 0;
            // The sub section adds no RowDefinitions. It rewinds row to 1 and steps through the
            // rows the star section already created, so row 2 again holds the header.
            Latitudes = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPSub"), ref LanguageResources); count = Latitudes.Length; row = 1;
            row++;
            // col runs 1-3, so sub entries 1-3 land in columns 4-6; entry 0 of the sub template is
            // never shown.
            for (byte col = 1; col < 4; col++)
            {
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, col + 3);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[col]; table.Children.Add(cell);
            }
            // Each optional header row here advances row only. The sub planet rows line up with
            // the star planet rows only when both templates produce the same number of optional
            // header rows.
            if (Latitudes[4].Length != 0 || Latitudes[5].Length != 0 || Latitudes[6].Length != 0)
            {
                row++;
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[4]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[5]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 6);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[6]; table.Children.Add(cell);
            }
            if (count > 7)
            {
                row++;
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[7]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[8]; table.Children.Add(cell);
                if (count > 8)
                {
                    cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    cell.FontSize = HeaderFontSize; cell.FontFamily = Fonts.TextFamily08; cell.FontWeight = GetFontWeight(Fonts.TextStyle08); cell.FontStyle = GetFontStyle(Fonts.TextStyle08);
                    Grid.SetRow(cell, row); Grid.SetColumn(cell, 6);
                    cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = Latitudes[9]; table.Children.Add(cell);
                }
            }
            // Walks the same nine planet rows and fills columns 4-6 from the sub arrays, again
            // reading indexes 1-9.
            for (byte planet = 1; planet <= 9; planet++)
            {
                row++;
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.TextFamily25; cell.FontWeight = GetFontWeight(Fonts.TextStyle05); cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = subInfo1[planet]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.TextFamily25; cell.FontWeight = GetFontWeight(Fonts.TextStyle05); cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = subInfo2[planet]; table.Children.Add(cell);
                cell = new TextBlock(); cell.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.TextFamily25; cell.FontWeight = GetFontWeight(Fonts.TextStyle05); cell.FontStyle = GetFontStyle(Fonts.TextStyle05);
                Grid.SetRow(cell, row); Grid.SetColumn(cell, 6);
                cell.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; cell.Text = subInfo3[planet]; table.Children.Add(cell);
            }
            Border frame = new Border();
            // The outer border always wraps the table, but only gets thickness and rules when BordersEnabled
            // is set.
            if (BordersEnabled)
            {
                // The frame gets a one-unit outline in ThemeColor31 with rounded corners of
                // BorderRadius.
                frame.BorderThickness = new Thickness(1, 1, 1, 1); frame.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); frame.CornerRadius = new CornerRadius(BorderRadius);
                // Every vertical rule starts at row 2, the first header row, so the rules never
                // cross the title.
                int[] ruleRows = new int[] { 2, 2, 2, 2, 2, 2 };
                for (byte i = 0; i < 6; i++)
                {
                    Border rule = new Border(); rule.BorderThickness = new Thickness(1, 0, 0, 0); rule.BorderBrush = new System
                    .Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); rule.HorizontalAlignment = HorizontalAlignment.Right;
                    // Each rule is a left-edged Border aligned to the right of its column, with a
                    // 2-unit right margin. Columns 0-5 get one each, separating all seven columns.
                    // The span of 1 + row runs past the last row, and WPF's Grid clamps it to the
                    // rows that exist.
                    rule.VerticalAlignment = VerticalAlignment.Stretch; rule.Margin = new Thickness(0, 0, 2, 0); Grid.SetRow(rule, ruleRows[i]);
                    Grid.SetColumn(rule, i); Grid.SetRowSpan(rule, 1 + row); table.Children.Add(rule);
                }
                int[] lineRows;
                // Horizontal lines are drawn at the bottom of row 1, under the title, and at the
                // bottom of row 4. Each spans all seven columns.
                lineRows = new int[] { 1, 4 };
                for (byte i = 0; i < lineRows.Length; i++)
                {
                    Border line = new Border(); line.BorderThickness = new Thickness(0, 0.5, 0, 0.5); line.BorderBrush = new System
                    .Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); line.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    line.VerticalAlignment = System.Windows.VerticalAlignment.Bottom; Grid.SetRow(line, lineRows[i]);
                    Grid.SetColumn(line, 0); Grid.SetColumnSpan(line, 7); table.Children.Add(line);
                }
            }
            // Adds row rules across all seven columns starting at row 5, which matches the first
            // planet row only when three title rows are shown. Runs whether BordersEnabled is set or not.
            int lastColumn = 6; AddRangeRowRules(ref table, 5, lastColumn + 1, row);
            // Nests the table in the frame, the frame in the viewbox and the viewbox in the
            // container, then adds the container to Page. Restoring the ayanamsa last matches the
            // switch made at the start.
            frame.Child = table; viewbox.Child = frame; container.Children.Add(viewbox); Page.Children.Add(container); RestoreAyanamsa();
        }
        /// <summary>
        /// Prints a single centered line with the Fortuna label, sign and formatted degree, sized
        /// to the given print area, and adds it to Page.
        /// </summary>
        void PrintKpHeader(double marginLeft, double marginRight, double marginTop, double marginBottom, double areaWidth, double areaHeight)
        {
            double left = marginLeft;
            double right = marginRight;
            double bottom = marginBottom;
            BaseOffset = 0;
            ComputeScale(areaWidth, areaHeight);
            double scale = ScaleX;
            if (ScaleX > ScaleY) scale = ScaleY;
            SmallFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            // ChartType values other than 0 and 11 make the numeric runs 4 points smaller before
            // scaling. For example, TitleBaseSize 14, Padding 0 and scale 1 give 10 instead of 14.
            if (ChartType != 0 && ChartType != 11)
                CellFontSize = (int)((TitleBaseSize - 4 + Padding) * scale);
            else
                CellFontSize = (int)((TitleBaseSize + Padding) * scale);
            double scaledLeft = ScaleHorizontal(left);
            double scaledTop = ScaleVertical(marginTop);
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition()); grid.ColumnDefinitions.Add(new ColumnDefinition());
            System.Windows.Controls.Viewbox viewbox = new System.Windows.Controls.Viewbox();
            grid.Margin = new System.Windows.Thickness(scaledLeft, scaledTop, right, bottom);
            grid.Width = areaWidth * WidthScale; grid.Height = areaHeight * HeightScale; grid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
            // Here the printing ayanamsa is active only around CallFortuna, and it is restored
            // right after, before any text is built.
            CalculationHelpers formatter = new CalculationHelpers(); SwitchToPrintingAyanamsa(); byte fortunaLord; double fortunaDegree;
            DallaRa.House_KP houseKp = new DallaRa.House_KP(); houseKp.CallFortuna(out fortunaDegree, out fortunaLord); RestoreAyanamsa();
            // Only segment 6 of the expanded PrnKPHeader template is used as the label.
            string text = ""; text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnKPHeader"), ref LanguageResources)[6];
            // The line is assembled from four runs. Label and sign use TextFamily06 at
            // SmallFontSize2; the separator and degree use TextFamily25 at CellFontSize.
            TextBlock line = new TextBlock(); Run run = new Run();
            run.FontFamily = Fonts.TextFamily06; run.FontWeight = GetFontWeight(Fonts.TextStyle06); run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Text = text; run.FontSize = SmallFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); line.Inlines.Add(run);
            run = new Run(); run.FontFamily = Fonts.TextFamily25; run.FontWeight = GetFontWeight(Fonts.TextStyle06); run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Text = "  : "; run.FontSize = CellFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); line.Inlines.Add(run);
            run = new Run(); run.FontFamily = Fonts.TextFamily06; run.FontWeight = GetFontWeight(Fonts.TextStyle06); run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            // fortunaLord is treated as 1-based, so lord 1 maps to RasiNames[0]; a value of 0
            // would index -1.
            run.Text = RasiNames[fortunaLord - 1] + " "; run.FontSize = SmallFontSize2;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); line.Inlines.Add(run);
            // FormatSignedHms writes the Fortuna degree as text into the same text variable,
            // replacing the label string, which is already stored in the first run.
            DallaRa.Astronomy astronomy = new DallaRa.Astronomy(); formatter.FormatSignedHms(fortunaDegree, out text);
            run = new Run(); run.FontFamily = Fonts.TextFamily25; run.FontWeight = GetFontWeight(Fonts.TextStyle06); run.FontStyle = GetFontStyle(Fonts.TextStyle06);
            run.Text = text; run.FontSize = CellFontSize;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); line.Inlines.Add(run);
            // Centering both the TextBlock and its StackPanel keeps the line centered within the
            // viewbox.
            StackPanel panel = new StackPanel(); panel.HorizontalAlignment = HorizontalAlignment.Center; line.HorizontalAlignment = HorizontalAlignment.Center; panel.Children.Add(line); viewbox.Child = panel; grid.Children.Add(viewbox);
            Page.Children.Add(grid);
        }
        /// <summary>
        /// Sets Year and StartYear to the same value and copies it into the static
        /// DallaRa.GlobalFunction.LKVarshYear, which makes it visible beyond this control.
        /// </summary>
        public void SetYear(short b) { Year = b; StartYear = Year; DallaRa.GlobalFunction.LKVarshYear = Year; }
    }
}

/*
 * Builds printed panels that compare two charts, GlobalFunction.MaleSet and
 * GlobalFunction.FemaleSet, side by side on the shared Page canvas. The two table methods follow
 * one path. They compute scale factors from the target size, turn them into font sizes, and run a
 * calculation once for each chart, switching GlobalFunction.ActiveSet before each run. They then
 * fill a WPF Grid with TextBlocks, place it in a Viewbox inside a positioned frame Grid, and
 * append that frame to Page. The scale, font-size and HeaderTexts fields are shared and
 * overwritten on every call, so they always hold the values of the last panel built.
 */
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Drawing;
using System.Resources;
using System.Drawing.Printing;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds a fifteen-row table: a title spanning rows 0 and 1, a header in row 2, then one
        /// row per house in rows 3 to 14. The male chart's two sign and degree pairs sit on the
        /// left, the house number is in the middle, and the female chart's pairs are mirrored on
        /// the right. The finished frame is appended to Page, so each call adds another panel and
        /// does not replace the previous one.
        /// </summary>
        private void BuildChalitPanel(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // BaseOffset is zeroed before ComputeScale and the ScaleHorizontal and ScaleVertical
            // calls run, so that order must be kept.
            BaseOffset = 0;
            ComputeScale(width, height);

            // Only the left and top margins pass through the scale helpers; right and bottom reach
            // the frame's Thickness unscaled.
            double leftOffset = ScaleHorizontal(leftMargin);
            double topOffset = ScaleVertical(top);
            double scale = ScaleX;
            // Both panels scale text by the smaller of ScaleX and ScaleY, while column widths use ScaleX
            // alone. This keeps the text no larger than either factor allows.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // The casts truncate rather than round. For example, with BaseSize + Padding of 12,
            // ScaleX 0.9 and ScaleY 0.85, scale is 0.85 and SmallFontSize2 is (int)10.2, which is
            // 10.
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            HeaderFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
            CellFontSize = (int)((ValueBaseSize + Padding) * scale);
            // One formatter instance turns every degree value in the house loop into text through
            // its out parameter.
            CalculationHelpers formatter = new CalculationHelpers();
            Grid table = new Grid();
            // Segment 3 of the expanded PrnAstroHeader is joined with SegmentSeparator to the
            // tBhavaChalitDegree text, and the joined string is expanded again. The table reads
            // entries 0 to 3 of the result, so the expansion must yield at least four entries or
            // the header code throws.
            HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[3] + GlobalState.SegmentSeparator + LanguageResources.GetString("tBhavaChalitDegree"), ref LanguageResources);

            // The table and the frame below get the same width * WidthScale by height *
            // HeightScale size, so the Viewbox starts from matching bounds.
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            // The nine widths are 65, 70, 65, 70, 50, 70, 65, 70, 65, which is 590 * ScaleX in
            // total. They mirror around the narrow house-number column in the middle, so a change
            // on one side needs the matching change on the other.
            ColumnDefinition column;
            column = new ColumnDefinition();
            column.Width = new GridLength(65 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(50 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(70 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(65 * ScaleX);
            table.ColumnDefinitions.Add(column);

            TextBlock cell;
            // row starts at -1 and is incremented each time a RowDefinition is added, so it always
            // holds the index of the newest row. Here it becomes 0.
            int row = -1;

            table.RowDefinitions.Add(new RowDefinition());
            row++;
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox scales the table to fill the frame on both axes
            // independently, so the text may be distorted if the aspect ratios differ.
            Viewbox box = new Viewbox();
            box.Stretch = Stretch.Fill;

            // The frame's margin, not the table, positions the whole panel on Page.
            frame.Margin = new Thickness(leftOffset, topOffset, rightMargin, bottomMargin);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            frame.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.Stretch = Stretch.Fill;

            // The same House_KP instance is called twice with the same arguments. The only change
            // between the two calls is the preceding assignment to GlobalFunction.ActiveSet, which
            // selects the male chart first and the female chart second.
            House_KP houseCalc = new House_KP();
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            double[] maleDegreesA = null;
            double[] maleDegreesB = null;
            double[] femaleDegreesA = null;
            double[] femaleDegreesB = null;
            byte[] maleSignsB = null;
            byte[] maleSignsA = null;
            // Each out array is indexed by house number 1 to 12 in the loop below, so it needs at
            // least 13 entries. Entry 0 is not read here.
            houseCalc.CallChalitDegreesCalc(out maleDegreesA, out maleDegreesB, out maleSignsB, out maleSignsA);
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            byte[] femaleSignsB = null;
            byte[] femaleSignsA = null;
            houseCalc.CallChalitDegreesCalc(out femaleDegreesA, out femaleDegreesB, out femaleSignsB, out femaleSignsA);
            // ActiveSet is cleared once both calculations are done, so nothing after this method
            // sees either chart still selected.
            GlobalFunction.ActiveSet = null;

            // The second row is added only so that the title can span rows 0 and 1; the title is
            // placed at row 0 rather than at row.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize2;
            cell.FontFamily = Fonts.TextFamily11;
            cell.FontWeight = FontWeights.Bold;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, 0);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 9);
            Grid.SetRowSpan(cell, 2);
            cell.Text = HeaderTexts[0];
            table.Children.Add(cell);


            // Header row 2 mirrors around the middle column. HeaderTexts[3] sits over columns 0–1,
            // [2] over 2–3, [1] over column 4, [2] over 5–6 and [3] over 7–8.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily11;
            cell.FontWeight = FontWeights.Bold;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 2);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.Text = HeaderTexts[3];
            table.Children.Add(cell);
            cell = new TextBlock();
            cell.FontSize = HeaderFontSize;
            cell.FontFamily = Fonts.TextFamily11;
            cell.FontWeight = FontWeights.Bold;
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 2);
            Grid.SetColumnSpan(cell, 2);
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            cell.Text = HeaderTexts[2];
            table.Children.Add(cell);
            // Index 0 gives column 4 with text 1, and index 1 gives column 5, span 2, with text 2.
            // Index 2 first gets column 6, which SetColumn then moves to 7, span 2, with text 3.
            // Together these form the right half of the mirrored header.
            for (int index = 0; index < 3; index++)
            {
                cell = new TextBlock();
                cell.FontSize = HeaderFontSize;
                cell.FontFamily = Fonts.TextFamily11;
                cell.FontWeight = FontWeights.Bold;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, index + 4);
                if (index == 1)
                {
                    Grid.SetColumnSpan(cell, 2);
                }
                if (index == 2)
                {
                    Grid.SetColumn(cell, 7);
                    Grid.SetColumnSpan(cell, 2);
                }
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                cell.Text = HeaderTexts[index + 1];
                table.Children.Add(cell);
            }
            // Houses 1 to 12 fill rows 3 to 14. When the loop ends, row is 14.
            for (int house = 1; house <= 12; house++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // The sign byte for the house is used directly as an index into SignNames, so
                // every value the calculation returns must be a valid index there.
                cell.Text = SignNames[maleSignsA[house]];
                table.Children.Add(cell);
                // result is reassigned by every FormatHourMinuteSecondRound call, so one variable
                // serves all four degree cells in the row.
                string result = "";
                formatter.FormatHourMinuteSecondRound(maleDegreesA[house], out result);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                // Degree text uses TextFamily25 at CellFontSize, while sign names use TextFamily11
                // at SmallFontSize2. This keeps the two kinds of cell visually distinct.
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.Text = result;
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.Text = SignNames[maleSignsB[house]];
                table.Children.Add(cell);

                formatter.FormatHourMinuteSecondRound(maleDegreesB[house], out result);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.Text = result;
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 4);
                // The house number is the only centred, ThemeColor05 cell in the row. It marks the
                // axis of the mirrored layout.
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = house.ToString();
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                // The female side runs in reverse order, B pair then A pair, so each pair faces
                // its male counterpart across the house column.
                cell.Text = SignNames[femaleSignsB[house]];
                table.Children.Add(cell);

                formatter.FormatHourMinuteSecondRound(femaleDegreesB[house], out result);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 6);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.Text = result;
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 7);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.Text = SignNames[femaleSignsA[house]];
                table.Children.Add(cell);

                formatter.FormatHourMinuteSecondRound(femaleDegreesA[house], out result);
                cell = new TextBlock();
                cell.FontSize = CellFontSize;
                cell.FontFamily = Fonts.TextFamily25;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 8);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.Text = result;
                table.Children.Add(cell);
            }
            // Grid rules and the rounded border are added only when BordersEnabled is set; otherwise the
            // table goes into the viewbox bare.
            if (BordersEnabled)
            {
                // The border is built only inside this branch, so the table has no frame or rules
                // when BordersEnabled is false.
                Border border = new Border();
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
                // The values passed match the layout. row + 1 is 15, the row count. 3 is the first
                // house row, and row, 14, is the last.
                int rows = 8;
                AddStaggeredVerticalRules(ref table, new int[] { 2, 3, 2, 3 }, row + 1, rows);
                AddRowRules(ref table, new int[] { 1, 2 }, rows + 1, 2);
                AddRangeRowRules(ref table, 3, rows + 1, row);
                // The rule helpers take the table by ref, so they run before the table is assigned
                // to border.Child. Any replacement they make is what ends up inside the border.
                border.Child = table;
                box.Child = border;
            }
            else
            {
                box.Child = table;
            }
            // Adding the frame to Page is the last step, so the panel appears only after all of
            // its contents are built.
            frame.Children.Add(box);
            Page.Children.Add(frame);
        }

        /// <summary>
        /// Builds an eleven-row table with the same frame, Viewbox and Page steps as
        /// BuildChalitPanel: a title spanning rows 0 and 1, then nine data rows. Each row shows
        /// three male nakshatra names, a bold entry from StarNames in the wider middle column, and
        /// three female names. The male columns are listed C, B, A and the female columns A, B, C,
        /// so both sides read outward from the middle.
        /// </summary>
        private void BuildTaraChakraPanel(double left, double right, double top, double bottom, double width, double height)
        {
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            BaseOffset = 0;
            ComputeScale(width, height);
            double leftOffset = ScaleHorizontal(leftMargin);
            double topOffset = ScaleVertical(top);

            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            SmallFontSize2 = (int)((BaseSize + Padding) * scale);
            // The title size is built from HeaderFontBase, the same formula as HeaderFontSize in
            // the house panel, so the two titles print at the same size for the same scale.
            TitleFontSize = (int)((HeaderFontBase + Padding) * scale);
            TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);


            Grid table = new Grid();
            // Segment 5 of PrnAstroHeader is joined to the AstroTaraNm1 text. Only entry 0 of the
            // result is read below.
            HeaderTexts = GlobalState.ExpandTemplateSegments(GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnAstroHeader"), ref LanguageResources)[5] + GlobalState.SegmentSeparator + LanguageResources.GetString("AstroTaraNm1"), ref LanguageResources);
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;
            // Widths are 60, 60, 60, 90, 60, 60, 60, which is 450 * ScaleX in total. The wider
            // column 3 holds the StarNames entries.
            ColumnDefinition column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(90 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new ColumnDefinition();
            column.Width = new GridLength(60 * ScaleX);
            table.ColumnDefinitions.Add(column);




            TextBlock cell;

            // Same counter scheme as the house panel. After the nine data rows, row ends at 10.
            int row = -1;
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            Grid frame = new Grid();
            frame.RowDefinitions.Add(new RowDefinition());
            frame.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox box = new Viewbox();
            frame.Margin = new Thickness(leftOffset, topOffset, rightMargin, bottomMargin);
            frame.Width = width * WidthScale;
            frame.Height = height * HeightScale;
            frame.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(box, 0);
            Grid.SetColumn(box, 0);
            box.HorizontalAlignment = HorizontalAlignment.Left;
            box.Stretch = Stretch.Fill;

            // The same Teva instance is called once for each chart after ActiveSet is switched.
            // Unlike BuildChalitPanel, ActiveSet is left on FemaleSet when this method returns.
            byte[] maleStarsA;
            byte[] maleStarsB;
            byte[] maleStarsC;
            byte[] femaleStarsA;
            byte[] femaleStarsB;
            byte[] femaleStarsC;
            Teva taraCalc = new Teva();
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.MaleSet;
            taraCalc.CallTaraChakraCalc(out maleStarsA, out maleStarsB, out maleStarsC);
            GlobalFunction.ActiveSet = null;
            GlobalFunction.ActiveSet = GlobalFunction.FemaleSet;
            taraCalc.CallTaraChakraCalc(out femaleStarsA, out femaleStarsB, out femaleStarsC);
            // The added row exists so that the title, placed at row 0, can span rows 0 and 1
            // across all seven columns.
            table.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontSize = TitleFontSize;
            cell.FontFamily = Fonts.TextFamily11;
            cell.FontWeight = FontWeights.Bold;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(cell, 0);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 7);
            Grid.SetRowSpan(cell, 2);
            cell.Text = HeaderTexts[0];
            table.Children.Add(cell);
            // i runs 0 to 8. Every star array and StarNames must therefore hold at least nine
            // entries, and each star byte must be a valid index into NakshatraNames3.
            for (byte i = 0; i < 9; i++)
            {
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                // Male cells are left-aligned with BorderPadLeft and female cells are
                // right-aligned with BorderPadRight, so both sides hug the outer edges of the
                // table.
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = NakshatraNames3[maleStarsC[i]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 1);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = NakshatraNames3[maleStarsB[i]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 2);
                cell.HorizontalAlignment = HorizontalAlignment.Left;
                cell.Margin = new Thickness(BorderPadLeft, 0, 0, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = NakshatraNames3[maleStarsA[i]];
                table.Children.Add(cell);
                // The middle cell alone is bold, centred, padded on both sides and drawn in
                // ThemeColor05. This matches the house-number column in the other panel.
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                cell.FontWeight = FontWeights.Bold;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 3);
                cell.HorizontalAlignment = HorizontalAlignment.Center;
                cell.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                cell.Text = StarNames[i];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 4);
                cell.HorizontalAlignment = HorizontalAlignment.Right;
                cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = NakshatraNames3[femaleStarsA[i]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 5);
                cell.HorizontalAlignment = HorizontalAlignment.Right;
                cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = NakshatraNames3[femaleStarsB[i]];
                table.Children.Add(cell);
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2;
                cell.FontFamily = Fonts.TextFamily11;
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 6);
                cell.HorizontalAlignment = HorizontalAlignment.Right;
                cell.Margin = new Thickness(0, 0, BorderPadRight, 0);
                cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                cell.Text = NakshatraNames3[femaleStarsC[i]];
                table.Children.Add(cell);
            }
            // Unlike the house panel, the border always wraps the table here, and the grid rules
            // are always drawn. Only the border's stroke and corner radius depend on BordersEnabled.
            Border border = new Border();
            if (BordersEnabled)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The values match this layout. row + 1 is 11, the row count. 2 is the first data row,
            // and row, 10, is the last.
            int rows = 3;
            AddVerticalRules(ref table, 2, row + 1, rows);
            AddRowRules(ref table, new int[] { 1 }, rows + 1, 1);
            AddRangeRowRules(ref table, 2, rows + 1, row);
            // The rules are added before the table goes into the border for the same reason as in
            // BuildChalitPanel: the helpers take the table by ref.
            border.Child = table;
            box.Child = border;
            frame.Children.Add(box);
            Page.Children.Add(frame);
        }


        /// <summary>
        /// Segment 3 of the expanded PrnMatchingHeader is used as the title text. The six bounds go
        /// unchanged to AddStretchedTitle, which does all of the layout.
        /// </summary>
        private void ShowMatchingHeader(double left, double right, double top, double bottom, double width, double height)
        {
            string header = LanguageResources.GetString("PrnMatchingHeader");
            AddStretchedTitle(GlobalState.ExpandTemplateSegments(header, ref LanguageResources)[3], left, right, top, bottom, width, height);
        }

        /// <summary>
        /// The Varna heading comes from GlobalFunction.GetTable_Header for the current ChartType.
        /// Unlike the table panels, which use the Fonts field, this method takes its font family
        /// from a palette returned by GlobalState.LoadFontSchemeWithCount. AddCenteredText does the
        /// layout.
        /// </summary>
        private void BuildVarnaPanel(double left, double right, double top, double bottom, double width, double height)
        {
            string header = GlobalFunction.GetTable_Header("Varna", ChartType, 0);
            ThemePalette palette = GlobalState.LoadFontSchemeWithCount();
            AddCenteredText(palette.TextFamily09, header, left, right, top, bottom, width, height);
        }
    }
}

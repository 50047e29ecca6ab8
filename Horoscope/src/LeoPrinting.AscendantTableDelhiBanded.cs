/*
 * Builds one printed page: a 26-row, 9-column table of ascendant figures for a single latitude,
 * scaled to the given page box and added to Page. Fonts are sized first, then the Grid is filled
 * with a two-row heading and three blocks of eight columns each. Each column holds an hour cell, a
 * unit row and six values taken from the arrays returned by CallAscTableReportForPrint. The
 * calculation reads the global ActiveSet and OptAyanamsaIndex, so both are set before it runs, and
 * the ayanamsa option is put back at the end. Two local lambdas draw grid lines and share the row
 * and blockStart counters with the filling loops.
 */
#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        private void BuildPrintLayout9(double left, double right, double top, double bottom, double width, double height)
        {
            // The offset is cleared so that nothing left over from another layout shifts this
            // page.
            BaseOffset = 0;
            // Called before any of the scale fields below are read, so ScaleX, RowScale,
            // WidthScale and HeightScale hold values for this width and height.
            ApplyPrintScale(width, height);
            double marginLeft = ScaleLeft(left);
            double marginTop = ScaleTop(top);

            // The smaller of ScaleX and RowScale is used, so that text never grows faster
            // than the row height. For example, ScaleX 1.2 with RowScale 0.9 gives 0.9.
            double scale = ScaleX;
            if (ScaleX > RowScale)
            {
                scale = RowScale;
            }

            // Types 0 and 11 share one set of sizes and every other type uses the second set. Each
            // size is truncated to an int after scaling. For example, with BaseSize 10, Padding 0
            // and scale 0.9, type 0 gives SmallFontSize2 = (int)(13 × 0.9) = 11.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((SecondarySize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            // Turns the raw numbers from the calculation into text: hours for the time cells and
            // positions for the value cells.
            CalculationHelpers formatter = new CalculationHelpers();

            // The table gets the same scaled size as its container. The Viewbox below stretches it
            // to fill that box.
            Grid table = new Grid();
            table.Width = width * WidthScale;
            table.Height = height * HeightScale;

            // Nine columns in all: a narrow column 0 for the minute labels, then eight wider data
            // columns. Column spans of 9 elsewhere depend on this count.
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = new GridLength(40d * ScaleX);
            table.ColumnDefinitions.Add(columnDefinition);
            for (int i = 0; i < 8; i++)
            {
                columnDefinition = new ColumnDefinition();
                columnDefinition.Width = new GridLength(75d * ScaleX);
                table.ColumnDefinitions.Add(columnDefinition);
            }

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());
            // Left and top pass through ScaleLeft and ScaleTop. Right and bottom are used as
            // given.
            container.Margin = new Thickness(marginLeft, marginTop, right, bottom);
            container.Width = width * WidthScale;
            container.Height = height * HeightScale;
            container.HorizontalAlignment = HorizontalAlignment.Stretch;

            Viewbox viewbox = new Viewbox();
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches the table in both directions on its own, so the aspect ratio is not
            // kept.
            viewbox.Stretch = Stretch.Fill;

            // These arrays hold one entry each and are read with latitudeIndex, which only takes
            // the value 0 in the loop below.
            Latitudes = new string[] { "28:39N" };
            string[] latitudeTexts = new string[] { "28:39" };
            string[] notes;
            string[] cities;
            // Type 0 takes one pair of note and city strings, and every other type takes the other
            // pair. The strings are printed as they stand in the chosen font.
            if (ChartType == 0)
            {
                notes = new string[] { "(Meerut 29:01, Bareilly 28:21, Moradabad 28:51, Bikaner 28:01)" };
                cities = new string[] { "Delhi" };
            }
            else
            {
                notes = new string[] { "¼esjB 29%01] cjsyh 28%21] eqjknkckn 28%51] chdkusj 28%01½" };
                cities = new string[] { "fnYyh" };
            }

            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType date = default(DallaRa.DtType);
            // Astronomy is created on first use and kept for later layouts.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            DallaRa.TmType time = default(DallaRa.TmType);
            double[] ascendantTimes = null;
            double[] ascendantDegrees = null;

            // The current ayanamsa option is saved here and restored as the method's last step, so
            // index 7 only applies while this table is built.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // Starts at -1 because every row is added with a pre-increment. The two heading rows
            // end up at 0 and 1.
            int row = -1;
            int blockStart = 0;
            TextBlock text;
            Run run;
            Border rule;

            // Both lambdas capture row and blockStart rather than copying them, so each call uses
            // the values those counters hold at that moment. This one draws a full-width,
            // nine-column hairline at the top or bottom of the current row.
            Action<VerticalAlignment> addRowRule = delegate(VerticalAlignment alignment)
            {
                Border line = new Border();
                line.BorderThickness = new Thickness(0d, 0.25, 0d, 0d);
                line.CornerRadius = new CornerRadius(borderCornerRadius);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                line.HorizontalAlignment = HorizontalAlignment.Stretch;
                line.VerticalAlignment = alignment;
                Grid.SetRow(line, row);
                Grid.SetColumn(line, 0);
                Grid.SetColumnSpan(line, 9);
                table.Children.Add(line);
            };

            // Draws a vertical hairline on the right edge of the given column. It runs from
            // blockStart down to the current row. For example, blockStart 2 and row 9 give a span
            // of 8 rows.
            Action<int> addColumnRule = delegate(int column)
            {
                Border line = new Border();
                line.BorderThickness = new Thickness(0.25, 0d, 0d, 0d);
                line.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                line.HorizontalAlignment = HorizontalAlignment.Right;
                line.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(line, blockStart);
                Grid.SetColumn(line, column);
                Grid.SetRowSpan(line, row - blockStart + 1);
                table.Children.Add(line);
            };

            for (int latitudeIndex = 0; latitudeIndex < 1; latitudeIndex++)
            {
                // Two fixed-height heading rows are added. The heading text spans both of them.
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16d * RowScale);
                table.RowDefinitions.Add(new RowDefinition());
                row++;
                table.RowDefinitions[row].Height = new GridLength(16d * RowScale);

                text = new TextBlock();
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row - 1);
                Grid.SetRowSpan(text, 2);
                Grid.SetColumn(text, 0);
                Grid.SetColumnSpan(text, 9);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;

                run = new Run();
                // Segment 7 of the expanded birth-details resource is the first part of the
                // heading.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);

                // Types other than 0 and 11 print the latitude figure 4 points smaller than the
                // rest of the heading.
                run = new Run();
                run.Text = " " + latitudeTexts[latitudeIndex] + " ";
                run.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                {
                    run.FontSize = TitleFontSize2;
                }
                else
                {
                    run.FontSize = TitleFontSize2 - 4;
                }
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);

                run = new Run();
                // The latitude string is parsed only to get its direction. That direction is
                // turned into an index into the direction-label segments.
                DallaRa.SetClass headingSet = new DallaRa.SetClass();
                headingSet.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(headingSet.Latitude.Direction)];
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                text.Inlines.Add(run);

                // The city and note parts are skipped when empty, so the heading then ends at the
                // direction label.
                if (cities[latitudeIndex] != "")
                {
                    run = new Run();
                    run.Text = separatorText + " " + cities[latitudeIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    run.FontSize = TitleFontSize2;
                    run.FontWeight = FontWeights.Bold;
                    text.Inlines.Add(run);
                }

                if (notes[latitudeIndex] != "")
                {
                    run = new Run();
                    run.Text = " " + notes[latitudeIndex];
                    run.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                    {
                        run.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        run.FontSize = SmallFontSize2 + 1;
                    }
                    text.Inlines.Add(run);
                }
                table.Children.Add(text);

                // row is still 1 here, so this line sits under the heading.
                addRowRule(VerticalAlignment.Bottom);

                // Only the non-zero chart types use these labels, for the unit row in each column.
                string[] unitLabels = new string[] { "jk", "d", "fo" };

                // 24 rows means 3 blocks of 8 rows: one hour row, one unit row and six value rows.
                // The indices run from 2 to 25.
                for (int i = 0; i < 24; i++)
                {
                    table.RowDefinitions.Add(new RowDefinition());
                }
                row++;
                blockStart = row;

                // This label is placed once, in column 0 of row 2, before the blocks are filled.
                text = new TextBlock();
                text.FontSize = SmallFontSize2;
                text.FontFamily = Fonts.TextFamily06;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row);
                Grid.SetColumn(text, 0);
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                table.Children.Add(text);

                // A fixed date and time are used, so the table does not depend on any chart. The
                // latitude given here is replaced two lines below by the table's own latitude.
                DallaRa.SetClass settings = new DallaRa.SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0d;
                settings.Latitude.StrToLatLongType(Latitudes[latitudeIndex]);
                // The calculation reads DallaRa.GlobalFunction.ActiveSet. The settings must be in
                // place before SetAstroData and the table call, or the figures come from whatever
                // set was active before.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = settings;
                Astronomy.SetAstroData();
                // The date is copied through its string form into the separate DtType that the
                // report call takes.
                date.StrToDtType(settings.DOB.DateToStr());
                // Both arrays are filled by this call. The loops below read 144 values from
                // ascendantDegrees and read ascendantTimes at every sixth index, up to 138.
                panchang.CallAscTableReportForPrint(date, out ascendantTimes, out ascendantDegrees);

                // index advances only inside the six-row loop, so each block and column pair uses
                // six values. For example, block 1, column 3 starts at 48 + 12 = 60 and uses 60 to
                // 65.
                int index = 0;
                for (int block = 0; block < 3; block++)
                {
                    for (int column = 1; column < 9; column++)
                    {
                        text = new TextBlock();
                        text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, column);
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;

                        // The time is formatted, then parsed back into a TmType. Only its Hour is
                        // printed, followed by the first time-unit label.
                        time.StrToTmType(formatter.FormatMinuteSecondRounded(ascendantTimes[index]));
                        run = new Run(time.Hour.ToString() + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        text.Inlines.Add(run);

                        run = new Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;
                        text.Inlines.Add(run);
                        table.Children.Add(text);

                        // Both calls read row at this point. They outline the hour row with
                        // full-width lines, and this happens again for each column.
                        addRowRule(VerticalAlignment.Top);
                        addRowRule(VerticalAlignment.Bottom);

                        row++;
                        text = new TextBlock();
                        text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(text, row);
                        Grid.SetColumn(text, column);
                        text.HorizontalAlignment = HorizontalAlignment.Center;
                        text.VerticalAlignment = VerticalAlignment.Center;
                        // Type 0 builds the unit row from separators and half-size superscript
                        // marks. Other types join the three unitLabels with " : ".
                        if (ChartType == 0)
                        {
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;

                            run = new Run("s  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);

                            run = new Run("o");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);

                            run = new Run("  :  ");
                            run.BaselineAlignment = BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);

                            run = new Run("'");
                            run.BaselineAlignment = BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            text.Inlines.Add(run);
                        }
                        else
                        {
                            for (int unit = 0; unit < unitLabels.Length; unit++)
                            {
                                if (unit > 0)
                                {
                                    run = new Run(" : ");
                                    run.FontSize = CellFontSize - 1;
                                    run.FontWeight = FontWeights.Bold;
                                    run.FontFamily = Fonts.TextFamily25;
                                    text.Inlines.Add(run);
                                }
                                run = new Run();
                                run.Text = unitLabels[unit];
                                run.FontSize = SmallFontSize2 - 1;
                                run.FontWeight = FontWeights.Bold;
                                run.FontFamily = Fonts.TextFamily06;
                                text.Inlines.Add(run);
                            }
                        }
                        table.Children.Add(text);

                        // Each step moves down one row. Column 0 gets its minute label only on the
                        // first column's pass, so each block labels its rows once.
                        for (int minuteStep = 0; minuteStep < 6; minuteStep++)
                        {
                            row++;
                            if (column == 1)
                            {
                                text = new TextBlock();
                                text.FontSize = CellFontSize;
                                text.FontFamily = Fonts.TextFamily25;
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(text, row);
                                Grid.SetColumn(text, 0);
                                text.HorizontalAlignment = HorizontalAlignment.Center;
                                text.VerticalAlignment = VerticalAlignment.Center;
                                // D2 pads to two digits. For example, minuteStep 3 gives "30" and
                                // step 0 gives "00".
                                text.Text = string.Format("{0:D2}", minuteStep * 10);
                                table.Children.Add(text);
                            }

                            text = new TextBlock();
                            text.FontSize = CellFontSize;
                            text.FontFamily = Fonts.TextFamily25;
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(text, row);
                            Grid.SetColumn(text, column);
                            text.HorizontalAlignment = HorizontalAlignment.Center;
                            text.VerticalAlignment = VerticalAlignment.Center;
                            text.Text = formatter.FormatZodiacPosition(ascendantDegrees[index]);
                            index++;
                            table.Children.Add(text);
                        }

                        // Once a column's eight rows are placed, row is the block's last row. The
                        // rule then spans the whole block, and column 0 gets its rule on the first
                        // pass.
                        if (column == 1)
                        {
                            addColumnRule(0);
                        }
                        addColumnRule(column);

                        // Going back to blockStart lets the next column fill the same eight rows.
                        // After column 8, row stays on the block's last row so the step below
                        // moves to the next block.
                        if (column < 8)
                        {
                            row = blockStart;
                        }
                    }
                    // This moves past the finished block. After the third block, row is 26, one
                    // past the last row index.
                    row++;
                    blockStart = row;
                }
            }

            // A heavier line on top of row 2 separates the heading from the data blocks.
            rule = new Border();
            rule.BorderThickness = new Thickness(0d, 0.5, 0d, 0d);
            rule.CornerRadius = new CornerRadius(borderCornerRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(rule, 2);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 9);
            table.Children.Add(rule);

            rule = new Border();
            rule.BorderThickness = new Thickness(0d, 0.5, 0d, 0.5);
            rule.CornerRadius = new CornerRadius(borderCornerRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, row + 1);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 9);
            table.Children.Add(rule);

            // When there is no surrounding frame, vertical side lines stand in for its left and
            // right edges.
            if (!surroundBorder)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0d, 0.5, 0d);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, row + 1);
                table.Children.Add(rule);

                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0d, 0.5, 0d);
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 2);
                Grid.SetColumn(rule, 14);
                Grid.SetRowSpan(rule, row + 1);
                table.Children.Add(rule);
            }

            // With surroundBorder set, the frame draws a one-unit rounded outline. Otherwise it
            // wraps the table with no visible border.
            Border frame = new Border();
            if (surroundBorder)
            {
                frame.BorderThickness = new Thickness(1d, 1d, 1d, 1d);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(borderCornerRadius);
            }

            // The helper calls receive the table by ref and are passed the nine-column count, or
            // that count plus one.
            int columnCount = 9;
            AddVerticalRules(ref table, 4, row + 1, columnCount);
            AddRowRules(ref table, new int[] { 1, 2, 3 }, columnCount + 1, 3);
            AddRangeRowRules(ref table, 5, columnCount + 1, row);
            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);

            // Nesting order: the table goes in the frame, the frame in the Viewbox, the Viewbox in
            // the container, and the container is placed on Page.
            frame.Child = table;
            viewbox.Child = frame;
            container.Children.Add(viewbox);
            Page.Children.Add(container);

            // This restores the value saved before the calculation.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }
    }
}

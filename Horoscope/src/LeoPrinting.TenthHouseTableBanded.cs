/*
 * Builds one printed page holding a banded table of values returned by DallaRa's
 * Panchang.CallMidHevenTimeReportForPrint for a fixed settings set at latitude 00:00N.
 * ComputeScale sets ScaleX and ScaleY, and the font sizes are derived from them. A nine-column
 * Grid then receives title rows and three bands of eight columns each; every column holds an hour
 * row, a unit row and six ten-minute rows. Frame rules and rule helpers are added next, and the
 * grid is wrapped in a Border, a Viewbox and a container Grid that goes onto Page. Along the way
 * the method replaces Latitudes and DallaRa.GlobalFunction.ActiveSet, and it sets OptAyanamsaIndex
 * to 7 only until its final line.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Media.Effects;
using System.Management;

using System.Printing;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Lays out the table page. Left and top are page-scaled before use, but right and bottom
        /// are used as given. Width and height, multiplied by WidthScale and HeightScale, size both
        /// the table and its container.
        /// </summary>
        private void BuildChartGrid3(double left, double right, double top, double bottom, double width, double height)
        {
            double leftArg = left;
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage is called and BaseOffset is zeroed before any element is created or added
            // to Page.
            StartPage();
            BaseOffset = 0;

            // This runs before the margins are converted with ScaleHorizontal/ScaleVertical and before ScaleX and ScaleY
            // are read below, so keep it first.
            ComputeScale(width, height);
            double leftMargin = ScaleHorizontal(leftArg);
            double topMargin = ScaleVertical(top);
            double scale = ScaleX;

            // The font scale is the smaller of the two factors, so text fits the tighter axis.
            // Column widths below still use ScaleX.
            if (ScaleX > ScaleY) { scale = ScaleY; }

            // ChartType 0 and 11 take the else branch with larger cell offsets. Example: with
            // BaseSize 10, Padding 0 and scale 1.2 on that branch, CellFontSize = (int)(13 * 1.2)
            // = 15, because the cast truncates 15.6. Any other ChartType gives (int)(11 * 1.2) =
            // 13.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                // On this branch TitleFontSize2 is based on BaseSize, not TitleBaseSize.
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            CalculationHelpers calc = new CalculationHelpers();

            // Nine columns: column 0 is 40 wide and columns 1 to 8 are 75 each, so 640 * ScaleX in
            // all. With ScaleX 1.5 that is 60 plus 8 * 112.5, which is 960.
            Grid table = new Grid();
            table.Width = width * WidthScale; table.Height = height * HeightScale;
            System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(40 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength(75 * ScaleX);
            table.ColumnDefinitions.Add(column);

            TextBlock text;

            // Starts at -1 so that the first increment lands on row 0.
            int row = -1;

            Grid container = new Grid();
            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox scales its child to the container on each axis
            // independently, so the table's aspect ratio can change.
            Viewbox viewbox = new Viewbox();

            // Only left and top go through ScaleHorizontal/ScaleVertical. Right and bottom are applied as passed in.
            container.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            container.Width = width * WidthScale; container.Height = height * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0); Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // A single entry; it is read back at index 0 when the settings latitude is set.
            Latitudes = new string[] { "00:00N" };

            int col = 0;
            // blockStart is the first grid row of the current band, and every vertical rule in the
            // band starts there. columnCount is assigned 9 again before the helper calls.
            string label = ""; int columnCount = 9, blockStart = 0;
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType date = new DallaRa.DtType();
            DallaRa.SetClass settings = new DallaRa.SetClass();

            // Creates the shared Astronomy instance only if none exists yet.
            if (Astronomy == null) { Astronomy = new DallaRa.Astronomy(); }

            DallaRa.TmType time = new DallaRa.TmType();
            // Saves the global ayanamsa index so the last line of the method can put it back after
            // the table is built with index 7.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // The loop body runs once, with pass equal to 0.
            for (int pass = 0; pass < 1; pass++)
            {
                // Any nonzero ChartType selects the alternate title string. This includes 11, even
                // though 11 uses the ChartType 0 font offsets above.
                label = (ChartType != 0) ? (label = "n'ke Hkko lkj.kh& lkEikfrd dky ds vkÄkj ij") : (label = "Tenth house Table based on Sidereal Time");

                // Rows 0 and 1 are auto-sized, and the title spans both.
                table.RowDefinitions.Add(new RowDefinition());
                row += 1;
                table.RowDefinitions.Add(new RowDefinition()); row += 1;

                text = new TextBlock();
                text.FontSize = TitleFontSize;
                text.FontFamily = Fonts.TextFamily08;
                text.FontWeight = FontWeights.Bold;
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row - 1); Grid.SetRowSpan(text, 2); Grid.SetColumn(text, 0); Grid.SetColumnSpan(text, 9);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; 
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center; 
                text.Text = label; 
                table.Children.Add(text);

                // Rows 2 and 3 have a fixed height of 16*ScaleY and hold the subtitle. The top frame
                // rule is later drawn on row 2.
                table.RowDefinitions.Add(new RowDefinition()); row += 1;
                table.RowDefinitions[row].Height = new GridLength(16 * ScaleY);
                table.RowDefinitions.Add(new RowDefinition()); row += 1;
                table.RowDefinitions[row].Height = new GridLength(16 * ScaleY);

                label = (ChartType != 0) ? (label = "lEiw.kZ i`Foh ds fy,") : (label = "For Entire Earth"); 

                text = new TextBlock(); 
                text.FontSize = TitleFontSize2; 
                text.FontFamily = Fonts.TextFamily11; 
                text.FontWeight = FontWeights.Bold; 
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03); 
                Grid.SetRow(text, row - 1); 
                Grid.SetRowSpan(text, 2); 
                Grid.SetColumn(text, 0); 
                Grid.SetColumnSpan(text, 9);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center; 
                text.Text = label; 
                table.Children.Add(text);

                Border rule = new Border(); 
                rule.BorderThickness = new Thickness(0, 0.25, 0, 0); 
                rule.CornerRadius = new CornerRadius(BorderRadius); 
                rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); 
                rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; 
                rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom; 
                Grid.SetRow(rule, row); 
                Grid.SetColumn(rule, 0); 
                Grid.SetColumnSpan(rule, 9); 
                table.Children.Add(rule);

                // Adds rows 4 to 27: three bands of eight rows each (hour row, unit row and six
                // minute rows), 24 in all.
                for (int r = 0; r < 24; r++) { table.RowDefinitions.Add(new RowDefinition()); }

                // row becomes 4, the first row of band 0.
                row += 1; blockStart = row;

                text = new TextBlock();
                text.FontSize = SmallFontSize2; 
                text.FontFamily = Fonts.TextFamily06; 
                text.FontWeight = FontWeights.Bold; 
                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(text, row); Grid.SetColumn(text, 0);
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; 
                text.VerticalAlignment = System.Windows.VerticalAlignment.Center; 
                // Header cell at row 4, column 0. The template must expand to at least two
                // segments because element [1] is taken.
                text.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                table.Children.Add(text);

                // A fresh set with a fixed date, time, longitude and zone, so the table does not
                // depend on any user chart. Latitude is set twice; the second value comes from
                // Latitudes[0].
                settings = new DallaRa.SetClass();
                settings.DOB.StrToDtType("01/01/2001");
                settings.TOB.StrToTmType("00:00:00");
                settings.Latitude.StrToLatLongType("00:00N");
                settings.Longitude.StrToLatLongType("82:30E");
                settings.Zone.StrToLatLongType("82:30E");
                settings.City = "Delhi";
                settings.Country = "India";
                settings.TCor = 0;

                settings.Latitude.StrToLatLongType(Latitudes[0]);

                // The global set is cleared and then replaced before SetAstroData runs. The date
                // is then copied from the set's DOB through its string form.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = settings; Astronomy.SetAstroData(); date.StrToDtType(settings.DOB.DateToStr());

                double[] times = null; double[] positions = null;
                // The loops below read positions[0] to positions[143] (8 columns * 6 rows * 3
                // bands) in order. They read times only at every sixth index, 0, 6, ... 138, once
                // per column.
                panchang.CallMidHevenTimeReportForPrint(date, out times, out positions);

                // Advances once per minute row. Example: band 1, column 3 starts at index (1 * 8 +
                // 2) * 6 = 60, reads times[60], then fills positions[60] to positions[65].
                int index = 0;

                // Band b covers rows 4 + 8b to 11 + 8b, so bands 0, 1 and 2 occupy rows 4-11,
                // 12-19 and 20-27.
                for (int band = 0; band < 3; band++)
                {
                    for (int colNo = 1; colNo < 9; colNo++)
                    {
                        col = colNo;

                        text = new TextBlock(); 
                        text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(text, row); 
                        Grid.SetColumn(text, col); 
                        text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; 
                        text.VerticalAlignment = System.Windows.VerticalAlignment.Center; 
                        // times[index] is formatted, then parsed into the shared time value, and
                        // only its Hour is shown, followed by TimeUnitLabels[0] in the smaller
                        // font.
                        label = calc.FormatMinuteSecondRounded(times[index]); 
                        time.StrToTmType(label);

                        Run run = new Run(time.Hour.ToString() + " "); 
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

                        // Top and bottom rules on the hour row span all nine columns, not just
                        // this cell.
                        rule = new Border(); 
                        rule.BorderThickness = new Thickness(0, 0.25, 0, 0); 
                        rule.CornerRadius = new CornerRadius(BorderRadius); 
                        rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); 
                        rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; 
                        rule.VerticalAlignment = System.Windows.VerticalAlignment.Top; 
                        Grid.SetRow(rule, row); 
                        Grid.SetColumn(rule, 0); 
                        Grid.SetColumnSpan(rule, 9);

                        table.Children.Add(rule);

                        rule = new Border(); 
                        rule.BorderThickness = new Thickness(0, 0.25, 0, 0); 
                        rule.CornerRadius = new CornerRadius(BorderRadius); 
                        rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); 
                        rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; 
                        rule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom; 
                        Grid.SetRow(rule, row); 
                        Grid.SetColumn(rule, 0); 
                        Grid.SetColumnSpan(rule, 9);

                        table.Children.Add(rule);

                        // Moves to the unit row, which sits directly under the hour row.
                        row = row + 1;

                        // ChartType 0 builds the unit row from literal runs; the "o" and "'" runs
                        // are superscripts at half of CellFontSize.
                        if (ChartType == 0)
                        {
                            text = new TextBlock(); 
                            text.FontSize = CellFontSize; 
                            text.FontFamily = Fonts.TextFamily25; 
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(text, row); 
                            Grid.SetColumn(text, colNo); 
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; 
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            run = new Run("s  :  "); 
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center; 
                            run.FontSize = CellFontSize; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily25; 
                            text.Inlines.Add(run);

                            run = new Run("o"); 
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript; 
                            run.FontSize = CellFontSize * 0.5; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily25; 
                            text.Inlines.Add(run);

                            run = new Run("  :  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center; 
                            run.FontSize = CellFontSize; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily25; 
                            text.Inlines.Add(run);

                            run = new Run("'"); 
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript; 
                            run.FontSize = CellFontSize * 0.5; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily25; 
                            text.Inlines.Add(run);

                            table.Children.Add(text);
                        }
                        else
                        {
                            text = new TextBlock(); 
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(text, row); 
                            Grid.SetColumn(text, colNo); 
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; 
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            // Other chart types show three label strings in TextFamily06,
                            // separated by " : " runs, all one point smaller than the usual sizes.
                            String[] hmsLabels = new String[] { "jk", "d", "fo" };

                            run = new Run(); 
                            run.Text = hmsLabels[0]; 
                            run.FontSize = SmallFontSize2 - 1; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily06; 
                            text.Inlines.Add(run);

                            run = new Run(" : "); 
                            run.FontSize = CellFontSize - 1; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily25; 
                            text.Inlines.Add(run);

                            run = new Run(); 
                            run.Text = hmsLabels[1]; run.FontSize = SmallFontSize2 - 1; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily06; 
                            text.Inlines.Add(run);

                            run = new Run(" : "); 
                            run.FontSize = CellFontSize - 1; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily25; 
                            text.Inlines.Add(run);

                            run = new Run(); 
                            run.Text = hmsLabels[2]; 
                            run.FontSize = SmallFontSize2 - 1; 
                            run.FontWeight = FontWeights.Bold; 
                            run.FontFamily = Fonts.TextFamily06; 
                            text.Inlines.Add(run);

                            table.Children.Add(text);
                        }

                        // Six rows per column. Column 0 labels are written only while filling
                        // column 1, so each band gets them once: 00, 10, 20, 30, 40, 50 from
                        // minuteRow * 10 with D2 padding.
                        for (int minuteRow = 0; minuteRow < 6; minuteRow++)
                        {
                            row = row + 1;

                            if (col == 1)
                            {
                                text = new TextBlock(); 
                                text.FontSize = CellFontSize; 
                                text.FontFamily = Fonts.TextFamily25; 
                                text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(text, row); Grid.SetColumn(text, 0);
                                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; 
                                text.VerticalAlignment = System.Windows.VerticalAlignment.Center; 
                                text.Text = string.Format("{0:D2}", minuteRow * 10);
                                table.Children.Add(text);
                            }

                            // Each minute row takes the next position in sequence, so the order of
                            // the loops decides which value lands in which cell.
                            label = calc.FormatZodiacPosition(positions[index]); 
                            index = index + 1;

                            text = new TextBlock(); 
                            text.FontSize = CellFontSize; 
                            text.FontFamily = Fonts.TextFamily25; 
                            text.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(text, row); 
                            Grid.SetColumn(text, col);
                            text.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; 
                            text.VerticalAlignment = System.Windows.VerticalAlignment.Center; 
                            text.Text = label;
                            table.Children.Add(text);
                        }

                        // While filling column 1, a rule is also drawn at the right edge of column
                        // 0 across the whole band: row - blockStart + 1 = 8 rows.
                        if (col == 1)
                        {
                            rule = new Border(); 
                            rule.BorderThickness = new Thickness(0.25, 0, 0, 0); 
                            rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); 
                            rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; 
                            rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; 
                            Grid.SetRow(rule, blockStart); 
                            Grid.SetColumn(rule, 0); 
                            Grid.SetRowSpan(rule, row - blockStart + 1);

                            table.Children.Add(rule);
                        }

                        // Right-edge rule for the current column, spanning the band's eight rows.
                        rule = new Border(); 
                        rule.BorderThickness = new Thickness(0.25, 0, 0, 0); 
                        rule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); 
                        rule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; 
                        rule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; 
                        Grid.SetRow(rule, blockStart); Grid.SetColumn(rule, col); Grid.SetRowSpan(rule, row - blockStart + 1);

                        table.Children.Add(rule);

                        // Columns 1 to 7 return to the band's first row for the next column. After
                        // column 8, row stays at blockStart + 7 so that the band step below can
                        // follow it.
                        if (col < 8) { row = blockStart; }
                    }

                    // Example: band 0 ends on row 11, so band 1 starts at 12. After band 2, row is
                    // 28.
                    row = row + 1;
                    blockStart = row;
                }
            }

            // Heavier rule along the top of row 2, above the subtitle.
            Border frameRule = new Border(); 
            frameRule.BorderThickness = new Thickness(0, 0.5, 0, 0); 
            frameRule.CornerRadius = new CornerRadius(BorderRadius); 
            frameRule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); 
            frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; 
            frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Top; 
            Grid.SetRow(frameRule, 2); 
            Grid.SetColumn(frameRule, 0); 
            Grid.SetColumnSpan(frameRule, 9); 

            table.Children.Add(frameRule);

            frameRule = new Border(); 
            frameRule.BorderThickness = new Thickness(0, 0.5, 0, 0); 
            frameRule.CornerRadius = new CornerRadius(BorderRadius); 
            frameRule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); 
            frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; 
            frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Bottom; 
            // row + 1 is 29 here. WPF Grid places a row index past the last row into the last row,
            // 27, so this rule sits along the bottom of the final band.
            Grid.SetRow(frameRule, row + 1); 
            Grid.SetColumn(frameRule, 0); 
            Grid.SetColumnSpan(frameRule, 9); 
            table.Children.Add(frameRule);

            // Without BordersEnabled, the sides are drawn as separate rules. With BordersEnabled, the outer Border
            // below draws the whole frame with rounded corners.
            if (!BordersEnabled)
            {
                frameRule = new Border(); frameRule.BorderThickness = new Thickness(0.5, 0, 0.5, 0); frameRule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; Grid.SetRow(frameRule, 2); Grid.SetColumn(frameRule, 0); Grid.SetRowSpan(frameRule, row + 1);

                table.Children.Add(frameRule);

                // Column 14 is past the nine defined columns, and Grid places it in the last
                // column, 8.
                frameRule = new Border(); frameRule.BorderThickness = new Thickness(0.5, 0, 0.5, 0); frameRule.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31); frameRule.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; frameRule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch; Grid.SetRow(frameRule, 2); Grid.SetColumn(frameRule, 14); Grid.SetRowSpan(frameRule, row + 1);

                table.Children.Add(frameRule);
            }

            // This Border always wraps the table. Without BordersEnabled it keeps its default zero
            // thickness and draws nothing.
            Border frame = new Border();

            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            columnCount = 9; 

            // These helpers receive the finished grid by reference. Their row arguments come from
            // the band loop, for example row + 1 is 29 and row is 28 at this point.
            AddVerticalRules(ref table, 4, row + 1, columnCount);
            AddRowRules(ref table, new int[] { 1, 2, 3 }, columnCount + 1, 3);
            AddRangeRowRules(ref table, 5, columnCount + 1, row);

            AddVerticalRulesAt(ref table, 3, new int[] { 17, 20, 23 }, 1);

            // Nesting is table inside frame, frame inside viewbox, viewbox inside container, and
            // container on Page.
            frame.Child = table; 
            viewbox.Child = frame; 
            container.Children.Add(viewbox); 
            Page.Children.Add(container); 
            // Puts back the ayanamsa index saved before the table was built.
            DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
        }


    }
}

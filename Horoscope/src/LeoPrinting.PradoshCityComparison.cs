/*
 * Builds two printed pages that compare, year by year, the dates stored in the
 * Festival_Pradosh_Ujjain and Festival_Pradosh_Delhi tables for fifty years starting at StartYear.
 * Two 14-column WPF grids are laid out side by side in the same way, one row per year. Each year
 * yields 26 date cells, two per month position starting at month index 9: the first 13 go to grid
 * on the first page and the rest to grid2 on the second. GlobalFunction.MaleSet.City decides which
 * city's dates are printed and which city's dates only feed the comparison mark placed beside each
 * printed date. The order of work is: font sizes, headers, year labels, per-year database cells,
 * rules, then each grid wrapped in a Viewbox on its own page, with the page counters and
 * PageLabels updated between the two pages.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Windows.Markup;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl, IComponentConnector
    {
        private void BuildPradoshPrintGrid(double left, double right, double top, double bottom, double width, double height)
        {
            // isDelhi drives three later choices: the ComparisonSymbols order, which table is
            // primary (printed) and which is the comparison, and the caption, latitude, longitude
            // and note texts. Only the exact, case-sensitive value "Delhi" selects this path. Any
            // other City value, null included, takes the Ujjain path, because string equality with
            // null is simply false.
            bool isDelhi = false;
            if (GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                // The marks are swapped per city. ComparisonSymbols[0] always means the primary
                // city's date is earlier, and [1] means it is later or that the other city has no
                // date.
                ComparisonSymbols = new[] { "*", "+" };
            }
            else
            {
                // With Ujjain as primary, "*" lands in slot [1]. Checked against the Delhi branch,
                // "*" then marks cells where Delhi's date is the earlier one in both modes. In
                // this mode it also marks cells where Delhi has no date. This keeps the fixed "* "
                // legend in the city row meaning the same on either path.
                ComparisonSymbols = new[] { "+", "*" };
            }
            double leftInput = left;
            // Right and bottom margins go into grid3.Margin exactly as passed. Left and top go
            // through ScaleHorizontalMargin and ScaleVerticalMargin first, so the two pairs are
            // handled differently.
            double rightMargin = right;
            double bottomMargin = bottom;
            // StartPage, the BaseOffset reset and ApplyPageSize run in this order here and again
            // before the second page is built. The page geometry set up here is reused for both
            // pages through leftMargin, topMargin, WidthScale and HeightScale.
            StartPage();
            BaseOffset = 0;

            ApplyPageSize(width, height);
            double leftMargin = ScaleHorizontalMargin(leftInput);
            double topMargin = ScaleVerticalMargin(top);
            // ScaleX is capped at ScaleY for font sizes only. The column widths below still
            // use the uncapped ScaleX.
            double scale = ScaleX;
            // Example: with ScaleX 1.25 and ScaleY 1.0, fonts scale by 1.0 while every column
            // below is still widened by 1.25.
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }
            // ChartType 0 and 11 size text from HeaderFontBase, SubHeaderFontBase and
            // ValueBaseSize. Every other type derives all four sizes from BaseSize and
            // TitleFontBase. The int casts truncate: a base of 12 at scale 1.15 gives 13.8, which
            // becomes 13. CellFontSize is used for digits and dashes in cells, and SmallFontSize2
            // for labels and month names. SmallFontSize2 - 3 is used for the comparison marks.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize - 1) * scale);
                CellFontSize = (int)((BaseSize - 3 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * scale);
                TitleFontSize = (int)((HeaderFontBase - 1) * scale);
                TitleFontSize2 = (int)((SubHeaderFontBase - 1) * scale);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding) * scale);
            }

            Panchang panchang = new Panchang();
            // rc is January 1 of StartYear. The int cast drops any fraction of StartYear, and
            // DateTime throws ArgumentOutOfRangeException for a year outside 1 to 9999. rc.Year
            // feeds the titles, and its day and month of 1 make every year row below start on
            // January 1.
            DtType rc = new DtType { Day = new DateTime((int)StartYear, 1, 1).Day, Month = new DateTime((int)StartYear, 1, 1).Month, Year = new DateTime((int)StartYear, 1, 1).Year };

            // Column 0 holds the year labels, and columns 1 to 13 hold one date cell each. The
            // widths are 42 units for column 0 and 46 for each other column, all times ScaleX.
            // That is 42 + 13 × 46 = 640 units in total.
            var grid = new Grid();
            grid.Width = width * WidthScale;
            grid.Height = height * HeightScale;
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            // grid2 copies grid's column layout exactly. The header, data and rule code below
            // addresses the same column indices 0 to 13 in both grids, so a change to one layout
            // must be made in the other.
            var grid2 = new Grid();
            grid2.Width = width * WidthScale;
            grid2.Height = height * HeightScale;
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            grid2.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            // row1 and row2 hold the index of the last row added to each grid. They start at -1 so
            // the first increment gives row 0. Each header RowDefinitions.Add is paired with one
            // increment, while the fifty year rows are added in a single batch and counted during
            // the year loops.
            TextBlock textBlock1;
            var row1 = -1;
            var row2 = -1;
            // grid3 is the page-level container with one cell holding a left-aligned Viewbox. With
            // Stretch.Fill the Viewbox scales its content independently in width and height to
            // fill the area inside grid3's margins.
            var grid3 = new Grid();
            grid3.RowDefinitions.Add(new RowDefinition());
            grid3.ColumnDefinitions.Add(new ColumnDefinition());
            var viewbox = new Viewbox();
            grid3.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            grid3.Width = width * WidthScale;
            grid3.Height = height * HeightScale;
            grid3.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            // The title takes two rows, starting at row1 - 1 = 0 with RowSpan 2 and all 14
            // columns. Every RowDefinition keeps the default star height, so rows share
            // grid.Height equally. With 2 title rows, 3 header rows and 50 year rows, each row is
            // 1/55 of the height and the title gets 2/55.
            grid.RowDefinitions.Add(new RowDefinition());
            row1++;
            grid.RowDefinitions.Add(new RowDefinition());
            row1++;
            textBlock1 = new TextBlock();
            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Margin = new Thickness(titleMarginLeft, 0.0, titleMarginRight, 0.0);
            Grid.SetRow(textBlock1, row1 - 1);
            Grid.SetRowSpan(textBlock1, 2);
            Grid.SetColumn(textBlock1, 0);
            Grid.SetColumnSpan(textBlock1, 14);
            // ChartType 1 builds the title from five runs so the two years can use DigitFont at
            // three points below TitleFontSize. Every other type uses a single run at
            // TitleFontSize2. The years shown are rc.Year and rc.Year + 49, the first and last of
            // the fifty rows: a StartYear of N prints N and N + 49.
            if (ChartType == 1)
            {
                var run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                // ExpandTemplateSegments is called with ref LanguageResources and indexed per
                // segment, so each index used here has to exist in the expanded resource text.
                // Segment [4] of PrnPanchSankrantiRpt heads the first page, while the second
                // page's title uses [5].
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[4] + " " + Separator +
                           " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.DigitFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = rc.Year + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.DigitFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = (rc.Year + 49) + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                textBlock1.Inlines.Add(run);
                grid.Children.Add(textBlock1);
            }
            else
            {
                var run = new Run();
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[4] + " - " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + rc.Year + " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (rc.Year + 49);
                textBlock1.Inlines.Add(run);
                grid.Children.Add(textBlock1);
            }
            // The second grid gets the same two title rows. Its text is built the same way except
            // that PrnPanchSankrantiRpt segment [5] replaces [4], so edits to one title block need
            // matching edits to the other.
            grid2.RowDefinitions.Add(new RowDefinition());
            row2++;
            grid2.RowDefinitions.Add(new RowDefinition());
            row2++;
            textBlock1 = new TextBlock();
            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Margin = new Thickness(titleMarginLeft, 0.0, titleMarginRight, 0.0);
            Grid.SetRow(textBlock1, row2 - 1);
            Grid.SetRowSpan(textBlock1, 2);
            Grid.SetColumn(textBlock1, 0);
            Grid.SetColumnSpan(textBlock1, 14);
            if (ChartType == 1)
            {
                var run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[5] + " " + Separator +
                           " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.DigitFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = rc.Year + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.DigitFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = (rc.Year + 49) + " ";
                textBlock1.Inlines.Add(run);
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                textBlock1.Inlines.Add(run);
                grid2.Children.Add(textBlock1);
            }
            else
            {
                var run = new Run();
                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;
                run.FontFamily = Fonts.HeaderFont;
                run.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[5] + " - " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + rc.Year + " " +
                           GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (rc.Year + 49);
                textBlock1.Inlines.Add(run);
                grid2.Children.Add(textBlock1);
            }
            // These texts describe the primary city chosen by isDelhi. For chart types other than
            // 0 and 11, cityName is replaced by a different literal that is still rendered in
            // Fonts.LabelFont. noteText comes from the PrnPanchCompareRpt resource on the Ujjain
            // path and from a literal on the Delhi path.
            string cityName = "", latitudeText = "", longitudeText = "", noteText = "";
            if (!isDelhi)
            {
                cityName = "Ujjain";
                if (ChartType != 0 && ChartType != 11)
                {
                    cityName = "mTtSu";
                }
                latitudeText = " : 23:11 ";
                longitudeText = " : 82:30 ";
                noteText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else
            {
                cityName = "Delhi";
                if (ChartType != 0 && ChartType != 11)
                {
                    cityName = "fnYyh";
                }
                latitudeText = " : 28:39 ";
                longitudeText = " : 77:13 ";
                noteText = "mTtSu esa ioZ ,d fnu ckn";
            }
            // Row 2 is the city row. The left block spans columns 0 to 6 with the name, latitude
            // and longitude, and the right block starts at column 8 with the legend and note. A
            // ColumnSpan of 14 from column 8 is more than the grid has, and WPF's Grid clamps it
            // to the six remaining columns, 8 to 13.
            grid.RowDefinitions.Add(new RowDefinition());
            row1++;
            textBlock1 = new TextBlock();
            textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
            Grid.SetRow(textBlock1, row1);
            Grid.SetColumn(textBlock1, 0);
            Grid.SetColumnSpan(textBlock1, 7);
            // Label pieces use LabelFont at SmallFontSize2, and the latitude and longitude strings
            // use DigitFont at CellFontSize. All pieces are runs in one TextBlock, so they flow as
            // a single line of mixed fonts.
            var run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = cityName + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = CellFontSize;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.DigitFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = latitudeText;
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " +
                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = CellFontSize;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.DigitFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = longitudeText;
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            textBlock1.Inlines.Add(run3);
            grid.Children.Add(textBlock1);
            // Right-aligned with a 4-unit right margin, this block ends at the right edge of
            // column 13.
            textBlock1 = new TextBlock();
            textBlock1.HorizontalAlignment = HorizontalAlignment.Right;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Margin = new Thickness(0.0, 0.0, 4.0, 0.0);
            Grid.SetRow(textBlock1, row1);
            Grid.SetColumn(textBlock1, 8);
            Grid.SetColumnSpan(textBlock1, 14);
            run3 = new Run();
            run3.FontSize = SmallFontSize2 - 3;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.SymbolFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            // The legend mark is the literal "* " in SymbolFont and does not read
            // ComparisonSymbols. It stays correct only because the two ComparisonSymbols orders at
            // the top keep "*" for cells where Delhi's date is earlier.
            run3.Text = "* ";
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = noteText;
            textBlock1.Inlines.Add(run3);
            grid.Children.Add(textBlock1);
            // grid2's city row is a copy of grid's, so both pages carry the same caption,
            // coordinates, legend and note.
            grid2.RowDefinitions.Add(new RowDefinition());
            row2++;
            textBlock1 = new TextBlock();
            textBlock1.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Margin = new Thickness(4.0, 0.0, 0.0, 0.0);
            Grid.SetRow(textBlock1, row2);
            Grid.SetColumn(textBlock1, 0);
            Grid.SetColumnSpan(textBlock1, 7);
            run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = cityName + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = CellFontSize;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.DigitFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = latitudeText;
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " +
                        GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = CellFontSize;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.DigitFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = longitudeText;
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            textBlock1.Inlines.Add(run3);
            grid2.Children.Add(textBlock1);
            textBlock1 = new TextBlock();
            textBlock1.HorizontalAlignment = HorizontalAlignment.Right;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Margin = new Thickness(0.0, 0.0, 4.0, 0.0);
            Grid.SetRow(textBlock1, row2);
            Grid.SetColumn(textBlock1, 8);
            Grid.SetColumnSpan(textBlock1, 14);
            run3 = new Run();
            run3.FontSize = SmallFontSize2 - 3;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.SymbolFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = "* ";
            textBlock1.Inlines.Add(run3);
            run3 = new Run();
            run3.FontSize = SmallFontSize2;
            run3.FontWeight = FontWeights.Bold;
            run3.FontFamily = Fonts.LabelFont;
            run3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            run3.Text = noteText;
            textBlock1.Inlines.Add(run3);
            grid2.Children.Add(textBlock1);
            // Row 3 is the month-name row. Its column 0 gets PrnPanchEkadashiRpt segment [4], and
            // the paksha row below gets segment [3] in the same column.
            grid.RowDefinitions.Add(new RowDefinition());
            row1++;
            textBlock1 = new TextBlock();
            textBlock1.FontSize = SmallFontSize2;
            textBlock1.FontWeight = FontWeights.Bold;
            textBlock1.FontFamily = Fonts.LabelFont;
            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock1, row1);
            Grid.SetColumn(textBlock1, 0);
            textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            grid.Children.Add(textBlock1);
            grid2.RowDefinitions.Add(new RowDefinition());
            row2++;
            textBlock1 = new TextBlock();
            textBlock1.FontSize = SmallFontSize2;
            textBlock1.FontWeight = FontWeights.Bold;
            textBlock1.FontFamily = Fonts.LabelFont;
            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock1, row2);
            Grid.SetColumn(textBlock1, 0);
            textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            grid2.Children.Add(textBlock1);
            // For grid, monthIndex runs from 9 to 15, and FloorRemainderFloat with 12 brings it to
            // 9, 10, 11, 0, 1, 2, 3. Each name sits at an odd column (1, 3, …, 13) spanning two
            // columns because each month has two cells. The last name, at column 13, is clamped to
            // one column, since only the first cell of month 3 fits on this page.
            var monthIndex = 9;
            for (var i = 0; i < 7; i++)
            {
                textBlock1 = new TextBlock();
                textBlock1.FontSize = SmallFontSize2;
                textBlock1.FontWeight = FontWeights.Bold;
                textBlock1.FontFamily = Fonts.LabelFont;
                textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(textBlock1, row1);
                Grid.SetColumn(textBlock1, (i * 2) + 1);
                Grid.SetColumnSpan(textBlock1, 2);
                textBlock1.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthIndex, 12)];
                grid.Children.Add(textBlock1);
                monthIndex++;
            }
            // grid2 continues with month 3 alone in column 1, its second cell, then months 4 to 9
            // at columns 2, 4, …, 12, each spanning two. This matches the data loop, which ends
            // each grid2 row with the second occurrence of month 9 in columns 12 and 13.
            monthIndex = 3;
            textBlock1 = new TextBlock();
            textBlock1.FontSize = SmallFontSize2;
            textBlock1.FontWeight = FontWeights.Bold;
            textBlock1.FontFamily = Fonts.LabelFont;
            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock1, row2);
            Grid.SetColumn(textBlock1, 1);
            textBlock1.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthIndex, 12)];
            grid2.Children.Add(textBlock1);
            monthIndex++;
            for (var j = 1; j < 7; j++)
            {
                textBlock1 = new TextBlock();
                textBlock1.FontSize = SmallFontSize2;
                textBlock1.FontWeight = FontWeights.Bold;
                textBlock1.FontFamily = Fonts.LabelFont;
                textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(textBlock1, row2);
                Grid.SetColumn(textBlock1, j * 2);
                Grid.SetColumnSpan(textBlock1, 2);
                textBlock1.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthIndex, 12)];
                grid2.Children.Add(textBlock1);
                monthIndex++;
            }
            grid.RowDefinitions.Add(new RowDefinition());
            row1++;
            textBlock1 = new TextBlock();
            textBlock1.FontSize = SmallFontSize2;
            textBlock1.FontWeight = FontWeights.Bold;
            textBlock1.FontFamily = Fonts.LabelFont;
            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock1, row1);
            Grid.SetColumn(textBlock1, 0);
            textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grid.Children.Add(textBlock1);
            // In grid, odd columns get AstroPakshaNm[1] and even columns get [0]. The k < 6 test
            // stops the even labels at column 12, so column 13 has only its [1] label. Each
            // month's first cell (half 0) is in an odd column on this page, so half 0 carries
            // AstroPakshaNm[1].
            for (var k = 0; k < 7; k++)
            {
                textBlock1 = new TextBlock();
                textBlock1.FontSize = SmallFontSize2;
                textBlock1.FontWeight = FontWeights.Bold;
                textBlock1.FontFamily = Fonts.LabelFont;
                textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(textBlock1, row1);
                Grid.SetColumn(textBlock1, (k * 2) + 1);
                textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                grid.Children.Add(textBlock1);
                if (k < 6)
                {
                    textBlock1 = new TextBlock();
                    textBlock1.FontSize = SmallFontSize2;
                    textBlock1.FontWeight = FontWeights.Bold;
                    textBlock1.FontFamily = Fonts.LabelFont;
                    textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock1.VerticalAlignment = VerticalAlignment.Center;
                    textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    Grid.SetRow(textBlock1, row1);
                    Grid.SetColumn(textBlock1, (k * 2) + 2);
                    textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                    grid.Children.Add(textBlock1);
                }
            }
            grid2.RowDefinitions.Add(new RowDefinition());
            row2++;
            textBlock1 = new TextBlock();
            textBlock1.FontSize = SmallFontSize2;
            textBlock1.FontWeight = FontWeights.Bold;
            textBlock1.FontFamily = Fonts.LabelFont;
            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock1.VerticalAlignment = VerticalAlignment.Center;
            textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            Grid.SetRow(textBlock1, row2);
            Grid.SetColumn(textBlock1, 0);
            textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            grid2.Children.Add(textBlock1);
            // In grid2, months start at even columns, so the assignment flips: odd columns get [0]
            // and even columns get [1]. Both pages therefore label half 0 with AstroPakshaNm[1]
            // and half 1 with [0].
            for (var l = 0; l < 7; l++)
            {
                textBlock1 = new TextBlock();
                textBlock1.FontSize = SmallFontSize2;
                textBlock1.FontWeight = FontWeights.Bold;
                textBlock1.FontFamily = Fonts.LabelFont;
                textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(textBlock1, row2);
                Grid.SetColumn(textBlock1, (l * 2) + 1);
                textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                grid2.Children.Add(textBlock1);
                if (l < 6)
                {
                    textBlock1 = new TextBlock();
                    textBlock1.FontSize = SmallFontSize2;
                    textBlock1.FontWeight = FontWeights.Bold;
                    textBlock1.FontFamily = Fonts.LabelFont;
                    textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock1.VerticalAlignment = VerticalAlignment.Center;
                    textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                    Grid.SetRow(textBlock1, row2);
                    Grid.SetColumn(textBlock1, (l * 2) + 2);
                    textBlock1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                    grid2.Children.Add(textBlock1);
                }
            }
            // All fifty year rows are added to both grids before any year cell is placed. With the
            // five header rows, each grid ends up with rows 0 to 54.
            var yearCount = 50;
            for (var m = 0; m < yearCount; m++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                grid2.RowDefinitions.Add(new RowDefinition());
            }
            // today starts one year before rc, so the AddYears(1) at the top of each pass gives
            // rc.Year on the first pass and rc.Year + 49 on the fiftieth. Because the date is
            // January 1, AddYears never meets the February 29 adjustment.
            var today = new DateTime(rc.Year - 1, rc.Month, rc.Day);
            var babyDate = new DtType();
            // savedIndex keeps the last header row, 4, so both row counters can be rewound to it
            // before the data loop. Inside that loop the same variable is reused to hold the
            // current month index.
            var savedIndex = row1;
            var column = -1;
            // Each pass writes the year in column 0 of both grids with YearBrushColor. row1 and
            // row2 advance together, so the two pages get identical year labels on identical rows.
            for (var n = 0; n < yearCount; n++)
            {
                today = today.AddYears(1);
                row1++;
                textBlock1 = new TextBlock();
                textBlock1.FontSize = CellFontSize;
                textBlock1.FontFamily = Fonts.DigitFont;
                textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.YearBrushColor);
                Grid.SetRow(textBlock1, row1);
                Grid.SetColumn(textBlock1, 0);
                textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Text = today.Year.ToString();
                grid.Children.Add(textBlock1);
                row2++;
                textBlock1 = new TextBlock();
                textBlock1.FontSize = CellFontSize;
                textBlock1.FontFamily = Fonts.DigitFont;
                textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.YearBrushColor);
                Grid.SetRow(textBlock1, row2);
                Grid.SetColumn(textBlock1, 0);
                textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                textBlock1.Text = today.Year.ToString();
                grid2.Children.Add(textBlock1);
            }
            // today and both row counters are reset so the data loop visits the same fifty years
            // and rows 5 to 54 that the label loop just filled.
            int columnCount = 0;
            today = new DateTime(rc.Year - 1, rc.Month, rc.Day);
            row1 = (row2 = savedIndex);
            int gridNumber = 1;
            var run2 = new Run();
            var textBlock2 = new TextBlock();
            // The initial values of key and key2 are overwritten before every read.
            var key = "_0_K";
            var key2 = "_0_S";
            var text = "";
            // Each pass handles one year. It reads both cities' rows, writes two cells for the
            // first month and then two per month for the next twelve, and finally pads any unused
            // grid2 columns with dashes.
            for (var yearIndex = 0; yearIndex < yearCount; yearIndex++)
            {
                // Each year starts at month index 9 with gridNumber 1 and column 0. Cells
                // therefore fill grid columns 1 to 13 first and then wrap to grid2.
                var month = 9;
                gridNumber = 1;
                row1++;
                row2++;
                column = 0;
                today = today.AddYears(1);
                babyDate.Day = today.Day;
                babyDate.Month = today.Month;
                babyDate.Year = today.Year;
                DataTable dataTable;
                DataTable dataTable2;
                // dataTable is always the primary city and dataTable2 the other. Each is queried
                // once per year and only Rows[0] is read; a year that either lacks gets no dates.
                if (!isDelhi)
                {
                    dataTable = DBModule.GetDataTable("Select * from Festival_Pradosh_Ujjain where year=" + today.Year, "LeoMaster", true);
                    dataTable2 = DBModule.GetDataTable("Select * from Festival_Pradosh_Delhi where year=" + today.Year, "LeoMaster", true);
                }
                else
                {
                    dataTable2 = DBModule.GetDataTable("Select * from Festival_Pradosh_Ujjain where year=" + today.Year, "LeoMaster", true);
                    dataTable = DBModule.GetDataTable("Select * from Festival_Pradosh_Delhi where year=" + today.Year, "LeoMaster", true);
                }
                // columnCount is the smaller of the two row counts, and only Rows[0] of each table
                // is read. When either city has no row for the year, it is 0: both cell loops are
                // skipped and column stays 0.
                columnCount = Math.Min(dataTable.Rows.Count, dataTable2.Rows.Count);
                if (columnCount > 0)
                {
                    savedIndex = month;
                    // The first month, index 9, gets two cells read from the "_0_" columns, paksha
                    // 0 then paksha 1, which land in grid columns 1 and 2. Unlike the later
                    // months, this block never checks for a second "_1_" date.
                    for (var paksha = 0; paksha < 2; paksha++)
                    {
                        // A key is monthKeys[month] + "_0_" + pakshaKeys[paksha]. DataRow's string
                        // indexer throws ArgumentException when the table has no column of that
                        // name, so both tables need every column these loops build.
                        key = monthKeys[savedIndex] + "_0_" + pakshaKeys[paksha];
                        // A DBNull field's ToString gives "", which splits into one element and so
                        // prints "----". A value is shown only when it splits into exactly two
                        // parts, a day number and a month token. Two spaces between them give
                        // three elements and also print "----".
                        var primaryText = dataTable.Rows[0][key].ToString();
                        var primaryParts = primaryText.Split(' ');
                        var otherText = dataTable2.Rows[0][key].ToString();
                        var otherParts = otherText.Split(' ');
                        if (primaryParts.Length == 2)
                        {
                            if (otherParts.Length == 2)
                            {
                                // Both dates use today.Year, the day number, and IndexOfMonth + 1
                                // as the month. DateTime needs a month from 1 to 12 and a day that
                                // exists in it, so IndexOfMonth must return 0 to 11 for these
                                // tokens, or the constructor throws ArgumentOutOfRangeException.
                                // Convert.ToInt32 throws FormatException on a non-numeric day.
                                var dateTime = new DateTime(Convert.ToInt32(today.Year),
                                    IndexOfMonth(primaryParts[1]) +
                                    1,
                                    Convert.ToInt32(primaryParts[0]));
                                var dateTime2 = new DateTime(Convert.ToInt32(today.Year),
                                    IndexOfMonth(otherParts[1]) +
                                    1,
                                    Convert.ToInt32(otherParts[0]));
                                text = "";
                                // Equal dates leave text empty, so the cell shows the date with no
                                // comparison mark.
                                if (dateTime.CompareTo(dateTime2) < 0)
                                {
                                    text = ComparisonSymbols[0];
                                }
                                else if (dateTime.CompareTo(dateTime2) > 0)
                                {
                                    text = ComparisonSymbols[1];
                                }
                            }
                            else
                            {
                                text = ComparisonSymbols[1];
                            }
                            // column is advanced before the cell is created. This block leaves it
                            // at 2, so its two cells are added straight to grid without the page
                            // test used later.
                            column++;
                            textBlock1 = new TextBlock();
                            textBlock1.HorizontalAlignment = HorizontalAlignment.Right;
                            textBlock1.VerticalAlignment = VerticalAlignment.Center;
                            textBlock1.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
                            run2 = new Run();
                            run2.FontFamily = Fonts.SymbolFont;
                            run2.Text = text;
                            run2.FontSize = SmallFontSize2 - 3;
                            run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                            textBlock1.Inlines.Add(run2);
                            run2 = new Run();
                            run2.FontFamily = Fonts.DigitFont;
                            run2.Text = primaryParts[0] + " ";
                            run2.FontSize = CellFontSize;
                            run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                            textBlock1.Inlines.Add(run2);
                            run2 = new Run();
                            run2.FontFamily = Fonts.MonthFont;
                            run2.Text = LookupMonthName(primaryParts[1]);
                            run2.FontSize = SmallFontSize2;
                            run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                            textBlock1.Inlines.Add(run2);
                            Grid.SetColumn(textBlock1, column);
                            Grid.SetRow(textBlock1, row1);
                            grid.Children.Add(textBlock1);
                        }
                        else
                        {
                            // A primary value that is not two parts prints "----", but column
                            // still advances, so every later month keeps its column position.
                            column++;
                            textBlock1 = new TextBlock();
                            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                            textBlock1.VerticalAlignment = VerticalAlignment.Center;
                            run2 = new Run();
                            run2.FontFamily = Fonts.DigitFont;
                            run2.Text = "----";
                            run2.FontSize = CellFontSize;
                            run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                            textBlock1.Inlines.Add(run2);
                            Grid.SetColumn(textBlock1, column);
                            Grid.SetRow(textBlock1, row1);
                            grid.Children.Add(textBlock1);
                        }
                    }
                }
                // After the first month the loop walks months 10, 11, 0, 1, … Step 1 gives month
                // 10 and step 12 gives month 9 again (9 + 12 = 21, remainder 9). Step 13 would
                // repeat month 10 and is cut off below, so a year with data produces 2 + 12 × 2 =
                // 26 cells. The columnCount > 0 condition skips the loop entirely for a year
                // without rows.
                for (var step = 1; columnCount > 0 && step < 14; step++)
                {
                    // The pre-increment happens before the call, so FloorRemainderFloat receives
                    // the next month and the result is stored back: 11 becomes 12, then 0.
                    month = (int)CalculationHelpers.FloorRemainderFloat(++month, 12);
                    for (var half = 0; half < 2; half++)
                    {
                        savedIndex = month;
                        // Month 10 with step over 10 happens only at step 13; steps 11 and 12 give
                        // months 8 and 9. The break leaves the half loop before column moves, and
                        // the outer loop then ends because step reaches 14.
                        if (month == 10 && step > 10)
                        {
                            break;
                        }
                        // Month 9 appears at both ends of the row. Its second occurrence reads the
                        // columns that add "1" after the month key, so it shows different data
                        // from the "_0_" values in columns 1 and 2.
                        if (month == 9)
                        {
                            key = monthKeys[savedIndex] + "1_0_" + pakshaKeys[half];
                            key2 = monthKeys[savedIndex] + "1_1_" + pakshaKeys[half];
                        }
                        else
                        {
                            // key names the column read from both tables for this half. key2 names
                            // the "_1_" column that may hold a second date for the same half.
                            key = monthKeys[savedIndex] + "_0_" + pakshaKeys[half];
                            key2 = monthKeys[savedIndex] + "_1_" + pakshaKeys[half];
                        }
                        var primaryText = dataTable.Rows[0][key].ToString();
                        var primaryParts = primaryText.Split(' ');
                        var otherText = dataTable2.Rows[0][key].ToString();
                        var otherParts = otherText.Split(' ');
                        if (primaryParts.Length == 2)
                        {
                            // An empty key2 value in the primary table (DBNull also gives "")
                            // means one date in this cell. Any other value means two dates shown
                            // in the cell, separated by "/".
                            if (dataTable.Rows[0][key2].ToString() == "")
                            {
                                if (otherParts.Length == 2)
                                {
                                    var dateTime = new DateTime(Convert.ToInt32(today.Year),
                                        IndexOfMonth(primaryParts[1]) +
                                        1,
                                        Convert.ToInt32(primaryParts[0]));
                                    var dateTime2 = new DateTime(Convert.ToInt32(today.Year),
                                        IndexOfMonth(otherParts[1]) +
                                        1,
                                        Convert.ToInt32(otherParts[0]));
                                    text = "";
                                    if (dateTime.CompareTo(dateTime2) < 0)
                                    {
                                        text = ComparisonSymbols[0];
                                    }
                                    else if (dateTime.CompareTo(dateTime2) > 0)
                                    {
                                        text = ComparisonSymbols[1];
                                    }
                                }
                                else
                                {
                                    text = ComparisonSymbols[1];
                                }
                                // The single-date cell matches the first-month cells: the mark,
                                // then the day with a trailing space, then LookupMonthName of the
                                // month token. It is right-aligned with a 1-unit right margin.
                                column++;
                                textBlock1 = new TextBlock();
                                textBlock1.HorizontalAlignment = HorizontalAlignment.Right;
                                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                                textBlock1.Margin = new Thickness(0.0, 0.0, 1.0, 0.0);
                                run2 = new Run();
                                run2.FontFamily = Fonts.SymbolFont;
                                run2.Text = text;
                                run2.FontSize = SmallFontSize2 - 3;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock1.Inlines.Add(run2);
                                run2 = new Run();
                                run2.FontFamily = Fonts.DigitFont;
                                run2.Text = primaryParts[0] + " ";
                                run2.FontSize = CellFontSize;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock1.Inlines.Add(run2);
                                run2 = new Run();
                                run2.FontFamily = Fonts.MonthFont;
                                run2.Text = LookupMonthName(primaryParts[1]);
                                run2.FontSize = SmallFontSize2;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock1.Inlines.Add(run2);
                            }
                            else
                            {
                                // With two dates, half 0 shows the key date and then the key2
                                // date, while half 1 shows key2 first and then key. Each shown
                                // date is compared with the other table's value from the same
                                // column. A key2 value must itself be a two-part date, because
                                // primaryParts[1] is read for it as well.
                                if (half == 1)
                                {
                                    var nextText = dataTable.Rows[0][key2].ToString();
                                    primaryParts = nextText.Split(' ');
                                    var nextOtherText = dataTable2.Rows[0][key2].ToString();
                                    otherParts = nextOtherText.Split(' ');
                                }
                                else
                                {
                                    var nextText = dataTable.Rows[0][key].ToString();
                                    primaryParts = nextText.Split(' ');
                                    var nextOtherText = dataTable2.Rows[0][key].ToString();
                                    otherParts = nextOtherText.Split(' ');
                                }
                                if (otherParts.Length == 2)
                                {
                                    var dateTime = new DateTime(Convert.ToInt32(today.Year),
                                        IndexOfMonth(primaryParts[1]) +
                                        1,
                                        Convert.ToInt32(primaryParts[0]));
                                    var dateTime2 = new DateTime(Convert.ToInt32(today.Year),
                                        IndexOfMonth(otherParts[1]) +
                                        1,
                                        Convert.ToInt32(otherParts[0]));
                                    text = "";
                                    if (dateTime.CompareTo(dateTime2) < 0)
                                    {
                                        text = ComparisonSymbols[0];
                                    }
                                    else if (dateTime.CompareTo(dateTime2) > 0)
                                    {
                                        text = ComparisonSymbols[1];
                                    }
                                }
                                else
                                {
                                    text = ComparisonSymbols[1];
                                }
                                // textBlock2 gathers both dates of the pair, and the pair uses one
                                // column, so column advances once here.
                                column++;
                                textBlock2 = new TextBlock();
                                textBlock2.HorizontalAlignment = HorizontalAlignment.Left;
                                textBlock2.VerticalAlignment = VerticalAlignment.Center;
                                run2 = new Run();
                                run2.FontFamily = Fonts.SymbolFont;
                                run2.Text = text;
                                run2.FontSize = SmallFontSize2 - 3;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock2.Inlines.Add(run2);
                                run2 = new Run();
                                run2.FontFamily = Fonts.DigitFont;
                                run2.Text = primaryParts[0];
                                run2.FontSize = CellFontSize;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock2.Inlines.Add(run2);
                                run2 = new Run();
                                run2.FontFamily = Fonts.MonthFont;
                                run2.Text = LookupMonthName(primaryParts[1]);
                                run2.FontSize = SmallFontSize2;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock2.Inlines.Add(run2);
                                // The second date of the pair reads the column the first one
                                // skipped: key2 for half 0 and key for half 1.
                                if (half == 0)
                                {
                                    var nextText = dataTable.Rows[0][key2].ToString();
                                    primaryParts = nextText.Split(' ');
                                    var nextOtherText = dataTable2.Rows[0][key2].ToString();
                                    otherParts = nextOtherText.Split(' ');
                                }
                                else
                                {
                                    var nextText = dataTable.Rows[0][key].ToString();
                                    primaryParts = nextText.Split(' ');
                                    var nextOtherText = dataTable2.Rows[0][key].ToString();
                                    otherParts = nextOtherText.Split(' ');
                                }
                                if (otherParts.Length == 2)
                                {
                                    var dateTime = new DateTime(Convert.ToInt32(today.Year),
                                        IndexOfMonth(primaryParts[1]) +
                                        1,
                                        Convert.ToInt32(primaryParts[0]));
                                    var dateTime2 = new DateTime(Convert.ToInt32(today.Year),
                                        IndexOfMonth(otherParts[1]) +
                                        1,
                                        Convert.ToInt32(otherParts[0]));
                                    text = "";
                                    if (dateTime.CompareTo(dateTime2) < 0)
                                    {
                                        text = ComparisonSymbols[0];
                                    }
                                    else if (dateTime.CompareTo(dateTime2) > 0)
                                    {
                                        text = ComparisonSymbols[1];
                                    }
                                }
                                else
                                {
                                    text = ComparisonSymbols[1];
                                }
                                // The pair goes into a Viewbox with Stretch.Fill, so the longer
                                // two-date text is scaled into one cell. For ChartType 0, a 2-unit
                                // top and bottom margin reduces the height it is stretched into.
                                var viewbox2 = new Viewbox();
                                viewbox2.Stretch = Stretch.Fill;
                                if (ChartType == 0)
                                {
                                    viewbox2.Margin = new Thickness(0.0, 2.0, 0.0, 2.0);
                                }
                                // textBlock1 is the element actually placed in the grid. The
                                // Viewbox is added to its Inlines, where WPF wraps a UIElement in
                                // an InlineUIContainer. The "/" and the second date's runs, added
                                // below, go into textBlock2 inside it.
                                textBlock1 = new TextBlock();
                                textBlock1.HorizontalAlignment = HorizontalAlignment.Right;
                                textBlock1.VerticalAlignment = VerticalAlignment.Center;
                                textBlock1.Margin = new Thickness(1.0, 0.0, 1.0, 0.0);
                                textBlock1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                run2 = new Run();
                                run2.FontFamily = Fonts.DigitFont;
                                run2.Text = "/";
                                run2.FontSize = CellFontSize;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock2.Inlines.Add(run2);
                                run2 = new Run();
                                run2.FontFamily = Fonts.SymbolFont;
                                run2.Text = text;
                                run2.FontSize = SmallFontSize2 - 3;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock2.Inlines.Add(run2);
                                run2 = new Run();
                                run2.FontFamily = Fonts.DigitFont;
                                run2.Text = primaryParts[0];
                                run2.FontSize = CellFontSize;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock2.Inlines.Add(run2);
                                run2 = new Run();
                                run2.FontFamily = Fonts.MonthFont;
                                run2.Text = LookupMonthName(primaryParts[1]);
                                run2.FontSize = SmallFontSize2;
                                run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                                textBlock2.Inlines.Add(run2);
                                viewbox2.Child = textBlock2;
                                Grid.SetColumn(viewbox2, column);
                                Grid.SetRow(viewbox2, row1);
                                textBlock1.Inlines.Add(viewbox2);
                            }
                        }
                        else
                        {
                            // A primary value that is not two parts prints "----" and still takes
                            // one column, matching the first-month rule.
                            column++;
                            textBlock1 = new TextBlock();
                            textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                            textBlock1.VerticalAlignment = VerticalAlignment.Center;
                            run2 = new Run();
                            run2.FontFamily = Fonts.DigitFont;
                            run2.Text = "----";
                            run2.FontSize = CellFontSize;
                            run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                            textBlock1.Inlines.Add(run2);
                        }
                        // After the thirteenth cell, column becomes 14 and wraps to column 1 of
                        // grid2. Tracing a full year: the first month leaves column 2, and steps 1
                        // to 5 add ten cells in columns 3 to 12. Step 6 half 0 takes column 13,
                        // and step 6 half 1 wraps, so month 3's second cell opens grid2 as its
                        // header expects.
                        if (column > 13)
                        {
                            gridNumber++;
                            column = 1;
                        }
                        // row1 and row2 are equal here, since both start at savedIndex and advance
                        // once per year, so each cell lands on the same year row of its page.
                        if (gridNumber == 1)
                        {
                            Grid.SetColumn(textBlock1, column);
                            Grid.SetRow(textBlock1, row1);
                            grid.Children.Add(textBlock1);
                        }
                        else if (gridNumber == 2)
                        {
                            Grid.SetColumn(textBlock1, column);
                            Grid.SetRow(textBlock1, row2);
                            grid2.Children.Add(textBlock1);
                        }
                    }
                }
                // Pads grid2 from the column after the last cell through 13 with "----". With
                // data, the last cell is in column 13 and nothing is added. For a year without
                // rows, column is still 0, so grid2 columns 1 to 13 all get dashes while grid
                // holds only that year's label.
                for (var emptyColumn = column + 1; emptyColumn < 14; emptyColumn++)
                {
                    textBlock1 = new TextBlock();
                    textBlock1.HorizontalAlignment = HorizontalAlignment.Center;
                    textBlock1.VerticalAlignment = VerticalAlignment.Center;
                    run2 = new Run();
                    run2.FontFamily = Fonts.DigitFont;
                    run2.Text = "----";
                    run2.FontSize = CellFontSize;
                    run2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ValueBrushColor);
                    textBlock1.Inlines.Add(run2);
                    Grid.SetColumn(textBlock1, emptyColumn);
                    Grid.SetRow(textBlock1, row2);
                    grid2.Children.Add(textBlock1);
                }
            }
            // Header rules on grid: lines under row 2 (the city row), row 3 (the month names) and
            // row 4 (the paksha labels).
            Border border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(borderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            grid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(borderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            // The line under the month names starts at column 1, leaving column 0, which holds
            // labels in both rows 3 and 4, without a line between them. Its span of 14 is clamped
            // to columns 1 to 13.
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 14);
            grid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(borderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 4);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            grid.Children.Add(border);
            // row1 is 54 here, and 54 / 5 is 10 in integer division, so ruleRow runs from 1 to 9.
            // Light rules therefore fall under rows 9, 14, …, 49, after every fifth year row. Row
            // 54 gets none; its bottom edge comes from the outer border or the closing line drawn
            // when useOuterBorder is false.
            for (var ruleRow = 1; ruleRow < row1 / 5; ruleRow++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(borderCornerRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LightLineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, (ruleRow * 5) + 4);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                grid.Children.Add(border);
            }
            // This draws the right edge of the year column from row 3 down. A RowSpan of row1 (54)
            // starting at row 3 runs past the last row and is clamped by the Grid.
            foreach (var ruleColumn in new[]
            {
                0
            })
            {
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row1);
                grid.Children.Add(border);
            }
            // In grid, months occupy columns 1–2, 3–4, and so on. The right edges of even columns
            // 2 to 12 are month boundaries and start at row 3, passing through the month-name row.
            foreach (var ruleColumn in new[]
            {
                2,
                4,
                6,
                8,
                10,
                12
            })
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row1);
                grid.Children.Add(border);
            }
            // The right edges of odd columns 1 to 11 split the two cells of one month in grid.
            // They start at row 4 so they do not cut through the month names, which span both
            // cells.
            foreach (var ruleColumn in new[]
            {
                1,
                3,
                5,
                7,
                9,
                11
            })
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 4);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row1);
                grid.Children.Add(border);
            }
            // When border2 draws no frame, these three lines close the table: the right edge of
            // column 13, the left edge of column 0, both from row 3, and a bottom line under the
            // last year row.
            if (!useOuterBorder)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, row1 + 1);
                grid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row1 + 1);
                grid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(borderCornerRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row1);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                grid.Children.Add(border);
            }
            // grid2's header rules match grid's rows 2, 3 and 4, with the month-name line again
            // starting at column 1.
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(borderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            grid2.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(borderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 1);
            Grid.SetColumnSpan(border, 14);
            grid2.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
            border.CornerRadius = new CornerRadius(borderCornerRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 4);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 14);
            grid2.Children.Add(border);
            // row2 is also 54 here, giving the same light rules under rows 9, 14, …, 49 on the
            // second page.
            for (var ruleRow = 1; ruleRow < row2 / 5; ruleRow++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 0.5);
                border.CornerRadius = new CornerRadius(borderCornerRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LightLineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, (ruleRow * 5) + 4);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                grid2.Children.Add(border);
            }
            foreach (var ruleColumn in new[]
            {
                0
            })
            {
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row2);
                grid2.Children.Add(border);
            }
            // In grid2, column 1 holds the end of month 3 and months then occupy columns 2–3, 4–5,
            // and so on. The even-column edges split a month and start at row 4, below the month
            // names.
            foreach (var ruleColumn in new[]
            {
                2,
                4,
                6,
                8,
                10,
                12
            })
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 4);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row2);
                grid2.Children.Add(border);
            }
            // In grid2, the odd-column edges 1 to 11 are month boundaries, so they start at row 3
            // and pass through the month-name row, the reverse of grid.
            foreach (var ruleColumn in new[]
            {
                1,
                3,
                5,
                7,
                9,
                11
            })
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, ruleColumn);
                Grid.SetRowSpan(border, row2);
                grid2.Children.Add(border);
            }
            // This is the same closing frame as on the first page, drawn on grid2 when border2 has
            // no border of its own.
            if (!useOuterBorder)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, row2 + 1);
                grid2.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(1.0, 0.0, 0.0, 0.0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row2 + 1);
                grid2.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.0, 0.0, 0.0, 1.0);
                border.CornerRadius = new CornerRadius(borderCornerRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row2);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 14);
                grid2.Children.Add(border);
            }
            // With useOuterBorder, border2 draws a full 1-unit frame with rounded corners. This
            // takes the place of the three closing lines that the !useOuterBorder blocks add.
            var border2 = new Border();
            if (useOuterBorder)
            {
                border2.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border2.CornerRadius = new CornerRadius(borderCornerRadius);
            }
            // AddRangeRowRules receives grid by ref with 2, headerRows + 1 = 6 and the last row
            // index 54. AddVerticalRulesAt receives 1, columns 0, 2 and 4, and the same last row.
            var headerRows = 5;
            AddRangeRowRules(ref grid, 2, headerRows + 1, row1);
            var ruleColumns = new[]
            {
                0,
                2,
                4
            };
            AddVerticalRulesAt(ref grid, 1, ruleColumns, row1);
            // Nesting order for the first page: grid inside border2, border2 inside the Viewbox,
            // the Viewbox inside grid3, and grid3 added to Page.Children, which PrintChartPage
            // then outputs.
            border2.Child = grid;
            viewbox.Child = border2;
            grid3.Children.Add(viewbox);
            Page.Children.Add(grid3);
            // Only the first page is passed to PrintChartPage in this method, with fixed literal
            // arguments.
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // With limitPageCount, reaching MaxPages returns here, so grid2 is filled but never
            // placed on a page. Otherwise PageNumber2 counts this page.
            if (limitPageCount)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }
                PageNumber2++;
            }
            else
            {
                // Without the limit, the finished page is added through AddCurrentPage and
                // labelled. PageNumber2 is incremented before the label is built, so a prefix P
                // with PageNumber2 going from 2 to 3 gives "P-[3]", keyed by the new PageNumber.
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }
            // The second page repeats the first page's StartPage, BaseOffset and ApplyPageSize
            // sequence. It builds a fresh grid3 and Viewbox with the same margins and a new
            // border2 around the already-filled grid2.
            StartPage();
            BaseOffset = 0;
            ApplyPageSize(width, height);
            grid3 = new Grid();
            grid3.RowDefinitions.Add(new RowDefinition());
            grid3.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            grid3.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
            grid3.Width = width * WidthScale;
            grid3.Height = height * HeightScale;
            grid3.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            border2 = new Border();
            if (useOuterBorder)
            {
                border2.BorderThickness = new Thickness(1.0, 1.0, 1.0, 1.0);
                border2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.LineBrushColor);
                border2.CornerRadius = new CornerRadius(borderCornerRadius);
            }
            headerRows = 5;
            // row1 is passed for grid2 as well; it equals row2 at this point, both 54.
            AddRangeRowRules(ref grid2, 2, headerRows + 1, row1);
            var ruleColumns2 = new[]
            {
                0,
                2,
                4
            };
            AddVerticalRulesAt(ref grid2, 1, ruleColumns2, row1);
            border2.Child = grid2;
            viewbox.Child = border2;
            grid3.Children.Add(viewbox);
            // After this line the second page sits in Page.Children. This method neither prints it
            // nor advances the page counters for it.
            Page.Children.Add(grid3);
        }
    }
}

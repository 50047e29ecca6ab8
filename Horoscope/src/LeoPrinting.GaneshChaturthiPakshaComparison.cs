/*
 * Lays out a two-page printable table of fifty years of dates, one row per year from StartYear,
 * read from the Festival_GaneshChaturthi_Ujjain and Festival_GaneshChaturthi_Delhi tables. When
 * MaleSet.City is "Delhi" the Delhi table is the primary source and the Ujjain table the
 * comparison; for any other city it is the reverse. Each year has 26 half-month slots over
 * thirteen month slots that begin and end on FestivalNames index 9. The first thirteen slots go to
 * dataGrid and the rest to overflowGrid, which share the same column layout, header rows and row
 * numbering. Each shown date carries a ComparisonSymbols marker that compares it with the other
 * table's value at the same key. The data grid is placed on the current page and passed to
 * PrintChartPage, the page counters advance, and a fresh page is started for the overflow grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Data;
using System.Printing;
using DallaRa;
using Microsoft.Win32;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// left and top become the outer grid's scaled left and top margins, and right and bottom
        /// its right and bottom margins. width and height, multiplied by WidthScale and
        /// HeightScale, size both grids and both outer grids.
        /// </summary>
        private void BuildPanchangPage2(double left, double right, double top, double bottom, double width, double height)
        {
            // isDelhi decides the data direction and the location text. When it is true the Delhi
            // table is primary and Ujjain is the comparison; otherwise the reverse. The test is
            // exact, case-sensitive string equality, so any other value takes the Ujjain branch,
            // including a differently cased "delhi" or a null City, which string == compares
            // without throwing.
            bool isDelhi = false;
            if (GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                // ComparisonSymbols[0] marks a primary date earlier than the comparison date, and ComparisonSymbols[1] marks
                // a later one. The symbols are swapped per city so that each symbol keeps its
                // meaning relative to the fixed pair of cities, whichever of them is primary.
                ComparisonSymbols = new string[] { "*", "+" };
            }
            else
            {
                ComparisonSymbols = new string[] { "+", "*" };
            }
            // Only the left and top margins pass through ScaleHorizontal and ScaleVertical below.
            // The right and bottom margins go into the outer grid's Thickness unscaled, on both
            // pages.
            double marginLeft = left;
            double marginRight = right;
            double marginBottom = bottom;
            // StartPage, the BaseOffset reset and ComputeScale run in this order here and again
            // before the overflow page. Every scaled size below is read after ComputeScale.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            double leftOffset = ScaleHorizontal(marginLeft);
            double topOffset = ScaleVertical(top);
            double scale = ScaleX;
            // The font scale is the padding unit, capped at ScaleY. Text therefore stops growing on
            // large pages while still shrinking on small ones.
            if (ScaleX > ScaleY) { scale = ScaleY; }
            // Chart types 0 and 11 take their sizes from HeaderFontBase, TitleBaseSize and
            // ValueBaseSize, while every other type derives all four sizes from BaseSize and
            // TitleFontBase. The int cast truncates, so a base plus padding of 12 at a scale of
            // 0.9 gives 10, not 10.8. The same 0/11 test later chooses the alternate city-name
            // strings.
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
                TitleFontSize2 = (int)((TitleBaseSize - 1) * scale);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding) * scale);
            }
            new Panchang();
            DtType startDate = new DtType();
            // StartYear is truncated to an int and must lie in DateTime's 1..9999 range, or the
            // constructor throws. January 1 of that year anchors the title range
            // StartYear..StartYear+49 and the fifty year rows.
            DateTime firstDay = new DateTime((int)StartYear, 1, 1);
            startDate.Day = firstDay.Day;
            startDate.Month = firstDay.Month;
            startDate.Year = firstDay.Year;
            // There are fourteen columns. Column 0 (42 units) holds the year and the row labels,
            // and columns 1-13 (46 units each) hold one half-month each, for 42 + 13 × 46 = 640
            // units scaled by ScaleX.
            Grid dataGrid = new Grid { Width = width * WidthScale, Height = height * HeightScale };
            dataGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42 * ScaleX) });
            for (int i = 0; i < 13; i++)
            {
                dataGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46 * ScaleX) });
            }
            // overflowGrid repeats dataGrid's size and column layout exactly, so the two printed
            // pages line up column for column. The title, location and label rows are built once
            // per grid.
            Grid overflowGrid = new Grid { Width = width * WidthScale, Height = height * HeightScale };
            overflowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42 * ScaleX) });
            for (int i = 0; i < 13; i++)
            {
                overflowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46 * ScaleX) });
            }
            TextBlock cell;
            // row and row2 always hold the index of the last row added to dataGrid and
            // overflowGrid. Each RowDefinitions.Add is paired with an increment, so counting from
            // -1 the first row added is row 0.
            int row = -1;
            int row2 = -1;
            Grid outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox viewbox = new Viewbox();
            // outerGrid carries the page margins and the page size. The Viewbox inside it is
            // left-aligned and uses Stretch.Fill, so it scales the framed table to that area
            // independently in each direction.
            outerGrid.Margin = new Thickness(leftOffset, topOffset, marginRight, marginBottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;

            // Rows 0 and 1 form the title band. The title TextBlock sits in row - 1, which is 0,
            // spans two rows and all 14 columns, and is centred with BorderPadLeft and
            // BorderPadRight as side margins.
            dataGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            dataGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(cell, row - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 14);
            Run run;
            // Chart type 1 builds the title from five runs so that the two years can use their own
            // font at TitleFontSize - 3. Other types put the same parts, joined by tKPTable
            // segments, into a single run at TitleFontSize2. The end year is the start year + 49,
            // which matches the fifty rows built below.
            if (ChartType == 1)
            {
                run = new Run(); run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[11] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = startDate.Year.ToString() + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (startDate.Year + 49).ToString() + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                cell.Inlines.Add(run);
                dataGrid.Children.Add(cell);
            }
            else
            {
                run = new Run(); run.FontSize = TitleFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // The single-run title joins PrnPanchSankrantiRpt segment 11, tKPTable segment 8,
                // PrnPanchEkadashiRpt segment 3, the start year, tKPTable segment 9 and the end
                // year, separated by spaces. Each segment is fetched and expanded again from
                // LanguageResources on every call.
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[11] + " - " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + startDate.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (startDate.Year + 49).ToString();
                cell.Inlines.Add(run);
                dataGrid.Children.Add(cell);
            }
            // The overflow title is built the same way, except that it uses segment 12 of
            // PrnPanchSankrantiRpt where the data title uses segment 11.
            overflowGrid.RowDefinitions.Add(new RowDefinition());
            row2++;
            overflowGrid.RowDefinitions.Add(new RowDefinition());
            row2++;
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(cell, row2 - 1);
            Grid.SetRowSpan(cell, 2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 14);
            if (ChartType == 1)
            {
                run = new Run(); run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[12] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = startDate.Year.ToString() + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (startDate.Year + 49).ToString() + " ";
                cell.Inlines.Add(run);
                run = new Run(); run.FontSize = TitleFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                cell.Inlines.Add(run);
                overflowGrid.Children.Add(cell);
            }
            else
            {
                run = new Run(); run.FontSize = TitleFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zbp;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[12] + " - " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + startDate.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (startDate.Year + 49).ToString();
                cell.Inlines.Add(run);
                overflowGrid.Children.Add(cell);
            }
            // These four strings feed the location row of both grids, and all of them follow the
            // primary table's city. For chart types other than 0 and 11, the city name is replaced
            // by the alternate string given in each branch. These are the same chart types that
            // took the BaseSize-based fonts.
            string cityName = "";
            string latitudeText = "";
            string longitudeText = "";
            string noteText = "";
            if (!isDelhi)
            {
                cityName = "Ujjain";
                if (ChartType != 0 && ChartType != 11) { cityName = "mTtSu"; }
                // The coordinate strings carry their own leading " : " and trailing space because
                // they are placed directly between the label runs, with no other separator.
                latitudeText = " : 23:11 ";
                longitudeText = " : 82:30 ";
                // In the Ujjain branch the note comes from segment 1 of PrnPanchCompareRpt. In the
                // Delhi branch it is the fixed literal below rather than a resource lookup.
                noteText = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else
            {
                cityName = "Delhi";
                if (ChartType != 0 && ChartType != 11) { cityName = "fnYyh"; }
                latitudeText = " : 28:39 ";
                longitudeText = " : 77:13 ";
                noteText = "mTtSu esa ioZ ,d fnu ckn";
            }
            // Row 2 is the location row. A left cell over columns 0-6 holds the city name, the two
            // coordinate texts and the direction labels, and a right cell from column 8 holds a
            // star followed by noteText.
            dataGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(4, 0, 0, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 7);
            // Label words use one font at SmallFontSize2 and the coordinate text another at
            // CellFontSize, so each piece of the line is a separate Run inside the same TextBlock.
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = cityName + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = CellFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = latitudeText;
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = CellFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = longitudeText;
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            cell.Inlines.Add(run);
            dataGrid.Children.Add(cell);
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, 4, 0);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 8);
            // A span of 14 starting at column 8 runs past the last column. WPF's Grid clamps a
            // span to the columns that exist, so the cell covers columns 8-13.
            Grid.SetColumnSpan(cell, 14);
            // The literal "* " uses the same font and size, SmallFontSize2 - 3, as the comparison
            // markers in the date cells, so it appears as a star does next to a date.
            run = new Run(); run.FontSize = SmallFontSize2 - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdi;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = "* ";
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = noteText;
            cell.Inlines.Add(run);
            dataGrid.Children.Add(cell);
            // The overflow page repeats the location row unchanged at row2, so each printed page
            // carries the same place and note text.
            overflowGrid.RowDefinitions.Add(new RowDefinition());
            row2++;
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Left;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(4, 0, 0, 0);
            Grid.SetRow(cell, row2);
            Grid.SetColumn(cell, 0);
            Grid.SetColumnSpan(cell, 7);
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = cityName + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = CellFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = latitudeText;
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = CellFontSize; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdx;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = longitudeText;
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            cell.Inlines.Add(run);
            overflowGrid.Children.Add(cell);
            cell = new TextBlock();
            cell.HorizontalAlignment = HorizontalAlignment.Right;
            cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Margin = new Thickness(0, 0, 4, 0);
            Grid.SetRow(cell, row2);
            Grid.SetColumn(cell, 8);
            Grid.SetColumnSpan(cell, 14);
            run = new Run(); run.FontSize = SmallFontSize2 - 3; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zdi;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = "* ";
            cell.Inlines.Add(run);
            run = new Run(); run.FontSize = SmallFontSize2; run.FontWeight = FontWeights.Bold; run.FontFamily = Fonts.zby;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = noteText;
            cell.Inlines.Add(run);
            overflowGrid.Children.Add(cell);

            // Row 3 is the month header. Column 0 holds a label, and each month name spans the two
            // half-month columns that belong to it.
            dataGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            // Single-text header cells set their font on the TextBlock itself. Cells built from
            // several pieces use separate Runs instead.
            cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
            cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            dataGrid.Children.Add(cell);
            overflowGrid.RowDefinitions.Add(new RowDefinition());
            row2++;
            cell = new TextBlock();
            cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
            cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(cell, row2);
            Grid.SetColumn(cell, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4];
            overflowGrid.Children.Add(cell);
            // monthCursor values 9..15, folded by FloorRemainderFloat(…, 12f), give FestivalNames
            // indices 9, 10, 11, 0, 1, 2, 3 at columns 1, 3, 5, 7, 9, 11 and 13. The last name,
            // index 3, starts at column 13, and the grid clamps its span of 2 to one column. That
            // month's second half continues on the overflow page.
            int monthCursor = 9;
            for (int dayIndex = 0; dayIndex < 7; dayIndex++)
            {
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
                cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, (dayIndex * 2) + 1);
                Grid.SetColumnSpan(cell, 2);
                cell.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthCursor, 12f)];
                dataGrid.Children.Add(cell);
                monthCursor++;
            }
            // The overflow header restarts at index 3, alone in column 1, for the second half of
            // the month split at data column 13. It then places indices 4..9 over column pairs
            // 2-3, 4-5, …, 12-13. Index 9 appears on both pages because each year's slots start
            // and end on it.
            monthCursor = 3;
            cell = new TextBlock();
            cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
            cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(cell, row2);
            Grid.SetColumn(cell, 1);
            cell.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthCursor, 12f)];
            overflowGrid.Children.Add(cell);
            monthCursor++;
            for (int pairIndex = 1; pairIndex < 7; pairIndex++)
            {
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
                cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(cell, row2);
                Grid.SetColumn(cell, pairIndex * 2);
                Grid.SetColumnSpan(cell, 2);
                cell.Text = FestivalNames[(int)CalculationHelpers.FloorRemainderFloat(monthCursor, 12f)];
                overflowGrid.Children.Add(cell);
                monthCursor++;
            }
            // Row 4 labels the two halves of each month. On the data page, odd columns 1-13 take
            // AstroPakshaNm segment 1 and even columns 2-12 take segment 0.
            dataGrid.RowDefinitions.Add(new RowDefinition());
            row++;
            cell = new TextBlock();
            cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
            cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            dataGrid.Children.Add(cell);
            for (int i = 0; i < 7; i++)
            {
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
                cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, (i * 2) + 1);
                cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                dataGrid.Children.Add(cell);
                // Column 13 holds the first half of the split month, so a second label is added
                // only for i < 6. A column 14 does not exist.
                if (i < 6)
                {
                    cell = new TextBlock();
                    cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
                    cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(cell, row);
                    Grid.SetColumn(cell, (i * 2) + 2);
                    cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                    dataGrid.Children.Add(cell);
                }
            }
            overflowGrid.RowDefinitions.Add(new RowDefinition());
            row2++;
            cell = new TextBlock();
            cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
            cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
            cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(cell, row2);
            Grid.SetColumn(cell, 0);
            cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            overflowGrid.Children.Add(cell);
            // On the overflow page the alternation is reversed: odd columns get segment 0 and even
            // columns segment 1. Column 1 holds the second half of the month begun at data column
            // 13, so every later month starts on an even column.
            for (int i = 0; i < 7; i++)
            {
                cell = new TextBlock();
                cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
                cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(cell, row2);
                Grid.SetColumn(cell, (i * 2) + 1);
                cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[0];
                overflowGrid.Children.Add(cell);
                if (i < 6)
                {
                    cell = new TextBlock();
                    cell.FontSize = SmallFontSize2; cell.FontWeight = FontWeights.Bold; cell.FontFamily = Fonts.zby;
                    cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                    cell.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(cell, row2);
                    Grid.SetColumn(cell, (i * 2) + 2);
                    cell.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroPakshaNm"), ref LanguageResources)[1];
                    overflowGrid.Children.Add(cell);
                }
            }
            // yearCount fixes each grid at fifty data rows. They are added up front so that rows 5
            // to 54 exist before any cell or rule refers to them.
            int yearCount = 50;
            for (int i = 0; i < yearCount; i++)
            {
                dataGrid.RowDefinitions.Add(new RowDefinition());
                overflowGrid.RowDefinitions.Add(new RowDefinition());
            }
            int columnCount = 0;
            // The date starts one year before StartYear because each pass calls AddYears(1) before
            // reading the year, so the first label is StartYear itself.
            DateTime date = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            DtType yearDate = new DtType();
            // firstDataRow is 4, the paksha header row. Both passes below increment before
            // writing, so the first year lands in row 5 and the fiftieth in row 54.
            int firstDataRow = row;
            int column = -1;
            // The label pass writes the year into column 0 of both grids, so each printed page has
            // its own year column.
            for (int i = 0; i < yearCount; i++)
            {
                date = date.AddYears(1);
                row++;
                // Year labels use CellFontSize and the TextLabelForeground brush. Date cells use
                // the EntryForeground brush instead.
                cell = new TextBlock();
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.zdx;
                cell.Foreground = new SolidColorBrush(GlobalState.Palette.TextLabelForeground);
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = date.Year.ToString();
                dataGrid.Children.Add(cell);
                row2++;
                cell = new TextBlock();
                cell.FontSize = CellFontSize; cell.FontFamily = Fonts.zdx;
                cell.Foreground = new SolidColorBrush(GlobalState.Palette.TextLabelForeground);
                Grid.SetRow(cell, row2);
                Grid.SetColumn(cell, 0);
                cell.HorizontalAlignment = HorizontalAlignment.Center; cell.VerticalAlignment = VerticalAlignment.Center;
                cell.Text = date.Year.ToString();
                overflowGrid.Children.Add(cell);
            }
            int monthIndex = 0;
            date = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);
            // The label pass left row and row2 at 54, so both are rewound to firstDataRow for the
            // cell pass. That pass again increments both once per year, so the two counters stay
            // equal throughout.
            row = row2 = firstDataRow;
            int gridIndex = 1;
            Run part = new Run();
            TextBlock pairBlock = new TextBlock();
            string firstKey = "_0_K";
            string secondKey = "_0_S";
            string marker = "";
            string[] primaryParts;
            string[] secondaryParts;
            DateTime primaryDate;
            DateTime secondaryDate;
            DataTable primaryTable;
            DataTable secondaryTable;
            // Each year starts afresh. monthCursor returns to 9, output goes to dataGrid
            // (gridIndex 1), and column restarts at 0 so that the first increment places the first
            // half in column 1.
            for (int yearIndex = 0; yearIndex < yearCount; yearIndex++)
            {
                monthCursor = 9;
                gridIndex = 1;
                row++;
                row2++;
                column = 0;
                date = date.AddYears(1);
                yearDate.Day = date.Day;
                yearDate.Month = date.Month;
                yearDate.Year = date.Year;
                // The queries stay the same and only their targets swap. Displayed dates always
                // come from primaryTable, while secondaryTable is read only to choose each date's
                // marker.
                if (!isDelhi)
                {
                    // Only Rows[0] of each query is read, and a year that either table lacks gets
                    // no dates.
                    primaryTable = DBModule.GetDataTable("Select * from Festival_GaneshChaturthi_Ujjain where year=" + date.Year, "LeoMaster", true);
                    secondaryTable = DBModule.GetDataTable("Select * from Festival_GaneshChaturthi_Delhi where year=" + date.Year, "LeoMaster", true);
                }
                else
                {
                    secondaryTable = DBModule.GetDataTable("Select * from Festival_GaneshChaturthi_Ujjain where year=" + date.Year, "LeoMaster", true);
                    primaryTable = DBModule.GetDataTable("Select * from Festival_GaneshChaturthi_Delhi where year=" + date.Year, "LeoMaster", true);
                }
                // columnCount is the smaller of the two row counts, so a year missing from either
                // table gives 0. That skips both the first-month block and the month loop below.
                columnCount = Math.Min(primaryTable.Rows.Count, secondaryTable.Rows.Count);
                if (columnCount > 0)
                {
                    // The first slot is month 9, read through the plain "_0_" key. When data
                    // exists, its two halves always go to columns 1 and 2 of dataGrid.
                    monthIndex = monthCursor;
                    for (int pakshaIndex = 0; pakshaIndex < 2; pakshaIndex++)
                    {
                        // Keys are MonthColumnKeys[month] + "_0_" + PakshaColumnKeys[half]. Both
                        // tables are read at the same key, so a marker always compares the two
                        // sources' values for the same month half.
                        firstKey = MonthColumnKeys[monthIndex] + "_0_" + PakshaColumnKeys[pakshaIndex];
                        primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(' ');
                        secondaryParts = secondaryTable.Rows[0][firstKey].ToString().Split(' ');
                        // Stored values are "day month" separated by one space. A value that does
                        // not split into exactly two parts is shown as "----" without the
                        // comparison table being parsed. This includes an empty string or DBNull,
                        // since both convert to "" and split into one empty element.
                        if (primaryParts.Length == 2)
                        {
                            if (secondaryParts.Length == 2)
                            {
                                // Both dates use the row's year, so only the month and day decide
                                // the comparison. IndexOfMonth's result is used as a 0-based
                                // month: if it returns 7 for the stored month word and the day
                                // part is "12", the date is the 12th of month 8 of that year. A
                                // non-numeric day or an impossible date makes Convert or the
                                // DateTime constructor throw.
                                primaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(primaryParts[1]) + 1, Convert.ToInt32(primaryParts[0]));
                                secondaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(secondaryParts[1]) + 1, Convert.ToInt32(secondaryParts[0]));
                                marker = "";
                                // Equal dates leave the marker empty. A comparison source with no
                                // date gets the "later" marker ComparisonSymbols[1].
                                if (primaryDate.CompareTo(secondaryDate) < 0) { marker = ComparisonSymbols[0]; }
                                else if (primaryDate.CompareTo(secondaryDate) > 0) { marker = ComparisonSymbols[1]; }
                            }
                            else { marker = ComparisonSymbols[1]; }
                            // column advances in both branches, so every half-month takes exactly
                            // one column whether or not it has a date. This keeps later months
                            // under their headers.
                            column++;
                            cell = new TextBlock();
                            cell.HorizontalAlignment = HorizontalAlignment.Right;
                            cell.VerticalAlignment = VerticalAlignment.Center;
                            cell.Margin = new Thickness(0, 0, 1, 0);
                            // A date cell is three runs: the marker at SmallFontSize2 - 3, the
                            // stored day text plus a space at CellFontSize, and LookupMonthName's
                            // form of the month word. The cell is right-aligned with a 1-unit
                            // right margin.
                            part = new Run(); part.FontFamily = Fonts.zdi; part.Text = marker; part.FontSize = SmallFontSize2 - 3;
                            part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            cell.Inlines.Add(part);
                            part = new Run(); part.FontFamily = Fonts.zdx; part.Text = primaryParts[0] + " "; part.FontSize = CellFontSize;
                            part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            cell.Inlines.Add(part);
                            part = new Run(); part.FontFamily = Fonts.zch; part.Text = LookupMonthName(primaryParts[1]); part.FontSize = SmallFontSize2;
                            part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            cell.Inlines.Add(part);
                            Grid.SetColumn(cell, column);
                            Grid.SetRow(cell, row);
                            dataGrid.Children.Add(cell);
                        }
                        else
                        {
                            // A missing primary value in the first slot still takes its column,
                            // with centred dashes in place of a right-aligned date.
                            column++;
                            cell = new TextBlock();
                            cell.HorizontalAlignment = HorizontalAlignment.Center;
                            cell.VerticalAlignment = VerticalAlignment.Center;
                            part = new Run(); part.FontFamily = Fonts.zdx; part.Text = "----"; part.FontSize = CellFontSize;
                            part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            cell.Inlines.Add(part);
                            Grid.SetColumn(cell, column);
                            Grid.SetRow(cell, row);
                            dataGrid.Children.Add(cell);
                        }
                    }
                }
                // The remaining twelve slots follow. columnCount > 0 is part of the loop
                // condition, so a year without data writes no cells here and column stays 0.
                for (int j = 1; columnCount > 0 && j < 14; j++)
                {
                    // The cursor advances before use and folds modulo 12, walking 10, 11, 0, 1, …,
                    // 8, 9 for j = 1..12. At j = 13 it reaches 10 again, since (9 + 13) mod 12 =
                    // 10.
                    monthCursor = (int)CalculationHelpers.FloorRemainderFloat(monthCursor + 1, 12f);
                    for (int k = 0; k < 2; k++)
                    {
                        monthIndex = monthCursor;
                        // This ends the walk after the second visit to month 9. At j = 13 the
                        // cursor is 10 for the second time, and breaking at k = 0 leaves column at
                        // 13, so each page carries thirteen halves. The break leaves only the k
                        // loop, and j = 13 is also the last pass of the j loop.
                        if (monthCursor == 10 && j > 10) { break; }
                        // Month 9 is visited twice per year. On the second visit the keys carry a
                        // "1" after the month key ("…1_0_", "…1_1_"), so its values come from
                        // columns other than those read in the first block.
                        if (monthCursor == 9)
                        {
                            firstKey = MonthColumnKeys[monthIndex] + "1_0_" + PakshaColumnKeys[k];
                            secondKey = MonthColumnKeys[monthIndex] + "1_1_" + PakshaColumnKeys[k];
                        }
                        else
                        {
                            // secondKey names a possible second date for the same half. When the
                            // primary table has a value there, the cell shows both dates.
                            firstKey = MonthColumnKeys[monthIndex] + "_0_" + PakshaColumnKeys[k];
                            secondKey = MonthColumnKeys[monthIndex] + "_1_" + PakshaColumnKeys[k];
                        }
                        // A half without a date in the primary source still takes its column,
                        // shown as "----".
                        primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(' ');
                        secondaryParts = secondaryTable.Rows[0][firstKey].ToString().Split(' ');
                        if (primaryParts.Length == 2)
                        {
                            // An empty second value means a single date, drawn like the
                            // first-block cells; DBNull also converts to an empty string here. A
                            // non-empty value switches to the two-date layout below.
                            if (primaryTable.Rows[0][secondKey].ToString() == "")
                            {
                                if (secondaryParts.Length == 2)
                                {
                                    primaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(primaryParts[1]) + 1, Convert.ToInt32(primaryParts[0]));
                                    secondaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(secondaryParts[1]) + 1, Convert.ToInt32(secondaryParts[0]));
                                    marker = "";
                                    if (primaryDate.CompareTo(secondaryDate) < 0) { marker = ComparisonSymbols[0]; }
                                    else if (primaryDate.CompareTo(secondaryDate) > 0) { marker = ComparisonSymbols[1]; }
                                }
                                else { marker = ComparisonSymbols[1]; }
                                // Single dates in the month loop are built exactly like the
                                // first-block cells. Which grid and row they go to is decided
                                // after the branch, by gridIndex.
                                column++;
                                cell = new TextBlock();
                                cell.HorizontalAlignment = HorizontalAlignment.Right;
                                cell.VerticalAlignment = VerticalAlignment.Center;
                                cell.Margin = new Thickness(0, 0, 1, 0);
                                part = new Run(); part.FontFamily = Fonts.zdi; part.Text = marker; part.FontSize = SmallFontSize2 - 3;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                cell.Inlines.Add(part);
                                part = new Run(); part.FontFamily = Fonts.zdx; part.Text = primaryParts[0] + " "; part.FontSize = CellFontSize;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                cell.Inlines.Add(part);
                                part = new Run(); part.FontFamily = Fonts.zch; part.Text = LookupMonthName(primaryParts[1]); part.FontSize = SmallFontSize2;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                cell.Inlines.Add(part);
                            }
                            else
                            {
                                // For the first half (k = 0) the order is firstKey then secondKey,
                                // and for the second half (k = 1) it is secondKey then firstKey.
                                // Each date is compared with the comparison table's value at its
                                // own key, so the two dates in one cell can carry different
                                // markers.
                                if (k == 1)
                                {
                                    primaryParts = primaryTable.Rows[0][secondKey].ToString().Split(' ');
                                    secondaryParts = secondaryTable.Rows[0][secondKey].ToString().Split(' ');
                                }
                                else
                                {
                                    primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(' ');
                                    secondaryParts = secondaryTable.Rows[0][firstKey].ToString().Split(' ');
                                }
                                if (secondaryParts.Length == 2)
                                {
                                    primaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(primaryParts[1]) + 1, Convert.ToInt32(primaryParts[0]));
                                    secondaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(secondaryParts[1]) + 1, Convert.ToInt32(secondaryParts[0]));
                                    marker = "";
                                    if (primaryDate.CompareTo(secondaryDate) < 0) { marker = ComparisonSymbols[0]; }
                                    else if (primaryDate.CompareTo(secondaryDate) > 0) { marker = ComparisonSymbols[1]; }
                                }
                                else { marker = ComparisonSymbols[1]; }
                                // Both dates share one column, so column advances once for the
                                // pair.
                                column++;
                                // pairBlock holds the first date's marker, day and month, then
                                // "/", then the same three runs for the second date. Unlike the
                                // single-date cell, there is no space after the day.
                                pairBlock = new TextBlock();
                                pairBlock.HorizontalAlignment = HorizontalAlignment.Left;
                                pairBlock.VerticalAlignment = VerticalAlignment.Center;
                                part = new Run(); part.FontFamily = Fonts.zdi; part.Text = marker; part.FontSize = SmallFontSize2 - 3;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                pairBlock.Inlines.Add(part);
                                part = new Run(); part.FontFamily = Fonts.zdx; part.Text = primaryParts[0]; part.FontSize = CellFontSize;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                pairBlock.Inlines.Add(part);
                                part = new Run(); part.FontFamily = Fonts.zch; part.Text = LookupMonthName(primaryParts[1]); part.FontSize = SmallFontSize2;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                pairBlock.Inlines.Add(part);
                                if (k == 0)
                                {
                                    primaryParts = primaryTable.Rows[0][secondKey].ToString().Split(' ');
                                    secondaryParts = secondaryTable.Rows[0][secondKey].ToString().Split(' ');
                                }
                                else
                                {
                                    primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(' ');
                                    secondaryParts = secondaryTable.Rows[0][firstKey].ToString().Split(' ');
                                }
                                if (secondaryParts.Length == 2)
                                {
                                    primaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(primaryParts[1]) + 1, Convert.ToInt32(primaryParts[0]));
                                    secondaryDate = new DateTime(Convert.ToInt32(date.Year), IndexOfMonth(secondaryParts[1]) + 1, Convert.ToInt32(secondaryParts[0]));
                                    marker = "";
                                    if (primaryDate.CompareTo(secondaryDate) < 0) { marker = ComparisonSymbols[0]; }
                                    else if (primaryDate.CompareTo(secondaryDate) > 0) { marker = ComparisonSymbols[1]; }
                                }
                                else { marker = ComparisonSymbols[1]; }
                                // The pair goes into a Viewbox with Stretch.Fill, which scales
                                // pairBlock to the Viewbox's size. Chart type 0 adds 2 units of
                                // margin above and below.
                                Viewbox pairBox = new Viewbox();
                                pairBox.Stretch = Stretch.Fill;
                                if (ChartType == 0) { pairBox.Margin = new Thickness(0, 2, 0, 2); }
                                // cell wraps the Viewbox through Inlines.Add, which puts a
                                // UIElement into an InlineUIContainer. cell, not pairBox, is the
                                // element that is added to a grid below, at the position set on it
                                // there.
                                cell = new TextBlock();
                                cell.HorizontalAlignment = HorizontalAlignment.Right;
                                cell.VerticalAlignment = VerticalAlignment.Center;
                                cell.Margin = new Thickness(1, 0, 1, 0);
                                cell.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                // The "/" and the second date's runs go into pairBlock, not cell,
                                // so both dates are scaled together by the Viewbox.
                                part = new Run(); part.FontFamily = Fonts.zdx; part.Text = "/"; part.FontSize = CellFontSize;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                pairBlock.Inlines.Add(part);
                                part = new Run(); part.FontFamily = Fonts.zdi; part.Text = marker; part.FontSize = SmallFontSize2 - 3;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                pairBlock.Inlines.Add(part);
                                part = new Run(); part.FontFamily = Fonts.zdx; part.Text = primaryParts[0]; part.FontSize = CellFontSize;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                pairBlock.Inlines.Add(part);
                                part = new Run(); part.FontFamily = Fonts.zch; part.Text = LookupMonthName(primaryParts[1]); part.FontSize = SmallFontSize2;
                                part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                                pairBlock.Inlines.Add(part);
                                pairBox.Child = pairBlock;
                                Grid.SetColumn(pairBox, column);
                                Grid.SetRow(pairBox, row);
                                cell.Inlines.Add(pairBox);
                            }
                        }
                        else
                        {
                            column++;
                            cell = new TextBlock();
                            cell.HorizontalAlignment = HorizontalAlignment.Center;
                            cell.VerticalAlignment = VerticalAlignment.Center;
                            part = new Run(); part.FontFamily = Fonts.zdx; part.Text = "----"; part.FontSize = CellFontSize;
                            part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                            cell.Inlines.Add(part);
                        }
                        // Month 9 fills columns 1-2 and months 10, 11, 0, 1 and 2 fill columns
                        // 3-12, so month 3's second half would land in column 14. Output therefore
                        // switches to overflowGrid at column 1. From there, months 4..8 take
                        // columns 2-11 and the second month 9 takes columns 12-13.
                        if (column > 13)
                        {
                            gridIndex++;
                            column = 1;
                        }
                        // gridIndex is only ever 1 or 2 here, since at most 26 halves are placed
                        // per year. Each cell goes to the grid it belongs to, at that grid's row
                        // counter.
                        if (gridIndex == 1)
                        {
                            Grid.SetColumn(cell, column);
                            Grid.SetRow(cell, row);
                            dataGrid.Children.Add(cell);
                        }
                        else if (gridIndex == 2)
                        {
                            Grid.SetColumn(cell, column);
                            Grid.SetRow(cell, row2);
                            overflowGrid.Children.Add(cell);
                        }
                    }
                }
                // Pads the overflow row with dashes from column + 1 to 13. After a full year
                // column is 13, so nothing is added. For a year with no data column is 0, so all
                // thirteen overflow cells get "----" while the dataGrid row holds only its year.
                for (int j = column + 1; j < 14; j++)
                {
                    cell = new TextBlock();
                    cell.HorizontalAlignment = HorizontalAlignment.Center;
                    cell.VerticalAlignment = VerticalAlignment.Center;
                    part = new Run(); part.FontFamily = Fonts.zdx; part.Text = "----"; part.FontSize = CellFontSize;
                    part.Foreground = new SolidColorBrush(GlobalState.Palette.EntryForeground);
                    cell.Inlines.Add(part);
                    Grid.SetColumn(cell, j);
                    Grid.SetRow(cell, row2);
                    overflowGrid.Children.Add(cell);
                }
            }

            // Full-weight rules mark the header bands. They run below row 2 (the location row),
            // below row 3 from column 1 onward, and below row 4 (the paksha header). Starting at
            // column 1 leaves the two stacked labels in column 0 unseparated, and spans past
            // column 13 are clamped by the grid.
            Border rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 2); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
            dataGrid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 3); Grid.SetColumn(rule, 1); Grid.SetColumnSpan(rule, 14);
            dataGrid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 4); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
            dataGrid.Children.Add(rule);
            // Light rules mark every fifth year. row is 54 here, so j runs 1..9 (54 / 5 = 10),
            // placing rules under rows 9, 14, …, 49, that is after years 5, 10, …, 45. The edge
            // below the last year is left to the bottom rule or the frame.
            for (int j = 1; j < row / 5; j++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 0.5);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.zab);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, (j * 5) + 4); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
                dataGrid.Children.Add(rule);
            }
            // A full-weight rule runs down the right edge of the label column from the month
            // header. A row span of 54 starting at row 3 is clamped at the last row.
            int[] ruleColumns = { 0 };
            foreach (int ruleColumn in ruleColumns)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, ruleColumn); Grid.SetRowSpan(rule, row);
                dataGrid.Children.Add(rule);
            }
            // On the data page, months occupy column pairs 1-2, 3-4, …. The right edges of even
            // columns are therefore month boundaries, and they start at row 3 so that they also
            // divide the month names.
            ruleColumns = new int[] { 2, 4, 6, 8, 10, 12 };
            foreach (int ruleColumn in ruleColumns)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, ruleColumn); Grid.SetRowSpan(rule, row);
                dataGrid.Children.Add(rule);
            }
            // The right edges of odd columns 1-11 split the two halves within a month. They start
            // at row 4, below the month names that span both halves.
            ruleColumns = new int[] { 1, 3, 5, 7, 9, 11 };
            foreach (int ruleColumn in ruleColumns)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 4); Grid.SetColumn(rule, ruleColumn); Grid.SetRowSpan(rule, row);
                dataGrid.Children.Add(rule);
            }
            // The side and bottom rules are drawn only when BordersEnabled is false. When BordersEnabled is true, the
            // surrounding frame draws the outline instead.
            if (!BordersEnabled)
            {
                // Outer rules: the right edge of column 13 and the left edge of column 0 from row
                // 3 down, plus a bottom rule under the last year row.
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, 13); Grid.SetRowSpan(rule, row + 1);
                dataGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, 0); Grid.SetRowSpan(rule, row + 1);
                dataGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 1);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, row); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
                dataGrid.Children.Add(rule);
            }
            // The overflow grid receives the same three header-band rules as the data grid.
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 2); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
            overflowGrid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 3); Grid.SetColumn(rule, 1); Grid.SetColumnSpan(rule, 14);
            overflowGrid.Children.Add(rule);
            rule = new Border();
            rule.BorderThickness = new Thickness(0, 0, 0, 1);
            rule.CornerRadius = new CornerRadius(BorderRadius);
            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(rule, 4); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
            overflowGrid.Children.Add(rule);
            // row2 also equals 54 here, so the overflow page gets the same nine five-year rules.
            for (int j = 1; j < row2 / 5; j++)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 0.5);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.zab);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, (j * 5) + 4); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
                overflowGrid.Children.Add(rule);
            }
            // The overflow page gets the same rule on the right edge of its label column.
            ruleColumns = new int[] { 0 };
            foreach (int ruleColumn in ruleColumns)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, ruleColumn); Grid.SetRowSpan(rule, row2);
                overflowGrid.Children.Add(rule);
            }
            // On the overflow page, months sit on column pairs 2-3, 4-5, …, 12-13 after the lone
            // column 1, so the roles swap. Here the even columns 2-12 split the halves and start
            // at row 4.
            ruleColumns = new int[] { 2, 4, 6, 8, 10, 12 };
            foreach (int ruleColumn in ruleColumns)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 4); Grid.SetColumn(rule, ruleColumn); Grid.SetRowSpan(rule, row2);
                overflowGrid.Children.Add(rule);
            }
            // Odd columns 1-11 are month boundaries on the overflow page, the first one closing
            // the single half in column 1. They start at row 3.
            ruleColumns = new int[] { 1, 3, 5, 7, 9, 11 };
            foreach (int ruleColumn in ruleColumns)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, ruleColumn); Grid.SetRowSpan(rule, row2);
                overflowGrid.Children.Add(rule);
            }
            // The overflow page gets the same outer side and bottom rules, under the same
            // BordersEnabled test.
            if (!BordersEnabled)
            {
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, 13); Grid.SetRowSpan(rule, row2 + 1);
                overflowGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Left;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3); Grid.SetColumn(rule, 0); Grid.SetRowSpan(rule, row2 + 1);
                overflowGrid.Children.Add(rule);
                rule = new Border();
                rule.BorderThickness = new Thickness(0, 0, 0, 1);
                rule.CornerRadius = new CornerRadius(BorderRadius);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(rule, row2); Grid.SetColumn(rule, 0); Grid.SetColumnSpan(rule, 14);
                overflowGrid.Children.Add(rule);
            }
            // frame wraps each grid. With BordersEnabled it draws a 1-unit outline with
            // BorderRadius corners; otherwise it is a plain container and the grid's own edge
            // rules take its place.
            Border frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            // headerRows is 5, covering rows 0-4. The shared rule helpers receive the grid by ref,
            // together with row, which bounds the data rows at 54.
            int headerRows = 5;
            AddRangeRowRules(ref dataGrid, 2, headerRows + 1, row);
            int[] ruleAt = { 0, 2, 4 };
            AddVerticalRulesAt(ref dataGrid, 1, ruleAt, row);
            // The page nests as follows: the grid inside the frame, inside the Viewbox, inside
            // outerGrid with its margins, which is then added to Page.
            frame.Child = dataGrid;
            viewbox.Child = frame;
            outerGrid.Children.Add(viewbox);
            Page.Children.Add(outerGrid);
            // The data page goes to PrintChartPage before any page counter changes.
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // When alcy is true only PageNumber2 advances, and if it already equals MaxPages the
            // method returns without building the overflow page. Otherwise PageNumber advances,
            // AddCurrentPage runs and PageNumber2 advances. PageLabels then maps the new
            // PageNumber to PageLabelPrefix + "-[" + PageNumber2 + "]", so a prefix P with
            // PageNumber2 at 3 gives P-[3].
            if (alcy)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }
                PageNumber2++;
            }
            else
            {
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }
            // The second page repeats the setup order of the first: StartPage, the BaseOffset
            // reset, then ComputeScale. leftOffset and topOffset are reused from the first page
            // rather than recomputed.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);
            // A new outerGrid, Viewbox and frame are created because the first ones are already in
            // the data page's tree, and a WPF element can have only one parent.
            outerGrid = new Grid();
            outerGrid.RowDefinitions.Add(new RowDefinition());
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition());
            viewbox = new Viewbox();
            outerGrid.Margin = new Thickness(leftOffset, topOffset, marginRight, marginBottom);
            outerGrid.Width = width * WidthScale;
            outerGrid.Height = height * HeightScale;
            outerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);
            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            viewbox.Stretch = Stretch.Fill;
            frame = new Border();
            if (BordersEnabled)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new SolidColorBrush(GlobalState.Palette.RuleLineColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }
            headerRows = 5;
            // row is also passed for the overflow grid. It equals row2 (54) here, so the helpers
            // see the same data-row bound.
            AddRangeRowRules(ref overflowGrid, 2, headerRows + 1, row);
            ruleAt = new int[] { 0, 2, 4 };
            AddVerticalRulesAt(ref overflowGrid, 1, ruleAt, row);
            frame.Child = overflowGrid;
            viewbox.Child = frame;
            outerGrid.Children.Add(viewbox);
            // The overflow grid is left on Page. The PrintChartPage call and the page-counter
            // steps done after the data page are not repeated within this method.
            Page.Children.Add(outerGrid);
        }
    }
}

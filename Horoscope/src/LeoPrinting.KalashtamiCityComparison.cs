/*
 * Lays out one printed page with a 50-year table built from rows of the Festival_Kalashtami tables
 * in the LeoMaster database. There is one row per year from StartYear and one column per month
 * slot, and each date carries a marker showing how it compares with the same slot in the other
 * city's table. GlobalFunction.MaleSet.City decides which table is shown and which is only
 * compared. It also sets the marker order, the place label, the coordinates and the legend. The
 * method fixes scale and font sizes, then fills a 14-column Grid: title, place line, month header,
 * year column, date cells and ruling lines. The Grid is wrapped in a Border, a Viewbox and a
 * positioned container that is appended to Page; ComparisonSymbols and the font size fields are
 * instance state that stays set after it returns.
 */
#define TRACE

using System;

using System.Drawing;
using System.Windows.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Windows.Documents;

using System.Xml.Serialization;

using DallaRa;

using Horoscope;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// left and top pass through ScaleHorizontal and ScaleVertical before they become the
        /// container margin, while right and bottom are used as given. width and height go to
        /// ComputeScale and, multiplied by WidthScale and HeightScale, size both the table and the
        /// container. Nothing is returned: the output is the container added to Page plus the
        /// instance fields set along the way.
        /// </summary>
        private void BuildKalashtamiTable(double left, double right, double top, double bottom, double width, double height)
        {
            // Decided once and read in four places: the marker order, which table is primary, the
            // place and coordinate texts, and the legend note.
            bool isDelhi = false;

            // Exact, case-sensitive string comparison; any other city text, including null,
            // selects the non-Delhi layout.
            if (GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                // ComparisonSymbols[0] is drawn when the shown date is earlier than the other
                // city's, and [1] when it is later or the other value is not a two-part date.
                // Nothing is drawn when the two dates are equal. Swapping the array along with the
                // tables keeps "*" on cells where the Delhi date comes first in either mode: a
                // shown Delhi date that is earlier gives [0] = "*" here, and a shown Ujjain date
                // that is later gives [1] = "*" in the else branch.
                ComparisonSymbols = new string[] { "*", "+" };
            }
            else
            {
                ComparisonSymbols = new string[] { "+", "*" };
            }

            // Only the left and top values are scaled further down; rightMargin and bottomMargin
            // reach the container margin unchanged.
            double leftMargin = left;
            double rightMargin = right;
            double bottomMargin = bottom;

            // Called first, before scaling and before anything is added to Page.
            StartPage();

            // BaseOffset is instance state, so it is zeroed here before this page is scaled.
            BaseOffset = 0;

            // ScaleX and ScaleY are read only after this call, by the margins, the font sizes and
            // the column widths.
            ComputeScale(width, height);

            double scaledLeft = ScaleHorizontal(leftMargin);
            double scaledTop = ScaleVertical(top);

            // Font scaling is capped at ScaleY. For example, ScaleX 1.4 with a limit of
            // 1.2 scales fonts by 1.2, while the column widths below still use the full 1.4.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // ChartType 0 and 11 take the second set of font bases, and every other value takes
            // the first. Each size is truncated by the int cast, not rounded. With BaseSize 10,
            // Padding 1 and scale 1.25, SmallFontSize2 is (int)13.75 = 13 in the first set and
            // (int)11.25 = 11 in the second.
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
            DtType startDate = new DtType();
            // Only the year of StartYear matters. The cast to int truncates a fractional value,
            // and the DateTime constructor throws for a year outside 1 to 9999. startDate.Year
            // labels the first table row, and startDate.Year + 49 is the last year named in the
            // title.
            DateTime firstDay = new DateTime((int)StartYear, 1, 1);
            startDate.Day = firstDay.Day;
            startDate.Month = firstDay.Month;
            startDate.Year = firstDay.Year;

            // Every text block and rule below is added to this Grid, which is later wrapped in a
            // Border and a Viewbox.
            Grid table = new Grid();

            table.Width = (width * WidthScale);
            table.Height = (height * HeightScale);

            // Fourteen columns are added one at a time. Column 0, for the year, is 42 * ScaleX
            // wide, and columns 1 to 13, the month slots, are 46 * ScaleX each. With ScaleX 1.5
            // that is 63 plus 13 * 69, or 960 units in all. Cells and rules below use column
            // indices up to 13, so the count must stay at 14.
            ColumnDefinition column = new ColumnDefinition();

            column.Width = new GridLength(42 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            column = new ColumnDefinition();

            column.Width = new GridLength(46 * ScaleX);

            table.ColumnDefinitions.Add(column);

            TextBlock textBlock;
            // row tracks the index of the row being filled; starting at -1 makes the first
            // increment point at row 0.
            int row = -1;

            // A one-cell Grid that positions the table on the page through its Margin and holds
            // the Viewbox.
            Grid container = new Grid();

            container.RowDefinitions.Add(new RowDefinition());
            container.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox viewbox = new Viewbox();

            container.Margin = new Thickness(scaledLeft, scaledTop, rightMargin, bottomMargin);

            container.Width = (width * WidthScale);
            container.Height = (height * HeightScale);

            container.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(viewbox, 0);
            Grid.SetColumn(viewbox, 0);

            viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Fill stretches the bordered table to the container's width and height independently,
            // so the table's aspect ratio is not kept.
            viewbox.Stretch = System.Windows.Media.Stretch.Fill;

            // Rows 0 and 1 are both created before the title is placed so the title block can span
            // them.
            table.RowDefinitions.Add(new RowDefinition());

            row += 1;

            table.RowDefinitions.Add(new RowDefinition());

            row += 1;

            textBlock = new TextBlock();

            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            textBlock.Margin = new Thickness(TitleMarginLeft, 0, TitleMarginRight, 0);

            // row is 1 here, so the title starts at row 0 and spans two rows across all 14
            // columns.
            Grid.SetRow(textBlock, (row - 1));
            Grid.SetRowSpan(textBlock, 2);

            Grid.SetColumn(textBlock, 0);
            Grid.SetColumnSpan(textBlock, 14);

            Run run;
            string placeName = "";
            string latitudeText = "";
            string longitudeText = "";
            string noteText = "";

            // ChartType 1 builds the title from several runs so that the two year numbers can use
            // NumberFont at TitleFontSize - 3. Any other ChartType puts the whole title in one
            // TitleFont run at TitleFontSize2.
            if (ChartType == 1)
            {
                run = new Run();

                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;

                run.FontFamily = Fonts.TitleFont;

                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                // The text is one segment of a language resource split by ExpandTemplateSegments;
                // the index used must exist among the returned segments.
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[8];

                textBlock.Inlines.Add(run);

                run = new Run();

                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;

                run.FontFamily = Fonts.TitleFont;

                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                run.Text = " " + Separator + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " ";

                textBlock.Inlines.Add(run);

                run = new Run();

                run.FontSize = (TitleFontSize - 3);
                run.FontWeight = FontWeights.Bold;

                run.FontFamily = Fonts.NumberFont;

                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                run.Text = startDate.Year.ToString() + " ";

                textBlock.Inlines.Add(run);

                run = new Run();

                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;

                run.FontFamily = Fonts.TitleFont;

                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[5] + " ";

                textBlock.Inlines.Add(run);

                run = new Run();

                run.FontSize = (TitleFontSize - 3);
                run.FontWeight = FontWeights.Bold;

                run.FontFamily = Fonts.NumberFont;

                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                // The end year is startDate.Year + 49, matching the 50 data rows below: a start
                // year Y gives a title from Y to Y + 49.
                run.Text = (startDate.Year + 49).ToString() + " ";

                textBlock.Inlines.Add(run);

                run = new Run();

                run.FontSize = TitleFontSize;
                run.FontWeight = FontWeights.Bold;

                run.FontFamily = Fonts.TitleFont;

                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[4] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[6];

                textBlock.Inlines.Add(run);

                table.Children.Add(textBlock);
            }
            else
            {
                run = new Run();

                run.FontSize = TitleFontSize2;
                run.FontWeight = FontWeights.Bold;

                run.FontFamily = Fonts.TitleFont;

                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                // Joins segments from three resources with the start and end years, the same year
                // range as the ChartType 1 branch.
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[8] + " - " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[8] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " " + startDate.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[9] + " " + (startDate.Year + 49).ToString();

                textBlock.Inlines.Add(run);

                table.Children.Add(textBlock);
            }

            // The place name, coordinate texts and legend note follow the shown city. For
            // ChartType 0 and 11 the place name is the plain city name, and other chart types use
            // the alternate label text. This is the same ChartType split used for the font sizes.
            if (!isDelhi)
            {
                placeName = "Ujjain";
                if (ChartType != 0 && ChartType != 11)
                {
                    placeName = "mTtSu";
                }

                // Fixed strings that already carry the leading " : " and a trailing space,
                // inserted as they stand between the label runs.
                latitudeText = " : 23:11 ";
                longitudeText = " : 82:30 ";
                noteText = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchCompareRpt"), ref languageStrings)[1];
            }
            else
            {
                placeName = "Delhi";
                if (ChartType != 0 && ChartType != 11)
                {
                    placeName = "fnYyh";
                }

                latitudeText = " : 28:39 ";
                longitudeText = " : 77:13 ";
                // In the Delhi layout the note is a literal string, not a language resource.
                noteText = "mTtSu esa ioZ ,d fnu ckn";
            }

            // Row 2 holds the place line on the left, over columns 0 to 7, and the marker legend
            // on the right, from column 8.
            table.RowDefinitions.Add(new RowDefinition());

            row += 1;

            textBlock = new TextBlock();

            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            textBlock.Margin = new Thickness(4, 0, 0, 0);

            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);

            Grid.SetColumnSpan(textBlock, 8);

            run = new Run();

            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;

            run.FontFamily = Fonts.LabelFont;

            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

            // Label runs use LabelFont at SmallFontSize2 and coordinate runs use NumberFont at
            // CellFontSize, so this one TextBlock mixes both fonts.
            run.Text = placeName + separatorText + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[7];

            textBlock.Inlines.Add(run);

            run = new Run();

            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;

            run.FontFamily = Fonts.NumberFont;

            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

            run.Text = latitudeText;
            textBlock.Inlines.Add(run);

            run = new Run();

            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;

            run.FontFamily = Fonts.LabelFont;

            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[0] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[8];

            textBlock.Inlines.Add(run);

            run = new Run();

            run.FontSize = CellFontSize;
            run.FontWeight = FontWeights.Bold;

            run.FontFamily = Fonts.NumberFont;

            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

            run.Text = longitudeText;
            textBlock.Inlines.Add(run);

            run = new Run();

            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;

            run.FontFamily = Fonts.LabelFont;

            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[2];

            textBlock.Inlines.Add(run);

            table.Children.Add(textBlock);

            textBlock = new TextBlock();

            textBlock.HorizontalAlignment = HorizontalAlignment.Right;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            // The 4-unit right inset mirrors the 4-unit left inset of the place line.
            textBlock.Margin = new Thickness(0, 0, 4, 0);

            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 8);

            Grid.SetColumnSpan(textBlock, 14);

            run = new Run();

            run.FontSize = (SmallFontSize2 - 3);
            run.FontWeight = FontWeights.Bold;

            run.FontFamily = Fonts.SymbolFont;

            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

            // The legend symbol uses SymbolFont at SmallFontSize2 - 3, the same font and size as
            // the markers in the date cells, and noteText follows it.
            run.Text = "* ";
            textBlock.Inlines.Add(run);

            run = new Run();

            run.FontSize = SmallFontSize2;
            run.FontWeight = FontWeights.Bold;

            run.FontFamily = Fonts.LabelFont;

            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

            run.Text = noteText;

            textBlock.Inlines.Add(run);

            table.Children.Add(textBlock);

            // Row 3 is the header row: column 0 gets its label and columns 1 to 13 get the sign
            // names.
            table.RowDefinitions.Add(new RowDefinition());

            row += 1;

            textBlock = new TextBlock();

            textBlock.FontSize = SmallFontSize2;
            textBlock.FontWeight = FontWeights.Bold;

            textBlock.FontFamily = Fonts.LabelFont;

            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            textBlock.TextWrapping = System.Windows.TextWrapping.Wrap;

            Grid.SetRow(textBlock, row);
            Grid.SetColumn(textBlock, 0);
            // Two segments of one resource joined by a space; TextWrapping lets the label break
            // inside the narrower year column.
            textBlock.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[4] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3];

            table.Children.Add(textBlock);

            for (int headerMonth = 0; headerMonth < 13; headerMonth += 1)
            {
                textBlock = new TextBlock();

                textBlock.FontSize = SmallFontSize2;
                textBlock.FontWeight = FontWeights.Bold;

                textBlock.FontFamily = Fonts.LabelFont;

                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;

                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);

                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, (headerMonth + 1));

                // The index is 9 + headerMonth reduced by 12, so the 13 headers read index 9, 10,
                // 11, 0, 1 up to 8, and then 9 again. The data loop walks the same month sequence,
                // so each header sits over the cell written for that month.
                textBlock.Text = SignNames3[(int)CalculationHelpers.FloorRemainderFloat((9 + headerMonth), 12f)];

                table.Children.Add(textBlock);
            }

            // All 50 year rows are added up front; after the four rows above, they become rows 4
            // to 53.
            int yearCount = 50;

            for (int rowIndex = 0; rowIndex < yearCount; rowIndex += 1)
            {
                table.RowDefinitions.Add(new RowDefinition());
            }

            int tableRows = 0;
            // yearDate starts one year before startDate because each pass calls AddYears(1) first,
            // so the first row shows startDate.Year.
            DateTime yearDate = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);

            DtType yearDt = new DtType();

            // firstDataRow is 3, the header row. The cell pass resets row to it and increments
            // before writing, so both passes land on rows 4 to 53.
            int firstDataRow = row;
            int cellColumn = -1;

            // The first pass writes only the year label into column 0 of each row.
            for (int yearIndex = 0; yearIndex < yearCount; yearIndex += 1)
            {
                yearDate = yearDate.AddYears(1);

                row += 1;

                textBlock = new TextBlock();

                textBlock.FontSize = CellFontSize;

                textBlock.FontFamily = Fonts.NumberFont;

                textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.YearColor);
                Grid.SetRow(textBlock, row);
                Grid.SetColumn(textBlock, 0);

                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.VerticalAlignment = VerticalAlignment.Center;
                textBlock.Text = Convert.ToString(yearDate.Year);

                table.Children.Add(textBlock);
            }

            int monthIndex = 0;
            // Reset to the same starting point as the year pass, so each row's cells are read for
            // the same year as its label.
            yearDate = new DateTime(startDate.Year - 1, startDate.Month, startDate.Day);

            row = firstDataRow;

            Run cellRun = new Run();

            TextBlock pairBlock = new TextBlock();

            string firstKey = "_0_K";
            string secondKey = "_0_S";
            string marker = "";

            int month = (9);

            for (int yearIndex = 0; yearIndex < yearCount; yearIndex += 1)
            {
                // month is reset for each year because the inner loop advances it, so every row
                // starts from the same column key.
                month = 9;
                row += 1;

                // cellColumn holds the last column written in this row. Each cell increments it
                // before placement, so the first date goes to column 1.
                cellColumn = 0;

                yearDate = yearDate.AddYears(1);

                yearDt.Day = yearDate.Day;
                yearDt.Month = yearDate.Month;
                yearDt.Year = yearDate.Year;

                System.Data.DataTable primaryTable, otherTable;

                if (!isDelhi)
                {
                    // Each year is read from both city tables. Only Rows[0] is used, and both
                    // tables have the same month columns. The second table serves only to choose
                    // the markers.
                    primaryTable = DallaRa.DBModule.GetDataTable("Select * from Festival_Kalashtami_Ujjain where year=" + yearDate.Year, "LeoMaster", true);
                    otherTable = DallaRa.DBModule.GetDataTable("Select * from Festival_Kalashtami_Delhi where year=" + yearDate.Year, "LeoMaster", true);
                }
                else
                {
                    otherTable = DallaRa.DBModule.GetDataTable("Select * from Festival_Kalashtami_Ujjain where year=" + yearDate.Year, "LeoMaster", true);
                    primaryTable = DallaRa.DBModule.GetDataTable("Select * from Festival_Kalashtami_Delhi where year=" + yearDate.Year, "LeoMaster", true);
                }

                // A year that either table lacks gets no dates: the first month cell and the month
                // loop below are skipped, and the filler draws "----" in every column.
                tableRows = Math.Min(primaryTable.Rows.Count, otherTable.Rows.Count);
                if (tableRows > 0)
                {
                    // This first cell reads only MonthColumnKeys[9] + "_0" and never a
                    // second-value column, so it shows at most one date.
                    monthIndex = month;
                    firstKey = MonthColumnKeys[monthIndex] + "_0";

                    // A usable value splits on a single space into exactly two parts, a day number
                    // and a month text. An empty cell, including a DBNull, splits into one part
                    // and fails the length check.
                    string[] primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(' ');
                    string[] otherParts = otherTable.Rows[0][firstKey].ToString().Split(' ');

                    // A primary value that is not two-part gives a "----" cell with no comparison.
                    // A two-part primary with a malformed other value gets ComparisonSymbols[1]
                    // without any dates being built.
                    if (primaryParts.Length == 2)
                    {
                        if (otherParts.Length == 2)
                        {
                            // Both dates are built in the row's year, and the + 1 treats
                            // IndexOfMonth as zero-based. Convert.ToInt32 throws on a non-numeric
                            // day, and the DateTime constructor throws on a day that the month
                            // does not have, so such data stops the page build.
                            DateTime primaryDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(primaryParts[1]) + 1), Convert.ToInt32(primaryParts[0]));
                            DateTime otherDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(otherParts[1]) + 1), Convert.ToInt32(otherParts[0]));
                            marker = "";

                            // Example: a shown day 5 against an other day 6 in the same month
                            // makes CompareTo negative, and the cell gets ComparisonSymbols[0].
                            // Equal days leave marker empty, so only the day and month are drawn.
                            if (primaryDate.CompareTo(otherDate) < 0)
                            {
                                marker = ComparisonSymbols[0];
                            }
                            else if (primaryDate.CompareTo(otherDate) > 0)
                            {
                                marker = ComparisonSymbols[1];
                            }
                        }
                        else
                        {
                            marker = ComparisonSymbols[1];
                        }
                        cellColumn += 1;

                        textBlock = new TextBlock();

                        textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;

                        textBlock.Margin = new Thickness(0, 0, 1, 0);

                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.SymbolFont;

                        cellRun.Text = marker;

                        cellRun.FontSize = (SmallFontSize2 - 3);
                        cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                        textBlock.Inlines.Add(cellRun);

                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.NumberFont;

                        // The day keeps a trailing space before the month text, which is drawn
                        // through LookupMonthName rather than as stored.
                        cellRun.Text = primaryParts[0] + " ";

                        cellRun.FontSize = CellFontSize;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                        textBlock.Inlines.Add(cellRun);

                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.MonthFont;

                        cellRun.Text = LookupMonthName(primaryParts[1]);

                        cellRun.FontSize = SmallFontSize2;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                        textBlock.Inlines.Add(cellRun);

                        Grid.SetColumn(textBlock, cellColumn);
                        Grid.SetRow(textBlock, row);

                        table.Children.Add(textBlock);
                    }
                    else
                    {
                        cellColumn += 1;

                        textBlock = new TextBlock();

                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;

                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.NumberFont;

                        cellRun.Text = "----";

                        cellRun.FontSize = CellFontSize;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                        textBlock.Inlines.Add(cellRun);

                        Grid.SetColumn(textBlock, cellColumn);
                        Grid.SetRow(textBlock, row);

                        table.Children.Add(textBlock);
                    }
                }

                // Runs only when both tables returned a row. month becomes 9 + step reduced by 12:
                // steps 1 to 12 give 10, 11, 0, 1 up to 9 and fill columns 2 to 13. Step 13 gives
                // 10 again and the check below breaks out, so the step < 14 bound never ends a
                // full row.
                for (int step = 1; tableRows > 0 && step < 14; step += 1)
                {
                    month = (int)CalculationHelpers.FloorRemainderFloat(month + 1, 12f);

                    monthIndex = month;

                    // Stops at the second arrival at month 10, which can happen only on step 13;
                    // month 10 on step 1 passes because step is not above 10.
                    if ((month == 10) && (step > 10))
                    {
                        break;
                    }

                    // Month 9 is met here only on step 12, its second appearance in the row. Its
                    // keys carry a "1" before the suffix, so the last column reads columns
                    // separate from the first column's MonthColumnKeys[9] + "_0".
                    if (month == 9)
                    {
                        firstKey = MonthColumnKeys[monthIndex] + "1_0";
                        secondKey = MonthColumnKeys[monthIndex] + "1_1";
                    }
                    else
                    {
                        // "_0" holds the first value for a month and "_1" an optional second one;
                        // whether a second one exists is checked only in the primary table.
                        firstKey = MonthColumnKeys[monthIndex] + "_0";
                        secondKey = MonthColumnKeys[monthIndex] + "_1";
                    }

                    string[] primaryParts = primaryTable.Rows[0][firstKey].ToString().Split(' ');
                    string[] otherParts = otherTable.Rows[0][firstKey].ToString().Split(' ');

                    // If the primary value is not two-part, the cell still takes its column and is
                    // shown as "----". The filler after this loop pads the row from the last
                    // written column.
                    if (primaryParts.Length == 2)
                    {
                        // An empty second value in the primary table gives a one-date cell.
                        // Otherwise the cell shows both dates as first/second, each with its own
                        // marker.
                        if (primaryTable.Rows[0][secondKey].ToString() == "")
                        {
                            if (otherParts.Length == 2)
                            {
                                DateTime primaryDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(primaryParts[1]) + 1), Convert.ToInt32(primaryParts[0]));
                                DateTime otherDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(otherParts[1]) + 1), Convert.ToInt32(otherParts[0]));
                                marker = "";

                                if (primaryDate.CompareTo(otherDate) < 0)
                                {
                                    marker = ComparisonSymbols[0];
                                }
                                else if (primaryDate.CompareTo(otherDate) > 0)
                                {
                                    marker = ComparisonSymbols[1];
                                }
                            }
                            else
                            {
                                marker = ComparisonSymbols[1];
                            }

                            cellColumn += 1;

                            textBlock = new TextBlock();

                            textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                            textBlock.VerticalAlignment = VerticalAlignment.Center;

                            textBlock.Margin = new Thickness(0, 0, 1, 0);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.SymbolFont;

                            cellRun.Text = marker;

                            cellRun.FontSize = (SmallFontSize2 - 3);
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            textBlock.Inlines.Add(cellRun);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.NumberFont;

                            cellRun.Text = primaryParts[0] + " ";

                            cellRun.FontSize = CellFontSize;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            textBlock.Inlines.Add(cellRun);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.MonthFont;

                            cellRun.Text = LookupMonthName(primaryParts[1]);

                            cellRun.FontSize = SmallFontSize2;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            textBlock.Inlines.Add(cellRun);

                            Grid.SetColumn(textBlock, cellColumn);
                            Grid.SetRow(textBlock, row);

                            table.Children.Add(textBlock);
                        }
                        else
                        {
                            // The first date's marker is worked out as for a single cell, before
                            // primaryParts and otherParts are replaced by the second values.
                            if (otherParts.Length == 2)
                            {
                                DateTime primaryDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(primaryParts[1]) + 1), Convert.ToInt32(primaryParts[0]));
                                DateTime otherDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(otherParts[1]) + 1), Convert.ToInt32(otherParts[0]));
                                marker = "";

                                if (primaryDate.CompareTo(otherDate) < 0)
                                {
                                    marker = ComparisonSymbols[0];
                                }
                                else if (primaryDate.CompareTo(otherDate) > 0)
                                {
                                    marker = ComparisonSymbols[1];
                                }
                            }
                            else
                            {
                                marker = ComparisonSymbols[1];
                            }
                            cellColumn += 1;

                            // pairBlock holds both dates side by side and is later placed inside a
                            // Viewbox so that the longer text fits one 46 * ScaleX column.
                            pairBlock = new TextBlock();

                            pairBlock.HorizontalAlignment = HorizontalAlignment.Left;
                            pairBlock.VerticalAlignment = VerticalAlignment.Center;

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.SymbolFont;

                            cellRun.Text = marker;

                            cellRun.FontSize = (SmallFontSize2 - 3);
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            pairBlock.Inlines.Add(cellRun);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.NumberFont;

                            // Unlike the single-date cell, no space follows the day here, which
                            // keeps the pair compact.
                            cellRun.Text = primaryParts[0];

                            cellRun.FontSize = CellFontSize;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            pairBlock.Inlines.Add(cellRun);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.MonthFont;

                            cellRun.Text = LookupMonthName(primaryParts[1]);

                            cellRun.FontSize = SmallFontSize2;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            pairBlock.Inlines.Add(cellRun);

                            // From here primaryParts and otherParts hold the second values, and
                            // the other table's second value is compared even when its first was
                            // malformed.
                            primaryParts = primaryTable.Rows[0][secondKey].ToString().Split(' ');
                            otherParts = otherTable.Rows[0][secondKey].ToString().Split(' ');

                            if (otherParts.Length == 2)
                            {
                                DateTime primaryDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(primaryParts[1]) + 1), Convert.ToInt32(primaryParts[0]));
                                DateTime otherDate = new DateTime(Convert.ToInt32(yearDate.Year), (IndexOfMonth(otherParts[1]) + 1), Convert.ToInt32(otherParts[0]));
                                marker = "";

                                if (primaryDate.CompareTo(otherDate) < 0)
                                {
                                    marker = ComparisonSymbols[0];
                                }
                                else if (primaryDate.CompareTo(otherDate) > 0)
                                {
                                    marker = ComparisonSymbols[1];
                                }
                            }
                            else
                            {
                                marker = ComparisonSymbols[1];
                            }

                            // Fill stretches the pair text to the cell in both directions;
                            // ChartType 0 keeps 2 units clear above and below.
                            Viewbox pairBox = new Viewbox();

                            pairBox.Stretch = Stretch.Fill;

                            if (ChartType == 0)
                            {
                                pairBox.Margin = new Thickness(0, 2, 0, 2);
                            }

                            // The outer TextBlock is the Grid child. The Viewbox goes into its
                            // Inlines, which WPF wraps in an InlineUIContainer, so the pair sits
                            // inline at the right edge of the cell.
                            textBlock = new TextBlock();

                            textBlock.HorizontalAlignment = HorizontalAlignment.Right;
                            textBlock.VerticalAlignment = VerticalAlignment.Center;

                            textBlock.Margin = new Thickness(1, 0, 1, 0);

                            textBlock.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.NumberFont;

                            cellRun.Text = "/";

                            cellRun.FontSize = CellFontSize;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            // The slash separates the first date from the second marker inside
                            // pairBlock.
                            pairBlock.Inlines.Add(cellRun);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.SymbolFont;

                            cellRun.Text = marker;

                            cellRun.FontSize = (SmallFontSize2 - 3);
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            pairBlock.Inlines.Add(cellRun);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.NumberFont;

                            cellRun.Text = primaryParts[0];

                            cellRun.FontSize = CellFontSize;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            pairBlock.Inlines.Add(cellRun);

                            cellRun = new Run();
                            cellRun.FontFamily = Fonts.MonthFont;

                            cellRun.Text = LookupMonthName(primaryParts[1]);

                            cellRun.FontSize = SmallFontSize2;
                            cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                            pairBlock.Inlines.Add(cellRun);

                            pairBox.Child = pairBlock;

                            Grid.SetColumn(pairBox, cellColumn);
                            Grid.SetRow(pairBox, row);

                            textBlock.Inlines.Add(pairBox);

                            Grid.SetColumn(textBlock, cellColumn);
                            Grid.SetRow(textBlock, row);

                            table.Children.Add(textBlock);
                        }
                    }
                    else
                    {
                        // A skipped slot still uses up a column, so later months stay under their
                        // headers.
                        cellColumn += 1;

                        textBlock = new TextBlock();

                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;

                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.NumberFont;

                        cellRun.Text = "----";

                        cellRun.FontSize = CellFontSize;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                        textBlock.Inlines.Add(cellRun);

                        Grid.SetColumn(textBlock, cellColumn);
                        Grid.SetRow(textBlock, row);

                        table.Children.Add(textBlock);
                    }
                }

                // With both tables present, the first cell plus 12 loop steps bring cellColumn to
                // 13, so this block does nothing. It runs only for a year without rows, starting
                // from column 1.
                if (cellColumn + 1 < 14)
                {
                    for (int emptyColumn = (cellColumn + 1); emptyColumn < 14; emptyColumn += 1)
                    {
                        textBlock = new TextBlock();

                        textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                        textBlock.VerticalAlignment = VerticalAlignment.Center;

                        cellRun = new Run();
                        cellRun.FontFamily = Fonts.NumberFont;

                        cellRun.Text = "----";

                        cellRun.FontSize = CellFontSize;
                        cellRun.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);

                        textBlock.Inlines.Add(cellRun);

                        Grid.SetColumn(textBlock, emptyColumn);
                        Grid.SetRow(textBlock, row);

                        table.Children.Add(textBlock);
                    }
                }
            }

            // Solid lines under row 2 and row 3 separate the place line from the header and the
            // header from the data.
            Border rule = new Border();

            rule.BorderThickness = new Thickness(0, 0, 0, 1);

            rule.CornerRadius = new CornerRadius(BorderRadius);

            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);

            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(rule, 2);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 14);

            table.Children.Add(rule);

            rule = new Border();

            rule.BorderThickness = new Thickness(0, 0, 0, 1);

            rule.CornerRadius = new CornerRadius(BorderRadius);

            rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);

            rule.HorizontalAlignment = HorizontalAlignment.Stretch;
            rule.VerticalAlignment = VerticalAlignment.Bottom;

            Grid.SetRow(rule, 3);
            Grid.SetColumn(rule, 0);
            Grid.SetColumnSpan(rule, 14);

            table.Children.Add(rule);

            // After the cell pass row is 53, so row / 5 is 10 and band runs from 1 to 9, drawing a
            // light line under rows 8, 13, up to 48, which is after every fifth year. The last
            // five years, rows 49 to 53, get no light line. Their bottom edge comes from the
            // frame, or from the rule under row when DrawOuterBorder is false.
            for (int band = 1; band < (row / 5); band += 1)
            {
                rule = new Border();

                rule.BorderThickness = new Thickness(0, 0, 0, 0.5);

                rule.CornerRadius = new CornerRadius(BorderRadius);

                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.LightLineColor);

                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;

                Grid.SetRow(rule, ((band * 5) + 3));
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 14);

                table.Children.Add(rule);
            }

            // Column 0 gets a full-weight line on its right edge from the header row down, setting
            // the year labels apart from the month cells.
            foreach (int col in new int[] { 0 })
            {
                rule = new Border();

                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);

                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(rule, 3);
                Grid.SetColumn(rule, col);
                Grid.SetRowSpan(rule, (row + 1));

                table.Children.Add(rule);
            }

            // Columns 1 to 12 get thinner lines on their right edges; column 13's right edge comes
            // only from the border block or the frame below.
            foreach (int col in new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 })
            {
                rule = new Border();

                rule.BorderThickness = new Thickness(0.5, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);

                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(rule, 3);
                Grid.SetColumn(rule, col);
                Grid.SetRowSpan(rule, row);

                table.Children.Add(rule);
            }

            // Without the outer frame, the outside edges are drawn as separate rules: right of
            // column 13, left of column 0, and under the last data row. The top stays open.
            if (!DrawOuterBorder)
            {
                rule = new Border();

                rule.BorderThickness = new Thickness(1, 0, 0, 0);
                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);

                rule.HorizontalAlignment = HorizontalAlignment.Right;
                rule.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(rule, 3);
                Grid.SetColumn(rule, 13);
                Grid.SetRowSpan(rule, (row + 1));

                table.Children.Add(rule);

                rule = new Border();

                rule.BorderThickness = new Thickness(1, 0, 0, 0);

                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                rule.HorizontalAlignment = HorizontalAlignment.Left;

                rule.VerticalAlignment = VerticalAlignment.Stretch;

                Grid.SetRow(rule, 3);
                Grid.SetColumn(rule, 0);
                Grid.SetRowSpan(rule, (row + 1));

                table.Children.Add(rule);

                rule = new Border();

                rule.BorderThickness = new Thickness(0, 0, 0, 1);

                rule.CornerRadius = new CornerRadius(BorderRadius);

                rule.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);

                rule.HorizontalAlignment = HorizontalAlignment.Stretch;
                rule.VerticalAlignment = VerticalAlignment.Bottom;

                Grid.SetRow(rule, row);
                Grid.SetColumn(rule, 0);
                Grid.SetColumnSpan(rule, 14);

                table.Children.Add(rule);
            }

            // A Border whose thickness is never set draws no edge, so when DrawOuterBorder is
            // false the frame only wraps the table.
            Border frame = new Border();

            if (DrawOuterBorder)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);

                frame.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            int columnTotal = 14;

            // Called after every cell and rule exists, with the table passed by reference and the
            // final row index as the last argument.
            AddRangeRowRules(ref table, 2, (columnTotal + 1), row);
            AddVerticalRulesAt(ref table, 1, new int[] { 0, 2, 4 }, row);

            // The nesting runs table, frame, viewbox, container. Only the container is added to
            // Page, so nothing built above appears until this last step.
            frame.Child = table;

            viewbox.Child = frame;

            container.Children.Add(viewbox);

            Page.Children.Add(container);
        }
    }
}

/*
 * Builds one printable page: a 14-column table that lists fifty consecutive years, one per row,
 * with one date cell per month column. The dates come from two per-city festival tables, and each
 * cell is marked by whether the selected city's date is earlier or later than the other city's.
 * The method first sizes fonts and margins from the page scale. It then writes a two-row title, a
 * row of city details with a legend, and a header row of month labels. It fills the year column,
 * then walks the same rows a second time to fill the date cells. Borders and rules are added after
 * all cells, and the table is wrapped in a border, a filling Viewbox and an outer grid that is
 * appended to Page.Children.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Drawing;
using System.Windows.Media;
using System.Data.SQLite;
using System.Windows.Controls;
using System.Windows.Documents;
using System.IO.Packaging;
using System.Windows.Controls.Primitives;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Markup;
using System.Printing;
using DallaRa;
using System.Diagnostics.SymbolStore;
using Brushes = System.Windows.Media.Brushes;
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Parameter mapping for the outer margin: PageHeadderControl becomes the left margin
        /// through ScaleMarginX, and PageFooterControlc becomes the top through ScaleMarginY.
        /// PageHeadderControlc is used unscaled as the right margin, and PageLeftMarginControlc
        /// unscaled as the bottom. Both w and h, multiplied by WidthScale and HeightScale, size the
        /// inner table and the outer grid alike.
        /// </summary>
        void BuildCalendarGrid4(double PageHeadderControl, double PageHeadderControlc, double PageFooterControlc,
            double PageLeftMarginControlc, double w, double h)
        {
            bool bhd;
            // The flag is true only for an exact, case-sensitive match of "Delhi". It chooses the
            // symbol order, which table feeds which variable, and the city strings printed in row
            // 2.
            if(GlobalFunction.MaleSet.City == "Delhi") bhd = true; else bhd = false;
            // Swapping the pair keeps each symbol tied to one table. In both orders "*" ends up
            // marking a Delhi-table date that is earlier than the Ujjain-table date, and "+" marks
            // the reverse. The check: with bhd the selected table is Delhi, and earlier gives [0]
            // = "*". Without bhd the selected table is Ujjain, and later gives [1] = "*".
            if (bhd) ComparisonSymbols = new string[] { "*", "+" };
            else ComparisonSymbols = new string[] { "+", "*" };
            double PageHeadderControl1 = PageHeadderControl;
            double PageFooterControlc1 = PageHeadderControlc;
            double PageLeftMarginControlc1 = PageLeftMarginControlc;
            // StartPage, the BaseOffset reset and ApplyPageSize are called before ScaleMarginX,
            // ScaleMarginY, ScaleX and ScaleY are read below, so this order must be kept.
            StartPage();
            BaseOffset = 0;
            ApplyPageSize(w, h);
            double Page_Headder = ScaleMarginX(PageHeadderControl1);
            double PageLeftMargin = ScaleMarginY(PageFooterControlc);
            // Font sizes scale by ScaleX capped at ScaleY, so text stops growing past
            // that limit. Results truncate to int, e.g. (12 + 1) × 1.5 = 19.5 gives 19.
            double myMinCurr = ScaleX;
            if (ScaleX > ScaleY) myMinCurr = ScaleY;
            // ChartType 0 and 11 take the second branch, which starts from HeaderFontBase,
            // HeaderFontBase2 and ValueBaseSize. Every other type starts from BaseSize and
            // TitleFontBase. Example for the first branch with BaseSize 10, Padding 1 and factor
            // 1.2: SmallFontSize2 = (int)(11 × 1.2) = 13 and CellFontSize = (int)(8 × 1.2) = 9.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * myMinCurr);
                TitleFontSize = (int)((TitleFontBase + Padding) * myMinCurr);
                TitleFontSize2 = (int)((BaseSize - 1) * myMinCurr);
                CellFontSize = (int)((BaseSize - 3 + Padding) * myMinCurr);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * myMinCurr);
                TitleFontSize = (int)((HeaderFontBase - 1) * myMinCurr);
                TitleFontSize2 = (int)((HeaderFontBase2 - 1) * myMinCurr);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding) * myMinCurr);
            }
            Panchang P = new Panchang();
            DtType BirthDate = default(DtType);
            // Only the year of StartYear is used: BirthDate is January 1 of that year. The int
            // cast truncates a fractional StartYear, and a year outside 1–9999 makes the DateTime
            // constructor throw. For StartYear 2000 the title and the rows cover 2000 to 2049.
            DateTime bd = new DateTime((int)StartYear, 1, 1);
            BirthDate.Day = bd.Day;
            BirthDate.Month = bd.Month;
            BirthDate.Year = bd.Year;
            System.Windows.Controls.Grid gridTB = new System.Windows.Controls.Grid();
            // The table and the outer grid get the same scaled size. The Viewbox below then
            // stretches the table's fixed column widths to the area it is given.
            gridTB.Width = w * WidthScale;
            gridTB.Height = h * HeightScale;
            // Column 0 holds the year at 42 units and columns 1–13 hold months at 46 units each.
            // That is 42 + 13 × 46 = 640 units, e.g. 960 at ScaleX 1.5.
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(42 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });
            gridTB.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(46 * ScaleX) });

            TextBlock text_block;
            // gridrow starts at -1 and is incremented once per row added, so after each increment
            // it is the index of the newest row. After the two title rows it is 1.
            int gridrow = -1;
            // The outer grid has a single cell. It carries the page margins and holds the Viewbox
            // that holds the whole table.
            Grid grid_footer = new Grid();
            grid_footer.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            grid_footer.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox VB_footer = new Viewbox();
            grid_footer.Margin = new Thickness(Page_Headder, PageLeftMargin, PageFooterControlc1, PageLeftMarginControlc1);
            grid_footer.Width = w * WidthScale;
            grid_footer.Height = h * HeightScale;
            grid_footer.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(VB_footer, 0);
            Grid.SetColumn(VB_footer, 0);
            VB_footer.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales the finished table non-uniformly to fill the space the outer
            // grid gives it. The 640-unit column layout and all rows are therefore stretched or
            // squeezed to the page area rather than clipped.
            VB_footer.Stretch = System.Windows.Media.Stretch.Fill;
            gridTB.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gridrow++;
            gridTB.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gridrow++;
            text_block = new TextBlock();
            text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text_block.Margin = new System.Windows.Thickness(HeaderMarginLeft, 0, HeaderMarginRight, 0);

            // The title sits in row gridrow - 1, which is row 0, and spans both title rows and all
            // 14 columns.
            Grid.SetRow(text_block, (gridrow - 1));
            Grid.SetRowSpan(text_block, 2);
            Grid.SetColumn(text_block, 0);
            Grid.SetColumnSpan(text_block, 14);

            Run run_block = new Run();
            // ChartType 1 builds the title from separate runs so that the two years use NumberFont
            // at TitleFontSize - 3 while the words use HeadingFont at TitleFontSize. Every other
            // type puts the whole title in one run at TitleFontSize2.
            if (ChartType == 1)
            {
                run_block = new Run();
                run_block.FontSize = TitleFontSize;
                run_block.FontWeight = FontWeights.Bold;
                run_block.FontFamily = Fonts.HeadingFont;
                run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Each run picks an element by fixed position from the value SplitResourceText
                // returns for a resource key. Changing the order of that resource text therefore
                // changes which words appear here.
                run_block.Text = Convert.ToString(ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[9]);
                text_block.Inlines.Add(run_block);

                run_block = new Run();
                run_block.FontSize = TitleFontSize;
                run_block.FontWeight = FontWeights.Bold;
                run_block.FontFamily = Fonts.HeadingFont;
                run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run_block.Text = " " + Separator + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                text_block.Inlines.Add(run_block);

                run_block = new Run();
                run_block.FontSize = (TitleFontSize - 3);
                run_block.FontWeight = FontWeights.Bold;
                run_block.FontFamily = Fonts.NumberFont;
                run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run_block.Text = Convert.ToString(BirthDate.Year) + " ";
                text_block.Inlines.Add(run_block);

                run_block = new Run();
                run_block.FontSize = TitleFontSize;
                run_block.FontWeight = FontWeights.Bold;
                run_block.FontFamily = Fonts.HeadingFont;
                run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run_block.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                text_block.Inlines.Add(run_block);

                run_block = new Run();
                run_block.FontSize = (TitleFontSize - 3);
                run_block.FontWeight = FontWeights.Bold;
                run_block.FontFamily = Fonts.NumberFont;
                run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // The end year is StartYear + 49, which matches the last of the fifty data rows.
                // Example: 2000 gives 2049.
                run_block.Text = Convert.ToString(BirthDate.Year + 49) + " ";
                text_block.Inlines.Add(run_block);

                run_block = new Run();
                run_block.FontSize = TitleFontSize;
                run_block.FontWeight = FontWeights.Bold;
                run_block.FontFamily = Fonts.HeadingFont;
                run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                run_block.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " +
                    ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                text_block.Inlines.Add(run_block);
                gridTB.Children.Add(text_block);
            }
            else
            {
                run_block = new Run();
                run_block.FontSize = TitleFontSize2;
                run_block.FontWeight = FontWeights.Bold;
                run_block.FontFamily = Fonts.HeadingFont;
                run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Same pieces as the multi-run title plus two elements from another resource key,
                // joined with fixed spaces and a " - " into one run.
                run_block.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[9] + " - " +
                    ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3]
                    + " " + Convert.ToString(BirthDate.Year) + " " + ChartData.SplitResourceText(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9]
                    + " " + Convert.ToString(BirthDate.Year + 49);
                text_block.Inlines.Add(run_block);
                gridTB.Children.Add(text_block);
            }
            string stateName = "";
            string sunriseTime = "";
            string sunsetTime = "";
            string chai_label = "";
            // When the city is not "Delhi", the Ujjain-side strings are used and chai_label comes
            // from a resource. For "Delhi" the label is a literal. ChartType values other than 0
            // and 11 replace the city name with another literal. The values in sunriseTime and
            // sunsetTime are fixed per city and are printed exactly as given.
            if (!bhd)
            {
                stateName = "Ujjain";
                if (ChartType != 0 && ChartType != 11) stateName = "mTtSu";
                sunriseTime = " : 23:11 ";
                sunsetTime = " : 82:30 ";
                chai_label = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else
            {
                stateName = "Delhi";
                if (ChartType != 0 && ChartType != 11) stateName = "fnYyh";
                sunriseTime = " : 28:39 ";
                sunsetTime = " : 77:13 ";
                chai_label = "mTtSu esa ioZ ,d fnu ckn";
            }
            // Row 2 carries the city details on the left, spanning columns 0–7, and the legend on
            // the right, starting at column 8.
            gridTB.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gridrow++;
            text_block = new TextBlock();
            text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text_block.Margin = new System.Windows.Thickness(4, 0, 0, 0);
            Grid.SetRow(text_block, gridrow);
            Grid.SetColumn(text_block, 0);
            Grid.SetColumnSpan(text_block, 8);

            run_block = new Run();
            run_block.FontSize = SmallFontSize2;
            run_block.FontWeight = FontWeights.Bold;
            run_block.FontFamily = Fonts.LabelFont;
            run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // Runs alternate label (LabelFont, SmallFontSize2) and value (NumberFont,
            // CellFontSize). The values keep the spaces and colon from their literals, so no
            // separators are added between runs.
            run_block.Text = stateName + separatorText + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            text_block.Inlines.Add(run_block);

            run_block = new Run();
            run_block.FontSize = CellFontSize;
            run_block.FontWeight = FontWeights.Bold;
            run_block.FontFamily = Fonts.NumberFont;
            run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run_block.Text = sunriseTime;
            text_block.Inlines.Add(run_block);

            run_block = new Run();
            run_block.FontSize = SmallFontSize2;
            run_block.FontWeight = FontWeights.Bold;
            run_block.FontFamily = Fonts.LabelFont;
            run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run_block.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            text_block.Inlines.Add(run_block);

            run_block = new Run();
            run_block.FontSize = CellFontSize;
            run_block.FontWeight = FontWeights.Bold;
            run_block.FontFamily = Fonts.NumberFont;
            run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run_block.Text = sunsetTime;
            text_block.Inlines.Add(run_block);

            run_block = new Run();
            run_block.FontSize = SmallFontSize2;
            run_block.FontWeight = FontWeights.Bold;
            run_block.FontFamily = Fonts.LabelFont;
            run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run_block.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            text_block.Inlines.Add(run_block);
            gridTB.Children.Add(text_block);

            // The legend always shows "*" whatever the city. That is the symbol both
            // ComparisonSymbols orders give to a Delhi-table date earlier than the Ujjain-table
            // date.
            text_block = new TextBlock();
            text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text_block.Margin = new System.Windows.Thickness(0, 0, 4, 0);
            Grid.SetRow(text_block, gridrow);
            Grid.SetColumn(text_block, 8);
            Grid.SetColumnSpan(text_block, 14);

            run_block = new Run();
            run_block.FontSize = (SmallFontSize2 - 3);
            run_block.FontWeight = FontWeights.Bold;
            run_block.FontFamily = Fonts.SymbolFont;
            run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run_block.Text = "* ";
            text_block.Inlines.Add(run_block);

            run_block = new Run();
            run_block.FontSize = SmallFontSize2;
            run_block.FontWeight = FontWeights.Bold;
            run_block.FontFamily = Fonts.LabelFont;
            run_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            run_block.Text = chai_label;
            text_block.Inlines.Add(run_block);
            gridTB.Children.Add(text_block);

            // Row 3 is the column header: column 0 gets a resource caption and columns 1–13 get
            // month labels.
            gridTB.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            gridrow++;
            text_block = new TextBlock();
            text_block.FontSize = SmallFontSize2;
            text_block.FontWeight = FontWeights.Bold;
            text_block.FontFamily = Fonts.LabelFont;
            text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            text_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            text_block.TextWrapping = TextWrapping.Wrap;
            // The row is set with the literal 3, which equals gridrow at this point. Adding rows
            // above this one would need this value and the other literal row numbers below (2, 3,
            // the +4 in the group lines) changed with it.
            Grid.SetRow(text_block, 3);
            Grid.SetColumn(text_block, 0);
            text_block.Text = ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + ChartData.SplitResourceText(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            gridTB.Children.Add(text_block);
            for (int pageRow = 0; pageRow < 13; pageRow++)
            {
                text_block = new TextBlock();
                text_block.FontSize = SmallFontSize2;
                text_block.FontWeight = FontWeights.Bold;
                text_block.FontFamily = Fonts.LabelFont;
                text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text_block.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);

                Grid.SetRow(text_block, gridrow);
                Grid.SetColumn(text_block, (pageRow + 1));
                // Labels start at SignNames3 index 9 and wrap modulo 12. Column 1 gets 9, column 4
                // gets 0, and column 13 gets 21 % 12 = 9 again, so the first label repeats at the
                // end. The data loop follows the same index sequence.
                text_block.Text = SignNames3[((9 + pageRow) % 12)];
                gridTB.Children.Add(text_block);
            }
            // Rows4 fixes the page at fifty years. Rows 4–53 hold them, giving 54 rows in all.
            int Rows4 = 50;

            for (int i4 = 0; i4 < Rows4; i4++)
            {
                gridTB.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }
            int totRows = 0;
            // dt1 starts one year before StartYear because each pass adds a year before using it.
            // The first row shows StartYear and the last StartYear + 49.
            DateTime dt1 = new DateTime(BirthDate.Year - 1, BirthDate.Month, BirthDate.Day);
            DtType dt = default(DtType);
            int i = 0;
            // cyclerowcs keeps the header row index, 3, so the data pass can walk the same fifty
            // rows again after the year pass has moved gridrow to 53.
            int cyclerowcs = gridrow;
            for (int pageRow = 0; pageRow < Rows4; pageRow++)
            {
                dt1 = dt1.AddYears(1);
                gridrow++;
                text_block = new TextBlock();
                text_block.FontSize = CellFontSize;
                text_block.FontFamily = Fonts.NumberFont;
                // Year cells use DegreeColor, while date cells use TextColor.
                text_block.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                Grid.SetRow(text_block, gridrow);
                Grid.SetColumn(text_block, 0);
                text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                text_block.Text = dt1.Year + "";
                gridTB.Children.Add(text_block);
            }
            int monthCount = 0;
            // Resetting dt1 and gridrow to the same starting values as the year pass lines each
            // data row up with the year printed in its column 0.
            dt1 = new DateTime(BirthDate.Year - 1, BirthDate.Month, BirthDate.Day);
            gridrow = cyclerowcs;

            Run run_block1 = new Run();

            TextBlock text_block2 = new TextBlock();

            // fs and strCollSec name the DataTable columns read for the first and second date of a
            // month. Their initial values are replaced before any read.
            string fs = "_0_K";

            string strCollSec = "_0_S";

            string fs1 = string.Empty;
            // mCntr is the index into MonthColumnNames for the current column. It restarts at 9
            // for every year.
            int mCntr = 9;
            for (int pageRow = 0; pageRow < Rows4; pageRow++)
            {
                mCntr = 9;
                gridrow++;
                monthCount = 0;
                // Adding a year to a January 1 date never moves the day, so dt1.Year is the row's
                // year. It is used for the queries and for every date built in the row.
                dt1 = dt1.AddYears(1);
                dt.Day = dt1.Day;
                dt.Month = dt1.Month;
                dt.Year = dt1.Year;
                DataTable dtShivratriName = default(DataTable);
                DataTable dtDelhi = default(DataTable);
                // dtShivratriName always holds the selected city's dates and dtDelhi the other
                // city's, whatever the names say. Only Rows[0] is read, and a year that either
                // table lacks gets no dates.
                if (!bhd)
                {
                    // The year is an int appended to the SQL text. Each of the fifty rows runs two
                    // queries against LeoMaster.
                    dtShivratriName = DBModule.GetDataTable("Select * from Festival_Durgashtami_Ujjain where year="
                        + dt1.Year, "LeoMaster", true);
                    dtDelhi = DBModule.GetDataTable("Select * from Festival_Durgashtami_Delhi where year="
                        + dt1.Year, "LeoMaster", true);
                }
                else
                {
                    dtDelhi = DBModule.GetDataTable("Select * from Festival_Durgashtami_Ujjain where year="
                        + dt1.Year, "LeoMaster", true);
                    dtShivratriName = DBModule.GetDataTable("Select * from Festival_Durgashtami_Delhi where year="
                        + dt1.Year, "LeoMaster", true);
                }
                // totRows is the smaller of the two row counts. A year missing from either table
                // skips both the first cell and the month loop and leaves monthCount at 0, so the
                // padding loop fills columns 1–13 with dashes.
                totRows = Math.Min(dtShivratriName.Rows.Count, dtDelhi.Rows.Count);
                if (totRows > 0)
                {
                    // Column 1 reads MonthColumnNames[9] with suffix "_0" and never looks at a
                    // second-date column. Column 13, which comes back to index 9, reads the "1_0"
                    // and "1_1" columns instead.
                    i = mCntr;
                    fs = MonthColumnNames[i] + "_0";
                    // Each value is expected as a day token and a month token separated by one
                    // space. An empty value splits into one element and so fails the length test.
                    // Both tables must contain the named column, because indexing a DataRow by a
                    // missing column name throws.
                    string[] cqk = dtShivratriName.Rows[0][fs].ToString().Split(' ');
                    string[] cql = dtDelhi.Rows[0][fs].ToString().Split(' ');
                    DateTime sd, ed;
                    if (cqk.Length == 2)
                    {
                        if (cql.Length == 2)
                        {
                            // Both dates are built in the row's year from the day number and
                            // IndexOfMonth(...) + 1. A day that does not fit the month makes the
                            // DateTime constructor throw, and Convert.ToInt32 throws on a
                            // non-numeric day.
                            sd = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cqk[1]) + 1, Convert.ToInt32(cqk[0]));
                            ed = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cql[1]) + 1, Convert.ToInt32(cql[0]));
                            string gagb = "";
                            // An earlier selected-city date gives ComparisonSymbols[0], a later
                            // one gives [1], and equal dates leave the symbol empty. Example with
                            // bhd true: a Delhi date of 5 October against an Ujjain date of 6
                            // October gives "*".
                            if (sd.CompareTo(ed) < 0)
                            {
                                gagb = ComparisonSymbols[0];
                            }
                            else if (sd.CompareTo(ed) > 0)
                            {
                                gagb = ComparisonSymbols[1];
                            }
                            fs1 = gagb;
                        }
                        else
                        {
                            // When only the selected city has a date in day-month form, the cell
                            // gets ComparisonSymbols[1], the same symbol as a later date.
                            fs1 = ComparisonSymbols[1];
                        }
                        // monthCount is incremented before SetColumn, so this first cell lands in
                        // column 1 and later cells follow in order.
                        monthCount++;
                        text_block = new TextBlock();
                        text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        text_block.Margin = new System.Windows.Thickness(0, 0, 1, 0);

                        // A single-date cell is right aligned and made of three runs: the symbol
                        // in SymbolFont at SmallFontSize2 - 3, the day plus a space in NumberFont,
                        // and LookupMonthName's text in MonthFont. Only the selected city's date
                        // is printed; the other city's date only decides the symbol.
                        run_block1 = new Run();
                        run_block1.FontFamily = Fonts.SymbolFont;
                        run_block1.Text = fs1;
                        run_block1.FontSize = (SmallFontSize2-3);
                        run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text_block.Inlines.Add(run_block1);

                        run_block1 = new Run();
                        run_block1.FontFamily = Fonts.NumberFont;
                        run_block1.Text = cqk[0] + " ";
                        run_block1.FontSize = CellFontSize;
                        run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text_block.Inlines.Add(run_block1);

                        run_block1 = new Run();
                        run_block1.FontFamily = Fonts.MonthFont;
                        run_block1.Text = LookupMonthName(cqk[1]);
                        run_block1.FontSize = SmallFontSize2;
                        run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text_block.Inlines.Add(run_block1);

                        Grid.SetColumn(text_block, monthCount);
                        Grid.SetRow(text_block, gridrow);
                        gridTB.Children.Add(text_block);
                    }
                    else
                    {
                        // A selected-city value not in day-month form prints "----" here, whatever
                        // the other table holds.
                        monthCount++;
                        text_block = new TextBlock();
                        text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        run_block1 = new Run();
                        run_block1.FontFamily = Fonts.NumberFont;
                        run_block1.Text = "----";
                        run_block1.FontSize = CellFontSize;
                        run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text_block.Inlines.Add(run_block1);

                        Grid.SetColumn(text_block, monthCount);
                        Grid.SetRow(text_block, gridrow);
                        gridTB.Children.Add(text_block);
                    }
                }
                for (int pageCol = 1; totRows > 0 && pageCol < 14; pageCol++)
                {
                    // Taking the remainder by 12, the index runs 10, 11, 0, 1, …, 9 for pageCol
                    // 1–12. Together with the first cell, that gives one cell for each of the 13
                    // columns.
                    mCntr = (int)CalculationHelpers.FloorRemainderFloat(mCntr + 1, 12f);
                    i = mCntr;
                    // At pageCol 13 the index is 10 again, so the loop stops. The pageCol > 10
                    // test lets the same index pass at pageCol 1.
                    if ((mCntr == 10) && (pageCol > 10)) break;
                    else if (mCntr == 9)
                    {
                        // Index 9 is reached here only at pageCol 12, that is column 13. Its "1"
                        // suffix reads different columns from the "_0" column used for column 1,
                        // so the two ends of the row show different data.
                        fs = MonthColumnNames[i] + "1_0";
                        strCollSec = MonthColumnNames[i] + "1_1";
                    }
                    else
                    {
                        fs = MonthColumnNames[i] + "_0";
                        strCollSec = MonthColumnNames[i] + "_1";
                    }
                    // Rows[0] is the only row read from each table, so extra rows for the same
                    // year are ignored.
                    string[] cqk = dtShivratriName.Rows[0][fs].ToString().Split(' ');
                    string[] cql = dtDelhi.Rows[0][fs].ToString().Split(' ');
                    if (cqk.Length == 2)
                    {
                        // An empty second-date value for the selected city means a single date in
                        // this month; any other value switches to a two-date cell. Only the
                        // selected city's second column decides which layout is used.
                        if (dtShivratriName.Rows[0][strCollSec].ToString() == "")
                        {
                            if (cql.Length == 2)
                            {
                                DateTime sd = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cqk[1]) + 1, Convert.ToInt32(cqk[0]));
                                DateTime ed = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cql[1]) + 1, Convert.ToInt32(cql[0]));
                                string gagb = "";
                                if (sd.CompareTo(ed) < 0)
                                {
                                    gagb = ComparisonSymbols[0];
                                }
                                else if (sd.CompareTo(ed) > 0)
                                {
                                    gagb = ComparisonSymbols[1];
                                }
                                fs1 = gagb;
                            }
                            else
                            {
                                fs1 = ComparisonSymbols[1];
                            }
                            monthCount++;
                            text_block = new TextBlock();
                            text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            text_block.Margin = new System.Windows.Thickness(0, 0, 1, 0);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.SymbolFont;
                            run_block1.Text = fs1;
                            run_block1.FontSize = (SmallFontSize2 - 3);
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block.Inlines.Add(run_block1);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.NumberFont;
                            run_block1.Text = cqk[0] + " ";
                            run_block1.FontSize = CellFontSize;
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block.Inlines.Add(run_block1);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.MonthFont;
                            run_block1.Text = LookupMonthName(cqk[1]);
                            run_block1.FontSize = SmallFontSize2;
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block.Inlines.Add(run_block1);

                            Grid.SetColumn(text_block, monthCount);
                            Grid.SetRow(text_block, gridrow);
                            gridTB.Children.Add(text_block);
                        }
                        else
                        {
                            // A non-empty second value for the selected city must split into a day
                            // and a month, because cqn[0] and cqn[1] are read directly.
                            string[] cqn = dtShivratriName.Rows[0][strCollSec].ToString().Split(' ');
                            string[] cqo = dtDelhi.Rows[0][strCollSec].ToString().Split(' ');
                            // If the other city's second value is not in day-month form, the
                            // second date is marked ComparisonSymbols[1].
                            if (cqo.Length == 2)
                            {
                                DateTime sd = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cqn[1]) + 1, Convert.ToInt32(cqn[0]));
                                DateTime ed = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cqo[1]) + 1, Convert.ToInt32(cqo[0]));
                                string gagb = "";
                                if (sd.CompareTo(ed) < 0)
                                {
                                    gagb = ComparisonSymbols[0];
                                }
                                else if (sd.CompareTo(ed) > 0)
                                {
                                    gagb = ComparisonSymbols[1];
                                }
                                fs1 = gagb;
                            }
                            else
                            {
                                fs1 = ComparisonSymbols[1];
                            }
                            monthCount++;
                            // text_block2 holds the whole two-date text. It shows the
                            // second-column date first, then "/", then the first-column date, each
                            // with its own symbol. Unlike single-date cells, no space follows the
                            // day numbers.
                            text_block2 = new TextBlock();
                            text_block2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            text_block2.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.SymbolFont;
                            run_block1.Text = fs1;
                            run_block1.FontSize = (SmallFontSize2 - 3);
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block2.Inlines.Add(run_block1);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.NumberFont;
                            run_block1.Text = cqn[0];
                            run_block1.FontSize = CellFontSize;
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block2.Inlines.Add(run_block1);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.MonthFont;
                            run_block1.Text = LookupMonthName(cqn[1]);
                            run_block1.FontSize = SmallFontSize2;
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block2.Inlines.Add(run_block1);

                            // fs1 is worked out again from the first-column dates, so each half of
                            // the cell carries the comparison for its own pair of dates.
                            cqk = dtShivratriName.Rows[0][fs].ToString().Split(' ');
                            cql = dtDelhi.Rows[0][fs].ToString().Split(' ');
                            if (cql.Length == 2)
                            {
                                DateTime sd = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cqk[1]) + 1, Convert.ToInt32(cqk[0]));
                                DateTime ed = new DateTime(Convert.ToInt32(dt1.Year), IndexOfMonth(cql[1]) + 1, Convert.ToInt32(cql[0]));
                                string gagb = "";
                                if (sd.CompareTo(ed) < 0)
                                {
                                    gagb = ComparisonSymbols[0];
                                }
                                else if (sd.CompareTo(ed) > 0)
                                {
                                    gagb = ComparisonSymbols[1];
                                }
                                fs1 = gagb;
                            }
                            else
                            {
                                fs1 = ComparisonSymbols[1];
                            }
                            // The Viewbox with Stretch.Fill scales the two-date text to the size
                            // its container gives it. ChartType 0 adds 2 units above and below it.
                            Viewbox VB = new Viewbox();
                            VB.Stretch = Stretch.Fill;
                            if (ChartType == 0) VB.Margin = new System.Windows.Thickness(0, 2, 0, 2);

                            text_block = new TextBlock();
                            text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            text_block.Margin = new System.Windows.Thickness(1, 0, 1, 0);
                            text_block.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.NumberFont;
                            run_block1.Text = "/";
                            run_block1.FontSize = CellFontSize;
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block2.Inlines.Add(run_block1);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.SymbolFont;
                            run_block1.Text = fs1;
                            run_block1.FontSize = (SmallFontSize2 - 3);
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block2.Inlines.Add(run_block1);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.NumberFont;
                            run_block1.Text = cqk[0];
                            run_block1.FontSize = CellFontSize;
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block2.Inlines.Add(run_block1);

                            run_block1 = new Run();
                            run_block1.FontFamily = Fonts.MonthFont;
                            run_block1.Text = LookupMonthName(cqk[1]);
                            run_block1.FontSize = SmallFontSize2;
                            run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            text_block2.Inlines.Add(run_block1);

                            VB.Child = text_block2;
                            Grid.SetColumn(VB, monthCount);
                            Grid.SetRow(VB, gridrow);

                            // Adding a UIElement to Inlines hosts it in an InlineUIContainer
                            // inside text_block. text_block is the element actually placed in the
                            // grid cell.
                            text_block.Inlines.Add(VB);

                            Grid.SetColumn(text_block, monthCount);
                            Grid.SetRow(text_block, gridrow);
                            gridTB.Children.Add(text_block);
                        }
                    }
                    else
                    {
                        // A selected-city value not in day-month form prints "----" for this
                        // column.
                        monthCount++;
                        text_block = new TextBlock();
                        text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        run_block1 = new Run();
                        run_block1.FontFamily = Fonts.NumberFont;
                        run_block1.Text = "----";
                        run_block1.FontSize = CellFontSize;
                        run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        text_block.Inlines.Add(run_block1);

                        Grid.SetColumn(text_block, monthCount);
                        Grid.SetRow(text_block, gridrow);
                        gridTB.Children.Add(text_block);
                    }
                }
                // Fills any columns after monthCount with "----": all 13 when the year is missing
                // from either table, and none when the month loop ran to its break.
                for (int pagecol1 = monthCount + 1; pagecol1 < 14; pagecol1++)
                {
                    text_block = new TextBlock();
                    text_block.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    text_block.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                    run_block1 = new Run();
                    run_block1.FontFamily = Fonts.NumberFont;
                    run_block1.Text = "----";
                    run_block1.FontSize = CellFontSize;
                    run_block1.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    text_block.Inlines.Add(run_block1);

                    Grid.SetColumn(text_block, pagecol1);
                    Grid.SetRow(text_block, gridrow);
                    gridTB.Children.Add(text_block);
                }
            }

            // Rows 2 and 3 each get a full-width bottom line, which closes the city row and the
            // header row.
            Border bor = new Border();
            bor.BorderThickness = new Thickness(0, 0, 0, 1);
            bor.CornerRadius = new CornerRadius(BorderCornerRadius);
            bor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bor, 2);
            Grid.SetColumn(bor, 0);
            Grid.SetColumnSpan(bor, 14);
            gridTB.Children.Add(bor);

            bor = new Border();
            bor.BorderThickness = new Thickness(0, 0, 0, 1);
            bor.CornerRadius = new CornerRadius(BorderCornerRadius);
            bor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bor, 3);
            Grid.SetColumn(bor, 0);
            Grid.SetColumnSpan(bor, 14);
            gridTB.Children.Add(bor);
            // After the data pass gridrow is 53, and 53 / 5 = 10, so cyclerow runs 1–9. The thin
            // top lines fall on rows 9, 14, …, 49 and split the year rows 4–53 into ten groups of
            // five.
            for (int cyclerow = 1; cyclerow < (gridrow / 5); cyclerow++)
            {
                bor = new Border();
                bor.BorderThickness = new Thickness(0, 0, 0, 0.5);
                bor.CornerRadius = new CornerRadius(BorderCornerRadius);
                bor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.GridLineColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Grid.SetRow(bor, ((cyclerow * 5) + 4));
                Grid.SetColumn(bor, 0);
                Grid.SetColumnSpan(bor, 14);
                gridTB.Children.Add(bor);
            }

            // Columns 0–12 each get a right-hand line from the header row down, separating all
            // fourteen columns. The right edge of column 13 is left to the frame or to the lines
            // drawn when DrawFrame is off.
            int[] cyclecol = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
            for (int cycleCount = 0; cycleCount < cyclecol.Length; cycleCount++)
            {
                bor = new Border();
                bor.BorderThickness = new Thickness(0.5, 0, 0, 0);
                bor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bor, 3);
                Grid.SetColumn(bor, cyclecol[cycleCount]);
                Grid.SetRowSpan(bor, gridrow);
                gridTB.Children.Add(bor);
            }

            // Without the outer frame, separate lines on the right of column 13, the left of
            // column 0 and the bottom of the last data row close the table. With DrawFrame on,
            // these edges come from grdbor instead.
            if (!DrawFrame)
            {
                bor = new Border();
                bor.BorderThickness = new Thickness(1, 0, 0, 0);
                bor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bor, 3);
                Grid.SetColumn(bor, 13);
                Grid.SetRowSpan(bor, gridrow + 1);
                gridTB.Children.Add(bor);

                bor = new Border();
                bor.BorderThickness = new Thickness(1, 0, 0, 0);
                bor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bor, 3);
                Grid.SetColumn(bor, 0);
                Grid.SetRowSpan(bor, gridrow + 1);
                gridTB.Children.Add(bor);

                bor = new Border();
                bor.BorderThickness = new Thickness(0, 0, 0, 1);
                bor.CornerRadius = new CornerRadius(BorderCornerRadius);
                bor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bor.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(bor, gridrow);
                Grid.SetColumn(bor, 0);
                Grid.SetColumnSpan(bor, 14);
                gridTB.Children.Add(bor);
            }

            Border grdbor = new Border();
            // grdbor is always inserted between the table and the Viewbox, but it draws a frame
            // only when DrawFrame is set.
            if (DrawFrame)
            {
                grdbor.BorderThickness = new Thickness(1, 1, 1, 1);
                grdbor.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                grdbor.CornerRadius = new CornerRadius(BorderCornerRadius);
            }
            #region:Header_Footer:

            int pagesize = 14;

            // The helper gets start row 2, pagesize + 1 = 15 and the last row index, and the next
            // call gets 1 and the column set {0, 2, 4}. Because gridTB is passed by ref, the
            // wrapping below uses whatever grid the helpers leave in that variable.
            AddRangeRowRules(ref gridTB, 2, (pagesize + 1), gridrow);

            int[] argvalrw = new int[]{ 0, 2, 4};
            AddVerticalRulesAt(ref gridTB, 1, argvalrw, gridrow);

            #endregion:Header_Footer:

            // The table goes into grdbor, grdbor into VB_footer, and VB_footer into grid_footer.
            // grid_footer is the only element this method adds to Page.Children, so each call
            // contributes one element to the page.
            grdbor.Child = gridTB;
            VB_footer.Child = grdbor;
            grid_footer.Children.Add(VB_footer);
            Page.Children.Add(grid_footer);
        }
    }
}

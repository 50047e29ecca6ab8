/*
 * Lays out one printed page as a 50-year table. The page has a title, an info line naming the
 * reference city with two fixed values and a legend, a header of 13 labels from SignNames3, and
 * then one row per year from StartYear. Each data cell is read from that year's Festival_Purnima
 * rows for Ujjain and Delhi in LeoMaster, shown as day plus month name, and prefixed with a symbol
 * telling which city's date is earlier. Rows are filled in order with fnt as the running row index
 * and fks as the column within a row. Rule lines are added next, and the grid is wrapped in a
 * Border and a Viewbox before being appended to Page. The method reads shared class state
 * (ChartType, StartYear, BordersEnabled, the base sizes) and overwrites ComparisonSymbols,
 * BaseOffset and four font-size fields.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.VisualBasic;
using System.Printing;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The page size and margins come in unscaled units, and only marginLeft and marginTop are
        /// passed through the scaling helpers. The font-size fields and ComparisonSymbols written
        /// here stay set on the instance after the method returns, so anything later on this class
        /// that reads them sees this page's values.
        /// </summary>
        private void BuildCalendarPage5(double marginLeft, double marginRight, double marginTop, double marginBottom, double pageWidth, double pageHeight)
        {
            // isDelhi decides the reference city shown in the info row. It also decides which of
            // the two tables is read as the primary side (dtArya) in the data loop.
            bool isDelhi = false;
            if (DallaRa.GlobalFunction.MaleSet.City == "Delhi")
            {
                isDelhi = true;
                // The symbol order is swapped together with the table roles below, so in both
                // branches '*' marks a cell whose Delhi date is earlier and '+' one whose Ujjain
                // date is earlier. Example, not Delhi: dtArya is Ujjain, and an Ujjain date later
                // than Delhi's gives ComparisonSymbols[1], which is '*'.
                ComparisonSymbols = new string[] { "*", "+" };
            }
            else
            {
                ComparisonSymbols = new string[] { "+", "*" };
            }
            double left = marginLeft;
            double right = marginRight;
            double bottom = marginBottom;
            // StartPage, the BaseOffset reset and ComputeScale all run before ScaleHorizontal,
            // ScaleVertical, ScaleX and ScaleY are read below. Keep this order when moving code.
            StartPage();
            BaseOffset = 0;
            ComputeScale(pageWidth, pageHeight);
            double scaledLeft = ScaleHorizontal(left);
            double scaledTop = ScaleVertical(marginTop);
            double scale = ScaleX;
            // The scale is ScaleX capped at ScaleY, so fonts stop growing past that factor.
            if (ScaleX > ScaleY) { scale = ScaleY; }
            // ChartType 0 and 11 use the second set of base sizes (BaseSize - 2, HeaderFontBase,
            // TitleBaseSize, ValueBaseSize), and every other ChartType uses BaseSize and
            // TitleFontBase. The (int) cast truncates: with a base of 12, Padding 0 and scale
            // 1.45, 17.4 becomes 17.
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
            // rc is 1 January of StartYear. Its Year becomes the first table year and appears in
            // the title, and its Month and Day seed tx1 below.
            var rc = new DtType();
            // StartYear must be a year the DateTime constructor accepts. Because tx1 starts one
            // year earlier, it must also be at least 2.
            var tx = new DateTime((Int32)StartYear, 1, 1);
            rc.Day = tx.Day;
            rc.Month = tx.Month;
            rc.Year = tx.Year;
            // The table has 14 columns: column 0 at 42 units for the year and columns 1 to 13 at
            // 46 units for the month cells, all times ScaleX. That is 42 + 13 × 46 = 640 units
            // before scaling. The Viewbox later stretches the whole grid, so these widths set
            // proportions rather than final printed sizes.
            var table = new Grid();
            table.Width = pageWidth * WidthScale;
            table.Height = pageHeight * HeightScale;
            var column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((42d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            column = new System.Windows.Controls.ColumnDefinition();
            column.Width = new System.Windows.GridLength((double)((46d) * ScaleX));
            table.ColumnDefinitions.Add(column);
            System.Windows.Controls.TextBlock clr;
            // fnt is the index of the last row added and starts at -1, so the first increment
            // yields row 0. It reaches 3 after the title, info and header rows, and ends at 53
            // after the year rows.
            int fnt = -1;
            var container = new Grid();
            container.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            container.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            // Stretch.Fill scales the bordered table to the container's full width and height
            // independently, so the aspect ratio of the text is not preserved.
            var viewBox = new Viewbox();
            // Only left and top pass through ScaleHorizontal and ScaleVertical; right and bottom are used as given.
            container.Margin = new Thickness(scaledLeft, scaledTop, right, bottom);
            container.Width = (pageWidth * WidthScale);
            container.Height = pageHeight * HeightScale;
            container.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(viewBox, 0);
            Grid.SetColumn(viewBox, 0);
            viewBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            viewBox.Stretch = System.Windows.Media.Stretch.Fill;

            // Two rows are reserved for the title, which takes fnt to 1. The title TextBlock goes
            // at row fnt - 1 = 0, spanning both rows and all 14 columns.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            fnt += 1;
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            fnt += 1;
            clr = new TextBlock();
            clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            clr.Margin = new Thickness((double)(BorderPadLeft), 0, (double)(BorderPadRight), 0);
            Grid.SetRow(clr, (fnt - 1));
            Grid.SetRowSpan(clr, 2);
            Grid.SetColumn(clr, 0);
            Grid.SetColumnSpan(clr, 14);
            Run img;
            img = new Run();
            img.FontSize = (double)(TitleFontSize);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zbp;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            // ChartType 1 builds the title from several Runs, so the two years can use zdx at
            // TitleFontSize - 3 while the words use zbp at TitleFontSize. The numbers after each
            // ExpandTemplateSegments call pick segments of the returned array by position, so each
            // resource string must split into at least that many segments.
            if (ChartType == 1)
            {
                img.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[1];
                clr.Inlines.Add(img);
                img = new Run();
                img.FontSize = (double)(TitleFontSize);
                img.FontWeight = System.Windows.FontWeights.Bold;
                img.FontFamily = Fonts.zbp;
                img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                img.Text = " " + Separator + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " ";
                clr.Inlines.Add(img);
                img = new Run();
                img.FontSize = (double)(TitleFontSize - 3);
                img.FontWeight = System.Windows.FontWeights.Bold;
                img.FontFamily = Fonts.zdx;
                img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                img.Text = rc.Year + " ";
                clr.Inlines.Add(img);
                img = new Run();
                img.FontSize = (double)(TitleFontSize);
                img.FontWeight = System.Windows.FontWeights.Bold;
                img.FontFamily = Fonts.zbp;
                img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                img.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[5] + " ";
                clr.Inlines.Add(img);
                img = new Run();
                img.FontSize = (double)(TitleFontSize - 3);
                img.FontWeight = System.Windows.FontWeights.Bold;
                img.FontFamily = Fonts.zdx;
                img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                // rc.Year + 49 is the last of the 50 years shown. For example, StartYear 2001
                // gives a range of 2001 to 2050.
                img.Text = (rc.Year + 49) + " ";
                clr.Inlines.Add(img);
                img = new Run();
                img.FontSize = (double)(TitleFontSize);
                img.FontWeight = System.Windows.FontWeights.Bold;
                img.FontFamily = Fonts.zbp;
                img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                img.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[6];
                clr.Inlines.Add(img);
                table.Children.Add(clr);
            }
            else
            {
                // Every ChartType other than 1 uses a single Run at TitleFontSize2. It joins
                // segments of three resources with both years written inline as plain text.
                img = new Run();
                img.FontSize = (double)(TitleFontSize2);
                img.FontWeight = System.Windows.FontWeights.Bold;
                img.FontFamily = Fonts.zbp;
                img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                img.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchSankrantiRpt"), ref LanguageResources)[1] + " - " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[8] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3] + " " + rc.Year + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("tKPTable"), ref LanguageResources)[9] + " " + (rc.Year + 49);
                clr.Inlines.Add(img);
                table.Children.Add(clr);
            }
            // cty, timG, timN and noT fill the info row. They are the city label, two fixed value
            // strings placed after labels from lBirthDetails and DirectionLabels, and the legend
            // text printed after '*'. For ChartType other than 0 and 11, the city name is replaced
            // by a different literal.
            string cty = "";
            string timG = "";
            string timN = "";
            string noT = "";
            if (!isDelhi)
            {
                cty = "Ujjain";
                if (ChartType != 0 && ChartType != 11) { cty = "mTtSu"; }
                timG = " : 23:11 ";
                timN = " : 82:30 ";
                noT = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchCompareRpt"), ref LanguageResources)[1];
            }
            else
            {
                cty = "Delhi";
                if (ChartType != 0 && ChartType != 11) { cty = "fnYyh"; }
                timG = " : 28:39 ";
                timN = " : 77:13 ";
                noT = "mTtSu esa ioZ ,d fnu ckn";
            }
            // Row 2 is the info row. A left-aligned TextBlock starts at column 0 spanning 8
            // columns, and a right-aligned TextBlock starts at column 8 for the legend.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            fnt += 1;
            clr = new TextBlock();
            clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            clr.Margin = new Thickness(4, 0, 0, 0);
            Grid.SetRow(clr, fnt);
            Grid.SetColumn(clr, 0);
            Grid.SetColumnSpan(clr, 8);
            // Runs in this TextBlock alternate between labels in zby at SmallFontSize2 and the
            // fixed values in zdx at CellFontSize.
            img = new Run();
            img.FontSize = (double)(SmallFontSize2);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zby;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            img.Text = cty + separatorText + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
            clr.Inlines.Add(img);
            img = new Run();
            img.FontSize = (double)(CellFontSize);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zdx;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            img.Text = timG;
            clr.Inlines.Add(img);
            img = new Run();
            img.FontSize = (double)(SmallFontSize2);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zby;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            img.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[0] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[8];
            clr.Inlines.Add(img);
            img = new Run();
            img.FontSize = (double)(CellFontSize);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zdx;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            img.Text = timN;
            clr.Inlines.Add(img);
            img = new Run();
            img.FontSize = (double)(SmallFontSize2);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zby;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            img.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabels"), ref LanguageResources)[2];
            clr.Inlines.Add(img);
            table.Children.Add(clr);
            clr = new TextBlock();
            clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            clr.Margin = new Thickness(0, 0, 4, 0);
            Grid.SetRow(clr, fnt);
            Grid.SetColumn(clr, 8);
            Grid.SetColumnSpan(clr, 14);
            // The legend's '*' uses zdi at SmallFontSize2 - 3, the same font and size as the
            // comparison symbols in the data cells, so the key matches what appears in the table.
            img = new Run();
            img.FontSize = (double)(SmallFontSize2 - 3);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zdi;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            img.Text = "* ";
            clr.Inlines.Add(img);
            img = new Run();
            img.FontSize = (double)(SmallFontSize2);
            img.FontWeight = System.Windows.FontWeights.Bold;
            img.FontFamily = Fonts.zby;
            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            img.Text = noT;
            clr.Inlines.Add(img);
            table.Children.Add(clr);
            // Row 3 is the header row. Column 0 gets a wrapped label built from two resource
            // segments, and columns 1 to 13 get SignNames3 entries.
            table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            fnt += 1;
            clr = new TextBlock();
            clr.FontSize = (double)(SmallFontSize2);
            clr.FontWeight = System.Windows.FontWeights.Bold;
            clr.FontFamily = Fonts.zby;
            clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center; clr.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
            clr.TextWrapping = System.Windows.TextWrapping.Wrap;
            Grid.SetRow(clr, fnt);
            Grid.SetColumn(clr, 0);
            clr.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[4] + " " + GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PrnPanchEkadashiRpt"), ref LanguageResources)[3];
            table.Children.Add(clr);
            for (int i = 0; i < 13; i++)
            {
                clr = new TextBlock();
                clr.FontSize = (double)(SmallFontSize2);
                clr.FontWeight = System.Windows.FontWeights.Bold;
                clr.FontFamily = Fonts.zby;
                clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center; clr.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.PrimaryBrushColor);
                Grid.SetRow(clr, fnt);
                Grid.SetColumn(clr, i + 1);
                // Taking FloorRemainderFloat as a remainder by 12, i = 0..12 gives indices 9, 10,
                // 11, 0, 1, …, 8, 9. The first and last headers therefore both show SignNames3[9],
                // matching the month order used for the data cells below.
                clr.Text = SignNames3[(int)(CalculationHelpers.FloorRemainderFloat(9 + i, 12))];
                table.Children.Add(clr);
            }
            // count fixes the table at 50 year rows, rows 4 to 53. All row definitions are added
            // before any cell, so the loops below can place children by index in any order.
            int count = 50;
            for (int i = 0; i < count; i++)
            {
                table.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            }
            // tx1 starts one year before rc and is advanced before each use, so the first row is
            // StartYear itself.
            var tx1 = new DateTime(rc.Year - 1, rc.Month, rc.Day);
            // krfks keeps the header row index (3), so the data loop can restart at the same row
            // after this loop has moved fnt to 53.
            var krfks = fnt;
            var fks = -1;
            // This first pass only writes the year labels into column 0 of rows 4 to 53. The month
            // cells are filled by a second pass over the same rows.
            for (int i = 0; i < count; i++)
            {
                tx1 = tx1.AddYears(1);

                fnt += 1;
                clr = new TextBlock();
                clr.FontSize = (double)(CellFontSize); clr.FontFamily = Fonts.zdx;
                clr.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.TextLabelForeground);
                Grid.SetRow(clr, fnt);
                Grid.SetColumn(clr, 0);
                clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                clr.Text = tx1.Year + "";
                table.Children.Add(clr);
            }
            // Reset both the year cursor and the row cursor so the second pass walks the same 50
            // rows. krfks must be read here, before the loop below reuses it as a month index.
            tx1 = new DateTime(rc.Year - 1, rc.Month, rc.Day);
            fnt = krfks;
            img = new Run();
            var tbt = new TextBlock();
            // kk and ss hold the column names for the current month's first and second value.
            // These starting strings are replaced before any lookup.
            var kk = "_0_K";
            var ss = "_0_S";
            string efi = string.Empty;
            // mn1 is the month index into MonthColumnKeys. It restarts at 9 for each year row and
            // advances once per column.
            int mn1 = 9;
            for (int j = 0; j < count; j++)
            {
                mn1 = 9;
                fnt += 1;
                // fks is the column of the last cell written in this row. Starting at 0 puts the
                // first cell in column 1, and every branch below adds exactly one before placing a
                // cell.
                fks = 0;
                tx1 = tx1.AddYears(1);
                DataTable dtArya;
                DataTable dtNaya;
                // dtArya is always the reference city's table and dtNaya the other city's. Only
                // dtArya's text is printed, while dtNaya is read just to choose the comparison
                // symbol.
                if (!isDelhi)
                {
                    dtArya = DallaRa.DBModule.GetDataTable("Select * from Festival_Purnima_Ujjain where year=" + tx1.Year + "", "LeoMaster", true);
                    dtNaya = DallaRa.DBModule.GetDataTable("Select * from Festival_Purnima_Delhi where year=" + tx1.Year + "", "LeoMaster", true);
                }
                else
                {
                    dtNaya = DallaRa.DBModule.GetDataTable("Select * from Festival_Purnima_Ujjain where year=" + tx1.Year + "", "LeoMaster", true);
                    dtArya = DallaRa.DBModule.GetDataTable("Select * from Festival_Purnima_Delhi where year=" + tx1.Year + "", "LeoMaster", true);
                }
                // count1 is 0 when either table has no row for this year. In that case no cell is
                // read and the filler loop prints '----' in all 13 columns. Only row 0 of each
                // table is used.
                int count1 = Math.Min(dtArya.Rows.Count, dtNaya.Rows.Count);
                if (count1 > 0)
                {
                    // The first data column is month 9 with the '_0' suffix. It is written before
                    // the loop below starts advancing mn1.
                    krfks = mn1;
                    kk = MonthColumnKeys[krfks] + "_0";
                    // Each value is expected as day and month separated by one space. Anything
                    // that does not split into exactly two parts, including an empty value, prints
                    // '----' for this cell.
                    var LA = dtArya.Rows[0][kk].ToString().Split(' ');
                    var LN = dtNaya.Rows[0][kk].ToString().Split(' ');
                    if (LA.Length == 2)
                    {
                        if (LN.Length == 2)
                        {
                            // Both dates use tx1.Year, so only month and day are compared.
                            // IndexOfMonth's result plus 1 is passed as the DateTime month and the
                            // day goes through Convert.ToInt32, so a value that does not form a
                            // valid date throws. Example: 14 vs 15 of the same month makes aa
                            // earlier, giving ComparisonSymbols[0]; equal dates leave efi empty.
                            var aa = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LA[1]) + 1, Convert.ToInt32(LA[0]));
                            var an = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LN[1]) + 1, Convert.ToInt32(LN[0]));
                            efi = "";
                            if (aa.CompareTo(an) < 0) efi = ComparisonSymbols[0];
                            else if (aa.CompareTo(an) > 0) efi = ComparisonSymbols[1];
                        }
                        else
                        {
                            // When the other city has no two-part value, the cell gets
                            // ComparisonSymbols[1], the same symbol used when the primary date is
                            // later.
                            efi = ComparisonSymbols[1];
                        }
                        fks += 1;
                        // Cell layout, right-aligned with a 1-unit right margin: the symbol in zdi
                        // at SmallFontSize2 - 3, the day in zdx at CellFontSize plus a space, then
                        // the LookupMonthName text in zch at SmallFontSize2.
                        clr = new TextBlock();
                        clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        clr.Margin = new Thickness(0, 0, 1, 0);
                        img = new Run();
                        img.FontFamily = Fonts.zdi;
                        img.Text = efi;
                        img.FontSize = (double)(SmallFontSize2 - 3);
                        img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        clr.Inlines.Add(img);
                        img = new Run();
                        img.FontFamily = Fonts.zdx;
                        img.Text = LA[0] + " ";
                        img.FontSize = (double)(CellFontSize);
                        img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        clr.Inlines.Add(img);
                        img = new Run();
                        img.FontFamily = Fonts.zch;
                        img.Text = LookupMonthName(LA[1]);
                        img.FontSize = (double)(SmallFontSize2);
                        img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        clr.Inlines.Add(img);
                        Grid.SetColumn(clr, fks);
                        Grid.SetRow(clr, fnt);
                        table.Children.Add(clr);
                    }
                    else
                    {
                        // No usable primary value: print a centered '----' with no symbol. fks
                        // still advances, so the following months keep their columns.
                        fks += 1;
                        clr = new TextBlock();
                        clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        img = new Run();
                        img.FontFamily = Fonts.zdx;
                        img.Text = "----";
                        img.FontSize = (double)(CellFontSize);
                        img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        clr.Inlines.Add(img);
                        Grid.SetColumn(clr, fks);
                        Grid.SetRow(clr, fnt);
                        table.Children.Add(clr);
                    }
                }
                // mn1 advances as a remainder by 12 through 10, 11, 0, 1, …, 8, 9. At i = 13 it
                // would be 10 again and the break stops there, so this loop writes 12 cells in
                // columns 2 to 13, giving 13 per row with the first. The count1 > 0 test skips the
                // loop entirely for years without data.
                for (int i = 1; count1 > 0 && i < 14; i++)
                {
                    mn1 = (int)CalculationHelpers.FloorRemainderFloat(mn1 + 1, 12);
                    krfks = mn1;
                    if ((mn1 == 10) && (i > 10)) { break; }
                    // Month 9 appears at both ends of the row. The last occurrence reads the '1_0'
                    // and '1_1' columns, so it does not repeat the first column's value.
                    if (mn1 == 9)
                    {
                        kk = MonthColumnKeys[krfks] + "1_0";
                        // The '_1' column holds an optional second date for the same month. Only
                        // dtArya's ss value decides whether the cell shows one date or two.
                        ss = MonthColumnKeys[krfks] + "1_1";
                    }
                    else
                    {
                        kk = MonthColumnKeys[krfks] + "_0";
                        ss = MonthColumnKeys[krfks] + "_1";
                    }
                    var LA = dtArya.Rows[0][kk].ToString().Split(' ');
                    var LN = dtNaya.Rows[0][kk].ToString().Split(' ');
                    if (LA.Length == 2)
                    {
                        // An empty second value means a single date, laid out exactly like the
                        // first column.
                        if (dtArya.Rows[0][ss].ToString() == "")
                        {
                            if (LN.Length == 2)
                            {
                                var aa = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LA[1]) + 1, Convert.ToInt32(LA[0]));
                                var an = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LN[1]) + 1, Convert.ToInt32(LN[0]));
                                efi = "";
                                if (aa.CompareTo(an) < 0) efi = ComparisonSymbols[0];
                                else if (aa.CompareTo(an) > 0) efi = ComparisonSymbols[1];
                            }
                            else
                            {
                                efi = ComparisonSymbols[1];
                            }
                            fks += 1;
                            clr = new TextBlock();
                            clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            clr.Margin = new Thickness(0, 0, 1, 0);
                            img = new Run();
                            img.FontFamily = Fonts.zdi;
                            img.Text = efi;
                            img.FontSize = (double)(SmallFontSize2 - 3);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            clr.Inlines.Add(img);
                            img = new Run();
                            img.FontFamily = Fonts.zdx;
                            img.Text = LA[0] + " ";
                            img.FontSize = (double)(CellFontSize);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            clr.Inlines.Add(img);
                            img = new Run();
                            img.FontFamily = Fonts.zch;
                            img.Text = LookupMonthName(LA[1]);
                            img.FontSize = (double)(SmallFontSize2);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            clr.Inlines.Add(img);
                            Grid.SetColumn(clr, fks);
                            Grid.SetRow(clr, fnt);
                            table.Children.Add(clr);
                        }
                        else
                        {
                            // The cell shows two dates: the ss date, then '/', then the kk date,
                            // each with its own comparison symbol. A non-empty ss value must split
                            // into at least two parts, because LA1[0] and LA1[1] are read
                            // directly. The other city's parts are length-checked before
                            // comparing.
                            var LA1 = dtArya.Rows[0][ss].ToString().Split(' ');
                            var LN1 = dtNaya.Rows[0][ss].ToString().Split(' ');
                            if (LN1.Length == 2)
                            {
                                var aa = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LA1[1]) + 1, Convert.ToInt32(LA1[0]));
                                var an = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LN1[1]) + 1, Convert.ToInt32(LN1[0]));
                                efi = "";
                                if (aa.CompareTo(an) < 0) efi = ComparisonSymbols[0];
                                else if (aa.CompareTo(an) > 0) efi = ComparisonSymbols[1];
                            }
                            else
                            {
                                efi = ComparisonSymbols[1];
                            }
                            fks += 1;
                            tbt = new TextBlock();
                            tbt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; tbt.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            img = new Run();
                            img.FontFamily = Fonts.zdi;
                            img.Text = efi;
                            img.FontSize = (double)(SmallFontSize2 - 3);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            tbt.Inlines.Add(img);
                            img = new Run();
                            img.FontFamily = Fonts.zdx;
                            img.Text = LA1[0];
                            img.FontSize = (double)(CellFontSize);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            tbt.Inlines.Add(img);
                            img = new Run();
                            img.FontFamily = Fonts.zch;
                            img.Text = LookupMonthName(LA1[1]);
                            img.FontSize = (double)(SmallFontSize2);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            tbt.Inlines.Add(img);
                            // LA2 and LN2 re-read the same kk values as LA and LN, to compute the
                            // symbol for the second half of the pair.
                            var LA2 = dtArya.Rows[0][kk].ToString().Split(' ');
                            var LN2 = dtNaya.Rows[0][kk].ToString().Split(' ');
                            if (LN2.Length == 2)
                            {
                                var aa = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LA2[1]) + 1, Convert.ToInt32(LA2[0]));
                                var an = new DateTime(Convert.ToInt32(tx1.Year), IndexOfMonth(LN2[1]) + 1, Convert.ToInt32(LN2[0]));
                                efi = "";
                                if (aa.CompareTo(an) < 0) efi = ComparisonSymbols[0];
                                else if (aa.CompareTo(an) > 0) efi = ComparisonSymbols[1];
                            }
                            else
                            {
                                efi = ComparisonSymbols[1];
                            }
                            // The pair is assembled in tbt and placed in a Viewbox with
                            // Stretch.Fill, so two dates shrink to fit one 46-unit column instead
                            // of wrapping. ChartType 0 adds 2 units above and below.
                            var bx = new Viewbox();
                            bx.Stretch = System.Windows.Media.Stretch.Fill;
                            if (ChartType == 0)
                            {
                                bx.Margin = new System.Windows.Thickness(0, 2, 0, 2);
                            }
                            // clr hosts the Viewbox as an inline UI element. clr, not the Viewbox,
                            // is the grid child placed at column fks.
                            clr = new TextBlock();
                            clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            clr.Margin = new Thickness((double)(1), 0, (double)(1), 0);
                            clr.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            img = new Run();
                            img.FontFamily = Fonts.zdx;
                            img.Text = "/";
                            img.FontSize = (double)(CellFontSize);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            tbt.Inlines.Add(img);
                            img = new Run();
                            img.FontFamily = Fonts.zdi;
                            img.Text = efi;
                            img.FontSize = (double)(SmallFontSize2 - 3);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            tbt.Inlines.Add(img);
                            img = new Run();
                            img.FontFamily = Fonts.zdx;
                            img.Text = LA2[0];
                            img.FontSize = (double)(CellFontSize);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            tbt.Inlines.Add(img);
                            img = new Run();
                            img.FontFamily = Fonts.zch;
                            img.Text = LookupMonthName(LA2[1]);
                            img.FontSize = (double)(SmallFontSize2);
                            img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                            tbt.Inlines.Add(img);
                            bx.Child = tbt;
                            Grid.SetColumn(bx, fks);
                            Grid.SetRow(bx, fnt);
                            clr.Inlines.Add(bx);
                            Grid.SetColumn(clr, fks);
                            Grid.SetRow(clr, fnt);
                            table.Children.Add(clr);
                        }
                    }
                    else
                    {
                        // No usable primary value: print '----' and still advance fks so later
                        // months stay aligned with their headers.
                        fks += 1;
                        clr = new TextBlock();
                        clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        img = new Run();
                        img.FontFamily = Fonts.zdx;
                        img.Text = "----";
                        img.FontSize = (double)(CellFontSize);
                        img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                        clr.Inlines.Add(img);
                        Grid.SetColumn(clr, fks);
                        Grid.SetRow(clr, fnt);
                        table.Children.Add(clr);
                    }
                }
                // Fill every column after the last one written, up to 13, with '----'. When count1
                // is 0, fks is 0 and this covers columns 1 to 13. Otherwise fks is already 13 and
                // nothing is added.
                for (int i = fks + 1; i < 14; i++)
                {
                    clr = new TextBlock();
                    clr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center; clr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    img = new Run();
                    img.FontFamily = Fonts.zdx;
                    img.Text = "----";
                    img.FontSize = (double)(CellFontSize);
                    img.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.EntryForeground);
                    clr.Inlines.Add(img);
                    Grid.SetColumn(clr, i);
                    Grid.SetRow(clr, fnt);
                    table.Children.Add(clr);
                }
            }
            // Full-weight rules go under row 2 (info) and row 3 (header), spanning all 14 columns.
            var bkt = new Border();
            bkt.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            bkt.CornerRadius = new System.Windows.CornerRadius((double)(BorderRadius));
            bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
            bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bkt, 2);
            Grid.SetColumn(bkt, 0);
            Grid.SetColumnSpan(bkt, 14);
            table.Children.Add(bkt);
            bkt = new Border();
            bkt.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            bkt.CornerRadius = new System.Windows.CornerRadius((double)(BorderRadius));
            bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
            bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bkt, 3);
            Grid.SetColumn(bkt, 0);
            Grid.SetColumnSpan(bkt, 14);
            table.Children.Add(bkt);
            // Thin rules mark every five years. fnt is 53 here and 53 / 5 = 10, so i runs 1 to 9
            // and the rules sit on top of rows 9, 14, …, 49, splitting the year rows 4 to 53 into
            // groups of five.
            for (int i = 1; i < (fnt / 5); i++)
            {
                bkt = new Border();
                bkt.BorderThickness = new System.Windows.Thickness(0, 0, 0, 0.5);
                bkt.CornerRadius = new System.Windows.CornerRadius((double)(BorderRadius));
                // These five-year rules use the scheme's zab brush, while the other rules use
                // RuleLineColor.
                bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.zab);
                bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                Grid.SetRow(bkt, ((i * 5) + 4));
                Grid.SetColumn(bkt, 0);
                Grid.SetColumnSpan(bkt, 14);
                table.Children.Add(bkt);
            }
            // Column 0 gets a full-weight rule on its right edge from the header row down,
            // separating the years from the data.
            foreach (var value in new int[] { 0 })
            {
                bkt = new Border();
                bkt.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bkt, 3);
                Grid.SetColumn(bkt, value);
                Grid.SetRowSpan(bkt, fnt + 1);
                table.Children.Add(bkt);
            }
            // Columns 1 to 12 get half-weight rules on their right edges, spanning fnt rows from
            // the header. Column 13's right edge is left to the frame below.
            foreach (var value in new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 })
            {
                bkt = new Border();
                bkt.BorderThickness = new System.Windows.Thickness(0.5, 0, 0, 0);
                bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bkt, 3);
                Grid.SetColumn(bkt, value);
                Grid.SetRowSpan(bkt, fnt);
                table.Children.Add(bkt);
            }
            // When BordersEnabled is false, the outer frame is drawn as separate rules: right of column 13,
            // left of column 0, and bottom of the last row. When BordersEnabled is true, the enclosing
            // Border draws the frame instead, so only one of the two frames appears.
            if (!BordersEnabled)
            {
                bkt = new Border();
                bkt.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Right; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bkt, 3);
                Grid.SetColumn(bkt, 13);
                Grid.SetRowSpan(bkt, fnt + 1);
                table.Children.Add(bkt);
                bkt = new Border();
                bkt.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
                bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Left; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bkt, 3);
                Grid.SetColumn(bkt, 0);
                Grid.SetRowSpan(bkt, fnt + 1);
                table.Children.Add(bkt);
                bkt = new Border();
                bkt.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
                bkt.CornerRadius = new System.Windows.CornerRadius((double)(BorderRadius));
                bkt.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                bkt.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch; bkt.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(bkt, fnt);
                Grid.SetColumn(bkt, 0);
                Grid.SetColumnSpan(bkt, 14);
                table.Children.Add(bkt);
            }
            // bl wraps the table in both cases. Without BordersEnabled it has no thickness and only passes
            // the table on to the Viewbox.
            var bl = new Border();
            if (BordersEnabled)
            {
                bl.BorderThickness = new Thickness((double)(1), 1, (double)(1), 1);
                bl.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.RuleLineColor);
                bl.CornerRadius = new System.Windows.CornerRadius((double)(BorderRadius));
            }
            // sd + 1 = 15 and the final row index fnt are passed to AddRangeRowRules.
            // AddVerticalRulesAt gets 1 and the column list 0, 2, 4. Both take the table by ref
            // before it is attached to bl.
            int sd = 14;
            AddRangeRowRules(ref table, 2, (sd + 1), fnt);
            AddVerticalRulesAt(ref table, 1, new int[] { 0, 2, 4 }, fnt);
            // The nesting is table inside bl, bl inside the Viewbox, the Viewbox inside container,
            // and container appended to Page. Each call therefore adds one more container to Page.
            bl.Child = table;
            viewBox.Child = bl;
            container.Children.Add(viewBox);
            this.Page.Children.Add(container);
        }
    }
}

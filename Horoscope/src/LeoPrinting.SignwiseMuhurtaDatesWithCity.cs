/*
 * Lays out one printed page as a two-column table. For each of the twelve signs, each column lists
 * the dates from the muhurta date table that pass a sign-distance test. RenderCell first sizes
 * fonts from the scale factors set by ComputeScale. It then builds a title row from the selected
 * subcategory and a heading row from a resource string. A body row follows, and its two TextBlocks
 * gather one line per sign: the sign name, month labels, and day numbers. Along the way it writes
 * shared fields such as SelectedDateIndex, timeTable and recordResult, and it holds
 * GlobalFunction.ActiveSet for the duration of the build. Finally it draws rules, wraps the table
 * in a Viewbox and adds it to Page.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.Windows.Media.Effects;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;
using System.Resources;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Threading;
using DallaRa;
namespace Horoscope
{
/// <summary>
/// Interaction logic for LeoPrinting.xaml
/// </summary>
public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
{
/// <summary>
/// Builds the whole table and appends it to Page. left and top are scaled, width and height size
/// the table, and right and bottom are used as given.
/// </summary>
private void RenderCell(double left, double right, double top, double bottom, double width, double height)
{
// Only leftValue and top go through ScaleHorizontal and ScaleVertical. rightMargin and
// bottomMargin reach the Thickness on grd unscaled.
double leftValue=left;
double rightMargin=right;
double bottomMargin=bottom;
// When IsDisabled is true, nothing is built and StartPage is not called. ActiveSet is then neither
// set nor cleared.
if (IsDisabled == true)
    return;
StartPage();
BaseOffset = 0;

// ScaleX and ScaleY are read below only after ComputeScale(width, height) has run, so the margins
// and fonts follow the current page size.
ComputeScale(width, height);

double leftMargin = ScaleHorizontal(leftValue);
double topMargin = ScaleVertical(top);
// The smaller of the two scale factors sizes the fonts, so text fits whichever dimension is
// tighter. For example, with ScaleX 1.2 and ScaleY 0.9, the scale is 0.9.
double scale = ScaleX;
if (ScaleX > ScaleY)
    scale = ScaleY;
// Chart types 0 and 11 use the plain base sizes, and the titles are one point smaller. Other chart
// types add 2 to the small and title sizes. The cast truncates: if BaseSize + 2 + Padding were 12
// and scale 0.9, 10.8 would become 10.
if (ChartType != 0 && ChartType != 11)
    {
        SmallFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
        TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
        TitleFontSize2 = (int)((BaseSize + 2 + Padding) * scale);
        CellFontSize = (int)((ValueBaseSize + Padding) * scale);
    }
    else
    {
        SmallFontSize2 = (int)((BaseSize + Padding) * scale);
        TitleFontSize = (int)((TitleFontBase - 1 + Padding) * scale);
        TitleFontSize2 = (int)((TitleBaseSize - 1 + Padding) * scale);
        CellFontSize = (int)((ValueBaseSize + Padding) * scale);
    }
// The table grid has two equal columns of 320 * ScaleX. Its own size is width * WidthScale by
// height * HeightScale.
System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
grid.Width = width * WidthScale;
grid.Height = height * HeightScale;
ColumnDefinition colDef = new ColumnDefinition();
colDef.Width = new GridLength(320*ScaleX);
grid.ColumnDefinitions.Add(colDef);
colDef = new ColumnDefinition();
colDef.Width = new GridLength(320 * ScaleX);
grid.ColumnDefinitions.Add(colDef);
System.Windows.Controls.TextBlock textblock;
// row starts at -1 and is incremented before each row is added, so it reads 0 for the title, 1 for
// the headings and 2 for the body. The later row spans depend on that final value of 2.
Int32 row = -1;
grid.RowDefinitions.Add(new RowDefinition());
row += 1;
// The title row has a fixed height of 18 * ScaleY.
grid.RowDefinitions[0].Height = new GridLength(18 * ScaleY);
StackPanel ra = new StackPanel();
ra.Orientation = System.Windows.Controls.Orientation.Vertical;
ra.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
// grd is the outer container placed on the page. It carries the margins and the target size, and
// the Viewbox inside it scales the whole table uniformly to fit.
Grid grd = new Grid();
grd.RowDefinitions.Add(new RowDefinition());
grd.ColumnDefinitions.Add(new ColumnDefinition());
Viewbox vb = new Viewbox();
grd.Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
grd.Width = width * WidthScale;
grd.Height = height * HeightScale;
grd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
System.Windows.Controls.Grid.SetRow(vb, 0);
System.Windows.Controls.Grid.SetColumn(vb, 0);
vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
vb.Stretch = System.Windows.Media.Stretch.Uniform;
// ActiveSet holds activeSet while the dates and subcategories are read, and it is cleared again at
// the end of the method.
GlobalFunction.ActiveSet = null;
GlobalFunction.ActiveSet = activeSet;
dateMode = 1;
// With dateMode 1, CallFillDates returns the table whose rows are walked for every sign. Column 0
// of each row is read later as a date string.
dateTable = muhurtaProcess.CallFillDates(dateMode);
    System.Data.DataTable dtSbCat=new System.Data.DataTable();
    // dtSbCat is filled by reference with the subcategories for this ChartType and CategoryIndex.
    GlobalFunction.GetSubCategoryFromMuhurtha(ChartType, ref dtSbCat, (byte)CategoryIndex);
    
    // The first row whose SubIndex equals subIndex supplies the title text. dr[0] is read without
    // a check, so a matching row is expected to exist.
    System.Data.DataRow[] dr = dtSbCat.Select("SubIndex=" + subIndex);
    string str = dr[0]["SubCategory"].ToString();
// The title layout depends on the same chart-type split as the font sizes.
if (ChartType != 0 && ChartType != 11)
    {
        textblock = new System.Windows.Controls.TextBlock();
        textblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        System.Windows.Controls.Grid.SetRow(textblock, row);
        System.Windows.Controls.Grid.SetColumn(textblock, 0);
        System.Windows.Controls.Grid.SetColumnSpan(textblock, 3);
        textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        // The title is built from three runs: the subcategory in bold TextFamily11, the year in
        // TextFamily25 at TitleFontSize - 4, and a fixed string in bold TextFamily11.
        System.Windows.Documents.Run run = new System.Windows.Documents.Run();
        run.FontSize = TitleFontSize;
        run.FontFamily = Fonts.TextFamily11;
        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        run.FontWeight = System.Windows.FontWeights.Bold;
        run.Text = str;
        textblock.Inlines.Add(run);
        run = new System.Windows.Documents.Run();
        run.FontSize = TitleFontSize - 4;
        run.FontFamily = Fonts.TextFamily25;
        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        run.Text = " - " + StartDate.Year + ", ";
        textblock.Inlines.Add(run);
        run = new System.Windows.Documents.Run();
        run.FontSize = TitleFontSize;
        run.FontFamily = Fonts.TextFamily11;
        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
        run.FontWeight = System.Windows.FontWeights.Bold;
        run.Text = "fnYYkh";
        textblock.Inlines.Add(run);
        grid.Children.Add(textblock);
    }
    else
    {
        textblock = new System.Windows.Controls.TextBlock();
        textblock.FontSize = TitleFontSize;
        textblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
        textblock.FontFamily = Fonts.TextFamily25;
        textblock.FontWeight = System.Windows.FontWeights.Bold;
        System.Windows.Controls.Grid.SetRow(textblock, row);
        System.Windows.Controls.Grid.SetColumn(textblock, 0);
        System.Windows.Controls.Grid.SetColumnSpan(textblock, 3);
        textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
        textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        // For chart types 0 and 11, a single TextFlock is not used; instead one TextBlock in
        // TextFamily25 carries the subcategory, the year and the city name together.
        textblock.Text = str + " - " + StartDate.Year + ", Delhi";
        grid.Children.Add(textblock);
    }
grid.RowDefinitions.Add(new RowDefinition());
row += 1;
grid.RowDefinitions[1].Height = new GridLength(18 * ScaleY);
// The two column headings are segments 0 and 1 of the expanded AstroSexNm resource string. The
// resource is expanded twice, once for each segment, and the result is stored in the Latitudes
// field.
Latitudes = new string[] { GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroSexNm"), ref LanguageResources)[0], GlobalState.ExpandTemplateSegments(LanguageResources.GetString("AstroSexNm"), ref LanguageResources)[1] };
Int32 count = 0;
        // Heading matia goes into column matia, so the two entries land in columns 0 and 1 of row
        // 1.
        for(byte matia = 0 ; matia < Latitudes.Length ; matia++)
        {
            textblock = new System.Windows.Controls.TextBlock();
            textblock.FontSize = TitleFontSize2;
            textblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            textblock.FontFamily = Fonts.TextFamily11;
            textblock.FontWeight = System.Windows.FontWeights.Bold;
            System.Windows.Controls.Grid.SetRow(textblock, row);
            System.Windows.Controls.Grid.SetColumn(textblock, matia);
            textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textblock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textblock.Text = Latitudes[matia];
            grid.Children.Add(textblock);
        }
        // The body row gets no explicit height, so it keeps the default star height and takes the
        // space left below the two 18 * ScaleY rows.
        grid.RowDefinitions.Add(new RowDefinition());
        row += 1;
        string sTempDate = "";
        DtType drDateTime = new DtType() ;
        // Monya and Monya2 hold the month of the last date written to the left and right columns.
        // A month label is written only when a date's month differs from that value.
        Int32 Monya=0, Monya2=0;
        Boolean DayFinished=false, DayFinished2=false;
        CalculationHelpers temp = new CalculationHelpers() ;
        // tbD and tbD1 gather the text of the left and right columns for all twelve signs. They
        // are placed in the grid only after the loop.
        System.Windows.Controls.TextBlock tbD = new System.Windows.Controls.TextBlock();
        tbD.TextWrapping = TextWrapping.Wrap;
        tbD.TextAlignment = TextAlignment.Justify;
        System.Windows.Controls.TextBlock tbD1 = new System.Windows.Controls.TextBlock();
        tbD1.TextWrapping = TextWrapping.Wrap;
        tbD1.TextAlignment = TextAlignment.Justify;
        // There is one pass per sign, 0 to 11. RasiNames[i] gives the sign label, and i is the value
        // compared against the Rasi entries.
        for (int i = 0; i < 12; i++)
        {
            // Resetting both months for each sign makes every sign's list start with a month
            // label.
            Monya = 0;
            Monya2 = 0;

            // Each sign line opens in both columns with the sign name in bold TextFamily11 and ":-
            // " in TextFamily25.
            System.Windows.Documents.Run run = new System.Windows.Documents.Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFamily11;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.Text = RasiNames[i];
            tbD.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = CellFontSize;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            run.Text = ":- ";
            tbD.Inlines.Add(run);


            run = new System.Windows.Documents.Run();
            run.FontSize = SmallFontSize2;
            run.FontFamily = Fonts.TextFamily11;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.Text = RasiNames[i];
            tbD1.Inlines.Add(run);
            run = new System.Windows.Documents.Run();
            run.FontSize = CellFontSize;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            run.Text = ":- ";
            tbD1.Inlines.Add(run);

            // count is an Int32, so it covers every row of the date table.
            for (count = 0; count < dateTable.Rows.Count; count++)
            {
                // Both flags are cleared for every date row, so each row can add at most one date
                // to each column.
                DayFinished = false;
                DayFinished2 = false;
                bestTimeIndex = 0;
                SelectedDateIndex = count;
                // Time and record lookups depend on SelectedDateIndex, so SelectedDateIndex must be set to the current row
                // index before CallFillTime and SetRecForMuArr run.
                timeTable = muhurtaProcess.CallFillTime(SelectedDateIndex, out timeBuffer, out timeIndexes);
                // SetRecForMuArr is called with the fixed first argument 7 and bestTimeIndex 0.
                // recordResult selects the Alf entry whose MuArr.Rasi[1] and Rasi[2] are tested
                // below.
                recordResult = muhurtaProcess.SetRecForMuArr(7, SelectedDateIndex, bestTimeIndex);
                // The left column keeps a date only if the gap between sign i and Rasi[2] is not 3
                // or 7, and the gap between i and Rasi[1] is not 11, 3 or 7. Math.Abs is applied
                // before the remainder by 12, so the gap is the plain difference. For example, i 1
                // and Rasi[2] 10 give 9, while i 7 and Rasi[2] 0 give 7 and drop the date.
                if (CalculationHelpers.FloorRemainderFloat(Math.Abs(i - muhurtaProcess.Alf[recordResult].MuArr.Rasi[2]), 12) != 3 && CalculationHelpers.FloorRemainderFloat(Math.Abs(i - muhurtaProcess.Alf[recordResult].MuArr.Rasi[2]), 12) != 7 && CalculationHelpers.FloorRemainderFloat(Math.Abs(i - muhurtaProcess.Alf[recordResult].MuArr.Rasi[1]), 12) != 11 && CalculationHelpers.FloorRemainderFloat(Math.Abs(i - muhurtaProcess.Alf[recordResult].MuArr.Rasi[1]), 12) != 3 && CalculationHelpers.FloorRemainderFloat(Math.Abs(i - muhurtaProcess.Alf[recordResult].MuArr.Rasi[1]), 12) != 7 && !DayFinished)
                {
                    // Column 0 of the current date row is parsed into drDateTime, which supplies
                    // Month and Day.
                    sTempDate = dateTable.Rows[count][0].ToString();
                    drDateTime.StrToDtType(sTempDate);

                    // A month change writes the month name and "-" before the day. With rows in
                    // date order, this gives one label per month.
                    if (drDateTime.Month != Monya)
                    {
                        Monya = drDateTime.Month;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.TextFamily11;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        // MonthNames is indexed by month minus one, so Month is expected to be in the
                        // range 1 to 12. Monya starts at 0, which forces a label before the first
                        // date of each sign.
                        run.Text = MonthNames[Monya - 1];
                        tbD.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFamily25;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        run.Text = "-";
                        tbD.Inlines.Add(run);
                    }
                    // The flag is set as soon as this row's date is written to the left column.
                    DayFinished = true;
                    run = new System.Windows.Documents.Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    // Every day is followed by ", ", so the last date of a sign also ends with a
                    // comma before the line break.
                    run.Text = drDateTime.Day + ", ";
                    tbD.Inlines.Add(run);
                }
                // The right column tests only the Rasi[2] gap against 3 and 7, so every date in
                // the left column also appears here. Some dates appear only here; for example, i 0
                // and Rasi[1] 11 give a gap of 11, which drops the date from the left column only.
                if (CalculationHelpers.FloorRemainderFloat(Math.Abs(i - muhurtaProcess.Alf[recordResult].MuArr.Rasi[2]), 12) != 3 && CalculationHelpers.FloorRemainderFloat(Math.Abs(i - muhurtaProcess.Alf[recordResult].MuArr.Rasi[2]), 12) != 7 && !DayFinished2)
                {
                    // The date is parsed again here because the left-column branch may have been
                    // skipped for this row.
                    sTempDate = dateTable.Rows[count][0].ToString();
                    drDateTime.StrToDtType(sTempDate);

                    if (drDateTime.Month != Monya2)
                    {
                        Monya2 = drDateTime.Month;

                        run = new System.Windows.Documents.Run();
                        run.FontSize = SmallFontSize2;
                        run.FontFamily = Fonts.TextFamily11;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        run.Text = MonthNames[Monya2 - 1];
                        tbD1.Inlines.Add(run);
                        run = new System.Windows.Documents.Run();
                        run.FontSize = CellFontSize;
                        run.FontFamily = Fonts.TextFamily25;
                        run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                        run.Text = "-";
                        tbD1.Inlines.Add(run);
                    }
                    run = new System.Windows.Documents.Run();
                    run.FontSize = CellFontSize;
                    run.FontFamily = Fonts.TextFamily25;
                    run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                    run.Text = drDateTime.Day + ", ";
                    tbD1.Inlines.Add(run);
                    DayFinished2 = true;
                }
            }
        
            // A "\r\n" run ends each sign's line in both columns, so the body holds twelve lines
            // per column.
            run = new System.Windows.Documents.Run();
            run.FontSize = CellFontSize;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            run.Text = "\r\n";
            tbD.Inlines.Add(run);

            run = new System.Windows.Documents.Run();
            run.FontSize = CellFontSize;
            run.FontFamily = Fonts.TextFamily25;
            run.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
            run.Text = "\r\n";
            tbD1.Inlines.Add(run);
        }
        // tbD is wrapped in an outer TextBlock in row 2, column 0. Adding a UIElement to Inlines
        // embeds it inline, with a 2-unit margin on the left and right.
        textblock = new System.Windows.Controls.TextBlock();
        textblock.TextWrapping = TextWrapping.Wrap;
        textblock.TextAlignment = TextAlignment.Justify;
        System.Windows.Controls.Grid.SetRow(textblock, row);
        System.Windows.Controls.Grid.SetColumn(textblock, 0);
        textblock.Margin = new Thickness(2, 0, 2, 0);
        textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        textblock.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        textblock.Inlines.Add(tbD);
        grid.Children.Add(textblock);
        // The right column's text, tbD1, goes into row 2, column 1 in the same way.
        textblock = new System.Windows.Controls.TextBlock();
        textblock.TextWrapping = TextWrapping.Wrap;
        textblock.TextAlignment = TextAlignment.Justify;
        System.Windows.Controls.Grid.SetRow(textblock, row);
        System.Windows.Controls.Grid.SetColumn(textblock, 1);
        textblock.Margin = new Thickness(2, 0, 2, 0);

        textblock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
        textblock.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
        textblock.Inlines.Add(tbD1);
        grid.Children.Add(textblock);
        // Two horizontal rules are drawn across both columns, at the top and bottom of the heading
        // row 1.
        System.Windows.Controls.Border border = new System.Windows.Controls.Border();
        border = new System.Windows.Controls.Border();
        border.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
        border.CornerRadius = new CornerRadius(BorderRadius);
        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        border.VerticalAlignment = System.Windows.VerticalAlignment.Top;
        System.Windows.Controls.Grid.SetRow(border, 1);
        System.Windows.Controls.Grid.SetColumn(border, 0);
        System.Windows.Controls.Grid.SetColumnSpan(border, 2);
        grid.Children.Add(border);

        border = new System.Windows.Controls.Border();
        border.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
        border.CornerRadius = new CornerRadius(BorderRadius);
        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
        System.Windows.Controls.Grid.SetRow(border, 1);
        System.Windows.Controls.Grid.SetColumn(border, 0);
        System.Windows.Controls.Grid.SetColumnSpan(border, 2);
        grid.Children.Add(border);
        // The loop runs once with lm 0 and draws the divider on the right edge of column 0. It
        // starts at row 1 and spans row + 1 rows, which covers rows 1 and 2.
        int[] jk = new int[]{0};
        foreach (int lm in jk)
        {
            border = new System.Windows.Controls.Border();
            border.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(border, 1);
            System.Windows.Controls.Grid.SetColumn(border, lm);
            System.Windows.Controls.Grid.SetRowSpan(border, (row + 1));
            grid.Children.Add(border);
        }
        // When the page has no outer frame, the side and bottom rules are drawn on individual
        // cells instead. When BordersEnabled is true, border2 draws the full frame.
        if (BordersEnabled == false)
        {
            // Three rules are added: one on the right edge of column 1, one on the left edge of
            // column 0, and one along the bottom of the last row.
            border = new System.Windows.Controls.Border();
            border.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(border, 1);
            System.Windows.Controls.Grid.SetColumn(border, 1);
            System.Windows.Controls.Grid.SetRowSpan(border, (row + 1));
            grid.Children.Add(border);
            border = new System.Windows.Controls.Border();
            border.BorderThickness = new System.Windows.Thickness(1, 0, 0, 0);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(border, 1);
            System.Windows.Controls.Grid.SetColumn(border, 0);
            System.Windows.Controls.Grid.SetRowSpan(border, (row + 1));
            grid.Children.Add(border);
            border = new System.Windows.Controls.Border();
            border.BorderThickness = new System.Windows.Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(border, row);
            System.Windows.Controls.Grid.SetColumn(border, 0);
            System.Windows.Controls.Grid.SetColumnSpan(border, 2);
            grid.Children.Add(border);

        }

        // border2 is always the parent of the grid. It gets a thickness, brush and corner radius
        // only when BordersEnabled is true; otherwise it shows no frame.
        System.Windows.Controls.Border border2 = new System.Windows.Controls.Border();

        if (BordersEnabled == true)
        {
            border2.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            border2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border2.CornerRadius = new CornerRadius(BorderRadius);
        }

        // AddRangeRowRules receives the grid by reference, the values 2 and bv + 1 (which is 2),
        // and the last row index.
        Int32 bv = 1;
        AddRangeRowRules(ref grid, 2, (bv + 1), row);

        Int32 viajk = 1;

        // AddVerticalRulesAt receives the grid, viajk (1), the column indexes 0, 2 and 4, and the
        // last row index.
        Int32[] grouc = new Int32[] { 0, 2, 4 };
        AddVerticalRulesAt(ref grid, viajk, grouc, row);

        // The final nesting runs from the grid to border2, then to the Viewbox, then to grd, which
        // is added to Page. The Viewbox's uniform stretch keeps the table's proportions inside
        // grd.
        border2.Child = grid;
        vb.Child = border2;
        grd.Children.Add(vb);
        // Each call appends a new grd to Page.Children, so repeated calls stack more tables on the
        // page.
        Page.Children.Add(grd);
    // Clearing ActiveSet balances the assignment made before the date and subcategory reads.
    GlobalFunction.ActiveSet = null;

}        
}
}

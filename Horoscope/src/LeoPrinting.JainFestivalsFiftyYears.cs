/*
 * Builds three printed pages of a fifty-year date table from one report definition. Each page is a
 * 13-column grid: column 0 holds the year and columns 1–12 hold twelve report entries, so the
 * three pages cover entry keys 0 to 35. BuildFestivalPanel gets each entry's header caption and
 * database column name from two PanchangYearlyFestivalReport calls. It then reads one
 * Festival_Jain_Delhi row per year and turns each comma-separated field into day and short-month
 * text. All three grids share one row plan and are built in full before any is put on a page; each
 * is then wrapped in a Border, a Viewbox and a one-cell Grid on a fresh page, and the page
 * counters advance after the first two pages.
 */
using System;
using System.Collections;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Data;
using System.Data.SQLite;
using System.Windows.Threading;
using System.Drawing;

using MessageBox_= System.Windows.MessageBox;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        #region computing functions

        /// <summary>
        /// Row plan shared by all three grids: rows 0–1 for the title, row 2 for the location line,
        /// rows 3–9 for the header band and rows 10–59 for one row per year. left and top set the
        /// page position, width and height size every grid and wrapper, and right and bottom go
        /// straight into the wrapper margins. The method reads and changes page-state members such
        /// as Page, PageNumber, PageNumber2 and PageLabels. In range printing it can return after
        /// the first or second page.
        /// </summary>
        void BuildFestivalPanel(double left, double right, double top, double bottom, double width, double height)
        {
            // StartPage, BaseOffset and ComputeScale run before posX, posY, ScaleX, ScaleY,
            // WidthScale and HeightScale are read below. The same three calls are repeated before
            // the second and third pages are set up.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);

            // Only left and top go through ToPageX and ToPageY; right and bottom are used as
            // passed when the wrapper margins are set. posX and posY are computed once here and
            // reused for all three pages.
            double posX = ToPageX(left);
            double posY = ToPageY(top);
            // ScaleX is capped at ScaleY for font sizes only; the column widths below use
            // the uncapped ScaleX. For example, BaseSize 10, Padding 1 and scl 1.2 give
            // SmallFontSize2 = (int)(11 × 1.2) = 13, because the cast truncates.
            double scl = ScaleX;
            if (ScaleX > ScaleY)
            {
                scl = ScaleY;
            }
            // ChartType picks the font set here and, further down, the title style and the place
            // text. Chart types other than 0 and 11 take this first set. Of those, only ChartType
            // 1 later uses TitleFontSize, in its title built from several runs.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + Padding) * scl);
                TitleFontSize = (int)((TitleFontBase + Padding) * scl);
                TitleFontSize2 = (int)((BaseSize - 1) * scl);
                CellFontSize = (int)((BaseSize - 3 + Padding) * scl);
            }
            else
            {
                // Chart types 0 and 11 take this set. With BaseSize 10, Padding 1 and scl 1.2,
                // SmallFontSize2 is (int)(9 × 1.2) = 10 and TitleFontSize2 is (int)(11 × 1.2) =
                // 13. TitleFontSize and CellFontSize use HeaderFontBase and ValueBaseSize in place
                // of BaseSize.
                SmallFontSize2 = (int)((BaseSize - 2 + Padding) * scl);
                TitleFontSize = (int)((HeaderFontBase - 1) * scl);
                TitleFontSize2 = (int)((BaseSize + 1) * scl);
                CellFontSize = (int)((ValueBaseSize - 2 + Padding) * scl);
            }

            // dtX is parsed from a fixed date string and is the date given to both report calls.
            // tx, built from StartYear, drives the title years, the year column and the database
            // queries. Changing StartYear therefore changes which rows are read and labelled, but
            // not the report-call arguments that supply the headers and column names.
            DallaRa.DtType dtX = new DallaRa.DtType();
            dtX.StrToDtType("01/01/2014");
            DallaRa.Panchang panch = new DallaRa.Panchang();
            DallaRa.DtType tx = new DallaRa.DtType();
            // StartYear is cast to int and must give a valid year. The year loops start one year
            // before tx and end 49 years after it, so StartYear must lie between 2 and 9950 for
            // every DateTime below to be valid. For example, 2000 gives rows for 2000 to 2049.
            DateTime dtx = new DateTime((int)StartYear, 1, 1);
            tx.Day = dtx.Day;
            tx.Month = dtx.Month;
            tx.Year = dtx.Year;
            string FestName = "Jain-Imp Parv";
            Hashtable xD1, xD2, xD3, xD4, xD5, xD6;
            // The first call passes 0 as its last argument and is kept only for xD2, whose entries
            // 0–35 later name the Festival_Jain_Delhi columns read for each year. The xD3, xD4,
            // xD6 and xD5 it fills are out arguments, so the next call replaces them, and the
            // order of the two calls matters.
            panch.PanchangYearlyFestivalReport(dtX, FestName, 2, out xD2, out xD3, out xD4, out xD6, out xD5, 0);
            // The second call passes ChartType and fills xD1, which gives the header captions, and
            // the xD4 and xD6 read by the header loops. Keys 0–11, 12–23 and 24–35 of these tables
            // map to columns 1–12 on the first, second and third pages.
            panch.PanchangYearlyFestivalReport(dtX, FestName, 2, out xD1, out xD3, out xD4, out xD6, out xD5, ChartType);

            // aijGrid holds entry keys 0–11 and becomes the first page. All three grids take the
            // same width * WidthScale by height * HeightScale size as the wrapper grid HT. Each
            // has 13 columns: column 0 for the year and columns 1–12 for the twelve entries.
            Grid aijGrid = new Grid();
            aijGrid.Width = width * WidthScale;
            aijGrid.Height = height * HeightScale;
            ColumnDefinition col = new ColumnDefinition();
            // Column widths are in ScaleX steps. Here the total is 40 for the year column,
            // plus two of 75 and ten of 45, giving 640. The other two grids use 40 plus twelve of
            // 50, also 640. A change to one width alters that total unless another column gives
            // way.
            col.Width = new GridLength(40 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(75 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(75 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(45 * ScaleX);
            aijGrid.ColumnDefinitions.Add(col);

            // bijGrid holds entry keys 12–23 for the second page. Its twelve data columns are all
            // 50 wide, unlike the 75 and 45 mix on the first page.
            Grid bijGrid = new Grid();
            bijGrid.Width = width * WidthScale;
            bijGrid.Height = height * HeightScale;
            col = new ColumnDefinition();
            col.Width = new GridLength(40 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            bijGrid.ColumnDefinitions.Add(col);

            // cijGrid holds entry keys 24–35 for the third page and uses the same column widths as
            // bijGrid.
            Grid cijGrid = new Grid();
            cijGrid.Width = width * WidthScale;
            cijGrid.Height = height * HeightScale;
            col = new ColumnDefinition();
            col.Width = new GridLength(40 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);
            col = new ColumnDefinition();
            col.Width = new GridLength(50 * ScaleX);
            cijGrid.ColumnDefinitions.Add(col);

            TextBlock GridTB;

            // i, j and k track the last row index of aijGrid, bijGrid and cijGrid. Each starts at
            // -1 and rises once for every RowDefinition added, so after the header rows all three
            // equal 9 and the year rows take indexes 10 to 59.
            int i = -1, j = -1, k = -1;
            RowDefinition rd;

            // heading table
            Grid HT = new Grid();
            // HT is a one-cell Grid placed at posX, posY on the page. It holds the Viewbox
            // BluePrint, which later holds the bordered aijGrid. The same wrapper is rebuilt for
            // each of the other two pages.
            rd = new RowDefinition();
            HT.RowDefinitions.Add(rd);
            ColumnDefinition cd = new ColumnDefinition();
            HT.ColumnDefinitions.Add(cd);
            Viewbox BluePrint = new Viewbox();

            HT.Margin = new Thickness(posX, posY, right, bottom);
            HT.Width = width * WidthScale;
            HT.Height = height * HeightScale;
            HT.HorizontalAlignment = HorizontalAlignment.Stretch;

            // BluePrint uses Stretch.Fill, so the bordered grid is scaled on each axis separately
            // to fill HT's cell, without keeping its aspect ratio.
            Grid.SetRow(BluePrint, 0);
            Grid.SetColumn(BluePrint, 0);
            BluePrint.HorizontalAlignment = HorizontalAlignment.Left;
            BluePrint.Stretch = System.Windows.Media.Stretch.Fill;
            // Two rows are added before the title is placed. That leaves i at 1, so the title can
            // sit at row i - 1 = 0 and span rows 0 and 1.
            rd = new RowDefinition();
            aijGrid.RowDefinitions.Add(rd);
            i++;
            rd = new RowDefinition();
            aijGrid.RowDefinitions.Add(rd);
            i++;
            GridTB = new TextBlock();
            GridTB.FontWeight = System.Windows.FontWeights.Bold;
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;

            GridTB.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(GridTB, i - 1);
            Grid.SetRowSpan(GridTB, 2);
            Grid.SetColumn(GridTB, 0);
            // A span of 13 covers columns 0 through 12, so the title is centered across the whole
            // table.
            Grid.SetColumnSpan(GridTB, 13);
            Run run;
            // dl1 is the place text at the start of the location line. Chart types other than 0
            // and 11 use the second fixed string in place of the first.
            string dl1 = "Delhi";
            if (ChartType != 0 && ChartType != 11)
            {
                dl1 = "fnYyh";
            }
            // ChartType 1 builds the title from five runs. This lets the start and end years use
            // NumberFont at TitleFontSize - 3 while the words use HeadingFont at TitleFontSize.
            // Every other chart type, including 0 and 11, takes the single-run branch at
            // TitleFontSize2.
            if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // Segment 13 of PrnPanchSankrantiRpt starts the first page's title. The second and
                // third pages use segments 14 and 15 at this point, and every other title segment
                // is the same on all three pages.
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[13] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontFamily = Fonts.NumberFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = tx.Year.ToString() + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[5] + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = Fonts.NumberFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                // The end year is tx.Year + 49, so with StartYear 2000 the title runs to 2049.
                // This 49 and the xi value of 50 below must change together, or the title will not
                // match the rows printed.
                run.Text = (tx.Year + 49).ToString() + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[4] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[6];
                GridTB.Inlines.Add(run);

                aijGrid.Children.Add(GridTB);
            }
            else
            {
                // Other chart types put the whole title in one HeadingFont run. The start year
                // follows PrnPanchEkadashiRpt segment 3, and tKPTable segment 9 sits between the
                // two years.
                run = new Run();
                run.FontSize = TitleFontSize2;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[13] + " - " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[8] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " " + tx.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[9] + " " + (tx.Year + 49).ToString();
                GridTB.Inlines.Add(run);
                aijGrid.Children.Add(GridTB);
            }

            // 1
            rd = new RowDefinition();
            // The second page's title rows repeat the first page's steps on bijGrid with j, using
            // PrnPanchSankrantiRpt segment 14 in place of 13.
            bijGrid.RowDefinitions.Add(rd);
            j++;
            rd = new RowDefinition();
            bijGrid.RowDefinitions.Add(rd);
            j++;
            GridTB = new TextBlock();
            GridTB.FontWeight = System.Windows.FontWeights.Bold;
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;

            GridTB.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(GridTB, j - 1);
            Grid.SetRowSpan(GridTB, 2);
            Grid.SetColumn(GridTB, 0);
            Grid.SetColumnSpan(GridTB, 13);
            if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[14] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontFamily = Fonts.NumberFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = tx.Year.ToString() + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[5] + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = Fonts.NumberFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (tx.Year + 49).ToString() + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[4] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[6];
                GridTB.Inlines.Add(run);

                bijGrid.Children.Add(GridTB);
            }
            else
            {
                run = new Run();
                run.FontSize = TitleFontSize2;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[14] + " - " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[8] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " " + tx.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[9] + " " + (tx.Year + 49).ToString();
                GridTB.Inlines.Add(run);
                bijGrid.Children.Add(GridTB);
            }

            // 2
            rd = new RowDefinition();
            // The third page's title rows repeat the same steps on cijGrid with k, using segment
            // 15.
            cijGrid.RowDefinitions.Add(rd);
            k++;
            rd = new RowDefinition();
            cijGrid.RowDefinitions.Add(rd);
            k++;
            GridTB = new TextBlock();
            GridTB.FontWeight = System.Windows.FontWeights.Bold;
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;
            GridTB.Margin = new Thickness(BorderPadLeft, 0, BorderPadRight, 0);
            Grid.SetRow(GridTB, k - 1);
            Grid.SetRowSpan(GridTB, 2);
            Grid.SetColumn(GridTB, 0);
            Grid.SetColumnSpan(GridTB, 13);

            if (ChartType == 1)
            {
                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[15] + " " + Separator + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontFamily = Fonts.NumberFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = tx.Year.ToString() + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[5] + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize - 3;
                run.FontWeight = System.Windows.FontWeights.Bold;
                run.FontFamily = Fonts.NumberFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = (tx.Year + 49).ToString() + " ";
                GridTB.Inlines.Add(run);

                run = new Run();
                run.FontSize = TitleFontSize;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[4] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[6];
                GridTB.Inlines.Add(run);

                cijGrid.Children.Add(GridTB);
            }
            else
            {
                run = new Run();
                run.FontSize = TitleFontSize2;
                run.FontFamily = Fonts.HeadingFont;
                run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchSankrantiRpt"), ref languageStrings)[15] + " - " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[8] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3] + " " + tx.Year.ToString() + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("tKPTable"), ref languageStrings)[9] + " " + (tx.Year + 49).ToString();
                GridTB.Inlines.Add(run);
                cijGrid.Children.Add(GridTB);
            }

            // 3
            rd = new RowDefinition();
            // Row 2 holds the location line, centered across all 13 columns.
            aijGrid.RowDefinitions.Add(rd);
            i++;
            // DateLocationTime
            GridTB = new TextBlock();
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(GridTB, i);
            Grid.SetColumn(GridTB, 0);
            Grid.SetColumnSpan(GridTB, 13);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = dl1 + separatorText + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[7];
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.NumberFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // Both numeric parts of this line are fixed text in NumberFont at CellFontSize. Only
            // the direction words after them come from ActiveSet, so a different ActiveSet changes
            // those words but not the numbers.
            run.Text = " : " + "28:39" + " ";
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            // DirectionLbl maps ActiveSet.Latitude.Direction to a value that, cast to int, indexes
            // the segments of DirectionLabels. Segment 8 of lBirthDetails follows it in the same
            // run.
            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[8];
            GridTB.Inlines.Add(run);
            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.NumberFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = " : " + "77:13" + " ";
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            GridTB.Inlines.Add(run);

            aijGrid.Children.Add(GridTB);

            // The location line is copied onto bijGrid at row j = 2 with the same runs. A change
            // to it has to be made in all three copies.
            rd = new RowDefinition();
            bijGrid.RowDefinitions.Add(rd);
            j++;
            // DateLocationTime
            GridTB = new TextBlock();
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(GridTB, j);
            Grid.SetColumn(GridTB, 0);
            Grid.SetColumnSpan(GridTB, 13);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = dl1 + separatorText + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[7];
            GridTB.Inlines.Add(run);
            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.NumberFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = " : " + "28:39" + " ";
            GridTB.Inlines.Add(run);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[8];
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.NumberFont;
            run.Text = " : " + "77:13" + " ";
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            GridTB.Inlines.Add(run);

            bijGrid.Children.Add(GridTB);

            // Third copy of the location line, on cijGrid at row k = 2.
            rd = new RowDefinition();
            cijGrid.RowDefinitions.Add(rd);
            k++;
            // DateLocationTime
            GridTB = new TextBlock();
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(GridTB, k);
            Grid.SetColumn(GridTB, 0);
            Grid.SetColumnSpan(GridTB, 13);
            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = dl1 + separatorText + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[7];
            GridTB.Inlines.Add(run);
            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.NumberFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = " : " + "28:39" + " ";
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Latitude.Direction)] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("lBirthDetails"), ref languageStrings)[8];
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = CellFontSize;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.NumberFont;
            run.Text = " : " + "77:13" + " ";
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            GridTB.Inlines.Add(run);

            run = new Run();
            run.FontSize = SmallFontSize2;
            run.FontWeight = System.Windows.FontWeights.Bold;
            run.FontFamily = Fonts.LabelFont;
            run.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            run.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("DirectionLabels"), ref languageStrings)[(int)DallaRa.GlobalFunction.DirectionLbl(DallaRa.GlobalFunction.ActiveSet.Longitude.Direction)];
            GridTB.Inlines.Add(run);

            cijGrid.Children.Add(GridTB);

            // 4
            aijGrid.RowDefinitions.Add(new RowDefinition());
            // Six empty rows, 3 to 8, make up most of the header band. With the row added before
            // the band label, the band runs from row 3 to row 9. The border lines at rows 3 and 9
            // and the first five-year rule at row 14 depend on this count.
            i++;
            aijGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            aijGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            aijGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            aijGrid.RowDefinitions.Add(new RowDefinition());
            i++;
            aijGrid.RowDefinitions.Add(new RowDefinition());
            i++;

            // 5
            bijGrid.RowDefinitions.Add(new RowDefinition());
            // bijGrid gets the same six header rows, which leaves j at 8.
            j++;
            bijGrid.RowDefinitions.Add(new RowDefinition());
            j++;
            bijGrid.RowDefinitions.Add(new RowDefinition());
            j++;
            bijGrid.RowDefinitions.Add(new RowDefinition());
            j++;
            bijGrid.RowDefinitions.Add(new RowDefinition());
            j++;
            bijGrid.RowDefinitions.Add(new RowDefinition());
            j++;

            // cijGrid gets the same six header rows, which leaves k at 8.
            cijGrid.RowDefinitions.Add(new RowDefinition());
            k++;
            cijGrid.RowDefinitions.Add(new RowDefinition());
            k++;
            cijGrid.RowDefinitions.Add(new RowDefinition());
            k++;
            cijGrid.RowDefinitions.Add(new RowDefinition());
            k++;
            cijGrid.RowDefinitions.Add(new RowDefinition());
            k++;
            cijGrid.RowDefinitions.Add(new RowDefinition());
            k++;

            // Ekd1
            aijGrid.RowDefinitions.Add(new RowDefinition());
            // Row 9 closes the header band and leaves i at 9. The label below sits in column 0 at
            // the fixed row 3 with a span of 7, so it covers rows 3 to 9 above the year column.
            i++;
            GridTB = new TextBlock();
            // A LayoutTransform, unlike a RenderTransform, makes the Grid measure the rotated
            // size. The text therefore runs bottom to top and takes its length from the tall band
            // instead of the narrow column.
            GridTB.LayoutTransform = new RotateTransform(-90);
            GridTB.FontSize = TitleFontSize2;
            GridTB.FontWeight = System.Windows.FontWeights.Bold;
            GridTB.FontFamily = Fonts.LabelFont;
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;
            GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(GridTB, 3);
            Grid.SetRowSpan(GridTB, 7);
            Grid.SetColumn(GridTB, 0);
            GridTB.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3];
            aijGrid.Children.Add(GridTB);

            // Ekd2
            bijGrid.RowDefinitions.Add(new RowDefinition());
            // The same band row and rotated label for bijGrid.
            j++;
            GridTB = new TextBlock();
            GridTB.LayoutTransform = new RotateTransform(-90);
            GridTB.FontSize = TitleFontSize2;
            GridTB.FontWeight = System.Windows.FontWeights.Bold;
            GridTB.FontFamily = Fonts.LabelFont;
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;
            GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(GridTB, 3);
            Grid.SetRowSpan(GridTB, 7);
            Grid.SetColumn(GridTB, 0);
            GridTB.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3];
            bijGrid.Children.Add(GridTB);

            // Ekd3
            cijGrid.RowDefinitions.Add(new RowDefinition());
            // The same band row and rotated label for cijGrid.
            k++;
            GridTB = new TextBlock();
            GridTB.LayoutTransform = new RotateTransform(-90);
            GridTB.FontSize = TitleFontSize2;
            GridTB.FontWeight = System.Windows.FontWeights.Bold;
            GridTB.FontFamily = Fonts.LabelFont;
            GridTB.HorizontalAlignment = HorizontalAlignment.Center;
            GridTB.VerticalAlignment = VerticalAlignment.Center;
            GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
            Grid.SetRow(GridTB, 3);
            Grid.SetRowSpan(GridTB, 7);
            Grid.SetColumn(GridTB, 0);
            GridTB.Text = GlobalState.ExpandTemplateSegments(languageStrings.GetString("PrnPanchEkadashiRpt"), ref languageStrings)[3];
            cijGrid.Children.Add(GridTB);

            // li1 first holds each header's suffix text and is later reused for each cell's raw
            // database value. laj, lak and lal are scratch values for decoding one xD4 entry.
            string li1 = ""; int laj = 0, lak = 0, lal = 0;
            // First-page headers: keys 0–11 go to columns 1–12. Each caption is xD1[m], with an
            // optional second line decoded from xD4[m].
            for (int m = 0; m < 12; m++)
            {
                li1 = "";
                // The suffix is built only when xD6[m] converts to 2. Convert.ToInt32 turns the
                // null from a missing Hashtable key into 0, so such keys get no suffix.
                if (Convert.ToInt32(xD6[m]) == 2)
                {
                    // xD4[m] packs two parts: laj is the value divided by 100 and rounded down,
                    // and lak is the last two digits. For 530, laj is 5 and lak is 30.
                    lal = Convert.ToInt32(xD4[m]);
                    laj = Convert.ToInt32(Math.Floor(lal / 100.0));
                    lak = Convert.ToInt32(lal % 100);
                    // lal becomes lak reduced through FloorRemainderFloat by 15. Read as the
                    // remainder, 530 gives 0, 508 gives 8 and 520 gives 5. Zero takes the branch
                    // with MuhuratPakshAmavasPurnima segments and no number; any other value takes
                    // the PakshaNames branch and appends lal.
                    lal = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(lak, 15.0f));
                    if (lal == 0)
                    {
                        // lak above 15 selects FestivalNames[laj] after laj is wrapped by 12. So
                        // 530 uses index 5 with segment 3, and a laj of 12 wraps to index 0.
                        if (lak > 15)
                        {
                            laj = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(laj, 12.0f));
                            li1 = "\r\n" + FestivalNames[laj] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuhuratPakshAmavasPurnima"), ref languageStrings)[3];
                        }
                        else
                        {
                            // lak of 15 or less selects FestivalNames[laj - 1] with segment 1, so
                            // 515 uses index 4. A laj of 0 would index -1 here, so such values
                            // need laj of at least 1.
                            li1 = "\r\n" + FestivalNames[laj - 1] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuhuratPakshAmavasPurnima"), ref languageStrings)[1];
                        }
                    }
                    else
                    {
                        // The same split applies for a non-zero lal. lak above 15 uses the wrapped
                        // laj with PakshaNames[1], and lak up to 15 uses laj - 1 with
                        // PakshaNames[0]. For 520 the suffix is FestivalNames[5], PakshaNames[1]
                        // and 5; for 508 it is FestivalNames[4], PakshaNames[0] and 8.
                        if (lak > 15)
                        {
                            laj = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(laj, 12.0f));
                            li1 = "\r\n" + FestivalNames[laj] + " " + PakshaNames[1];
                        }
                        else
                        {
                            li1 = "\r\n" + FestivalNames[laj - 1] + " " + PakshaNames[0];
                        }
                        li1 += " " + lal;
                    }
                }

                // Header cells are rotated like the band label and may wrap. The caption and the
                // suffix line, which li1 starts with a line break, are centered within the
                // seven-row band.
                GridTB = new TextBlock();
                GridTB.LayoutTransform = new RotateTransform(-90);
                GridTB.FontSize = TitleFontSize2;
                GridTB.FontWeight = System.Windows.FontWeights.Bold;
                GridTB.FontFamily = Fonts.LabelFont;
                GridTB.HorizontalAlignment = HorizontalAlignment.Center;
                GridTB.TextWrapping = TextWrapping.Wrap;
                GridTB.TextAlignment = TextAlignment.Center;
                GridTB.VerticalAlignment = VerticalAlignment.Center;
                GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(GridTB, 3);
                Grid.SetRowSpan(GridTB, 7);
                // Column m + 1 puts key 0 in column 1, leaving column 0 for the band label.
                Grid.SetColumn(GridTB, m + 1);
                // ToString is called on xD1[m] directly, so this loop expects keys 0–11 to be
                // present in xD1.
                GridTB.Text = xD1[m].ToString() + li1;
                aijGrid.Children.Add(GridTB);
            }

            // Second-page headers: keys 12–23 go to column m - 11, so 12 maps to column 1 and 23
            // to column 12. The suffix decoding is the same as on the first page.
            for (int m = 12; m < 24; m++)
            {
                li1 = "";
                if (Convert.ToInt32(xD6[m]) == 2)
                {
                    lal = Convert.ToInt32(xD4[m]);
                    laj = Convert.ToInt32(Math.Floor(lal / 100.0));
                    lak = Convert.ToInt32(lal % 100);
                    lal = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(lak, 15.0f));
                    if (lal == 0)
                    {
                        if (lak > 15)
                        {
                            laj = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(laj, 12.0f));
                            li1 = "\r\n" + FestivalNames[laj] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuhuratPakshAmavasPurnima"), ref languageStrings)[3];
                        }
                        else
                        {
                            li1 = "\r\n" + FestivalNames[laj - 1] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuhuratPakshAmavasPurnima"), ref languageStrings)[1];
                        }
                    }
                    else
                    {
                        if (lak > 15)
                        {
                            laj = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(laj, 12.0f));
                            li1 = "\r\n" + FestivalNames[laj] + " " + PakshaNames[1];
                        }
                        else
                        {
                            li1 = "\r\n" + FestivalNames[laj - 1] + " " + PakshaNames[0];
                        }
                        li1 += " " + lal;
                    }
                }

                GridTB = new TextBlock();
                GridTB.LayoutTransform = new RotateTransform(-90);
                GridTB.FontSize = TitleFontSize2;
                GridTB.FontWeight = System.Windows.FontWeights.Bold;
                GridTB.FontFamily = Fonts.LabelFont;
                GridTB.HorizontalAlignment = HorizontalAlignment.Center;
                GridTB.TextWrapping = TextWrapping.Wrap;
                GridTB.TextAlignment = TextAlignment.Center;
                GridTB.VerticalAlignment = VerticalAlignment.Center;
                GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                Grid.SetRow(GridTB, 3);
                Grid.SetRowSpan(GridTB, 7);
                Grid.SetColumn(GridTB, m - 11);
                GridTB.Text = xD1[m].ToString() + li1;
                bijGrid.Children.Add(GridTB);
            }

            // Third-page headers: keys 24–35 go to column m - 23, which is 1 to 12, with the same
            // suffix decoding.
            for (int m = 24; m < 36; m++)
            {
                li1 = "";
                if (Convert.ToInt32(xD6[m]) == 2)
                {
                    lal = Convert.ToInt32(xD4[m]);
                    laj = Convert.ToInt32(Math.Floor(lal / 100.0));
                    lak = Convert.ToInt32(lal % 100);
                    lal = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(lak, 15.0f));
                    if (lal == 0)
                    {
                        if (lak > 15)
                        {
                            laj = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(laj, 12.0f));
                            li1 = "\r\n" + FestivalNames[laj] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuhuratPakshAmavasPurnima"), ref languageStrings)[3];
                        }
                        else
                        {
                            li1 = "\r\n" + FestivalNames[laj - 1] + " " + GlobalState.ExpandTemplateSegments(languageStrings.GetString("MuhuratPakshAmavasPurnima"), ref languageStrings)[1];
                        }
                    }
                    else
                    {
                        if (lak > 15)
                        {
                            laj = Convert.ToInt32(CalculationHelpers.FloorRemainderFloat(laj, 12.0f));
                            li1 = "\r\n" + FestivalNames[laj] + " " + PakshaNames[1];
                        }
                        else
                        {
                            li1 = "\r\n" + FestivalNames[laj - 1] + " " + PakshaNames[0];
                        }
                        li1 += " " + lal;
                    }
                }

                // Only this loop checks xD1 for key m. A missing key leaves that header cell
                // empty, although its suffix text is still computed.
                if (xD1.Contains(m))
                {
                    GridTB = new TextBlock();
                    GridTB.LayoutTransform = new RotateTransform(-90);
                    GridTB.FontSize = TitleFontSize2;
                    GridTB.FontWeight = System.Windows.FontWeights.Bold;
                    GridTB.FontFamily = Fonts.LabelFont;
                    GridTB.HorizontalAlignment = HorizontalAlignment.Center;
                    GridTB.TextWrapping = TextWrapping.Wrap;
                    GridTB.TextAlignment = TextAlignment.Center;
                    GridTB.VerticalAlignment = VerticalAlignment.Center;
                    GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.PrimaryBrushColor);
                    Grid.SetRow(GridTB, 3);
                    Grid.SetRowSpan(GridTB, 7);
                    Grid.SetColumn(GridTB, m - 23);
                    GridTB.Text = xD1[m].ToString() + li1;
                    cijGrid.Children.Add(GridTB);
                }
            }

            // xi is the number of year rows. Fifty rows are added to each grid in one loop, so
            // every row exists before any cell is placed in it.
            int xi = 50;

            for (int a = 0; a < xi; a++)
            {
                aijGrid.RowDefinitions.Add(new RowDefinition());
                bijGrid.RowDefinitions.Add(new RowDefinition());
                cijGrid.RowDefinitions.Add(new RowDefinition());
            }
            // dtj starts one year before tx and moves forward at the top of each pass, so the
            // first year row shows tx.Year.
            DateTime dtj = new DateTime(tx.Year - 1, tx.Month, tx.Day);
            // originalRowCount holds i = 9, the last header row, so the data pass can start again
            // at the rows the year labels used.
            int originalRowCount = i;
            int countID = -1;
            // Writes the year into column 0 of each grid. i, j and k each rise once per pass, so
            // year t sits at row 10 + t in all three grids.
            for (int t = 0; t < xi; t++)
            {
                dtj = dtj.AddYears(1);

                i++;

                GridTB = new TextBlock();
                GridTB.FontSize = CellFontSize;
                GridTB.FontFamily = Fonts.NumberFont;
                // Year labels use DegreeColor, while the date cells below use TextColor.
                GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.DegreeColor);
                Grid.SetRow(GridTB, i);
                Grid.SetColumn(GridTB, 0);

                GridTB.HorizontalAlignment = HorizontalAlignment.Center;
                GridTB.VerticalAlignment = VerticalAlignment.Center;

                GridTB.Text = dtj.Year.ToString();

                aijGrid.Children.Add(GridTB);

                // 2
                j++;

                GridTB = new TextBlock();
                GridTB.FontSize = CellFontSize;
                GridTB.FontFamily = Fonts.NumberFont;
                GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.DegreeColor);
                Grid.SetRow(GridTB, j);
                Grid.SetColumn(GridTB, 0);

                GridTB.HorizontalAlignment = HorizontalAlignment.Center;
                GridTB.VerticalAlignment = VerticalAlignment.Center;

                GridTB.Text = dtj.Year.ToString();

                bijGrid.Children.Add(GridTB);

                // 3
                k++;

                GridTB = new TextBlock();
                GridTB.FontSize = CellFontSize;
                GridTB.FontFamily = Fonts.NumberFont;
                GridTB.Foreground = new SolidColorBrush(GlobalState.Palette.DegreeColor);
                Grid.SetRow(GridTB, k);
                Grid.SetColumn(GridTB, 0);

                GridTB.HorizontalAlignment = HorizontalAlignment.Center;
                GridTB.VerticalAlignment = VerticalAlignment.Center;

                GridTB.Text = dtj.Year.ToString();

                cijGrid.Children.Add(GridTB);
            }
            // dtj, i, j and k are reset so the data pass walks the same years and rows as the
            // year-label pass. Both passes must keep the same start and step, or the dates will
            // not line up with their years.
            dtj = new DateTime(tx.Year - 1, tx.Month, tx.Day);
            int originalRo = originalRowCount;
            i = originalRo;

            j = originalRo;

            k = originalRo;
            string lfb = "";

            Run run1 = new Run();
            TextBlock viewBox1 = new TextBlock();
            TextBlock outputTextBlock = new TextBlock();
            // Each pass handles one year and fills columns 1–12 on all three grids from a single
            // query result.
            for (int t = 0; t < xi; t++)
            {
                i = i + 1;
                countID = 0;
                dtj = dtj.AddYears(1);

                // The query runs once per year, 50 times in all, and yearTable is shared by the
                // three column loops below.
                DataTable yearTable = DallaRa.DBModule.GetDataTable("Select * from Festival_Jain_Delhi where year=" + dtj.Year, "LeoMaster", true);
                // Keys 0–11 of xD2 fill aijGrid. countID starts at 0 and rises before each
                // placement, so the cells land in columns 1 to 12.
                for (int lx = 0; lx < 12; lx++)
                {
                    // Each year's cell is read from the column named by the xD2 entry, with spaces
                    // turned into underscores. So xD2 at indexes 0–35 must name columns that exist
                    // in Festival_Jain_Delhi. Only Rows[0] is read; a year with no row reads as
                    // empty and gets the dash placeholder.
                    li1 = yearTable.Rows.Count > 0 ? yearTable.Rows[0][xD2[lx].ToString().Replace(' ', '_')].ToString() : "";
                    // A value of 5 characters or fewer counts as no date and gets the dash
                    // placeholder. Otherwise the last character is dropped and the rest is split
                    // on commas. Each piece must read day, month name and year, separated by
                    // single spaces with nothing before the day, because the pieces are indexed 0,
                    // 1 and 2 below. Two pieces print as "07 x/21 y", where x and y are the
                    // MonthNamesShort entries.
                    if (li1.Length > 5)
                    {
                        li1 = li1.Substring(0, li1.Length - 1);
                        var lfa = li1.Split(',');
                        outputTextBlock = new TextBlock();
                        Viewbox viewBox = new Viewbox();
                        viewBox.Stretch = System.Windows.Media.Stretch.Fill;
                        for (int result = 0; result < lfa.Length; result++)
                        {
                            lfb = "";
                            if (result > 0)
                            {
                                lfb = "/";
                            }
                            var text = lfa[result];
                            string[] dtja = text.Split(' ');
                            // Each piece becomes a DateTime only so its Day and Month can be read
                            // back. IndexOfMonth must return 0–11 for the month name or the
                            // constructor throws; a non-numeric day or year, or a day the month
                            // lacks, also throws.
                            DateTime dtj1 = new DateTime(Convert.ToInt32(dtja[2]), IndexOfMonth(dtja[1]) + 1, Convert.ToInt32(dtja[0]));
                            run1 = new Run();
                            run1.FontSize = CellFontSize;
                            run1.FontFamily = Fonts.NumberFont;
                            // D2 pads the day to two digits, so 7 prints as 07. Every piece after
                            // the first starts with a slash.
                            run1.Text = lfb + dtj1.Day.ToString("D2") + " ";
                            outputTextBlock.Inlines.Add(run1);
                            run1 = new Run();
                            run1.FontSize = SmallFontSize2;
                            run1.FontFamily = Fonts.HeadingFont;
                            // The month shows as the MonthNamesShort entry for Month - 1, in
                            // HeadingFont at SmallFontSize2, not as the month text read from the
                            // database.
                            run1.Text = MonthNamesShort[dtj1.Month - 1];
                            outputTextBlock.Inlines.Add(run1);
                        }
                        // With two or more dates, the text goes in a Viewbox with Stretch.Fill,
                        // which scales it to the space it gets; a single date is added as is.
                        // Either way the outer TextBlock aligns right with a right margin of 2.
                        if (lfa.Length > 1)
                        {
                            viewBox1 = new TextBlock();
                            viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                            viewBox1.HorizontalAlignment = HorizontalAlignment.Right;
                            viewBox1.VerticalAlignment = VerticalAlignment.Center;
                            viewBox1.Margin = new Thickness(0, 0, 2, 0);
                            outputTextBlock.Margin = new Thickness(0, 1, 0, 1);
                            viewBox.Child = outputTextBlock;
                            // Inlines.Add accepts a UIElement and wraps it in an
                            // InlineUIContainer, which lets the Viewbox sit inside the TextBlock's
                            // text.
                            viewBox1.Inlines.Add(viewBox);
                        }
                        else
                        {
                            viewBox1 = new TextBlock();
                            viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                            viewBox1.HorizontalAlignment = HorizontalAlignment.Right;
                            viewBox1.VerticalAlignment = VerticalAlignment.Center;
                            viewBox1.Margin = new Thickness(0, 0, 2, 0);
                            viewBox1.Inlines.Add(outputTextBlock);
                        }
                    }
                    else
                    {
                        // Empty grids need to be filled to avoid white gaps printing.
                        viewBox1 = new TextBlock();
                        // The placeholder is centered, while date cells align right.
                        viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        viewBox1.HorizontalAlignment = HorizontalAlignment.Center;
                        viewBox1.VerticalAlignment = VerticalAlignment.Center;
                        viewBox1.Margin = new Thickness(0, 0, 2, 0);
                        run1 = new Run();
                        run1.FontSize = CellFontSize;
                        run1.FontFamily = Fonts.NumberFont;
                        run1.Text = "-----";
                        viewBox1.Inlines.Add(run1);
                    }
                    // The cell goes in row i, which is the row of this year's label.
                    countID += 1;
                    Grid.SetRow(viewBox1, i);
                    Grid.SetColumn(viewBox1, countID);
                    aijGrid.Children.Add(viewBox1);
                }
                // j moves to this year's row on bijGrid just before its loop; k does the same
                // before the third loop.
                j = j + 1;

                countID = 0;
                // Keys 12–23 of xD2 fill bijGrid columns 1–12, with the same parsing as on the
                // first page.
                for (int lx = 12; lx < 24; lx++)
                {
                    // A DBNull field gives an empty string from ToString, so a null column value
                    // prints the placeholder, the same as a year with no row.
                    li1 = yearTable.Rows.Count > 0 ? yearTable.Rows[0][xD2[lx].ToString().Replace(' ', '_')].ToString() : "";
                    if (li1.Length > 5)
                    {
                        li1 = li1.Substring(0, li1.Length - 1);
                        var lfa = li1.Split(',');
                        outputTextBlock = new TextBlock();
                        Viewbox viewBox = new Viewbox();
                        viewBox.Stretch = System.Windows.Media.Stretch.Fill;
                        for (int result = 0; result < lfa.Length; result++)
                        {
                            lfb = "";
                            if (result > 0)
                            {
                                lfb = "/";
                            }
                            var text = lfa[result];
                            string[] dtja = text.Split(' ');
                            DateTime dtj1 = new DateTime(Convert.ToInt32(dtja[2]), IndexOfMonth(dtja[1]) + 1, Convert.ToInt32(dtja[0]));
                            run1 = new Run();
                            run1.FontSize = CellFontSize;
                            run1.FontFamily = Fonts.NumberFont;
                            run1.Text = lfb + dtj1.Day.ToString("D2") + " ";
                            outputTextBlock.Inlines.Add(run1);
                            run1 = new Run();
                            run1.FontSize = SmallFontSize2;
                            run1.FontFamily = Fonts.HeadingFont;
                            run1.Text = MonthNamesShort[dtj1.Month - 1];
                            outputTextBlock.Inlines.Add(run1);
                        }
                        if (lfa.Length > 1)
                        {
                            outputTextBlock.Margin = new Thickness(0, 1, 0, 1);
                            viewBox.Child = outputTextBlock;
                            viewBox1 = new TextBlock();
                            viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                            viewBox1.HorizontalAlignment = HorizontalAlignment.Right;
                            viewBox1.VerticalAlignment = VerticalAlignment.Center;
                            viewBox1.Margin = new Thickness(0, 0, 2, 0);
                            viewBox1.Inlines.Add(viewBox);
                        }
                        else
                        {
                            viewBox1 = new TextBlock();
                            viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                            viewBox1.HorizontalAlignment = HorizontalAlignment.Right;
                            viewBox1.VerticalAlignment = VerticalAlignment.Center;
                            viewBox1.Margin = new Thickness(0, 0, 2, 0);
                            viewBox1.Inlines.Add(outputTextBlock);
                        }
                    }
                    else
                    {
                        // Empty grids need to be filled to avoid white gaps printing.
                        viewBox1 = new TextBlock();
                        viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        viewBox1.HorizontalAlignment = HorizontalAlignment.Center;
                        viewBox1.VerticalAlignment = VerticalAlignment.Center;
                        viewBox1.Margin = new Thickness(0, 0, 2, 0);
                        run1 = new Run();
                        run1.FontSize = CellFontSize;
                        run1.FontFamily = Fonts.NumberFont;
                        run1.Text = "-----";
                        viewBox1.Inlines.Add(run1);
                    }
                    countID += 1;
                    Grid.SetRow(viewBox1, j);
                    Grid.SetColumn(viewBox1, countID);
                    bijGrid.Children.Add(viewBox1);
                }

                countID = 0;
                k = k + 1;

                // Keys 24–35 of xD2 fill cijGrid columns 1–12, with the same parsing again.
                for (int lx = 24; lx < 36; lx++)
                {
                    li1 = yearTable.Rows.Count > 0 ? yearTable.Rows[0][xD2[lx].ToString().Replace(' ', '_')].ToString() : "";
                    if (li1.Length > 5)
                    {
                        li1 = li1.Substring(0, li1.Length - 1);
                        var lfa = li1.Split(',');
                        outputTextBlock = new TextBlock();
                        Viewbox viewBox = new Viewbox();
                        viewBox.Stretch = System.Windows.Media.Stretch.Fill;
                        for (int result = 0; result < lfa.Length; result++)
                        {
                            lfb = "";
                            if (result > 0)
                            {
                                lfb = "/";
                            }
                            var text = lfa[result];
                            string[] dtja = text.Split(' ');
                            DateTime dtj1 = new DateTime(Convert.ToInt32(dtja[2]), IndexOfMonth(dtja[1]) + 1, Convert.ToInt32(dtja[0]));
                            run1 = new Run();
                            run1.FontSize = CellFontSize;
                            run1.FontFamily = Fonts.NumberFont;
                            run1.Text = lfb + dtj1.Day.ToString("D2") + " ";
                            outputTextBlock.Inlines.Add(run1);
                            run1 = new Run();
                            run1.FontSize = SmallFontSize2;
                            run1.FontFamily = Fonts.HeadingFont;
                            run1.Text = MonthNamesShort[dtj1.Month - 1];
                            outputTextBlock.Inlines.Add(run1);
                        }
                        if (lfa.Length > 1)
                        {
                            outputTextBlock.Margin = new Thickness(0, 1, 0, 1);
                            viewBox.Child = outputTextBlock;
                            viewBox1 = new TextBlock();
                            viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                            viewBox1.HorizontalAlignment = HorizontalAlignment.Right;
                            viewBox1.VerticalAlignment = VerticalAlignment.Center;
                            viewBox1.Margin = new Thickness(0, 0, 2, 0);
                            viewBox1.Inlines.Add(viewBox);
                        }
                        else
                        {
                            viewBox1 = new TextBlock();
                            viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                            viewBox1.HorizontalAlignment = HorizontalAlignment.Right;
                            viewBox1.VerticalAlignment = VerticalAlignment.Center;
                            viewBox1.Margin = new Thickness(0, 0, 2, 0);
                            viewBox1.Inlines.Add(outputTextBlock);
                        }
                    }
                    else
                    {
                        // Empty grids need to be filled to avoid white gaps printing.
                        viewBox1 = new TextBlock();
                        viewBox1.Foreground = new SolidColorBrush(GlobalState.Palette.TextColor);
                        viewBox1.HorizontalAlignment = HorizontalAlignment.Center;
                        viewBox1.VerticalAlignment = VerticalAlignment.Center;
                        viewBox1.Margin = new Thickness(0, 0, 2, 0);
                        run1 = new Run();
                        run1.FontSize = CellFontSize;
                        run1.FontFamily = Fonts.NumberFont;
                        run1.Text = "-----";
                        viewBox1.Inlines.Add(run1);
                    }
                    countID += 1;
                    Grid.SetRow(viewBox1, k);
                    Grid.SetColumn(viewBox1, countID);
                    cijGrid.Children.Add(viewBox1);
                }
            }

            // border first line
            Border border = new Border();
            // A Border with no child and VerticalAlignment Top shrinks to its bottom edge of 1,
            // which draws a line at the top of row 3, where the header band starts.
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            aijGrid.Children.Add(border);

            // border second line
            border = new Border();
            // The same shape aligned Bottom in row 9 draws the line under the header band.
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 9);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            aijGrid.Children.Add(border);

            // every 5 rows draw a border
            for (int r = 1; r < i / 5; r++)
            {
                // With i at 59, the loop runs r = 1 to 10 and puts a 0.5 line under rows 14, 19
                // and so on up to 59. This closes each group of five years; rows 10–14 hold the
                // first five.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.GridLineColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, (r * 5) + 9);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                aijGrid.Children.Add(border);
            }

            // Each of columns 0–12 gets a 0.25 rule. The Border has only a left edge and aligns
            // Right, so it collapses to a thin line at the column's right edge.
            for (int c = 0; c < 13; c++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, c);
                // The span i + 1 starts at row 3 and reaches past row 59. Grid limits a span to
                // the rows that exist, so the rule runs down to the last year row.
                Grid.SetRowSpan(border, i + 1);
                aijGrid.Children.Add(border);
            }

            // Without the frame, the outer left and right edges and the bottom line are drawn here
            // as separate rules. With the frame, the outline of the enclosing Border set up below
            // takes their place.
            if (!framedLayout)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                // Column 13 lies past the last column, and Grid places it in column 12. Aligned
                // Right, this rule sits on the table's right edge.
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, i + 1);
                aijGrid.Children.Add(border);

                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, i + 1);
                aijGrid.Children.Add(border);

                // border last line
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                // Row i is 59, the last year row, so this line closes the table.
                Grid.SetRow(border, i);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                aijGrid.Children.Add(border);
            }

            // The same header lines, five-year rules, column rules and unframed edges are now
            // drawn on bijGrid using j.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            bijGrid.Children.Add(border);

            // border second line
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 9);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            bijGrid.Children.Add(border);

            // every 5 rows draw a border
            for (int r = 1; r < j / 5; r++)
            {
                // The same five-year rule as on the first page, with j also at 59.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.GridLineColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, (r * 5) + 9);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                bijGrid.Children.Add(border);
            }

            // Column rules for bijGrid, shaped as on the first page.
            for (int c = 0; c < 13; c++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, c);
                Grid.SetRowSpan(border, j + 1);
                bijGrid.Children.Add(border);
            }

            // Unframed outer edges and bottom line for bijGrid.
            if (!framedLayout)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, j + 1);
                bijGrid.Children.Add(border);

                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, j + 1);
                bijGrid.Children.Add(border);

                // border last line
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, j);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                bijGrid.Children.Add(border);
            }

            // The same set of lines again, on cijGrid using k.
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 3);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            cijGrid.Children.Add(border);

            // border second line
            border = new Border();
            border.BorderThickness = new Thickness(0, 0, 0, 1);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, 9);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 13);
            cijGrid.Children.Add(border);

            // every 5 rows draw a border
            for (int r = 1; r < k / 5; r++)
            {
                // The same five-year rule for cijGrid, with k at 59.
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 0.5);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.GridLineColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, (r * 5) + 9);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                cijGrid.Children.Add(border);
            }

            // Column rules for cijGrid.
            for (int c = 0; c < 13; c++)
            {
                border = new Border();
                border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, c);
                Grid.SetRowSpan(border, k + 1);
                cijGrid.Children.Add(border);
            }

            // Unframed outer edges and bottom line for cijGrid.
            if (!framedLayout)
            {
                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 13);
                Grid.SetRowSpan(border, k + 1);
                cijGrid.Children.Add(border);

                border = new Border();
                border.BorderThickness = new Thickness(1, 0, 0, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 3);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, k + 1);
                cijGrid.Children.Add(border);

                // border last line
                border = new Border();
                border.BorderThickness = new Thickness(0, 0, 0, 1);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, k);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 13);
                cijGrid.Children.Add(border);
            }

            // rest
            border = new Border();
            // The wrapper Border is created in both layouts. It gets a visible outline of 1 and
            // rounded corners only when framedLayout is set.
            if (framedLayout)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }

            int offset = 5;
            // AddRangeRowRules gets the grid by ref with 2, offset + 1 = 6 and the grid's last row
            // index. The second and third pages use the same arguments with their own counters.
            AddRangeRowRules(ref aijGrid, 2, offset + 1, i);

            // AddVerticalRulesAt gets 1, the column list 0, 2 and 4, and the last row index.
            int[] x1 = { 0, 2, 4 };
            AddVerticalRulesAt(ref aijGrid, 1, x1, i);
            // Nesting order is aijGrid inside the Border, the Border inside BluePrint, BluePrint
            // inside HT, and HT on Page. A WPF element can have only one parent, which is why each
            // page gets a new Border, Viewbox and HT.
            border.Child = aijGrid;
            BluePrint.Child = border;
            HT.Children.Add(BluePrint);
            Page.Children.Add(HT);

            // PrintChartPage is called with the same fixed arguments after the first and the
            // second grids.
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // In range printing, PageNumber2 reaching MaxPages ends the method here, so the later
            // pages are not placed. Otherwise only PageNumber2 advances, and AddCurrentPage is not
            // called on this path.
            if (isRangePrint)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }
                else
                {
                    PageNumber2 = PageNumber2 + 1;
                }
            }
            else
            {
                // In normal printing both counters rise and AddCurrentPage runs. A label of
                // PageLabelPrefix, a dash and PageNumber2 in brackets is stored under the new
                // PageNumber; for example, prefix P with PageNumber2 4 gives P-[4].
                PageNumber = PageNumber + 1;
                AddCurrentPage();
                PageNumber2 = PageNumber2 + 1;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // A fresh page for bijGrid, set up with the same three calls as the first page.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);

            HT = new Grid();
            rd = new RowDefinition();
            HT.RowDefinitions.Add(rd);
            cd = new ColumnDefinition();
            HT.ColumnDefinitions.Add(cd);
            BluePrint = new Viewbox();

            // posX and posY from the first page are reused, not recomputed after this ComputeScale
            // call. bijGrid's size and column widths were also fixed when it was built; only HT
            // reads WidthScale and HeightScale again.
            HT.Margin = new Thickness(posX, posY, right, bottom);
            HT.Width = width * WidthScale;
            HT.Height = height * HeightScale;
            HT.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(BluePrint, 0);
            Grid.SetColumn(BluePrint, 0);
            BluePrint.HorizontalAlignment = HorizontalAlignment.Left;
            BluePrint.Stretch = System.Windows.Media.Stretch.Fill;

            border = new Border();
            if (framedLayout)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }

            offset = 5;
            // The same rule calls for the second page, with j as the last row.
            AddRangeRowRules(ref bijGrid, 2, offset + 1, j);

            x1 = new int[] { 0, 2, 4 };
            AddVerticalRulesAt(ref bijGrid, 1, x1, j);
            border.Child = bijGrid;
            BluePrint.Child = border;
            HT.Children.Add(BluePrint);
            Page.Children.Add(HT);

            // The second page is printed and counted the same way as the first.
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            if (isRangePrint)
            {
                if (MaxPages == PageNumber2)
                {
                    return;
                }
                else
                {
                    PageNumber2 = PageNumber2 + 1;
                }
            }
            else
            {
                PageNumber = PageNumber + 1;
                AddCurrentPage();
                PageNumber2 = PageNumber2 + 1;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // Third-page setup for cijGrid, with the same three calls.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);

            HT = new Grid();
            rd = new RowDefinition();
            HT.RowDefinitions.Add(rd);
            cd = new ColumnDefinition();
            HT.ColumnDefinitions.Add(cd);
            BluePrint = new Viewbox();

            HT.Margin = new Thickness(posX, posY, right, bottom);
            HT.Width = width * WidthScale;
            HT.Height = height * HeightScale;
            HT.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(BluePrint, 0);
            Grid.SetColumn(BluePrint, 0);
            BluePrint.HorizontalAlignment = HorizontalAlignment.Left;
            BluePrint.Stretch = System.Windows.Media.Stretch.Fill;

            border = new Border();
            if (framedLayout)
            {
                border.BorderThickness = new Thickness(1, 1, 1, 1);
                border.BorderBrush = new SolidColorBrush(GlobalState.Palette.BorderColor);
                border.CornerRadius = new CornerRadius(BorderRadius);
            }

            offset = 5;
            // Rule calls for the third page, with k as the last row.
            AddRangeRowRules(ref cijGrid, 2, offset + 1, k);

            x1 = new int[] { 0, 2, 4 };
            AddVerticalRulesAt(ref cijGrid, 1, x1, k);
            border.Child = cijGrid;
            BluePrint.Child = border;
            HT.Children.Add(BluePrint);
            // The third page is only added to Page. No PrintChartPage call or page-number change
            // follows it in this method.
            Page.Children.Add(HT);
        }

        #endregion

    }
}

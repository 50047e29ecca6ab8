/*
 * Builds a two-page printable table of Muslim festival dates covering fifty Gregorian years, for
 * Delhi or for Ujjain depending on the selected city. The method first sets city-dependent symbols
 * and labels and derives font sizes from the page scale. It then asks
 * Panchang.PanchangYearlyFestivalReport for the festival names, the header captions and each
 * festival's encoded Hijri month and day. Two WPF grids are filled side by side: gridBanner1 for
 * page one and gridBanner3 for page two, each with the same title, place line, rotated headers and
 * one data row per database row, read year by year. Rules and borders are then drawn, page one is
 * placed on this.Page with a footer and page counters, and only after that is a new page started
 * for page two.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds two printed pages of Muslim festival dates for the chosen city. Each page grid
        /// has 13 columns: a year range (width 60), the Hijri year (width 41) and eleven festival
        /// columns (width 49 each), all scaled by ScaleX. Page one holds the first eleven
        /// festivals and page two the rest. Page one is added before page two is started.
        /// </summary>
        void BuildFestivalReport(double lMargin, double rMargin, double tMargin, double bMargin, double pWidth, double pHeight)
        {
            // Decides three things further down: the order of ComparisonSymbols, the place label
            // and coordinates in the header, and which festival table is queried.
            Boolean isDelhi = false;
            Run txtEng;

            // String equality is exact and case-sensitive, so any other city name, or a null City,
            // falls to the Ujjain branch.
            if (GlobalFunction.MaleSet.City == "Delhi")
            {
                // ComparisonSymbols is a shared field, so the swapped order is visible to any
                // other LeoPrinting code that reads it after this report runs.
                isDelhi = true; ComparisonSymbols = new string[2] { "*", "+" };
            }
            else
                ComparisonSymbols = new string[2] { "+", "*" };

            // Only left and top are passed through ScaleHorizontal and ScaleVertical; right and
            // bottom go into the outer grid's Margin exactly as the caller passed them.
            double tmpleft = lMargin, tmpright = rMargin, tmpbottom = bMargin;
            // ComputeScale is called before the first read of ScaleX, ScaleY and the Scale helpers
            // in this method. Page two repeats StartPage, BaseOffset and ComputeScale with the
            // same page size.
            StartPage();
            // BaseOffset is reset here and again before page two, so each page starts from zero
            // whatever an earlier report left in it.
            BaseOffset = 0;
            ComputeScale(pWidth, pHeight);
            double actual_left = ScaleHorizontal(tmpleft), actual_top = ScaleVertical(tMargin);
            // The smaller of the two scale factors is used so text scaled by it fits both across
            // and down the page. For example, ScaleX 1.2 and ScaleY 0.9 give 0.9.
            double lfct = ScaleX;
            if (ScaleX > ScaleY) lfct = ScaleY;

            // Chart types 0 and 11 share one smaller font set and every other type uses the larger
            // set. The int cast truncates: with BaseSize 10, Padding 1 and lfct 0.9,
            // SmallFontSize2 is (int)(12 * 0.9) = 10 in this branch and (int)(8 * 0.9) = 7 in the
            // other.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 1 + Padding) * lfct);
                TitleFontSize = (int)((TitleBaseSize + Padding) * lfct);
                // TitleFontSize2 is computed the same way in both branches.
                TitleFontSize2 = (int)((BaseSize + 1) * lfct);
                CellFontSize = (int)((BaseSize - 2 + Padding) * lfct);
            }
            else
            {
                // These sizes are written to fields, so other LeoPrinting methods run later will
                // see the values chosen here.
                SmallFontSize2 = (int)((BaseSize - 3 + Padding) * lfct);
                TitleFontSize = (int)((HeaderFontBase - 1) * lfct);
                TitleFontSize2 = (int)((BaseSize + 1) * lfct);
                CellFontSize = (int)((ValueBaseSize - 3 + Padding) * lfct);
            }

            // dtToday holds 1 January of StartYear, not the current date. Only its Year is read,
            // for the titles and as the base of the year loop.
            DtType strtDt = new DtType(), dtToday = new DtType();
            Panchang leoFest = new Panchang();

            // Both report calls get this fixed start date. The years printed in the table come
            // from StartYear and the database, not from strtDt.
            strtDt.StrToDtType("01/04/2000");
            // StartYear must be a valid DateTime year. Because the year loop later builds a date
            // two years earlier, it must also be at least 3, or that constructor throws.
            DateTime dt = new DateTime((int)StartYear, 1, 1);
            dtToday.Day = dt.Day; dtToday.Month = dt.Month; dtToday.Year = dt.Year;
            // The Hashtables are filled by the report calls. fstNmList, fstOUt and dtOut are
            // indexed by integer position further down.
            string bClr = "Muslim Festivals"; Hashtable fstOUt, fest, festDt, img, fstNmList, dtOut, panOut;
            // This call, with 0 as the final argument, is read only for fstNmList. Those names,
            // with spaces turned into underscores, are the column names looked up in the festival
            // table. fest, dtOut and panOut are overwritten by the next call.
            leoFest.PanchangYearlyFestivalReport(strtDt, bClr, 2, out fstNmList, out fest, out img, out dtOut, out panOut, 0);
            // This call, made with the current ChartType, supplies fstOUt (the header captions)
            // and dtOut (month*100+day per festival). Both must hold integer keys 0 to 21, because
            // the header loop reads i and i+11 for i up to 10 and calls ToString on each fstOUt
            // entry.
            leoFest.PanchangYearlyFestivalReport(strtDt, bClr, 2, out fstOUt, out fest, out festDt, out dtOut, out panOut, ChartType);

            // Page-one table. Its column widths add up to 60 + 41 + 11*49 = 640 units, times
            // ScaleX.
            Grid gridBanner1 = new Grid();
            gridBanner1.Width = pWidth * WidthScale; gridBanner1.Height = pHeight * HeightScale;
            ColumnDefinition gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(60 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(41 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner1.ColumnDefinitions.Add(gridBanner1Col);

            // Page-two table with exactly the same column layout, so the year and Hijri columns on
            // both pages match in width.
            Grid gridBanner3 = new Grid();
            gridBanner3.Width = pWidth * WidthScale; gridBanner3.Height = pHeight * HeightScale;
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(60 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(41 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);
            gridBanner1Col = new ColumnDefinition();
            gridBanner1Col.Width = new GridLength(49 * ScaleX); gridBanner3.ColumnDefinitions.Add(gridBanner1Col);

            // crr and crr3 track the index of the last row added to each grid. They start at -1
            // and every RowDefinitions.Add is paired with an increment, so each stays equal to its
            // grid's row count minus one.
            int crr = -1, crr3 = -1;
            TextBlock txt;

            // Single-cell outer grid sized to the scaled page and offset by the margins. The
            // Viewbox inside, with Stretch.Fill, stretches the framed table to fill that cell
            // without keeping its aspect ratio.
            Grid gridYr = new Grid(); gridYr.RowDefinitions.Add(new RowDefinition()); gridYr.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox gridYr_vb = new Viewbox();
            gridYr.Margin = new Thickness(actual_left, actual_top, tmpright, tmpbottom);
            gridYr.Width = pWidth * WidthScale;
            gridYr.Height = pHeight * HeightScale;
            gridYr.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(gridYr_vb, 0);
            Grid.SetColumn(gridYr_vb, 0);
            gridYr_vb.HorizontalAlignment = HorizontalAlignment.Left;
            gridYr_vb.Stretch = Stretch.Fill;
            // The title takes rows 0 and 1: after two adds crr is 1, and the title block is set at
            // crr - 1 with a row span of 2.
            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;
            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;
            txt = new TextBlock();
            txt.FontWeight = FontWeights.Bold;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(BannerLeftMargin, 0, BannerRightMargin, 0);
            Grid.SetRow(txt, crr - 1); Grid.SetRowSpan(txt, 2); Grid.SetColumn(txt, 0); Grid.SetColumnSpan(txt, 14);
            // Chart type 1 builds the title from five runs, with the language text in LanguageFont
            // and the two years in EnglishFont three points smaller. Other types use one
            // LabelFont-free run in TitleFontSize2. The years shown are StartYear and StartYear +
            // 49, for example 2020 and 2069.
            if (ChartType == 1)
            {
                txtEng = new Run();
                txtEng.FontSize = TitleFontSize; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Page one uses entry 0 of PrnMuslimFestRpt and page two uses entry 1. That is the
                // only difference between the two chart-type-1 titles.
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnMuslimFestRpt"), ref LangResource)[0] + " " + Separator + " " + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3] + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                txtEng.FontSize = TitleFontSize - 3; txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = dtToday.Year.ToString() + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                txtEng.FontSize = TitleFontSize; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[5] + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                // Only this second year run is set bold explicitly; the first year run gets its
                // weight from the TextBlock.
                txtEng.FontSize = TitleFontSize - 3; txtEng.FontWeight = FontWeights.Bold;
                txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = (dtToday.Year + 49) + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                txtEng.FontSize = TitleFontSize; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[4] + " " + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[6];
                txt.Inlines.Add(txtEng);
                gridBanner1.Children.Add(txt);
            }
            else
            {
                // The non-type-1 title joins all parts into one string, with the start and end
                // years placed between resource entries.
                txtEng = new Run();
                txtEng.FontSize = TitleFontSize2; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchSankrantiRpt"), ref LangResource)[17] + " - " + ChartData.SplitResourceText(LangResource.GetString("tKPTable"), ref LangResource)[8] + " "
                    + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3] + " " + dtToday.Year + " " + ChartData.SplitResourceText(LangResource.GetString("tKPTable"), ref LangResource)[9] + " " + (dtToday.Year + 49);
                txt.Inlines.Add(txtEng);
                gridBanner1.Children.Add(txt);
            }

            // Page two's title takes the same rows 0 and 1, following the same crr3 bookkeeping.
            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;
            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;
            txt = new TextBlock();
            txt.FontWeight = FontWeights.Bold;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Margin = new Thickness(BannerLeftMargin, 0, BannerRightMargin, 0);
            Grid.SetRow(txt, crr3 - 1); Grid.SetRowSpan(txt, 2); Grid.SetColumn(txt, 0); Grid.SetColumnSpan(txt, 14);
            if (ChartType == 1)
            {
                txtEng = new Run();
                txtEng.FontSize = TitleFontSize; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnMuslimFestRpt"), ref LangResource)[1] + " " + Separator + " " + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3] + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                txtEng.FontSize = TitleFontSize - 3; txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = dtToday.Year.ToString() + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                txtEng.FontSize = TitleFontSize; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[5] + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                txtEng.FontSize = TitleFontSize - 3; txtEng.FontWeight = FontWeights.Bold;
                txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = (dtToday.Year + 49) + " ";
                txt.Inlines.Add(txtEng);

                txtEng = new Run();
                txtEng.FontSize = TitleFontSize; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[4] + " " + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[6];
                txt.Inlines.Add(txtEng);
                gridBanner3.Children.Add(txt);
            }
            else
            {
                txtEng = new Run();
                txtEng.FontSize = TitleFontSize2; txtEng.FontFamily = Fonts.LanguageFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchSankrantiRpt"), ref LangResource)[17] + " - " + ChartData.SplitResourceText(LangResource.GetString("tKPTable"), ref LangResource)[8] + " "
                    + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3] + " " + dtToday.Year + " " + ChartData.SplitResourceText(LangResource.GetString("tKPTable"), ref LangResource)[9] + " " + (dtToday.Year + 49);
                txt.Inlines.Add(txtEng);
                gridBanner3.Children.Add(txt);
            }

            // Header 
            string place = "", lat = "", lon = "";
            // Sets the place label and the coordinate strings printed in the header. For chart
            // types other than 0 and 11, the place label is replaced by a different literal that
            // is drawn in Fonts.LabelFont.
            if (isDelhi == false)
            {
                place = "Ujjain";
                if (ChartType != 0 && ChartType != 11)
                {
                    place = "mTtSu";
                }

                // Latitude and longitude are kept as preformatted text with a leading colon and
                // are printed as they are; nothing computes with them.
                lat = " : 23:11 ";
                lon = " : 82:30 ";

                string br = ChartData.SplitResourceText(LangResource.GetString("PrnPanchCompareRpt"), ref LangResource)[1];

            }
            else
            {
                place = "Delhi";
                if (ChartType != 0 && ChartType != 11)
                {
                    place = "fnYyh";
                }

                lat = " : 28:39 ";
                lon = " : 77:13 ";
            }

            // Row 2 holds the place line. Its runs alternate between LabelFont words at
            // SmallFontSize2 and EnglishFont coordinate values at CellFontSize.
            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(txt, crr); Grid.SetColumn(txt, 0); Grid.SetColumnSpan(txt, 14);
            txtEng = new Run();
            txtEng.FontSize = SmallFontSize2;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.LabelFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = place + separatorText + " " + ChartData.SplitResourceText(LangResource.GetString("lBirthDetails"), ref LangResource)[7];
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = CellFontSize;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = lat;
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = SmallFontSize2;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.LabelFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // The direction label comes first, then the longitude label, ahead of the longitude
            // value.
            txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("DirectionLabels"), ref LangResource)[0] + " " + ChartData.SplitResourceText(LangResource.GetString("lBirthDetails"), ref LangResource)[8];
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = CellFontSize;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = lon;
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = SmallFontSize2;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.LabelFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("DirectionLabels"), ref LangResource)[2];
            txt.Inlines.Add(txtEng);
            gridBanner1.Children.Add(txt);

            // Page two gets the same place line in its own row 2, built with the same runs.
            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;
            txt = new TextBlock();
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            Grid.SetRow(txt, crr3); Grid.SetColumn(txt, 0); Grid.SetColumnSpan(txt, 14);
            txtEng = new Run();
            txtEng.FontSize = SmallFontSize2;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.LabelFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = place + separatorText + " " + ChartData.SplitResourceText(LangResource.GetString("lBirthDetails"), ref LangResource)[7];
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = CellFontSize;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = lat;
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = SmallFontSize2;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.LabelFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("DirectionLabels"), ref LangResource)[0] + " " + ChartData.SplitResourceText(LangResource.GetString("lBirthDetails"), ref LangResource)[8];
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = CellFontSize;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.EnglishFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = lon;
            txt.Inlines.Add(txtEng);
            txtEng = new Run();
            txtEng.FontSize = SmallFontSize2;
            txtEng.FontWeight = FontWeights.Bold;
            txtEng.FontFamily = Fonts.LabelFont; txtEng.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            txtEng.Text = ChartData.SplitResourceText(LangResource.GetString("DirectionLabels"), ref LangResource)[2];
            txt.Inlines.Add(txtEng);
            gridBanner3.Children.Add(txt);

            // first placement of month

            gridBanner1.RowDefinitions.Add(new RowDefinition());
            // Rows 3 to 8 are added here and one more row follows, so crr reaches 9 and each
            // rotated header can span rows 3 to 9 (seven rows).
            crr++;
            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;

            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;

            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;

            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;
            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;
            // Same six header rows for page two; crr3 moves in step with crr.
            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;
            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;

            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;

            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;

            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;
            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;

            // Adding row 9 completes the header band. From here on, data rows start at index 10.
            gridBanner1.RowDefinitions.Add(new RowDefinition());
            crr++;
            txt = new TextBlock();
            // A LayoutTransform rotation, unlike a RenderTransform, makes layout measure the
            // rotated size. That lets a long caption run upward through the tall header band while
            // its column stays narrow.
            txt.LayoutTransform = new RotateTransform(-90);
            txt.FontSize = SmallFontSize2;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.LabelFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // Column 0 is the year-range column and column 1 the Hijri-year column; both captions
            // span the same rows 3 to 9 as the festival captions.
            Grid.SetRow(txt, 3); Grid.SetRowSpan(txt, 7);
            Grid.SetColumn(txt, 0);
            txt.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3];
            gridBanner1.Children.Add(txt);
            txt = new TextBlock();
            txt.LayoutTransform = new RotateTransform(-90);
            txt.FontSize = SmallFontSize2;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.LabelFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txt, 3); Grid.SetRowSpan(txt, 7);
            Grid.SetColumn(txt, 1);
            // The Hijri header is two lines: the era label, then the year label below it.
            txt.Text = ChartData.SplitResourceText(LangResource.GetString("PrnMuslimSamvat"), ref LangResource)[0] + "\r\n" + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3];
            gridBanner1.Children.Add(txt);

            // second month

            gridBanner3.RowDefinitions.Add(new RowDefinition());
            crr3++;
            txt = new TextBlock();
            txt.LayoutTransform = new RotateTransform(-90);
            txt.FontSize = SmallFontSize2;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.LabelFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            // Page two repeats the same two fixed column captions in its columns 0 and 1.
            Grid.SetRow(txt, 3); Grid.SetRowSpan(txt, 7);
            Grid.SetColumn(txt, 0);
            txt.Text = ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3];
            gridBanner3.Children.Add(txt);
            txt = new TextBlock();
            txt.LayoutTransform = new RotateTransform(-90);
            txt.FontSize = SmallFontSize2;
            txt.FontWeight = FontWeights.Bold;
            txt.FontFamily = Fonts.LabelFont;
            txt.HorizontalAlignment = HorizontalAlignment.Center;
            txt.VerticalAlignment = VerticalAlignment.Center;
            txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
            Grid.SetRow(txt, 3); Grid.SetRowSpan(txt, 7);
            Grid.SetColumn(txt, 1);
            txt.Text = ChartData.SplitResourceText(LangResource.GetString("PrnMuslimSamvat"), ref LangResource)[0] + "\r\n" + ChartData.SplitResourceText(LangResource.GetString("PrnPanchEkadashiRpt"), ref LangResource)[3];
            gridBanner3.Children.Add(txt);

            // nYrs sets how many consecutive years are queried. j and d hold the month and day
            // decoded from dtOut.
            int nYrs = 50, j = 0, d;
            string crrMTST = "";
            // Eleven passes fill festival header columns 2 to 12 on both pages: page one gets
            // entries 0 to 10 and page two entries 11 to 21.
            for (int i = 0; i < 11; i++)
            {
                j = 0;
                // dtOut holds month*100+day. For example 910 gives j = 9 and d = 10, and the
                // caption gains a second line of "10", the separator, and month name index 8.
                decimal jj = Convert.ToInt32(dtOut[i]);

                j = Convert.ToInt32(Math.Floor(jj / 100)); d = Convert.ToInt32(jj % 100);

                crrMTST = "";
                // A day of 0 adds no date line. When d is positive, j must be between 1 and the
                // number of month names, or the index j - 1 is out of range.
                if (d > 0)
                    crrMTST = "\r\n" + d + separatorText + " " + ChartData.SplitResourceText(LangResource.GetString("PrnMuslimMonthNm"), ref LangResource)[j - 1].Replace("\r\n", " ");
                txt = new TextBlock();
                txt.LayoutTransform = new RotateTransform(-90);
                txt.FontSize = SmallFontSize2;
                txt.FontWeight = FontWeights.Bold;
                // Wrapping plus the rotation lets a long festival caption break into several lines
                // across the width of its 49-unit column.
                txt.TextWrapping = TextWrapping.Wrap;
                txt.TextAlignment = TextAlignment.Center;
                txt.FontFamily = Fonts.LabelFont;
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(txt, 3); Grid.SetRowSpan(txt, 7);
                Grid.SetColumn(txt, i + 2);
                txt.Text = fstOUt[i].ToString() + crrMTST;

                gridBanner1.Children.Add(txt);

                crrMTST = "";

                // The same decoding is applied to the second block of entries, which goes to page
                // two at the same column position.
                jj = Convert.ToInt32(dtOut[i + 11]);
                j = Convert.ToInt32(Math.Floor(jj / 100)); d = Convert.ToInt32(jj % 100);
                if (d > 0)
                    crrMTST = "\r\n" + d + separatorText + " " + ChartData.SplitResourceText(LangResource.GetString("PrnMuslimMonthNm"), ref LangResource)[j - 1].Replace("\r\n", " ");
                txt = new TextBlock();
                txt.LayoutTransform = new RotateTransform(-90);
                txt.FontSize = SmallFontSize2;
                txt.FontWeight = FontWeights.Bold;
                txt.TextWrapping = TextWrapping.Wrap;
                txt.TextAlignment = TextAlignment.Center;
                txt.FontFamily = Fonts.LabelFont;
                txt.HorizontalAlignment = HorizontalAlignment.Center;
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(txt, 3); Grid.SetRowSpan(txt, 7);
                Grid.SetColumn(txt, i + 2);
                txt.Text = fstOUt[i + 11].ToString() + crrMTST;

                gridBanner3.Children.Add(txt);

            }

            DateTime t0ak = new DateTime(dtToday.Year - 1, dtToday.Month, dtToday.Day);

            // clldt is the column cursor inside a data row: 1 for the Hijri cell, then advanced
            // before each festival cell, so festivals land in columns 2 onward.
            int clldt = -1;

            // The loop adds a year before each query, so the first year read is StartYear - 1. For
            // StartYear 2020 the queries cover 2019 through 2068. The date is always 1 January, so
            // AddYears never meets a leap-day edge.
            t0ak = new DateTime(dtToday.Year - 2, dtToday.Month, dtToday.Day);
            for (int i = 0; i < nYrs; i++)
            {
                t0ak = t0ak.AddYears(1);
                DataTable dtFstDataTable;

                string showFestMw;
                // Selects the per-city festival table; the Delhi table is used only when isDelhi
                // is true.
                string isDelhiTable = "Festival_Muslim_Ujjain";
                if (isDelhi == true)
                {
                    isDelhiTable = "Festival_Muslim_Delhi";
                }
                // One query per year, 50 in all, with the integer year joined into the SQL text.
                dtFstDataTable = DBModule.GetDataTable("Select * from " + isDelhiTable + " where year=" + t0ak.Year + "", "LeoMaster", true);
                // Each row returned for a year becomes one row on both pages. A year with no rows
                // adds nothing, and a year with several rows adds several, but crr and crr3 always
                // rise together.
                for (int k = 0; k < dtFstDataTable.Rows.Count; k++)
                {
                    gridBanner1.RowDefinitions.Add(new RowDefinition());
                    gridBanner3.RowDefinitions.Add(new RowDefinition());
                    crr++;
                    crr3++;
                    clldt = 1;
                    // Builds the year-range label from the year token (the third space-separated
                    // part) of the first and of the last festival column. For example, "21 Aug
                    // 2020" and "10 Aug 2021" give "2020-21". Both of these cells must hold a full
                    // three-part date, or Split()[2] throws.
                    showFestMw = dtFstDataTable.Rows[k][fstNmList[0].ToString().Replace(' ', '_')].ToString().Split(' ')[2] + "-" + dtFstDataTable.Rows[k][fstNmList[fstNmList.Count - 1].ToString().Replace(' ', '_')].ToString().Split(' ')[2].Substring(2);
                    txt = new TextBlock();
                    txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    txt.HorizontalAlignment = HorizontalAlignment.Center;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(0, 0, 1, 0);
                    txtEng = new Run();
                    txtEng.FontSize = CellFontSize;
                    txtEng.FontFamily = Fonts.EnglishFont;
                    txtEng.Text = showFestMw;
                    txt.Inlines.Add(txtEng);
                    Grid.SetRow(txt, crr);
                    Grid.SetColumn(txt, 0);
                    gridBanner1.Children.Add(txt);
                    txt = new TextBlock();
                    txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    txt.HorizontalAlignment = HorizontalAlignment.Center;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(0, 0, 1, 0);
                    txtEng = new Run();
                    txtEng.FontSize = CellFontSize;
                    txtEng.FontFamily = Fonts.EnglishFont;
                    // The Hijri value is printed exactly as stored; it is not parsed.
                    txtEng.Text = dtFstDataTable.Rows[k]["Hijri"].ToString();
                    txt.Inlines.Add(txtEng);
                    Grid.SetRow(txt, crr);
                    Grid.SetColumn(txt, clldt);
                    gridBanner1.Children.Add(txt);

                    // The same label is computed again for page two's row, whose index is crr3.
                    showFestMw = dtFstDataTable.Rows[k][fstNmList[0].ToString().Replace(' ', '_')].ToString().Split(' ')[2] + "-" + dtFstDataTable.Rows[k][fstNmList[fstNmList.Count - 1].ToString().Replace(' ', '_')].ToString().Split(' ')[2].Substring(2);
                    txt = new TextBlock();
                    txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    txt.HorizontalAlignment = HorizontalAlignment.Center;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(0, 0, 1, 0);
                    txtEng = new Run();
                    txtEng.FontSize = CellFontSize;
                    txtEng.FontFamily = Fonts.EnglishFont;
                    txtEng.Text = showFestMw;
                    txt.Inlines.Add(txtEng);
                    Grid.SetRow(txt, crr3);
                    Grid.SetColumn(txt, 0);
                    gridBanner3.Children.Add(txt);
                    txt = new TextBlock();
                    txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                    txt.HorizontalAlignment = HorizontalAlignment.Center;
                    txt.VerticalAlignment = VerticalAlignment.Center;
                    txt.Margin = new Thickness(0, 0, 1, 0);
                    txtEng = new Run();
                    txtEng.FontSize = CellFontSize;
                    txtEng.FontFamily = Fonts.EnglishFont;
                    txtEng.Text = dtFstDataTable.Rows[k]["Hijri"].ToString();
                    txt.Inlines.Add(txtEng);
                    Grid.SetRow(txt, crr3);
                    Grid.SetColumn(txt, clldt);
                    gridBanner3.Children.Add(txt);
                    clldt = 1;
                    // Page-one festival cells: names 0 to 10, placed in columns 2 to 12.
                    for (int rr = 0; rr < 11; rr++)
                    {
                        txt = new TextBlock();
                        txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        txt.HorizontalAlignment = HorizontalAlignment.Center;
                        txt.VerticalAlignment = VerticalAlignment.Center;
                        txt.Margin = new Thickness(0, 0, 1, 0);
                        crrMTST = dtFstDataTable.Rows[k][fstNmList[rr].ToString().Replace(' ', '_')].ToString();
                        // Values longer than five characters are parsed as "day month year".
                        // Shorter values, including the empty string that DBNull gives from
                        // ToString, print "-----". For example, "5 Mar 2021" prints "05" followed
                        // by the localized name from MonthNames[2].
                        if (crrMTST.Length > 5)
                        {
                            string[] tmp1 = crrMTST.Split(' ');
                            // IndexOfMonth's result plus one must be a month from 1 to 12, and the
                            // day must exist in that month, or the DateTime constructor throws.
                            dt = new DateTime(Convert.ToInt32(tmp1[2]), IndexOfMonth(tmp1[1]) + 1, Convert.ToInt32(tmp1[0]));
                            txtEng = new Run();
                            txtEng.FontSize = CellFontSize;
                            txtEng.FontFamily = Fonts.EnglishFont;
                            // The day is zero-padded to two digits in EnglishFont, and the month
                            // name follows in LanguageFont at the smaller size.
                            txtEng.Text = string.Format("{0:D2}", dt.Day) + " ";
                            txt.Inlines.Add(txtEng);

                            txtEng = new Run();
                            txtEng.FontSize = SmallFontSize2;
                            txtEng.FontFamily = Fonts.LanguageFont;
                            txtEng.Text = MonthNames[dt.Month - 1];
                            txt.Inlines.Add(txtEng);
                        }
                        else
                        {
                            txtEng = new Run();
                            txtEng.FontSize = CellFontSize;
                            txtEng.FontFamily = Fonts.EnglishFont;
                            txtEng.Text = "-----";
                            txt.Inlines.Add(txtEng);
                        }
                        // Incrementing before SetColumn keeps the first festival in column 2,
                        // right after the Hijri column 1.
                        clldt = clldt + 1;
                        Grid.SetRow(txt, crr);
                        Grid.SetColumn(txt, clldt);
                        gridBanner1.Children.Add(txt);
                    }

                    // The cursor is reset so page two's festivals also start in column 2.
                    clldt = 1;
                    // Page-two cells cover the remaining names from index 11. With 22 names they
                    // fill columns 2 to 12, matching the header captions above them.
                    for (int rr = 11; rr < fstNmList.Count; rr++)
                    {
                        txt = new TextBlock();
                        txt.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                        txt.HorizontalAlignment = HorizontalAlignment.Center;
                        txt.VerticalAlignment = VerticalAlignment.Center;
                        txt.Margin = new Thickness(0, 0, 1, 0);
                        crrMTST = dtFstDataTable.Rows[k][fstNmList[rr].ToString().Replace(' ', '_')].ToString();
                        if (crrMTST.Length > 5)
                        {
                            string[] tmp1 = crrMTST.Split(' ');
                            dt = new DateTime(Convert.ToInt32(tmp1[2]), IndexOfMonth(tmp1[1]) + 1, Convert.ToInt32(tmp1[0]));
                            txtEng = new Run();
                            txtEng.FontSize = CellFontSize;
                            txtEng.FontFamily = Fonts.EnglishFont;
                            txtEng.Text = string.Format("{0:D2}", dt.Day) + " ";
                            txt.Inlines.Add(txtEng);

                            txtEng = new Run();
                            txtEng.FontSize = SmallFontSize2;
                            txtEng.FontFamily = Fonts.LanguageFont;
                            txtEng.Text = MonthNames[dt.Month - 1];
                            txt.Inlines.Add(txtEng);
                        }
                        else
                        {
                            txtEng = new Run();
                            txtEng.FontSize = CellFontSize;
                            txtEng.FontFamily = Fonts.EnglishFont;
                            txtEng.Text = "-----";
                            txt.Inlines.Add(txtEng);
                        }
                        clldt = clldt + 1;
                        Grid.SetRow(txt, crr3);
                        Grid.SetColumn(txt, clldt);
                        gridBanner3.Children.Add(txt);
                    }
                }
            }
            // Two full-width lines frame the header band on page one: one at the top of row 3 and
            // one at the bottom of row 9.
            Border hbr = new Border();
            hbr.BorderThickness = new Thickness(0, 0, 0, 1);
            hbr.CornerRadius = new CornerRadius(BorderRadius);
            hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
            gridBanner1.Children.Add(hbr);
            hbr = new Border();
            hbr.BorderThickness = new Thickness(0, 0, 0, 1);
            hbr.CornerRadius = new CornerRadius(BorderRadius);
            hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(hbr, 9); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
            gridBanner1.Children.Add(hbr);
            // A thin divider is drawn after every fifth data row. With 50 data rows, crr is 59,
            // crr/5 is 11, and rr runs from 1 to 10, putting lines under rows 14, 19, and so on up
            // to 59.
            for (int rr = 1; rr < crr / 5; rr++)
            {
                hbr = new Border();
                hbr.BorderThickness = new Thickness(0, 0, 0, 0.5);
                hbr.CornerRadius = new CornerRadius(BorderRadius);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DividerColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(hbr, rr * 5 + 9); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
                gridBanner1.Children.Add(hbr);
            }
            // Each Border has only a 0.25 left edge and is right-aligned with no child, so it
            // shrinks to a hairline on the right edge of its cell. That draws a separator after
            // columns 0 to 11, from row 3 down through the data rows.
            for (int rr = 0; rr < 12; rr++)
            {
                hbr = new Border();
                hbr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Right; hbr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, rr); Grid.SetRowSpan(hbr, crr + 1);
                gridBanner1.Children.Add(hbr);
            }
            // Without the outer frame, the table's outline is drawn from cell borders instead: a
            // right edge on column 12, a left edge on column 0, and a bottom line under the last
            // row, crr.
            if (ShowFrame == false)
            {

                hbr = new Border();
                hbr.BorderThickness = new Thickness(1, 0, 0, 0);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Right; hbr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, 12); Grid.SetRowSpan(hbr, crr + 1);
                gridBanner1.Children.Add(hbr);

                hbr = new Border();
                hbr.BorderThickness = new Thickness(1, 0, 0, 0);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Left; hbr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, 0); Grid.SetRowSpan(hbr, crr + 1);
                gridBanner1.Children.Add(hbr);

                hbr = new Border();
                hbr.BorderThickness = new Thickness(0, 0, 0, 1);
                hbr.CornerRadius = new CornerRadius(BorderRadius);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(hbr, crr); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
                gridBanner1.Children.Add(hbr);
            }
            // Page two gets the same header lines, five-row dividers, column separators and
            // frameless outline, all driven by crr3.
            hbr = new Border();
            hbr.BorderThickness = new Thickness(0, 0, 0, 1);
            hbr.CornerRadius = new CornerRadius(BorderRadius);
            hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
            gridBanner3.Children.Add(hbr);
            hbr = new Border();
            hbr.BorderThickness = new Thickness(0, 0, 0, 1);
            hbr.CornerRadius = new CornerRadius(BorderRadius);
            hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(hbr, 9); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
            gridBanner3.Children.Add(hbr);
            // Same divider arithmetic as page one; because the two counters move together, both
            // pages get the same number of divider lines.
            for (int rr = 1; rr < crr3 / 5; rr++)
            {
                hbr = new Border();
                hbr.BorderThickness = new Thickness(0, 0, 0, 0.5);
                hbr.CornerRadius = new CornerRadius(BorderRadius);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.DividerColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(hbr, rr * 5 + 9); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
                gridBanner3.Children.Add(hbr);
            }
            for (int rr = 0; rr < 12; rr++)
            {
                hbr = new Border();
                hbr.BorderThickness = new Thickness(0.25, 0, 0, 0);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Right; hbr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, rr); Grid.SetRowSpan(hbr, crr3 + 1);
                gridBanner3.Children.Add(hbr);
            }
            if (ShowFrame == false)
            {

                hbr = new Border();
                hbr.BorderThickness = new Thickness(1, 0, 0, 0);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Right; hbr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, 12); Grid.SetRowSpan(hbr, crr3 + 1);
                gridBanner3.Children.Add(hbr);

                hbr = new Border();
                hbr.BorderThickness = new Thickness(1, 0, 0, 0);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Left; hbr.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(hbr, 3); Grid.SetColumn(hbr, 0); Grid.SetRowSpan(hbr, crr3 + 1);
                gridBanner3.Children.Add(hbr);

                hbr = new Border();
                hbr.BorderThickness = new Thickness(0, 0, 0, 1);
                hbr.CornerRadius = new CornerRadius(BorderRadius);
                hbr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                hbr.HorizontalAlignment = HorizontalAlignment.Stretch; hbr.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(hbr, crr3); Grid.SetColumn(hbr, 0); Grid.SetColumnSpan(hbr, 13);
                gridBanner3.Children.Add(hbr);
            }

            // The Border always wraps the grid. It draws a rounded frame only when ShowFrame is
            // true; otherwise it has no thickness and acts only as the container.
            Border br1 = new Border();
            if (ShowFrame == true)
            {
                br1.BorderThickness = new Thickness(1, 1, 1, 1);
                br1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                br1.CornerRadius = new CornerRadius(BorderRadius);
            }
            // colEnd is the column count; colEnd + 1 (14) is what AddRangeRowRules receives.
            int colEnd = 13;

            // Both helpers receive the grid by ref along with the last row index, so they run only
            // after all rows exist.
            AddRangeRowRules(ref gridBanner1, 2, colEnd + 1, crr);

            // These indexes are passed to AddVerticalRulesAt along with a start value of 1.
            int[] ckForRotate = { 0, 2, 4 };
            AddVerticalRulesAt(ref gridBanner1, 1, ckForRotate, crr);

            // Nesting order: table grid inside the frame, the frame inside the Viewbox, the
            // Viewbox inside the positioned outer grid, and that grid on this.Page.
            br1.Child = gridBanner1;
            gridYr_vb.Child = br1;
            gridYr.Children.Add(gridYr_vb);
            this.Page.Children.Add(gridYr);

            // footer
            PrintChartPage("PanchBottom,0,0,0,0,0", "0,796", "640,25", "");
            // In table mode, reaching MaxPages ends the method here, so page two is never placed
            // even though gridBanner3 was already filled. Otherwise only PageNumber2 advances.
            if (IsTable)
            {
                if (MaxPages == PageNumber2)
                    return;
                PageNumber2++;
            }
            else
            {
                // Outside table mode, the finished page is committed with AddCurrentPage and
                // labelled as PageLabelPrefix followed by "-[" PageNumber2 "]". For example, with
                // PageNumber2 now 3 the label ends in "-[3]".
                PageNumber++;
                AddCurrentPage();
                PageNumber2++;
                PageLabels.Add(PageNumber, PageLabelPrefix + "-[" + PageNumber2 + "]");
            }

            // rightside banner

            StartPage();
            BaseOffset = 0;
            ComputeScale(pWidth, pHeight);

            // A new outer grid and Viewbox are built for page two with the same margins, size and
            // stretching as page one.
            gridYr = new Grid(); gridYr.RowDefinitions.Add(new RowDefinition()); gridYr.ColumnDefinitions.Add(new ColumnDefinition());
            gridYr_vb = new Viewbox();
            gridYr.Margin = new Thickness(actual_left, actual_top, tmpright, tmpbottom);
            gridYr.Width = pWidth * WidthScale;
            gridYr.Height = pHeight * HeightScale;
            gridYr.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(gridYr_vb, 0);
            Grid.SetColumn(gridYr_vb, 0);
            gridYr_vb.HorizontalAlignment = HorizontalAlignment.Left;
            gridYr_vb.Stretch = Stretch.Fill;
            // A new frame Border is needed because the page-one Border already holds gridBanner1
            // as its child.
            br1 = new Border();
            if (ShowFrame == true)
            {
                br1.BorderThickness = new Thickness(1, 1, 1, 1);
                br1.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                br1.CornerRadius = new CornerRadius(BorderRadius);
            }
            colEnd = 13;

            // gridBanner3 was filled row by row together with page one, so only its helper rules,
            // frame and placement remain to be done here.
            AddRangeRowRules(ref gridBanner3, 2, colEnd + 1, crr3);

            int[] ckForRotate3 = { 0, 2, 4 };
            AddVerticalRulesAt(ref gridBanner3, 1, ckForRotate3, crr3);

            br1.Child = gridBanner3;
            gridYr_vb.Child = br1;
            gridYr.Children.Add(gridYr_vb);
            // This method ends with page two on this.Page; no footer or page-number step follows
            // it here.
            this.Page.Children.Add(gridYr);
        }
    }
}

/*
 * Builds one printed page holding an ascendant table for the single latitude in Latitudes, and
 * adds it to Page. It scales fonts to the page, then lays out a seven-column Grid: a title, a
 * place header and 32 body rows. The body is filled from Panchang.CallAscTableReportForPrint. That
 * call runs for a fixed date and location, which is published as the global ActiveSet, while the
 * global ayanamsa index is forced to 7. A single counter walks the returned arrays across six
 * columns of four blocks each. The Grid is wrapped in a Border, a Viewbox and an outer Grid, and
 * the saved ayanamsa index is put back at the end.
 */
using DallaRa;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

#pragma warning disable 

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Printing.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws the table into the page area given by the margins and the width and height.
        /// ChartType 0 selects the English texts, and any other value selects the alternate texts
        /// and font offsets.
        /// </summary>
        private void RenderChart3(double left, double right, double top, double bottom, double width, double height)
        {

            double marginLeft = left; double marginRight = right; double marginBottom = bottom;
            // SetScale runs before any read of ScaleHorizontal, ScaleVertical, ScaleX or RowScale
            // below.
            StartPage();
            BaseOffset = 0;
            SetScale(width, height);
            double ol = ScaleHorizontal(marginLeft);
            double oRs = ScaleVertical(top);
            // po is the multiplier for every font size below.
            double po = ScaleX; ;
            // ScaleX is capped by RowScale so text cannot grow past what the fixed-height
            // rows allow.
            if (ScaleX > RowScale) { po = RowScale; }
            // Types other than 0 and 11 add larger offsets to the small and cell fonts. The (int)
            // cast truncates: with BaseSize 10, Padding 0 and po 1.25, CellFontSize is (int)(11 ×
            // 1.25) = 13 here, and (int)(13 × 1.25) = 16 in the else branch.
            if ((ChartType != 0) && (ChartType != 11))
            {
                SmallFontSize2 = ((int)((BaseSize + 5 + Padding) * po));
                TitleFontSize = ((int)((TitleFontBase + 2 + Padding) * po));
                TitleFontSize2 = ((int)((TitleBaseSize + 1 + Padding) * po));
                CellFontSize = ((int)((BaseSize + 1 + Padding) * po));
            }
            else
            {
                SmallFontSize2 = ((int)((BaseSize + 3 + Padding) * po));
                TitleFontSize = ((int)((TitleFontBase + 2 + Padding) * po));
                TitleFontSize2 = ((int)((BaseSize + 1 + Padding) * po));
                CellFontSize = ((int)((BaseSize + 3 + Padding) * po));
            }
            // fmt turns the raw hour and degree numbers from the table call into display strings.
            CalculationHelpers fmt = new CalculationHelpers();

            Grid arh = new Grid();
            arh.Width = width * WidthScale;
            arh.Height = height * HeightScale;
            // Column 0 holds the minute labels and columns 1–6 the table data, so the total width
            // is 640 × ScaleX. Everything below spans exactly these 7 columns.
            arh.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40 * ScaleX) });
            arh.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            arh.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            arh.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            arh.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            arh.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });
            arh.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100 * ScaleX) });

            // ns and hu are reused for every text cell and rule line. NH is the row cursor and
            // always holds the index of the last row added or filled, so it starts at -1.
            TextBlock ns;
            Border hu;
            int NH = -1;


            // hy is a one-cell outer Grid that carries the page margins and holds the Viewbox.
            Grid hy = new Grid();

            hy.RowDefinitions.Add(new RowDefinition());
            hy.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox scales the finished table to fill hy in both
            // directions, and the two directions need not scale equally.
            Viewbox ntx = new Viewbox();

            // The left and top margins are scaled, while the right and bottom margins are passed
            // through unscaled.
            hy.Margin = new Thickness(ol, oRs, marginRight, marginBottom);
            hy.Width = width * WidthScale; hy.Height = height * HeightScale;
            hy.HorizontalAlignment = HorizontalAlignment.Stretch;
            Grid.SetRow(ntx, 0); Grid.SetColumn(ntx, 0);
            ntx.HorizontalAlignment = HorizontalAlignment.Left;
            ntx.Stretch = Stretch.Fill;


            // CDOB is the date handed to the table call, and CTOB is reused to parse each hour
            // value before it is shown.
            DtType CDOB = new DtType();
            TmType CTOB = new TmType();
            SetClass ct = new SetClass();

            double[] hourValues = null, degreeValues = null;
            int kx;
            int kd;
            int hh;

            // Latitudes, txF, ffg and iF each hold one entry and are indexed by kx. The kx loop
            // bound must match their length.
            string[] lVar = new string[1];
            lVar[0] = "13:05N";
            Latitudes = lVar;

            string[] txF = { "13:05" };
            string[] ffg = new string[] { "" }; ;
            string[] iF = new string[] { "" };
            int ofct = 0;
            string ft = "";
            int AyNmLoc = 7;
            // Each branch supplies the title, the note of other places and the place name. Any
            // ChartType other than 0 uses the alternate strings.
            if (ChartType == 0)
            {
                ft = "Ascendent Table- Based on Sidereal Time";
                ffg = new string[] { "(Bangaluru 13:00, Mysore 12:18, Mangalore 12:52, Tirupati 13:40)" };
                iF = new string[] { "Chennai" };
            }
            else
            {
                ft = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                ffg = new string[] { "¼cSaxyw# 13%00] eSlwj 12%18] eSaxykSj 12%52] fr#ifr 13%40½" };
                iF = new string[] { "psUubZ" };
            }

            // Rows 0 and 1 hold the title. Each row add is followed by NH++, so NH ends at 1.
            arh.RowDefinitions.Add(new RowDefinition() { });
            NH++;
            arh.RowDefinitions.Add(new RowDefinition() { });
            NH++;
            ns = new TextBlock();
            ns.FontSize = TitleFontSize;
            ns.FontFamily = Fonts.TextFamily08;
            ns.FontWeight = FontWeights.Bold;
            ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(ns, NH - 1);
            Grid.SetRowSpan(ns, 2);
            Grid.SetColumn(ns, 0);
            Grid.SetColumnSpan(ns, 7);
            ns.HorizontalAlignment = HorizontalAlignment.Center;
            ns.VerticalAlignment = VerticalAlignment.Center;
            ns.Text = ft;
            arh.Children.Add(ns);

            hh = 0;
            // Astronomy is created only on first use and then kept in the field for later calls.
            Panchang pc = new Panchang();
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            // The global ayanamsa index is saved and forced to 7 for the table computation. It is
            // restored only at the end of the method, so anything that reads it in between sees 7.
            byte savedAyanamsa = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // Runs once, for Latitudes[0]. Each pass would append its own header and 32 body rows
            // after the previous ones.
            for (kx = 0; kx < 1; kx++)
            {
                // Rows 2 and 3 get a fixed height of 16 × RowScale each. For example, RowScale 1.5
                // gives 24 units per row.
                arh.RowDefinitions.Add(new RowDefinition() { });
                NH++;
                arh.RowDefinitions[NH].Height = new GridLength(16 * RowScale);
                arh.RowDefinitions.Add(new RowDefinition() { });
                NH++;
                arh.RowDefinitions[NH].Height = new GridLength(16 * RowScale);
                ns = new TextBlock();
                ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(ns, NH - 1);
                Grid.SetRowSpan(ns, 2);
                Grid.SetColumn(ns, 0);
                Grid.SetColumnSpan(ns, 7);
                ns.HorizontalAlignment = HorizontalAlignment.Center;
                ns.VerticalAlignment = VerticalAlignment.Center;
                Run nj = new Run();
                // The header is assembled from runs: segment 7 of the lBirthDetails template, the
                // latitude text, the direction name, then the optional place name and note.
                nj.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                nj.FontFamily = Fonts.TextFamily11;
                nj.FontSize = TitleFontSize2;
                nj.FontWeight = FontWeights.Bold;
                ns.Inlines.Add(nj);
                nj = new Run();

                nj.Text = " " + txF[kx] + " ";
                nj.FontFamily = Fonts.TextFamily25;
                if ((ChartType == 0) || (ChartType == 11))
                {
                    nj.FontSize = TitleFontSize2;
                }
                else
                {
                    nj.FontSize = TitleFontSize2 - 4;
                }
                nj.FontWeight = FontWeights.Bold;
                ns.Inlines.Add(nj);
                nj = new Run();
                // ct here is still the SetClass from the start of the method. It is parsed only to
                // get the direction of the latitude for the label lookup.
                ct.Latitude.StrToLatLongType(Latitudes[kx]);
                nj.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(ct.Latitude.Direction)];
                nj.FontFamily = Fonts.TextFamily11;
                nj.FontSize = TitleFontSize2;
                nj.FontWeight = FontWeights.Bold;
                ns.Inlines.Add(nj);


                // An empty place name or note adds no run at all, not even the separator.
                if (iF[kx] != "")
                {
                    nj = new Run();
                    nj.Text = separatorText + " " + iF[kx];
                    nj.FontFamily = Fonts.TextFamily11;
                    nj.FontSize = TitleFontSize2;
                    nj.FontWeight = FontWeights.Bold;
                    ns.Inlines.Add(nj);
                }
                if (ffg[kx] != "")
                {
                    nj = new Run();
                    nj.Text = " " + ffg[kx];
                    nj.FontFamily = Fonts.TextFamily11;
                    if ((ChartType == 0) || (ChartType == 11))
                    {
                        nj.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        nj.FontSize = (SmallFontSize2 + 1);
                    }
                    ns.Inlines.Add(nj);
                }
                arh.Children.Add(ns);

                // A thin rule along the bottom of row 3 separates the header from the body.
                hu = new Border();
                hu.BorderThickness = new Thickness(0, 0.25, 0, 0);
                hu.CornerRadius = new CornerRadius(BorderRadius);
                hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                hu.HorizontalAlignment = HorizontalAlignment.Stretch;
                hu.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(hu, NH); Grid.SetColumn(hu, 0); Grid.SetColumnSpan(hu, 7);
                arh.Children.Add(hu);

                string[] hm = { "jk", "d", "fo" };
                int HN;
                // 32 rows make four blocks of eight: one hour row, one column-header row and six
                // 10-minute rows. NH moves from 3 to 4, and hh keeps 4 as the first body row so
                // each column can restart there.
                for (HN = 0; HN < 32; HN++)
                {
                    arh.RowDefinitions.Add(new RowDefinition() { });
                }
                NH++;
                hh = NH;
                ns = new TextBlock();

                ns.FontSize = SmallFontSize2;
                ns.FontFamily = Fonts.TextFamily06;
                ns.FontWeight = FontWeights.Bold;
                ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(ns, NH); Grid.SetColumn(ns, 0);
                ns.HorizontalAlignment = HorizontalAlignment.Center;
                ns.VerticalAlignment = VerticalAlignment.Center;
                // The top-left cell, row 4 in column 0, shows segment 1 of the PanchHMS template.
                ns.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                arh.Children.Add(ns);


                // A fresh SetClass with a fixed date, midnight and longitude/zone 82:30E is the
                // input for the table. The placeholder latitude 00:00N is replaced by
                // Latitudes[kx] before use.
                ct = new SetClass();
                ct.DOB.StrToDtType("01/01/2001");
                ct.TOB.StrToTmType("00:00:00");
                ct.Latitude.StrToLatLongType("00:00N");
                ct.Longitude.StrToLatLongType("82:30E");
                ct.Zone.StrToLatLongType("82:30E");
                ct.City = "Delhi";
                ct.Country = "India";
                ct.TCor = 0;
                ct.Latitude.StrToLatLongType(Latitudes[kx]);
                // The set becomes the global ActiveSet before SetAstroData and the table call run,
                // since neither call takes a set argument.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = ct;
                Astronomy.SetAstroData();
                // CDOB gets the set's date through a string round-trip, so it stays a separate
                // object from ct.DOB.
                CDOB.StrToDtType(ct.DOB.DateToStr());
                // The loops below read degreeValues at indices 0 to 143 (6 columns × 4 blocks × 6
                // rows). They read hourValues at 0, 6, 12 … 138, so both arrays must be at least
                // that long.
                pc.CallAscTableReportForPrint(CDOB, out hourValues, out degreeValues);
                // df is never reset between columns or blocks. Column mn 2, block kd 0 therefore
                // starts at df = 24 and reads hourValues[24].
                int df = 0;
                for (int mn = 1; mn < 7; mn++)
                {
                    // Every column restarts at the first body row, so the six columns fill the
                    // same 32 rows side by side.
                    NH = hh;
                    ofct = mn;

                    for (kd = 0; kd < 4; kd++)
                    {
                        ns = new TextBlock();

                        ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(ns, NH); Grid.SetColumn(ns, ofct);
                        ns.HorizontalAlignment = HorizontalAlignment.Center;
                        ns.VerticalAlignment = VerticalAlignment.Center;

                        // The hour value is formatted, then parsed back into CTOB. Only its Hour
                        // part is shown, followed by TimeUnitLabels[0].
                        ft = fmt.FormatMinuteSecondRounded(hourValues[df]);
                        CTOB.StrToTmType(ft);
                        Run x = new Run(CTOB.Hour.ToString() + " ");
                        x.FontSize = CellFontSize;
                        x.FontWeight = FontWeights.Bold;
                        x.FontFamily = Fonts.TextFamily25;
                        ns.Inlines.Add(x);
                        x = new Run();

                        x.Text = TimeUnitLabels[0];
                        x.FontSize = SmallFontSize2;
                        x.FontWeight = FontWeights.Bold;
                        x.FontFamily = Fonts.TextFamily05;
                        ns.Inlines.Add(x);

                        arh.Children.Add(ns);


                        // Thin rules above and below the hour row span all seven columns.
                        hu = new Border();
                        hu.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        hu.CornerRadius = new CornerRadius(BorderRadius);
                        hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        hu.HorizontalAlignment = HorizontalAlignment.Stretch;
                        hu.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(hu, NH); Grid.SetColumn(hu, 0); Grid.SetColumnSpan(hu, 7);
                        arh.Children.Add(hu);
                        hu = new Border();
                        hu.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        hu.CornerRadius = new CornerRadius(BorderRadius);
                        hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        hu.HorizontalAlignment = HorizontalAlignment.Stretch;
                        hu.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(hu, NH); Grid.SetColumn(hu, 0); Grid.SetColumnSpan(hu, 7);
                        arh.Children.Add(hu);
                        NH++;
                        // For ChartType 0 the column header is built from bold runs, with two
                        // half-size superscript runs. Otherwise it is three hm labels in
                        // TextFamily06, separated by colons.
                        if (ChartType == 0)
                        {

                            ns = new TextBlock();
                            ns.FontSize = CellFontSize;
                            ns.FontFamily = Fonts.TextFamily25;
                            ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(ns, NH); Grid.SetColumn(ns, mn);
                            ns.HorizontalAlignment = HorizontalAlignment.Center;
                            ns.VerticalAlignment = VerticalAlignment.Center;
                            x = new Run("s  :  ");
                            x.BaselineAlignment = BaselineAlignment.Center;
                            x.FontSize = CellFontSize;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily25;
                            ns.Inlines.Add(x);
                            x = new Run("o");
                            x.BaselineAlignment = BaselineAlignment.Superscript;
                            x.FontSize = CellFontSize * 0.5;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily25;
                            ns.Inlines.Add(x);
                            x = new Run("  :  ");
                            x.BaselineAlignment = BaselineAlignment.Center;
                            x.FontSize = CellFontSize;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily25;
                            ns.Inlines.Add(x);
                            x = new Run("'");
                            x.BaselineAlignment = BaselineAlignment.Superscript;
                            x.FontSize = CellFontSize * 0.5;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily25;
                            ns.Inlines.Add(x);
                            arh.Children.Add(ns);
                        }
                        else
                        {
                            ns = new TextBlock();

                            ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(ns, NH); Grid.SetColumn(ns, mn);
                            ns.HorizontalAlignment = HorizontalAlignment.Center;
                            ns.VerticalAlignment = VerticalAlignment.Center;


                            x = new Run();
                            x.Text = hm[0];
                            x.FontSize = SmallFontSize2 - 1;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily06;
                            ns.Inlines.Add(x);
                            x = new Run(" : ");
                            x.FontSize = CellFontSize - 1;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily25;
                            ns.Inlines.Add(x);
                            x = new Run();
                            x.Text = hm[1];
                            x.FontSize = SmallFontSize2 - 1;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily06;
                            ns.Inlines.Add(x);
                            x = new Run(" : ");
                            x.FontSize = CellFontSize - 1;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily25;
                            ns.Inlines.Add(x);
                            x = new Run();
                            x.Text = hm[2];
                            x.FontSize = SmallFontSize2 - 1;
                            x.FontWeight = FontWeights.Bold;
                            x.FontFamily = Fonts.TextFamily06;
                            ns.Inlines.Add(x);
                            arh.Children.Add(ns);
                        }
                        // Six sub-rows per block, one per ten minutes, each taking the next degree
                        // value.
                        for (int sub = 0; sub < 6; sub++)
                        {
                            NH++;
                            // The minute labels in column 0 are written only while the first data
                            // column is filled, so they appear once.
                            if (ofct == 1)
                            {
                                ns = new TextBlock();


                                ns.FontSize = CellFontSize;
                                ns.FontFamily = Fonts.TextFamily25;
                                ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(ns, NH); Grid.SetColumn(ns, 0);
                                ns.HorizontalAlignment = HorizontalAlignment.Center;
                                ns.VerticalAlignment = VerticalAlignment.Center;
                                // D2 pads to two digits: sub 0 gives "00", sub 3 gives "30" and
                                // sub 5 gives "50".
                                ns.Text = string.Format("{0:D2}", sub * 10);
                                arh.Children.Add(ns);
                            }

                            // df advances after each read, so degree cells consume degreeValues
                            // strictly in order: column by column, block by block, row by row.
                            ft = fmt.FormatZodiacPosition(degreeValues[df]);
                            df++;
                            ns = new TextBlock();


                            ns.FontSize = CellFontSize;
                            ns.FontFamily = Fonts.TextFamily25;
                            ns.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(ns, NH); Grid.SetColumn(ns, ofct);
                            ns.HorizontalAlignment = HorizontalAlignment.Center;
                            ns.VerticalAlignment = VerticalAlignment.Center;
                            ns.Text = ft;
                            arh.Children.Add(ns);
                        }
                        // Moves past the last minute row to the next block's hour row. Block kd 0
                        // uses rows 4 to 11, so the next block starts at row 12, and NH ends at 36
                        // after four blocks.
                        NH++;
                    }

                    // The right edge of column 0 is ruled once, during the first column. Its span
                    // NH − hh is 36 − 4 = 32 rows.
                    if (ofct == 1)
                    {


                        hu = new Border();
                        hu.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        hu.HorizontalAlignment = HorizontalAlignment.Right;
                        hu.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(hu, hh); Grid.SetColumn(hu, 0); Grid.SetRowSpan(hu, NH - hh);
                        arh.Children.Add(hu);
                    }
                    // Each data column gets a rule on its right edge over the same 32 body rows.
                    hu = new Border();
                    hu.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    hu.HorizontalAlignment = HorizontalAlignment.Right;
                    hu.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(hu, hh); Grid.SetColumn(hu, ofct); Grid.SetRowSpan(hu, NH - hh);
                    arh.Children.Add(hu);
                }

            }

    // A heavier rule along the top of row 2 marks the top of the header.
    hu = new Border();
    hu.BorderThickness = new Thickness(0, 0.5, 0, 0);
    hu.CornerRadius = new CornerRadius(BorderRadius);
    hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
    hu.HorizontalAlignment = HorizontalAlignment.Stretch;
    hu.VerticalAlignment = VerticalAlignment.Top;
    Grid.SetRow(hu, 2); Grid.SetColumn(hu, 0); Grid.SetColumnSpan(hu, 7);
    arh.Children.Add(hu);
    // A heavier double-edged rule is placed at row NH + 1 to close the bottom of the table.
    hu = new Border();
    hu.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
    hu.CornerRadius = new CornerRadius(BorderRadius);
    hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
    hu.HorizontalAlignment = HorizontalAlignment.Stretch;
    hu.VerticalAlignment = VerticalAlignment.Bottom;
    Grid.SetRow(hu, NH + 1); Grid.SetColumn(hu, 0); Grid.SetColumnSpan(hu, 7);
    arh.Children.Add(hu);
// Without PrintBorder no outer frame is drawn, so side rules from row 2 down are added here
// instead.
if (!PrintBorder)
{
    hu = new Border();
    hu.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
    hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
    hu.HorizontalAlignment = HorizontalAlignment.Left;
    hu.VerticalAlignment = VerticalAlignment.Stretch;
    Grid.SetRow(hu, 2); Grid.SetColumn(hu, 0); Grid.SetRowSpan(hu, NH + 1);
    arh.Children.Add(hu);


    hu = new Border();
    hu.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
    hu.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
    hu.HorizontalAlignment = HorizontalAlignment.Right;
    hu.VerticalAlignment = VerticalAlignment.Stretch;
    Grid.SetRow(hu, 2); Grid.SetColumn(hu, 14); Grid.SetRowSpan(hu, NH + 1);
    arh.Children.Add(hu);
}
                // fj wraps the table Grid. It draws a 1-unit rounded frame only when PrintBorder
                // is set, and otherwise has no border.
                Border fj = new Border();
                    if (PrintBorder)
                    {
                        fj.BorderThickness = new Thickness(1, 1, 1, 1);
                        fj.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        fj.CornerRadius = new CornerRadius(BorderRadius);
                    }
// AyNmLoc is set to 9 and passed, directly and as 10, to the rule helpers together with the grid
// and NH + 1 or NH.
AyNmLoc = 9;
AddVerticalRules(ref arh, 4, NH + 1, AyNmLoc);
AddRowRules(ref arh, new int[]{ 1, 2, 3 }, AyNmLoc + 1,3);
AddRangeRowRules(ref arh, 5, AyNmLoc + 1, NH);
AddVerticalRulesAt(ref arh, 3, new int[] { 17, 20, 23 },1);
                    // The nesting is table Grid inside fj, fj inside the Viewbox, and the Viewbox
                    // inside hy, which is appended to Page.
                    fj.Child = arh;
                ntx.Child = fj;
                hy.Children.Add(ntx);
                Page.Children.Add(hy);
                // Puts back the global ayanamsa index saved before the table computation.
                DallaRa.GlobalFunction.OptAyanamsaIndex = savedAyanamsa;
#pragma warning restore 

            }
        }
    }

/*
 * Builds one printed page that holds an ascendant table for latitude 40:00N as a WPF grid. It
 * sizes fonts from the page scale and adds a title row and a place line. It then asks DallaRa's
 * Panchang for two arrays of values and lays them out in six columns of four blocks; each block
 * has an hour heading, a sub-header row and six rows of formatted positions. The grid is wrapped
 * in an outer Border and a stretching Viewbox and added to Page. Along the way it writes the
 * font-size members and Latitudes, replaces GlobalFunction.ActiveSet, and overrides
 * GlobalFunction.OptAyanamsaIndex, putting it back at the end.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;
using System.Resources;
using System.Data;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Draws the page from margins m1 (left), m2 (right), m3 (top) and m4 (bottom) and the page
        /// size pWidth × pHeight. It appends a finished grid to Page and returns nothing, so
        /// ChartType, BordersEnabled and the scale and font members must be set before it is
        /// called.
        /// </summary>
        private void BuildChartPage2(double m1, double m2, double m3, double m4, double pWidth, double pHeight)
        {
            double _LmarginDob = m1;
            double _RmarginDob = m2;
            double _BmarginDob = m4;
            // StartPage is called before anything is built, and BaseOffset is reset to 0 for this
            // page.
            StartPage();
            BaseOffset = 0;
            // ComputeScale gets the page size before any scaled margin, ScaleX or ScaleY value is
            // read below.
            ComputeScale(pWidth, pHeight);
            double _Lmargin = ScaleHorizontal(_LmarginDob);
            double _Tmargin = ScaleVertical(m3);
            // The font scale is the smaller of ScaleY and ScaleX, so text never grows past either
            // factor.
            double _scale = ScaleY;
          if (_scale > ScaleX) _scale = ScaleX;

            // Every chart type except 0 and 11 gets a larger small font and a smaller cell font.
            // With BaseSize 10, Padding 0 and _scale 1.5, this branch gives SmallFontSize2 =
            // (int)(15 × 1.5) = 22 (22.5 truncated) and CellFontSize = (int)(11 × 1.5) = 16.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * _scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * _scale);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * _scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * _scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * _scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * _scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * _scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * _scale);
            }


            // Formats the raw calculated values into the text shown in the hour headings and data
            // cells.
            CalculationHelpers r = new CalculationHelpers();


            // Holds the whole table. It goes inside outBr, which goes inside the Viewbox, which
            // goes inside gv2.
            Grid grd = new Grid();

            // The columns have fixed widths totalling 640 * ScaleX (40 + 6 * 100). The Viewbox below
            // stretches the grid to fill gv2, so these widths only set proportions.
            grd.Width = pWidth * WidthScale;
            grd.Height = pHeight * HeightScale;
            ColumnDefinition cl = new ColumnDefinition();
            cl.Width = new GridLength(40 * ScaleX);
            grd.ColumnDefinitions.Add(cl);

            cl = new ColumnDefinition();
            cl.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cl);

            cl = new ColumnDefinition();
            cl.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cl);
            cl = new ColumnDefinition();
            cl.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cl);

            cl = new ColumnDefinition();
            cl.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cl);

            cl = new ColumnDefinition();
            cl.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cl);

            cl = new ColumnDefinition();
            cl.Width = new GridLength(100 * ScaleX);
            grd.ColumnDefinitions.Add(cl);

            TextBlock tbl;

            // Index of the last row added. It starts at -1 so the first increment gives row 0.
            // Title rows become 0–1, place-line rows 2–3, and the table body starts at row 4.
            int stKol = -1;


            // A single-cell host grid that carries the page margins and size; the Viewbox is its
            // only child.
            Grid gv2 = new Grid();

            RowDefinition rd = new RowDefinition();
            gv2.RowDefinitions.Add(rd);

            ColumnDefinition vc = new ColumnDefinition();
            gv2.ColumnDefinitions.Add(vc);

            Viewbox vb_lr = new Viewbox();

            // Left and top margins pass through the scaling helpers, while right and bottom use m2
            // and m4 as given.
            gv2.Margin = new Thickness(_Lmargin, _Tmargin, _RmarginDob, _BmarginDob);
            gv2.Width = pWidth * WidthScale;
            gv2.Height = pHeight * HeightScale;
            gv2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(vb_lr, 0);
            Grid.SetColumn(vb_lr, 0);
            vb_lr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill stretches non-uniformly, so the table fills both the width and the height of
            // gv2 even when its aspect ratio differs.
            vb_lr.Stretch = System.Windows.Media.Stretch.Fill;

            string[] _place;
            string[] _lat;
            string[] _long;
            int _col;
            string r1;
            Border brdr;
            int _st1;
            int l1;

            Run rn;



            #region First Info

            // Latitudes is a member, not a local, and holds the single latitude this page is built
            // for. It is parsed twice below: once for the direction label and once for the
            // calculation.
            Latitudes = new string[] { "40:00N" };
            _place = new string[] { "40:00" };
            _lat = new string[] { "" };
            _long = new string[] { "" };
            _col = 0;
            r1 = "";
            // Only ChartType 0 gets the first title. Every other type, including 11, gets the
            // second title string, although 11 shares type 0's font sizes above.
            if (ChartType == 0)
            {
                r1 = "Ascendent Table- Based on Sidereal Time";
                _lat = new string[] { "" };
                _long = new string[] { "" };

            }
            else
            {
                r1 = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                _lat = new string[] { "" };
                _long = new string[] { "" };
            }

            // Two rows are added, and the title TextBlock spans both (rows 0 and 1) across all
            // seven columns.
            rd = new RowDefinition();
            grd.RowDefinitions.Add(rd);
            stKol++;

            rd = new RowDefinition();
            grd.RowDefinitions.Add(rd);
            stKol++;
            tbl = new TextBlock();
            tbl.FontSize = TitleFontSize;

            tbl.FontFamily = Fonts.TextFamily08;
            tbl.FontWeight = FontWeights.Bold;
            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Grid.SetRow(tbl, stKol - 1);
            Grid.SetRowSpan(tbl, 2);
            Grid.SetColumn(tbl, 0);
            Grid.SetColumnSpan(tbl, 7);
            tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            tbl.Text = r1;
            grd.Children.Add(tbl);

            l1 = 0;
            DallaRa.Panchang dp = new DallaRa.Panchang();
            DallaRa.DtType dt = new DallaRa.DtType();
            DallaRa.SetClass _si = new DallaRa.SetClass();
            if (Astronomy == null)
            { Astronomy = new DallaRa.Astronomy(); }
            DallaRa.TmType tm = new DallaRa.TmType();
            // The current ayanamsa option is saved before being set to 7 for the table
            // calculation. It is restored at the end of the method, so later pages see the earlier
            // value.
            byte aynBk = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // Runs once, with _i = 0, to match the one-element Latitudes, _place, _lat and _long
            // arrays.
            for (int _i = 0; _i < 1; _i++)
            {

                rd = new RowDefinition();
                grd.RowDefinitions.Add(rd);
                stKol++;
                // Place-line rows 2 and 3 get a fixed height of 16 * ScaleY. All later rows stay
                // star-sized.
                grd.RowDefinitions[stKol].Height = new GridLength(16 * ScaleY);
                rd = new RowDefinition();
                grd.RowDefinitions.Add(rd);
                stKol++;
                grd.RowDefinitions[stKol].Height = new GridLength(16 * ScaleY);
                tbl = new TextBlock();

                tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tbl, stKol - 1);
                Grid.SetRowSpan(tbl, 2);
                Grid.SetColumn(tbl, 0);
                Grid.SetColumnSpan(tbl, 7);
                tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The place line is built from Runs in one TextBlock: item 7 of the expanded
                // lBirthDetails resource, then the place text, then the full direction label.
                // Latitude and longitude parts follow only when present.
                rn = new Run();
                rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                rn.FontFamily = Fonts.TextFamily11;
                rn.FontSize = TitleFontSize2;
                rn.FontWeight = FontWeights.Bold;
                tbl.Inlines.Add(rn);
                rn = new Run();
                rn.Text = " " + _place[_i] + " ";
                rn.FontFamily = Fonts.TextFamily25;
                // For the chart types that use the smaller font sizes, the place text is shrunk by
                // another 4 so it sits with the label runs.
                if (ChartType == 0 || ChartType == 11)
                    rn.FontSize = TitleFontSize2;
                else
                    rn.FontSize = TitleFontSize2 - 4;
                rn.FontWeight = FontWeights.Bold;
                tbl.Inlines.Add(rn);
                rn = new Run();
                // Parses the latitude string so that _si.Latitude.Direction is set. DirectionLbl
                // then maps it to an index into the expanded DirectionLabelsFullNm list.
                _si.Latitude.StrToLatLongType(Latitudes[_i]);
                rn.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)(GlobalFunction.DirectionLbl(_si.Latitude.Direction))];
                rn.FontFamily = Fonts.TextFamily11;
                rn.FontSize = TitleFontSize2;
                rn.FontWeight = FontWeights.Bold;
                tbl.Inlines.Add(rn);

                // Each optional part is appended only when its entry is non-empty. The longitude
                // part is also set in the small font and is not bold.
                if (_lat[_i] != "")
                {
                    rn = new Run();
                    rn.Text = separatorText + " " + _lat[_i];
                    rn.FontFamily = Fonts.TextFamily11;
                    rn.FontSize = TitleFontSize2;
                    rn.FontWeight = FontWeights.Bold;
                    tbl.Inlines.Add(rn);
                }
                if (_long[_i] != "")
                {
                    rn = new Run();
                    rn.Text = " " + _long[_i];
                    rn.FontFamily = Fonts.TextFamily11;
                    rn.FontSize = SmallFontSize2 + 1;
                    tbl.Inlines.Add(rn);
                }

                grd.Children.Add(tbl);
                // A 0.25-thick rule (25 × 0.01) along the bottom of row 3, under the place line,
                // across all seven columns.
                brdr = new Border();
                brdr.BorderThickness = new Thickness(0, 25 * 0.01, 0, 0);
                brdr.CornerRadius = new CornerRadius(BorderRadius);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(brdr, stKol);
                Grid.SetColumn(brdr, 0);
                Grid.SetColumnSpan(brdr, 7);
                grd.Children.Add(brdr);
                #region
                // The three text segments used for the sub-header row when ChartType is not 0, in
                // TextFamily06 with " : " between them.
                String[] fd = { "jk", "d", "fo" };
                // 32 rows, because the body is 4 blocks of 8 rows each: 1 hour row, 1 sub-header
                // row and 6 data rows. With l1 = 4, the body covers rows 4–35, and the row count
                // becomes 36.
                for (int i = 0; i < 32; i++)
                    grd.RowDefinitions.Add(new RowDefinition());
                stKol++;
                // l1 remembers the first body row (4). It is used to restart each column at the
                // same row and to size the vertical rules.
                l1 = stKol;
                tbl = new TextBlock();

                tbl.FontSize = SmallFontSize2;
                tbl.FontFamily = Fonts.TextFamily06;
                tbl.FontWeight = FontWeights.Bold;
                tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tbl, stKol);
                Grid.SetColumn(tbl, 0);
                tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // The column-0 heading on the first body row is item 1 of the expanded PanchHMS
                // resource.
                tbl.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                grd.Children.Add(tbl);


                // A fresh set with a fixed date, time, longitude, zone, city and country. Only the
                // latitude, overwritten just below from Latitudes[_i], varies with the table.
                _si = new DallaRa.SetClass();
                _si.DOB.StrToDtType("01/01/2001");
                _si.TOB.StrToTmType("00:00:00");
                _si.Latitude.StrToLatLongType("00:00N");
                _si.Longitude.StrToLatLongType("82:30E");
                _si.Zone.StrToLatLongType("82:30E");
                _si.City = "Delhi";
                _si.Country = "India";
                _si.TCor = 0;

                _si.Latitude.StrToLatLongType(Latitudes[_i]);
                // The set is made the global active set before SetAstroData and
                // CallAscTableReportForPrint run.
                DallaRa.GlobalFunction.ActiveSet = null; DallaRa.GlobalFunction.ActiveSet = _si;
                Astronomy.SetAstroData();
                dt.StrToDtType(_si.DOB.DateToStr());
                double[] GLat__1 = null, GOldLat__1 = null;
                // Fills GLat__1 with the values for the hour headings and GOldLat__1 with the
                // values for the data cells. Both are read through the shared cursor _cm below.
                dp.CallAscTableReportForPrint(dt, out GLat__1, out GOldLat__1);
                // Shared read cursor across all columns and blocks. It advances once per data
                // cell, so it reaches 6 columns × 4 blocks × 6 rows = 144 by the end. GOldLat__1
                // must therefore hold at least 144 values.
                int _cm = 0;
                for (int j = 1; j < 7; j++)
                {
                    // Each column pass restarts at row l1, so all six columns fill the same 32
                    // rows side by side.
                    stKol = l1;
                    _col = j;
                    for (int k = 0; k < 4; k++)
                    {
                        tbl = new TextBlock();

                        tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tbl, stKol);
                        Grid.SetColumn(tbl, _col);
                        tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // The hour heading reads GLat__1 at the cursor before its six cells
                        // advance it. That index is the position of the block's first cell, for
                        // example 6 for j = 1, k = 1, and 24 for j = 2, k = 0. Only the hour field
                        // of the formatted value is shown, followed by TimeUnitLabels[0].
                        r1 = r.FormatMinuteSecondRounded(GLat__1[_cm]);
                        tm.StrToTmType(r1);
                        rn = new Run(tm.Hour.ToString() + " ");
                        rn.FontSize = CellFontSize;
                        rn.FontWeight = FontWeights.Bold;
                        rn.FontFamily = Fonts.TextFamily25;
                        tbl.Inlines.Add(rn);
                        rn = new Run();
                        rn.Text = TimeUnitLabels[0];
                        rn.FontSize = SmallFontSize2;
                        rn.FontWeight = FontWeights.Bold;
                        rn.FontFamily = Fonts.TextFamily05;
                        tbl.Inlines.Add(rn);

                        grd.Children.Add(tbl);
                        // Rules above and below the hour row span all seven columns. Because this
                        // runs on each of the six column passes, the same rules are drawn six
                        // times on top of each other.
                        brdr = new Border();
                        brdr.BorderThickness = new Thickness(0, 25 * 0.01, 0, 0);
                        brdr.CornerRadius = new CornerRadius(BorderRadius);
                        brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(brdr, stKol);
                        Grid.SetColumn(brdr, 0);
                        Grid.SetColumnSpan(brdr, 7);
                        grd.Children.Add(brdr);
                        brdr = new Border();
                        brdr.BorderThickness = new Thickness(0, 25 * 0.01, 0, 0);
                        brdr.CornerRadius = new CornerRadius(BorderRadius);
                        brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(brdr, stKol);
                        Grid.SetColumn(brdr, 0);
                        Grid.SetColumnSpan(brdr, 7);
                        grd.Children.Add(brdr);
                        stKol++;
                        // The sub-header row, one below the hour row, uses the TextFamily25 runs
                        // for ChartType 0 and the fd segments for every other type.
                        if (ChartType == 0)
                        {
                            tbl = new TextBlock();
                            tbl.FontSize = CellFontSize;
                            tbl.FontFamily = Fonts.TextFamily25;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tbl, stKol);
                            Grid.SetColumn(tbl, (j));
                            tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            rn = new Run("s  :  ");
                            rn.BaselineAlignment = BaselineAlignment.Center;
                            rn.FontSize = CellFontSize;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tbl.Inlines.Add(rn);
                            rn = new Run("o");
                            rn.BaselineAlignment = BaselineAlignment.Superscript;
                            // The two marks are set as superscripts at half the cell font size,
                            // between the centred " : " separators.
                            rn.FontSize = CellFontSize * 0.5;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tbl.Inlines.Add(rn);
                            rn = new Run("  :  ");
                            rn.BaselineAlignment = BaselineAlignment.Center;
                            rn.FontSize = CellFontSize;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tbl.Inlines.Add(rn);
                            rn = new Run("'");
                            rn.BaselineAlignment = BaselineAlignment.Superscript;
                            rn.FontSize = CellFontSize * 0.5;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tbl.Inlines.Add(rn);
                            grd.Children.Add(tbl);
                        }
                        else
                        {
                            tbl = new TextBlock();

                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tbl, stKol);
                            Grid.SetColumn(tbl, (j));
                            tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            rn = new Run();
                            rn.Text = fd[0];
                            rn.FontSize = SmallFontSize2 - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            tbl.Inlines.Add(rn);
                            rn = new Run(" : ");
                            rn.FontSize = CellFontSize - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tbl.Inlines.Add(rn);
                            rn = new Run();
                            rn.Text = fd[1];
                            rn.FontSize = SmallFontSize2 - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            tbl.Inlines.Add(rn);
                            rn = new Run(" : ");
                            rn.FontSize = CellFontSize - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily25;
                            tbl.Inlines.Add(rn);
                            rn = new Run();
                            rn.Text = fd[2];
                            rn.FontSize = SmallFontSize2 - 1;
                            rn.FontWeight = FontWeights.Bold;
                            rn.FontFamily = Fonts.TextFamily06;
                            tbl.Inlines.Add(rn);
                            grd.Children.Add(tbl);
                        }

                        // Six data rows per block. stKol is incremented before each one, so for
                        // the first block they land on rows 6–11.
                        for (int id = 0; id < 6; id++)
                        {

                            stKol++;


                            // Row labels are written only during the first column pass, so column
                            // 0 gets one set per block. Each label is id × 10 padded to two
                            // digits; for example, id 3 gives "30" and id 0 gives "00".
                            if (_col == 1)
                            {
                                tbl = new TextBlock();
                                tbl.FontSize = CellFontSize;
                                tbl.FontFamily = Fonts.TextFamily25;
                                tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(tbl, stKol);
                                Grid.SetColumn(tbl, 0);
                                tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                tbl.Text = string.Format("{0:D2}", (id) * 10); ;
                                grd.Children.Add(tbl);
                            }

                            // Each data cell formats the next GOldLat__1 value, and _cm moves on
                            // right away, so cell order is column, then block, then row.
                            r1 = r.FormatZodiacPosition(GOldLat__1[_cm]);
                            _cm++;
                            tbl = new TextBlock();

                            tbl.FontSize = CellFontSize;
                            tbl.FontFamily = Fonts.TextFamily25;
                            tbl.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(tbl, stKol);
                            Grid.SetColumn(tbl, _col);
                            tbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            tbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            tbl.Text = r1;

                            grd.Children.Add(tbl);


                        }
                        // Skips past the last data row to the next block's hour row. Starting at
                        // 4, the first block leaves stKol at 11 after its data rows, and this
                        // makes it 12; after four blocks stKol is 36.
                        stKol++;
                    }
                    // On the first column pass, a vertical rule is drawn on the right edge of
                    // column 0. It starts at row l1 and spans stKol - l1 = 32 rows.
                    if (_col == 1)
                    {
                        brdr = new Border();
                        brdr.BorderThickness = new Thickness(25 * 0.01, 0, 0, 0);
                        brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(brdr, l1);
                        Grid.SetColumn(brdr, 0);
                        Grid.SetRowSpan(brdr, stKol - l1);
                        grd.Children.Add(brdr);
                    }
                    // A 0.25 rule on the right edge of the current column over the same 32 rows,
                    // which separates the six data columns.
                    brdr = new Border();
                    brdr.BorderThickness = new Thickness(25 * 0.01, 0, 0, 0);
                    brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(brdr, l1);
                    Grid.SetColumn(brdr, _col);
                    Grid.SetRowSpan(brdr, stKol - l1);
                    grd.Children.Add(brdr);

                }


                #endregion

            }
            // A 0.5 rule along the top of row 2, above the place line, across all seven columns.
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 50 * 0.01, 0, 0);
            brdr.CornerRadius = new CornerRadius(BorderRadius);
            brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(brdr, 2);
            Grid.SetColumn(brdr, 0);
            Grid.SetColumnSpan(brdr, 7);
            grd.Children.Add(brdr);
            // A 0.5 rule placed at row stKol + 1 (37). WPF Grid clamps a row index past the last
            // row to the last row, so it lands on row 35 at the bottom of the table.
            brdr = new Border();
            brdr.BorderThickness = new Thickness(0, 50 * 0.01, 0, 50 * 0.01);
            brdr.CornerRadius = new CornerRadius(BorderRadius);
            brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            brdr.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(brdr, stKol + 1);
            Grid.SetColumn(brdr, 0);
            Grid.SetColumnSpan(brdr, 7);
            grd.Children.Add(brdr);
            // When BordersEnabled is false, the table gets 0.5 side rules. When it is true, outBr draws a
            // 1-unit rounded frame instead.
            if (!BordersEnabled)
            {
                // The left side rule starts at row 2 and spans stKol + 1 rows. The right one is
                // the same but placed at column 14, which WPF Grid clamps to the last of the seven
                // columns.
                brdr = new Border();

                brdr.BorderThickness = new Thickness(50 * 0.01, 0, 50 * 0.01, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 2);
                Grid.SetColumn(brdr, 0);
                Grid.SetRowSpan(brdr, stKol + 1);
                grd.Children.Add(brdr);


                brdr = new Border();
                brdr.BorderThickness = new Thickness(50 * 0.01, 0, 50 * 0.01, 0);
                brdr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                brdr.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                brdr.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(brdr, 2);
                Grid.SetColumn(brdr, 14);
                Grid.SetRowSpan(brdr, stKol + 1);
                grd.Children.Add(brdr);
            }

            // outBr is always in the tree. It only gets a visible border, brush and corner radius
            // when BordersEnabled is true.
            Border outBr = new Border();
            if (BordersEnabled)
            {
                outBr.BorderThickness = new Thickness(1, 1, 1, 1);
                outBr.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                outBr.CornerRadius = new CornerRadius(BorderRadius);
            }
            // The helpers are called only after every cell exists. They receive the grid by ref,
            // with stKol + 1, _st1 and the fixed row and column lists as arguments.
            _st1 = 9;
            AddVerticalRules(ref grd, 4, stKol + 1, _st1);
            AddRowRules(ref grd, new int[] { 1, 2, 3 }, _st1 + 1, 3);
            AddRangeRowRules(ref grd, 5, _st1 + 1, stKol);
            AddVerticalRulesAt(ref grd, 3, new int[] { 17, 20, 23 }, 1);
            // The table goes inside the outer border, then the Viewbox, then gv2, and gv2 is
            // appended to Page as this page's content.
            outBr.Child = grd;
            vb_lr.Child = outBr;
            gv2.Children.Add(vb_lr);
            Page.Children.Add(gv2);
            // Puts back the ayanamsa option saved before the calculation.
            DallaRa.GlobalFunction.OptAyanamsaIndex = aynBk;
            #endregion

        }
    }
}

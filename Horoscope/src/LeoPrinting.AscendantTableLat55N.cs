/*
 * Builds a printable ascendant table for one latitude, 55:00N, and adds it to the current print
 * page. DrawChart calls StartPage and ComputeScale before it reads MapX, MapY, ScaleX and ScaleY,
 * then sizes its fonts from the smaller axis scale. It lays out a seven-column Grid, a narrow
 * label column plus six data columns, and fills it with a title, a latitude header and 144
 * ascendant positions returned by Panchang.CallAscTableReportForPrint. The calculation depends on
 * shared global state: GlobalFunction.ActiveSet is replaced by a fixed set carrying the table
 * latitude, and GlobalFunction.OptAyanamsaIndex is switched for the calculation and put back at
 * the end. The finished grid is wrapped in an optional frame inside a stretching Viewbox placed at
 * the mapped page position.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for LeoPrinting.xaml
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only left and top are mapped into page coordinates. Right and bottom go into the outer
        /// margin unmapped, and width and height, multiplied by WidthScale and HeightScale, size
        /// both the outer grid and the table grid.
        /// </summary>
        private void DrawChart(double left, double right, double top, double bottom, double width, double height)
        {
            StartPage();
            BaseOffset = 0;

            ComputeScale(width, height);

            // The mapped top-left corner becomes the left and top margin of the outer grid below.
            double X = MapX(left);
            double LOCX = MapY(top);

            // SCLX is the smaller of the two axis scales, so fonts follow whichever direction is
            // tighter. For example, ScaleX 1.2 and ScaleY 0.9 give SCLX 0.9.
            double SCLX = ScaleX;
            if (ScaleX > ScaleY)
                SCLX = ScaleY;

            // Chart types 0 and 11 use one set of font offsets and every other type uses another.
            // The casts truncate: with BaseSize 8, Padding 0 and SCLX 1.5, type 0 gets
            // CellFontSize (int)(11 * 1.5) = 16, while type 3 gets (int)(9 * 1.5) = 13.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * SCLX);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * SCLX);
                // Only the other chart types base TitleFontSize2 on LabelBaseSize; types 0 and 11
                // use BaseSize + 1 instead.
                TitleFontSize2 = (int)((LabelBaseSize + 1 + Padding) * SCLX);
                CellFontSize = (int)((BaseSize + 1 + Padding) * SCLX);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * SCLX);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * SCLX);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * SCLX);
                CellFontSize = (int)((BaseSize + 3 + Padding) * SCLX);
            }

            // _fx formats the computed values: FormatMinuteSecondRounded for each block time and
            // FormatZodiacPosition for each degree cell.
            CalculationHelpers _fx = new CalculationHelpers();
            Grid pan = new Grid();
            pan.Width = width * WidthScale;
            pan.Height = height * HeightScale;

            // Column 0 is a 40-unit label column and columns 1 to 6 are 100 units each. That gives
            // seven columns, which every ColumnSpan of 7 below relies on to reach across the whole
            // table.
            ColumnDefinition _cd = new ColumnDefinition();
            _cd.Width = new GridLength(40 * ScaleX);
            pan.ColumnDefinitions.Add(_cd);
            for (int C = 0; C < 6; C++)
            {
                _cd = new ColumnDefinition();
                _cd.Width = new GridLength(100 * ScaleX);
                pan.ColumnDefinitions.Add(_cd);
            }

            TextBlock _tb = null;
            // ROWCOUNT holds the index of the last row in use. It starts at -1 so that the first
            // increment points at row 0.
            int ROWCOUNT = -1;

            // _vb is the outer one-cell grid placed on the page. _vbGen, a Viewbox with
            // Stretch.Fill, sits in its only cell and stretches the table to the outer size
            // without keeping the aspect ratio.
            Grid _vb = new Grid();
            _vb.RowDefinitions.Add(new RowDefinition());
            _vb.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox _vbGen = new Viewbox();

            // The outer grid is offset by the mapped left and top, while right and bottom are used
            // exactly as passed in.
            _vb.Margin = new Thickness(X, LOCX, right, bottom);
            _vb.Width = width * WidthScale;
            _vb.Height = height * HeightScale;
            _vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            Grid.SetRow(_vbGen, 0);
            Grid.SetColumn(_vbGen, 0);
            _vbGen.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            _vbGen.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes and latText are read with the same index I, so both need an entry for
            // every pass of the loop below, which runs once, for index 0.
            Latitudes = new string[] { "55:00N" };
            string[] latText = new string[] { "55:00" };
            int SCOL = 0;
            string text = "";
            // Chart type 0 gets the English title; every other type gets the second string.
            if (ChartType == 0)
                text = "Ascendent Table- Based on Sidereal Time";
            else
                text = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";

            #region
            {
                // Rows 0 and 1 carry the title, which spans both rows and all seven columns;
                // ROWCOUNT ends at 1.
                pan.RowDefinitions.Add(new RowDefinition());
                ROWCOUNT++;
                pan.RowDefinitions.Add(new RowDefinition());
                ROWCOUNT++;
                _tb = new TextBlock();
                _tb.FontSize = TitleFontSize;
                _tb.FontFamily = Fonts.TextFamily08;
                _tb.FontWeight = FontWeights.Bold;
                _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(_tb, ROWCOUNT - 1);
                Grid.SetRowSpan(_tb, 2);
                Grid.SetColumn(_tb, 0);
                Grid.SetColumnSpan(_tb, 7);
                _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                _tb.VerticalAlignment = VerticalAlignment.Center;
                _tb.Text = text;
                pan.Children.Add(_tb);
            }
            #endregion

            #region
            {
                int acrossRow = 0;
                Panchang F = new Panchang();
                DtType DOB = default(DtType);
                // This first SetClass serves only the header, where its latitude is parsed to find
                // the direction name.
                SetClass _sc = new SetClass();
                if (Astronomy == null) Astronomy = new DallaRa.Astronomy();
                TmType TOB = default(TmType);
                double[] ascTimes = null;
                double[] ascDegrees = null;
                Run _run = null;

                // OptAyanamsaIndex is global. Its current value is saved here and written back at
                // the end of this block, so the fixed index applies only while the table is
                // computed.
                byte ayanamsa = GlobalFunction.OptAyanamsaIndex;
                GlobalFunction.OptAyanamsaIndex = 7;

                // Runs once for each entry of Latitudes. With one latitude it builds a single
                // table whose data rows run from 4 to 35.
                for (int I = 0; I < 1; I++)
                {
                    // Rows 2 and 3 get a fixed height of 16 * ScaleY and together hold the
                    // latitude header, which spans both rows and all seven columns.
                    pan.RowDefinitions.Add(new RowDefinition());
                    ROWCOUNT++;
                    pan.RowDefinitions[ROWCOUNT].Height = new GridLength(16 * ScaleY);

                    pan.RowDefinitions.Add(new RowDefinition());
                    ROWCOUNT++;
                    pan.RowDefinitions[ROWCOUNT].Height = new GridLength(16 * ScaleY);

                    _tb = new TextBlock();
                    _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(_tb, ROWCOUNT - 1);
                    Grid.SetRowSpan(_tb, 2);
                    Grid.SetColumn(_tb, 0);
                    Grid.SetColumnSpan(_tb, 7);
                    _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    _tb.VerticalAlignment = VerticalAlignment.Center;

                    _run = new Run();
                    // The header is made of three runs: segment 7 of the expanded birth-details
                    // template, the latitude text padded with spaces, and the direction name.
                    _run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                    _run.FontFamily = Fonts.TextFamily11;
                    _run.FontSize = TitleFontSize2;
                    _run.FontWeight = FontWeights.Bold;
                    _tb.Inlines.Add(_run);

                    _run = new Run();
                    _run.Text = " " + latText[I] + " ";
                    _run.FontFamily = Fonts.TextFamily25;
                    // For chart types other than 0 and 11, the latitude digits are drawn 4 units
                    // smaller than the label runs around them.
                    if (ChartType == 0 || ChartType == 11)
                        _run.FontSize = TitleFontSize2;
                    else
                        _run.FontSize = TitleFontSize2 - 4;
                    _run.FontWeight = FontWeights.Bold;
                    _tb.Inlines.Add(_run);

                    _run = new Run();
                    // The direction is read from the table's own latitude.
                    _sc.Latitude.StrToLatLongType(Latitudes[I]);
                    // DirectionLbl turns the parsed direction into an index into the
                    // direction-name segments.
                    _run.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(_sc.Latitude.Direction)];
                    _run.FontFamily = Fonts.TextFamily11;
                    _run.FontSize = TitleFontSize2;
                    _run.FontWeight = FontWeights.Bold;
                    _tb.Inlines.Add(_run);

                    pan.Children.Add(_tb);

                    {
                        // A 0.25 top edge on a border pinned to the bottom of row 3 draws a
                        // horizontal rule under the header across all seven columns.
                        Border _bBirthPlaceDetails = new Border();
                        _bBirthPlaceDetails.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        _bBirthPlaceDetails.CornerRadius = new CornerRadius(BorderRadius);
                        _bBirthPlaceDetails.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        _bBirthPlaceDetails.HorizontalAlignment = HorizontalAlignment.Stretch;
                        _bBirthPlaceDetails.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(_bBirthPlaceDetails, ROWCOUNT);
                        Grid.SetColumn(_bBirthPlaceDetails, 0);
                        Grid.SetColumnSpan(_bBirthPlaceDetails, 7);
                        pan.Children.Add(_bBirthPlaceDetails);
                    }

                    // unitLabels supplies the three segments of the unit header that chart types
                    // other than 0 use.
                    string[] unitLabels = new string[] { "jk", "d", "fo" };

                    // These 32 rows are the data area: each column holds four blocks of eight rows
                    // (time, unit header, six degree rows), so 4 × 8 = 32. Changing the block
                    // count or the length of the K loop means changing this number too.
                    for (int index = 0; index < 32; index++)
                    {
                        pan.RowDefinitions.Add(new RowDefinition());
                    }

                    // acrossRow fixes the first data row, row 4. Every column restarts from it so
                    // that the six columns line up row by row.
                    ROWCOUNT++;
                    acrossRow = ROWCOUNT;

                    _tb = new TextBlock();
                    _tb.FontSize = SmallFontSize2;
                    _tb.FontFamily = Fonts.TextFamily06;
                    _tb.FontWeight = FontWeights.Bold;
                    _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                    Grid.SetRow(_tb, ROWCOUNT);
                    Grid.SetColumn(_tb, 0);
                    _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    _tb.VerticalAlignment = VerticalAlignment.Center;
                    // Row 4, column 0 gets segment 1 of the PanchHMS template as the label beside
                    // the first time row.
                    _tb.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                    pan.Children.Add(_tb);

                    // A fresh SetClass with a fixed date, time, place and zone replaces the header
                    // set. Its latitude is first parsed as 00:00N and then overwritten with the
                    // table latitude, the only field taken from Latitudes.
                    _sc = new SetClass();
                    _sc.DOB.StrToDtType("01/01/2001");
                    _sc.TOB.StrToTmType("00:00:00");
                    _sc.Latitude.StrToLatLongType("00:00N");
                    _sc.Longitude.StrToLatLongType("82:30E");
                    _sc.Zone.StrToLatLongType("82:30E");
                    _sc.City = "Delhi";
                    _sc.Country = "India";
                    _sc.TCor = 0;

                    _sc.Latitude.StrToLatLongType(Latitudes[I]);

                    // The fixed set becomes the global ActiveSet before SetAstroData and
                    // CallAscTableReportForPrint run, so any reading of ActiveSet during those
                    // calls sees the table latitude. Whatever set was active before is replaced
                    // and is not put back in this method.
                    GlobalFunction.ActiveSet = null;
                    GlobalFunction.ActiveSet = _sc;

                    Astronomy.SetAstroData();

                    // DOB is filled by writing the set's date back to a string and parsing it into
                    // the local DtType that the table call takes.
                    DOB.StrToDtType(_sc.DOB.DateToStr());
                    // The loops below read ascDegrees[0] to ascDegrees[143] and ascTimes at every
                    // sixth index from 0 to 138. The returned arrays must therefore be at least
                    // 144 and 139 entries long.
                    F.CallAscTableReportForPrint(DOB, out ascTimes, out ascDegrees);

                    // J2 walks the arrays column by column and advances only once per degree cell,
                    // so column J1 holds entries (J1 - 1) * 24 to (J1 - 1) * 24 + 23. For example,
                    // J1 = 2, J = 1 starts at J2 = 30, shows ascTimes[30] and fills ascDegrees[30]
                    // to [35].
                    int J2 = 0;
                    for (int J1 = 1; J1 < 7; J1++)
                    {
                        // Each column restarts at acrossRow while J2 keeps counting, which places
                        // consecutive entries down one column before moving on to the next.
                        ROWCOUNT = acrossRow;
                        SCOL = J1;
                        for (int J = 0; J < 4; J++)
                        {
                            _tb = new TextBlock();
                            _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(_tb, ROWCOUNT);
                            Grid.SetColumn(_tb, SCOL);
                            _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            _tb.VerticalAlignment = VerticalAlignment.Center;

                            // The time is rounded to a time string and parsed into TOB. Only the
                            // hour is shown, followed by the first TimeUnitLabels entry.
                            text = _fx.FormatMinuteSecondRounded(ascTimes[J2]);
                            TOB.StrToTmType(text);

                            _run = new Run(TOB.Hour.ToString() + " ");
                            _run.FontSize = CellFontSize;
                            _run.FontWeight = FontWeights.Bold;
                            _run.FontFamily = Fonts.TextFamily25;
                            _tb.Inlines.Add(_run);

                            _run = new Run();
                            _run.Text = TimeUnitLabels[0];
                            _run.FontSize = SmallFontSize2;
                            _run.FontWeight = FontWeights.Bold;
                            _run.FontFamily = Fonts.TextFamily05;
                            _tb.Inlines.Add(_run);

                            pan.Children.Add(_tb);

                            // Two rules span the time row across all seven columns, one aligned to
                            // its top and one to its bottom, framing each block's time line.
                            Border _bBirthPlaceDetails1 = new Border();
                            _bBirthPlaceDetails1.BorderThickness = new Thickness(0, 0.25, 0, 0);
                            _bBirthPlaceDetails1.CornerRadius = new CornerRadius(BorderRadius);
                            _bBirthPlaceDetails1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            _bBirthPlaceDetails1.HorizontalAlignment = HorizontalAlignment.Stretch;
                            _bBirthPlaceDetails1.VerticalAlignment = VerticalAlignment.Top;
                            Grid.SetRow(_bBirthPlaceDetails1, ROWCOUNT);
                            Grid.SetColumn(_bBirthPlaceDetails1, 0);
                            Grid.SetColumnSpan(_bBirthPlaceDetails1, 7);
                            pan.Children.Add(_bBirthPlaceDetails1);

                            Border _bBirthPlaceDetails = new Border();
                            _bBirthPlaceDetails.BorderThickness = new Thickness(0, 0.25, 0, 0);
                            _bBirthPlaceDetails.CornerRadius = new CornerRadius(BorderRadius);
                            _bBirthPlaceDetails.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            _bBirthPlaceDetails.HorizontalAlignment = HorizontalAlignment.Stretch;
                            _bBirthPlaceDetails.VerticalAlignment = VerticalAlignment.Bottom;
                            Grid.SetRow(_bBirthPlaceDetails, ROWCOUNT);
                            Grid.SetColumn(_bBirthPlaceDetails, 0);
                            Grid.SetColumnSpan(_bBirthPlaceDetails, 7);
                            pan.Children.Add(_bBirthPlaceDetails);

                            // Steps to the unit header row, directly below the time row.
                            ROWCOUNT++;

                            // Chart type 0 shows the units as symbols, with the degree and minute
                            // marks as half-size superscripts. Other types show the three
                            // unitLabels separated by colons, one size below the cell fonts.
                            if (ChartType == 0)
                            {
                                _tb = new TextBlock();
                                _tb.FontSize = CellFontSize;
                                _tb.FontFamily = Fonts.TextFamily25;
                                _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                                Grid.SetRow(_tb, ROWCOUNT);
                                Grid.SetColumn(_tb, J1);
                                _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                _tb.VerticalAlignment = VerticalAlignment.Center;

                                _run = new Run("s  :  ");
                                _run.BaselineAlignment = BaselineAlignment.Center;
                                _run.FontSize = CellFontSize;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily25;
                                _tb.Inlines.Add(_run);

                                _run = new Run("o");
                                _run.BaselineAlignment = BaselineAlignment.Superscript;
                                _run.FontSize = CellFontSize * 0.5;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily25;
                                _tb.Inlines.Add(_run);

                                _run = new Run("  :  ");
                                _run.BaselineAlignment = BaselineAlignment.Center;
                                _run.FontSize = CellFontSize;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily25;
                                _tb.Inlines.Add(_run);

                                _run = new Run("'");
                                _run.BaselineAlignment = BaselineAlignment.Superscript;
                                _run.FontSize = CellFontSize * 0.5;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily25;
                                _tb.Inlines.Add(_run);

                                pan.Children.Add(_tb);
                            }
                            else
                            {
                                _tb = new TextBlock();
                                _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                                Grid.SetRow(_tb, ROWCOUNT);
                                Grid.SetColumn(_tb, J1);
                                _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                _tb.VerticalAlignment = VerticalAlignment.Center;

                                _run = new Run();
                                _run.Text = unitLabels[0];
                                _run.FontSize = SmallFontSize2 - 1;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily06;
                                _tb.Inlines.Add(_run);

                                _run = new Run(" : ");
                                _run.FontSize = CellFontSize - 1;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily25;
                                _tb.Inlines.Add(_run);

                                _run = new Run();
                                _run.Text = unitLabels[1];
                                _run.FontSize = SmallFontSize2 - 1;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily06;
                                _tb.Inlines.Add(_run);

                                _run = new Run(" : ");
                                _run.FontSize = CellFontSize - 1;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily25;
                                _tb.Inlines.Add(_run);

                                _run = new Run();
                                _run.Text = unitLabels[2];
                                _run.FontSize = SmallFontSize2 - 1;
                                _run.FontWeight = FontWeights.Bold;
                                _run.FontFamily = Fonts.TextFamily06;
                                _tb.Inlines.Add(_run);

                                pan.Children.Add(_tb);
                            }

                            // Six degree rows follow the header. With the time at row r and the
                            // header at r + 1, they fill r + 2 to r + 7, and the increment after
                            // this loop starts the next block at r + 8.
                            for (int K = 0; K < 6; K++)
                            {
                                ROWCOUNT++;
                                // Row labels are written only while filling column 1, since all
                                // columns share the same rows. K * 10 formatted as D2 gives 00,
                                // 10, 20, 30, 40 and 50.
                                if (SCOL == 1)
                                {
                                    _tb = new TextBlock();
                                    _tb.FontSize = CellFontSize;
                                    _tb.FontFamily = Fonts.TextFamily25;
                                    _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                    Grid.SetRow(_tb, ROWCOUNT);
                                    Grid.SetColumn(_tb, 0);
                                    _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                    _tb.VerticalAlignment = VerticalAlignment.Center;
                                    _tb.Text = String.Format("{0:D2}", K * 10);
                                    pan.Children.Add(_tb);
                                }

                                // Each cell takes one ascDegrees entry, and J2 advances right
                                // after the read so that the next cell, in this column or the
                                // next, takes the following entry.
                                text = _fx.FormatZodiacPosition(ascDegrees[J2]);
                                J2++;

                                _tb = new TextBlock();
                                _tb.FontSize = CellFontSize;
                                _tb.FontFamily = Fonts.TextFamily25;
                                _tb.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                                Grid.SetRow(_tb, ROWCOUNT);
                                Grid.SetColumn(_tb, SCOL);
                                _tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                _tb.VerticalAlignment = VerticalAlignment.Center;
                                _tb.Text = text;
                                pan.Children.Add(_tb);
                            }
                            // Moves past the last degree row so that the next block's time row
                            // starts clean; after four blocks ROWCOUNT is 4 + 32 = 36.
                            ROWCOUNT++;
                        }

                        // Vertical line for under headings
                        if (SCOL == 1)
                        {
                            // While column 1 is drawn, a right-edge line is also added to column 0
                            // to separate the labels from the data. Its span, ROWCOUNT -
                            // acrossRow, is 36 - 4 = 32 rows.
                            Border _bBirthPlaceDetails = new Border();
                            _bBirthPlaceDetails.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            _bBirthPlaceDetails.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            _bBirthPlaceDetails.HorizontalAlignment = HorizontalAlignment.Right;
                            _bBirthPlaceDetails.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(_bBirthPlaceDetails, acrossRow);
                            Grid.SetColumn(_bBirthPlaceDetails, 0);
                            Grid.SetRowSpan(_bBirthPlaceDetails, ROWCOUNT - acrossRow);
                            pan.Children.Add(_bBirthPlaceDetails);
                        }

                        {
                            // Every data column gets a right-edge line over the same 32 rows,
                            // forming the vertical grid between and after columns 1 to 6.
                            Border _bBirthPlaceDetails = new Border();
                            _bBirthPlaceDetails.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            _bBirthPlaceDetails.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            _bBirthPlaceDetails.HorizontalAlignment = HorizontalAlignment.Right;
                            _bBirthPlaceDetails.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(_bBirthPlaceDetails, acrossRow);
                            Grid.SetColumn(_bBirthPlaceDetails, SCOL);
                            Grid.SetRowSpan(_bBirthPlaceDetails, ROWCOUNT - acrossRow);
                            pan.Children.Add(_bBirthPlaceDetails);
                        }
                    }
                }

                // A thicker top rule on row 2 separates the title from the latitude header.
                Border _bBirthPlaceDetails11 = new Border();
                _bBirthPlaceDetails11.BorderThickness = new Thickness(0, 0.5, 0, 0);
                _bBirthPlaceDetails11.CornerRadius = new CornerRadius(BorderRadius);
                _bBirthPlaceDetails11.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                _bBirthPlaceDetails11.HorizontalAlignment = HorizontalAlignment.Stretch;
                _bBirthPlaceDetails11.VerticalAlignment = VerticalAlignment.Top;
                Grid.SetRow(_bBirthPlaceDetails11, 2);
                Grid.SetColumn(_bBirthPlaceDetails11, 0);
                Grid.SetColumnSpan(_bBirthPlaceDetails11, 7);
                pan.Children.Add(_bBirthPlaceDetails11);

                Border _bBirthPlaceDetails111 = new Border();
                _bBirthPlaceDetails111.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
                _bBirthPlaceDetails111.CornerRadius = new CornerRadius(BorderRadius);
                _bBirthPlaceDetails111.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                _bBirthPlaceDetails111.HorizontalAlignment = HorizontalAlignment.Stretch;
                _bBirthPlaceDetails111.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(_bBirthPlaceDetails111, (ROWCOUNT + 1));
                Grid.SetColumn(_bBirthPlaceDetails111, 0);
                Grid.SetColumnSpan(_bBirthPlaceDetails111, 7);
                pan.Children.Add(_bBirthPlaceDetails111);

                // Without an outer frame, the table's sides are drawn instead as stretched
                // vertical rules starting at row 2, below the title.
                if (!BordersEnabled)
                {
                    // Vertical line for under headings
                    {
                        {
                            Border _bBirthPlaceDetails = new Border();
                            _bBirthPlaceDetails.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                            _bBirthPlaceDetails.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            _bBirthPlaceDetails.HorizontalAlignment = HorizontalAlignment.Left;
                            _bBirthPlaceDetails.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(_bBirthPlaceDetails, 2);
                            Grid.SetColumn(_bBirthPlaceDetails, 0);
                            Grid.SetRowSpan(_bBirthPlaceDetails, (ROWCOUNT + 1));
                            pan.Children.Add(_bBirthPlaceDetails);
                        }

                        {
                            Border _bBirthPlaceDetails = new Border();
                            _bBirthPlaceDetails.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                            _bBirthPlaceDetails.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            _bBirthPlaceDetails.HorizontalAlignment = HorizontalAlignment.Right;
                            _bBirthPlaceDetails.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(_bBirthPlaceDetails, 2);
                            Grid.SetColumn(_bBirthPlaceDetails, 14);
                            Grid.SetRowSpan(_bBirthPlaceDetails, (ROWCOUNT + 1));
                            pan.Children.Add(_bBirthPlaceDetails);
                        }
                    }
                }

                Border _winBorder = new Border();
                // With borders enabled, the whole table is framed by a rounded border of width 1.
                // Otherwise _winBorder still wraps the grid but draws nothing.
                if (BordersEnabled)
                {
                    _winBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                    _winBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    _winBorder.CornerRadius = new CornerRadius(BorderRadius);
                }

                // The rule helpers receive row bounds derived from the layout: ruleRow 9, ROWCOUNT
                // + 1 = 37, ruleRow + 1 = 10, and ROWCOUNT = 36 as the end of the range.
                int ruleRow = 9;
                AddVerticalRules(ref pan, 4, (ROWCOUNT + 1), ruleRow);
                AddRowRules(ref pan, new int[] { 1, 2, 3 }, ruleRow + 1, 3);
                AddRangeRowRules(ref pan, 5, ruleRow + 1, ROWCOUNT);
                AddVerticalRulesAt(ref pan, 3, new int[] { 17, 20, 23 }, 1);

                // The nesting is Page, then _vb, then _vbGen, then _winBorder, then pan. The table
                // reaches the page only here, after every cell has been added.
                _winBorder.Child = pan;

                _vbGen.Child = _winBorder;
                _vb.Children.Add(_vbGen);
                Page.Children.Add(_vb);

                // Restores the saved ayanamsa index; ActiveSet keeps the fixed set assigned above.
                GlobalFunction.OptAyanamsaIndex = ayanamsa;
            }
            #endregion
        }
    }
}

/*
 * Builds a printable ascendant table as a WPF grid and adds it to the control's Page. BuildTable
 * works out font sizes and column widths from the chart size. It then writes a header with the
 * title, latitude, direction, city and reference places. Next it fills a temporary SetClass with a
 * fixed date and the table's latitude, makes it the global active set and asks Panchang for a time
 * array and a degree array. Those arrays are laid out as three blocks of eight hour columns, each
 * column holding six ten-minute rows, with borders drawn per cell and around the table. The global
 * ayanamsa option is switched for the calculation and restored at the end, but ActiveSet is left
 * pointing at the temporary set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using System.Resources;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : UserControl
    {
        #region -------------------------ASCENDENT TABLE--------------------------
        /// <summary>
        /// l and t give the top-left offset and go through the scale functions. r and b are used
        /// unscaled as the right and bottom margins of the outer grid. cw and ch are the chart
        /// size, passed to ComputeScale and multiplied by WidthScale and HeightScale for the grid
        /// size. Besides building the table, this method overwrites the font-size fields, the
        /// Latitudes field and GlobalFunction.ActiveSet.
        /// </summary>
        void BuildTable(double l, double r, double t, double b, double cw, double ch)
        {
            #region --------------------------VARIABLES AND INITIALIZATION--------------------------
            double x = l;
            double h = r;
            double bottom = b;
            BaseOffset = 0;
            ComputeScale(cw, ch);
            // Only the left and top offsets are scaled here; h and bottom go into LgRg's margin
            // exactly as passed in.
            double ox = ScaleHorizontal(x);
            double oy = ScaleVertical(t);

            // fontScale is the smaller of ScaleX and RowScale, so text never grows faster
            // than either the column padding or the row height.
            double fontScale = ScaleX;
            // For example, with ScaleX 1.2 and RowScale 0.9 the fonts use 0.9, so a row that
            // shrinks vertically never holds text sized for the wider columns.
            if (ScaleX > RowScale)
                fontScale = RowScale;

            // Chart types 0 and 11 take the else branch, which uses +3 for the small and cell
            // sizes and takes TitleFontSize2 from BaseSize instead of TitleBaseSize.
            if (ChartType != 0 && ChartType != 11)
            {
                // The int cast truncates: if BaseSize + 5 + Padding were 15 and fontScale 0.9, the
                // product 13.5 becomes 13.
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * fontScale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * fontScale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * fontScale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * fontScale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * fontScale);
            }

            DegreeFormatter labelFormatter = new DegreeFormatter();

            Grid _PageGrid = new Grid();
            // The page grid gets its size from the unscaled chart size times WidthScale and
            // HeightScale, not from ScaleX and RowScale.
            _PageGrid.Width = cw * WidthScale;
            _PageGrid.Height = ch * HeightScale;

            ColumnDefinition _ColDef = new ColumnDefinition();
            // Nine columns in all: column 0 (40 units) holds row labels, and columns 1 to 8 (75
            // units each) hold one hour each, for 640 × ScaleX in total.
            _ColDef.Width = new GridLength(40 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);
            _ColDef = new ColumnDefinition();
            _ColDef.Width = new GridLength(75 * ScaleX);
            _PageGrid.ColumnDefinitions.Add(_ColDef);

            TextBlock _TextView;
            // kk is the running row index shared by every cell below; starting at -1 makes the
            // first increment land on row 0.
            int kk = -1;
            #endregion

            #region ------------------------LEFT & RIGHT BARS------------------------
            // LgRg is a one-cell outer grid that carries the page margins and hosts the Viewbox
            // that holds the table.
            Grid LgRg = new Grid();//To show Left & Right border
            LgRg.RowDefinitions.Add(new RowDefinition());
            LgRg.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox LgRg_viewbox = new Viewbox();
            // The margin mixes scaled (ox, oy) and unscaled (h, bottom) values, as set up at the
            // top of the method.
            LgRg.Margin = new Thickness(ox, oy, h, bottom);
            LgRg.Width = cw * WidthScale;
            LgRg.Height = ch * HeightScale;
            LgRg.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(LgRg_viewbox, 0);
            Grid.SetColumn(LgRg_viewbox, 0);
            LgRg_viewbox.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale the framed table non-uniformly to fill LgRg's
            // width and height.
            LgRg_viewbox.Stretch = Stretch.Fill;
            #endregion

            #region ------------------------LOCATION DATA------------------------
            // Latitudes, lat, c and cityNames are all indexed by ky, so each needs at least one
            // entry for the single pass of the loop below. Latitudes is parsed, while lat is only
            // displayed.
            Latitudes = new string[] { "23:03N" };
            string[] lat = { "23:03" };

            string[] c = { "" };
            string[] cityNames = { "" };
            int jkcol = 0;

            // Only chart type 0 gets these place strings. Type 11 falls to the else branch here,
            // even though it is grouped with type 0 for font sizes.
            if (ChartType == 0)
            {
                c = new string[] { "(Hugali 22:54, Jamshedpur 22:47)" };
                cityNames = new string[] { "Ahmedabad" };
            }
            else
            {
                c = new string[] { "¼gqxyh 22%54] te'ksniqj 22%47½" };
                cityNames = new string[] { "vgenkckn" };
            }
            #endregion

            double[] atime = null;
            double[] adegree = null;

            int sd = 0;
            DtType _CalDate = new DtType();
            Panchang _Panchang = new Panchang();

            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();

            TmType _TmType = new TmType();
            // The current ayanamsa option is kept so it can be put back once the table is built.
            // Index 7 is forced for the Panchang calculation.
            byte tmpOptAyanamsaIndex = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            Border _Border;
            Run _Run;

            // ky runs once, for the one latitude in the arrays above.
            for (int ky = 0; ky < 1; ky++)
            {
                #region kk2
                // Two fixed-height header rows of 16 × RowScale; after both increments kk is 1.
                _PageGrid.RowDefinitions.Add(new RowDefinition());
                kk++;
                _PageGrid.RowDefinitions[kk].Height = new GridLength(16 * RowScale);
                _PageGrid.RowDefinitions.Add(new RowDefinition());
                kk++;
                _PageGrid.RowDefinitions[kk].Height = new GridLength(16 * RowScale);

                _TextView = new TextBlock();
                _TextView.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                // Row kk - 1 with a span of 2 puts the header text across rows 0 and 1 and all
                // nine columns.
                Grid.SetRow(_TextView, kk - 1);
                Grid.SetRowSpan(_TextView, 2);
                Grid.SetColumn(_TextView, 0);
                Grid.SetColumnSpan(_TextView, 9);
                _TextView.HorizontalAlignment = HorizontalAlignment.Center;
                _TextView.VerticalAlignment = VerticalAlignment.Center;
                _Run = new Run();
                // The resource string is split into parts, and part 7 is used as the title.
                _Run.Text = ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                _Run.FontFamily = Fonts.TextFamily11;
                _Run.FontSize = TitleFontSize2;
                _Run.FontWeight = FontWeights.Bold;
                _TextView.Inlines.Add(_Run);

                //Latitude
                _Run = new Run();
                _Run.Text = " " + lat[ky] + " ";
                _Run.FontFamily = Fonts.TextFamily25;
                // Types 0 and 11 show the latitude at full title size; other types show it 4
                // points smaller.
                if (ChartType == 0 || ChartType == 11)
                {
                    _Run.FontSize = TitleFontSize2;
                }
                else
                {
                    _Run.FontSize = TitleFontSize2 - 4;
                }
                _Run.FontWeight = FontWeights.Bold;
                _TextView.Inlines.Add(_Run);

                //Direction
                _Run = new Run();
                // This reads the direction from the latitude this table is computed for.
                SetClass hdrSet = new SetClass();
                // The direction label comes from parsing the same latitude string the table is
                // computed for. Its Direction goes through DirectionLbl, and the result cast to
                // int selects the entry in DirectionLabelsFullNm.
                hdrSet.Latitude.StrToLatLongType(Latitudes[ky]);
                _Run.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(hdrSet.Latitude.Direction)];
                _Run.FontFamily = Fonts.TextFamily11;
                _Run.FontSize = TitleFontSize2;
                _Run.FontWeight = FontWeights.Bold;
                _TextView.Inlines.Add(_Run);
                // An empty city name or reference string skips its run entirely, so no separator
                // is printed either.
                if (cityNames[ky] != "") //To Show city name
                {

                    _Run = new Run();
                    _Run.Text = separatorText + " " + cityNames[ky];
                    _Run.FontFamily = Fonts.TextFamily11;
                    _Run.FontSize = TitleFontSize2;
                    _Run.FontWeight = FontWeights.Bold;
                    _TextView.Inlines.Add(_Run);
                }
                if (c[ky] != "") //To Show reference places
                {

                    _Run = new Run();
                    _Run.Text =" "+ c[ky];
                    _Run.FontFamily = Fonts.TextFamily11;
                    // The reference text is one point smaller than the small font for types 0 and
                    // 11 and one point larger for other types.
                    if (ChartType == 0 || ChartType == 11)
                        _Run.FontSize = SmallFontSize2 - 1;
                    else
                        _Run.FontSize = SmallFontSize2 + 1;
                    _TextView.Inlines.Add(_Run);
                }

                _PageGrid.Children.Add(_TextView);

                _Border = new Border();
                // A top-edge line on a bottom-aligned Border with no child is drawn as a hairline
                // along the bottom of header row 1.
                _Border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                _Border.CornerRadius = new CornerRadius(BorderRadius);
                _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                _Border.HorizontalAlignment = HorizontalAlignment.Stretch;
                _Border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(_Border, kk);
                Grid.SetColumn(_Border, 0);
                Grid.SetColumnSpan(_Border, 9);
                _PageGrid.Children.Add(_Border);
                #endregion kk2

                string[] timstringlabel = new string[] { "jk", "d", "fo" };

                #region for (int i = 0; i < 24; i++)----------------------

                // 24 rows = 3 blocks × 8 rows: a time row, a unit-label row and six degree rows.
                // They keep the default star height and share whatever height is left after the
                // two 16-unit header rows.
                for (int i = 0; i < 24; i++)
                {
                    _PageGrid.RowDefinitions.Add(new RowDefinition());
                }

                kk++;
                // sd marks the first row of the current block; vertical borders span from sd to
                // the block's last row.
                sd = kk;

                #region GMT Time
                _TextView = new TextBlock();
                _TextView.FontSize = SmallFontSize2;
                _TextView.FontFamily = Fonts.TextFamily06;
                _TextView.FontWeight = FontWeights.Bold;
                _TextView.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                Grid.SetRow(_TextView, kk);
                Grid.SetColumn(_TextView, 0);
                _TextView.HorizontalAlignment = HorizontalAlignment.Center;
                _TextView.VerticalAlignment = VerticalAlignment.Center;
                // The column-0 label is written only once, on the first block's time row (row 2);
                // later blocks leave that cell empty.
                _TextView.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                _PageGrid.Children.Add(_TextView);

                SetClass _SetClassTemp = new SetClass();
                // The date, time, longitude, zone and place are fixed values. The latitude set
                // here is replaced two lines below by the table's own latitude.
                _SetClassTemp.DOB.StrToDtType("01/01/2001");
                _SetClassTemp.TOB.StrToTmType("00:00:00");
                _SetClassTemp.Latitude.StrToLatLongType("00:00N");
                _SetClassTemp.Longitude.StrToLatLongType("82:30E");
                _SetClassTemp.Zone.StrToLatLongType("82:30E");
                _SetClassTemp.City = "Delhi";
                _SetClassTemp.Country = "India";
                _SetClassTemp.TCor = 0;

                _SetClassTemp.Latitude.StrToLatLongType(Latitudes[ky]);

                // The temporary set becomes the global active set before SetAstroData and the
                // Panchang call, and it is not put back when the method ends.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = _SetClassTemp;
                Astronomy.SetAstroData();
                _CalDate.StrToDtType(_SetClassTemp.DOB.DateToStr());

                // The loops below read adegree at indices 0 to 143 (3 × 8 × 6) and atime at every
                // sixth index from 0 to 138, so both arrays must be at least that long.
                _Panchang.CallAscTableReportForPrint(_CalDate, out atime, out adegree);

                // l1 is the single running index into both arrays. It only moves forward, one step
                // per degree cell.
                int l1 = 0;
                // The order is j block, then k column, then s row. Column (j, k) uses entries (j ×
                // 8 + k − 1) × 6 to that value + 5.
                for (int j = 0; j < 3; j++)
                {
                    for (int k = 1; k < 9; k++)
                    {
                        #region Column = 2

                        jkcol = k;
                        _TextView = new TextBlock();
                        _TextView.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        Grid.SetRow(_TextView, kk);
                        Grid.SetColumn(_TextView, jkcol);
                        _TextView.HorizontalAlignment = HorizontalAlignment.Center;
                        _TextView.VerticalAlignment = VerticalAlignment.Center;
                        // atime is read at the column's first entry; for j = 1 and k = 3, l1 is (8
                        // + 2) × 6 = 60.
                        string timeText = labelFormatter.FormatMinuteSecondRounded(atime[l1]);

                        // _TmType is reused for every cell, and each parse overwrites it. Only its
                        // Hour is shown, followed by the first unit label.
                        _TmType.StrToTmType(timeText);//Time
                        _Run = new Run(_TmType.Hour.ToString() + " ");
                        _Run.FontSize = CellFontSize;
                        _Run.FontWeight = FontWeights.Bold;
                        _Run.FontFamily = Fonts.TextFamily25;
                        _TextView.Inlines.Add(_Run);

                        _Run = new Run();
                        _Run.Text = TimeUnitLabels[0];
                        _Run.FontSize = SmallFontSize2;
                        _Run.FontWeight = FontWeights.Bold;
                        _Run.FontFamily = Fonts.TextFamily05;
                        _TextView.Inlines.Add(_Run);
                        _PageGrid.Children.Add(_TextView);

                        //------------------Start------- Border after every time line
                        _Border = new Border();
                        // Top and bottom hairlines of the time row span all nine columns. They are
                        // added once per column, so eight copies overlap on the same row.
                        _Border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        _Border.CornerRadius = new CornerRadius(BorderRadius);
                        _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        _Border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        _Border.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(_Border, kk);
                        Grid.SetColumn(_Border, 0);
                        Grid.SetColumnSpan(_Border, 9);
                        _PageGrid.Children.Add(_Border);

                        _Border = new Border();
                        _Border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        _Border.CornerRadius = new CornerRadius(BorderRadius);
                        _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        _Border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        _Border.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(_Border, kk);
                        Grid.SetColumn(_Border, 0);
                        Grid.SetColumnSpan(_Border, 9);
                        _PageGrid.Children.Add(_Border);
                        #endregion Column = 2

                        // The row below the time row holds the unit labels for this column's
                        // degree values.
                        kk++;
                        #region Unit labels of the degree column
                        // Only chart type 0 gets the colon-and-superscript form; every other type,
                        // including 11, uses the three timstringlabel parts.
                        if (ChartType == 0)
                        {
                            _TextView = new TextBlock();
                            _TextView.FontSize = CellFontSize;
                            _TextView.FontFamily = Fonts.TextFamily25;
                            _TextView.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(_TextView, kk);
                            Grid.SetColumn(_TextView, k);
                            _TextView.HorizontalAlignment = HorizontalAlignment.Center;
                            _TextView.VerticalAlignment = VerticalAlignment.Center;

                            _Run = new Run("s  :  ");
                            _Run.BaselineAlignment = BaselineAlignment.Center;
                            _Run.FontSize = CellFontSize;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily25;
                            _TextView.Inlines.Add(_Run);

                            _Run = new Run("o");
                            // The degree mark and the minute mark that follow are drawn at half
                            // the cell size as superscripts.
                            _Run.BaselineAlignment = BaselineAlignment.Superscript;
                            _Run.FontSize = CellFontSize * 0.5;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily25;
                            _TextView.Inlines.Add(_Run);

                            _Run = new Run("  :  ");
                            _Run.BaselineAlignment = BaselineAlignment.Center;
                            _Run.FontSize = CellFontSize;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily25;
                            _TextView.Inlines.Add(_Run);

                            _Run = new Run("'");
                            _Run.BaselineAlignment = BaselineAlignment.Superscript;
                            _Run.FontSize = CellFontSize * 0.5;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily25;
                            _TextView.Inlines.Add(_Run);
                            
                            _PageGrid.Children.Add(_TextView);
                        }
                        else
                        {
                            _TextView = new TextBlock();
                            _TextView.Foreground = new SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            Grid.SetRow(_TextView, kk);
                            Grid.SetColumn(_TextView, k);
                            _TextView.HorizontalAlignment = HorizontalAlignment.Center;
                            _TextView.VerticalAlignment = VerticalAlignment.Center;
                            _Run = new Run();
                            _Run.Text = timstringlabel[0];
                            _Run.FontSize = SmallFontSize2 - 1;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily06;
                            _TextView.Inlines.Add(_Run);

                            _Run = new Run(" : ");
                            _Run.FontSize = CellFontSize - 1;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily25;
                            _TextView.Inlines.Add(_Run);

                            _Run = new Run();
                            _Run.Text = timstringlabel[1];
                            _Run.FontSize = SmallFontSize2 - 1;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily06;
                            _TextView.Inlines.Add(_Run);

                            _Run = new Run(" : ");
                            _Run.FontSize = CellFontSize - 1;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily25;
                            _TextView.Inlines.Add(_Run);

                            _Run = new Run();
                            _Run.Text = timstringlabel[2];
                            _Run.FontSize = SmallFontSize2 - 1;
                            _Run.FontWeight = FontWeights.Bold;
                            _Run.FontFamily = Fonts.TextFamily06;
                            _TextView.Inlines.Add(_Run);
                            _PageGrid.Children.Add(_TextView);
                        }
                        #endregion Unit labels of the degree column

                        // Six degree rows per column. With s × 10 as the row label, the rows read
                        // 00, 10, 20, 30, 40 and 50.
                        for (int s = 0; s < 6; s++)
                        {
                            #region Column = 2
                           
                            kk++;
                            // The minute labels in column 0 are written only while filling column
                            // 1, so each block gets them once and not eight times.
                            if (jkcol == 1)
                            {

                                _TextView = new TextBlock();
                                _TextView.FontSize = CellFontSize;
                                _TextView.FontFamily = Fonts.TextFamily25;
                                _TextView.Foreground = new SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                Grid.SetRow(_TextView, kk);
                                Grid.SetColumn(_TextView, 0);
                                _TextView.HorizontalAlignment = HorizontalAlignment.Center;
                                _TextView.VerticalAlignment = VerticalAlignment.Center;
                                _TextView.Text = string.Format("{0:D2}", s * 10);
                                _PageGrid.Children.Add(_TextView);
                            }
                            // The degree value is read before l1 is incremented, so the first row
                            // uses the same index as the column's time cell.
                            string degreeText = labelFormatter.FormatZodiacPosition(adegree[l1]);
                            l1 = l1 + 1;
                            _TextView = new TextBlock();
                            _TextView.FontSize = CellFontSize;
                            _TextView.FontFamily = Fonts.TextFamily25;
                            _TextView.Foreground = new SolidColorBrush(ChartData.ChartColors.TextColor);
                            Grid.SetRow(_TextView, kk);
                            Grid.SetColumn(_TextView, jkcol);
                            _TextView.HorizontalAlignment = HorizontalAlignment.Center;
                            _TextView.VerticalAlignment = VerticalAlignment.Center;
                            _TextView.Text = degreeText;
                            _PageGrid.Children.Add(_TextView);
                            #endregion
                        }

                        //...........Borders of Vertical lines

                        #region Column = 2
                        #region if (jkcol == 1)
                        if (jkcol == 1)
                        {
                            // While filling the first data column, the right edge of column 0 is
                            // drawn down the same block as well.
                            _Border = new Border();
                            _Border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                            _Border.HorizontalAlignment = HorizontalAlignment.Right;
                            _Border.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(_Border, sd);
                            Grid.SetColumn(_Border, 0);
                            // The span is kk − sd + 1 = 8 rows: the time row, the unit row and six
                            // degree rows.
                            Grid.SetRowSpan(_Border, kk - sd + 1);
                            _PageGrid.Children.Add(_Border);
                        }
                        #endregion if (jkcol == 1)
                        _Border = new Border();
                        _Border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                        _Border.HorizontalAlignment = HorizontalAlignment.Right;
                        _Border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(_Border, sd);
                        Grid.SetColumn(_Border, jkcol);
                        Grid.SetRowSpan(_Border, kk - sd + 1);
                        _PageGrid.Children.Add(_Border);

                        // Columns 1 to 7 rewind kk to the block's first row so the next column
                        // reuses the same eight rows. After column 8, kk stays on the block's last
                        // row.
                        if (jkcol < 8)
                        {
                            kk = sd;
                        }
                        #endregion
                    }

                    // This step moves past the last row of the finished block, so blocks start at
                    // rows 2, 10 and 18. After the third block kk is 26.
                    kk++;
                    sd = kk;
                }
                #endregion GMT Time
                #endregion for (int i = 0; i < 24; i++)
            }

            //Full Borders
            _Border = new Border();
            _Border.BorderThickness = new Thickness(0, 0.50, 0, 0);
            _Border.CornerRadius = new CornerRadius(BorderRadius);
            _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            _Border.HorizontalAlignment = HorizontalAlignment.Stretch;
            _Border.VerticalAlignment = VerticalAlignment.Top;
            // A thicker top rule marks the start of the data area at row 2, just below the header.
            Grid.SetRow(_Border, 2);
            Grid.SetColumn(_Border, 0);
            Grid.SetColumnSpan(_Border, 9);
            _PageGrid.Children.Add(_Border);

            _Border = new Border();
            _Border.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            _Border.CornerRadius = new CornerRadius(BorderRadius);
            _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
            _Border.HorizontalAlignment = HorizontalAlignment.Stretch;
            _Border.VerticalAlignment = VerticalAlignment.Bottom;
            // kk + 1 is 27, past the last row index of 25; WPF Grid places an out-of-range row in
            // the last row, so this rule lands on the table's bottom edge.
            Grid.SetRow(_Border, kk+1);
            Grid.SetColumn(_Border, 0);
            Grid.SetColumnSpan(_Border, 9);
            _PageGrid.Children.Add(_Border);

            #region For Create Table By means of Border

            // The side borders are drawn only when black-and-white images are off; in that mode
            // the outer frame below draws the sides instead.
            if (!ShowBWImages)
            {
                _Border = new Border();
                _Border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                _Border.HorizontalAlignment = HorizontalAlignment.Left;
                _Border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(_Border, 2);
                Grid.SetColumn(_Border, 0);
                // A span of kk + 1 = 27 rows from row 2 runs past the 24 rows left, and Grid clips
                // the span to the last row.
                Grid.SetRowSpan(_Border, kk + 1);
                _PageGrid.Children.Add(_Border);

                _Border = new Border();
                _Border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                _Border.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                _Border.HorizontalAlignment = HorizontalAlignment.Right;
                _Border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(_Border, 2);
                // Column 14 is beyond the nine columns, so Grid places this border in the last
                // column, where it is right-aligned on the table's right edge.
                Grid.SetColumn(_Border, 14);
                Grid.SetRowSpan(_Border, kk + 1);
                _PageGrid.Children.Add(_Border);
            }
            #endregion For Create Table By means of Border

            #region Outer frame
            Border bdr = new Border();
            // Without black-and-white images, bdr keeps zero thickness and serves only as the
            // container between the Viewbox and the page grid.
            if (ShowBWImages)
            {
                bdr.BorderThickness = new Thickness(1, 1, 1, 1);
                bdr.BorderBrush = new SolidColorBrush(ChartData.ChartColors.BorderColor);
                bdr.CornerRadius = new CornerRadius(BorderRadius);
            }
            #endregion Outer frame

            // columnCount matches the nine column definitions added above, and kk is 26 here, so
            // kk + 1 passes 27.
            int columnCount = 9;
            AddVerticalRules(ref _PageGrid, 4, kk + 1, columnCount);
            AddRowRules(ref _PageGrid, new int[] { 1, 2, 3 }, columnCount + 1, 3);
            AddRangeRowRules(ref _PageGrid, 5, columnCount + 1, kk);
            AddVerticalRulesAt(ref _PageGrid, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting goes from the page grid to the frame, then the Viewbox, then LgRg, then
            // Page, so the Viewbox scales the frame and the table together.
            bdr.Child = _PageGrid;
            LgRg_viewbox.Child = bdr;

            LgRg.Children.Add(LgRg_viewbox);
            Page.Children.Add(LgRg);
            // Putting back the saved option after the table is on the page leaves other callers
            // with their own ayanamsa choice.
            GlobalFunction.OptAyanamsaIndex = tmpOptAyanamsaIndex;
        }
        #endregion ----------------------ASCENDENT TABLE----------------------
    }
}

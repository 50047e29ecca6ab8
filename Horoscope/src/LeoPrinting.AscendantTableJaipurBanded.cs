/*
 * Lays out one printable rising-sign table page in WPF: a title, a latitude heading, then three
 * bands of eight hour columns, each column holding an hour label and six values labelled 00 to 50.
 * The values come from Panchang.CallAscTableReportForPrint. It runs against a SetClass built for a
 * fixed date at midnight, with the latitude taken from Latitudes, while the global ayanamsa index
 * is forced to 7 for the duration. ChartType picks the title and place strings and the font sizes,
 * with 0 giving the English strings. The finished grid is wrapped in a border and a Viewbox,
 * placed in a margined panel and added to Page.
 */
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting
    {
        #region Ascendent_Table

        #region Region1920x1080 

        /// <summary>
        /// Builds the rising-sign table for the single latitude in Latitudes and adds it to Page. x
        /// and mx feed the left and top margins (through ScaleHorizontal and ScaleVertical), y and my become the right
        /// and bottom margins unchanged, and ImgWidth/ImgHeight size both the outer panel and the
        /// table grid.
        /// </summary>
        private void BuildPrintLayout8(double x, double y, double mx, double my, double ImgWidth, double ImgHeight)
        {
            // The margin arguments are copied into locals; y and my later become the right and
            // bottom margins of FP as they are, without scaling.
            double xx = x;
            double yy = y;
            double my1 = my;
            // ComputeScale runs before ScaleHorizontal and ScaleVertical are called and before
            // ScaleX and ScaleY are read below, so all of these see the scale for this image size.
            StartPage();
            BaseOffset = 0;
            ComputeScale(ImgWidth, ImgHeight);
            double tLeft = ScaleHorizontal(xx);
            double tSpacing1 = ScaleVertical(mx);

            // Fonts use the smaller of the two axis scales, so text fits in both directions when
            // the page is stretched unevenly.
            double scale = ScaleX;
            if (ScaleX > ScaleY)
            {
                scale = ScaleY;
            }

            // ChartType 0 and 11 share one set of font offsets and every other type uses another;
            // only the cell and title offsets differ. The casts truncate, so with BaseSize 10,
            // Padding 0 and scale 1.2, CellFontSize is (int)(13 * 1.2) = 15 for type 0 and
            // (int)(11 * 1.2) = 13 otherwise.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((TitleBaseSize + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            int fntSize;

            CalculationHelpers formatter = new CalculationHelpers();

            // G is the table itself: column 0 is a narrow label column (40 * ScaleX) and columns 1
            // to 8 hold one hour each (75 * ScaleX), giving the nine columns that the spans of 9
            // below cover.
            Grid G = new Grid();
            G.Width = ImgWidth * WidthScale;
            G.Height = ImgHeight * HeightScale;

            ColumnDefinition colDef = new ColumnDefinition();
            colDef.Width = new GridLength(40 * ScaleX);
            G.ColumnDefinitions.Add(colDef);
            for (int col = 0; col < 8; col++)
            {
                colDef = new ColumnDefinition();
                colDef.Width = new GridLength(75 * ScaleX);
                G.ColumnDefinitions.Add(colDef);
            }

            // FP is a one-cell outer panel that carries the page margins; the Viewbox inside it
            // scales the bordered table to FP's size.
            Grid FP = new Grid();

            FP.RowDefinitions.Add(new RowDefinition());
            FP.ColumnDefinitions.Add(new ColumnDefinition());

            Viewbox VB = new Viewbox();

            FP.Margin = new Thickness(tLeft, tSpacing1, yy, my1);
            FP.Width = ImgWidth * WidthScale;
            FP.Height = ImgHeight * HeightScale;
            FP.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(VB, 0);
            Grid.SetColumn(VB, 0);
            VB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale width and height independently, so the table
            // fills the panel even when its aspect ratio differs.
            VB.Stretch = Stretch.Fill;

            // Latitudes is set to a single entry, and _Long, lll1 and reasi1 are parallel
            // one-entry arrays read with the same index i in the heading loop.
            Latitudes = new string[] { "26:53N" };
            string[] _Long = { "26:53" };
            string[] lll1 = { "t;iqj" };
            string[] reasi1 = { "" };

            string tstr = "";
            // ChartType 0 gets the English title and place strings. Any other value replaces both
            // arrays with the alternative strings shown, so their initial contents are never
            // displayed.
            if (ChartType == 0)
            {
                tstr = "Ascendent Table- Based on Sidereal Time";
                lll1 = new string[] { "(Agra 27:11, Darjeeling 27:03, Lucknow 26:51, Gorakhpur 26:45)" };
                reasi1 = new string[] { "Jaipur" };
            }
            else
            {
                tstr = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                lll1 = new string[] { "¼vkxjk 27%11] nkftZfyax 27%03] y[kuÅ 26%51] xksj[kiqj 26%45½" };
                reasi1 = new string[] { "t;iqj" };
            }

            // rowCount starts at -1 so that each RowDefinition added is followed by an increment,
            // leaving rowCount as the index of the last row added.
            int rowCount = -1;

            G.RowDefinitions.Add(new RowDefinition());
            rowCount++;

            G.RowDefinitions.Add(new RowDefinition());
            rowCount++;

            // The title occupies rows 0 and 1 together (rowCount - 1 with span 2) and spans all
            // nine columns, centred.
            TextBlock E5 = new TextBlock();
            E5.FontSize = TitleFontSize;
            E5.FontFamily = Fonts.TextFamily08;
            E5.FontWeight = FontWeights.Bold;
            E5.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

            Grid.SetRow(E5, rowCount - 1);
            Grid.SetRowSpan(E5, 2);
            Grid.SetColumn(E5, 0);
            Grid.SetColumnSpan(E5, 9);
            E5.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            E5.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            Run r2;

            E5.Text = tstr;
            G.Children.Add(E5);

            // p1 produces the table numbers and d1 carries the date passed to it. At this point
            // cs1 is only used to parse the heading latitude; it is replaced by a fully populated
            // set inside the loop.
            Panchang p1 = new Panchang();
            DtType d1 = new DtType();
            SetClass cs1 = new SetClass();

            if (Astronomy == null) Astronomy = new DallaRa.Astronomy();
            TmType tm4 = new TmType();
            // The current ayanamsa index is saved in x22 and restored as the last step, so the
            // forced value 7 applies only to the calculations in this method.
            byte x22 = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;

            // The loop runs once, once for each entry of Latitudes. The headings and the 24 band
            // rows it adds come directly after the title rows.
            for (int i = 0; i < 1; i++)
            {


                RowDefinition abc1 = new RowDefinition();
                G.RowDefinitions.Add(abc1);
                rowCount++;
                // The two latitude-heading rows get fixed heights scaled by ScaleY; the body rows
                // keep their default sizing.
                G.RowDefinitions[rowCount].Height = new GridLength(16 * ScaleY);

                RowDefinition abc2 = new RowDefinition();
                G.RowDefinitions.Add(abc2);
                rowCount++;
                G.RowDefinitions[rowCount].Height = new GridLength(16 * ScaleY);

                TextBlock txt2 = new TextBlock();
                txt2.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txt2, rowCount - 1);
                Grid.SetRowSpan(txt2, 2);
                Grid.SetColumn(txt2, 0);
                Grid.SetColumnSpan(txt2, 9);
                txt2.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt2.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                Run r1 = new Run();
                // The heading is built from several runs: resource label index 7, the _Long text,
                // and the full direction name. The place name and the note follow, each added only
                // when its string is non-empty.
                r1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                r1.FontFamily = Fonts.TextFamily11;
                r1.FontSize = TitleFontSize2;
                r1.FontWeight = FontWeights.Bold;
                txt2.Inlines.Add(r1);

                r1 = new Run();
                // The numeric text uses TextFamily25. For ChartType values other than 0 and 11 it
                // is drawn 4 points smaller than the surrounding label runs.
                r1.Text = " " + _Long[i] + " ";
                r1.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                    r1.FontSize = TitleFontSize2;
                else
                    r1.FontSize = TitleFontSize2 - 4;
                r1.FontWeight = FontWeights.Bold;
                txt2.Inlines.Add(r1);

                r1 = new Run();
                // The latitude string is parsed so that its Direction can pick the matching entry
                // from the DirectionLabelsFullNm resource list.
                cs1.Latitude.StrToLatLongType(Latitudes[i]);
                r1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(cs1.Latitude.Direction)];
                r1.FontFamily = Fonts.TextFamily11;
                r1.FontSize = TitleFontSize2;
                r1.FontWeight = FontWeights.Bold;
                txt2.Inlines.Add(r1);

                if (reasi1[i] != "")
                {
                    r1 = new Run();
                    // separatorText is placed before the place name so that the name is set off
                    // from the direction label.
                    r1.Text = separatorText + " " + reasi1[i];
                    r1.FontFamily = Fonts.TextFamily11;
                    r1.FontSize = TitleFontSize2;
                    r1.FontWeight = FontWeights.Bold;
                    txt2.Inlines.Add(r1);
                }

                if (lll1[i] != "")
                {
                    r1 = new Run();
                    r1.Text = " " + lll1[i];
                    r1.FontFamily = Fonts.TextFamily11;
                    // The note run uses a different size from the rest of the heading: one below
                    // SmallFontSize2 for ChartType 0 and 11, one above otherwise.
                    if (ChartType == 0 || ChartType == 11)
                        r1.FontSize = SmallFontSize2 - 1;
                    else
                        r1.FontSize = SmallFontSize2 + 1;
                    txt2.Inlines.Add(r1);
                }

                G.Children.Add(txt2);



                Border lineBorder = new Border();
                lineBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                lineBorder.CornerRadius = new CornerRadius(BorderRadius);
                lineBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                lineBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                lineBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(lineBorder, rowCount);
                Grid.SetColumn(lineBorder, 0);
                Grid.SetColumnSpan(lineBorder, 9);
                G.Children.Add(lineBorder);

                // These three strings form the sub-header cell under each hour for ChartType
                // values other than 0, separated by " : " runs.
                string[] t1 = { "jk", "d", "fo" };

                // 24 rows cover the three bands of eight rows each: one hour row, one sub-header
                // row and six value rows. With the four rows above, G ends with 28 rows (indices 0
                // to 27).
                for (int j = 0; j < 24; j++)
                {
                    RowDefinition abcc = new RowDefinition();
                    G.RowDefinitions.Add(abcc);
                }

                // rowCellStart marks the first row of the current band (4 for the first band).
                // Every column in a band writes downward from it, and the column rules use it as
                // their starting row.
                rowCount++;
                int rowCellStart = rowCount;

                TextBlock txt1 = new TextBlock();
                txt1.FontSize = SmallFontSize2;
                txt1.FontFamily = Fonts.TextFamily06;
                txt1.FontWeight = FontWeights.Bold;
                txt1.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                Grid.SetRow(txt1, rowCount);
                Grid.SetColumn(txt1, 0);
                txt1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txt1.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                // Only the first band gets this corner label in column 0; it comes from element 1
                // of the PanchHMS resource list.
                txt1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                G.Children.Add(txt1);

                // A fresh set is filled with fixed date, time, location and zone values. Its
                // latitude is then overwritten with Latitudes[i], so only the latitude varies the
                // results.
                cs1 = new SetClass();
                cs1.DOB.StrToDtType("01/01/2001");
                cs1.TOB.StrToTmType("00:00:00");

                cs1.Latitude.StrToLatLongType("00:00N");
                cs1.Longitude.StrToLatLongType("82:30E");
                cs1.Zone.StrToLatLongType("82:30E");
                cs1.City = "Delhi";
                cs1.Country = "India";
                cs1.TCor = 0.0;

                cs1.Latitude.StrToLatLongType(Latitudes[i]);

                // ActiveSet is replaced with cs1 before Astronomy.SetAstroData and the report call
                // run. d1 receives the same date by formatting DOB to a string and parsing it
                // back.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = cs1;
                Astronomy.SetAstroData();
                d1.StrToDtType(cs1.DOB.DateToStr());

                double[] dd = null;
                double[] ad = null;

                // dd supplies the hour labels and ad the cell values. The loops below read ad at
                // 144 consecutive indexes (3 bands × 8 columns × 6 rows) and dd at every sixth
                // index from 0 to 138.
                p1.CallAscTableReportForPrint(d1, out dd, out ad);

                int i1 = 0;
                // i1 runs through the results in column order: for band j and column c, the hour
                // label reads dd[(j * 8 + c - 1) * 6]. For example, band 1, column 3 reads dd[60]
                // and then ad[60] to ad[65].
                for (int j = 0; j < 3; j++)
                {
                    for (int c = 1; c < 9; c++)
                    {
                        int colPlus = c;

                        TextBlock txt = new TextBlock();
                        txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(txt, rowCount);
                        Grid.SetColumn(txt, colPlus);
                        txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        // The value is formatted, parsed into tm4, and only the Hour part is
                        // shown, followed by the first entry of TimeUnitLabels.
                        tstr = formatter.FormatMinuteSecondRounded(dd[i1]);
                        tm4.StrToTmType(tstr);
                        tstr = tm4.Hour.ToString();
                        r1 = new Run(tstr + " ");
                        r1.FontSize = CellFontSize;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily25;
                        txt.Inlines.Add(r1);

                        r1 = new Run(TimeUnitLabels[0]);
                        r1.FontSize = SmallFontSize2;
                        r1.FontWeight = FontWeights.Bold;
                        r1.FontFamily = Fonts.TextFamily05;
                        txt.Inlines.Add(r1);

                        G.Children.Add(txt);

                        // top line
                        Border h_aBorder = new Border();
                        h_aBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        h_aBorder.CornerRadius = new CornerRadius(BorderRadius);
                        h_aBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        h_aBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        h_aBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        Grid.SetRow(h_aBorder, rowCount);
                        Grid.SetColumn(h_aBorder, 0);
                        Grid.SetColumnSpan(h_aBorder, 9);
                        G.Children.Add(h_aBorder);

                        // bottom line
                        Border h_bBorder = new Border();
                        h_bBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        h_bBorder.CornerRadius = new CornerRadius(BorderRadius);
                        h_bBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        h_bBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        h_bBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        Grid.SetRow(h_bBorder, rowCount);
                        Grid.SetColumn(h_bBorder, 0);
                        Grid.SetColumnSpan(h_bBorder, 9);
                        G.Children.Add(h_bBorder);

                        // The row after the hour row is the sub-header. For ChartType 0 it is
                        // three runs centred on the baseline, with a half-size superscript run
                        // after each of the first two. For other types it is built from the t1
                        // strings.
                        rowCount++;
                        if (ChartType == 0)
                        {
                            txt = new TextBlock();
                            txt.FontSize = CellFontSize;
                            txt.FontFamily = Fonts.TextFamily25;
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(txt, rowCount);
                            Grid.SetColumn(txt, colPlus);
                            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            r2 = new Run("s  :  ");
                            r2.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            r2.FontSize = CellFontSize;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(r2);

                            r2 = new Run("o");
                            r2.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            r2.FontSize = CellFontSize * 0.50;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(r2);

                            r2 = new Run("  :  ");
                            r2.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            r2.FontSize = CellFontSize;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(r2);

                            r2 = new Run("'");
                            r2.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            r2.FontSize = CellFontSize * 0.50;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(r2);

                            G.Children.Add(txt);
                        }
                        else
                        {
                            txt = new TextBlock();
                            txt.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(txt, rowCount);
                            Grid.SetColumn(txt, colPlus);
                            txt.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txt.VerticalAlignment = System.Windows.VerticalAlignment.Center;


                            r2 = new Run();
                            r2.Text = t1[0];
                            r2.FontSize = SmallFontSize2 - 1;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily06;
                            txt.Inlines.Add(r2);

                            r2 = new Run(" : ");
                            r2.FontSize = CellFontSize - 1;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(r2);

                            r2 = new Run();
                            r2.Text = t1[1];
                            r2.FontSize = SmallFontSize2 - 1;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily06;
                            txt.Inlines.Add(r2);

                            r2 = new Run(" : ");
                            r2.FontSize = CellFontSize - 1;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily25;
                            txt.Inlines.Add(r2);

                            r2 = new Run();
                            r2.Text = t1[2];
                            r2.FontSize = SmallFontSize2 - 1;
                            r2.FontWeight = FontWeights.Bold;
                            r2.FontFamily = Fonts.TextFamily06;
                            txt.Inlines.Add(r2);
                            G.Children.Add(txt);
                        }

                        // Six value rows follow the sub-header. Only while the first hour column
                        // is drawn does column 0 get its labels, k * 10 with two digits, from 00
                        // to 50, so the labels are written once per band.
                        for (int k = 0; k < 6; k++)
                        {
                            rowCount++;
                            if (colPlus == 1)
                            {
                                TextBlock txt3 = new TextBlock();
                                txt3.FontSize = CellFontSize;
                                txt3.FontFamily = Fonts.TextFamily25;
                                txt3.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(txt3, rowCount);
                                Grid.SetColumn(txt3, 0);
                                txt3.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                txt3.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                txt3.Text = string.Format("{0:D2}", k * 10);
                                G.Children.Add(txt3);
                            }

                            // Each value row takes the next ad entry. Because i1 advances only
                            // here, the next column's hour label reads dd six entries further on.
                            tstr = formatter.FormatZodiacPosition(ad[i1]);
                            i1++;

                            TextBlock txt1a = new TextBlock();
                            txt1a.FontSize = CellFontSize;
                            txt1a.FontFamily = Fonts.TextFamily25;
                            txt1a.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(txt1a, rowCount);
                            Grid.SetColumn(txt1a, colPlus);
                            txt1a.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txt1a.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            txt1a.Text = tstr;
                            G.Children.Add(txt1a);
                        }

                        // While the first hour column is drawn, a rule is also added on the right
                        // edge of column 0. It spans the band's eight rows: rowCount -
                        // rowCellStart + 1 = 11 - 4 + 1 in the first band.
                        if (colPlus == 1)
                        {
                            Border bBorder3 = new Border();
                            bBorder3.BorderThickness = new Thickness(0.25, 0, 0, 0);
                            bBorder3.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            bBorder3.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            bBorder3.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            Grid.SetRow(bBorder3, rowCellStart);
                            Grid.SetColumn(bBorder3, 0);
                            Grid.SetRowSpan(bBorder3, rowCount - rowCellStart + 1);
                            G.Children.Add(bBorder3);
                        }

                        // A vertical rule down the right edge of the current column separates it
                        // from its neighbour over the whole band.
                        Border bBorder1 = new Border();
                        bBorder1.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        bBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        bBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        Grid.SetRow(bBorder1, rowCellStart);
                        Grid.SetColumn(bBorder1, colPlus);
                        Grid.SetRowSpan(bBorder1, rowCount - rowCellStart + 1);
                        G.Children.Add(bBorder1);


                        // rowCount goes back to the band's first row so the next column fills the
                        // same eight rows. After column 8 it is left on the band's last row, and
                        // the increment below moves to the next band: rows 4 to 11, 12 to 19, then
                        // 20 to 27, ending at 28.
                        if (c < 8)
                        {
                            rowCount = rowCellStart;
                        }
                    }
                    rowCount++;
                    rowCellStart = rowCount;
                }
            }
            // A heavier rule along the top of row 2 separates the title from the latitude heading.
            Border bBorder2 = new Border();
            bBorder2.BorderThickness = new Thickness(0, 0.5, 0, 0);
            bBorder2.CornerRadius = new CornerRadius(BorderRadius);
            bBorder2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bBorder2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bBorder2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            Grid.SetRow(bBorder2, 2);
            Grid.SetColumn(bBorder2, 0);
            Grid.SetColumnSpan(bBorder2, 9);
            G.Children.Add(bBorder2);

            // rowCount + 1 is 29 here, beyond the 28 rows. WPF puts a child whose row index is out
            // of range into the last row, so this top-and-bottom rule lands on the final band row.
            Border bBorder3a = new Border();
            bBorder3a.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            bBorder3a.CornerRadius = new CornerRadius(BorderRadius);
            bBorder3a.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bBorder3a.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bBorder3a.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            Grid.SetRow(bBorder3a, rowCount + 1);
            Grid.SetColumn(bBorder3a, 0);
            Grid.SetColumnSpan(bBorder3a, 9);
            G.Children.Add(bBorder3a);


            // Without the surrounding border, side rules are drawn from row 2 down over rowCount +
            // 1 rows. The right one names column 14, which WPF places in the last of the nine
            // columns.
            if (!BordersEnabled)
            {
                Border bBorder3 = new Border();
                bBorder3.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                bBorder3.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bBorder3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bBorder3.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bBorder3, 2);
                Grid.SetColumn(bBorder3, 0);
                Grid.SetRowSpan(bBorder3, rowCount + 1);
                G.Children.Add(bBorder3);

                Border bBorder5 = new Border();
                bBorder5.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                bBorder5.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bBorder5.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bBorder5.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Grid.SetRow(bBorder5, 2);
                Grid.SetColumn(bBorder5, 14);
                Grid.SetRowSpan(bBorder5, rowCount + 1);
                G.Children.Add(bBorder5);
            }

            // bBorder is always created and wraps G. When BordersEnabled is false it has no
            // thickness or brush, so it draws nothing and only holds the grid.
            Border bBorder = new Border();
            if (BordersEnabled)
            {
                // surrounding border
                bBorder.BorderThickness = new Thickness(1, 1, 1, 1);
                bBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bBorder.CornerRadius = new CornerRadius(BorderRadius);
            }

            // fntSize, and fntSize + 1, are passed to the rule helpers below together with fixed
            // row and column indexes that refer to rows of this layout.
            fntSize = 9;

            int ColumnToStrech = 4;

            // The helpers receive G by reference after all cells are in place; rowCount + 1 gives
            // them the number of rows used (29 here).
            AddVerticalRules(ref G, ColumnToStrech, rowCount + 1, fntSize);
            AddRowRules(ref G, new int[] { 1, 2, 3 }, fntSize + 1, 3);

            AddRangeRowRules(ref G, 5, fntSize + 1, rowCount);
            AddVerticalRulesAt(ref G, 3, new int[] { 17, 20, 23 }, 1);

            // The nesting order is grid, then border, then Viewbox, then margined panel, then
            // Page. The Viewbox therefore scales the border together with the table.
            bBorder.Child = G;
            VB.Child = bBorder;
            FP.Children.Add(VB);
            Page.Children.Add(FP);
            // The saved ayanamsa index is restored only after the report calculations are done, so
            // code that runs after this method sees the value it had before.
            GlobalFunction.OptAyanamsaIndex = x22;
        }

        #endregion Region1920x1080





        #endregion

    }
}

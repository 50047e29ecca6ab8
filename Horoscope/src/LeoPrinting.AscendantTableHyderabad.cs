/*
 * Builds one printed page holding an ascendant table for a single latitude: a title, a location
 * heading, and a seven-column grid in which column 0 lists minute offsets and columns 1 to 6 each
 * hold four hour blocks of six positions. The positions come from
 * Panchang.CallAscTableReportForPrint, which is called after GlobalFunction.OptAyanamsaIndex is
 * switched to 7 and a synthetic SetClass is installed as GlobalFunction.ActiveSet and passed
 * through Astronomy.SetAstroData. ChartType chooses the heading strings, the unit header and the
 * font sizes. The finished grid is wrapped in a border, a filling Viewbox and a margin grid, then
 * added to Page, and the ayanamsa index is restored last.
 */
using DallaRa;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// b, e, p and s are the left, right, top and bottom margins, and w and h the page size.
        /// The table data is fixed inside the method rather than passed in, so each call draws the
        /// same latitude and location.
        /// </summary>
        private void BuildChart2(double b, double e, double p, double s, double w, double h)
        {
            // Only left and top are later converted with ScaleHorizontal and ScaleVertical; right
            // and bottom go into the outer margin as given.
            double left = b, right = e, top = p, bottom = s;

            // StartPage runs before anything is added to Page at the end, and BaseOffset is reset
            // to 0 for this chart.
            StartPage();
            BaseOffset = 0;

            // ComputeScale comes before every read of ScaleX, ScaleY, ScaleHorizontal and
            // ScaleVertical below, so moving it later would size the columns, rows and fonts from
            // stale values.
            ComputeScale(w, h);
            double leftMargin = ScaleHorizontal(left);
            double topMargin = ScaleVertical(top);

            // The smaller of the two scales drives all font sizes so text fits the tighter axis;
            // for example ScaleX 1.2 and ScaleY 0.9 give scale_size 0.9.
            double scale_size = ScaleX > ScaleY ? ScaleY : ScaleX;

            // Types 0 and 11 share the same font sizes. Every other type gets larger small and
            // cell fonts, and TitleFontSize2 is based on TitleBaseSize instead of BaseSize.
            if (ChartType != 0 && ChartType != 11)
            {
                // The int cast truncates. For example, with BaseSize 10, Padding 0 and scale_size
                // 1.5, CellFontSize is (int)(11 * 1.5) = 16, while the type 0/11 branch gives
                // (int)(13 * 1.5) = 19.
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale_size);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale_size);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * scale_size);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale_size);
            }
            else
            {
                // TitleFontSize uses the same formula in both branches; only the small, second
                // title and cell sizes differ.
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale_size);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * scale_size);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale_size);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale_size);
            }

            CalculationHelpers formatter = new CalculationHelpers();
            Grid mainGrid = new Grid();
            // mainGrid is given the same size as FixedPageGrid below, so the Viewbox scales a
            // table that already matches the printable area.
            mainGrid.Width = w * WidthScale;
            mainGrid.Height = h * HeightScale;
            ColumnDefinition F = new ColumnDefinition();
            // Column 0 is the narrow minute-label column (40 units). It is followed by six data
            // columns of 100 units each, 640 * ScaleX in all. Every column span of 7 below assumes
            // this count.
            F.Width = new GridLength(40 * ScaleX);
            mainGrid.ColumnDefinitions.Add(F);
            F = new ColumnDefinition();
            F.Width = new GridLength(100 * ScaleX);
            mainGrid.ColumnDefinitions.Add(F);
            F = new ColumnDefinition();
            F.Width = new GridLength(100 * ScaleX);
            mainGrid.ColumnDefinitions.Add(F);
            F = new ColumnDefinition();
            F.Width = new GridLength(100 * ScaleX);
            mainGrid.ColumnDefinitions.Add(F);
            F = new ColumnDefinition();
            F.Width = new GridLength(100 * ScaleX);
            mainGrid.ColumnDefinitions.Add(F);
            F = new ColumnDefinition();
            F.Width = new GridLength(100 * ScaleX);
            mainGrid.ColumnDefinitions.Add(F);
            F = new ColumnDefinition();
            F.Width = new GridLength(100 * ScaleX);
            mainGrid.ColumnDefinitions.Add(F);
            TextBlock T;

            // TotalRows holds the index of the last row added. Starting at -1 makes the first
            // increment give row 0.
            int TotalRows = -1;

            Grid FixedPageGrid = new Grid();
            FixedPageGrid.RowDefinitions.Add(new RowDefinition());
            FixedPageGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // The hierarchy built at the end is mainGrid inside BorderFixedPageGrid, inside
            // Viewbox G, inside FixedPageGrid, which is added to Page.
            Viewbox G = new Viewbox();
            // Only this outer grid carries the page margins; mainGrid itself has none.
            FixedPageGrid.Margin = new Thickness(leftMargin, topMargin, right, bottom);
            FixedPageGrid.Width = w * WidthScale;
            FixedPageGrid.Height = h * HeightScale;
            FixedPageGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            Grid.SetRow(G, 0);
            Grid.SetColumn(G, 0);
            G.HorizontalAlignment = HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale width and height independently, so the table
            // fills the cell even if the proportions differ.
            G.Stretch = Stretch.Fill;


            // Latitudes, reportLatLong, reportAmPm and reportLatLongLoc are parallel arrays
            // indexed by i in the loop below. Each needs an entry for every loop pass, and
            // Latitudes also sets the latitude used for the calculation.
            Latitudes = new string[] { "17:22N" };
            string[] reportLatLong = { "17:22" };
            string[] reportAmPm = { "" };
            string[] reportLatLongLoc = { "" };
            int i = 0;
            int col = 0;
            string TT = "";
            // k selects which segment of the expanded lBirthDetails resource is used as the
            // heading label.
            int k = 7;

            if (ChartType == 0)
            {
                // Only ChartType 0 gets these English strings. Every other type, including 11,
                // takes the else branch, even though 11 shares type 0's font sizes.
                TT = "Ascendent Table- Based on Sidereal Time";
                reportAmPm[0] = "(Vishakhapattanam 17:43, Belgam 15:52, Vijayawada 16:32)";
                reportLatLongLoc[0] = "Hyderabad";
            }
            else
            {
                TT = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                reportAmPm[0] = "¼fo'kk[kkiêue 17%43] csyxke 15%52] fot;okM+k 16%32½";
                reportLatLongLoc[0] = "gSnjkckn";
            }

            //Row--------
            mainGrid.RowDefinitions.Add(new RowDefinition()); TotalRows++;

            //Row--------
            mainGrid.RowDefinitions.Add(new RowDefinition()); TotalRows++;

            //------------------------------------------
            //     Main Heading Block
            T = new TextBlock();
            T.FontSize = TitleFontSize;
            T.FontFamily = Fonts.TextFamily08;
            T.FontWeight = FontWeights.Bold;
            T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            // Rows 0 and 1 are the two rows just added, and the title spans both across all seven
            // columns.
            Grid.SetRow(T, TotalRows - 1);
            Grid.SetRowSpan(T, 2);
            Grid.SetColumn(T, 0);
            Grid.SetColumnSpan(T, 7);
            T.HorizontalAlignment = HorizontalAlignment.Center;
            T.VerticalAlignment = VerticalAlignment.Center;
            T.Text = TT;
            mainGrid.Children.Add(T);

            // TempOptAyanamsa keeps the caller's ayanamsa index so it can be put back at the end
            // of the method.
            byte TempOptAyanamsa;
            int rp = 0;
            Panchang panchang = new Panchang();
            DtType date = new DtType();
            string tmp = "";
            double[] bAsc = null, aAsc = null;
            // Astronomy is created only on first use and is then reused on later calls.
            if (Astronomy == null)
                Astronomy = new DallaRa.Astronomy();
            TempOptAyanamsa = GlobalFunction.OptAyanamsaIndex;
            // Index 7 is in force for SetAstroData and CallAscTableReportForPrint below. If it is
            // restored earlier, the table is computed with the caller's setting instead.
            GlobalFunction.OptAyanamsaIndex = 7;
            Border border;

            // The loop runs once and indexes the parallel arrays with i.
            for (i = 0; i < 1; i++)
            {
                //Address Line
                mainGrid.RowDefinitions.Add(new RowDefinition()); TotalRows++;
                // The two fixed-height rows added here are rows 2 and 3, and the location heading
                // spans both.
                mainGrid.RowDefinitions[TotalRows].Height = new GridLength(16 * ScaleY);
                mainGrid.RowDefinitions.Add(new RowDefinition()); TotalRows++;
                mainGrid.RowDefinitions[TotalRows].Height = new GridLength(16 * ScaleY);
                //------------------------------------------
                //     Second Heading Block of 2 rows
                T = new TextBlock();
                T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(T, TotalRows - 1);
                Grid.SetRowSpan(T, 2);
                Grid.SetColumn(T, 0);
                Grid.SetColumnSpan(T, 7);
                T.HorizontalAlignment = HorizontalAlignment.Center;
                T.VerticalAlignment = VerticalAlignment.Center;
                Run R = new Run();
                // The label is segment k of the resource after ExpandTemplateSegments splits it;
                // LanguageResources is passed by ref.
                R.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[k];
                R.FontFamily = Fonts.TextFamily11;
                R.FontSize = TitleFontSize2;
                R.FontWeight = FontWeights.Bold;
                T.Inlines.Add(R);
                R = new Run();
                R.Text = " " + reportLatLong[i] + " ";
                R.FontFamily = Fonts.TextFamily25;
                // For types other than 0 and 11, the latitude digits are set 4 points smaller than
                // the surrounding heading text.
                if (ChartType == 0 || ChartType == 11)
                    R.FontSize = TitleFontSize2;
                else
                    R.FontSize = TitleFontSize2 - 4;
                R.FontWeight = FontWeights.Bold;
                T.Inlines.Add(R);
                R = new Run();
                SetClass hdrSet = new SetClass();
                hdrSet.Latitude.StrToLatLongType(Latitudes[i]);
                // The direction word comes from parsing Latitudes[i] into a fresh SetClass. Its
                // direction is mapped through DirectionLbl to an index into the
                // DirectionLabelsFullNm segments.
                R.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(hdrSet.Latitude.Direction)];
                R.FontFamily = Fonts.TextFamily11;
                R.FontSize = TitleFontSize2;
                R.FontWeight = FontWeights.Bold;
                T.Inlines.Add(R);

                // An empty location string omits both the separator and the name.
                if (reportLatLongLoc[i] != "")
                {
                    R = new Run();
                    R.Text = separatorText + " " + reportLatLongLoc[i];
                    R.FontFamily = Fonts.TextFamily11;
                    R.FontSize = TitleFontSize2;
                    R.FontWeight = FontWeights.Bold;
                    T.Inlines.Add(R);
                }

                if (reportAmPm[i] != "")
                {
                    R = new Run();
                    R.Text = " " + reportAmPm[i];
                    R.FontFamily = Fonts.TextFamily11;
                    // The bracketed note is one point below SmallFontSize2 for types 0 and 11 and
                    // one point above it for the rest.
                    if (ChartType == 0 || ChartType == 11)
                        R.FontSize = SmallFontSize2 - 1;
                    else
                        R.FontSize = SmallFontSize2 + 1;
                    T.Inlines.Add(R);
                }
                mainGrid.Children.Add(T);
                //     BOX AROUND
                //----------------
                border = new Border();
                // This is a top-only hairline on row 3, aligned to the bottom of the row, so it
                // draws under the heading.
                border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Grid.SetRow(border, TotalRows);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 7);
                mainGrid.Children.Add(border);
                //------------------------------------------


                string[] H = { "jk", "d", "fo" };

                //Adding x rows
                for (int D = 0; D < 32; D++)
                { mainGrid.RowDefinitions.Add(new RowDefinition()); }
                // All 32 table rows are created at once, but TotalRows advances by only one, to
                // row 4. The drawing loops then walk TotalRows through the pre-created rows: four
                // blocks of eight rows (hour, unit header, six values) give the 32.
                TotalRows++;
                // rp marks the first table row. Each data column restarts from it, and the
                // vertical rules span from it.
                rp = TotalRows;
                //Setting Text Time
                T = new TextBlock();
                T.FontSize = SmallFontSize2;
                T.FontFamily = Fonts.TextFamily06;
                T.FontWeight = FontWeights.Bold;
                T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(T, TotalRows);
                Grid.SetColumn(T, 0);
                T.HorizontalAlignment = HorizontalAlignment.Center;
                T.VerticalAlignment = VerticalAlignment.Center;

                // Segment 1 of PanchHMS is the corner heading over the minute column, in row rp.
                T.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                mainGrid.Children.Add(T);

                SetClass TempSet = new SetClass();

                // These fixed birth details form a synthetic set used only to feed the
                // calculation. Latitude is overwritten from Latitudes[i] just below.
                TempSet.DOB.StrToDtType("01/01/2001");
                TempSet.TOB.StrToTmType("00:00:00");
                TempSet.Latitude.StrToLatLongType("00:00N");
                TempSet.Longitude.StrToLatLongType("82:30E");
                TempSet.Zone.StrToLatLongType("82:30E");
                TempSet.City = "Delhi";
                TempSet.Country = "India";
                TempSet.TCor = 0;

                TempSet.Latitude.StrToLatLongType(Latitudes[i]);

                // SetAstroData is called only after ActiveSet holds TempSet. ActiveSet is not
                // restored afterwards, so it still refers to TempSet when the method returns.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = TempSet;
                Astronomy.SetAstroData();

                TmType tob = new TmType();

                // The date is copied by formatting TempSet.DOB to a string and parsing it back
                // into the separate DtType passed to the report.
                date.StrToDtType(TempSet.DOB.DateToStr());
                // bAsc supplies one value per hour block and aAsc one value per cell. The loops
                // below read aAsc at indexes 0 to 143 and bAsc at every sixth index up to 138, so
                // the arrays must be at least that long.
                panchang.CallAscTableReportForPrint(date, out bAsc, out aAsc);

                // r runs continuously across all columns, filling column 1 top to bottom, then
                // column 2, and so on. The aAsc index for column c, block rr and step s is ((c -
                // 1) * 4 + rr) * 6 + s; for example column 2, block 1, step 3 gives 33.
                int r = 0;
                for (int c = 1; c < 7; c++)
                {
                    // TotalRows is reset so that each data column fills the same rows, rp to rp +
                    // 31.
                    TotalRows = rp;
                    col = c;

                    for (int rr = 0; rr < 4; rr++)
                    {
                        //Setting Text Time
                        T = new TextBlock();
                        T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(T, TotalRows);
                        Grid.SetColumn(T, col);
                        T.HorizontalAlignment = HorizontalAlignment.Center;
                        T.VerticalAlignment = VerticalAlignment.Center;
                        // bAsc is read at r before the steps advance it, so the block heading uses
                        // indexes 0, 6, 12 and so on. For column 2, block 1, that is 30.
                        tmp = formatter.FormatMinuteSecondRounded(bAsc[r]);
                        tob.StrToTmType(tmp);
                        // Only the Hour field of the parsed time is shown, followed by the first
                        // TimeUnitLabels entry in a smaller font.
                        R = new Run(tob.Hour.ToString() + " ");
                        R.FontSize = CellFontSize;
                        R.FontWeight = FontWeights.Bold;
                        R.FontFamily = Fonts.TextFamily25;
                        T.Inlines.Add(R);
                        R = new Run();
                        R.Text = TimeUnitLabels[0];
                        R.FontSize = SmallFontSize2;
                        R.FontWeight = FontWeights.Bold;
                        R.FontFamily = Fonts.TextFamily05;
                        T.Inlines.Add(R);
                        mainGrid.Children.Add(T);
                        //---------------------------------
                        //  Border
                        border = new Border();
                        // Two hairlines, at the top and bottom of the hour row, span all seven
                        // columns and separate the hour line from the values.
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(border, TotalRows);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        mainGrid.Children.Add(border);
                        //----------border------------------------
                        border = new Border();
                        border.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(border, TotalRows);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        mainGrid.Children.Add(border);
                        //---------------------------------
                        TotalRows++;
                        // Only ChartType 0 uses this unit header of glyphs with half-size
                        // superscripts. Type 11 takes the else branch with the H strings.
                        if (ChartType == 0)
                        {
                            T = new TextBlock();
                            T.FontSize = CellFontSize;
                            T.FontFamily = Fonts.TextFamily25;
                            T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(T, TotalRows);
                            Grid.SetColumn(T, col);
                            T.HorizontalAlignment = HorizontalAlignment.Center;
                            T.VerticalAlignment = VerticalAlignment.Center;
                            R = new Run();
                            R.Text = "s  :  ";
                            R.BaselineAlignment = BaselineAlignment.Center;
                            R.FontSize = CellFontSize;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily25;
                            T.Inlines.Add(R);
                            R = new Run();
                            R.Text = "o";
                            R.BaselineAlignment = BaselineAlignment.Superscript;
                            // The superscript marks are half the cell font size, and the
                            // separators around them stay full size.
                            R.FontSize = CellFontSize * 0.5;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily25;
                            T.Inlines.Add(R);
                            R = new Run();
                            R.Text = "  :  ";
                            R.BaselineAlignment = BaselineAlignment.Center;
                            R.FontSize = CellFontSize;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily25;
                            T.Inlines.Add(R);
                            R = new Run();
                            R.Text = "'";
                            R.BaselineAlignment = BaselineAlignment.Superscript;
                            R.FontSize = CellFontSize * 0.5;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily25;
                            T.Inlines.Add(R);
                            mainGrid.Children.Add(T);
                        }
                        else
                        {
                            T = new TextBlock();
                            T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(T, TotalRows);
                            Grid.SetColumn(T, col);
                            T.HorizontalAlignment = HorizontalAlignment.Center;
                            T.VerticalAlignment = VerticalAlignment.Center;
                            R = new Run();
                            // H holds three labels joined by " : " separators. The labels use
                            // TextFamily06 and SmallFontSize2 - 1, and the separators use
                            // TextFamily25 and CellFontSize - 1.
                            R.Text = H[0];
                            R.FontSize = SmallFontSize2 - 1;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily06;
                            T.Inlines.Add(R);
                            R = new Run();
                            R.Text = " : ";
                            R.FontSize = CellFontSize - 1;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily25;
                            T.Inlines.Add(R);
                            R = new Run();
                            R.Text = H[1];
                            R.FontSize = SmallFontSize2 - 1;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily06;
                            T.Inlines.Add(R);
                            R = new Run();
                            R.Text = " : ";
                            R.FontSize = CellFontSize - 1;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily25;
                            T.Inlines.Add(R);
                            R = new Run();
                            R.Text = H[2];
                            R.FontSize = SmallFontSize2 - 1;
                            R.FontWeight = FontWeights.Bold;
                            R.FontFamily = Fonts.TextFamily06;
                            T.Inlines.Add(R);
                            mainGrid.Children.Add(T);
                        }
                        //-----------------------------------------
                        for (int step = 0; step < 6; step++)
                        {
                            // TotalRows is advanced before each value, so the six values sit
                            // directly under the unit header row.
                            TotalRows++;
                            //---    First Column to display left col 00

                            if (col == 1)
                            {
                                // The minute labels in column 0 are written only while filling
                                // column 1, so they are drawn once and not six times.
                                T = new TextBlock();
                                T.FontSize = CellFontSize;
                                T.FontFamily = Fonts.TextFamily25;
                                T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(T, TotalRows);
                                Grid.SetColumn(T, 0);
                                T.HorizontalAlignment = HorizontalAlignment.Center;
                                T.VerticalAlignment = VerticalAlignment.Center;
                                // The step number becomes a two-digit minute label: steps 0 to 5
                                // give 00, 10, 20, 30, 40 and 50.
                                T.Text = string.Format("{0:D2}", step * 10);
                                mainGrid.Children.Add(T);
                            }
                            //---------------------------------
                            r++;
                            // r is incremented first, so r - 1 is the current cell's index into
                            // aAsc.
                            tmp = formatter.FormatZodiacPosition(aAsc[r - 1]);
                            T = new TextBlock();
                            T.FontSize = CellFontSize;
                            T.FontFamily = Fonts.TextFamily25;
                            T.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(T, TotalRows);
                            Grid.SetColumn(T, col);
                            T.HorizontalAlignment = HorizontalAlignment.Center;
                            T.VerticalAlignment = VerticalAlignment.Center;
                            T.Text = tmp;
                            mainGrid.Children.Add(T);
                        }
                        // This skips past the last value row so the next block's hour row starts
                        // eight rows after the previous one.
                        TotalRows++;
                    }
                    // The right-hand rule of column 0 is added once, on the first data column,
                    // covering the same 32 rows.
                    if (col == 1)
                    {
                        //Column 1 1-2
                        border = new Border();
                        border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                        border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Right;
                        border.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(border, rp);
                        Grid.SetColumn(border, 0);
                        // After the four blocks TotalRows is rp + 32, so each rule spans exactly
                        // the 32 table rows.
                        Grid.SetRowSpan(border, TotalRows - rp);
                        mainGrid.Children.Add(border);
                    }

                    // Each data column gets its own right-hand rule spanning the table rows.
                    border = new Border();
                    border.BorderThickness = new Thickness(0.25, 0, 0, 0);
                    border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border.HorizontalAlignment = HorizontalAlignment.Right;
                    border.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border, rp);
                    Grid.SetColumn(border, col);
                    Grid.SetRowSpan(border, TotalRows - rp);
                    mainGrid.Children.Add(border);
                }
            }

            //------------------------------------------
            //     BOX AROUND
            //----------------
            border = new Border();
            // This thicker top line is placed on row 2, the first heading row, across all columns.
            border.BorderThickness = new Thickness(0, 0.5, 0, 0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            mainGrid.Children.Add(border);
            border = new Border();
            border.BorderThickness = new Thickness(0, 0.5, 0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            // Because this line relies on TotalRows after the loops, it must stay after the table
            // is built.
            Grid.SetRow(border, TotalRows + 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            mainGrid.Children.Add(border);

            // When BordersEnabled is false, rules are drawn only at the sides. When it is true, the whole
            // table is framed by BorderFixedPageGrid instead.
            if (!BordersEnabled)
            {
                // These side rules start at row 2, below the title. The left rule is in column 0;
                // the right rule uses column 14, and its span uses TotalRows + 1.
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, TotalRows + 1);
                mainGrid.Children.Add(border);
                border = new Border();
                border.BorderThickness = new Thickness(0.5, 0, 0.5, 0);
                border.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 14);
                Grid.SetRowSpan(border, TotalRows + 1);
                mainGrid.Children.Add(border);
            }

            //--
            Border BorderFixedPageGrid = new Border();

            // With BordersEnabled, the whole grid gets a 1-unit rounded frame. Without it, the
            // border stays empty and only the side rules above apply.
            if (BordersEnabled)
            {
                BorderFixedPageGrid.BorderThickness = new Thickness(1, 1, 1, 1);
                BorderFixedPageGrid.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                BorderFixedPageGrid.CornerRadius = new CornerRadius(BorderRadius);
            }
            
            // LogoRow is passed to the helpers below as a row position.
            int LogoRow = 9;

            // These helpers receive mainGrid by ref and run after all table rows exist, so
            // TotalRows + 1 and TotalRows here reflect the final row count.
            AddVerticalRules(ref mainGrid, 4, TotalRows + 1, LogoRow);
            AddRowRules(ref mainGrid, new int[] { 1, 2, 3 }, LogoRow + 1, 3);
            AddRangeRowRules(ref mainGrid, 5, LogoRow + 1, TotalRows);
            AddVerticalRulesAt(ref mainGrid, 3, new int[] { 17, 20, 23 }, 1);
            
            // mainGrid becomes the border's child only after every cell and rule has been added to
            // it.
            BorderFixedPageGrid.Child = mainGrid;

            // The Viewbox stretches the framed table to fill FixedPageGrid's single cell.
            G.Child = BorderFixedPageGrid;
            FixedPageGrid.Children.Add(G);

            // The page receives one child, the margin grid holding the whole chart.
            Page.Children.Add(FixedPageGrid);

            // The caller's ayanamsa index is restored only after all calculation calls have
            // finished.
            GlobalFunction.OptAyanamsaIndex = TempOptAyanamsa;
        }
    }
}

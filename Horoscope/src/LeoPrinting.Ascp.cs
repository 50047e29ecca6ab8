/*
 * Lays out a printable, scaled WPF table of values produced by Mylene.CallAscTableReportForPrint
 * for one fixed chart set whose latitude comes from Latitudes. The single method sizes fonts from
 * the scale factors and ChartType, then builds the Mirchi grid: a two-row title, then three blocks
 * of eight data columns. Each data column has a header value from granth, a subheading row and six
 * value rows from plablHMS1, and column 0 carries the minute labels. While it runs it changes
 * shared global state: DallaRa.GlobalFunction.OptAyanamsaIndex is set to 7 and put back at the
 * end, and ActiveSet is replaced. The finished grid is wrapped in Outer, a Viewbox and TMirchi,
 * then appended to Page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Resources;
using dbl = System.Double;


namespace Horoscope
{
    /// <summary>
    /// LeoPrinting.xaml 的互動邏輯
    /// </summary>
    public sealed partial class LeoPrinting : UserControl
    {
        /// <summary>
        /// Builds the table and adds it to Page. LMGN, RMGN, TMGN and BMGN are page margins, and XX
        /// and YY are the page size that drives scaling and the grid size. Reads the fields
        /// ChartType, BordersEnabled, BaseSize, Padding and LanguageResources, and writes the
        /// font-size fields and Latitudes.
        /// </summary>
        private void BuildAscTablePanel(dbl LMGN, dbl RMGN, dbl TMGN, dbl BMGN, dbl XX, dbl YY)
        {
            dbl PAGE_L_MGN = LMGN;
            dbl PAGE_R_MGN = RMGN;
            dbl PAGE_B_MGN = BMGN;
            // BaseOffset is reset and ComputeScale is called before anything scales a margin or
            // reads ScaleX and ScaleY, so this order must stay ahead of the lines below.
            BaseOffset = 0;
            ComputeScale(XX, YY);
            // Only the left and top margins pass through ScaleHorizontal and ScaleVertical; the
            // right and bottom margins go into TMirchi.Margin exactly as passed.
            dbl PAGE_X_MGN = ScaleHorizontal(PAGE_L_MGN);
            dbl PAGE_T_MGN = ScaleVertical(TMGN);

            // MULT is the smaller of ScaleX and ScaleY, so fonts follow the tighter of the two scale
            // factors.
            dbl MULT;
            if (ScaleX <= ScaleY)
            {
                MULT = ScaleX;
            }
            else
            {
                MULT = ScaleY;
            }
            // Chart types 0 and 11 share the larger cell sizes. The (int) cast truncates: with
            // BaseSize 10, Padding 0 and MULT 0.8, CellFontSize is (int)(13*0.8) = 10 for type 0
            // but (int)(11*0.8) = 9 for type 5.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * MULT);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * MULT);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * MULT);
                CellFontSize = (int)((BaseSize + 1 + Padding) * MULT);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * MULT);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * MULT);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * MULT);
                CellFontSize = (int)((BaseSize + 3 + Padding) * MULT);
            }
            CalculationHelpers dt = new CalculationHelpers();
            Grid Mirchi = new System.Windows.Controls.Grid();
            // Column 0 holds the minute labels and columns 1 to 8 the data, so the grid is 40 +
            // 8*75 = 640 units wide before scaling by ScaleX.
            Mirchi.Width = XX * WidthScale;
            // Mirchi gets the same width and height as TMirchi, and the Viewbox later stretches it
            // to fit.
            Mirchi.Height = YY * HeightScale;
            System.Windows.Controls.ColumnDefinition Col = new System.Windows.Controls.ColumnDefinition();
            // The column widths are fixed multiples of ScaleX. Nine columns are defined, and every
            // full-width element below uses ColumnSpan 9 to cover them.
            Col.Width = new GridLength(40 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);
            Col = new System.Windows.Controls.ColumnDefinition();
            Col.Width = new GridLength(75 * ScaleX);
            Mirchi.ColumnDefinitions.Add(Col);

            // RowNo is the cursor for the current grid row. Starting at -1 makes the first
            // increment land on row 0.
            TextBlock txtBlock;
            int RowNo = -1;
            // TMirchi has a single cell that holds only the Viewbox and carries the page margins.
            Grid TMirchi = new System.Windows.Controls.Grid();
            TMirchi.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            TMirchi.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            Viewbox VB = new System.Windows.Controls.Viewbox();

            TMirchi.Margin = new System.Windows.Thickness(PAGE_X_MGN, PAGE_T_MGN, PAGE_R_MGN, PAGE_B_MGN);
            TMirchi.Width = XX * WidthScale;
            TMirchi.Height = YY * HeightScale;
            TMirchi.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(VB, 0);
            System.Windows.Controls.Grid.SetColumn(VB, 0);
            VB.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill scales Outer to fill the cell in both directions independently, so the
            // table's aspect ratio follows TMirchi and not the grid.
            VB.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes, PrintBirthTime_Sec, Place and options are all indexed by seho, so each
            // needs at least as many entries as the seho loop runs.
            Latitudes = new[] { "40:00N" };
            string[] PrintBirthTime_Sec = { "40:00" };
            int point = 0;

            string CallChart = "";
            string[] options;
            string[] Place;

            // ptsize is used only in the helper calls at the end, both directly as 9 and as ptsize
            // + 1 = 10.
            const int ptsize = 9;
            // The title string is chosen by ChartType == 0 alone, so type 11 takes the else branch
            // here even though it shares type 0's font sizes.
            if (ChartType == 0)
            {
                CallChart = "Ascendent Table- Based on Sidereal Time";
                options = new[] { "" };
                Place = new[] { "" };
            }
            else
            {
                CallChart = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                options = new[] { "" };
                Place = new[] { "" };
            }

            string Uni;

            DallaRa.Panchang Mylene = new DallaRa.Panchang();
            DallaRa.DtType DtTyVal = new DallaRa.DtType();
            DallaRa.SetClass SetObj = new DallaRa.SetClass();
            // Astronomy is a field and is created only when missing, so later calls reuse the same
            // instance.
            if (Astronomy == null) { Astronomy = new DallaRa.Astronomy(); };
            DallaRa.TmType TmTyVal = new DallaRa.TmType();
            // The current OptAyanamsaIndex is kept in Temp so that the last line can restore it
            // once the report has been computed with index 7.
            byte Temp = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;

            // Both arrays stay null until CallAscTableReportForPrint fills them through its out
            // parameters.
            double[] granth = null, plablHMS1 = null;

            // The bound of 1 matches the single entry in each seho-indexed array, so the body runs
            // exactly once.
            for (int seho = 0; seho < 1; seho++)
            {
                // The title takes two fixed rows of 16*ScaleY, rows 0 and 1, and RowNo ends on row
                // 1.
                Mirchi.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                RowNo++;
                Mirchi.RowDefinitions[RowNo].Height = new System.Windows.GridLength(16 * ScaleY);
                Mirchi.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                RowNo++;
                Mirchi.RowDefinitions[RowNo].Height = new System.Windows.GridLength(16 * ScaleY);

                txtBlock = new System.Windows.Controls.TextBlock();
                txtBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                // The title TextBlock starts at RowNo - 1 and spans 2 rows and all 9 columns, so
                // it sits centred across rows 0 and 1.
                System.Windows.Controls.Grid.SetRow(txtBlock, RowNo - 1);
                System.Windows.Controls.Grid.SetRowSpan(txtBlock, 2);
                System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
                System.Windows.Controls.Grid.SetColumnSpan(txtBlock, 9);
                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Documents.Run tRun = new Run();
                // ExpandTemplateSegments returns the resource text as an array, and segment 7 is
                // used as the leading title text.
                tRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];

                tRun.FontFamily = Fonts.TextFamily11;
                tRun.FontSize = TitleFontSize2;
                tRun.FontWeight = System.Windows.FontWeights.Bold;
                txtBlock.Inlines.Add(tRun);

                tRun = new Run();
                // The time text is padded with a space on each side. Types other than 0 and 11
                // print it 4 points smaller than the rest of the title.
                tRun.Text = " " + PrintBirthTime_Sec[seho] + " ";
                tRun.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                {
                    tRun.FontSize = TitleFontSize2;
                }
                else
                {
                    tRun.FontSize = (int)(TitleFontSize2 - 4);
                }
                tRun.FontWeight = System.Windows.FontWeights.Bold;
                txtBlock.Inlines.Add(tRun);

                tRun = new Run();
                // The direction label comes from the latitude this table is computed for.
                SetObj.Latitude.StrToLatLongType(Latitudes[seho]);
                tRun.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(SetObj.Latitude.Direction)];
                tRun.FontFamily = Fonts.TextFamily11;
                tRun.FontSize = TitleFontSize2;
                tRun.FontWeight = System.Windows.FontWeights.Bold;
                txtBlock.Inlines.Add(tRun);

                // These runs are added only when the entry is non-empty; with the arrays as set
                // above, neither is added.
                if ((Place[seho] != ""))
                {
                    tRun = new Run();
                    tRun.Text = separatorText + " " + Place[seho];
                    tRun.FontFamily = Fonts.TextFamily11;
                    tRun.FontSize = TitleFontSize2;
                    tRun.FontWeight = System.Windows.FontWeights.Bold;
                    txtBlock.Inlines.Add(tRun);
                }

                if ((options[seho] != ""))
                {
                    tRun = new Run();
                    tRun.Text = " " + options[seho];
                    tRun.FontFamily = Fonts.TextFamily11;
                    // The options run is one point above SmallFontSize2 and is left at normal
                    // weight, unlike the other title runs.
                    tRun.FontSize = SmallFontSize2 + 1;
                    txtBlock.Inlines.Add(tRun);
                }

                Mirchi.Children.Add(txtBlock);

                // A thin line is drawn along the bottom of row 1, under the title.
                Border myBorder = new Border();
                myBorder.BorderThickness = new Thickness(0, 0.25, 0, 0);
                myBorder.CornerRadius = new CornerRadius(BorderRadius);
                myBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                myBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                myBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(myBorder, (int)(RowNo));
                System.Windows.Controls.Grid.SetColumn(myBorder, 0);
                System.Windows.Controls.Grid.SetColumnSpan(myBorder, 9);
                Mirchi.Children.Add(myBorder);

                // Conv1's three pieces become the subheading of each column whenever ChartType is
                // not 0.
                string[] Conv1 = {"jk", "d", "fo"};
                // There are 24 more rows, 3 blocks of 8: a header row, a subheading row and six
                // value rows. They have no explicit height, so they keep WPF's default star height
                // and share whatever height is left equally.
                for (int jk = 0; jk < 24; jk++)
                {
                    Mirchi.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
                // RowNo becomes 2, the first block's header row. mirchiMeri keeps that row so the
                // vertical rules can span the block and each column can restart from it.
                RowNo++;
                int mirchiMeri = RowNo;
                txtBlock = new System.Windows.Controls.TextBlock();
                txtBlock.FontSize = SmallFontSize2;
                txtBlock.FontFamily = Fonts.TextFamily06;
                txtBlock.FontWeight = System.Windows.FontWeights.Bold;
                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                System.Windows.Controls.Grid.SetRow(txtBlock, RowNo);
                System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Column 0 of each block's first header row shows segment 1 of the PanchHMS
                // resource, above the minute labels.
                txtBlock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                Mirchi.Children.Add(txtBlock);

                // GObj is a fixed chart set built here. It does not use any set that was active
                // before.
                DallaRa.SetClass GObj = new DallaRa.SetClass();
                GObj.DOB.StrToDtType("01/01/2001");
                GObj.TOB.StrToTmType("00:00:00");
                GObj.Latitude.StrToLatLongType("00:00N");
                GObj.Longitude.StrToLatLongType("82:30E");
                GObj.Zone.StrToLatLongType("82:30E");
                GObj.City = "Delhi";
                GObj.Country = "India";
                GObj.TCor = 0;

                // The latitude parsed just above is overwritten here before use, so the table's
                // latitude comes from Latitudes[seho].
                GObj.Latitude.StrToLatLongType(Latitudes[seho]);
                DallaRa.GlobalFunction.ActiveSet = null;
                // GObj is made the active set before Astronomy.SetAstroData and the report call
                // run.
                DallaRa.GlobalFunction.ActiveSet = GObj;
                Astronomy.SetAstroData();
                // DtTyVal is filled by turning GObj's date into text and parsing it back.
                DtTyVal.StrToDtType(GObj.DOB.DateToStr());
                // The loops below read granth at indexes up to 138 and plablHMS1 at indexes up to
                // 143. Shorter arrays throw IndexOutOfRangeException partway through building the
                // grid.
                Mylene.CallAscTableReportForPrint(DtTyVal, out granth, out plablHMS1);
                // q is one running index shared by both arrays. It advances only once per value
                // row, that is 6 times per column.
                int q = 0;
                // h selects the block and k the data column 1 to 8. Each column fills its rows
                // from mirchiMeri downward, then RowNo is rewound so the next column fills the
                // same rows.
                for (int h = 0; h < 3; h++)
                {
                    for (int k = 1; k < 9; k++)
                    {
                        // point is the grid column for this column's cells; column 0 is reserved
                        // for the minute labels.
                        point = k;
                        txtBlock = new System.Windows.Controls.TextBlock();
                        txtBlock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        System.Windows.Controls.Grid.SetRow(txtBlock, RowNo);
                        System.Windows.Controls.Grid.SetColumn(txtBlock, point);
                        txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                        // granth is read with q at this column's first value row, so the header
                        // value is granth[6*(8h + k - 1)]. For example, block h = 1 and column k =
                        // 3 read granth[60] here and plablHMS1[60] to [65] below.
                        Uni = dt.FormatMinuteSecondRounded(granth[q]);
                        TmTyVal.StrToTmType(Uni);
                        // Only the Hour part of the parsed value is shown, followed by
                        // TimeUnitLabels[0] in the smaller font.
                        tRun = new System.Windows.Documents.Run(TmTyVal.Hour + " ");
                        tRun.FontSize = (int)(CellFontSize);
                        tRun.FontWeight = System.Windows.FontWeights.Bold;
                        tRun.FontFamily = Fonts.TextFamily25;
                        txtBlock.Inlines.Add(tRun);

                        tRun = new Run();
                        tRun.Text = TimeUnitLabels[0];
                        tRun.FontSize = SmallFontSize2;
                        tRun.FontWeight = System.Windows.FontWeights.Bold;
                        tRun.FontFamily = Fonts.TextFamily05;
                        txtBlock.Inlines.Add(tRun);

                        Mirchi.Children.Add(txtBlock);

                        // Thin lines are drawn at the top and bottom of the header row across all
                        // 9 columns to separate it from the title and the subheading.
                        Border myBorder3 = new Border();
                        myBorder3.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        myBorder3.CornerRadius = new CornerRadius(BorderRadius);
                        myBorder3.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        myBorder3.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        myBorder3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        System.Windows.Controls.Grid.SetRow(myBorder3, (int)(RowNo));
                        System.Windows.Controls.Grid.SetColumn(myBorder3, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(myBorder3, 9);
                        Mirchi.Children.Add(myBorder3);

                        Border myBorder2 = new Border();
                        myBorder2.BorderThickness = new Thickness(0, 0.25, 0, 0);
                        myBorder2.CornerRadius = new CornerRadius(BorderRadius);
                        myBorder2.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        myBorder2.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        myBorder2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        System.Windows.Controls.Grid.SetRow(myBorder2, (int)(RowNo));
                        System.Windows.Controls.Grid.SetColumn(myBorder2, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(myBorder2, 9);
                        Mirchi.Children.Add(myBorder2);
                        // RowNo moves to the subheading row of the same column.
                        RowNo++;

                        // Type 0 shows a fixed pattern of literal text with half-size superscript
                        // marks. Every other type, 11 included, shows the three Conv1 pieces.
                        if (ChartType == 0)
                        {
                            txtBlock = new System.Windows.Controls.TextBlock();
                            txtBlock.FontSize = CellFontSize;
                            txtBlock.FontFamily = Fonts.TextFamily25;
                            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            System.Windows.Controls.Grid.SetRow(txtBlock, (int)(RowNo));
                            System.Windows.Controls.Grid.SetColumn(txtBlock, point);
                            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            tRun = new System.Windows.Documents.Run("s  :  ");

                            tRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            tRun.FontSize = (int)(CellFontSize);
                            tRun.FontWeight = System.Windows.FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily25;
                            txtBlock.Inlines.Add(tRun);

                            tRun = new System.Windows.Documents.Run("o");

                            tRun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            // The superscript runs use half of CellFontSize as a double, so they
                            // are not truncated the way the (int) sizes are.
                            tRun.FontSize = (double)CellFontSize * 0.5;
                            tRun.FontWeight = System.Windows.FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily25;
                            txtBlock.Inlines.Add(tRun);

                            tRun = new System.Windows.Documents.Run("  :  ");

                            tRun.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            tRun.FontSize = (int)(CellFontSize);
                            tRun.FontWeight = System.Windows.FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily25;
                            txtBlock.Inlines.Add(tRun);

                            tRun = new System.Windows.Documents.Run("'");

                            tRun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            tRun.FontSize = (double)CellFontSize * 0.5;
                            tRun.FontWeight = System.Windows.FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily25;
                            txtBlock.Inlines.Add(tRun);
                            Mirchi.Children.Add(txtBlock);
                        }
                        else
                        {
                            txtBlock = new TextBlock();
                            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(txtBlock, RowNo);
                            Grid.SetColumn(txtBlock, point);
                            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            tRun = new Run();
                            // The Conv1 pieces use SmallFontSize2 - 1 in TextFamily06, and the
                            // separators use CellFontSize - 1 in TextFamily25.
                            tRun.Text = Conv1[0];
                            tRun.FontSize = SmallFontSize2-1;
                            tRun.FontWeight = FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily06;
                            txtBlock.Inlines.Add(tRun);
                            
                            tRun = new Run(" : ");
                            tRun.FontSize = (int)(CellFontSize -1);
                            tRun.FontWeight = FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily25;
                            txtBlock.Inlines.Add(tRun);

                            tRun = new Run();
                            tRun.Text = Conv1[1];
                            tRun.FontSize = SmallFontSize2-1;
                            tRun.FontWeight = FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily06;
                            txtBlock.Inlines.Add(tRun);

                            tRun = new Run(" : ");
                            tRun.FontSize = (int)(CellFontSize - 1);
                            tRun.FontWeight = FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily25;
                            txtBlock.Inlines.Add(tRun);

                            tRun = new Run();
                            tRun.Text = Conv1[2];
                            tRun.FontSize = SmallFontSize2-1;
                            tRun.FontWeight = FontWeights.Bold;
                            tRun.FontFamily = Fonts.TextFamily06;
                            txtBlock.Inlines.Add(tRun);

                            Mirchi.Children.Add(txtBlock);
                        }
                        // Six value rows follow, one per 10-minute step, and each row takes the
                        // next plablHMS1 entry.
                        for (int f = 0; f < 6; f++)
                        {
                            RowNo++;
                            // The minute labels are written only while building column 1, so each
                            // block gets one set in column 0: f*10 formatted D2 gives 00, 10, 20,
                            // 30, 40, 50.
                            if (point == 1)
                            {
                                txtBlock = new System.Windows.Controls.TextBlock();
                                txtBlock.FontSize = CellFontSize;
                                txtBlock.FontFamily = Fonts.TextFamily25;
                                txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                System.Windows.Controls.Grid.SetRow(txtBlock, RowNo);
                                System.Windows.Controls.Grid.SetColumn(txtBlock, 0);
                                txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                txtBlock.Text = String.Format("{0:D2}", f*10);
                                Mirchi.Children.Add(txtBlock);
                            }

                            // Reading plablHMS1[q] and then advancing q keeps the six values of a
                            // column consecutive in the array.
                            Uni = dt.FormatZodiacPosition(plablHMS1[q]);
                            q++;
                            txtBlock = new System.Windows.Controls.TextBlock();
                            txtBlock.FontSize = CellFontSize;
                            txtBlock.FontFamily = Fonts.TextFamily25;
                            txtBlock.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            System.Windows.Controls.Grid.SetRow(txtBlock, RowNo);
                            System.Windows.Controls.Grid.SetColumn(txtBlock, point);
                            txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            txtBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            txtBlock.Text = Uni;
                            Mirchi.Children.Add(txtBlock);
                        }

                        // The right-hand rule of column 0 runs from the block's header row to its
                        // last value row. For the first block that is rows 2 to 9, a RowSpan of 9
                        // - 2 + 1 = 8.
                        if (point == 1)
                        {
                            Border myBorder1 = new System.Windows.Controls.Border();
                            myBorder1.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                            myBorder1.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            myBorder1.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            myBorder1.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            System.Windows.Controls.Grid.SetRow(myBorder1, mirchiMeri);
                            System.Windows.Controls.Grid.SetColumn(myBorder1, 0);
                            System.Windows.Controls.Grid.SetRowSpan(myBorder1, (int)(RowNo - mirchiMeri) + 1);
                            Mirchi.Children.Add(myBorder1);
                        }
                        // Every data column gets its own right-hand rule over the same rows, which
                        // forms the column dividers.
                        Border myBorder4 = new System.Windows.Controls.Border();
                        myBorder4.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                        myBorder4.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        myBorder4.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        myBorder4.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(myBorder4, mirchiMeri);
                        System.Windows.Controls.Grid.SetColumn(myBorder4, point);
                        System.Windows.Controls.Grid.SetRowSpan(myBorder4, (int)(RowNo - mirchiMeri) + 1);
                        Mirchi.Children.Add(myBorder4);

                        // RowNo rewinds for columns 1 to 7 only. After column 8 it stays on the
                        // block's last row, so the next block starts right below it.
                        if (point < 8)
                        {
                            RowNo = mirchiMeri;
                        }
                    }
                    // The blocks occupy rows 2 to 9, 10 to 17 and 18 to 25. After the last block
                    // RowNo is 26, one past the final row.
                    RowNo++;
                    mirchiMeri = RowNo;
                }
            }
            // A heavier 0.5 line is drawn along the top of row 2, where the data starts.
            Border myBorder5 = new System.Windows.Controls.Border();
            myBorder5.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            myBorder5.CornerRadius = new CornerRadius(BorderRadius);
            myBorder5.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            myBorder5.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            myBorder5.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(myBorder5, 2);
            System.Windows.Controls.Grid.SetColumn(myBorder5, 0);
            System.Windows.Controls.Grid.SetColumnSpan(myBorder5, 9);
            Mirchi.Children.Add(myBorder5);
            Border myBorder6 = new System.Windows.Controls.Border();
            myBorder6.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            myBorder6.CornerRadius = new CornerRadius(BorderRadius);
            myBorder6.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            myBorder6.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            myBorder6.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            // RowNo + 1 is 27, past the last row, and WPF places an out-of-range Grid.Row in the
            // last row, so this line lands at the bottom of row 25.
            System.Windows.Controls.Grid.SetRow(myBorder6, (int)(RowNo + 1));
            System.Windows.Controls.Grid.SetColumn(myBorder6, 0);
            System.Windows.Controls.Grid.SetColumnSpan(myBorder6, 9);
            Mirchi.Children.Add(myBorder6);

            // Side rules are drawn here only without the outer frame; with BordersEnabled the Outer border
            // draws the frame instead.
            if (!BordersEnabled)
            {
                Border myBorder7 = new System.Windows.Controls.Border();
                myBorder7.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                myBorder7.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                myBorder7.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                myBorder7.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(myBorder7, 2);
                System.Windows.Controls.Grid.SetColumn(myBorder7, 0);
                System.Windows.Controls.Grid.SetRowSpan(myBorder7, (int)(RowNo + 1));
                Mirchi.Children.Add(myBorder7);
                Border myBorder8 = new System.Windows.Controls.Border();
                myBorder8.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                myBorder8.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                myBorder8.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                myBorder8.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(myBorder8, 2);
                // Column 14 is beyond the 9 columns, and WPF places it in the last column, so with
                // Right alignment this rule sits on the grid's right edge.
                System.Windows.Controls.Grid.SetColumn(myBorder8, 14);
                System.Windows.Controls.Grid.SetRowSpan(myBorder8, (int)(RowNo + 1));
                Mirchi.Children.Add(myBorder8);
            }
            // Outer is always created so that the nesting below stays the same. Without
            // BordersEnabled it has no thickness and draws nothing.
            Border Outer = new System.Windows.Controls.Border();
            if (BordersEnabled)
            {
                Outer.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                Outer.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                Outer.CornerRadius = new CornerRadius(BorderRadius);
            }
            // These helpers receive the grid by reference, along with row counts from RowNo and
            // the ptsize values, after all the cells and borders above exist.
            AddVerticalRules(ref Mirchi, 4, (int)(RowNo + 1), ptsize);
            AddRowRules(ref Mirchi, new[] { 1, 2, 3 }, (int)(ptsize + 1), 3);
            AddRangeRowRules(ref Mirchi, 5, (int)(ptsize + 1), RowNo);
            AddVerticalRulesAt(ref Mirchi, 3, new[] { 17, 20, 23 }, 1);
            // The nesting is Mirchi in Outer in the Viewbox in TMirchi, and TMirchi is appended to
            // Page, so every call adds another table to the page.
            Outer.Child = Mirchi;
            VB.Child = Outer;
            TMirchi.Children.Add(VB);
            Page.Children.Add(TMirchi);
            // The ayanamsa index saved before the report call is restored once the report values
            // have been used.
            DallaRa.GlobalFunction.OptAyanamsaIndex = Temp;
        }

    }
}

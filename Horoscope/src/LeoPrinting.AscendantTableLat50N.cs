/*
 * Builds one printed page of an ascendant table for a single latitude. The steps run in order:
 * page setup and scaling, scaled font sizes, a seven-column WPF grid with a title row and a
 * heading row, then a panchang calculation whose two result arrays fill the grid cell by cell. The
 * calculation runs under a temporarily changed static ayanamsa index and a replaced static active
 * set. The table grid is framed, wrapped in a border, a Viewbox and a margin grid, and added to
 * the page. The saved ayanamsa index is then put back.
 */
#pragma warning disable 1591

namespace Horoscope {
    
    
    /// <summary>
    /// LeoPrinting
    /// </summary>
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Of the edge arguments, left and top go through GetLeftMargin and GetTopMargin. Right and
        /// bottom are used unchanged as the right and bottom thickness of the outer margin. Width
        /// and height set the page scale and also, times WidthScale and HeightScale, the size of
        /// both grids.
        /// </summary>
        private void BuildLayout3(double left, double right, double top, double bottom, double width, double height) {
            double leftEdge = left;
            double rightEdge = right;
            double bottomEdge = bottom;

            // StartPage and SetPageScale run before ScaleX and ScaleY are read below, so the font
            // sizes and column widths use the scale set for this page. BaseOffset is reset to 0
            // between the two calls.
            StartPage();
            BaseOffset = 0;
            SetPageScale(width, height);
            double leftMargin = GetLeftMargin(leftEdge);
            double topMargin = GetTopMargin(top);

            // Takes the smaller of the two axis scales so that text sized with it fits in both
            // directions. For example, ScaleX 1.5 and ScaleY 1.2 give scale 1.2.
            double scale = ScaleX;
            if (ScaleX > ScaleY) {
                scale = ScaleY;
            }

            // Chart types 0 and 11 share one set of sizes and all other types use the other set.
            // TitleFontSize comes out the same in both branches. Each size is truncated by the int
            // cast. For instance, with BaseSize 8, Padding 0 and scale 1.2, CellFontSize is
            // (8+3)*1.2 = 13.2, which becomes 13 for type 0 and (8+1)*1.2 = 10.8, which becomes
            // 10, for other types.
            if (ChartType != 0 && ChartType != 11) {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * scale);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scale);
                TitleFontSize2 = (int)((SubtitleBaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 1 + Padding) * scale);
            } else {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * scale);
                TitleFontSize = (int)((TitleBaseSize + 2 + Padding) * scale);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * scale);
                CellFontSize = (int)((BaseSize + 3 + Padding) * scale);
            }

            DegreeFormatter formatter = new DegreeFormatter();

            #region Starting
            // gr is the table itself. Every title, heading, cell and rule below is added to it,
            // and it ends up inside bord, vw and maingrd.
            System.Windows.Controls.Grid gr = new System.Windows.Controls.Grid();
            gr.Width = width * WidthScale;
            gr.Height = height * HeightScale;

            // Seven columns in total: a narrow 40-unit column 0 for the left-hand row labels, then
            // six 100-unit columns (1 to 6) that receive the computed values. Together they are
            // 640 units times ScaleX.
            System.Windows.Controls.ColumnDefinition cl = new System.Windows.Controls.ColumnDefinition();
            cl.Width = new System.Windows.GridLength(40 * ScaleX);
            gr.ColumnDefinitions.Add(cl);

            cl = new System.Windows.Controls.ColumnDefinition();
            cl.Width = new System.Windows.GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cl);

            cl = new System.Windows.Controls.ColumnDefinition();
            cl.Width = new System.Windows.GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cl);

            cl = new System.Windows.Controls.ColumnDefinition();
            cl.Width = new System.Windows.GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cl);

            cl = new System.Windows.Controls.ColumnDefinition();
            cl.Width = new System.Windows.GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cl);

            cl = new System.Windows.Controls.ColumnDefinition();
            cl.Width = new System.Windows.GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cl);

            cl = new System.Windows.Controls.ColumnDefinition();
            cl.Width = new System.Windows.GridLength(100 * ScaleX);
            gr.ColumnDefinitions.Add(cl);

            System.Windows.Controls.TextBlock pr;
            // rws tracks the index of the newest row in use. Starting at -1 makes the first Add
            // plus increment land on row 0.
            int rws = -1;
            #endregion

            #region Master
            // maingrd is a one-cell outer grid that only carries the page margins and hosts the
            // Viewbox.
            System.Windows.Controls.Grid maingrd = new System.Windows.Controls.Grid();
            maingrd.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            maingrd.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

            System.Windows.Controls.Viewbox vw = new System.Windows.Controls.Viewbox();

            // The left and top margins are computed values, while the right and bottom margins are
            // the raw right and bottom arguments.
            maingrd.Margin = new System.Windows.Thickness(leftMargin, topMargin, rightEdge, bottomEdge);
            maingrd.Width = width * WidthScale;
            maingrd.Height = height * HeightScale;
            maingrd.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;

            System.Windows.Controls.Grid.SetRow(vw, 0);
            System.Windows.Controls.Grid.SetColumn(vw, 0);

            vw.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Stretch.Fill lets the Viewbox scale its content independently on each axis to fill
            // the space it is given.
            vw.Stretch = System.Windows.Media.Stretch.Fill;
            #endregion

            LeoPrinting printing = this;

            // Latitudes and latitudeLabels are parallel one-entry arrays indexed by pk. The loop
            // bound of 1 below matches their length. Latitudes is a field, so it stays set on the
            // instance after this method returns.
            printing.Latitudes = new string[] { "50:00N" };
            string[] latitudeLabels = new string[] { "50:00" };

            #region Set Ascendent Table
            string fn = "";

            #region Adding First Set of Text Area
            // Chart type 0 gets the English title. Every other type gets the alternate string,
            // which is drawn with Fonts.TextFamily08 like the English one.
            if (ChartType == 0) {
                fn = "Ascendent Table- Based on Sidereal Time";
            }
            else {
                fn = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
            }
            // Two rows are added and rws ends at 1. The title starts at rws - 1 = 0, spans both
            // rows and all seven columns, and is centred.
            gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rws++;
            gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            rws++;
            pr = new System.Windows.Controls.TextBlock();
            pr.FontSize = TitleFontSize;
            pr.FontFamily = Fonts.TextFamily08;
            pr.FontWeight = System.Windows.FontWeights.Bold;
            pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
            System.Windows.Controls.Grid.SetRow(pr, rws - 1);
            System.Windows.Controls.Grid.SetRowSpan(pr, 2);
            System.Windows.Controls.Grid.SetColumn(pr, 0);
            System.Windows.Controls.Grid.SetColumnSpan(pr, 7);
            pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            pr.Text = fn;
            gr.Children.Add(pr);
            #endregion

            #region Adding Birth Line Of Ascendent Table
            int coln = 0;
            // These objects drive the calculation: panchang produces the arrays, gh carries the
            // date passed to it, kl carries the settings made active, and od parses each formatted
            // time.
            DallaRa.Panchang panchang = new DallaRa.Panchang();
            DallaRa.DtType gh = new DallaRa.DtType();
            DallaRa.SetClass kl = new DallaRa.SetClass();
            // Astronomy is created only when the field is still null and is reused on later calls.
            if (Astronomy == null) {
                Astronomy = new DallaRa.Astronomy();
            }
            DallaRa.TmType od = new DallaRa.TmType();
            double[] arUTime = null, arLKH = null;

            byte it;
            // The current static ayanamsa index is saved in it and replaced with 7 for the
            // calculation. It is put back only at the very end, after the page has been assembled.
            it = DallaRa.GlobalFunction.OptAyanamsaIndex;
            DallaRa.GlobalFunction.OptAyanamsaIndex = 7;
            // Runs exactly once with pk = 0, picking the single entry of Latitudes and
            // latitudeLabels.
            for (int pk = 0; pk < 1; pk++)
            #region
            {
                // Rows 2 and 3 get a fixed height of 16*ScaleY and together hold the latitude
                // heading. rws ends at 3.
                gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rws++;
                gr.RowDefinitions[rws].Height = new System.Windows.GridLength(16 * ScaleY);

                gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                rws++;
                gr.RowDefinitions[rws].Height = new System.Windows.GridLength(16 * ScaleY);

                #region blocks
                pr = new System.Windows.Controls.TextBlock();
                pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                System.Windows.Controls.Grid.SetRow(pr, rws - 1);
                System.Windows.Controls.Grid.SetRowSpan(pr, 2);
                System.Windows.Controls.Grid.SetColumn(pr, 0);
                System.Windows.Controls.Grid.SetColumnSpan(pr, 7);
                pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                System.Windows.Documents.Run run = new System.Windows.Documents.Run();

                // Takes entry 7 of the split lBirthDetails resource text as the heading's leading
                // word.
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];

                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = System.Windows.FontWeights.Bold;
                pr.Inlines.Add(run);

                run = new System.Windows.Documents.Run();
                // The middle run shows the latitude label with padding spaces. It is set 4 points
                // smaller for chart types other than 0 and 11.
                run.Text = " " + latitudeLabels[pk] + " ";
                run.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11) {
                    run.FontSize = TitleFontSize2;
                } else {
                    run.FontSize = TitleFontSize2 - 4;
                }

                run.FontWeight = System.Windows.FontWeights.Bold;
                pr.Inlines.Add(run);

                run = new System.Windows.Documents.Run();
                // The latitude string is parsed into kl here only to learn its direction for the
                // label lookup. kl is replaced by a new instance before the calculation.
                kl.Latitude.StrToLatLongType(Latitudes[pk]);
                // The parsed direction is mapped through DirectionLbl to an index into the split
                // DirectionLabelsFullNm text, giving the full direction name after the label.
                run.Text = ChartData.SplitResourceText(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)DallaRa.GlobalFunction.DirectionLbl(kl.Latitude.Direction)]; ;
                run.FontFamily = Fonts.TextFamily11;
                run.FontSize = TitleFontSize2;
                run.FontWeight = System.Windows.FontWeights.Bold;
                pr.Inlines.Add(run);

                gr.Children.Add(pr);

                // Horizontal rule drawn along the bottom of row 3, under the heading, across all
                // seven columns.
                System.Windows.Controls.Border border = new System.Windows.Controls.Border();
                border.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                border.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                System.Windows.Controls.Grid.SetRow(border, rws);
                System.Windows.Controls.Grid.SetColumn(border, 0);
                System.Windows.Controls.Grid.SetColumnSpan(border, 7);
                gr.Children.Add(border);
                #endregion

                #region Add Rows
                // ans holds the three labels shown in each sub-header row when ChartType is not 0.
                string[] ans = { "jk", "d", "fo" };
                // Adds 32 rows without moving rws: four blocks of eight rows each (one time row,
                // one sub-header row and six value rows), occupying rows 4 to 35.
                for (int hl = 0; hl < 32; hl++) {
                    gr.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }
                #endregion

                // rws moves to 4, the first data row. firstDataRow keeps that value so each column
                // pass can restart from it.
                rws++;
                int firstDataRow = rws;

                #region Left Heading
                // Row 4, column 0 gets a heading taken from entry 1 of the split PanchHMS
                // resource. Column 0 of the other time rows stays empty.
                pr = new System.Windows.Controls.TextBlock();
                pr.FontSize = SmallFontSize2;
                pr.FontFamily = Fonts.TextFamily06;
                pr.FontWeight = System.Windows.FontWeights.Bold;
                pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                System.Windows.Controls.Grid.SetRow(pr, rws);
                System.Windows.Controls.Grid.SetColumn(pr, 0);
                pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                pr.Text = ChartData.SplitResourceText(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                gr.Children.Add(pr);
                #endregion

                #region calculate
                // A fresh SetClass is filled with a fixed date, midnight time, longitude, zone,
                // place names and zero time correction. Its initial 00:00N latitude is replaced by
                // the table latitude two steps later.
                kl = new DallaRa.SetClass();
                kl.DOB.StrToDtType("01/01/2001");
                kl.TOB.StrToTmType("00:00:00");
                kl.Latitude.StrToLatLongType("00:00N");
                kl.Longitude.StrToLatLongType("82:30E");

                kl.Zone.StrToLatLongType("82:30E");
                kl.City = "Delhi";
                kl.Country = "India";
                kl.TCor = 0;

                kl.Latitude.StrToLatLongType(Latitudes[pk]);
                // ActiveSet is pointed at kl before SetAstroData runs, so the astronomy setup and
                // the report call that follows work on these settings.
                DallaRa.GlobalFunction.ActiveSet = null;
                DallaRa.GlobalFunction.ActiveSet = kl;

                // The order is needed: astronomy data is set from the active set, gh is then
                // parsed from kl's date string, and only then does the report fill arUTime and
                // arLKH.
                Astronomy.SetAstroData();
                gh.StrToDtType(kl.DOB.DateToStr());
                panchang.CallAscTableReportForPrint(gh, out arUTime, out arLKH);
                // ij is one running index shared by both arrays across all columns and blocks. It
                // is never reset between columns.
                int ij = 0;
                // kk1 runs from 1 to 6, one pass per value column. Each pass restarts at
                // firstDataRow and writes its four blocks down that column.
                for (int kk1 = 1; kk1 < 7; kk1++) {
                    #region Regions
                    rws = firstDataRow;
                    coln = kk1;
                    // Each block spans eight rows. With firstDataRow 4, the blocks start at rows
                    // 4, 12, 20 and 28.
                    for (int ol = 0; ol < 4; ol++) {
                        #region time,degree and min
                        pr = new System.Windows.Controls.TextBlock();
                        pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                        System.Windows.Controls.Grid.SetRow(pr, rws);
                        System.Windows.Controls.Grid.SetColumn(pr, coln);
                        pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        // arUTime is read only when a block starts, and ij has then advanced by 6
                        // per earlier block. Its index is ((kk1-1)*4+ol)*6, so kk1 = 2 and ol = 1
                        // read arUTime[30], and the last read is arUTime[138].
                        string indef = formatter.FormatMinuteSecondRounded(arUTime[ij]);

                        // The formatted time is parsed back into od so that only its Hour field is
                        // printed, followed by the first time-unit label in a smaller font.
                        od.StrToTmType(indef);
                        run = new System.Windows.Documents.Run(od.Hour + " ");
                        run.FontSize = CellFontSize;
                        run.FontWeight = System.Windows.FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily25;
                        pr.Inlines.Add(run);

                        run = new System.Windows.Documents.Run();
                        run.Text = TimeUnitLabels[0];
                        run.FontSize = SmallFontSize2;
                        run.FontWeight = System.Windows.FontWeights.Bold;
                        run.FontFamily = Fonts.TextFamily05;

                        pr.Inlines.Add(run);

                        gr.Children.Add(pr);

                        // Rules along the top and bottom of the time row, each spanning all seven
                        // columns.
                        border = new System.Windows.Controls.Border();
                        border.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
                        border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                        System.Windows.Controls.Grid.SetRow(border, rws);
                        System.Windows.Controls.Grid.SetColumn(border, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(border, 7);
                        gr.Children.Add(border);

                        border = new System.Windows.Controls.Border();
                        border.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        border.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
                        border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                        System.Windows.Controls.Grid.SetRow(border, rws);
                        System.Windows.Controls.Grid.SetColumn(border, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(border, 7);
                        gr.Children.Add(border);

                        // Moves to the sub-header row of the current block, placed in column kk1,
                        // which equals coln.
                        rws++;

                        // For chart type 0, the sub-header is three centred text runs separated by
                        // two superscript marks drawn at half the cell font size.
                        if (ChartType == 0) {
                            pr = new System.Windows.Controls.TextBlock();
                            pr.FontSize = CellFontSize;
                            pr.FontFamily = Fonts.TextFamily25;
                            pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            System.Windows.Controls.Grid.SetRow(pr, rws);
                            System.Windows.Controls.Grid.SetColumn(pr, kk1);
                            pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            run = new System.Windows.Documents.Run("s  :  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            pr.Inlines.Add(run);
                            run = new System.Windows.Documents.Run("o");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            pr.Inlines.Add(run);
                            run = new System.Windows.Documents.Run("  :  ");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Center;
                            run.FontSize = CellFontSize;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            pr.Inlines.Add(run);
                            run = new System.Windows.Documents.Run("'");
                            run.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            run.FontSize = CellFontSize * 0.5;
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            pr.Inlines.Add(run);
                            gr.Children.Add(pr);
                        } else {
                            // For other chart types, the sub-header is the three ans labels joined
                            // by " : ", in a font one point smaller than the small font.
                            pr = new System.Windows.Controls.TextBlock();
                            pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.HeaderColor);
                            System.Windows.Controls.Grid.SetRow(pr, rws);
                            System.Windows.Controls.Grid.SetColumn(pr, kk1);
                            pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            run = new System.Windows.Documents.Run();
                            run.Text = ans[0];
                            run.FontSize = (SmallFontSize2 - 1);
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            pr.Inlines.Add(run);
                            run = new System.Windows.Documents.Run(" : ");
                            run.FontSize = (CellFontSize - 1);
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            pr.Inlines.Add(run);
                            run = new System.Windows.Documents.Run();
                            run.Text = ans[1];
                            run.FontSize = (SmallFontSize2 - 1);
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            pr.Inlines.Add(run);
                            run = new System.Windows.Documents.Run(" : ");
                            run.FontSize = (CellFontSize - 1);
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily25;
                            pr.Inlines.Add(run);
                            run = new System.Windows.Documents.Run();
                            run.Text = ans[2];
                            run.FontSize = (SmallFontSize2 - 1);
                            run.FontWeight = System.Windows.FontWeights.Bold;
                            run.FontFamily = Fonts.TextFamily06;
                            pr.Inlines.Add(run);
                            gr.Children.Add(pr);
                        }

                        // Six value rows follow the sub-header, so one block consumes six
                        // consecutive arLKH entries.
                        for (int step = 0; step < 6; step++) {
                            rws++;
                            // The left-hand labels are written only during the first column pass,
                            // so each appears once. step*10 formatted with D2 gives 00, 10, 20,
                            // 30, 40 and 50.
                            if (coln == 1) {
                                pr = new System.Windows.Controls.TextBlock();
                                pr.FontSize = CellFontSize;
                                pr.FontFamily = Fonts.TextFamily25;
                                pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.DegreeColor);
                                System.Windows.Controls.Grid.SetRow(pr, rws);
                                System.Windows.Controls.Grid.SetColumn(pr, 0);
                                pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                                pr.Text = string.Format("{0:D2}", (step * 10));
                                gr.Children.Add(pr);
                            }
                            // arLKH is consumed in strict sequence. Over 6 columns × 4 blocks × 6
                            // rows, the indices 0 to 143 are read in that order, so value k lands
                            // in column (k/24)+1.
                            indef = formatter.FormatZodiacPosition(arLKH[ij]);
                            ij++;

                            pr = new System.Windows.Controls.TextBlock();
                            pr.FontSize = CellFontSize;
                            pr.FontFamily = Fonts.TextFamily25;
                            pr.Foreground = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.TextColor);
                            System.Windows.Controls.Grid.SetRow(pr, rws);
                            System.Windows.Controls.Grid.SetColumn(pr, coln);
                            pr.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            pr.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                            pr.Text = indef;
                            gr.Children.Add(pr);
                        }

                        #endregion

                        // Skips past the last value row so that the next block's time row starts
                        // eight rows after the current one.
                        rws++;
                    }

                    #region second lines
                    // The vertical rule on the right edge of column 0 is added only on the first
                    // pass. It spans rws - firstDataRow rows, which is 32 with the numbers traced
                    // above.
                    if (coln == 1) {

                        border = new System.Windows.Controls.Border();
                        border.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);

                        border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                        border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                        System.Windows.Controls.Grid.SetRow(border, firstDataRow);
                        System.Windows.Controls.Grid.SetColumn(border, 0);
                        System.Windows.Controls.Grid.SetRowSpan(border, rws - firstDataRow);
                        gr.Children.Add(border);
                    }

                    // Each pass adds a vertical rule on the right edge of its own column over the
                    // same 32 data rows.
                    border = new System.Windows.Controls.Border();
                    border.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                    border.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                    border.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    border.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                    System.Windows.Controls.Grid.SetRow(border, firstDataRow);
                    System.Windows.Controls.Grid.SetColumn(border, coln);
                    System.Windows.Controls.Grid.SetRowSpan(border, rws - firstDataRow);
                    gr.Children.Add(border);
                    #endregion
                    #endregion
                }
            }
            #endregion

            // A 0.5-thick rule along the top of row 2, above the latitude heading, spanning all
            // seven columns.
            System.Windows.Controls.Border frameBorder = new System.Windows.Controls.Border();
            frameBorder.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            frameBorder.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
            frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Top;

            System.Windows.Controls.Grid.SetRow(frameBorder, 2);
            System.Windows.Controls.Grid.SetColumn(frameBorder, 0);
            System.Windows.Controls.Grid.SetColumnSpan(frameBorder, 7);
            gr.Children.Add(frameBorder);
            frameBorder = new System.Windows.Controls.Border();
            frameBorder.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            frameBorder.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
            frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
            frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

            // After the loops rws holds 36, the row just past the last block, so this rule is
            // given row 37 with a line drawn top and bottom.
            System.Windows.Controls.Grid.SetRow(frameBorder, (rws + 1));
            System.Windows.Controls.Grid.SetColumn(frameBorder, 0);
            System.Windows.Controls.Grid.SetColumnSpan(frameBorder, 7);
            gr.Children.Add(frameBorder);

            // Side rules are drawn only when no outer border is requested. When DrawOuterBorder is
            // set, bord's full border frames the table instead.
            if (!DrawOuterBorder) {
                frameBorder = new System.Windows.Controls.Border();
                frameBorder.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                System.Windows.Controls.Grid.SetRow(frameBorder, 2);
                System.Windows.Controls.Grid.SetColumn(frameBorder, 0);
                System.Windows.Controls.Grid.SetRowSpan(frameBorder, rws + 1);
                gr.Children.Add(frameBorder);
                frameBorder = new System.Windows.Controls.Border();
                frameBorder.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                frameBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                frameBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                frameBorder.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                System.Windows.Controls.Grid.SetRow(frameBorder, 2);
                System.Windows.Controls.Grid.SetColumn(frameBorder, 14);
                System.Windows.Controls.Grid.SetRowSpan(frameBorder, rws + 1);
                gr.Children.Add(frameBorder);
            }
            #endregion

            // bord always wraps gr, but it only gets a visible thickness, brush and corner radius
            // when DrawOuterBorder is true.
            System.Windows.Controls.Border bord = new System.Windows.Controls.Border();
            if (DrawOuterBorder) {
                bord.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                bord.BorderBrush = new System.Windows.Media.SolidColorBrush(ChartData.ChartColors.BorderColor);
                bord.CornerRadius = new System.Windows.CornerRadius(BorderCornerRadius);
            }

            #region Ascendents
            // coln is reused here as a plain value, 9, passed with rws-based bounds to the rule
            // helpers. It no longer refers to a column pass.
            coln = 9;
            AddVerticalRules(ref gr, 4, (rws + 1), coln);
            AddRowRules(ref gr, new int[] { 1, 2, 3 }, (coln + 1), 3);
            AddRangeRowRules(ref gr, 5, (coln + 1), rws);
            AddVerticalRulesAt(ref gr, 3, new int[] { 17, 20, 23 }, 1);
            #endregion

            // Nesting order: gr inside bord, bord inside the Viewbox, the Viewbox inside maingrd,
            // and maingrd added to the page's children.
            bord.Child = gr;
            vw.Child = bord;

            maingrd.Children.Add(vw);
            printing.Page.Children.Add(maingrd);

            // The ayanamsa index saved in it is put back, so the value 7 applied only while this
            // table was calculated and built.
            DallaRa.GlobalFunction.OptAyanamsaIndex = it;

            #endregion
            #endregion
        }
    }
}

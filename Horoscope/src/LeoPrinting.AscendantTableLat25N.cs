/*
 * Builds one printed page that holds an ascendant table for latitude 25:00 N, as a WPF Grid that
 * is framed, wrapped in a fill-stretching Viewbox and added to Page. It first sets the scale and
 * derives font sizes from it. It then adds a heading and a latitude title and asks the Panchang
 * object for two arrays of values. These are laid out as six hour columns, each with four blocks
 * of eight rows: an hour label, a unit subheader and six ten-minute rows. The global ayanamsa
 * option is switched to 7 for the calculation and restored at the end, and
 * GlobalFunction.ActiveSet is replaced by a fixed set for this latitude and is still set to it
 * when the method returns.
 */
using System.Drawing;
using System.Resources;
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
        /// xb is scaled vertically and yb horizontally for the first two margin values, while xe
        /// and ys go into the margin unscaled; fWidth and fHeight set both the scale and the size
        /// of the outer grids.
        /// </summary>
        private void BuildPrintLayout5(double xb, double xe, double yb, double ys, double fWidth, double fHeight)
        {
            var iTop = xb;
            var iRight = xe;
            var iBottom = ys;

            StartPage();


            // BaseOffset and the scale are set before any Scale* call or ScaleX/ScaleY read,
            // because the margins, font sizes, column widths and row heights below all depend on
            // them.
            BaseOffset = 0;
            SetScale(fWidth, fHeight);
            var ctTop = ScaleVertical(iTop);
            var ctLeft = ScaleHorizontal(yb);
            // Fonts scale by the smaller of the two axis scales so text fits in both width and
            // height. For example, ScaleX 1.2 with ScaleY 0.9 gives 0.9.
            var minMKSK = ScaleX;
            if (ScaleX > ScaleY)
                minMKSK = ScaleY;

            // Types other than 0 and 11 get a small font two points larger and a cell font two
            // points smaller, and their second title size starts from TitleBaseSize instead of
            // BaseSize. For example, with BaseSize 10, Padding 0 and minMKSK 0.9, CellFontSize is
            // (int)(11 × 0.9) = 9 here and (int)(13 × 0.9) = 11 in the other branch, since the
            // cast truncates.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * minMKSK);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * minMKSK);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * minMKSK);
                CellFontSize = (int)((BaseSize + 1 + Padding) * minMKSK);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * minMKSK);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * minMKSK);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * minMKSK);
                CellFontSize = (int)((BaseSize + 3 + Padding) * minMKSK);
            }

            // calc is only used to turn the calculated values into the strings shown in the cells.
            var calc = new CalculationHelpers();
            var root = new Grid();
            // root gets the same scaled size as spRes, which the Viewbox then fills.
            root.Width = fWidth * WidthScale;
            root.Height = fHeight * HeightScale;

            // There are seven columns: a narrow 40-unit column for minute labels and six 100-unit
            // hour columns. The total is 640 × ScaleX. Column spans of 7 below rely on this count.
            ColumnDefinition t = new ColumnDefinition();
            t.Width = new GridLength(40 * ScaleX);
            root.ColumnDefinitions.Add(t);
            t = new ColumnDefinition();
            t.Width = new GridLength(100 * ScaleX);
            root.ColumnDefinitions.Add(t);
            t = new ColumnDefinition();
            t.Width = new GridLength(100 * ScaleX);
            root.ColumnDefinitions.Add(t);
            t = new ColumnDefinition();
            t.Width = new GridLength(100 * ScaleX);
            root.ColumnDefinitions.Add(t);
            t = new ColumnDefinition();
            t.Width = new GridLength(100 * ScaleX);
            root.ColumnDefinitions.Add(t);
            t = new ColumnDefinition();
            t.Width = new GridLength(100 * ScaleX);
            root.ColumnDefinitions.Add(t);
            t = new ColumnDefinition();
            t.Width = new GridLength(100 * ScaleX);
            root.ColumnDefinitions.Add(t);


            System.Windows.Controls.TextBlock txtblock;
            // row starts at -1 and is incremented after each added RowDefinition, so during the
            // title rows it indexes the last row added.
            int row = -1;
            // spRes is a single-cell grid that holds the Viewbox and carries the page margins.
            Grid spRes = new Grid();
            spRes.RowDefinitions.Add(new RowDefinition());
            spRes.ColumnDefinitions.Add(new ColumnDefinition());
            Viewbox vb1 = new Viewbox();

            spRes.Margin = new Thickness(ctTop, ctLeft, iRight, iBottom);
            spRes.Width = fWidth * WidthScale;
            spRes.Height = fHeight * HeightScale;
            spRes.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(vb1, 0);
            Grid.SetColumn(vb1, 0);
            vb1.HorizontalAlignment = HorizontalAlignment.Left;
            // With Stretch.Fill the Viewbox scales the framed grid in width and height
            // independently, so the aspect ratio is not kept.
            vb1.Stretch = System.Windows.Media.Stretch.Fill;

            Border border;

            // Latitudes is a member and is overwritten here. Latitudes, sDegMinLat, Surya and
            // Surya11 are parallel arrays read with the latitude loop counter i, so each must have
            // at least as many entries as that loop runs. sDegMinLat is the display form without a
            // direction letter; the direction comes from parsing Latitudes.
            Latitudes = new string[] { "25:00N" };
            string[] sDegMinLat = new string[] { "25:00" };
            string[] Surya = new string[] { "" };
            string[] Surya11 = new string[] { "" };
            int iAll = 0;
            string heading = "";
            int row1 = 7;
            // Only ChartType 0 gets the English heading and city list, so type 11 shows the
            // alternate-font strings even though it shares the font sizes of type 0.
            if (ChartType == 0)
            {
                heading = "Ascendent Table- Based on Sidereal Time";
                Surya = new string[] { "(Udaipur 24:35, Gaya 24:48, Nalanda 25:07)" };
                Surya11 = new string[] { "" };

            }
            else
            {
                heading = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                Surya = new string[] { "¼mn;iqj 24%35] x;k 24%48] ukyUnk 25%07½" };
                Surya11 = new string[] { "" };

            }



            // Rows 0 and 1 hold the heading, which spans both rows and all seven columns; row is 1
            // afterwards.
            root.RowDefinitions.Add(new RowDefinition());
            row++;
            root.RowDefinitions.Add(new RowDefinition());
            row++;

            txtblock = new System.Windows.Controls.TextBlock();
            txtblock.FontSize = TitleFontSize;
            txtblock.FontFamily = Fonts.TextFamily08;
            txtblock.FontWeight = FontWeights.Bold;
            txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(txtblock, row - 1);
            Grid.SetRowSpan(txtblock, 2);
            Grid.SetColumn(txtblock, 0);
            Grid.SetColumnSpan(txtblock, 7);
            txtblock.HorizontalAlignment = HorizontalAlignment.Center;
            txtblock.VerticalAlignment = VerticalAlignment.Center;
            txtblock.Text = heading;
            root.Children.Add(txtblock);
            DallaRa.Panchang objPanchang = new Panchang();
            DtType dt = new DtType();
            SetClass objSetClass = new SetClass();
            // Astronomy is created only when it is null, so an existing instance is reused.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }
            TmType TOB = new TmType();
            // The current ayanamsa index is kept in oi and restored as the last step, so the index
            // 7 used for the calculation does not stay in the global option.
            var oi = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            // The loop runs once, for the single latitude in the parallel arrays.
            for (int i = 0; i < 1; i++)
            {
                // Rows 2 and 3 hold the latitude title, which spans both rows.
                root.RowDefinitions.Add(new RowDefinition());
                row++;
                // The latitude title rows have a fixed height of 16 × ScaleY, while the table rows
                // share the remaining height as star rows.
                root.RowDefinitions[row].Height = new GridLength(16 * ScaleY);

                root.RowDefinitions.Add(new RowDefinition());
                row++;
                root.RowDefinitions[row].Height = new GridLength(16 * ScaleY);

                txtblock = new System.Windows.Controls.TextBlock();
                txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txtblock, row - 1);
                Grid.SetRowSpan(txtblock, 2);
                Grid.SetColumn(txtblock, 0);
                Grid.SetColumnSpan(txtblock, 7);
                txtblock.HorizontalAlignment = HorizontalAlignment.Center;
                txtblock.VerticalAlignment = VerticalAlignment.Center;

                Run run2 = new Run();
                // The label is segment 7 of the expanded lBirthDetails template.
                run2.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];
                run2.FontFamily = Fonts.TextFamily11;
                run2.FontSize = TitleFontSize2;
                run2.FontWeight = FontWeights.Bold;
                txtblock.Inlines.Add(run2);

                run2 = new Run();
                // The degree text is padded with a space on each side and is drawn four points
                // smaller for chart types other than 0 and 11.
                run2.Text = " " + sDegMinLat[i] + " ";
                run2.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11)
                {
                    run2.FontSize = TitleFontSize2;
                }
                else
                {
                    run2.FontSize = TitleFontSize2 - 4;
                }
                run2.FontWeight = FontWeights.Bold;
                txtblock.Inlines.Add(run2);

                run2 = new Run();
                // This first set is parsed only to read its Direction, which DirectionLbl maps to
                // an index into the expanded DirectionLabelsFullNm segments.
                objSetClass.Latitude.StrToLatLongType(Latitudes[i]);
                run2.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(objSetClass.Latitude.Direction)];
                run2.FontFamily = Fonts.TextFamily11;
                run2.FontSize = TitleFontSize2;
                run2.FontWeight = FontWeights.Bold;
                txtblock.Inlines.Add(run2);

                // Surya11 holds only an empty string here, so this run is skipped; when it has
                // text, separatorText is put in front of it.
                if (Surya11[i] != "")
                {
                    run2 = new Run();
                    run2.Text = separatorText + " " + Surya11[i];
                    run2.FontFamily = Fonts.TextFamily11;
                    run2.FontSize = TitleFontSize2;
                    run2.FontWeight = FontWeights.Bold;
                    txtblock.Inlines.Add(run2);
                }

                // The city list is one point below the small font for chart types 0 and 11 and one
                // point above it otherwise.
                if (Surya[i] != "")
                {
                    run2 = new Run();
                    run2.Text = " " + Surya[i];
                    run2.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11)
                    {
                        run2.FontSize = SmallFontSize2 - 1;
                    }
                    else
                    {
                        run2.FontSize = SmallFontSize2 + 1;
                    }
                    txtblock.Inlines.Add(run2);
                }
                root.Children.Add(txtblock);

                // The rule along the bottom of row 3 separates the latitude title from the table.
                border = new Border();
                border.BorderThickness = new Thickness(0, .25, 0, 0);
                border.CornerRadius = new CornerRadius(BorderRadius);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Stretch;
                border.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(border, row);
                Grid.SetColumn(border, 0);
                Grid.SetColumnSpan(border, 7);
                root.Children.Add(border);

                string[] hms = new string[] { "jk", "d", "fo" };
                // 32 rows are four blocks of eight rows, which brings the grid to 36 rows, indices
                // 0 to 35.
                for (int i1 = 0; i1 < 32; i1++)
                {
                    root.RowDefinitions.Add(new RowDefinition());
                }
                // row becomes 4, the first table row, and is saved in table so that each hour
                // column restarts there.
                row++;
                int table = row;
                txtblock = new System.Windows.Controls.TextBlock();
                txtblock.FontSize = SmallFontSize2;
                txtblock.FontFamily = Fonts.TextFamily06;
                txtblock.FontWeight = FontWeights.Bold;
                txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(txtblock, row);
                Grid.SetColumn(txtblock, 0);
                txtblock.HorizontalAlignment = HorizontalAlignment.Center;
                txtblock.VerticalAlignment = VerticalAlignment.Center;
                // The header of the minute column is segment 1 of the expanded PanchHMS template,
                // in column 0 of the first table row.
                txtblock.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                root.Children.Add(txtblock);

                // A new set is filled with a fixed date, time, longitude and zone. The latitude is
                // first parsed as 00:00N and then replaced by the table latitude, so only the
                // latitude comes from this table.
                objSetClass = new SetClass();
                objSetClass.DOB.StrToDtType("01/01/2001");
                objSetClass.TOB.StrToTmType("00:00:00");
                objSetClass.Latitude.StrToLatLongType("00:00N");
                objSetClass.Longitude.StrToLatLongType("82:30E");
                objSetClass.Zone.StrToLatLongType("82:30E");
                objSetClass.City = "Delhi";
                objSetClass.Country = "India";
                objSetClass.TCor = 0;

                objSetClass.Latitude.StrToLatLongType(Latitudes[i]);
                // The set is complete before it becomes ActiveSet and before SetAstroData is
                // called.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = objSetClass;
                Astronomy.SetAstroData();

                // dt is parsed from the set's own date string, so the table is computed for the
                // same date as the active set.
                dt.StrToDtType(objSetClass.DOB.DateToStr());
                double[] GenAscendent = null;
                double[] GenHraAngle = null;
                // The loops below read GenHraAngle at indices 0 to 143 and GenAscendent at every
                // sixth index from 0 to 138, so both arrays must be at least that long.
                objPanchang.CallAscTableReportForPrint(dt, out GenAscendent, out GenHraAngle);
                // GenIndex is shared by all columns and blocks and advances once per data row, 6 ×
                // 4 × 6 = 144 times in all.
                int GenIndex = 0;
                // ihour 1 to 6 is also the grid column, next to the minute column 0; iAll holds
                // the same value.
                for (int ihour = 1; ihour < 7; ihour++)
                {
                    row = table;
                    iAll = ihour;
                    // Each block takes eight rows starting at table + 8 × irow, so the blocks
                    // start at rows 4, 12, 20 and 28.
                    for (int irow = 0; irow < 4; irow++)
                    {
                        txtblock = new System.Windows.Controls.TextBlock();
                        txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(txtblock, row);
                        Grid.SetColumn(txtblock, iAll);
                        txtblock.HorizontalAlignment = HorizontalAlignment.Center;
                        txtblock.VerticalAlignment = VerticalAlignment.Center;

                        // The hour label is read at the current GenIndex before the six data rows
                        // advance it, so a block's label index is (ihour − 1) × 24 + irow × 6. For
                        // example, ihour 2 and irow 1 read index 30.
                        string FormatZodiac = calc.FormatMinuteSecondRounded(GenAscendent[GenIndex]);
                        TOB.StrToTmType(FormatZodiac);

                        // Only the hour part of the parsed time is shown, followed by
                        // TimeUnitLabels[0].
                        run2 = new Run(TOB.Hour + " ");
                        run2.FontSize = CellFontSize;
                        run2.FontWeight = FontWeights.Bold;
                        run2.FontFamily = Fonts.TextFamily25;
                        txtblock.Inlines.Add(run2);

                        run2 = new Run();
                        run2.Text = TimeUnitLabels[0];
                        run2.FontSize = SmallFontSize2;
                        run2.FontWeight = FontWeights.Bold;
                        run2.FontFamily = Fonts.TextFamily05;
                        txtblock.Inlines.Add(run2);

                        root.Children.Add(txtblock);

                        // The top and bottom rules of the hour row span all seven columns.
                        Border border1 = new Border();
                        border1.BorderThickness = new Thickness(0, .25, 0, 0);
                        border1.CornerRadius = new CornerRadius(BorderRadius);
                        border1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border1.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border1.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(border1, row);
                        Grid.SetColumn(border1, 0);
                        Grid.SetColumnSpan(border1, 7);
                        root.Children.Add(border1);

                        border = new Border();
                        border.BorderThickness = new Thickness(0, .25, 0, 0);
                        border.CornerRadius = new CornerRadius(BorderRadius);
                        border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        border.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(border, row);
                        Grid.SetColumn(border, 0);
                        Grid.SetColumnSpan(border, 7);
                        root.Children.Add(border);

                        // row moves to the subheader row, one below the hour row.
                        row++;

                        // Here only ChartType 0 takes the degree-and-minute form; type 11 gets the
                        // alternate-font labels.
                        if (ChartType == 0)
                        {
                            txtblock = new System.Windows.Controls.TextBlock();
                            txtblock.FontSize = CellFontSize;
                            txtblock.FontFamily = Fonts.TextFamily25;
                            txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(txtblock, row);
                            Grid.SetColumn(txtblock, ihour);
                            txtblock.HorizontalAlignment = HorizontalAlignment.Center;
                            txtblock.VerticalAlignment = VerticalAlignment.Center;

                            run2 = new Run("s  :  ");
                            run2.BaselineAlignment = BaselineAlignment.Center;
                            run2.FontSize = CellFontSize;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily25;
                            txtblock.Inlines.Add(run2);

                            // The two mark runs are superscript and half the cell font size,
                            // between centred separators.
                            run2 = new Run("o");
                            run2.BaselineAlignment = BaselineAlignment.Superscript;
                            run2.FontSize = CellFontSize * .5;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily25;
                            txtblock.Inlines.Add(run2);

                            run2 = new Run("  :  ");
                            run2.BaselineAlignment = BaselineAlignment.Center;
                            run2.FontSize = CellFontSize;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily25;
                            txtblock.Inlines.Add(run2);

                            run2 = new Run("'");
                            run2.BaselineAlignment = BaselineAlignment.Superscript;
                            run2.FontSize = CellFontSize * .5;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily25;
                            txtblock.Inlines.Add(run2);
                            root.Children.Add(txtblock);
                        }
                        else
                        {
                            // Other chart types show the three hms strings joined by colons, one
                            // point below the small and cell fonts.
                            txtblock = new System.Windows.Controls.TextBlock();
                            txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(txtblock, row);
                            Grid.SetColumn(txtblock, ihour);
                            txtblock.HorizontalAlignment = HorizontalAlignment.Center;
                            txtblock.VerticalAlignment = VerticalAlignment.Center;

                            run2 = new Run();
                            run2.Text = hms[0];
                            run2.FontSize = SmallFontSize2 - 1;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily06;
                            txtblock.Inlines.Add(run2);

                            run2 = new Run(" : ");
                            run2.FontSize = CellFontSize - 1;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily25;
                            txtblock.Inlines.Add(run2);

                            run2 = new Run();
                            run2.Text = hms[1];
                            run2.FontSize = SmallFontSize2 - 1;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily06;
                            txtblock.Inlines.Add(run2);

                            run2 = new Run(" : ");
                            run2.FontSize = CellFontSize - 1;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily25;
                            txtblock.Inlines.Add(run2);

                            run2 = new Run();
                            run2.Text = hms[2];
                            run2.FontSize = SmallFontSize2 - 1;
                            run2.FontWeight = FontWeights.Bold;
                            run2.FontFamily = Fonts.TextFamily06;
                            txtblock.Inlines.Add(run2);

                            root.Children.Add(txtblock);
                        }
                        // The six data rows follow the subheader, at block start + 2 through block
                        // start + 7.
                        for (int irow1 = 0; irow1 < 6; irow1++)
                        {
                            row++;
                            // Minute labels are written only while the first hour column is drawn,
                            // so column 0 is filled once per block with irow1 × 10 as two digits:
                            // 00, 10, 20, 30, 40, 50.
                            if (iAll == 1)
                            {
                                txtblock = new System.Windows.Controls.TextBlock();
                                txtblock.FontSize = CellFontSize;
                                txtblock.FontFamily = Fonts.TextFamily25;
                                txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(txtblock, row);
                                Grid.SetColumn(txtblock, 0);
                                txtblock.HorizontalAlignment = HorizontalAlignment.Center;
                                txtblock.VerticalAlignment = VerticalAlignment.Center;
                                txtblock.Text = string.Format("{0:D2}", irow1 * 10);
                                root.Children.Add(txtblock);
                            }

                            // Each data cell shows GenHraAngle at the current GenIndex, which then
                            // moves on to the next value.
                            string FormatZodiac1 = calc.FormatZodiacPosition(GenHraAngle[GenIndex]);
                            GenIndex++;
                            txtblock = new System.Windows.Controls.TextBlock();
                            txtblock.FontSize = CellFontSize;
                            txtblock.FontFamily = Fonts.TextFamily25;
                            txtblock.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(txtblock, row);
                            Grid.SetColumn(txtblock, iAll);
                            txtblock.HorizontalAlignment = HorizontalAlignment.Center;
                            txtblock.VerticalAlignment = VerticalAlignment.Center;
                            txtblock.Text = FormatZodiac1;
                            root.Children.Add(txtblock);
                        }
                        // row moves to the start of the next block, eight rows below the last one;
                        // after four blocks it is table + 32 = 36.
                        row++;
                    }
                    // The right-hand rule of the minute column is added once, during the first
                    // hour column, and spans row − table = 32 rows.
                    if (iAll == 1)
                    {
                        Border border1 = new Border();
                        border1.BorderThickness = new Thickness(.25, 0, 0, 0);
                        border1.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        border1.HorizontalAlignment = HorizontalAlignment.Right;
                        border1.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(border1, table);
                        Grid.SetColumn(border1, 0);
                        Grid.SetRowSpan(border1, row - table);
                        root.Children.Add(border1);
                    }
                    // Each hour column gets a right-hand rule over the same 32 table rows.
                    Border border2 = new Border();
                    border2.BorderThickness = new Thickness(.25, 0, 0, 0);
                    border2.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                    border2.HorizontalAlignment = HorizontalAlignment.Right;
                    border2.VerticalAlignment = VerticalAlignment.Stretch;
                    Grid.SetRow(border2, table);
                    Grid.SetColumn(border2, iAll);
                    Grid.SetRowSpan(border2, row - table);
                    root.Children.Add(border2);
                }
            }

            // A 0.5 rule runs along the top of row 2, above the latitude title.
            border = new Border();
            border.BorderThickness = new Thickness(0, .50, 0, 0);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Top;
            Grid.SetRow(border, 2);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            root.Children.Add(border);

            // row is 36 here, so this rule is set to row 37; Grid puts an index past its last row
            // into the last row, 35, which is the bottom of the table.
            border = new Border();
            border.BorderThickness = new Thickness(0, .50, 0, 0.5);
            border.CornerRadius = new CornerRadius(BorderRadius);
            border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            border.HorizontalAlignment = HorizontalAlignment.Stretch;
            border.VerticalAlignment = VerticalAlignment.Bottom;
            Grid.SetRow(border, row + 1);
            Grid.SetColumn(border, 0);
            Grid.SetColumnSpan(border, 7);
            root.Children.Add(border);

            // The side rules are drawn only when onlySubject is false; in the other case the frame
            // draws a full outline instead.
            if (!onlySubject)
            {
                border = new Border();
                border.BorderThickness = new Thickness(.5, 0, .5, 0);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Left;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                Grid.SetColumn(border, 0);
                Grid.SetRowSpan(border, row + 1);
                root.Children.Add(border);

                border = new Border();
                border.BorderThickness = new Thickness(.5, 0, .5, 0);
                border.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                border.HorizontalAlignment = HorizontalAlignment.Right;
                border.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(border, 2);
                // 7 × 2 is 14, past the last column index 6, so Grid puts the rule in the last
                // column, where it is aligned to the right edge.
                Grid.SetColumn(border, 7 * 2);
                Grid.SetRowSpan(border, row + 1);
                root.Children.Add(border);
            }
            // The frame gets a 1-unit rounded outline only when onlySubject is true; otherwise it
            // has no border.
            Border frame = new Border();
            if (onlySubject)
            {
                frame.BorderThickness = new Thickness(1, 1, 1, 1);
                frame.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                frame.CornerRadius = new CornerRadius(BorderRadius);
            }

            // row1 is set to 9 before the rule helpers run; with row at 36 after the table, the
            // calls receive row + 1 = 37, row1 = 9 and row1 + 1 = 10.
            row1 = 9;
            AddVerticalRules(ref root, 4, row + 1, row1);
            AddRowRules(ref root, new int[] { 1, 2, 3 }, row1 + 1, 3);
            AddRangeRowRules(ref root, 5, row1 + 1, row);
            AddVerticalRulesAt(ref root, 3, new int[] { 17, 20, 23 }, 1);

            // The finished grid is nested in the frame, the Viewbox and spRes, and only then added
            // to Page, so every cell and rule above is already in place.
            frame.Child = root;
            vb1.Child = frame;
            spRes.Children.Add(vb1);
            Page.Children.Add(spRes);
            // Restores the ayanamsa index saved before the calculation.
            GlobalFunction.OptAyanamsaIndex = oi;
        }

    }
}

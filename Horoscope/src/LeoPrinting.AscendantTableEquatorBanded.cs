/*
 * Builds a printable ascendant table for one fixed date, time and latitude and adds it to Page.
 * The scale factors and font sizes are set first. The global ayanamsa index is then forced to a
 * fixed value, and a fixed SetClass is installed as GlobalFunction.ActiveSet.
 * Panchang.CallAscTableReportForPrint fills two arrays, which are read in order into three bands
 * of eight columns. Each column has a time row, a header row and six values at ten-minute steps.
 * The finished grid is wrapped in a Border, a Viewbox and an outer Grid, and the saved ayanamsa
 * index is put back as the last step.
 */
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Documents;



using System.Resources;

using System.Windows.Xps;
using System.Windows.Xps.Packaging;

using System.Printing;

using System.Drawing.Printing;
using System.Drawing;

using System.Windows.Forms;
using Microsoft.Win32;

using System.Data.SQLite;
using System.Data;

using DallaRa;

namespace Horoscope
{
    public sealed partial class LeoPrinting : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// wd and hgt go to ComputeScale. Multiplied by WidthScale and HeightScale, they also give
        /// the size of both the table grid and its outer host. The other four parameters end up
        /// only as the outer grid's margin.
        /// </summary>
        private void BuildAscendantTable4(double minPt, double maxPt, double avePan, double sumPan, double wd, double hgt)
        {
            double x = minPt;
            double y = maxPt;
            double sm = sumPan;
            BaseOffset = 0;
            // Every read of ScaleX, ScaleY, WidthScale and HeightScale in this method comes after
            // this call, so it must stay ahead of the font and column sizing below.
            ComputeScale(wd, hgt);

            double xscale = ScaleHorizontal(x);

            double yscale = ScaleVertical(avePan);
            // Uses the smaller of ScaleX and ScaleY. For example, with ScaleX = 1.2, ScaleY = 0.9,
            // BaseSize = 10 and Padding = 0, CellFontSize for a chart type other than 0 or 11 is
            // (int)(11 * 0.9) = 9. The cast truncates.
            double zoomfactor = ScaleX;
            if (ScaleX > ScaleY)
            {
                zoomfactor = ScaleY;
            }
            // Chart types 0 and 11 get larger cell and small fonts than the others: BaseSize + 3
            // in place of + 1 for cells, and + 3 in place of + 5 for small text. They also base
            // TitleFontSize2 on BaseSize rather than TitleBaseSize.
            if (ChartType != 0 && ChartType != 11)
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * zoomfactor);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * zoomfactor);
                TitleFontSize2 = (int)((TitleBaseSize + 1 + Padding) * zoomfactor);
                CellFontSize = (int)((BaseSize + 1 + Padding) * zoomfactor);
            }
            else
            {
                // Example for this branch: with BaseSize = 10, Padding = 0 and zoomfactor = 0.9,
                // SmallFontSize2 = (int)(13 * 0.9) = (int)11.7 = 11, CellFontSize = 11 and
                // TitleFontSize2 = (int)(11 * 0.9) = 9.
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * zoomfactor);
                TitleFontSize = (int)((TitleFontBase + 2 + Padding) * zoomfactor);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * zoomfactor);
                CellFontSize = (int)((BaseSize + 3 + Padding) * zoomfactor);
            }

            // Converts the raw numbers from the report arrays into the strings shown in the time
            // and value cells.
            CalculationHelpers calcHelper = new CalculationHelpers();

            // gridCanvas is the table itself. It has nine columns, and its rows are added on
            // demand as j advances.
            System.Windows.Controls.Grid gridCanvas = new System.Windows.Controls.Grid();
            gridCanvas.Width = wd * WidthScale;
            gridCanvas.Height = hgt * HeightScale;

            System.Windows.Controls.ColumnDefinition gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            // Column 0 holds the minute labels and is narrower than the eight hour columns. All
            // widths scale with ScaleX.
            gridClmn1Rgion.Width = new System.Windows.GridLength(40 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            // Columns 1 to 8 are the eight time columns, each 75 * ScaleX wide. The full table is
            // (40 + 8 * 75) * ScaleX = 640 * ScaleX, for example 960 at ScaleX = 1.5.
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            gridClmn1Rgion = new System.Windows.Controls.ColumnDefinition();
            gridClmn1Rgion.Width = new System.Windows.GridLength(75 * ScaleX);
            gridCanvas.ColumnDefinitions.Add(gridClmn1Rgion);
            System.Windows.Controls.TextBlock tBlck;

            // j is the index of the last row in use. It starts at -1 so that the first two row
            // additions leave it at 1, and the title can then span rows j - 1 and j, that is rows
            // 0 and 1.
            int j = -1;

            // g0 is a single-cell host. It carries the margin and the fixed size, and its only
            // child is the Viewbox that holds the bordered table.
            System.Windows.Controls.Grid g0 = new System.Windows.Controls.Grid();
            g0.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
            g0.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
            System.Windows.Controls.Viewbox vb = new System.Windows.Controls.Viewbox();
            // Thickness takes left, top, right, bottom. Left and top are mapped through
            // ScaleHorizontal and ScaleVertical; right and bottom are used as passed.
            g0.Margin = new System.Windows.Thickness(xscale, yscale, y, sm);
            g0.Width = wd * WidthScale;
            g0.Height = hgt * HeightScale;

            g0.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            System.Windows.Controls.Grid.SetRow(vb, 0);
            System.Windows.Controls.Grid.SetColumn(vb, 0);
            vb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            // Fill scales width and height independently, so the table's aspect ratio is not kept
            // if the host and the grid differ in shape.
            vb.Stretch = System.Windows.Media.Stretch.Fill;

            LeoPrinting n = this;
            int pnchCnt, intx;
            string sPanch, strFormat;
            int ishd, itSwtch;
            System.Windows.Documents.Run run1;
            // Latitudes is replaced by a one-element array. Both the subtitle's direction label
            // and the computed table read element 0, so every table built here uses this latitude.
            n.Latitudes = new string[] { "00:00N" };
            Panchang Pnchng = new Panchang();
            DtType DOB = new DtType();
            SetClass Setz = new SetClass();

            // The Astronomy instance is created only when none exists yet; later calls reuse it.
            if (Astronomy == null)
            {
                Astronomy = new DallaRa.Astronomy();
            }

            TmType árttTm = new TmType();

            // The previous global index is kept in ayaSwt and the fixed value 7 is in force for
            // all calculation below. It is restored only at the very end, after the table has been
            // added to Page.
            byte ayaSwt = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            // The loop body runs exactly once, with gidx = 0.
            for (int gidx = 0; gidx < 1; gidx++)
            {

                // Chart type 0 gets the first title string and every other chart type gets the
                // second. Both are shown in Fonts.TextFamily08.
                if (ChartType == 0)
                {
                    strFormat = "Ascendent Table- Based on Sidereal Time";
                }
                else
                {
                    strFormat = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                }

                // The title rows 0 and 1 keep the default star height, so they share leftover
                // space with the band rows added later.
                gridCanvas.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                j++;
                gridCanvas.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                j++;

                tBlck = new System.Windows.Controls.TextBlock();
                tBlck.FontSize = TitleFontSize;
                tBlck.FontFamily = Fonts.TextFamily08;
                tBlck.FontWeight = System.Windows.FontWeights.Bold;
                tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                System.Windows.Controls.Grid.SetRow(tBlck, j - 1);
                System.Windows.Controls.Grid.SetRowSpan(tBlck, 2);
                System.Windows.Controls.Grid.SetColumn(tBlck, 0);
                System.Windows.Controls.Grid.SetColumnSpan(tBlck, 9);
                tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                tBlck.Text = strFormat;

                gridCanvas.Children.Add(tBlck);

                // Rows 2 and 3 are the two fixed-height rows, and the subtitle text block spans
                // both of them.
                gridCanvas.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                j++;
                gridCanvas.RowDefinitions[j].Height = new System.Windows.GridLength(16 * ScaleY);

                gridCanvas.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                j++;
                gridCanvas.RowDefinitions[j].Height = new System.Windows.GridLength(16 * ScaleY);

                tBlck = new System.Windows.Controls.TextBlock();
                tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                System.Windows.Controls.Grid.SetRow(tBlck, j - 1);
                System.Windows.Controls.Grid.SetRowSpan(tBlck, 2);
                System.Windows.Controls.Grid.SetColumn(tBlck, 0);
                System.Windows.Controls.Grid.SetColumnSpan(tBlck, 9);
                tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                run1 = new System.Windows.Documents.Run();
                // Only segment 7 of the expanded lBirthDetails template is used, as the subtitle's
                // leading label.
                run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7];

                run1.FontFamily = Fonts.TextFamily11;
                run1.FontSize = TitleFontSize2;
                run1.FontWeight = System.Windows.FontWeights.Bold;
                tBlck.Inlines.Add(run1);

                run1 = new System.Windows.Documents.Run();
                // The numeric part is a literal and is not derived from Latitudes[0]. Only the
                // direction label further on follows the latitude.
                run1.Text = " 00:00 ";

                run1.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0)
                {
                    run1.FontSize = TitleFontSize2;
                }
                else
                {
                    // Non-zero chart types show this run 4 points smaller. TitleFontSize2 must
                    // therefore be above 4, because WPF rejects font sizes that are not positive.
                    run1.FontSize = TitleFontSize2 - 4;
                }
                run1.FontWeight = System.Windows.FontWeights.Bold;
                tBlck.Inlines.Add(run1);

                run1 = new System.Windows.Documents.Run();
                // The direction label comes from the latitude this table is computed for.
                Setz.Latitude.StrToLatLongType(Latitudes[0]);
                // The index into the expanded DirectionLabelsFullNm segments is the int value that
                // DirectionLbl returns for the parsed latitude's direction.
                run1.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(int)GlobalFunction.DirectionLbl(Setz.Latitude.Direction)];

                run1.FontFamily = Fonts.TextFamily11;
                run1.FontSize = TitleFontSize2;
                run1.FontWeight = System.Windows.FontWeights.Bold;
                tBlck.Inlines.Add(run1);

                gridCanvas.Children.Add(tBlck);

                // A thin rule across all nine columns at the bottom of row 3 separates the
                // subtitle from the first band.
                System.Windows.Controls.Border bOne = new System.Windows.Controls.Border();
                bOne.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                bOne.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                bOne.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bOne.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                bOne.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                System.Windows.Controls.Grid.SetRow(bOne, j);
                System.Windows.Controls.Grid.SetColumn(bOne, 0);
                System.Windows.Controls.Grid.SetColumnSpan(bOne, 9);
                gridCanvas.Children.Add(bOne);

                // These three segments form the header row for non-zero chart types. They are
                // drawn in Fonts.TextFamily06 and separated by " : ".
                string[] StrSg = { "jk", "d", "fo" };

                // 24 rows are added in one go: 3 bands x 8 rows (time row, header row, six value
                // rows). They occupy rows 4 to 27 and keep the default star height, so they share
                // the space left after the two fixed 16 * ScaleY rows.
                for (int l = 0; l < 24; l++)
                {
                    gridCanvas.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                }

                // j moves from 3 to 4, the first row of the first band. itSwtch holds the current
                // band's first row, so that each of the eight columns can restart there and the
                // vertical rules know where to begin.
                j++;
                itSwtch = j;
                tBlck = new System.Windows.Controls.TextBlock();

                tBlck.FontSize = SmallFontSize2;
                tBlck.FontFamily = Fonts.TextFamily06;
                tBlck.FontWeight = System.Windows.FontWeights.Bold;
                tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                System.Windows.Controls.Grid.SetRow(tBlck, j);
                System.Windows.Controls.Grid.SetColumn(tBlck, 0);
                tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                // Element 1 of the expanded PanchHMS segments labels column 0 of row 4 only. The
                // time rows of the second and third bands get no label in column 0.
                tBlck.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1];
                gridCanvas.Children.Add(tBlck);

                // A new SetClass replaces the earlier one, which served only to parse the latitude
                // for the direction label.
                Setz = new SetClass();

                Setz.DOB.StrToDtType("01/01/2001");
                Setz.TOB.StrToTmType("00:00:00");
                Setz.Latitude.StrToLatLongType("00:00N");
                Setz.Longitude.StrToLatLongType("82:30E");

                Setz.Zone.StrToLatLongType("82:30E");
                Setz.City = "Delhi";
                Setz.Country = "India";
                Setz.TCor = 0.0;

                // The latitude is overwritten from Latitudes[0], so the value of the Latitudes
                // field is the one that counts, not the literal three lines up.
                Setz.Latitude.StrToLatLongType(Latitudes[0]);
                // ActiveSet is cleared and then set to Setz before SetAstroData and the report
                // call run. Unlike OptAyanamsaIndex, it is not restored and still refers to Setz
                // after this method returns.
                GlobalFunction.ActiveSet = null;
                GlobalFunction.ActiveSet = Setz;

                Astronomy.SetAstroData();

                // DOB gets the same date as Setz.DOB through a round trip via its string form.
                DOB.StrToDtType(Setz.DOB.DateToStr());
                double[] newTT = null;
                double[] newPanch = null;

                Pnchng.CallAscTableReportForPrint(DOB, out newTT, out newPanch);

                // kaja counts values consumed. newPanch is read at every value cell, 3 * 8 * 6 =
                // 144 times in all, so it needs at least 144 entries. newTT is read only when kaja
                // is at a column start (0, 6, 12, and so on up to 138), so it needs at least 139
                // entries.
                int kaja = 0;
                // iidx selects the band, 0 to 2, and pnchCnt selects the grid column, 1 to 8.
                // Column 0 is reserved for labels.
                for (int iidx = 0; iidx < 3; iidx++)
                {
                    for (pnchCnt = 1; pnchCnt < 9; pnchCnt++)
                    {
                        // intx holds the column number for placing cells and rules and for the
                        // checks for the first and last column.
                        intx = pnchCnt;

                        tBlck = new System.Windows.Controls.TextBlock();
                        tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                        System.Windows.Controls.Grid.SetRow(tBlck, j);
                        System.Windows.Controls.Grid.SetColumn(tBlck, intx);
                        tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                        tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                        // The time string is parsed into árttTm and only its Hour is displayed,
                        // followed by TimeUnitLabels[0] in the smaller font.
                        sPanch = calcHelper.FormatMinuteSecondRounded(newTT[kaja]);
                        árttTm.StrToTmType(sPanch);

                        run1 = new System.Windows.Documents.Run(árttTm.Hour.ToString() + " ");

                        run1.FontSize = CellFontSize;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily25;

                        tBlck.Inlines.Add(run1);

                        run1 = new System.Windows.Documents.Run();
                        run1.Text = TimeUnitLabels[0];

                        run1.FontSize = SmallFontSize2;
                        run1.FontWeight = System.Windows.FontWeights.Bold;
                        run1.FontFamily = Fonts.TextFamily05;
                        tBlck.Inlines.Add(run1);

                        gridCanvas.Children.Add(tBlck);

                        // These top and bottom rules span all nine columns of the time row. The
                        // same pair is added once for each of the eight columns, so identical
                        // rules overlap.
                        bOne = new System.Windows.Controls.Border();
                        bOne.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        bOne.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        bOne.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bOne.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        bOne.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        System.Windows.Controls.Grid.SetRow(bOne, j);
                        System.Windows.Controls.Grid.SetColumn(bOne, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(bOne, 9);
                        gridCanvas.Children.Add(bOne);

                        bOne = new System.Windows.Controls.Border();
                        bOne.BorderThickness = new System.Windows.Thickness(0, 0.25, 0, 0);
                        bOne.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
                        bOne.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bOne.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                        bOne.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        System.Windows.Controls.Grid.SetRow(bOne, j);
                        System.Windows.Controls.Grid.SetColumn(bOne, 0);
                        System.Windows.Controls.Grid.SetColumnSpan(bOne, 9);
                        gridCanvas.Children.Add(bOne);

                        // j now points at the header row, one below the time row.
                        j++;

                        // Chart type 0 header: the superscript runs are half of CellFontSize, for
                        // example 5.5 when CellFontSize is 11, and the separators stay centred on
                        // the baseline.
                        if (ChartType == 0)
                        {
                            tBlck = new System.Windows.Controls.TextBlock();
                            tBlck.FontSize = CellFontSize;
                            tBlck.FontFamily = Fonts.TextFamily25;
                            tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                            System.Windows.Controls.Grid.SetRow(tBlck, j);
                            System.Windows.Controls.Grid.SetColumn(tBlck, pnchCnt);
                            tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            run1 = new System.Windows.Documents.Run("s  :  ");
                            run1.BaselineAlignment = System.Windows.BaselineAlignment.Center;

                            run1.FontSize = CellFontSize;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily25;
                            tBlck.Inlines.Add(run1);

                            run1 = new System.Windows.Documents.Run("o");
                            run1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;

                            run1.FontSize = CellFontSize * 0.5;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily25;
                            tBlck.Inlines.Add(run1);

                            run1 = new System.Windows.Documents.Run("  :  ");
                            run1.BaselineAlignment = System.Windows.BaselineAlignment.Center;

                            run1.FontSize = CellFontSize;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily25;
                            tBlck.Inlines.Add(run1);

                            run1 = new System.Windows.Documents.Run("'");
                            run1.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;

                            run1.FontSize = CellFontSize * 0.5;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily25;
                            tBlck.Inlines.Add(run1);

                            gridCanvas.Children.Add(tBlck);
                        }
                        else
                        {

                            // Other chart types use the StrSg segments, at SmallFontSize2 - 1 for
                            // the segments and CellFontSize - 1 for the separators. Both sizes
                            // must stay positive.
                            tBlck = new System.Windows.Controls.TextBlock();
                            tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);

                            System.Windows.Controls.Grid.SetRow(tBlck, j);
                            System.Windows.Controls.Grid.SetColumn(tBlck, pnchCnt);
                            tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            run1 = new System.Windows.Documents.Run();
                            run1.Text = StrSg[0];
                            run1.FontSize = SmallFontSize2 - 1;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily06;
                            tBlck.Inlines.Add(run1);

                            run1 = new System.Windows.Documents.Run(" : ");
                            run1.FontSize = CellFontSize - 1;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily25;
                            tBlck.Inlines.Add(run1);

                            run1 = new System.Windows.Documents.Run();
                            run1.Text = StrSg[1];
                            run1.FontSize = SmallFontSize2 - 1;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily06;
                            tBlck.Inlines.Add(run1);

                            run1 = new System.Windows.Documents.Run(" : ");
                            run1.FontSize = CellFontSize - 1;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily25;
                            tBlck.Inlines.Add(run1);

                            run1 = new System.Windows.Documents.Run();
                            run1.Text = StrSg[2];
                            run1.FontSize = SmallFontSize2 - 1;
                            run1.FontWeight = System.Windows.FontWeights.Bold;
                            run1.FontFamily = Fonts.TextFamily06;
                            tBlck.Inlines.Add(run1);

                            gridCanvas.Children.Add(tBlck);
                        }

                        // j advances before each value, so the six values fill rows itSwtch + 2 to
                        // itSwtch + 7. For the first band that is rows 6 to 11.
                        for (ishd = 0; ishd < 6; ishd++)
                        {
                            j++;
                            // Minute labels are written only while column 1 is being filled, so
                            // each band gets exactly one set in column 0.
                            if (intx == 1)
                            {

                                tBlck = new System.Windows.Controls.TextBlock();
                                tBlck.FontSize = CellFontSize;
                                tBlck.FontFamily = Fonts.TextFamily25;
                                tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);

                                System.Windows.Controls.Grid.SetRow(tBlck, j);
                                System.Windows.Controls.Grid.SetColumn(tBlck, 0);
                                tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                                tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                                // ishd * 10 formatted with two digits gives "00", "10", "20",
                                // "30", "40" and "50" for ishd 0 to 5.
                                tBlck.Text = string.Format("{0:D2}", ishd * 10);

                                gridCanvas.Children.Add(tBlck);
                            }

                            // kaja is read and then incremented, so values run consecutively down
                            // each column and across the columns. Column c of band b reads
                            // newPanch[(b * 8 + c - 1) * 6 + ishd]; for example, band 1, column 3,
                            // ishd 2 reads index (8 + 2) * 6 + 2 = 62.
                            sPanch = calcHelper.FormatZodiacPosition(newPanch[kaja]);
                            kaja++;

                            tBlck = new System.Windows.Controls.TextBlock();
                            tBlck.FontSize = CellFontSize;
                            tBlck.FontFamily = Fonts.TextFamily25;
                            tBlck.Foreground = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);

                            System.Windows.Controls.Grid.SetRow(tBlck, j);
                            System.Windows.Controls.Grid.SetColumn(tBlck, intx);
                            tBlck.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                            tBlck.VerticalAlignment = System.Windows.VerticalAlignment.Center;

                            tBlck.Text = sPanch;

                            gridCanvas.Children.Add(tBlck);
                        }

                        // The right-hand rule of column 0 is added once per band, while column 1
                        // is filled. It spans j - itSwtch + 1 = 8 rows, from the time row to the
                        // last value row.
                        if (intx == 1)
                        {

                            bOne = new System.Windows.Controls.Border();
                            bOne.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                            bOne.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            bOne.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            bOne.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                            System.Windows.Controls.Grid.SetRow(bOne, itSwtch);
                            System.Windows.Controls.Grid.SetColumn(bOne, 0);
                            System.Windows.Controls.Grid.SetRowSpan(bOne, j - itSwtch + 1);
                            gridCanvas.Children.Add(bOne);
                        }
                        // Every time column gets its own right-hand rule over the same eight rows,
                        // which gives the vertical lines between columns.
                        bOne = new System.Windows.Controls.Border();
                        bOne.BorderThickness = new System.Windows.Thickness(0.25, 0, 0, 0);
                        bOne.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        bOne.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        bOne.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                        System.Windows.Controls.Grid.SetRow(bOne, itSwtch);
                        System.Windows.Controls.Grid.SetColumn(bOne, intx);
                        System.Windows.Controls.Grid.SetRowSpan(bOne, j - itSwtch + 1);
                        gridCanvas.Children.Add(bOne);

                        // For columns 1 to 7, j returns to the band's first row so the next column
                        // fills the same eight rows. After column 8, j stays at the band's last
                        // row (11, 19 or 27), and the j++ below moves it to the next band's first
                        // row (12, 20 or 28).
                        if (intx < (9 - 1))
                        {
                            j = itSwtch;
                        }
                    }

                    j++;
                    itSwtch = j;
                }
            }
            // The heavier 0.5 rules frame the table. This one runs along the top of row 2, above
            // the subtitle.
            System.Windows.Controls.Border bTwo = new System.Windows.Controls.Border();
            bTwo.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0);
            bTwo.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bTwo.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bTwo.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bTwo.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            System.Windows.Controls.Grid.SetRow(bTwo, 2);
            System.Windows.Controls.Grid.SetColumn(bTwo, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bTwo, 9);
            gridCanvas.Children.Add(bTwo);

            bTwo = new System.Windows.Controls.Border();
            bTwo.BorderThickness = new System.Windows.Thickness(0, 0.5, 0, 0.5);
            bTwo.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            bTwo.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            bTwo.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            bTwo.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            System.Windows.Controls.Grid.SetRow(bTwo, j + 1);
            System.Windows.Controls.Grid.SetColumn(bTwo, 0);
            System.Windows.Controls.Grid.SetColumnSpan(bTwo, 9);
            gridCanvas.Children.Add(bTwo);

            // Without BordersEnabled the sides are drawn as separate rules. With BordersEnabled, bMirror draws a full
            // rounded border instead.
            if (!BordersEnabled)
            {
                bTwo = new System.Windows.Controls.Border();
                bTwo.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                bTwo.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bTwo.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                bTwo.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bTwo, 2);
                System.Windows.Controls.Grid.SetColumn(bTwo, 0);
                System.Windows.Controls.Grid.SetRowSpan(bTwo, j + 1);
                gridCanvas.Children.Add(bTwo);

                bTwo = new System.Windows.Controls.Border();
                bTwo.BorderThickness = new System.Windows.Thickness(0.5, 0, 0.5, 0);
                bTwo.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bTwo.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                bTwo.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                System.Windows.Controls.Grid.SetRow(bTwo, 2);
                System.Windows.Controls.Grid.SetColumn(bTwo, 14);
                System.Windows.Controls.Grid.SetRowSpan(bTwo, j + 1);
                gridCanvas.Children.Add(bTwo);
            }
            // bMirror always wraps the grid. Without BordersEnabled its BorderThickness stays at
            // the default of zero, so it draws nothing.
            System.Windows.Controls.Border bMirror = new System.Windows.Controls.Border();

            if (BordersEnabled)
            {
                bMirror.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
                bMirror.BorderBrush = new System.Windows.Media.SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bMirror.CornerRadius = new System.Windows.CornerRadius(BorderRadius);
            }

            int intRowMargin = 9;
            // After three bands the final j is 28, so j + 1 passes 29. The other row numbers given
            // to these helpers are fixed literals that are not derived from j, so a change to the
            // band count or band height means updating them together.
            AddVerticalRules(ref gridCanvas, 4, j + 1, intRowMargin);

            AddRowRules(ref gridCanvas, new int[] { 1, 2, 3 }, intRowMargin + 1, 3);

            AddRangeRowRules(ref gridCanvas, 5, intRowMargin + 1, j);

            AddVerticalRulesAt(ref gridCanvas, 3, new int[] { 17, 20, 23 }, 1);

            // Nesting order from the outside in: g0, the Viewbox, bMirror, then gridCanvas.
            bMirror.Child = gridCanvas;
            vb.Child = bMirror;
            g0.Children.Add(vb);

            // Each call adds one more g0 to Page, and nothing here removes children added earlier.
            Page.Children.Add(g0);

            // Putting the saved index back is the last step, so every calculation from the forced
            // value onward has run with 7.
            GlobalFunction.OptAyanamsaIndex = ayaSwt;

        }
    }
}

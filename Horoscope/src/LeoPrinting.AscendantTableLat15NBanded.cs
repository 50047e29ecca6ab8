/*
 * Builds one printed page that holds an ascendant table for a single latitude, 15:00N, as a WPF
 * grid added to the shared Page. BuildPrintLayout7 sizes fonts from the page scale and writes a
 * title and a note line. It then fills three banded blocks of eight columns, each column headed by
 * an hour figure and listing six values, read in order from the two arrays that
 * Panchang.CallAscTableReportForPrint returns. Before that call it puts a fixed SetClass into
 * GlobalFunction.ActiveSet, refreshes Astronomy and temporarily overrides
 * GlobalFunction.OptAyanamsaIndex, restoring the saved index as its last step. ChartType chooses
 * between two sets of strings, glyphs and font sizes.
 */
using System.Linq;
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
        /// Takes the page area in unscaled units. left and top pass through ScaleHorizontal and
        /// ScaleVertical for the outer margin, right and bottom go into the margin as given, and
        /// width and height are multiplied by WidthScale and HeightScale to size both grids.
        /// </summary>
        private void BuildPrintLayout7(double left, double right, double top, double bottom, double width, double height)
        {
            double vLeft = left;
            double vRight = right;
            double vBottom = bottom;

            // StartPage and ComputeScale run before any Scale value is read below, so their order
            // ahead of the layout code matters.
            StartPage();
            BaseOffset = 0;
            ComputeScale(width, height);

            #region << Page Layout >>

            double sLeft = ScaleHorizontal(vLeft);
            double sTop = ScaleVertical(top);

            // Fonts scale by the smaller of the two axis factors, so text fits in both directions;
            // for example ScaleX 1.2 and ScaleY 0.9 give 0.9.
            double prinfrmwidth = ScaleX;
            if (ScaleX > ScaleY) prinfrmwidth = ScaleY;

            // ChartType 0 and 11 share one size set; every other type gets larger small text and
            // smaller cell text. The (int) casts truncate, so a base sum of 13 at factor 0.9 gives
            // 11.7, which becomes 11.
            if (ChartType == 0 || ChartType == 11)
            {
                SmallFontSize2 = (int)((BaseSize + 3 + Padding) * prinfrmwidth);
                TitleFontSize = (int)((HeaderBaseSize + 2 + Padding) * prinfrmwidth);
                TitleFontSize2 = (int)((BaseSize + 1 + Padding) * prinfrmwidth);
                CellFontSize = (int)((BaseSize + 3 + Padding) * prinfrmwidth);
            }
            else
            {
                SmallFontSize2 = (int)((BaseSize + 5 + Padding) * prinfrmwidth);
                TitleFontSize = (int)((HeaderBaseSize + 2 + Padding) * prinfrmwidth);
                TitleFontSize2 = (int)((TextBaseSize + 1 + Padding) * prinfrmwidth);
                CellFontSize = (int)((BaseSize + 1 + Padding) * prinfrmwidth);
            }

            CalculationHelpers calcHelper = new CalculationHelpers();

            // Nine columns: a 40-unit label column, then eight 75-unit value columns, all
            // multiplied by ScaleX. lintyp below holds the same count of nine for full-width
            // spans.
            Grid vbTable = new Grid();
            vbTable.Width = width * WidthScale; vbTable.Height = height * HeightScale;

            ColumnDefinition cln0 = new ColumnDefinition(); cln0.Width = new GridLength(40 * ScaleX); vbTable.ColumnDefinitions.Add(cln0);
            ColumnDefinition cln1 = new ColumnDefinition(); cln1.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln1);
            ColumnDefinition cln2 = new ColumnDefinition(); cln2.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln2);
            ColumnDefinition cln3 = new ColumnDefinition(); cln3.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln3);
            ColumnDefinition cln4 = new ColumnDefinition(); cln4.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln4);
            ColumnDefinition cln5 = new ColumnDefinition(); cln5.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln5);
            ColumnDefinition cln6 = new ColumnDefinition(); cln6.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln6);
            ColumnDefinition cln7 = new ColumnDefinition(); cln7.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln7);
            ColumnDefinition cln8 = new ColumnDefinition(); cln8.Width = new GridLength(75 * ScaleX); vbTable.ColumnDefinitions.Add(cln8);


            TextBlock tbTable;
            // rowtracker is the index of the row currently being filled. It starts at -1 so the
            // first increment lands on row 0, and every Grid.SetRow below reads it.
            int rowtracker = -1;
            Grid grdlay = new Grid();
            grdlay.RowDefinitions.Add(new RowDefinition());
            grdlay.ColumnDefinitions.Add(new ColumnDefinition());

            // With Stretch.Fill the Viewbox stretches the bordered table to the cell of grdlay on
            // each axis separately, so the aspect ratio can change.
            Viewbox fntvBox = new Viewbox();
            grdlay.Margin = new Thickness(sLeft, sTop, vRight, vBottom);
            grdlay.Width = width * WidthScale; grdlay.Height = height * HeightScale;
            grdlay.HorizontalAlignment = HorizontalAlignment.Stretch;

            Grid.SetRow(fntvBox, 0); Grid.SetColumn(fntvBox, 0);
            fntvBox.HorizontalAlignment = HorizontalAlignment.Left;
            fntvBox.Stretch = System.Windows.Media.Stretch.Fill;

            // Latitudes, brthres, planm and plprnm each hold exactly one entry, one for each pass
            // of the loop over i. Adding a latitude means lengthening all four arrays and the loop
            // bound together.
            Latitudes = new string[] { "15:00N" };
            string brthhrmin, brdsub;
            string[] plprnm, planm, brthres;


            int collnk = 0;

            #endregion

            brthhrmin = ""; brdsub = "";

            brthres = new string[] { "15:00" };

            planm = new string[] { "" }; plprnm = new string[] { "" };


            // lintyp is the column span used by titles and horizontal rules, equal to the nine
            // columns defined above.
            int lintyp = 9;

            string headinglbl;
            // Only ChartType 0 gets the first heading and place list; every other type, including
            // 11, gets the alternate strings, drawn in the same fonts.
            if (ChartType == 0)
            {
                headinglbl = "Ascendent Table- Based on Sidereal Time";
                planm = new string[] { "(Nellore 14:27, Hubali 15:20, Goa 15:21)" };
                plprnm = new string[] { "" };
            }
            else
            {
                headinglbl = "yXu lkj.kh& lkEikfrd dky ds vkÄkj ij";
                planm = new string[] { "¼uSYyksj 14%27] gqcyh 15%20] xksok 15%21½" };
                plprnm = new string[] { "" };
            }

            #region << Header of The Table >>

            // Two header rows, 0 and 1. The title starts at rowtracker - 1 and spans both rows and
            // all nine columns, leaving rowtracker at 1.
            vbTable.RowDefinitions.Add(new RowDefinition());
            rowtracker++;
            vbTable.RowDefinitions.Add(new RowDefinition());
            rowtracker++;
            tbTable = new TextBlock();
            tbTable.FontSize = TitleFontSize;
            tbTable.FontFamily = Fonts.TextFamily08;
            tbTable.FontWeight = FontWeights.Bold;
            tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
            Grid.SetRow(tbTable, rowtracker - 1); Grid.SetRowSpan(tbTable, 2); Grid.SetColumn(tbTable, 0); Grid.SetColumnSpan(tbTable, lintyp);
            tbTable.HorizontalAlignment = HorizontalAlignment.Center;
            tbTable.VerticalAlignment = VerticalAlignment.Center;
            tbTable.Text = headinglbl;
            vbTable.Children.Add(tbTable);

            #endregion

            int lnLk = 0;

            #region << Data Group >>

            Panchang pan = new Panchang(); DtType dt = new DtType(); SetClass stmpt = new SetClass();
            if (Astronomy == null) Astronomy = new Astronomy();
            TmType ltm = new TmType();
            // The current ayanamsa index is saved and replaced so that SetAstroData and
            // CallAscTableReportForPrint run under the override. It is restored at the end of the
            // method so later reports see the saved setting.
            byte ayan = GlobalFunction.OptAyanamsaIndex;
            GlobalFunction.OptAyanamsaIndex = 7;
            // A single pass, since i indexes the one-entry arrays set up above.
            for (int i = 0; i < 1; i++)
            {
                #region << Note >>
                // The note uses rows 2 and 3 at a fixed 16 * ScaleY each. Rows added without a
                // height are star-sized by default, so they share what is left of the grid height.
                vbTable.RowDefinitions.Add(new RowDefinition());
                rowtracker++;
                vbTable.RowDefinitions.Last().Height = new System.Windows.GridLength(16 * ScaleY);
                vbTable.RowDefinitions.Add(new RowDefinition());
                rowtracker++;
                vbTable.RowDefinitions.Last().Height = new System.Windows.GridLength(16 * ScaleY);
                tbTable = new TextBlock();
                tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tbTable, rowtracker - 1); Grid.SetRowSpan(tbTable, 2); Grid.SetColumn(tbTable, 0); Grid.SetColumnSpan(tbTable, lintyp);
                tbTable.HorizontalAlignment = HorizontalAlignment.Center;
                tbTable.VerticalAlignment = VerticalAlignment.Center;

                // The note line is built from runs: segment 7 of the expanded lBirthDetails
                // template, then the time from brthres, then the direction label, then the
                // optional plprnm and planm parts.
                Run runTable = new Run(); runTable.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("lBirthDetails"), ref LanguageResources)[7]; runTable.FontFamily = Fonts.TextFamily11; runTable.FontSize = TitleFontSize2; runTable.FontWeight = FontWeights.Bold;
                tbTable.Inlines.Add(runTable);

                // The time uses TextFamily25 and drops 4 points outside ChartType 0 and 11.
                runTable = new Run(); runTable.Text = string.Format(@" {0} ", brthres[i]); runTable.FontFamily = Fonts.TextFamily25;
                if (ChartType == 0 || ChartType == 11) runTable.FontSize = TitleFontSize2;
                else runTable.FontSize = TitleFontSize2 - 4;
                runTable.FontWeight = FontWeights.Bold;
                tbTable.Inlines.Add(runTable);

                // The direction label comes from the latitude this table is computed for.
                stmpt.Latitude.StrToLatLongType(Latitudes[i]);
                // GlobalFunction.DirectionLbl maps the parsed latitude direction to a value that,
                // cast to byte, picks the segment of DirectionLabelsFullNm to show.
                runTable = new Run(); runTable.Text = GlobalState.ExpandTemplateSegments(LanguageResources.GetString("DirectionLabelsFullNm"), ref LanguageResources)[(byte)GlobalFunction.DirectionLbl(stmpt.Latitude.Direction)]; runTable.FontFamily = Fonts.TextFamily11; runTable.FontSize = TitleFontSize2; runTable.FontWeight = FontWeights.Bold;
                tbTable.Inlines.Add(runTable);

                // Empty entries add no run; plprnm is empty in both branches above, so only planm
                // adds text here.
                if (plprnm[i] != "")
                {
                    runTable = new Run(); runTable.Text = string.Format("{0} {1}", SeparatorText, plprnm[i]); runTable.FontFamily = Fonts.TextFamily11; runTable.FontSize = TitleFontSize2; runTable.FontWeight = FontWeights.Bold;
                    tbTable.Inlines.Add(runTable);
                }

                if (planm[i] != "")
                {
                    runTable = new Run(); runTable.Text = string.Format(" {0}", planm[i]); runTable.FontFamily = Fonts.TextFamily11;
                    if (ChartType == 0 || ChartType == 11) runTable.FontSize = SmallFontSize2 - 1;
                    else runTable.FontSize = SmallFontSize2 + 1;
                    tbTable.Inlines.Add(runTable);
                }


                vbTable.Children.Add(tbTable);
                #endregion

                Border applyBorder;
                applyBorder = new Border();
                // A thin rule along the bottom of row 3 separates the note from the table body.
                applyBorder.BorderThickness = new Thickness(0, .25, 0, 0); applyBorder.CornerRadius = new CornerRadius(BorderRadius); applyBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                applyBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                applyBorder.VerticalAlignment = VerticalAlignment.Bottom;
                Grid.SetRow(applyBorder, rowtracker); Grid.SetColumn(applyBorder, 0); Grid.SetColumnSpan(applyBorder, lintyp);
                vbTable.Children.Add(applyBorder);

                #region << Amayughni Table >>
                // placeName supplies the three subheader segments shown in each column when
                // ChartType is not 0.
                string[] placeName = { "jk", "d", "fo" };
                // Twenty-four rows make three bands of eight: an hour row, a subheader row and six
                // value rows. They are rows 4 to 27.
                for (int lr = 0; lr < 24; lr++) vbTable.RowDefinitions.Add(new RowDefinition());

                // rowtracker moves to 4. lnLk records the first row of the current band so each
                // column can return to it.
                rowtracker++;
                lnLk = rowtracker;
                tbTable = new TextBlock();
                tbTable.FontSize = SmallFontSize2;
                tbTable.FontFamily = Fonts.TextFamily06;
                tbTable.FontWeight = FontWeights.Bold;
                tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                Grid.SetRow(tbTable, rowtracker); Grid.SetColumn(tbTable, 0);
                tbTable.HorizontalAlignment = HorizontalAlignment.Center;
                tbTable.VerticalAlignment = VerticalAlignment.Center;
                // Segment 1 of the expanded PanchHMS template labels column 0 in the top row of
                // the first band only; it is placed once, before the band loop.
                tbTable.Text = string.Format("{0}", GlobalState.ExpandTemplateSegments(LanguageResources.GetString("PanchHMS"), ref LanguageResources)[1]);
                vbTable.Children.Add(tbTable);


                // A fresh SetClass replaces the one used only to parse the direction for the note.
                stmpt = new SetClass();

                #region << Emty Structle >>

                // Fixed chart inputs. Latitude is set twice, and the second assignment from
                // Latitudes[i] is the one that remains.
                stmpt.DOB.StrToDtType("01/01/2001");
                stmpt.TOB.StrToTmType("00:00:00");
                stmpt.Latitude.StrToLatLongType("00:00N");
                stmpt.Longitude.StrToLatLongType("82:30E");
                stmpt.Zone.StrToLatLongType("82:30E");
                stmpt.City = "Delhi";
                stmpt.Country = "India";
                stmpt.TCor = 00.0000000000;
                stmpt.Latitude.StrToLatLongType(Latitudes[i]);
                // ActiveSet is cleared and then given this fixed set before SetAstroData, so the
                // astro data is built from these values rather than the chart that was active
                // before.
                GlobalFunction.ActiveSet = null; GlobalFunction.ActiveSet = stmpt; Astronomy.SetAstroData();
                #endregion
                // dt receives the same date as DOB through a string round trip.
                dt.StrToDtType(stmpt.DOB.DateToStr());
                double[] aryTom = null, aryTal = null;
                pan.CallAscTableReportForPrint(dt, out aryTom, out aryTal);
                // ssk is shared by all bands and columns and advances once per value cell, so 3 ×
                // 8 × 6 = 144 entries of aryTal are read. aryTom is read with the same index at
                // the start of each column, at positions 0, 6, 12, ... 138.
                int ssk = 0;
                // pLst counts the three bands and by counts the value columns 1 to 8, copied into
                // collnk for placement.
                for (int pLst = 0; pLst < 3; pLst++)
                {
                    for (int by = 1; by < 9; by++)
                    {
                        collnk = by;

                        tbTable = new TextBlock();
                        tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                        Grid.SetRow(tbTable, rowtracker); Grid.SetColumn(tbTable, collnk);
                        tbTable.HorizontalAlignment = HorizontalAlignment.Center;
                        tbTable.VerticalAlignment = VerticalAlignment.Center;

                        // The hour cell formats aryTom[ssk] as a rounded string and parses it into
                        // ltm; only ltm.Hour is shown, followed by TimeUnitLabels[0].
                        brthhrmin = calcHelper.FormatMinuteSecondRounded(aryTom[ssk]);
                        ltm.StrToTmType(brthhrmin);

                        runTable = new Run(string.Format("{0} ", ltm.Hour));
                        runTable.FontSize = CellFontSize; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily25;
                        tbTable.Inlines.Add(runTable);

                        runTable = new Run(); runTable.Text = TimeUnitLabels[0];
                        runTable.FontSize = SmallFontSize2; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily05;
                        tbTable.Inlines.Add(runTable);

                        vbTable.Children.Add(tbTable);

                        // Top and bottom rules across all nine columns are added on the hour row
                        // for each column, so eight overlapping pairs are drawn per band.
                        applyBorder = new Border();
                        applyBorder.BorderThickness = new Thickness(0, .25, 0, 0); applyBorder.CornerRadius = new CornerRadius(BorderRadius); applyBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        applyBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        applyBorder.VerticalAlignment = VerticalAlignment.Top;
                        Grid.SetRow(applyBorder, rowtracker); Grid.SetColumn(applyBorder, 0); Grid.SetColumnSpan(applyBorder, lintyp);
                        vbTable.Children.Add(applyBorder);
                        applyBorder = new Border();
                        applyBorder.BorderThickness = new Thickness(0, .25, 0, 0); applyBorder.CornerRadius = new CornerRadius(BorderRadius); applyBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        applyBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
                        applyBorder.VerticalAlignment = VerticalAlignment.Bottom;
                        Grid.SetRow(applyBorder, rowtracker); Grid.SetColumn(applyBorder, 0); Grid.SetColumnSpan(applyBorder, lintyp);
                        vbTable.Children.Add(applyBorder);

                        // Moves to the band's subheader row.
                        rowtracker++;


                        // ChartType 0 writes a separator pattern with the "o" and "'" marks as
                        // half-size superscripts. Other types write the three placeName segments
                        // in TextFamily06.
                        if (ChartType == 0)
                        {
                            tbTable = new TextBlock();
                            tbTable.FontSize = CellFontSize;
                            tbTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tbTable, rowtracker); Grid.SetColumn(tbTable, collnk);
                            tbTable.HorizontalAlignment = HorizontalAlignment.Center;
                            tbTable.VerticalAlignment = VerticalAlignment.Center;

                            runTable = new Run("s  :  ");
                            runTable.BaselineAlignment = BaselineAlignment.Center;
                            runTable.FontSize = CellFontSize; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Inlines.Add(runTable);
                            runTable = new Run("o");
                            runTable.BaselineAlignment = BaselineAlignment.Superscript;
                            runTable.FontSize = CellFontSize * .5; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Inlines.Add(runTable);
                            runTable = new Run("  :  ");
                            runTable.BaselineAlignment = BaselineAlignment.Center;
                            runTable.FontSize = CellFontSize; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Inlines.Add(runTable);
                            runTable = new Run("'");
                            runTable.BaselineAlignment = BaselineAlignment.Superscript;
                            runTable.FontSize = CellFontSize * .5; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Inlines.Add(runTable);

                            vbTable.Children.Add(tbTable);
                            
                        }
                        else
                        {
                            tbTable = new TextBlock();
                            tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor03);
                            Grid.SetRow(tbTable, rowtracker); Grid.SetColumn(tbTable, collnk);
                            tbTable.HorizontalAlignment = HorizontalAlignment.Center;
                            tbTable.VerticalAlignment = VerticalAlignment.Center;

                            runTable = new Run(); runTable.Text = placeName[0];
                            runTable.FontSize = SmallFontSize2 - 1; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily06;
                            tbTable.Inlines.Add(runTable);
                            runTable = new Run(" : "); runTable.FontSize = CellFontSize - 1; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Inlines.Add(runTable);
                            runTable = new Run(); runTable.Text = placeName[1];
                            runTable.FontSize = SmallFontSize2 - 1; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily06;
                            tbTable.Inlines.Add(runTable);
                            runTable = new Run(" : "); runTable.FontSize = CellFontSize - 1; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Inlines.Add(runTable);
                            runTable = new Run(); runTable.Text = placeName[2];
                            runTable.FontSize = SmallFontSize2 - 1; runTable.FontWeight = FontWeights.Bold; runTable.FontFamily = Fonts.TextFamily06;
                            tbTable.Inlines.Add(runTable);
                            vbTable.Children.Add(tbTable);
                        }
                        // Six value rows follow. The pass for column 1 also writes minute labels
                        // in column 0 as (dL * 10).ToString("D2"); for example dL 3 gives "30",
                        // giving 00 to 50.
                        for (int dL = 0; dL < 6; dL++)
                        {
                            rowtracker++;
                            if (collnk == 1)
                            {
                                tbTable = new TextBlock();
                                tbTable.FontSize = CellFontSize; tbTable.FontFamily = Fonts.TextFamily25;
                                tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor05);
                                Grid.SetRow(tbTable, rowtracker); Grid.SetColumn(tbTable, 0);
                                tbTable.HorizontalAlignment = HorizontalAlignment.Center;
                                tbTable.VerticalAlignment = VerticalAlignment.Center;
                                tbTable.Text = (dL * 10).ToString("D2");
                                vbTable.Children.Add(tbTable);
                            }
                            // Each value is aryTal[ssk] run through FormatZodiacPosition, and ssk
                            // advances only after the read.
                            brdsub = calcHelper.FormatZodiacPosition(aryTal[ssk]); ssk++;
                            tbTable = new TextBlock();
                            tbTable.FontSize = CellFontSize; tbTable.FontFamily = Fonts.TextFamily25;
                            tbTable.Foreground = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor10);
                            Grid.SetRow(tbTable, rowtracker); Grid.SetColumn(tbTable, collnk);
                            tbTable.HorizontalAlignment = HorizontalAlignment.Center;
                            tbTable.VerticalAlignment = VerticalAlignment.Center;
                            tbTable.Text = brdsub;
                            vbTable.Children.Add(tbTable);
                        }

                        // After the six rows rowtracker is lnLk + 7, so a span of rowtracker -
                        // lnLk + 1 = 8 covers the whole band. The rule right of column 0 is drawn
                        // once, on the column 1 pass.
                        if (collnk == 1)
                        {
                            applyBorder = new Border();
                            applyBorder.BorderThickness = new Thickness(.25, 0, 0, 0); applyBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                            applyBorder.HorizontalAlignment = HorizontalAlignment.Right;
                            applyBorder.VerticalAlignment = VerticalAlignment.Stretch;
                            Grid.SetRow(applyBorder, lnLk); Grid.SetColumn(applyBorder, 0); Grid.SetRowSpan(applyBorder, rowtracker - lnLk + 1);
                            vbTable.Children.Add(applyBorder);
                        }
                        applyBorder = new Border();
                        applyBorder.BorderThickness = new Thickness(.25, 0, 0, 0); applyBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                        applyBorder.HorizontalAlignment = HorizontalAlignment.Right;
                        applyBorder.VerticalAlignment = VerticalAlignment.Stretch;
                        Grid.SetRow(applyBorder, lnLk); Grid.SetColumn(applyBorder, collnk); Grid.SetRowSpan(applyBorder, rowtracker - lnLk + 1);
                        vbTable.Children.Add(applyBorder);
                        // Columns 1 to 7 return to the band's top row. Column 8 keeps rowtracker
                        // at lnLk + 7 so the band step below starts the next band.
                        if (collnk < 8) rowtracker = lnLk;
                    }
                    // The next band starts at lnLk + 8, so bands begin at rows 4, 12 and 20, and
                    // rowtracker is 28 after the last one.
                    rowtracker++;
                    lnLk = rowtracker;
                }
                #endregion
            }
            #endregion

            Border grdBorder = new Border();
            grdBorder.BorderThickness = new Thickness(0, .5, 0, 0); grdBorder.CornerRadius = new CornerRadius(BorderRadius); grdBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            grdBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            grdBorder.VerticalAlignment = VerticalAlignment.Top;
            // A rule on top of row 2 frames the note and table from above.
            Grid.SetRow(grdBorder, 2); Grid.SetColumn(grdBorder, 0); Grid.SetColumnSpan(grdBorder, lintyp);
            vbTable.Children.Add(grdBorder);

            grdBorder = new Border();
            grdBorder.BorderThickness = new Thickness(0, .5, 0, .5); grdBorder.CornerRadius = new CornerRadius(BorderRadius); grdBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
            grdBorder.HorizontalAlignment = HorizontalAlignment.Stretch;
            grdBorder.VerticalAlignment = VerticalAlignment.Bottom;
            // rowtracker + 1 is 29, past the last row 27. WPF Grid places an out-of-range row
            // index in the last row, so this rule lies on the bottom edge of the final band.
            Grid.SetRow(grdBorder, rowtracker + 1); Grid.SetColumn(grdBorder, 0); Grid.SetColumnSpan(grdBorder, lintyp);
            vbTable.Children.Add(grdBorder);

            // Without BordersEnabled, left and right rules run from row 2 down. Grid clamps column
            // 14 to the last column, 8, and clamps the oversize row span to the rows that exist,
            // so the right rule lies on the table's right edge.
            if (!BordersEnabled)
            {
                grdBorder = new Border();
                grdBorder.BorderThickness = new Thickness(.5, 0, .5, 0); grdBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                grdBorder.HorizontalAlignment = HorizontalAlignment.Left;
                grdBorder.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(grdBorder, 2); Grid.SetColumn(grdBorder, 0); Grid.SetRowSpan(grdBorder, rowtracker + 1);
                vbTable.Children.Add(grdBorder);
                grdBorder = new Border();
                grdBorder.BorderThickness = new Thickness(.5, 0, .5, 0); grdBorder.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                grdBorder.HorizontalAlignment = HorizontalAlignment.Right;
                grdBorder.VerticalAlignment = VerticalAlignment.Stretch;
                Grid.SetRow(grdBorder, 2); Grid.SetColumn(grdBorder, 14); Grid.SetRowSpan(grdBorder, rowtracker + 1);
                vbTable.Children.Add(grdBorder);
            }

            Border bdPlan = new Border();
            // With BordersEnabled set, one rounded outer border replaces the separate left and right
            // rules drawn above.
            if (BordersEnabled)
            {
                bdPlan.BorderThickness = new Thickness(1, 1, 1, 1); bdPlan.BorderBrush = new SolidColorBrush(GlobalState.DefaultScheme.ThemeColor31);
                bdPlan.CornerRadius = new CornerRadius(BorderRadius);
            }
            // lintyp is set to 9 again before the rule helpers, which receive the grid by ref
            // together with the row and column counts computed above.
            lintyp = 9;
            AddVerticalRules(ref vbTable, 4, rowtracker + 1, lintyp);
            AddRowRules(ref vbTable, new int[] { 1, 2, 3 }, lintyp + 1, 3);
            AddRangeRowRules(ref vbTable, 5, lintyp + 1, rowtracker);
            AddVerticalRulesAt(ref vbTable, 3, new int[] { 17, 20, 23 }, 1);
            // Nesting order: the table inside the optional outer border, inside the Viewbox,
            // inside grdlay, which is added to Page.
            bdPlan.Child = vbTable;

            fntvBox.Child = bdPlan;
            grdlay.Children.Add(fntvBox);
            Page.Children.Add(grdlay);
            // Restores the ayanamsa index saved before the calculations.
            GlobalFunction.OptAyanamsaIndex = ayan;
        }
    }
}

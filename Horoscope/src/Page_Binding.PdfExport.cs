/*
 * Turns the binding-page settings into an imposed PDF: source pages are laid out in a grid on
 * sheets that each have a front and a back side, with optional marks. ComputeGridLayout reads the
 * rows tagged H or V in FrontSheetGrid and the offset boxes. From them it fills endPoints with
 * cut-mark start points for both sides, and sets CutGapX and CutGapY. ExportLayoutPdf then reads
 * endPoints, CutGapX and CutGapY together with baseCoordinates, CellWidth, CellHeight and the
 * filtered labelEntries, so it depends on ComputeGridLayout having run first. ExportBlankPdf is
 * independent and writes a run of blank pages labelled P-1, P-2 and so on.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shell;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using System.Windows.Threading;
using System.Windows.Media.Effects;

namespace Horoscope
{
    public partial class Page_Binding : UserControl
    {
        /// <summary>
        /// Gap values from the H and V rows become symmetric gap sequences, one per axis. Running
        /// sums of each sequence, starting from the offsets, give a grid of start points per side.
        /// The width and height left after offsets and gaps, divided by the cell count on each
        /// axis, become CutGapX and CutGapY.
        /// </summary>
        void ComputeGridLayout()
        {

            // ht is taken from PageWidthBox and is paired below with the horizontal offsets and V
            // gaps; wt comes from PageHeightBox and is paired with the vertical ones.
            double ht = Convert.ToDouble(PageWidthBox.Text);
            double wt = Convert.ToDouble(PageHeightBox.Text);
            if (leftOffsetBox.Text == "")
            {
                leftOffsetBox.Text = "0";
            }
            if (BleedTopBox.Text == "")
            {
                BleedTopBox.Text = "0";
            }
            if (BleedRightBox.Text == "")
            {
                BleedRightBox.Text = "0";
            }
            if (bottomOffsetBox.Text == "")
            {
                bottomOffsetBox.Text = "0";
            }
            var BR1 = Convert.ToDouble(leftOffsetBox.Text);

            var BL1 = Convert.ToDouble(BleedTopBox.Text);

            var SC11 = Convert.ToDouble(BleedRightBox.Text);

            var SC31 = Convert.ToDouble(bottomOffsetBox.Text);

            int ob=0; int ci1 = 0;
            Convert.ToInt32(aqle.SelectedItem);
            Convert.ToInt32(aqle.SelectedItem.ToString());
            double b1 = 0; double b2 = 0;
            double Sc2 = 0;
            double Y1 = 0;
            // The first pass only counts the H and V rows so SP1 and ED1 can be sized exactly;
            // rows with any other tag are ignored.
            for (int i = 0; i < FrontSheetGrid.Items.Count; i++)
            {


                DataRowView V4 = (DataRowView)FrontSheetGrid.Items[i];

                if ((V4.Row[1]).ToString() == "H")
                {
                    ob++;
                }

                else if ((V4.Row[1]).ToString() == "V")
                {
                    ci1++;
                }
            }


            double[] SP1 = new double[ob];

            double[] ED1 = new double[ci1];

            ob = 0;
            ci1 = 0;

            for (int k1 = 0; k1 < FrontSheetGrid.Items.Count; k1++)
            {
                DataRowView V21 = (DataRowView)FrontSheetGrid.Items[k1];

                // Every grid row's column 2 is overwritten with the current DetailTextBox text on
                // each call.
                V21.Row[2] = DetailTextBox.Text;

                if (DetailTextBox.Text == "")
                {

                    isInitializing = true;
                    DetailTextBox.Text = "0";
                    isInitializing = false;
                }

                if ((V21.Row[1]).ToString() == "H")
                {
                    // Column 3 of a row holds its gap value, collected in grid order per tag.
                    SP1[ob] = Convert.ToDouble(V21.Row[3]);
                    ob++;
                }

                else if ((V21.Row[1]).ToString() == "V")
                {
                    ED1[ci1] = Convert.ToDouble(V21.Row[3]);
                    ci1++;
                }
            }

            // Gap sequences are built only for counts 1 to 3, with the first row's gap in the
            // middle and later rows' gaps nested around it. Two V rows with gaps [10, 4] give CCC1
            // = [4, 10, 4].
            double[] CCC2 = null;
            double[] CCC1 = null;

            if (ob == 1)
            {
                CCC2 = new double[1];
                CCC2[0] = SP1[0];
            }
            else if (ob == 2)
            {
                CCC2 = new double[3];
                CCC2[0] = SP1[1];
                CCC2[1] = SP1[0];
                CCC2[2] = SP1[1];

            }

            else if (ob == 3)
            {
                CCC2 = new double[7];

                CCC2[0] = SP1[2];
                CCC2[1] = SP1[1];
                CCC2[2] = SP1[2];
                CCC2[3] = SP1[0];
                CCC2[4] = SP1[2];
                CCC2[5] = SP1[1];
                CCC2[6] = SP1[2];

            }

            if (ci1 == 1)
            {
                CCC1 = new double[1];
                CCC1[0] = ED1[0];
            }
            else if (ci1 == 2)
            {
                CCC1 = new double[3];
                CCC1[0] = ED1[1];
                CCC1[1] = ED1[0];
                CCC1[2] = ED1[1];

            }
            if (ci1 == 3)
            {
                CCC1 = new double[7];
                CCC1[0] = ED1[2];
                CCC1[1] = ED1[1];
                CCC1[2] = ED1[2];
                CCC1[3] = ED1[0];
                CCC1[4] = ED1[2];
                CCC1[5] = ED1[1];
                CCC1[6] = ED1[2];

            }

            // Each axis gets 2^n cells, one more than the 2^n−1 entries of its gap sequence. With
            // n = 0 there is one cell and the null sequence is never indexed, because only index 0
            // is reached.
            int t2 = (int)Math.Pow(2.0, (double)ci1);
            int t1 = (int)Math.Pow(2.0, (double)ob);


            #region Role_ps
            // Pass 0 fills the front side and pass 1 the back side of endPoints.
            for (int i1 = 0; i1 < 2; i1++)
            {

                endPoints[i1] = new string[t2][];

                // For the back side, x starts from the BleedTopBox value and BL1 takes the left
                // offset. The pair is swapped, so their sum, used below, stays the same.
                if (i1.ToString() == "1")
                {
                    BR1 = BL1;

                    BL1 = Convert.ToDouble(leftOffsetBox.Text);
                }

                for (int j = 0; j < t2; j++)
                {


                    // The first column starts at the offset and each later column adds the
                    // preceding gap. With BR1 = 5 and CCC1 = [4, 10, 4], the x values are 5, 9, 19
                    // and 23.
                    if (j.ToString() == "0")
                    {
                        b2 = BR1;
                    }
                    else
                    {

                        b2 = b2 + CCC1[j - 1];
                    }

                    endPoints[i1][j] = new string[t1];

                    for (int k = 0; k < t1; k++)
                    {

                        // y restarts at SC11 for every column, so each column gets the same
                        // vertical sequence.
                        if (k.ToString() == "0")
                        {
                            b1 = SC11;
                        }
                        else
                        {
                            b1 = b1 + CCC2[k - 1];
                        }

                        // Points are stored as "x,y" strings, indexed [side][column][row];
                        // ExportLayoutPdf splits them on the comma.
                        endPoints[i1][j][k] = b2 + "," + b1;


                    }
                }
            }
            #endregion

            double yt1 = 0;
            double V2 = 0;

            if (CCC1 != null)
            {
                yt1 = CCC1.Sum();
            }

            if (CCC2 != null)
            {
                V2 = CCC2.Sum();
            }

             // The width left after both offsets and all gaps is shared by the columns. With ht =
             // 100, offsets 5 and 5 and gaps summing to 18 over 4 columns, the result is 18.
             Sc2 = (ht - BR1 - BL1 - yt1) / (t2);
             Y1 = (wt - SC11 - SC31 - V2) / (t1);

            // ExportLayoutPdf uses these as the width and height of the cut-mark rectangle drawn
            // at each endPoints entry.
            CutGapX = Sc2;
            CutGapY = Y1;
        }

        /// <summary>
        /// Each sheet is two PDF pages, front then back. Each page walks the baseCoordinates grid,
        /// draws a page of fileName into every cell whose entry is within the page count, and adds
        /// fold marks, cut marks and borders as the flags select.
        /// </summary>
        private void ExportLayoutPdf(string fileName)
        {
            PdfDocument pdf = new PdfDocument();
            var Mode = PdfPageLayout.SinglePage;
            pdf.PageLayout = Mode;


            // The source document is opened once as a form; each cell picks the page it needs by
            // setting PageNumber before drawing.
            var nso = PdfSharp.Drawing.XPdfForm.FromFile(fileName);

            double MBY1 = 0; double Qe = 0;
            double LT = 0; double YU = 0;
            double BM1 = 0; double Sc2 = 0;
            double TMs = 0; double TMs1 = 0;
            double SM = 0; double ys11 = 0;
            double HV = 0; double PS = 0;
            double ll = 0;
            XRect ANS2;

            Convert.ToInt32(aqle.SelectedItem.ToString());


            // Every length from the UI goes through TwipsToRatio and then × 72 before use as a
            // PdfSharp coordinate.
            var ANS = TwipsToRatio(Convert.ToDouble(PageWidthBox.Text)) * 72d;

            var ANS0 = TwipsToRatio(Convert.ToDouble(PageHeightBox.Text)) * 72d;


            TwipsToRatio(Convert.ToDouble(LeftMarginBox.Text));

            TwipsToRatio(Convert.ToDouble(RightMarginBox.Text));

            TwipsToRatio(Convert.ToDouble(TopMarginBox.Text));

            TwipsToRatio(Convert.ToDouble(BottomMarginBox.Text));
            if (leftOffsetBox.Text == "")
            {
                leftOffsetBox.Text = "0";
            }
            if (BleedTopBox.Text == "")
            {
                BleedTopBox.Text = "0";
            }
            if (BleedRightBox.Text == "")
            {
                BleedRightBox.Text = "0";
            }
            if (bottomOffsetBox.Text == "")
            {
                bottomOffsetBox.Text = "0";
            }
            TwipsToRatio(Convert.ToDouble(leftOffsetBox.Text));

            TwipsToRatio(Convert.ToDouble(BleedTopBox.Text));

            TwipsToRatio(Convert.ToDouble(BleedRightBox.Text));

            TwipsToRatio(Convert.ToDouble(bottomOffsetBox.Text));

            double X = 0; double Y = 0;
            double X2 = 0; double Y2 = 0;

            // CellWidth and CellHeight set the size of each placed page. CutGapX and CutGapY come from
            // ComputeGridLayout and set the size of the cut-mark rectangle.
            MBY1 = TwipsToRatio(CellWidth) * 72d;
            Qe = TwipsToRatio(CellHeight) * 72d;
            SM = TwipsToRatio(CutGapX) * 72d;
            ys11 = TwipsToRatio(CutGapY) * 72d;

            // Num2 runs across all sheets and sides, so label entries are consumed strictly in
            // order, one per cell.
            int Num2 = 0;

           string[] RP;

            // With no predicate set, the IsNotNull filter is installed and kept for later calls.
            if (filterPredicate == null)
            {
                filterPredicate = new Func<string, bool>(IsNotNull);
            }

              RP = (from aii in labelEntries
                        where filterPredicate(aii)
                        select aii).ToArray<string>();
            // Sheet count is the entry count divided by twice the aqle selection, with integer
            // division. Twenty-five entries with aqle = 3 give 25 / 6 = 4 sheets, or 8 pages.
            var j6 = RP.Length / (Convert.ToInt32(aqle.SelectedItem) * 2);

            // uie is the length of each mark tick and pegm is the pen width used for every mark.
            int uie = 10;
            double pegm = 0.02;

            PdfPage pdfPage;
            XGraphics TxtG;

            for (int i3 = 0; i3 < j6; i3++)
            {


                for (int k = 0; k < 2; k++)
                {
                    pdfPage = pdf.AddPage();
                    pdfPage.Width = ANS;
                    pdfPage.Height = ANS0;

                    TxtG = XGraphics.FromPdfPage(pdfPage);
                    // u4 walks columns and u2 rows; the column index scales widths, the row index
                    // scales heights.
                    for (int u4 = 0; u4 < baseCoordinates[0].Length; u4++)
                    {



                        Sc2 = 0;
                        BM1 = 0;
                        #region POINTSS

                        for (int u2 = 0; u2 < baseCoordinates[0][u4].Length; u2++)
                        {
                            var St1 = baseCoordinates[k][u4][u2].Split(',');
                            X = TwipsToRatio(Convert.ToDouble(St1[0])) * 72d;
                            Y = TwipsToRatio(Convert.ToDouble(St1[1])) * 72d;

                            var St2 = endPoints[k][u4][u2].Split(',');
                            X2 = TwipsToRatio(Convert.ToDouble(St2[0])) * 72d;
                            Y2 = TwipsToRatio(Convert.ToDouble(St2[1])) * 72d;

                            // At a column's first row, BM1 is the distance from the previous
                            // cell's base X. Because LT adds one cell width per column, this
                            // equals the gutter between the previous column's right edge and this
                            // column's left edge.
                            if (u2 == 0)
                            {
                                BM1 = X - TMs;
                            }
                            // Sc2 is likewise the gutter between the previous row's bottom edge
                            // and this row's top edge; it is only used when u2 > 0.
                            Sc2 = Y - TMs1;

                            // Cell origins shift by one cell size per preceding column or row.
                            // Cut-mark origins shift by one cut-gap size instead.
                            LT = X + u4 * MBY1;
                            YU = Y + u2 * Qe;
                            HV = X2 + u4 * SM;
                            PS = Y2 + u2 * ys11;

                            // TMs and TMs1 carry the last base point into the next cell, across
                            // columns and pages.
                            TMs = X;
                            TMs1 = Y;

                            string[] RV2;

                            // An entry has the form "page,side": the first field is the source
                            // page number, the second picks the rotation.
                            RV2 = RP[Num2].ToString().Split(',');
                            Num2++;

                            int Mi = 0;
                            // An entry without a side field is treated as "Botom", which gives no
                            // rotation.
                            if (RV2.Length < 2) { RV2 = new[] { RV2[0], "Botom" }; }
                            if (RV2[1].ToString() == "Left")
                            {
                                Mi = 90;
                            }
                            else if (RV2[1].ToString() == "Right")
                            {
                                Mi = 270;
                            }
                            else if (RV2[1].ToString() == "Top")
                            {
                                Mi = 180;
                            }
                            else if (RV2[1].ToString() == "Botom")
                            {
                                Mi = 0;
                            }
                        #endregion
                            // A cell whose page number is past pageCountBox stays empty, but its
                            // entry has already been consumed by Num2.
                            if (Convert.ToInt32(RV2[0]) <= Convert.ToInt32(pageCountBox.Text))
                            {
                                #region Hor_PATH
                                // Fold marks are ticks of length uie pointing out from all four
                                // corners of the cell rectangle.
                                if (drawCenterLine == true)
                                {

                                    ll = LT;

                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), ll, YU - uie, ll, YU);
                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), ll + MBY1, YU - uie, ll + MBY1, YU);

                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), ll, YU + Qe, ll, YU + Qe + uie);
                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), ll + MBY1, YU + Qe, ll + MBY1, YU + Qe + uie);


                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), LT - uie, YU, LT, YU);
                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), LT + MBY1, YU, LT + MBY1 + uie, YU);

                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), LT - uie, YU + Qe, LT, YU + Qe);
                                    TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), LT + MBY1, YU + Qe, LT + MBY1 + uie, YU + Qe);

                                    // A vertical tick marks the middle of the gutter to the left
                                    // of the cell, above and below it; the first column has no
                                    // gutter, so it gets none.
                                    if (u4 > 0 && u4 < baseCoordinates[0].Length)
                                    {
                                        ll = LT - BM1 / 2;
                                        TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), ll, YU - uie, ll, YU);


                                        TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), ll, YU + Qe, ll, YU + Qe + uie);

                                    }

                                    // A horizontal tick marks the middle of the gutter above the
                                    // cell, on both sides of it; the first row gets none.
                                    if (u2 > 0 && u2 < baseCoordinates[0][u4].Length)
                                    {
                                        ll = YU - Sc2 / 2;
                                        TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), LT - uie, ll, LT, ll);

                                        TxtG.DrawLine(new XPen(XColor.FromName(foldMarkColor), pegm), LT + MBY1, ll, LT + MBY1 + uie, ll);

                                    }

                                }
                                #endregion

                                #region Horizontal_PATH
                                // Cut marks use the same corner-tick pattern around the rectangle
                                // at the endPoints location, sized CutGapX by CutGapY.
                                if (isFirstOptionSet == true)
                                {

                                    ll = HV;

                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), ll, PS - uie, ll, PS);
                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), ll + SM, PS - uie, ll + SM, PS);

                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), ll, PS + ys11, ll, PS + ys11 + uie);
                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), ll + SM, PS + ys11, ll + SM, PS + ys11 + uie);


                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), HV - uie, PS, HV, PS);
                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), HV + SM, PS, HV + SM + uie, PS);

                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), HV - uie, PS + ys11, HV, PS + ys11);
                                    TxtG.DrawLine(new XPen(XColor.FromName(altColor), pegm), (HV + SM), PS + ys11, (HV + SM) + uie, PS + ys11);
                                }
                                #endregion

                                #region draw


                                // The border is always the unrotated cell rectangle, even when the
                                // page image is placed in an adjusted rectangle.
                                ANS2 = new XRect(LT, YU, MBY1, Qe);
                                if (showCellBorders == true)
                                {
                                    TxtG.DrawRectangle(new XPen(XColor.FromName(borderColor), pegm), ANS2);
                                }

                                nso.PageNumber = Convert.ToInt32(RV2[0]);
                                // For 90, 180 and 270 degrees, the target rectangle is shifted and
                                // resized by fixed fractions of the cell size; rotation 0 keeps
                                // the plain cell rectangle.
                                if (Mi == 180)
                                {
                                    ANS2 = new XRect(LT + MBY1 / 4.35, YU - Qe / 6.25, MBY1, Qe);
                                }
                                else if (Mi == 270)
                                {
                                    ANS2 = new XRect(LT + MBY1 / 3.125, YU, MBY1 - MBY1 / 3.125, Qe + (Qe / 2.175));
                                }

                                else if (Mi == 90)
                                {
                                    ANS2 = new XRect(LT, (YU - Qe / 2.175), MBY1 - (MBY1 / 3.125), Qe + (Qe / 2.175));
                                }
                                // The rotation is set on the form's current page, then the page is
                                // drawn scaled into ANS2.
                                nso.Page.Rotate = Mi;
                                TxtG.DrawImage(nso, ANS2);
                                #endregion
                            }
                        }
                    }
                }

            }
            // Output goes to sample.pdf under the install folder, not to fileName, which is only
            // read as the source.
            pdf.Save(GlobalState.InstallFolder + "\\Horoscope\\sample.pdf");


            System.Windows.MessageBox.Show("File Save at Location:" + GlobalState.InstallFolder + "\\Horoscope\\sample.pdf");
        }

        /// <summary>
        /// Writes one blank page per pageCountBox unit, sized like the layout pages. The page label
        /// is drawn only when showLabels is set.
        /// </summary>
        private void ExportBlankPdf(string fileName)
        {
            PdfDocument pdf = new PdfDocument();
            var Mode = PdfPageLayout.SinglePage;



            var ANS = TwipsToRatio(Convert.ToDouble(PageWidthBox.Text)) * 72d;

            var ANS0 = TwipsToRatio(Convert.ToDouble(PageHeightBox.Text)) * 72d;


            // A non-numeric pageCountBox makes Convert.ToInt32 throw before any page is created.
            int Num = Convert.ToInt32(pageCountBox.Text);
            string SP1 = "";


            pdf.PageLayout = Mode;


            PdfPage pdfPage;

            XGraphics TxtG;

            for (int i3 = 0; i3 < Num; i3++)
            {
                pdfPage = pdf.AddPage();
                pdfPage.Width = ANS;
                pdfPage.Height = ANS0;

                TxtG = XGraphics.FromPdfPage(pdfPage);
                // Labels are 1-based: the first page is "P-1".
                SP1 = "P-" + (i3 + 1).ToString();

                if (showLabels == true)
                {
                    // The label is anchored at the page centre point in 50-point Arial, coloured
                    // by labelBackground.
                    TxtG.DrawString(SP1.ToString(), new XFont("Arial", 50), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(ANS / 2, ANS0 / 2));
                }
            }
            // Unlike ExportLayoutPdf, this overload writes its result to the path it was given.
            pdf.Save(fileName);

        }
    }
}

/*
 * Builds PDF layouts that show where numbered pages fall on a sheet, and keeps this control's
 * option fields and sheet grid in step with user edits. GeneratePdf reads page size, margins, fold
 * count, category and mode from the controls. It draws labelled cell rectangles and fold lines
 * with PdfSharp, then saves either one combined file or a pair of odd and even files under the
 * install folder. The event handlers update shared fields such as drawCenterLine, borderColor,
 * isFront and isLandscape, then call ApplyPageLayout or RenderSheet. InitializeOptions sets
 * isLoading while it fills the combo boxes, so the selection handlers that test that flag return
 * early. BuildSheetGrid fills FrontSheetGrid, whose Orientation column OnOrientationClick later
 * flips between H and V.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Reflection;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;

namespace Horoscope
{
    /// <summary>
    /// Interaction logic for Page_Binding.xaml
    /// </summary>
    public partial class Page_Binding : UserControl
    {
        /// <summary>
        /// Chooses a layout from FoldType (one page versus two or more), then CategoryBox (index 1
        /// pairs outer and inner page numbers, index 0 numbers sheets in order), then ModeCombo
        /// (index 1 writes one file, index 0 writes separate odd and even files). Each path creates
        /// PDF pages of the entered size, draws a cell per page, and saves under
        /// GlobalState.InstallFolder\horoscope. A category or mode index outside 0 and 1 draws
        /// nothing and saves no file.
        /// </summary>
        private void GeneratePdf()
        {
            // Only this first document gets the SinglePage layout; the documents created later for
            // the even files do not set PageLayout.
            PdfDocument document = new PdfDocument();
            document.PageLayout = PdfPageLayout.SinglePage;
            PdfPage page;
            XGraphics gfx;
            XRect rect;
            double width = Convert.ToDouble(PageWidthBox.Text);
            double height = Convert.ToDouble(PageHeightBox.Text);
            double left = Convert.ToDouble(LeftMarginBox.Text);
            double right = Convert.ToDouble(RightMarginBox.Text);
            double top = Convert.ToDouble(TopMarginBox.Text);
            double bottom = Convert.ToDouble(BottomMarginBox.Text);
            // These are the gaps between adjacent cells. At zero the two cells share an edge, and
            // the fold line computed later lands exactly on that edge.
            double lmargin = 0.0;
            double tmargin = 0.0;
            // repx is both the highest page number used in the label arithmetic and the bound for
            // the page loops. repy is the row count, and tx is the column count used in the
            // cell-width division.
            int repx = 2;
            int repy = 1;
            int tx = 1;
            int ty = 1;
            double cwidth, cheight;
            double xpos, ypos;
            double xval = 0;
            // The selected fold item's text must parse as an integer, or FormatException is
            // thrown. A value of zero or less matches neither the branch below nor the single-page
            // branch, so nothing is generated.
            int totalPages = Convert.ToInt32(FoldType.SelectedItem.ToString());
            // Every fold value of two or more takes this branch. Here repx is fixed at 4 and tx at
            // 2, so the same two-column, four-page layout is produced whatever the fold count.
            if (totalPages >= 2)
            {
                repx = 4;
                repy = 1;
                tx = 2;
                // The printable width is split evenly across tx columns. For example, width 842,
                // left 20, right 22 and tx 2 give (842 - 20 - 22) / 2 = 400 per cell. With repy 1
                // the cell height is the full printable height: 595 - 15 - 20 = 560 for top 15 and
                // bottom 20.
                cwidth = (width - left - right - (tx - 1) * lmargin) / (tx);
                cheight = (height - top - bottom - (repy - 1) * tmargin) / (repy);
                switch (CategoryBox.SelectedIndex)
                {
                    // Category 1 puts the highest and lowest numbers together on one side and the
                    // two middle numbers on the other, so each pair sums to repx + 1. For repx 4
                    // that gives 4|1 on the front and 2|3 on the back.
                    case 1:
                        {
                            // Rounds the page total up to a multiple of four, since each sheet
                            // here carries four numbered cells (for example, 6 becomes 8). With
                            // repx already 4, the value is left as it is.
                            if (totalPages > 1 && repx % 4 != 0)
                            {
                                repx = ((repx / 4) * 4) + 4;
                            }
                            switch (ModeCombo.SelectedIndex)
                            {
                                // Mode 1 writes front and back pages alternately into a single
                                // book.pdf, so the sheet's two sides are adjacent PDF pages.
                                case 1:
                                    {
                                        // Each pass handles one sheet and adds two PDF pages,
                                        // front then back. repx / 4 is 1 here, so book.pdf ends up
                                        // with two pages.
                                        for (int i = 1; i <= (repx / 4); i++)
                                        {
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = left;
                                            // For pass i, the front's left cell counts down from
                                            // the top and its right cell counts up from 1. With
                                            // repx 4 and i 1, that gives page1 = 4 and page4 = 1.
                                            // With a larger repx such as 8, pass 2 would give 6
                                            // and 3.
                                            int page1 = repx - (2 * (i - 1));
                                            int page4 = (1 + (2 * (i - 1)));
                                            int k = 1;
                                            int j = 1;
                                            // k is the column and j the row, both counted from 1.
                                            // With k and j at 1, the offsets vanish, so the first
                                            // cell starts at (left, top).
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                // The label sits at the cell's horizontal centre.
                                                // Its vertical position is half the cell height
                                                // measured from the page top; ypos is not added to
                                                // it. The text colour comes from the colour name
                                                // stored in labelBackground.
                                                gfx.DrawString(page1.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            if (drawCenterLine == true)
                                            {
                                                // The fold line sits at the first cell's right edge
                                                // plus half the cell gap. Left 20 and cell width 400
                                                // put it at x = 420. The line runs the full page
                                                // height from 0 to height, not just the cell area.
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }
                                            k = 2;
                                            // The second column starts one cell width plus one gap
                                            // to the right of the left margin, at left + cwidth
                                            // when lmargin is 0.
                                            xpos = left + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page4.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            // The back side starts its cells at the right-margin
                                            // value instead of the left one. When the two margins
                                            // differ, the back's cells are therefore shifted
                                            // compared with the front's.
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = right;
                                            // For pass i = 1 with repx 4, page2 is 2 (drawn in the
                                            // left cell) and page3 is 3 (drawn in the right cell),
                                            // which completes the 2|3 back side.
                                            int page2 = 2 + (2 * (i - 1));
                                            int page3 = repx - 1 - (2 * (i - 1));
                                            k = 1;
                                            j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page2.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            if (drawCenterLine == true)
                                            {
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }
                                            k = 2;
                                            // The back's second cell is offset from the
                                            // right-margin start, matching the first back cell at
                                            // 106.
                                            xpos = right + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page3.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }

                                        }
                                        // The save happens once, after the loop, so every sheet
                                        // from every pass lands in the same file. The message box
                                        // only appears if Save returns without an exception.
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\book.pdf");
                                        MessageBox.Show("File Created: " + GlobalState.InstallFolder + "\\horoscope\\book.pdf");

                                        break;

                                    }
                                case 0:
                                    {
                                        // Mode 0 builds the same front sides as mode 1, but
                                        // collects only the fronts in this document. The backs go
                                        // into a second file.
                                        for (int i = 1; i <= (repx / 4); i++)
                                        {
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = left;
                                            int page1 = repx - (2 * (i - 1));
                                            int page4 = (1 + (2 * (i - 1)));
                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page1.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            if (drawCenterLine == true)
                                            {
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }
                                            k = 2;
                                            xpos = left + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page4.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                        }
                                        // The front-only document is saved first. A fresh
                                        // PdfDocument is then created, so the backs do not get
                                        // appended to the file already written.
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\bookOdd.pdf");
                                        MessageBox.Show("Odd Page Created");
                                        document = new PdfDocument();
                                        for (int i = 1; i <= (repx / 4); i++)
                                        {

                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = right;
                                            // The variable names are swapped compared with mode 1,
                                            // but the values drawn match. page3 holds 2 and goes
                                            // in the left cell, page2 holds 3 and goes in the
                                            // right cell, giving the same 2|3 back side.
                                            int page3 = 2 + (2 * (i - 1));
                                            int page2 = repx - 1 - (2 * (i - 1));
                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page3.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            if (drawCenterLine == true)
                                            {
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }
                                            k = 2;
                                            xpos = right + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page2.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                        }
                                        // bookEven.pdf holds only back sides, one per sheet, in
                                        // the same order as the fronts in bookOdd.pdf.
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\bookEven.pdf");
                                        MessageBox.Show("Even Page Created");

                                        break;
                                    }
                            }

                            break;

                        }
                    // Category 0 numbers pages in order. Each front puts one page in its right
                    // half, and each back puts the matching page in its left half.
                    case 0:
                        {
                            // Makes the page total even so each front has a matching back. With
                            // repx 4 no change is needed.
                            if (repx % 2 != 0)
                            {
                                repx = repx + 1;
                            }
                            switch (ModeCombo.SelectedIndex)
                            {
                                case 1:
                                    {
                                        // Runs repx / 2 = 2 passes, each adding a front and a back
                                        // page, so book.pdf gets four PDF pages.
                                        for (int i = 1; i <= (repx / 2); i++)
                                        {
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = left;
                                            // The front carries page i. Passes 1 and 2 label their
                                            // fronts 1 and 2.
                                            int page1 = i;

                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);

                                            // On these fronts only the fold line is drawn for the
                                            // first column. The left half gets no border or label;
                                            // only the k = 2 cell below is drawn.
                                            if (drawCenterLine == true)
                                            {
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }
                                            k = 2;
                                            xpos = left + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page1.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = right;
                                            // The back carries the page counted from the end. With
                                            // repx 4, pass 1 gives 4 and pass 2 gives 3. The file
                                            // order is therefore 1, 4, 2, 3.
                                            int page2 = repx + 1 - i;

                                            k = 1;
                                            j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            // The back's only cell is the first column, offset
                                            // from the right-margin value. The fold line is drawn
                                            // after it at right + cwidth.
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page2.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            if (drawCenterLine == true)
                                            {
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }

                                        }
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\book.pdf");
                                        MessageBox.Show("File Created: " + GlobalState.InstallFolder + "\\horoscope\\book.pdf");

                                        break;

                                    }
                                case 0:
                                    {
                                        // This first document receives only the fronts, labelled 1
                                        // and 2. It is written to bookOdd.pdf before the backs are
                                        // built.
                                        for (int i = 1; i <= (repx / 2); i++)
                                        {
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = left;
                                            int page1 = i;

                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);

                                            if (drawCenterLine == true)
                                            {
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }
                                            k = 2;
                                            xpos = left + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page1.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }

                                        }
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\bookOdd.pdf");
                                        MessageBox.Show("Odd Page Created");
                                        // The new document keeps the backs apart from the already
                                        // saved fronts.
                                        document = new PdfDocument();
                                        for (int i = 1; i <= (repx / 2); i++)
                                        {
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = right;
                                            // With repx 4, the even file labels pages 4 and 3 for
                                            // i = 1 and 2.
                                            int page2 = repx + 1 - i;
                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page2.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }
                                            if (drawCenterLine == true)
                                            {
                                                xval = xpos + cwidth + (lmargin / 2);
                                                gfx.DrawLine(new XPen(XColor.FromName(foldMarkColor)), xval, 0, xval, height);
                                            }

                                        }
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\bookEven.pdf");
                                        MessageBox.Show("Even Page Created");

                                        break;
                                    }
                            }


                            break;
                        }
                }

            }

            // The single-page layout is a separate check rather than an else branch. It only runs
            // when the fold value is exactly 1, so it never follows the branch above.
            if (totalPages == 1)
            {
                repx = 1;
                repy = 1;
                tx = 1;
                // One cell fills the whole printable area. For example, width 595, left 20 and
                // right 30 give a cell 545 wide.
                cwidth = width - left - right;
                cheight = height - top - bottom;
                switch (CategoryBox.SelectedIndex)
                {
                    case 1:
                        {
                            // repx starts at 1 and is raised to 2, so the output always has one
                            // front page and one back page.
                            if (repx % 2 != 0)
                            {
                                repx = repx + 1;
                            }

                            switch (ModeCombo.SelectedIndex)
                            {
                                case 1:
                                    {
                                        // Two passes, one PDF page each. Odd passes offset the
                                        // cell by the left margin and even passes by the right
                                        // margin, so the two sides of the sheet mirror each
                                        // other's margins.
                                        for (int i = 1; i <= (repx); i++)
                                        {
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            if ((i % 2) != 0)
                                                xpos = left;
                                            else
                                                xpos = right;
                                            int page1 = i;
                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            page1 = i;
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                // This path uses a fixed black label and a red
                                                // border, not the labelBackground and borderColor
                                                // fields the other paths read.
                                                gfx.DrawString(page1.ToString(), new XFont("Arial", 30), XBrushes.Black, new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName("Red")), rect);
                                            }
                                        }
                                        // Category 0 saves its single-page output to this same
                                        // File.pdf path.
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\File.pdf");
                                        MessageBox.Show("File Created: " + GlobalState.InstallFolder + "\\horoscope\\File.pdf");

                                        break;

                                    }
                                case 0:
                                    {
                                        // repx / 2 is 1, so the odd file holds a single page
                                        // labelled 2 * 1 - 1 = 1.
                                        for (int i = 1; i <= (repx / 2); i++)
                                        {
                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = left;
                                            int page1 = (2 * i) - 1;
                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page1.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }


                                        }
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\FileOdd.pdf");
                                        MessageBox.Show("Odd Page Created");
                                        document = new PdfDocument();
                                        // The even file's single page is labelled 2 * i = 2. Its
                                        // cell is offset by the right margin, mirroring the odd
                                        // page.
                                        for (int i = 1; i <= (repx / 2); i++)
                                        {

                                            page = document.AddPage();
                                            page.Width = width;
                                            page.Height = height;
                                            gfx = XGraphics.FromPdfPage(page);
                                            xpos = right;
                                            int page1 = (2 * i);
                                            int k = 1;
                                            int j = 1;
                                            xpos = xpos + (k - 1) * (cwidth + lmargin);
                                            ypos = top + (j - 1) * (cheight + tmargin);
                                            rect = new XRect(xpos, ypos, cwidth, cheight);
                                            if (showLabels == true)
                                            {
                                                gfx.DrawString(page1.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                            }
                                            if (showCellBorders == true)
                                            {
                                                gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                            }

                                        }
                                        document.Save(GlobalState.InstallFolder + "\\horoscope\\FileEven.pdf");
                                        MessageBox.Show("Even Page Created");

                                        break;
                                    }
                            }
                            break;
                        }
                    // For a single page, category 0 draws the same pages whichever mode is chosen,
                    // so both modes produce one File.pdf.
                    case 0:
                        {
                            if (repx % 2 != 0)
                            {
                                repx = repx + 1;
                            }
                            // This switch only gates generation. Modes 0 and 1 fall through to the
                            // shared loop. Any other index, such as -1 when nothing is selected,
                            // returns before a page is created.
                            switch (ModeCombo.SelectedIndex)
                            {
                                case 0:
                                    {
                                        break;
                                    }
                                case 1:
                                    {

                                        break;
                                    }
                                default:
                                    return;
                            }
                            // Draws repx = 2 pages, labelled 1 and 2, both offset by the left
                            // margin, since this path has no front/back mirroring.
                            for (int i = 1; i <= (repx); i++)
                            {
                                page = document.AddPage();
                                page.Width = width;
                                page.Height = height;
                                gfx = XGraphics.FromPdfPage(page);
                                xpos = left;
                                int page1 = i;
                                int k = 1;
                                int j = 1;
                                xpos = xpos + (k - 1) * (cwidth + lmargin);
                                ypos = top + (j - 1) * (cheight + tmargin);
                                page1 = i;
                                rect = new XRect(xpos, ypos, cwidth, cheight);
                                if (showLabels == true)
                                {
                                    gfx.DrawString(page1.ToString(), new XFont("Arial", 30), new XSolidBrush(XColor.FromName(labelBackground)), new XPoint(((cwidth / 2) + xpos), (cheight / 2)));
                                }
                                if (showCellBorders == true)
                                {
                                    gfx.DrawRectangle(new XPen(XColor.FromName(borderColor)), rect);
                                }
                            }
                            document.Save(GlobalState.InstallFolder + "\\horoscope\\File.pdf");
                            MessageBox.Show("File Created: " + GlobalState.InstallFolder + "\\horoscope\\File.pdf");
                            break;
                        }
                }
            }
        }



        /// <summary>
        /// Toggles which side of the sheet is shown. The button text becomes "Back" when isFront is
        /// set to false, and "Front" when it is set to true. The text is read back on the next
        /// click, so changing these strings elsewhere would break the toggle.
        /// </summary>
        private void OnFlipClick(object sender, RoutedEventArgs e)
        {
            if (BackButton.Content.ToString() == "Front")
            {
                BackButton.Content = "Back";
                isFront = false;
            }
            else
            {
                BackButton.Content = "Front";
                isFront = true;
            }
            // When any fold item after the first is selected, the sheet view is redrawn through
            // RenderSheet. Otherwise ApplyPageLayout is called.
            if (FoldType.SelectedIndex > 0)
                RenderSheet();
            else
                ApplyPageLayout();
        }

        private void InitializeOptions()
        {
            // Setting isLoading first makes OnCenterLineChanged and OnBorderColorChanged return
            // early. The SelectedIndex and SelectedItem assignments below therefore do not trigger
            // their updates or redraws.
            isLoading = true;
            string[] row;
            // One array instance backs four Yes/No combos. Index 0 is "Yes", which
            // OnCenterLineChanged treats as turning the fold line on.
            row = new string[] { "Yes", "No" };
            FontCombo.ItemsSource = row;
            FontCombo.SelectedIndex = 0;
            AlignCombo.ItemsSource = row;
            AlignCombo.SelectedIndex = 0;
            FirstOptionComboBox.ItemsSource = row;
            FirstOptionComboBox.SelectedIndex = 0;
            CaptionBox.ItemsSource = row;
            CaptionBox.SelectedIndex = 0;
            // Reflection lists the properties of System.Drawing.Color. Only those whose type is
            // Color itself (the named colours) are kept, which drops members such as R or Name.
            // The names are later passed to XColor.FromName when drawing.
            foreach (PropertyInfo prop in typeof(System.Drawing.Color).GetProperties())
            {
                if (prop.PropertyType.FullName == "System.Drawing.Color")
                {
                    JustifyCombo.Items.Add(prop.Name);
                    AltColorCombo.Items.Add(prop.Name);
                    BorderColorCombo.Items.Add(prop.Name);
                    BorderBox.Items.Add(prop.Name);
                }
            }
            // Each colour combo is set to the colour name stored in its field. This must come
            // after the lists are filled, so the names can match items. JustifyCombo holds the
            // fold-line colour and BorderBox holds the label colour.
            JustifyCombo.SelectedItem = foldMarkColor;
            AltColorCombo.SelectedItem = altColor;
            BorderColorCombo.SelectedItem = borderColor;
            BorderBox.SelectedItem = labelBackground;
            // Clearing the flag re-enables the selection handlers for changes the user makes from
            // now on.
            isLoading = false;
        }
      
        private void OnCenterLineChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isLoading == true)
                return;
            // Index 0 of AlignCombo is "Yes" (see InitializeOptions), so the fold line is drawn
            // only for that choice. Any other index turns it off.
            if (AlignCombo.SelectedIndex == 0)
                drawCenterLine = true;
            else
                drawCenterLine = false;
            // The new setting is always stored, but ApplyPageLayout is only called here when a
            // fold item after the first is selected.
            if (FoldType.SelectedIndex > 0)
            {
                ApplyPageLayout();
            }
        }
        private void OnOrientationClick(object sender, RoutedEventArgs e)
        {
            // This compares the page sizes before they are swapped. A portrait or square page
            // takes the first branch, so a square page rotates its margins the same way on every
            // click instead of alternating.
            if (Convert.ToDouble (PageWidthBox.Text) <= Convert.ToDouble(PageHeightBox.Text))
            {
                // The button text names the orientation the next click will return to. It reads
                // "Portrait" once the page has been made landscape.
                ApplyButton.Content = "Portrait";
                isLandscape = true;
            }
            else
            {
                isLandscape = false;
                ApplyButton.Content = "LandScape";
            }
            string strSwap = "";
            //****Variable Swap
            strSwap = PageWidthBox.Text;
            PageWidthBox.Text = PageHeightBox.Text;
            PageHeightBox.Text = strSwap;
            if (isLandscape == false)
            {
                // Rotates the margins one way. Left 10, top 20, right 30, bottom 40 become left
                // 40, bottom 30, right 20, top 10.
                strSwap = LeftMarginBox.Text;
                LeftMarginBox.Text = BottomMarginBox.Text;
                BottomMarginBox.Text = RightMarginBox.Text;
                RightMarginBox.Text = TopMarginBox.Text;
                TopMarginBox.Text = strSwap;
            }
            else
            {
                // Rotates the margins the other way, undoing the branch above. Left 10, top 20,
                // right 30, bottom 40 become left 20, top 30, right 40, bottom 10. Two clicks on a
                // non-square page therefore restore the original margins.
                strSwap = LeftMarginBox.Text;
                LeftMarginBox.Text = TopMarginBox.Text;
                TopMarginBox.Text = RightMarginBox.Text;
                RightMarginBox.Text = BottomMarginBox.Text;
                BottomMarginBox.Text = strSwap;
            }
            // On folded layouts, every front-grid row has its orientation flipped so it follows
            // the page rotation.
            if (FoldType.SelectedIndex > 0)
            {
                string strRow = "";
                for (int i = 0; i <  FrontSheetGrid.Items.Count; i++)
                {
                    // The cast relies on ItemsSource being the DataView set by BuildSheetGrid.
                    // Row[1] is its Orientation column. Any value other than "H" becomes "H".
                    DataRowView dr = (DataRowView)FrontSheetGrid.Items[i];
                    strRow = dr.Row[1].ToString();
                    if (strRow == "H")
                        dr.Row[1] = "V";
                    else
                        dr.Row[1] = "H";
                }

                // The back grid is rebuilt only when ApplyCheckBox is checked, and only after
                // every front row has been flipped.
                if (ApplyCheckBox.IsChecked == true)
                {
                    BuildBackSheet();
                }
            }
            // Runs on every click, folded or not, so the preview reflects the swapped sizes and
            // margins.
            ApplyPageLayout();
        }

        private void OnBorderColorChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isLoading == true)
                return;
            // The stored name is read again by GeneratePdf for cell borders, through
            // XColor.FromName.
            borderColor  = BorderColorCombo.SelectedItem.ToString();
            ApplyPageLayout();
        }

        private void OnPageCountChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isLoading == true)
            {
                return;
            }

            // The page count is the fold value times two times the copy count. Fold 4 with 2
            // copies gives 16. For a fold value of 1 or less, pageCountBox keeps its previous
            // text.
            if (Convert.ToInt32(FoldType.SelectedItem.ToString()) > 1)
                pageCountBox.Text = Convert.ToString(Convert.ToInt32(FoldType.SelectedItem) * 2 * Convert.ToInt32(CopiesCombo.SelectedItem));
            //******Table Visibility on Selection of Fold
            if (Convert.ToInt32 (FoldType.SelectedItem.ToString()) >1)
            {
                CellLabel.Visibility = System.Windows.Visibility.Visible;
                FrontSheetGrid.Visibility = System.Windows.Visibility.Visible;
                // The front grid is rebuilt from the fold value before BuildBackSheet is called,
                // so the back sheet is built after the new front rows exist.
                BuildSheetGrid(Convert.ToInt32(FoldType.SelectedItem.ToString()));
                MarginHeaderLabel.Visibility = System.Windows.Visibility.Visible;
                BackSheetGrid.Visibility = System.Windows.Visibility.Visible;
                AlignBox.Visibility = System.Windows.Visibility.Visible;
                AlignLabel.Visibility = System.Windows.Visibility.Visible;
                ApplyCheckBox.Visibility = System.Windows.Visibility.Visible;
                BuildBackSheet();

            }
            else
            {
                // Hiding the grids leaves their rows as they are. Only the visibility changes, so
                // a later switch back to a folded value rebuilds them through BuildSheetGrid.
                CellLabel.Visibility = System.Windows.Visibility.Collapsed;
                FrontSheetGrid.Visibility = System.Windows.Visibility.Collapsed;
                MarginHeaderLabel.Visibility = System.Windows.Visibility.Collapsed;
                BackSheetGrid.Visibility = System.Windows.Visibility.Collapsed;
                AlignBox.Visibility = System.Windows.Visibility.Collapsed;
                AlignLabel.Visibility = System.Windows.Visibility.Collapsed;
                ApplyCheckBox.Visibility = System.Windows.Visibility.Collapsed;
            }
            ApplyPageLayout();
        }

        /// <summary>
        /// Replaces FrontSheetGrid's rows with one row per fold step. Each row gets an alternating
        /// H/V orientation and zero margins. The column order matters: OnOrientationClick reads and
        /// writes the orientation through Row[1].
        /// </summary>
        private void BuildSheetGrid(int f)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("SNO", typeof(int));
            dt.Columns.Add("Orientation", typeof (string));
            dt.Columns.Add("Margin", typeof(string));
            dt.Columns.Add("CutMargin", typeof(string));
            string[] strOrientation;
            // Orientations alternate. Landscape pages start with H, and portrait pages
            // (isLandscape false) start with V.
            strOrientation = new string[] { "H", "V", "H", "V", "H", "V" };
            if (isLandscape==false)
            {
                strOrientation = new string[] { "V", "H", "V", "H", "V", "H"};
            }
            // Maps the fold value to a row count: 2 gives 1, 4 gives 2, 8 gives 3, and 16 gives 4.
            // Any other value is used unchanged as the row count.
            if (f == 2)
                f = 1;
            else if (f == 4)
                f = 2;
            else if (f == 8)
                f = 3;
            else  if (f == 16)
                f = 4;
            // For f = 8 on a landscape page, this yields three rows: 1 H, 2 V, 3 H.
            for (int i = 0; i < f; i++)
            {
                DataRow dr = dt.NewRow();
                dr["SNO"] = i + 1;
                dr["Orientation"] = strOrientation[i].ToString ();
                dr["Margin"] = 0;
                dr["CutMargin"] = 0;
                dt.Rows.Add(dr);
            }
            // Binding the table's DefaultView makes each grid item a DataRowView.
            // OnOrientationClick depends on that when it casts FrontSheetGrid.Items.
            FrontSheetGrid.ItemsSource = dt.DefaultView;
        }
    }
}
